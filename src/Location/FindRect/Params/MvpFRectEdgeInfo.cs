/*
 * One caliper hit in a rectangle fit: a single edge, an edge pair, an error, a caliper number and
 * a use flag.
 */
using MelvaRa.MeasureTool.CaliperTool.Params;

namespace MelvaRa.Location.FindRect.Params
{
    public struct MvpFRectEdgeInfo
    {
        public MvpCpEdgeInfo edge;
        public MvpCpEdgePairInfo edgePair;
        public float err;
        public int caliperID;
        public int bUsed;
    }
}
