using MelvaRa.Common.Params;

namespace MelvaRa.Location.AutoFindLine.param
{
    /// <summary>
    /// A found line as the segment between its start and end points.
    /// </summary>
    public class CMvpLineSegmentTwoPoints
    {
        public CMvpPoint pt1;
        public CMvpPoint pt2;
    }
}
