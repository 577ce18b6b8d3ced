/*
 * NCC call input holding the mode, an image and a rectangular region as values, plus 32 reserved
 * ints.
 */
using MelvaRa.Common.Params;
using System.Runtime.InteropServices;

namespace MelvaRa.MvpNccMatching.Params
{
    public struct MvpNccXlProcessParam
    {
        public MvpNccProcessMode mode;              // 模式选择
        public MvpImage imgSrc;                         // 输入图像
        public MvpRoi roi;                            // 输入RectRoi
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public int[] reserved;                    // 保留字节
    }
}
