/*
 * Native NCC result: a match count and a pointer to the matches.
 */
using System;

namespace MelvaRa.MvpNccMatching.Params
{
    internal struct MvpNccProcessResult
    {
        public int nMatching;               // 匹配输出结果个数
        public IntPtr pMatching;               // 匹配输出结果
    }
}
