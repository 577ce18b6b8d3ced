/*
 * Binds the ROI functions of the MvsSupport64 native library. A handle is created from a channel
 * size, used by the process calls and then released, and each call returns an int status code.
 */
using System;
using System.Runtime.InteropServices;
using MelvaRa.ImageRoi.Params;
namespace MelvaRa.ImageRoi
{
    class ImageRoiApi
    {
        const string dllName = "MvsSupport64"; // name of the dynamic link library

        [DllImport(dllName, EntryPoint = "mvpRoiCreate")]
        public static extern int mvpRoiCreate(ref IntPtr handle, ref MvpRoiChannelParam param);

        [DllImport(dllName, EntryPoint = "mvpRoiProcess")]
        public static extern int mvpRoiProcess(IntPtr handle, ref MvpRoiProcessParam param, ref MvpRoiResult result);

        [DllImport(dllName, EntryPoint = "mvpRoiRelease")]
        public static extern int mvpRoiRelease(ref IntPtr handle);

        /// <summary>
        /// The managed name mvpRoiProcessEx is bound to the exported symbol mvpRoiProcessExt
        /// through EntryPoint.
        /// </summary>
        [DllImport(dllName, EntryPoint = "mvpRoiProcessExt")]
        public static extern int mvpRoiProcessEx(IntPtr handle, ref MvpRoiProcessParamEx param, ref MvpRoiResult result);
    }
}
