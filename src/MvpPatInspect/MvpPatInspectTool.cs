/*
 * Wraps a native variation-model handle for defect inspection. The constructor creates the model
 * from MvpPatInspectChannelParam, and the public methods train it on defect-free images, set or
 * read its thresholds, load or save it as a file, and compare new images against it. Each
 * operation turns MvpImage objects into MvpImageStruct values and passes them with the handle to
 * MvpPatInspectaApi. Where structs go by reference, the images are then refreshed with Update.
 * Methods return the native result as ErrorInfoEnum instead of reporting it, and Dispose clears
 * the native model once, guarded by _IsDisposed.
 */
using System;
using System.Runtime.InteropServices;
using MelvaRa.Common;
using MelvaRa.Common.Params;
using MelvaRa.MvpPatInspect.Params;
using System.Linq;

namespace MelvaRa.MvpPatInspect
{
    /// <summary>
    /// 变异检测
    /// </summary>
    public class MvpPatInspectTool : IDisposable
    {
        /// <summary>
        /// 参数结构体
        /// </summary>
        private MvpPatInspectChannelParam _parm;

        /// <summary>
        /// 模型句柄
        /// </summary>
        private IntPtr handle;
        /// <summary>
        /// Set by the first Dispose so the model is cleared at most once; mvpCreateVariationModel
        /// sets it back to false when creation succeeds.
        /// </summary>
        private bool _IsDisposed = false;

        /// <summary>
        /// 构造函数，创建变异检测模型
        /// </summary>
        /// <param name="parm">参数</param>
        public MvpPatInspectTool(MvpPatInspectChannelParam parm)
        {
            _parm = parm;
            mvpCreateVariationModel(parm);
        }

        #region IDisposable Members

