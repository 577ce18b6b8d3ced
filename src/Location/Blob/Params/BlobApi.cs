/*
 * Declares the native blob entry points in ZalveviaAlgorithm64: create a handle from channel
 * parameters, set or read its configuration, process an input into a result, and release the
 * handle. Each returns an int status, and create and release take the handle by ref so the native
 * side can set or clear it.
 */
using System;
using System.Runtime.InteropServices;

namespace MelvaRa.Location.Blob.Params
{
    /// <summary>
    /// P/Invoke entry points for the blob routines; every call returns a native status code.
    /// </summary>
    class BlobApi
    {
        const string dllName = "ZalveviaAlgorithm64";

        [DllImport(dllName, EntryPoint = "mvpBlobCreate")]
        public static extern int mvpBlobCreate(ref IntPtr handle, ref MvpBlobChannelParam param);

        [DllImport(dllName, EntryPoint = "mvpBlobSetConfig")]
        public static extern int mvpBlobSetConfig(IntPtr handle, ref MvpBlobConfigParam param);

        [DllImport(dllName, EntryPoint = "mvpBlobGetConfig")]
        public static extern int mvpBlobGetConfig(IntPtr handle, ref MvpBlobConfigParam param);

        [DllImport(dllName, EntryPoint = "mvpBlobProcess")]
        public static extern int mvpBlobProcess(IntPtr handle, ref MvpBlobProcessParam param, ref MvpBlobProcessResult result);

        [DllImport(dllName, EntryPoint = "mvpBlobRelease")]
        public static extern int mvpBlobRelease(ref IntPtr handle);
    }
}
