using System;
using System.Runtime.InteropServices;

namespace MelvaRa.ShapeMatching.Params
{
    /// <summary>
    /// Native shape-matching input. imgSrc and roi are pointers that must stay valid for the call.
    /// </summary>
    public struct MvpAlignProcessParam
    {
        public int mode;                       // 模式选择
        public IntPtr imgSrc;                  // 输入图像
        public IntPtr roi;                     // 输入MaskRoi
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public int[] reserved;                 // 保留字节
    }
}
