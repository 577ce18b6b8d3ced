/*
 * Binds the native code reader in the shared algorithm library, with create, configure, process
 * and release calls on one handle. The handle is passed by ref to create and release and by value
 * to the other calls.
 */
using System;

namespace MelvaRa.MvpDlCode
{
    internal class MvpCodeReaderDlApi
    {
        private const string dllName = "ZalveviaAlgorithm64";

        [System.Runtime.InteropServices.DllImport(dllName)]
        public static extern int mvpCodeCreate(ref IntPtr handle, ref MvpCodeChannelParam param);
        /// <summary>
        /// The name and value byte arrays are marshaled as pointers to their data, and no length is
        /// passed with them.
        /// </summary>
        [System.Runtime.InteropServices.DllImport(dllName)]
        public static extern int mvpCodeSetConfig(IntPtr handle, Byte[] name, Byte[] value);
        [System.Runtime.InteropServices.DllImport(dllName)]
        public static extern int mvpCodeGetConfig(IntPtr handle, Byte[] name, Byte[] value);
        [System.Runtime.InteropServices.DllImport(dllName)]
        public static extern int mvpCodeShowConfigHelp(IntPtr handle, ref IntPtr vlaue);
        [System.Runtime.InteropServices.DllImport(dllName)]
        public static extern int mvpCodeProcess(IntPtr handle, ref MvpCodeProcessParam param, ref MvpCodeProcessResultInternal result);
        [System.Runtime.InteropServices.DllImport(dllName)]
        public static extern int mvpCodeRelease(ref IntPtr handle);
    }
}
