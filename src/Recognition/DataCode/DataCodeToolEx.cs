/*
 * Exposes the native datacode reader with raw native structs and returns ErrorInfoEnum values
 * instead of passing them to MvpAPI.ErrorMessage. The constructor creates a handle, and
 * _IsDisposed tracks it so a second release of the same handle is skipped; Dispose releases it and
 * suppresses the finalizer. mvpDcProcess grows the handle when an image outgrows it and marshals
 * the image, mask and ROI rectangles into unmanaged memory. It frees those buffers right after the
 * native call, then converts each found code into MvpDcCodeInfoEx. The handle swap and decode
 * share one lock; the config and version calls do not take it.
 */
using MelvaRa.Common;
using MelvaRa.Common.Params;
using MelvaRa.Recognition.DataCode.Params;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace MelvaRa.Recognition.DataCode
{
    /// <summary>
    /// datacode封装
    /// </summary>
    public class DataCodeToolEx : IDisposable
    {
        /** 二维码句柄 */
        IntPtr handle = new IntPtr();
        /// <summary>
        /// Receives the pointer written by mvpDcGetVersion.
        /// </summary>
        IntPtr version = new IntPtr();
        /// <summary>
        /// Set to true after a successful release and to false after a successful create;
        /// mvpDcRelease skips the native call while it is true.
        /// </summary>
        private bool _IsDisposed = false;

        /// <summary>
        /// Image size the current handle was created for, compared against each image in
        /// mvpDcProcess.
        /// </summary>
        private int _height = 0;
        private int _width = 0;

        private object internalLockObject = new object();
        /// <summary>
        /// datacode构造函数
        /// </summary>
        public DataCodeToolEx(int width = 0, int height = 0)
        {
            MvpDcChannelParam param = new MvpDcChannelParam();
            // Only a zero dimension falls back to MvpInitHandle's size; any other value, negative
            // included, is used as given.
            if (width == 0 || height == 0)
            {
                param.imgWidth = MvpInitHandle.Width;
                param.imgHeight = MvpInitHandle.Height;
            }
            else
            {
                param.imgWidth = width;
                param.imgHeight = height;
            }
            this._height = param.imgHeight;
            this._width = param.imgWidth;
            mvpDcCreate(ref param);
        }

        ~DataCodeToolEx()
        {
            mvpDcRelease();
        }

        public void Dispose()
        {
            mvpDcRelease();
            // Suppressing finalization after the explicit release stops the finalizer from running
            // mvpDcRelease again.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="param">构造函数参数</param>
        /// <returns></returns>
        internal ErrorInfoEnum mvpDcCreate(ref MvpDcChannelParam param)
        {
            // Writes the new handle into the field; _IsDisposed is reset only on status 0, so a
            // failed create leaves the flag unchanged.
            int result = DataCodeApi.mvpDcCreate(ref handle, ref param);
            if (0 == result)
            {
                _IsDisposed = false;
            }
            ErrorInfoEnum errorInfo = (ErrorInfoEnum)result;
            return errorInfo;
        }

        /// <summary>
        /// 计算内存大小
        /// </summary>
        /// <param name="param">构造函数参数</param>
        /// <returns></returns>
        public long mvpDcCalcMemSize(MvpDcChannelParam param)
        {
            // Takes no handle: the size is computed from the channel parameters alone.
            long size = DataCodeApi.dcCalcMemSize(ref param);
            return size;

        }

        /// <summary>
        /// 获取属性
        /// </summary>
        /// <param name="param">datacode属性参数</param>
        /// <returns></returns>
        public ErrorInfoEnum mvpDcGetConfig(ref MvpDcConfigParam param)
        {
            // Fills the caller's struct in place and returns the status rather than reporting it.
            int result = DataCodeApi.mvpDcGetConfig(handle, ref param);
            ErrorInfoEnum errorInfo = (ErrorInfoEnum)result;
            return errorInfo;
        }

        /// <summary>
        /// 设置属性
        /// </summary>
        /// <param name="param">datacode属性参数</param>
        /// <returns></returns>
        public ErrorInfoEnum mvpDcSetConfig(ref MvpDcConfigParam param)
        {
            int result = DataCodeApi.mvpDcSetConfig(handle, ref param);
            ErrorInfoEnum errorInfo = (ErrorInfoEnum)result;
            return errorInfo;
        }


        private void ResetHandle(MvpImage image)
        {
            if (image.Height > _height || image.Width > _width)
            {
                MvpDcChannelParam param = new MvpDcChannelParam();
                param.imgHeight = image.Height;
                param.imgWidth = image.Width;

                MvpDcConfigParam config = new MvpDcConfigParam();
                mvpDcGetConfig(ref config);
                IntPtr oldHandle = handle;
                mvpDcCreate(ref param);
                mvpDcSetConfig(ref config);
                DataCodeApi.mvpDcRelease(ref oldHandle);

                _height = image.Height;
                _width = image.Width;
            }
        }

        /// <summary>
        /// 二维码识别
        /// </summary>
        /// <param name="paramEx">识别参数</param>
        /// <param name="resultEx">识别结果</param>
        /// <returns></returns>
        public ErrorInfoEnum mvpDcProcess(ref MvpDcProcessParamEx paramEx, ref MvpDcProcessResultEx resultEx)
        {
            // A null image returns MVP_ERR_INPUT_NULL_POINTER before any locking or native call.
            if (paramEx.image == null)
            {
                return ErrorInfoEnum.MVP_ERR_INPUT_NULL_POINTER;
            }

            int widthImage;
            int heightImage;

            // Uses the _old variant of the domain-size call; its width and height decide whether
            // the handle must grow.
            MvpOperatorSet.MvpGetImageDomainSize_old(paramEx.image, out widthImage, out heightImage);

            // The handle swap, the process call and the result copy all run under the lock, so
            // they cannot overlap a swap started by another thread.
            lock (internalLockObject)
            {
                // Either dimension larger than the handle triggers a new handle sized to this
                // image in both, e.g. a 1024x768 handle and a 1280x720 image give a 1280x720
                // handle.
                if (heightImage > _height || widthImage > _width)
                {
                    MvpDcChannelParam param = new MvpDcChannelParam();
                    param.imgHeight = heightImage;
                    param.imgWidth = widthImage;

                    MvpDcConfigParam config = new MvpDcConfigParam();
                    // Settings are read from the old handle before mvpDcCreate overwrites the
                    // handle field.
                    mvpDcGetConfig(ref config);
                    IntPtr oldHandle = handle;
                    ErrorInfoEnum createInfo = mvpDcCreate(ref param);
                    // On a failed create the old handle is put back and the sizes are left alone,
                    // so later calls keep using the previous handle; the create error is returned.
                    if (createInfo != ErrorInfoEnum.MVP_SYS_OK)
                    {
                        handle = oldHandle;
                        return createInfo;
                    }
                    mvpDcSetConfig(ref config);
                    // The old handle is released after the new one has the copied settings; the
                    // get and set status codes are not checked.
                    DataCodeApi.mvpDcRelease(ref oldHandle);

                    _height = heightImage;
                    _width = widthImage;
                }

                // Collects each unmanaged buffer allocated for this call so all of them can be
                // freed straight after mvpDcProcess, whatever status it returns.
                List<IntPtr> listIntPtr = new List<IntPtr>();
                MvpDcProcessParam param1 = new MvpDcProcessParam();
                IntPtr img1 = MarshalTool.MarshalStructureToPtr(paramEx.image.GetImageStruct());
                param1.image = img1;
                MvpMaskRoi roi = new MvpMaskRoi();
                // A mask is marshalled only when it has image data; a zero imageData means a null
                // mask pointer.
                if (paramEx.roi.mask.imageData != IntPtr.Zero)
                {
                    roi.mask = MarshalTool.MarshalStructureToPtr(paramEx.roi.mask);
                    listIntPtr.Add(roi.mask);
                }
                else
                {
                    roi.mask = IntPtr.Zero;
                }
                roi.maskRoi = paramEx.roi.roi;

                // With no rectangles and no mask the ROI pointer is null; otherwise the whole ROI
                // struct is marshalled, even if only one of the two is present.
                if (roi.maskRoi.num == 0 && paramEx.roi.mask.imageData == IntPtr.Zero)
                {
                    param1.roi = IntPtr.Zero;
                }
                else
                {
                    // Rectangles go into a fixed 64-slot array; unused slots stay zero and
                    // rectangles past index 63 are not copied, e.g. num 70 passes only the first
                    // 64.
                    MvpRect2D32s[] array = new MvpRect2D32s[64];
                    for (int i = 0; i < roi.maskRoi.num; i++)
                    {
                        if (i < 64)
                        {
                            array[i] = roi.maskRoi.rect[i];
                        }
                    }
                    roi.maskRoi.rect = array;
                    param1.roi = MarshalTool.MarshalStructureToPtr(roi);
                    listIntPtr.Add(param1.roi);
                }

                param1.reserved = paramEx.reserved;

                listIntPtr.Add(img1);

                MvpDcProcessResult result1 = new MvpDcProcessResult();
                int ret1 = DataCodeApi.mvpDcProcess(handle, ref param1, ref result1);
                // Image, mask and ROI buffers are freed before the status or the results are
                // examined.
                foreach (var item in listIntPtr)
                {
                    if (item != IntPtr.Zero)
                    {
                        Marshal.FreeHGlobal(item);
                    }
                }
                // A native error returns at once and leaves resultEx untouched.
                if (ret1 != 0)
                {
                    return (ErrorInfoEnum)ret1;
                }
                // No codes found: returns the success status and leaves resultEx as the caller
                // passed it.
                if (result1.nDataCode == 0)
                {
                    return (ErrorInfoEnum)ret1;
                }
                ErrorInfoEnum errorInfo = (ErrorInfoEnum)ret1;
                if (result1.nDataCode > 0)
                {
                    // nDataCode is stored on resultEx first and then used as the element count for
                    // marshalling the native code array.
                    resultEx.nDataCode = result1.nDataCode;
                    List<MvpDcCodeInfo> listDcCodeInfo = MarshalTool.MarshalPtrToStructArray<MvpDcCodeInfo>(result1.pDataCode, resultEx.nDataCode);
                    List<MvpDcCodeInfoEx> listDcCodeInfoEx = new List<MvpDcCodeInfoEx>();
                    foreach (var item in listDcCodeInfo)
                    {
                        MvpDcCodeInfoEx dcCodeInfo = new MvpDcCodeInfoEx();
                        string str = "";
                        // UTF-8 when isUtf8 accepts the bytes, ANSI otherwise. dataLen is also
                        // copied below, so the stored length is the native byte count, which can
                        // exceed the string's character count for multibyte text.
                        if (MarshalTool.isUtf8(item.pData))
                        {
                            str = MarshalTool.PtrToStringUtf8(item.pData, item.dataLen);
                        }
                        else
                        {
                            str = Marshal.PtrToStringAnsi(item.pData, item.dataLen);
                        }
                        dcCodeInfo.pData = str;
                        // pPointPos and reserved are assigned straight from the native struct's
                        // fields rather than rebuilt as managed points.
                        dcCodeInfo.pPointPos = item.pPointPos;
                        dcCodeInfo.quality = item.quality;
                        dcCodeInfo.type = item.type;
                        dcCodeInfo.angle = item.angle;
                        dcCodeInfo.dataLen = item.dataLen;
                        // The three quality-evaluation blocks are marshalled from their native
                        // pointers into managed structs.
                        dcCodeInfo.dpmQE = MarshalTool.MarshalPtrToStruct<MvpQeItemsDPM>(item.dpmQE);
                        dcCodeInfo.iso15415QE = MarshalTool.MarshalPtrToStruct<MvpQeItemsISO15415>(item.iso15415QE);
                        dcCodeInfo.semiQE = MarshalTool.MarshalPtrToStruct<MvpQeItemsSEMI>(item.semiQE);
                        dcCodeInfo.signPolarity = item.signPolarity;
                        dcCodeInfo.version = item.version;
                        dcCodeInfo.signMirror = item.signMirror;
                        dcCodeInfo.edgeContrast = item.edgeContrast;
                        dcCodeInfo.ppm = item.ppm;
                        dcCodeInfo.reserved = item.reserved;

                        listDcCodeInfoEx.Add(dcCodeInfo);
                    }
                    resultEx.pDataCode = listDcCodeInfoEx;
                }
                // Reached only when ret1 is 0 and at least one code was copied.
                return errorInfo;
            }
        }
        /// <summary>
        /// 获取版本
        /// </summary>
        /// <returns></returns>
        public ErrorInfoEnum mvpDcGetVersion()
        {
            // The version pointer is written into the version field; only the status is returned.
            int result = DataCodeApi.mvpDcGetVersion(handle, ref version);
            ErrorInfoEnum errorInfo = (ErrorInfoEnum)result;
            return errorInfo;
        }

        /// <summary>
        /// datacode释放链接
        /// </summary>
        internal ErrorInfoEnum mvpDcRelease()
        {
            int result = 0;
            // No handle counts as success. Otherwise the native release runs only while
            // _IsDisposed is false, and a failed release leaves the flag false, so a later call
            // tries again.
            if (handle == IntPtr.Zero)
            {
                return ErrorInfoEnum.MVP_SYS_OK;
            }
            if (false == _IsDisposed)
            {
                result = DataCodeApi.mvpDcRelease(ref handle);
                if (result == 0)
                {
                    _IsDisposed = true;
                }
            }
            ErrorInfoEnum errorInfo = (ErrorInfoEnum)result;
            return errorInfo;
        }

        [Obsolete("废弃接口不推荐使用")]
        public ErrorInfoEnum mvpDcTrainning(ref MvpImage image, ref MvpDcConfigParam enable, ref MvpDcProcessResultEx resultEx)
        {
            ErrorInfoEnum errorInfo = ErrorInfoEnum.MVP_SYS_OK;
            return errorInfo;
        }
        [Obsolete("废弃接口不推荐使用")]
        public ErrorInfoEnum mvpDcReadTrained(string fileName)
        {
            ErrorInfoEnum errorInfo = ErrorInfoEnum.MVP_SYS_OK;
            return errorInfo;
        }
        [Obsolete("废弃接口不推荐使用")]
        public ErrorInfoEnum mvpDcWriteTrained(string fileName)
        {
            ErrorInfoEnum errorInfo = ErrorInfoEnum.MVP_SYS_OK;
            return errorInfo;
        }
    }
}
