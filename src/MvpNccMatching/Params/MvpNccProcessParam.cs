/*
 * Native NCC call input: the mode, image and region pointers, then 32 reserved ints stored inline.
 */
using System;
using System.Runtime.InteropServices;

namespace MelvaRa.MvpNccMatching.Params
{
    internal struct MvpNccProcessParam
    {
        public MvpNccProcessMode mode;       // 模式选择
        public IntPtr imgSrc;                  // 输入图像
        public IntPtr roi;                     // 输入RectRoi
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public int[] reserved;             // 保留字节
    }
}
