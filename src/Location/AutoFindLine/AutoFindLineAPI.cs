/*
 * Declares P/Invoke bindings for a native line-finding tool. The bindings create a handle sized by
 * a channel parameter, set or read its configuration, give it a reference image and ROI, run it,
 * and release it. Each returns the native int status code, and every call after create uses the
 * handle that create wrote.
 */
using MelvaRa.Common.Params;
using System;
using System.Runtime.InteropServices;

namespace MelvaRa.Location.AutoFindLine
{
    class AutoFindLineApi
    {
        /// <summary>
        /// Writes the new native handle into the ref argument, which is then passed to each later
        /// call until mvpAutoFlRelease.
        /// </summary>
        [DllImport(dllName,EntryPoint = "mvpAutoFlCreate")]
        public extern static int mvpAutoFlCreate(ref IntPtr handle, ref param.MvpAutoFlChannelParam param);

        [DllImport(dllName, EntryPoint = "mvpAutoFlSetConfig")]
        public extern static int mvpAutoFlSetConfig(IntPtr handle, ref param.MvpAutoFlConfigParam param);

        [DllImport(dllName, EntryPoint = "mvpAutoFlGetConfig")]
        public extern static int mvpAutoFlGetConfig(IntPtr handle, ref param.MvpAutoFlConfigParam param);

        [DllImport(dllName, EntryPoint = "mvpAutoFlSetReference")]
        public extern static int mvpAutoFlSetReference(IntPtr handle, ref MvpImageStruct image, MvpRectangle roi);

        [DllImport(dllName, EntryPoint = "mvpAutoFlProcess")]
        public extern static int mvpAutoFlProcess(IntPtr handle, ref param.MvpAutoFlProcessParam param, ref param.MvpAutoFlProcessResult result);

        [DllImport(dllName, EntryPoint = "mvpAutoFlRelease")]
        public extern static int mvpAutoFlRelease(ref IntPtr handle);

        const string dllName = "ZalveviaAlgorithm64.dll";
    }
}
