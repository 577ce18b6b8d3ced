/*
 * Declares the native caliper entry points in ZalveviaAlgorithm64, following the life cycle of one
 * native handle: create it from channel parameters, set or read its configuration, process, and
 * release it, with a version query besides. Every call returns an int status, and create and
 * release take the handle by ref so the native side can set or clear it.
 */
using System;
using System.Runtime.InteropServices;
using MelvaRa.MeasureTool.CaliperTool.Params;

namespace MelvaRa.MeasureTool.CaliperTool
{
    /// <summary>
    /// P/Invoke entry points for the caliper routines; every call returns a native status code.
    /// </summary>
    class CaliperToolApi
    {
        private const string dllName = "ZalveviaAlgorithm64";

        [DllImport(dllName, EntryPoint = "mvpCpCreate")]
        public static extern int mvpCpCreate(ref IntPtr handle, ref MvpCpChannelParam param);

        [DllImport(dllName, EntryPoint = "mvpCpSetConfig")]
        public static extern int mvpCpSetConfig(IntPtr handle, ref MvpCpConfigParam param);

        [DllImport(dllName, EntryPoint = "mvpCpGetConfig")]
        public static extern int mvpCpGetConfig(IntPtr handle, ref MvpCpConfigParam param);

        [DllImport(dllName, EntryPoint = "mvpCpProcess")]
        public static extern int mvpCpProcess(IntPtr handle, ref MvpCpProcessParam param, ref MvpCpProcessResult result);

        /// <summary>
        /// The version comes back through a ref IntPtr, a native pointer the caller reads after the
        /// call.
        /// </summary>
        [DllImport(dllName, EntryPoint = "mvpCpGetVersion")]
        public static extern int mvpCpGetVersion(IntPtr handle, ref IntPtr version);

        [DllImport(dllName, EntryPoint = "mvpCpRelease")]
        public static extern int mvpCpRelease(ref IntPtr handle);
    }
}
