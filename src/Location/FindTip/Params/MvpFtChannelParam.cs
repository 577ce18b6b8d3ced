/*
 * Image size used to set up tip finding, followed by 16 reserved ints kept inline.
 */
using System.Runtime.InteropServices;

namespace MelvaRa.Location.FindTip.Params
{
    public struct MvpFtChannelParam
    {
        public int width;                   // 图像宽度
        public int height;                  // 图像高度
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public int[] reserved;
    }
}
