using MelvaRa.Common.Params;

namespace MelvaRa.Location.AutoFindLine.param
{
    /// <summary>
    /// A found line as a point on it and its angle.
    /// </summary>
    public class CMvpLinePointAngle
    {
        public CMvpPoint point;
        public double angle;
    }
}
