using System;
using System.Runtime.InteropServices;

namespace MelvaRa.Recognition.DataCode
{
    /// <summary>
    /// Per-image input of mvpDcProcess: the image struct and an optional MvpMaskRoi, both as
    /// pointers (roi IntPtr.Zero = the whole image).
    /// </summary>
    public struct MvpDcProcessParam
    {
        public IntPtr image;                //< 图像（MvpImageStruct指针）
        public IntPtr roi;                  //< 感兴趣区域（MvpMaskRoi指针）
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 28)]
        public int[] reserved;              //< 保留字段
    }
}
