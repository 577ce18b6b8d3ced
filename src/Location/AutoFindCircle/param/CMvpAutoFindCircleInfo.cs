/*
 * Managed result for one found circle: its geometry and rms value.
 */
using MelvaRa.Common.Params;

namespace MelvaRa.Location.AutoFindCircle.param
{
    public class CMvpAutoFindCircleInfo
    {
        public CMvpCircle circle;
        public double rms;
    }
}
