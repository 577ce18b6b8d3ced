/*
 * Internal wrapper that keeps one native ROI handle, forwards each call to ImageRoiApi and casts
 * the int status to ErrorInfoEnum. mvpRoiCreate fills the handle, so it has to run before the
 * process calls or release. On a zero handle those calls only print a console note and still call
 * into the library.
 */
using System;
using MelvaRa.Common;
using MelvaRa.Common.Params;
using MelvaRa.ImageRoi.Params;
namespace MelvaRa.ImageRoi
{
    class ImageRoiTool
    {
        /// <summary>
        /// Zero until mvpRoiCreate writes it through the ref argument; every later call reads it
        /// from here.
        /// </summary>
        private IntPtr handle;
        public ErrorInfoEnum mvpRoiCreate(ref MvpRoiChannelParam param)
        {
            int ret = ImageRoiApi.mvpRoiCreate(ref handle, ref param);
            ErrorInfoEnum err = (ErrorInfoEnum)ret;
            return err;
        }
        public ErrorInfoEnum mvpRoiProcess(ref MvpRoiProcessParam param, ref MvpRoiResult result)
        {
            if (handle == new IntPtr(0)) Console.WriteLine("handle = 0");
            int ret = ImageRoiApi.mvpRoiProcess(handle, ref param, ref result);
            ErrorInfoEnum err = (ErrorInfoEnum)ret;
            return err;
        }

        public ErrorInfoEnum mvpRoiRelease()
        {
            if (handle == new IntPtr(0)) Console.WriteLine("handle = 0");
            int ret = ImageRoiApi.mvpRoiRelease(ref handle);
            ErrorInfoEnum err = (ErrorInfoEnum)ret;
            return err;
        }

        public ErrorInfoEnum mvpRoiProcessExt(ref MvpRoiProcessParamEx param, ref MvpRoiResult result)
        {
            if (handle == new IntPtr(0)) Console.WriteLine("handle = 0");
            int ret = ImageRoiApi.mvpRoiProcessEx(handle, ref param, ref result);
            ErrorInfoEnum err = (ErrorInfoEnum)ret;
            return err;
        }
    }
}
