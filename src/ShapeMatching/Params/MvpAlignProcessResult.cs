using System;

namespace MelvaRa.ShapeMatching.Params
{
    /// <summary>
    /// Native match list. pMatching points to nMatching MvpEdgeMatchingInfo records.
    /// </summary>
    public struct MvpAlignProcessResult
    {
        public int nMatching;                  // 匹配输出结果个数
        public IntPtr pMatching;               // 匹配输出结果
    }
}
