/*
 * Gives one native channel handle an instance method per native call. CheckResult converts each
 * int status into an ErrorInfoEnum, which the method returns to its caller. Methods that take
 * images convert each MvpImage to an MvpImageStruct, make the native call, and then call Update on
 * every image so that native changes are copied back. The handle is freed only through
 * mvpAlignRelease, because the class has no finalizer, no Dispose and no resizing. The class has
 * no access modifier, so it is internal to the assembly.
 */
using System;

namespace MelvaRa.ShapeMatching
{
    using Location.ShapeMatching.Params;
    using Common;
    using Common.Params;
    using ShapeMatching.Params;
    /// <summary>
    /// Has no lock of its own, so concurrent use of one instance has to be serialized by the
    /// caller.
    /// </summary>
    class ShapeMatchingTool
    {
        /// <summary>
        /// Set by the constructor and passed to every native call except mvpAlignGetVersion.
        /// </summary>
        private IntPtr _handle; //定位工具句柄
        /// <summary>
        /// 定位工具构造函数，指定类型，参数，返回操作结果
        /// </summary>
        /// <param name="param">定位通道参数</param>
        /// <param name="result">操作结果</param>
        public ShapeMatchingTool(
            ref MvpAlignChannelParam param, ref ErrorInfoEnum result)
        {
            _handle = IntPtr.Zero;
            Int32 n = ShapeMatchingApi.mvpAlignCreate(ref _handle, ref param);
            // The constructor reports through the ref result instead of throwing, so an instance
            // exists even when creation failed, and the caller must check result.
            result = CheckResult(result, n);
        }
        /// <summary>
        /// Casts the native code to ErrorInfoEnum. An int-to-enum cast does not check that the
        /// value is defined, so an unlisted code such as 12345 comes back as the unnamed value
        /// (ErrorInfoEnum)12345 rather than reaching the catch.
        /// </summary>
        private ErrorInfoEnum CheckResult(ErrorInfoEnum result, Int32 a)
        {
            try
            {
                result = (ErrorInfoEnum)(a);
            }
            catch (Exception)
            {
            }
            return result;
        }

        /// <summary>
        /// 定位工具-某定位类型-设置参数
        /// </summary>
        /// <param name="param">定位通道参数</param>
        /// <returns></returns>
        public ErrorInfoEnum mvpAlignSetConfig(ref MvpAlignConfigParam param)
        {
            // The MVP_SYS_OK start value is replaced by CheckResult with the native code; every
            // method below follows this pattern.
            var result = ErrorInfoEnum.MVP_SYS_OK;
            var n = ShapeMatchingApi.mvpAlignSetConfig(_handle, ref param);
            result = CheckResult(result, n);

            return result;
        }

        /// <summary>
        /// 定位工具-某定位类型-获取参数
        /// </summary>
        /// <param name="param">定位通道参数</param>
        /// <returns></returns>
        public ErrorInfoEnum mvpAlignGetConfig(ref MvpAlignConfigParam param)
        {
            var result = ErrorInfoEnum.MVP_SYS_OK;
            var n = ShapeMatchingApi.mvpAlignGetConfig(_handle, ref param);
            result = CheckResult(result, n);
            return result;
        }

        /// <summary>
        /// 3.作精确定位
        /// </summary>
        /// <param name="param"></param>
        /// <param name="result"></param>
        /// <returns></returns>
        public ErrorInfoEnum mvpAlignProcess(ref MvpAlignProcessParam param,
            ref MvpAlignProcessResult result)
        {
            // Runs the handle-based mvpAlignProcess, which takes an MvpAlignProcessParam rather
            // than the separate model object used by mvpAlignMatching.
            ErrorInfoEnum retValue = ErrorInfoEnum.MVP_SYS_OK;
            var n = ShapeMatchingApi.mvpAlignProcess(_handle, ref param, ref result);
            retValue = CheckResult(retValue, n);

            return retValue;
        }

        /// <summary>
        /// 获取版本
        /// </summary>
        /// <param name="version"></param>
        /// <returns></returns>
        public ErrorInfoEnum mvpAlignGetVersion(ref string version)
        {
            // The native call takes no handle, so _handle plays no part in it.
            var result = ErrorInfoEnum.MVP_SYS_OK;
            var n = ShapeMatchingApi.mvpAlignGetVersion(ref version);
            result = CheckResult(result, n);
            return result;
        }

        /// <summary>
        /// 释放句柄资源 
        /// </summary>
        /// <returns></returns>
        public ErrorInfoEnum mvpAlignRelease()
        {
            // Passes _handle by ref, so whatever the native release writes back is stored in
            // _handle.
            var result = ErrorInfoEnum.MVP_SYS_OK;
            var n = ShapeMatchingApi.mvpAlignRelease(ref _handle);
            result = CheckResult(result, n);
            return result;
        }

        /// <summary>
        /// 读取模型文件接口 
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        public ErrorInfoEnum mvpReadPatternParam(string filePath)
        {
            // The path is marshalled as ANSI and loaded into the channel handle itself, not into a
            // separate model object.
            var result = ErrorInfoEnum.MVP_SYS_OK;
            int n = ShapeMatchingApi.mvpReadPatternParam(_handle, filePath);
            result = CheckResult(result, n);
            return result;
        }

