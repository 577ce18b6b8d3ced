using MelvaRa.Common.Params;
using System.Runtime.InteropServices;

namespace MelvaRa.ShapeMatching.Params
{
    /// <summary>
    /// One shape match: MvpNccMatchingInfo's fields plus the scale.
    /// </summary>
    public struct MvpEdgeMatchingInfo
    {
        public float score;                         // 匹配分数
        /// <summary>
        /// Exactly 4 corners of the matched template's bounding box.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public MvpPoint2D32f[] pt;                  // 目标外接矩形的四个角点
        public MvpPoint2D32f pos;                   // 目标匹配位置
        public float angle;                         // 目标匹配角度
        public float scale;                         // 目标匹配尺度
    }
}
