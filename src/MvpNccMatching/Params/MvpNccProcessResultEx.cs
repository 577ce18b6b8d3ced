/*
 * Managed NCC result: a count and an array of matches.
 */
namespace MelvaRa.MvpNccMatching.Params
{
    public struct MvpNccProcessResultEx
    {
        public int nMatching;               // 匹配输出结果个数
        public MvpNccMatchingInfo[] pMatching;               // 匹配输出结果
    }
}
