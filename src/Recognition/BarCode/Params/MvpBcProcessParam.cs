using System;
using System.Runtime.InteropServices;

namespace MelvaRa.Recognition.BarCode.Params
{
    /// <summary>
    /// Per-image input of mvpBcProcess.
    /// </summary>
    public struct MvpBcProcessParam
    {
        public IntPtr img;                  //< 图像（MvpImageStruct指针）
        /// <summary>
        /// Exactly 34 ints are required; other lengths fail when marshalled.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 34)]
        public int[] reserved;              //< 保留字段
    }
}
