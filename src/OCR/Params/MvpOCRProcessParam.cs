using System;
using System.Runtime.InteropServices;

namespace MelvaRa.OCR.Params
{
    /// <summary>
    /// Native input of mvpOCRProcess. pDetectionGraph and reserved must hold exactly 16 and 13
    /// entries.
    /// </summary>
    public struct MvpOCRProcessParam
    {
        public IntPtr pImg;                                 // 输入图像
        public IntPtr maskRoi;                              // 输入ROI(MvpMaskRoi)，可以为NULL
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public IntPtr[] pDetectionGraph;                    // 输入检测区域(MvpOCRGraphBase)
        public int manualSegmentFlag;                       // 手动分割标志
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 13)]
        public int[] reserved;
    }
}
