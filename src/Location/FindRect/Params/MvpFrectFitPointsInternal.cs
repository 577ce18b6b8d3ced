/*
 * Native form of one side's hits: a count paired with a pointer to the entries.
 */
using System;

namespace MelvaRa.Location.FindRect.Params
{
    internal struct MvpFrectFitPointsInternal
    {
        public int nSize;                                                   // 检测源点数量
        public IntPtr info;                                                 // 检测源点检测数据
    }
}
