/*
 * Pairs one found rectangle with its rms value from the native search.
 */
using MelvaRa.Common.Params;

namespace MelvaRa.Location.AutoFindRectangle.param
{
    public class CMvpAutoFindRectangleInfo
    {
        public CMvpRectangle rectangle;
        public double rms;
    }
}
