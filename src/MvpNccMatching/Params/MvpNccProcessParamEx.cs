/*
 * Managed NCC call input: the mode, an image value and a mask region value, with 32 reserved ints.
 */
using MelvaRa.Common.Params;
using System.Runtime.InteropServices;

namespace MelvaRa.MvpNccMatching.Params
{
    public struct MvpNccProcessParamEx
    {
        public MvpNccProcessMode mode;       // 模式选择
        public MvpImage imgSrc;                  // 输入图像
        public MvpMaskRoiEx maskRoi;              // 输入MaskRoi（其中实例化外接的Rect2对象）
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public int[] reserved;             // 保留字节
    }
}
