/*
 * P/Invoke bindings to the native barcode library, each returning an int status that callers cast
 * to ErrorInfoEnum. A handle is created from channel parameters, configured through get and set,
 * used to process images, and finally released.
 */
namespace MelvaRa.Recognition.BarCode {
    using System;
    using System.Runtime.InteropServices;
    using MelvaRa.Recognition.BarCode.Params;

    internal class BarCodeApi
    {
        const string dllName = "ZalveviaAlgorithm64";

        #region API体
        /// <summary>
        /// The handle goes by ref so the native side can write the new handle into the caller's
        /// field. mvpBcRelease takes it by ref as well.
        /// </summary>
        [DllImport(dllName, EntryPoint = "mvpBcCreate")] public static extern int mvpBcCreate(ref IntPtr handle, ref MvpBcChannelParam param);
        [DllImport(dllName, EntryPoint = "bcCalMemSize")] public static extern int bcCalMemSize(ref MvpBcChannelParam param);
        /// <summary>
        /// The C# name bcCalGlobalMemSize differs from its entry point bcCalGlobMemSize, so callers
        /// must use the C# name.
        /// </summary>
        [DllImport(dllName, EntryPoint = "bcCalGlobMemSize")] public static extern int bcCalGlobalMemSize(ref MvpBcChannelParam param);
        [DllImport(dllName, EntryPoint = "mvpBcGetConfig")] public static extern int mvpBcGetConfig(IntPtr handle, ref MvpBcConfigParam param);
        [DllImport(dllName, EntryPoint = "mvpBcSetConfig")] public static extern int mvpBcSetConfig(IntPtr handle, ref MvpBcConfigParam param);
        [DllImport(dllName, EntryPoint = "mvpBcProcess")] public static extern int mvpBcProcess(IntPtr handle, ref MvpBcProcessParam param, ref MvpBcProcessResult result);
        [DllImport(dllName, EntryPoint = "mvpBcGetVersion")] public static extern int mvpBcGetVersion(IntPtr handle, ref IntPtr version);
        [DllImport(dllName, EntryPoint = "mvpBcRelease")] public static extern int mvpBcRelease(ref IntPtr handle);
        #endregion
    }
}