        //implement IDisposable
        public void Dispose()
        {
            Dispose(true);
            // Suppresses the finalizer because the native model has already been cleared.
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// 释放资源
        /// </summary>
        /// <param name="bDisposeStatus"></param>
        protected virtual void Dispose(bool bDisposeStatus)
        {
            if (!_IsDisposed)
            {
                // A zero handle means no model exists, so the native clear is skipped, but the
                // instance is still marked as disposed.
                if (handle != IntPtr.Zero)
                {
                    mvpClearVariationModel();
                    handle = IntPtr.Zero;
                }
                _IsDisposed = true;
            }
        }
        #endregion
        /// <summary>
        /// 析构函数
        /// </summary>
        ~MvpPatInspectTool()
        {
            Dispose(false);
        }


        /// <summary>
        /// 变异检测模型清除
        /// </summary>
        private ErrorInfoEnum mvpClearVariationModel()
        {

            // The handle field is passed by reference; Dispose sets its own copy to zero after
            // this returns.
            int res = MvpPatInspectaApi.mvpClearVariationModel(ref handle);
            return (ErrorInfoEnum)res;
        }

        /// <summary>
        /// 使用变异检测算子进行缺陷痕检
        /// </summary>
        /// <param name="image">原始图像</param>
        /// <param name="resMask">缺陷掩模</param>
        /// <returns></returns>
        public ErrorInfoEnum mvpCompareVariationModel(MvpImage image, ref MvpImage resMask)
        {
            // Structs are taken from both images, and both images are refreshed afterward, because
            // the native call gets them by reference and may rewrite them.
            MvpImageStruct imageStruct = image.GetImageStruct();
            MvpImageStruct resMaskStruct = resMask.GetImageStruct();
            int res = MvpPatInspectaApi.mvpCompareVariationModel(handle, ref imageStruct, ref resMaskStruct);
            image.Update(imageStruct);
            resMask.Update(resMaskStruct);
            return (ErrorInfoEnum)res;
        }

        /// <summary>
        /// 用变异检测模型扩展方式进行缺陷痕检
        /// </summary>
        /// <param name="image">原始图像</param>
        /// <param name="resMask">缺陷掩模</param>
        /// <param name="mode">差分图后处理方式</param>
        /// <returns></returns>
        public ErrorInfoEnum mvpCompareExtVariationModel(MvpImage image, ref MvpImage resMask,ECompareExtVariationModel mode)
        {
            // The mode is sent as the ANSI text of the enum member name. It is allocated in
            // unmanaged memory and freed right after the call, before the images are updated.
            IntPtr mode_ptr = Marshal.StringToHGlobalAnsi(mode.ToString());
            MvpImageStruct imageStruct = image.GetImageStruct();
            MvpImageStruct resMaskStruct = resMask.GetImageStruct();
            int res = MvpPatInspectaApi.mvpCompareExtVariationModel(handle, ref imageStruct, ref resMaskStruct,mode_ptr);
            Marshal.FreeHGlobal(mode_ptr);
            image.Update(imageStruct);
            resMask.Update(resMaskStruct);
            return (ErrorInfoEnum)res;
        }

        /// <summary>
        /// 创建变异检测模型
        /// </summary>
        /// <param name="param">参数</param>
        /// <returns></returns>
        private ErrorInfoEnum mvpCreateVariationModel(MvpPatInspectChannelParam param)
        {

            // The native struct carries the mode as a fixed 256-char array, filled from the enum
            // member name.
            MvpPatInspectChannelParam_C paramPatInsC = new MvpPatInspectChannelParam_C();
            paramPatInsC.imgWidth = param.imgWidth;
            paramPatInsC.imgHeight = param.imgHeight;
            char[] modeChar = new char[256];
            char[] paramStringChar = param.mode.ToString().ToArray();
            // Names shorter than 256 chars are copied whole, and the other slots keep the default
            // '\0'; a 7-char name fills slots 0 to 6 and leaves 249 zeros. Longer names are cut to
            // their first 256 chars.
            if (paramStringChar.Length < 256)
            {
                for (int i = 0; i < paramStringChar.Length; i++)
                {
                    modeChar[i] = paramStringChar[i];
                }
            }
            else
            {
                for (int i = 0; i < 256; i++)
                {
                    modeChar[i] = paramStringChar[i];
                }
            }
            paramPatInsC.mode = modeChar;

            int res = MvpPatInspectaApi.mvpCreateVariationModel(ref handle, ref paramPatInsC);
            // Only a successful create clears the disposed flag, so that Dispose will later clear
            // this model.
            if (res == 0)
            {
                _IsDisposed = false;
            }
            return (ErrorInfoEnum)res;
        }

        /// <summary>
        /// 获取阈值图像
        /// </summary>
        /// <param name="minImage">最小阈值图像</param>
        /// <param name="maxImage">最大阈值图像</param>
        /// <returns></returns>
        public ErrorInfoEnum mvpGetThreshImagesVariationModel(ref MvpImage minImage, ref MvpImage maxImage)
        {
            MvpImageStruct minImageStruct = minImage.GetImageStruct();
            MvpImageStruct maxImageStruct = maxImage.GetImageStruct();
            int res = MvpPatInspectaApi.mvpGetThreshImagesVariationModel(handle, ref minImageStruct, ref maxImageStruct);
            // Images are updated only on success; on failure the caller's images are left as they
            // were.
            if (res == 0)
            {
                minImage.Update(minImageStruct);
                maxImage.Update(maxImageStruct);
                // Marks both images as disposed, so their own disposal does not release the native
                // buffers the call filled in.
                minImage.isDispose = true;
                maxImage.isDispose = true;
            }
            return (ErrorInfoEnum)res;
        }

        /// <summary>
        /// 获取变异检测模型
        /// </summary>
        /// <param name="minImage">参考图像</param>
        /// <param name="maxImage">变异图像</param>
        /// <returns></returns>
        public ErrorInfoEnum mvpGetVariationModel(ref MvpImage minImage, ref MvpImage maxImage)
        {
            // This native call returns pointers to native image structs, instead of filling
            // structs supplied by the caller.
            IntPtr minImagePtr = IntPtr.Zero;
            IntPtr maxImagePtr = IntPtr.Zero;
            int res = MvpPatInspectaApi.mvpGetVariationModel(handle, ref minImagePtr, ref maxImagePtr);
            if (res == 0)
            {
                // Each pointer is read into a managed struct copy, which is then applied to the
                // caller's image.
                MvpImageStruct minImageStruct = MarshalTool.MarshalPtrToStruct<MvpImageStruct>(minImagePtr);
                MvpImageStruct maxImageStruct = MarshalTool.MarshalPtrToStruct<MvpImageStruct>(maxImagePtr);
                minImage.Update(minImageStruct);
                maxImage.Update(maxImageStruct);
                // Same flag handling as in mvpGetThreshImagesVariationModel, here for images whose
                // structs came from the native model.
                minImage.isDispose = true;
                maxImage.isDispose = true;
            }
            return (ErrorInfoEnum)res;
        }

        /// <summary>
        /// 直接设置变异检测模型的绝对阈值和变异阈值
        /// </summary>
        /// <param name="refImage">参考图像</param>
        /// <param name="varImage">变异图像</param>
        /// <param name="AbsThreshold">均值图像绝对阈值上下限</param>
        /// <param name="AbsThresNum">绝对阈值数量，仅支持为2</param>
        /// <param name="VarThreshold">变异阈值上下限</param>
        /// <param name="VarThresNum">变异阈值数量，仅支持为2</param>
        /// <returns></returns>
        public ErrorInfoEnum mvpPrepareDirectVariationModel(
            MvpImage refImage,
            ref MvpImage varImage,
            byte[] AbsThreshold,
            int AbsThresNum,
            float[] VarThreshold,
            int VarThresNum)
        {
            MvpImageStruct refImageStruct = refImage.GetImageStruct();
            MvpImageStruct varImageStruct = varImage.GetImageStruct();
            // Passing element 0 by ref gives the native side the start of each array, and the
            // counts are sent separately. An empty array throws IndexOutOfRangeException before
            // the call, and the counts are not compared with the array lengths here.
            int res = MvpPatInspectaApi.mvpPrepareDirectVariationModel(ref refImageStruct,
                ref varImageStruct,
                handle, ref AbsThreshold[0],
                AbsThresNum,
                ref VarThreshold[0],
                VarThresNum);
            // Both images are refreshed whatever result code the call returned.
            refImage.Update(refImageStruct);
            varImage.Update(varImageStruct);
            return (ErrorInfoEnum)res;
        }

        /// <summary>
        /// 设置变异检测模型的绝对阈值和变异阈值
        /// </summary>
        /// <param name="AbsThreshold">均值图像绝对阈值上下限</param>
        /// <param name="VarThreshold">变异阈值上下限</param>
        /// <returns></returns>
        public ErrorInfoEnum mvpPrepareVariationModel(byte[] AbsThreshold, float[] VarThreshold)
        {
            // Both arrays need at least one element, because element 0 is passed by ref; an empty
            // one returns MVP_ERR_CONFIG_CONTROL_VALUE without a native call. The array lengths
            // become the counts, so two bytes and two floats give counts 2 and 2.
            if (AbsThreshold.Length != 0 && VarThreshold.Length != 0)
            {
                int res = MvpPatInspectaApi.mvpPrepareVariationModel(handle, ref AbsThreshold[0], AbsThreshold.Length, ref VarThreshold[0], VarThreshold.Length);
                return (ErrorInfoEnum)res;
            }
            else
            {
                return ErrorInfoEnum.MVP_ERR_CONFIG_CONTROL_VALUE;
            }

        }

        /// <summary>
        /// 读取变异检测模型文件
        /// </summary>
        /// <param name="filePath">文件存储路径</param>
        /// <returns></returns>
        public ErrorInfoEnum mvpReadVariationModel(String filePath)
        {
            // The path string reaches the native side through the default string marshalling of
            // DllImport.
            int res = MvpPatInspectaApi.mvpReadVariationModel(handle, filePath);
            return (ErrorInfoEnum)res;
        }

        /// <summary>
        /// 用无缺陷图训练变异检测模型
        /// </summary>
        /// <param name="idealImgs">无缺陷训练图</param>
        /// <returns></returns>
        public ErrorInfoEnum mvpTrainVariationModel(MvpImage[] idealImgs)
        {
            // An empty array returns MVP_ERR_CONFIG_CONTROL_VALUE without calling the native side.
            if (idealImgs.Length != 0)
            {
                MvpImageStruct[] imageStructs = new MvpImageStruct[idealImgs.Length];
                for (int i = 0; i < idealImgs.Length; i++)
                {
                    imageStructs[i] = idealImgs[i].GetImageStruct();
                }
                // The structs are copied into one unmanaged block, which is passed together with
                // the image count.
                IntPtr imagesPtr = MarshalTool.MarshalStructArrayToPtr(imageStructs, imageStructs.Length);
                int res = MvpPatInspectaApi.mvpTrainVariationModel(handle, imagesPtr, idealImgs.Length);
                return (ErrorInfoEnum)res;
            }
            else
            {
                return ErrorInfoEnum.MVP_ERR_CONFIG_CONTROL_VALUE;
            }

        }

        /// <summary>
        /// 保存变异检测模型
        /// </summary>
        /// <param name="filePath">文件存储路径</param>
        /// <returns></returns>
        public ErrorInfoEnum mvpWriteVariationModel(String filePath)
        {
            int res = MvpPatInspectaApi.mvpWriteVariationModel(handle, filePath);
            return (ErrorInfoEnum)res;
        }
    }
}
