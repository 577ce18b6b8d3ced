/*
 * Drives the same native NCC handle as the Ex tool, but sizes it by area against _roiWidth times
 * _roiHeight. It uses the largest ROI rectangle when ROIs are given and the whole image otherwise.
 * When the handle grows in matching mode and no pattern file has been read, the current pattern is
 * first saved to NCC_Temp.model. ResetHandle then creates the new handle, reloads the pattern,
 * restores the config and releases the old handle. mvpReadNccPatternParam can call ResetHandle in
 * training mode to fit a larger pattern file. No locking is done here.
 */
using MelvaRa.Common;
using MelvaRa.Common.Params;
using MelvaRa.MvpNccMatching.Params;
using System;
using System.Linq;
using System.Runtime.InteropServices;

namespace MelvaRa.MvpNccMatching
{
    public class MvpNccMatchingToolXL : IDisposable
    {
        /// <summary>
        /// The native handle. _roiWidth and _roiHeight hold the size it was created for, and growth
        /// checks compare areas against their product.
        /// </summary>
        private IntPtr handle;

        #region Destructor   析构函数

        /// <summary>
        /// 释构函数。
        /// </summary>
        ~MvpNccMatchingToolXL()
        {
            if (!_IsDisposed)
            {
                mvpNccRelease();
            }
        }

        private bool _IsDisposed = false;

        #endregion


        #region Private Member  私有成员


        #region 单例模式
        private int _roiWidth = 0;
        private int _roiHeight = 0;
        /// <summary>
        /// Last pattern file read through mvpReadNccPatternParam. Reads of tempModelString are
        /// excluded, so reading the temporary file does not overwrite it.
        /// </summary>
        private string readNccPatternStr = "";
        /// <summary>
        /// Path of the temporary pattern saved before a rebuild. It stays null until the first such
        /// save.
        /// </summary>
        private string tempModelString;

        #endregion 

        #region 单例模式
        /// <summary>
        /// Unmanaged copy of the current image, overwritten on every process call and freed after a
        /// successful one.
        /// </summary>
        IntPtr imgSrc = new IntPtr();
        IntPtr rois = new IntPtr();

        #endregion 
        #endregion

        #region Construcor 构造函数

        /// <summary>
        /// 构造函数
        /// </summary>
        public MvpNccMatchingToolXL(int width = 0, int height = 0)
        {
            handle = new IntPtr();
            MvpNccChannelParam channel = new MvpNccChannelParam();
            // The stored size is the raw argument even when it is zero. With the default arguments
            // the product is 0, so the first process call with any non-empty image or ROI rebuilds
            // the handle.
            _roiWidth = width;
            _roiHeight = height;
            if (width == 0 || height == 0)
            {
                channel.width = MvpInitHandleXL.Width;
                channel.height = MvpInitHandleXL.Height;
            }
            else
            {
                channel.width = width;
                channel.height = height;
            }
            int functionValue = MvpNccMatchingApi.mvpNccCreate(ref handle, ref channel);
            MvpAPI.ErrorMessage(functionValue);

            if (functionValue == 0)
            {
                _IsDisposed = false;
            }
        }
        #endregion

        #region Function Method  功能函数

        /// <summary>
        /// 设置算法参数
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        public ErrorInfoEnum mvpNccSetConfig(ref MvpNccConfigParam param)
        {
            Int32 functionValue = MvpNccMatchingApi.mvpNccSetConfig(handle, ref param);
            return (ErrorInfoEnum)functionValue;
        }

        /// <summary>
        /// 获取算法参数
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        public ErrorInfoEnum mvpNccGetConfig(ref MvpNccConfigParam param)
        {
            int functionValue = MvpNccMatchingApi.mvpNccGetConfig(handle, ref param);

            return (ErrorInfoEnum)functionValue;
        }


        /// <summary>
        /// 获取中间过程所需时间参数
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        public ErrorInfoEnum mvpNccGetDebug(ref MvpNccDebugParam param)
        {
            int functionValue = MvpNccMatchingApi.mvpNccGetDebug(handle, ref param);

            return (ErrorInfoEnum)functionValue;
        }


        /// <summary>
        /// 根据结构体 自动获取结构体最大的索引
        /// </summary>
        /// <param name="roi"></param>
        /// <returns></returns>
        private int GetMaxRoiIndex(MvpRoi roi, ref int needHandleSize)
        {
            int indexSave = 0;
            // The strict comparison keeps the first rectangle on ties. Example: rectangles of
            // 100x50, 80x80 and 70x70 have areas 5000, 6400 and 4900, giving index 1 and
            // needHandleSize 6400. With num 0 the result is 0 and needHandleSize is unchanged.
            for (int i = 0; i < roi.num; i++)
            {
                if (roi.rect[i].width * roi.rect[i].height > needHandleSize)
                {
                    needHandleSize = roi.rect[i].width * roi.rect[i].height;
                    indexSave = i;
                }
            }
            return (indexSave);
        }

