using System.Runtime.InteropServices;

namespace MvpStitch.Params
{
    /// <summary>
    /// Native form of MvpStitchRoiEx, passed by value to mvpMTStitchAlgActionEx. Each array holds
    /// exactly 100 entries; unused entries are zero.
    /// </summary>
    public struct MvpStitchRoi
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 100)]
        public int[] x1;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 100)]
        public int[] y1;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 100)]
        public int[] x2;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 100)]
        public int[] y2;
    }
}
