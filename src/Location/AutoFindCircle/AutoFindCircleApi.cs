/*
 * Declares the circle-finding entry points of the ZalveviaAlgorithm64 native library. A handle is
 * created for an image size, configured, given a reference image and rectangular ROI, used for
 * processing and then released. Every function returns an int status code, which the callers pass
 * to MvpAPI.ErrorMessage.
 */
using System;
using System.Runtime.InteropServices;
using MelvaRa.Common.Params;
using MelvaRa.Location.AutoFindCircle.param;

namespace MelvaRa.Location.AutoFindCircle
{
    class AutoFindCircleApi
    {
        const string dllName = "ZalveviaAlgorithm64.dll";

        [DllImport(dllName, EntryPoint = "mvpAutofcCreate")]
        public static extern int mvpAutofcCreate(ref IntPtr handle, ref MvpAutoFcChannelParam param);

        [DllImport(dllName, EntryPoint = "mvpAutofcSetConfig")]
        public static extern int mvpAutofcSetConfig(IntPtr handle, ref MvpAutoFcConfigParam param);

        [DllImport(dllName, EntryPoint = "mvpAutofcGetConfig")]
        public static extern int mvpAutofcGetConfig(IntPtr handle, ref MvpAutoFcConfigParam param);

        /// <summary>
        /// The image goes by reference while the ROI rectangle goes by value.
        /// </summary>
        [DllImport(dllName, EntryPoint = "mvpAutofcSetReference")]
        public static extern int mvpAutofcSetReference(IntPtr handle, ref MvpImageStruct image, MvpRectangle roi);

        [DllImport(dllName, EntryPoint = "mvpAutofcProcess")]
        public static extern int mvpAutofcProcess(IntPtr handle, ref MvpAutoFcProcessParam param, ref MvpAutoFcProcessResult result);

        [DllImport(dllName, EntryPoint = "mvpAutofcRelease")]
        public static extern int mvpAutofcRelease(ref IntPtr handle);
    }
}
