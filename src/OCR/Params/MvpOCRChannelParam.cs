/*
 * Image size and channel count for OCR setup; these three fields plus 29 reserved ints make 32
 * ints.
 */
using System.Runtime.InteropServices;

namespace MelvaRa.OCR.Params
{
    public struct MvpOCRChannelParam
    {
        public int imgWidth;             // 输入图像宽度         
        public int imgHeight;            // 输入图像高度
        public int imgChannel;           // 图像通道数，当大于1时，输入图像请使用前提：输入的图像必须通过三通道合成一通道图（彩转灰后再合成），如果是依次提供三通道图像，则无法实现
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 29)]
        public int[] reserved;
    }
}
