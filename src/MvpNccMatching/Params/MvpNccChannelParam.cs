/*
 * Template size given at NCC setup, plus 32 reserved ints stored inline.
 */
using System.Runtime.InteropServices;

namespace MelvaRa.MvpNccMatching.Params
{
    public struct MvpNccChannelParam
    {
        public int width;                   // 模板图像宽度
        public int height;                  // 模板图像高度
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public int[] reserved;
    }
}
