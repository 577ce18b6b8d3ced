/*
 * Per-call input for tip finding: the image pointer, the region to search and 16 reserved ints.
 */
using MelvaRa.Common.Params;
using System;
using System.Runtime.InteropServices;

namespace MelvaRa.Location.FindTip.Params
{
    internal struct MvpFtProcessParam
    {
        public IntPtr image;             // 探针图像
        public MvpRectangle roiRect;     // 区域属性
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public int[] reserved;           // 保留参数
    }
}
