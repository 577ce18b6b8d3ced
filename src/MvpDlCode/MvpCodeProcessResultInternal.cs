/*
 * Native code-reading result: a count and a pointer to the code entries.
 */
using System;

namespace MelvaRa.MvpDlCode
{
    internal struct MvpCodeProcessResultInternal
    {
        public int nCode;                                               // 识别到的条码数量
        public IntPtr pCode;                                            // 指向条码结构信息的指针
    }
}
