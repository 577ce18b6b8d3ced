/*
 * Declares the P/Invoke entry points of the native datacode library. Every call returns a status
 * code that the wrapper classes cast to ErrorInfoEnum, except dcCalcMemSize, which returns a size.
 */
using MelvaRa.Common.Params;
using MelvaRa.Recognition.DataCode.Params;
using System;
using System.Runtime.InteropServices;

namespace MelvaRa.Recognition.DataCode
{
    /** Dll结构 */
    class DataCodeApi
    {
        /// <summary>
        /// Library name shared by every import below; the runtime resolves it to a native library
        /// file on first call.
        /// </summary>
        const string dllName = "ZalveviaAlgorithm64";

        [DllImport(dllName, EntryPoint = "mvpDcCreate")]
        public static extern Int32 mvpDcCreate(ref IntPtr handle, ref MvpDcChannelParam param);

        [DllImport(dllName, EntryPoint = "dcCalcMemSize")]
        public static extern Int64 dcCalcMemSize(ref MvpDcChannelParam param);

        [DllImport(dllName, EntryPoint = "mvpDcGetConfig")]
        public static extern Int32 mvpDcGetConfig(IntPtr handle, ref MvpDcConfigParam param);

        [DllImport(dllName, EntryPoint = "mvpDcSetConfig")]
        public static extern Int32 mvpDcSetConfig(IntPtr handle, ref MvpDcConfigParam param);

        [DllImport(dllName, EntryPoint = "mvpDcProcess")]
        public static extern Int32 mvpDcProcess(IntPtr handle, ref MvpDcProcessParam param, ref MvpDcProcessResult result);

        [DllImport(dllName, EntryPoint = "mvpDcGetVersion")]
        public static extern Int32 mvpDcGetVersion(IntPtr handle, ref IntPtr version);

        /// <summary>
        /// Takes the handle by reference, so the native side may write back to the caller's
        /// variable.
        /// </summary>
        [DllImport(dllName, EntryPoint = "mvpDcRelease")]
        public static extern Int32 mvpDcRelease(ref IntPtr handle);
    }
}
