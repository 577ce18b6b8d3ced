/*
 * One recognized character: a 1024-char text buffer stored inline, a score, a bounding rectangle,
 * a cropped image and 29 reserved ints.
 */
using MelvaRa.Common.Params;
using System.Runtime.InteropServices;

namespace MelvaRa.OCR.Params
{
    public struct MvpOCRCharInfo
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1024)]
        public char[] contents;                 // 单字符的字符内容
        public int score;                       // 单字符的字符评分
        public MvpOCRGraphBase charRect;                       // 单字符的字符外接矩形
        public MvpImageStruct img;                           // 单字符矩形区域获得的画面（图像）
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 29)]
        public int[] reserved;
    }
}
