/*
 * Setup for pattern inspection in two forms. The public struct takes the training mode as
 * ECreateVariationModel. The internal one holds the mode as a 256-element character array instead.
 * Both keep 30 private reserved ints that code outside the struct cannot set.
 */
using System.Runtime.InteropServices;

namespace MelvaRa.MvpPatInspect.Params
{
    public struct MvpPatInspectChannelParam
    {
        public int imgWidth;                    // 图像宽
        public int imgHeight;                   // 图像高
        public ECreateVariationModel mode;      // 训练模式
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 30)]
        private int[] reserve;                  // 预留内存区
    }

    internal struct MvpPatInspectChannelParam_C
    {
        public int imgWidth;                    // 图像宽
        public int imgHeight;                   // 图像高
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)] //注:ByValTStr好像无法用于字符数组.
        public char[] mode;                     // 训练模式
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 30)]
        private int[] reserve;                  // 预留内存区
    }
}
