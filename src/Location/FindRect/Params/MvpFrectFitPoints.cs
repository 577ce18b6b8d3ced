/*
 * Managed list of the edge hits collected along one rectangle side.
 */
using System.Collections.Generic;

namespace MelvaRa.Location.FindRect.Params
{
    public struct MvpFrectFitPoints
    {
        public List<MvpFRectEdgeInfo> info;                                 // 检测源点检测数据
    }
}