        /// <summary>
        /// 保存模型文件接口
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        public ErrorInfoEnum mvpWritePatternParam(string filePath)
        {
            var result = ErrorInfoEnum.MVP_SYS_OK;
            int n = ShapeMatchingApi.mvpWritePatternParam(_handle, filePath);
            result = CheckResult(result, n);
            return result;
        }

        /// <summary>
        /// 自动求取建模前边缘检测参数，阈值
        /// </summary>
        /// <param name="image"></param>
        /// <param name="mask"></param>
        /// <param name="roi"></param>
        /// <param name="edgeThresh"></param>
        /// <param name="compThresh"></param>
        /// <returns></returns>
        public ErrorInfoEnum mvpGetTrainingThresh(ref MvpImage image,
            MvpImage mask, MvpRect roi, ref int edgeThresh,
            ref int compThresh)
        {
            // Always uses the overload that passes a mask struct. Both images are updated before
            // the status is converted, so they are updated even when the native call fails.
            var result = ErrorInfoEnum.MVP_SYS_OK;
            MvpImageStruct imagestruct = image.GetImageStruct();
            MvpImageStruct maskstruct = mask.GetImageStruct();
            int n = ShapeMatchingApi.mvpGetTrainingThresh(_handle, ref imagestruct, ref maskstruct, roi, ref edgeThresh,
                ref compThresh);
            image.Update(imagestruct);
            mask.Update(maskstruct);
            result = CheckResult(result, n);

            return result;
        }

        /// <summary>
        /// 取得模板训练边缘
        /// </summary>
        /// <param name="image"></param>
        /// <param name="mask"></param>
        /// <param name="roi"></param>
        /// <param name="edge"></param>
        /// <returns></returns>
        public ErrorInfoEnum mvpGetPatternTrainingEdge(ref MvpImage image,
            ref MvpImage mask, MvpRect roi, ref MvpAlignPatternEdge edge)
        {
            // The subpixel argument is fixed at 0 here; both images are copied back before the
            // status is converted.
            var result = ErrorInfoEnum.MVP_SYS_OK;
            MvpImageStruct imagestruct = image.GetImageStruct();
            MvpImageStruct maskstruct = mask.GetImageStruct();
            int n = ShapeMatchingApi.mvpGetPatternTrainingEdge(_handle, ref imagestruct, ref maskstruct, roi, ref edge, 0);
            image.Update(imagestruct);
            mask.Update(maskstruct);
            result = CheckResult(result, n);
            return result;
        }

        /// <summary>
        /// 取得模板边缘
        /// </summary>
        /// <param name="edge"></param>
        /// <returns></returns>
        public ErrorInfoEnum mvpGetPatternModelEdge(ref MvpAlignPatternEdge edge)
        {
            // The native side fills edge through the ref argument.
            var result = ErrorInfoEnum.MVP_SYS_OK;
            int n = ShapeMatchingApi.mvpGetPatternModelEdge(_handle, ref edge);
            result = CheckResult(result, n);

            return result;
        }

        /// <summary>
        /// 画出训练边缘
        /// </summary>
        /// <param name="image"></param>
        /// <param name="mask"></param>
        /// <param name="roi"></param>
        /// <param name="drawImage"></param>
        /// <returns></returns>
        public ErrorInfoEnum mvpDrawTrainingEdge(MvpImage image,
            MvpImage mask, MvpRect roi, ref MvpImage drawImage)
        {
            // All three structs are copied back into their images, in the order image, mask,
            // drawImage, before the status is converted.
            var result = ErrorInfoEnum.MVP_SYS_OK;
            MvpImageStruct imagestruct = image.GetImageStruct();
            MvpImageStruct maskstruct = mask.GetImageStruct();
            MvpImageStruct drawImagestruct = drawImage.GetImageStruct();
            int n = ShapeMatchingApi.mvpDrawTrainingEdge(_handle, 
                ref imagestruct, ref maskstruct, roi, ref drawImagestruct);
            image.Update(imagestruct);
            mask.Update(maskstruct);
            drawImage.Update(drawImagestruct);
            result = CheckResult(result, n);
            return result;
        }

        /// <summary>
        /// 获取实时图形化待匹配模型
        /// </summary>
        /// <param name="drawImage"></param>
        /// <returns></returns>
        public ErrorInfoEnum mvpDrawShapeModel(ref MvpImage drawImage)
        {
            // Performs the same native draw as CMvpShapeMatchingTool.MvpDrawShapeModel, but
            // without a lock, and it returns the code instead of reporting it.
            var result = ErrorInfoEnum.MVP_SYS_OK;
            MvpImageStruct drawImagestruct = drawImage.GetImageStruct();
            int n = ShapeMatchingApi.mvpDrawShapeModel(_handle, ref drawImagestruct);
            drawImage.Update(drawImagestruct);
            result = CheckResult(result, n);
            return result;
        }

        /// <summary>
        /// 取得精确建模边缘
        /// </summary>
        /// <param name="edge"></param>
        /// <returns></returns>
        public ErrorInfoEnum mvpGetPatternMatchingEdge(ref MvpAlignPatternEdge edge)
        {
            // The native side fills edge through the ref argument, using this channel's handle.
            var result = ErrorInfoEnum.MVP_SYS_OK;
            int n = ShapeMatchingApi.mvpGetPatternMatchingEdge(_handle, ref edge);
            result = CheckResult(result, n);
            return result;
        }
    }
}
