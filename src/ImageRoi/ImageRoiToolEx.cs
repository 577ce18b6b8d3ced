/*
 * Public ROI wrapper whose sized constructor creates the native handle. Dispose releases the
 * handle, or the finalizer does if Dispose was never called, and _IsDisposed stops Dispose from
 * releasing twice. Processing goes through the extended native entry, then rebuilds the plain
 * MvpRoiResult into an MvpRoiResultEx by reading the mask structure out of the unmanaged pointer
 * the library returns.
 */
using System;
using MelvaRa.Common;
using MelvaRa.Common.Params;
using MelvaRa.ImageRoi.Params;


namespace MelvaRa.ImageRoi
{
    public class ImageRoiToolEx
    {
        private System.IntPtr handle;
        bool _IsDisposed = false;

        public ImageRoiToolEx(int width, int height)
        {
            MvpRoiChannelParam mvpRoiChannelParam = new MvpRoiChannelParam();
            // If width or height is zero, both dimensions come from MvpInitHandle, so (640, 0)
            // uses both MvpInitHandle values. Negative sizes pass through unchanged.
            if (width == 0 || height == 0)
            {
                mvpRoiChannelParam.width = MvpInitHandle.Width;
                mvpRoiChannelParam.height = MvpInitHandle.Height;
            }
            else
            {
                mvpRoiChannelParam.width = width;
                mvpRoiChannelParam.height = height;
            }
            ErrorInfoEnum res = mvpRoiCreate(ref mvpRoiChannelParam);

            if (res == ErrorInfoEnum.MVP_SYS_OK)
            {
                _IsDisposed = false;
            }
        }
        /// <summary>
        /// Leaves the handle at zero, so mvpRoiCreate has to be called before processing.
        /// </summary>
        public ImageRoiToolEx()
        {    
        }

        ~ImageRoiToolEx()
        {
            if (!_IsDisposed)        {            mvpRoiRelease();        }
        }
        public ErrorInfoEnum mvpRoiCreate(ref MvpRoiChannelParam param)
        {
            int ret = ImageRoiApi.mvpRoiCreate(ref handle, ref param);
            ErrorInfoEnum err = (ErrorInfoEnum)ret;
            return err;
        }
        internal ErrorInfoEnum mvpRoiRelease()
        {
            if (handle == new IntPtr(0)) Console.WriteLine("handle = 0");
            int ret = ImageRoiApi.mvpRoiRelease(ref handle);
            ErrorInfoEnum err = (ErrorInfoEnum)ret;
            return err;
        }

        public void Dispose()
        {
            if (!_IsDisposed)        {            mvpRoiRelease();            _IsDisposed = true;        }
        }

        public ErrorInfoEnum mvpRoiProcessEx(ref MvpRoiProcessParamEx param, ref MvpRoiResultEx resultEx)
        {
            if (handle == new IntPtr(0)) Console.WriteLine("handle = 0");
            MvpRoiResult result = new MvpRoiResult();
            // The conversion below runs whatever status this call returns.
            int ret = ImageRoiApi.mvpRoiProcessEx(handle, ref param, ref result);

            // The native call fills an MvpRoiResult, while callers get an MvpRoiResultEx whose
            // mask is a managed copy of the structure at result.roi.mask.
            resultEx.maxRect = result.maxRect;
            resultEx.reserved = result.reserved;
            MvpMaskRoiEx maskInfo = new MvpMaskRoiEx();
            MvpMask mask = MarshalTool.MarshalPtrToStruct<MvpMask>(result.roi.mask);
            maskInfo.mask = MarshalTool.MarshalPtrToStruct<MvpMask>(result.roi.mask);
            maskInfo.roi = result.roi.maskRoi;
            resultEx.roi = maskInfo;
            ErrorInfoEnum err = (ErrorInfoEnum)ret;
            return err;
        }
    }
}
