namespace MelvaRa.ShapeMatching.Params
{
    /// <summary>
    /// Managed copy of the match list.
    /// </summary>
    public class MvpAlignProcessResultEx
    {
        public MvpEdgeMatchingInfo[] pMatching;   // 匹配输出结果
    }
}