        /// <summary>
        /// 检测图像中指定良率的匹配区域
        /// </summary>
        /// <param name="paramEx"></param>
        /// <param name="resultEx"></param>
        /// <returns></returns>
        public ErrorInfoEnum mvpNccProcess(ref MvpNccXlProcessParam paramEx, ref MvpNccProcessResultEx resultEx)
        {
            #region 参数判断部分

            if (paramEx.imgSrc == null)
            {
                return (ErrorInfoEnum.MVP_ERR_INPUT_NULL_POINTER);
            }

            #endregion

            #region 图像和ROI大小设置模块

            if (paramEx.roi.num == 0)  // 没有传入有效的roi 按照传入参数的大小进行设置 
            {


                // Areas are compared, not dimensions. A 640x480 handle (area 307200) is not
                // rebuilt for a 1000x300 image (area 300000), even though the image is wider.
                if (((paramEx.imgSrc.width)*(paramEx.imgSrc.height)) > (_roiHeight * _roiWidth))
                {
                    MvpNccChannelParam channel = new MvpNccChannelParam();
                    channel.width = paramEx.imgSrc.width;
                    channel.height = paramEx.imgSrc.height;
                    if (paramEx.mode == MvpNccProcessMode.MVP_MATCHING_NCC)
                    {
                        // No pattern file has been read, so the pattern is first written to
                        // NCC_Temp.model in the current directory, letting ResetHandle reload it
                        // into the new handle.
                        if (String.IsNullOrEmpty(readNccPatternStr))
                        {
                            string appPath = System.IO.Directory.GetCurrentDirectory();
                            tempModelString = appPath+ @"\NCC_Temp.model";

                            mvpWriteNccPatternParam(tempModelString);
                        }
                        
                    }
                    // When a pattern file has been read, ResetHandle reloads that file first and
                    // falls back to the temporary file only if the read fails.
                    ResetHandle(paramEx.mode,channel);
                }
            }
            else // 优先传入ROI 进行判断
            {
                int needHandleSize = 0;
                int indexMax = GetMaxRoiIndex(paramEx.roi,ref needHandleSize);
                // The new handle takes the width and height of the largest rectangle, not the size
                // of the image.
                if (needHandleSize > (_roiHeight * _roiWidth))
                {
                    MvpNccChannelParam channel = new MvpNccChannelParam();
                    channel.width = paramEx.roi.rect[indexMax].width;
                    channel.height = paramEx.roi.rect[indexMax].height;
                    if (paramEx.mode == MvpNccProcessMode.MVP_MATCHING_NCC)
                    {
                        if (String.IsNullOrEmpty(readNccPatternStr))
                        {
                            string appPath = System.IO.Directory.GetCurrentDirectory();
                            tempModelString = appPath + @"\NCC_Temp.model";
                            mvpWriteNccPatternParam(tempModelString);
                        }
                    }
                    ResetHandle(paramEx.mode,channel);
                }
            }

            #endregion

            #region caculate internal

            MvpNccProcessParam param = new MvpNccProcessParam();
            param.mode = paramEx.mode;

            MvpImageStruct imgData_Src = paramEx.imgSrc.GetImageStruct();

            imgSrc = MarshalTool.MarshalStructureToPtr(imgData_Src);
            param.imgSrc = imgSrc;
            paramEx.reserved = new Int32[32];
            param.reserved = paramEx.reserved; 

            MvpMaskRoi maskRoi = new MvpMaskRoi();
            maskRoi.mask = IntPtr.Zero;
            maskRoi.maskRoi = paramEx.roi;
            // Only the ROI rectangles are sent, and the mask is always null. The ROI pointer is
            // therefore null when num is 0, and it is freed below only when num is non-zero.
            if (maskRoi.maskRoi.num == 0)
            {
                param.roi = IntPtr.Zero;
            }
            else
            {
                param.roi = MarshalTool.MarshalStructureToPtr(maskRoi);
            }
            MvpNccProcessResult result = new MvpNccProcessResult();
            Int32 functionValue = MvpNccMatchingApi.mvpNccProcess(handle, ref param, ref result);
            if (functionValue == 0)
            {

                resultEx.nMatching = result.nMatching;
                if (result.nMatching != 0)
                {
                    resultEx.pMatching = (MarshalTool.MarshalPtrToStructArray<MvpNccMatchingInfo>(result.pMatching, result.nMatching)).ToArray();
                }
                Marshal.FreeHGlobal(imgSrc);
                if (maskRoi.maskRoi.num != 0)
                {
                    Marshal.FreeHGlobal(param.roi);
                }
                if (maskRoi.mask != System.IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(maskRoi.mask);
                }
            }
            #endregion



            return (ErrorInfoEnum)functionValue;
        }

