/*
 * Per-call input for code reading: one image pointer and 29 reserved ints stored inline.
 */
using System;
using System.Runtime.InteropServices;

namespace MelvaRa.MvpDlCode
{
    internal struct MvpCodeProcessParam
    {
        public IntPtr image;                                            // 图像
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 29)]
        public int[] reserved;                                          // 保留字段
    }
}
