/*
 * Declares P/Invoke bindings for the native rectangle-finding tool that CMvpFindRectangleTool
 * drives: create, set and get config, set reference, process and release. Each returns an int
 * status code that the caller passes to MvpAPI.ErrorMessage. Every call after create uses the
 * handle that create fills in, and release takes that handle by ref.
 */
using MelvaRa.Location.AutoFindRectangle.param;
using System;
using System.Runtime.InteropServices;

namespace MelvaRa.Location.AutoFindRectangle
{
    class AutoFindRectangleApi
    {
        [DllImport(dllName,EntryPoint = "mvpAutoFRectCreate")]
        public extern static int mvpAutoFRectCreate(ref IntPtr handle, ref param.MvpAutoFRectChannelParam param);

        [DllImport(dllName, EntryPoint = "mvpAutoFRectSetConfig")]
        public extern static int mvpAutoFRectSetConfig(IntPtr handle, ref param.MvpAutoFRectConfigParam param);

        [DllImport(dllName, EntryPoint = "mvpAutoFRectGetConfig")]
        public extern static int mvpAutoFRectGetConfig(IntPtr handle, ref param.MvpAutoFRectConfigParam param);

        /// <summary>
        /// The ROI is passed by value while the image struct is passed by ref.
        /// </summary>
        [DllImport(dllName, EntryPoint = "mvpAutoFRectSetReference")]
        public extern static int mvpAutoFRectSetReference(IntPtr handle, ref Common.Params.MvpImageStruct image, Common.Params.MvpRectangle roi);

        [DllImport(dllName, EntryPoint = "mvpAutoFRectProcess")]
        public extern static int mvpAutoFRectProcess(IntPtr handle, ref param.MvpAutoFRectProcessParam param, ref param.MvpAutoFRectProcessResult result);

        [DllImport(dllName, EntryPoint = "mvpAutoFRectRelease")]
        public extern static int mvpAutoFRectRelease(ref IntPtr handle);
        const string dllName = "ZalveviaAlgorithm64.dll";
    }
}