        /// <summary>
        /// 重置句柄
        /// </summary>
        /// <param name="mode"></param>
        /// <param name="channel"></param>
        private void ResetHandle(MvpNccProcessMode mode,MvpNccChannelParam channel)
        {
            // The old size and handle are saved so that a failed create can restore them. On
            // success, the new size is already stored before the pattern reload, so
            // mvpReadNccPatternParam rebuilds again only if the file's area is larger still.
            int oldWidth = _roiWidth;
            int oldHeight = _roiHeight;
            _roiWidth = channel.width;
            _roiHeight = channel.height;
            IntPtr _handle = handle;
            MvpNccConfigParam configParam = new MvpNccConfigParam();
            // Config is read from the old handle before it is replaced, so it can be applied to
            // the new one.
            int functionValue_new = MvpNccMatchingApi.mvpNccGetConfig(handle, ref configParam);

            int functionValue = MvpNccMatchingApi.mvpNccCreate(ref handle, ref channel);

            // 如果大小不同 模型需要重新进行读取和存储
            if (functionValue != 0)
            {
                handle = _handle;
                _roiWidth = oldWidth;
                _roiHeight = oldHeight;
                MvpAPI.ErrorMessage(functionValue);
                return;
            }

            if (mode == MvpNccProcessMode.MVP_MATCHING_NCC)  // 这种情况下 handle 里面的数据相当多  ROI 的 size 没有保存 所以不能直接读取 
            {                                       
                // If reading the remembered file fails, the temporary file is tried instead.
                // Without a remembered file, only the temporary file is read, and it stays null if
                // it was never saved.
                if (!String.IsNullOrEmpty(readNccPatternStr))
                {
                    functionValue_new = (int)mvpReadNccPatternParam(readNccPatternStr);
                    if (functionValue_new != 0)
                    {
                        functionValue_new = (int)mvpReadNccPatternParam(tempModelString);
                    }
                    MvpAPI.ErrorMessage(functionValue_new);
                }
                else
                {
                    functionValue_new = (int)mvpReadNccPatternParam(tempModelString);
                    MvpAPI.ErrorMessage(functionValue_new);
                }
               
            }
            

            // Config is applied only after the pattern reload, and the old handle is released
            // last.
            functionValue = MvpNccMatchingApi.mvpNccSetConfig(handle, ref configParam);  // 将之前的 配置参数 返回给handle 

            MvpNccMatchingApi.mvpNccRelease(ref _handle);
            if (functionValue == 0)
            {
                _IsDisposed = false;
                MvpAPI.ErrorMessage(functionValue);
            }
        }

        /// <summary>
        /// 获取算法版本号
        /// </summary>
        /// <returns></returns>
        public ErrorInfoEnum mvpNccGetVersion(ref string version)
        {
            int functionValue = MvpNccMatchingApi.mvpNccGetVersion(handle, ref version);
            return (ErrorInfoEnum)functionValue;
        }

        /// <summary>
        /// 释放句柄函数
        /// </summary>
        /// <returns></returns>
        internal ErrorInfoEnum mvpNccRelease()
        {
            // _IsDisposed becomes true only when the native release returns zero.
            Int32 functionValue = MvpNccMatchingApi.mvpNccRelease(ref handle);

            if (functionValue == 0)
            {
                _IsDisposed = true;
            }
            return (ErrorInfoEnum)functionValue;
        }
        public ErrorInfoEnum mvpReadNccPatternParam(String fileName)
        {
            int width = MvpNccMatchingApi.mvpNccGetModelWidth(fileName);
            int height = MvpNccMatchingApi.mvpNccGetModelHeight(fileName);
            // Only a pattern with a larger area than the current handle causes a rebuild. Training
            // mode is passed so ResetHandle does not reload a pattern and recurse.
            if ((width * height) > (_roiWidth * _roiHeight))
            {
                MvpNccChannelParam param = new MvpNccChannelParam();
                param.height = height;
                param.width = width;
                ResetHandle(MvpNccProcessMode.MVP_TRAINING_NCC, param);
            }

            Int32 functionValue = MvpNccMatchingApi.mvpReadNccPatternParam(handle, fileName);
            // Reading the temporary file leaves readNccPatternStr unchanged, so a later rebuild
            // still prefers the caller's own file.
            if (fileName != tempModelString)
            {
                readNccPatternStr = fileName;
            }
            return (ErrorInfoEnum)functionValue;
        }

        public ErrorInfoEnum mvpWriteNccPatternParam(string fileName)
        {
            // Writes the pattern held in the current handle. mvpNccProcess uses this to save the
            // temporary file before a rebuild.
            Int32 functionValue = MvpNccMatchingApi.mvpWriteNccPatternParam(handle, fileName);
            return (ErrorInfoEnum)functionValue;
        }
        #endregion
        #region IDisposable 成员

        public void Dispose()
        {
            if (!_IsDisposed)
            {
                mvpNccRelease();
            }
            // Stops the finalizer from running a second release after Dispose.
            GC.SuppressFinalize(this);
        }

        #endregion
    }
}
