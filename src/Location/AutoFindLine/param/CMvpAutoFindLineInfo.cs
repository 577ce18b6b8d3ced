/*
 * Managed result for one found line: point-angle form, two-point segment and rms.
 */
using MelvaRa.Common.Params;

namespace MelvaRa.Location.AutoFindLine.param
{
    public class CMvpAutoFindLineInfo
    {
        public CMvpLinePointAngle line;
        public CMvpLineSegmentTwoPoints lineSeg;
        public double rms;
    }
}
