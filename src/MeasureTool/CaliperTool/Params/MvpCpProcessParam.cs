/*
 * Per-call caliper input: the image pointer, the region to measure and 32 reserved ints stored
 * inline.
 */
using MelvaRa.Common.Params;
using System;
using System.Runtime.InteropServices;

namespace MelvaRa.MeasureTool.CaliperTool.Params
{
    internal struct MvpCpProcessParam
    {
        public IntPtr image;             // 图像
        public MvpRectangle roiRect;     // 区域属性
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public int[] reserved;               // 预留参数
    }
}
