using System;
using System.Runtime.InteropServices;
using MelvaRa.Common;
using MelvaRa.Common.Params;
using MelvaRa.MvpPatInspect.Params;

namespace MelvaRa.MvpPatInspect
{
    /// <summary>
    /// Mvp缺陷痕检提供的API
    /// </summary>
    class MvpPatInspectaApi
    {
        /// <summary>
        /// Mvp缺陷痕检提供的API访问库
        /// </summary>
        private const String dllName = "ZalveviaDI64";

        /// <summary>
        /// 清除变异检测模型
        /// </summary>
        /// <param name="handle">模型句柄</param>
        /// <returns></returns>
        [DllImport(dllName)]
        public static extern int mvpClearVariationModel([In, Out] ref IntPtr handle);

        /// <summary>
        /// 用变异检测模型扩展方式进行缺陷痕检
        /// </summary>
        /// <param name="handle">模型句柄</param>
        /// <param name="image">原图，处理后为差分图</param>
        /// <param name="resMask">缺陷掩膜图</param>
        /// <param name="mode">[String值]差分图后处理方式</param>
        /// <returns></returns>
        [DllImport(dllName)]
        public static extern int mvpCompareExtVariationModel(IntPtr handle, ref MvpImageStruct image, ref MvpImageStruct resMask, IntPtr mode);

        /// <summary>
        /// 用变异检测算子进行缺陷痕检
        /// </summary>
        /// <param name="handle">模型句柄</param>
        /// <param name="image">原图，处理后为差分图</param>
        /// <param name="resMask">缺陷掩膜图</param>
        /// <returns></returns>
        [DllImport(dllName)]
        public static extern int mvpCompareVariationModel(IntPtr handle, ref MvpImageStruct image, ref MvpImageStruct resMask);

        /// <summary>
        /// 创建一个变异检测模型
        /// </summary>
        /// <param name="handle">模型句柄</param>
        /// <param name="param">变异检测模型参数</param>
        /// <returns>错误码</returns>
        [DllImport(dllName)]
        public static extern int mvpCreateVariationModel([In, Out] ref IntPtr handle, [In, Out] ref MvpPatInspectChannelParam_C param);

        /// <summary>
        /// 获取阈值图像
        /// </summary>
        /// <param name="handle">模型句柄</param>
        /// <param name="minImage">最小阈值图像</param>
        /// <param name="maxImage">最大阈值图像</param>
        /// <returns></returns>
        [DllImport(dllName)]
        public static extern int mvpGetThreshImagesVariationModel(IntPtr handle, ref MvpImageStruct minImage, ref MvpImageStruct maxImage);

        /// <summary>
        /// 获取变异检测模型
        /// </summary>
        /// <param name="handle">模型句柄</param>
        /// <param name="RefImage">参考图像</param>
        /// <param name="VarImage">变异图像</param>
        /// <returns></returns>
        [DllImport(dllName)]
        public static extern int mvpGetVariationModel(IntPtr handle, ref IntPtr RefImage, ref IntPtr VarImage);

        /// <summary>
        /// 直接设置变异检测模型的绝对阈值和变异阈值
        /// </summary>
        /// <param name="refImage">参考图像</param>
        /// <param name="varImage">变异图像</param>
        /// <param name="handle">模型句柄</param>
        /// <param name="AbsThreshold">均值图像绝对阈值上下限</param>
        /// <param name="AbsThresNum">绝对阈值数量，仅支持为2</param>
        /// <param name="VarThreshold">变异阈值上下限</param>
        /// <param name="VarThresNum">变异阈值数量，仅支持为2</param>
        /// <returns></returns>
        [DllImport(dllName)]
        public static extern int mvpPrepareDirectVariationModel(
            ref MvpImageStruct refImage,
            ref MvpImageStruct varImage,
            IntPtr handle,
            ref byte AbsThreshold,
            int AbsThresNum,
            ref float VarThreshold,
            int VarThresNum);

        /// <summary>
        /// 设置变异检测模型的绝对阈值和变异阈值
        /// </summary>
        /// <param name="handle">模型句柄</param>
        /// <param name="AbsThreshold">均值图像绝对阈值上下限</param>
        /// <param name="AbsThresNum">绝对阈值数量，仅支持为2</param>
        /// <param name="VarThreshold">变异阈值上下限</param>
        /// <param name="VarThresNum">变异阈值数量，仅支持为2</param>
        /// <returns></returns>
        [DllImport(dllName)]
        public static extern int mvpPrepareVariationModel(IntPtr handle, ref byte AbsThreshold, int AbsThresNum, ref float VarThreshold, int VarThresNum);


        /// <summary>
        /// 读取变异检测模型文件
        /// </summary>
        /// <param name="handle">模型句柄</param>
        /// <param name="filePath">文件存储路径</param>
        /// <returns></returns>
        [DllImport(dllName)]
        public static extern int mvpReadVariationModel(IntPtr handle, String filePath);


        /// <summary>
        /// 用无缺陷图训练变异检测模型
        /// </summary>
        /// <param name="handle">模型句柄</param>
        /// <param name="idealImgs">无缺陷训练图</param>
        /// <param name="imgNums">无缺陷训练图数量</param>
        /// <returns></returns>
        [DllImport(dllName)]
        public static extern int mvpTrainVariationModel(IntPtr handle, IntPtr idealImgs, int imgNums);

        /// <summary>
        /// 保存变异检测模型
        /// </summary>
        /// <param name="handle">模型句柄</param>
        /// <param name="filePath">文件存储路径</param>
        /// <returns></returns>
        [DllImport(dllName)]
        public static extern int mvpWriteVariationModel(IntPtr handle, String filePath);

    }
}
