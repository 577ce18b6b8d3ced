/*
 * Native layout of a single match: a float score, the four corner points of the target's bounding
 * rectangle, its position and its angle. The two arrays are marshalled inline as four elements
 * each.
 */
using MelvaRa.Common.Params;
using System.Runtime.InteropServices;

namespace MelvaRa.MvpNccMatching.Params
{
    public struct MvpNccMatchingInfo
    {
        public float score;                // 匹配分数
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public MvpPoint2D32f[] pt;                   // 目标外接矩形的四个角点
        public MvpPoint2D32f pos;                  // 目标匹配位置
        public float angle;                // 目标匹配角度
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public int[] reserved;         // 保留字节
    }
}
