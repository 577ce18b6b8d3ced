using System;
using System.Runtime.InteropServices;

namespace MelvaRa.OCR.Params
{
    /// <summary>
    /// One recognized text line; pCharInfo points to charNum MvpOCRCharInfo.
    /// </summary>
    public struct MvpOCRTextInfo
    {
        public MvpOCRGraphBase pGraph;                      // 文本行外接矩形
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1024)]
        public char[] contents;                             // 文本行内容
        public uint charNum;                                // 字符个数
        public IntPtr pCharInfo;                            // 字符信息
        public MvpOCRTextStatus status;                     // 识别状态
        public int score;                                   // 文本行评分
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 30)]
        public int[] reserved;
    }
}
