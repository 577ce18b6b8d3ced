/*
 * Declares the native entry points for shape matching, all with the cdecl calling convention and
 * ANSI string marshalling. A channel handle is created by mvpAlignCreate, which writes it through
 * a ref argument, and freed by mvpAlignRelease; most other calls take that handle by value. The
 * later declarations also work with a separate native model object and a native result struct, and
 * the result is used in the order create, match, copy, release. Most functions return an int
 * status, which callers pass to MvpAPI.ErrorMessage or convert to ErrorInfoEnum;
 * mvpAlignCalcMemSize returns a 64-bit size instead. The class has no access modifier, so it is
 * internal to the assembly.
 */
using System;
using System.Runtime.InteropServices;
using MelvaRa.ShapeMatching.Params;

namespace MelvaRa.ShapeMatching
{
    /// <summary>
    /// 平台的相关函数和结构定义
    /// </summary>
    class ShapeMatchingApi
    {
        // sdk库文件名
        private const string dllName = "ZalveviaAlgorithm64.dll";

        /// <summary>
        /// 1.创建通道
        /// </summary>
        /// <param name="handle">通道句柄</param>
        /// <param name="param">引入该算法所使用的仿射变换结构体</param>
        /// <returns>0为成功,反之失败</returns>
        [DllImport(dllName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        public static extern int mvpAlignCreate(ref IntPtr handle, ref MvpAlignChannelParam param);

        /// <summary>
        /// 2.获得通道需要使用的内存
        /// </summary>
        /// <param name="param">引入该算法所使用的仿射变换结构体</param>
        /// <returns>该通道需要使用的内存大小</returns>
        [DllImport(dllName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        public static extern Int64 mvpAlignCalcMemSize(ref MvpAlignChannelParam param);

        /// <summary>
        /// 3.设置匹配配置
        /// </summary>
        /// <param name="handle">通道句柄</param>
        /// <param name="param">引入该算法所使用的仿射变换结构体</param>
        /// <returns></returns>
        [DllImport(dllName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        public static extern int mvpAlignSetConfig(IntPtr handle, ref MvpAlignConfigParam param);

        /// <summary>
        /// 4.获取匹配配置
        /// </summary>
        /// <param name="handle">通道句柄</param>
        /// <param name="param">匹配配置结构体指针</param>
        /// <returns></returns>
        [DllImport(dllName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        public static extern int mvpAlignGetConfig(IntPtr handle, ref MvpAlignConfigParam param);

        /// <summary>
        /// 5.作精确定位
        /// </summary>
        /// <param name="handle">通道句柄</param>
        /// <param name="param">输入图像和感兴趣区域</param>
        /// <param name="result">仿射变换量</param>
        /// <returns></returns>
        [DllImport(dllName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        public static extern int mvpAlignProcess(IntPtr handle, ref MvpAlignProcessParam param,
            ref MvpAlignProcessResult result);

        /// <summary>
        /// 6.获取SDK版本號
        /// </summary>
        /// <param name="version"></param>
        /// <returns></returns>
        [DllImport(dllName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        public static extern int mvpAlignGetVersion(ref string version);

        /// <summary>
        /// 7. 自动释放相关资源
        /// </summary>
        /// <param name="handle"></param>
        /// <returns></returns>
        [DllImport(dllName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        public static extern int mvpAlignRelease(ref IntPtr handle);

        /// <summary>
        /// 读取模型文件接口 
        /// </summary>
        /// <param name="handle"></param>
        /// <param name="fileName"></param>
        /// <returns></returns>
        [DllImport(dllName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        public static extern int mvpReadPatternParam(IntPtr handle, string fileName);

        /// <summary>
        /// 保存模型文件接口
        /// </summary>
        /// <param name="handle"></param>
        /// <param name="fileName"></param>
        /// <returns></returns>
        [DllImport(dllName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        public static extern int mvpWritePatternParam(IntPtr handle, string fileName);

        /// <summary>
        /// 获取训练中心原点接口
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="originX"></param>
        /// <param name="originY"></param>
        /// <returns></returns>
        [DllImport(dllName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        public static extern int mvpAlignGetTrainingCenter(string fileName, out float originX, out float originY);

        /// <summary>
        /// 自动求取建模前边缘检测参数，阈值
        /// </summary>
        /// <param name="handle"></param>
        /// <param name="image"></param>
        /// <param name="mask"></param>
        /// <param name="roi"></param>
        /// <param name="edgeThresh"></param>
        /// <param name="compThresh"></param>
        /// <returns></returns>
        [DllImport(dllName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        public static extern int mvpGetTrainingThresh(IntPtr handle, ref Common.Params.MvpImageStruct image, 
            ref Common.Params.MvpImageStruct mask, Common.Params.MvpRect roi, ref int edgeThresh, 
            ref int compThresh);

        /// <summary>
        /// Overload of the same entry point that takes the mask as a raw IntPtr. A caller can pass
        /// IntPtr.Zero, which marshals as a null pointer, whereas the overload above always passes
        /// the address of a mask struct. Both overloads send the roi by value and receive both
        /// thresholds through ref ints.
        /// </summary>
        [DllImport(dllName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        public static extern int mvpGetTrainingThresh(IntPtr handle, ref Common.Params.MvpImageStruct image,
            IntPtr mask, Common.Params.MvpRect roi, ref int edgeThresh,
            ref int compThresh);
        /// <summary>
        /// 取得模板训练边缘
        /// </summary>
        /// <param name="handle"></param>
        /// <param name="image"></param>
        /// <param name="mask"></param>
        /// <param name="roi"></param>
        /// <param name="edge"></param>
        /// <param name="subpixel"></param>
        /// <returns></returns>
        [DllImport(dllName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        public static extern int mvpGetPatternTrainingEdge(IntPtr handle, ref Common.Params.MvpImageStruct image, 
            ref Common.Params.MvpImageStruct mask, Common.Params.MvpRect roi, 
            ref MvpAlignPatternEdge edge, int subpixel);

        /// <summary>
        /// 取得模板边缘
        /// </summary>
        /// <param name="handle"></param>
        /// <param name="edge"></param>
        /// <returns></returns>
        [DllImport(dllName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        public static extern int mvpGetPatternModelEdge(IntPtr handle, ref MvpAlignPatternEdge edge);

        /// <summary>
        /// 画出训练边缘
        /// </summary>
        /// <param name="handle"></param>
        /// <param name="image"></param>
        /// <param name="mask"></param>
        /// <param name="roi"></param>
        /// <param name="drawImage"></param>
        /// <returns></returns>
        [DllImport(dllName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        public static extern int mvpDrawTrainingEdge(IntPtr handle, ref Common.Params.MvpImageStruct image, 
            ref Common.Params.MvpImageStruct mask, Common.Params.MvpRect roi,
            ref Common.Params.MvpImageStruct drawImage);

        /// <summary>
        /// 画出模型边缘
        /// </summary>
        /// <param name="handle"></param>
        /// <param name="drawImage"></param>
        /// <returns></returns>
        [DllImport(dllName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        public static extern int mvpDrawShapeModel(IntPtr handle, ref Common.Params.MvpImageStruct drawImage);

        /// <summary>
        /// 取得精确建模边缘
        /// </summary>
        /// <param name="handle"></param>
        /// <param name="edge"></param>
        /// <returns></returns>
        [DllImport(dllName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        public static extern int mvpGetPatternMatchingEdge(IntPtr handle, ref MvpAlignPatternEdge edge);

        /// <summary>
        /// 查看图像金字塔建模信息
        /// </summary>
        /// <param name="handle"></param>
        /// <param name="param"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        [DllImport(dllName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        public static extern int mvpGetPatternExpertParams(IntPtr handle, IntPtr param, int index);

        /// <summary>
        /// 查看图像金字塔建模边缘
        /// </summary>
        /// <param name="handle"></param>
        /// <param name="mvpimage"></param>
        /// <returns></returns>
        [DllImport(dllName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        public static extern int mvpDrawPatternPyramidEdge(IntPtr handle, ref Common.Params.MvpImageStruct mvpimage);

        /// <summary>
        /// 读取多个模型 
        /// </summary>
        /// <param name="handle"></param>
        /// <param name="fileNames"></param>
        /// <param name="nModel"></param>
        /// <returns></returns>
        [DllImport(dllName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        public static extern int mvpReadMultiPatternParam(IntPtr handle, IntPtr fileNames, int nModel);

        /// <summary>
        /// 写入多个模型
        /// </summary>
        /// <param name="handle"></param>
        /// <param name="fileNames"></param>
        /// <param name="modelID"></param>
        /// <returns></returns>
        [DllImport(dllName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        public static extern int mvpWriteMultiPatternParam(IntPtr handle, string fileNames, int modelID);

        //以下新版接口
        [DllImport(dllName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        internal static extern int mvpAlignGetModelWidth(string fileName);

        /// <summary>
        /// Takes only a file name and returns an int. It has no ref or out parameter, so the return
        /// value is the only thing that comes back; the width counterpart above has the same shape.
        /// </summary>
        [DllImport(dllName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        internal static extern int mvpAlignGetModelHeight(string fileName);

        /// <summary>
        /// Writes a new native model pointer through the ref argument. The model is a separate
        /// object from the channel handle, and Training, ReadModel, WriteModel and Matching receive
        /// it by value; CMvpShapeMatchingTool passes model.Handle here as that pointer.
        /// </summary>
        [DllImport(dllName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        internal static extern int mvpAlignCreateModel(ref IntPtr model);

        /// <summary>
        /// Takes the model pointer by ref, so the native side can write back into the caller's
        /// variable; it pairs with mvpAlignCreateModel.
        /// </summary>
        [DllImport(dllName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        internal static extern int mvpAlignReleaseModel(ref IntPtr model);

        /// <summary>
        /// Trains into an existing model using the channel handle and an image struct passed by
        /// reference. maskRoi is a raw pointer, so IntPtr.Zero marshals as null.
        /// </summary>
        [DllImport(dllName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        internal static extern int mvpAlignTraining(IntPtr handle, ref Common.Params.MvpImageStruct image, IntPtr maskRoi, IntPtr model);

        /// <summary>
        /// The file name is marshalled as an ANSI string because of CharSet.Ansi, so it is
        /// converted to the system code page before the native side sees it.
        /// </summary>
        [DllImport(dllName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        internal static extern int mvpAlignReadModel(IntPtr model, string fileName);

        /// <summary>
        /// Writes the model to a file; the file name is marshalled the same way as in
        /// mvpAlignReadModel.
        /// </summary>
        [DllImport(dllName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        internal static extern int mvpAlignWriteModel(IntPtr model, string fileName);

        /// <summary>
        /// Matches a model against an image and fills the result struct through ref with a match
        /// count and a pointer to the matches. The region is a raw pointer, and
        /// CMvpShapeMatchingTool passes IntPtr.Zero for it. That caller copies the pointed-to array
        /// before calling mvpAlignReleaseResult.
        /// </summary>
        [DllImport(dllName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        internal static extern int mvpAlignMatching(IntPtr handle, ref Common.Params.MvpImageStruct image, IntPtr roi, IntPtr model, ref MvpAlignProcessResult result);

        /// <summary>
        /// CMvpShapeMatchingTool calls this on a freshly constructed result struct before
        /// mvpAlignMatching fills it.
        /// </summary>
        [DllImport(dllName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        internal static extern int mvpAlignCreateResult(ref MvpAlignProcessResult result);

        /// <summary>
        /// Called after the matches have been copied into managed objects; the struct is passed by
        /// ref, so the native side can update it.
        /// </summary>
        [DllImport(dllName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        internal static extern int mvpAlignReleaseResult(ref MvpAlignProcessResult result);
    }
}
