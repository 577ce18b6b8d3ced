/*
 * Managed result classes. Each match has a score, four vertex points, a centroid point and an
 * angle, all as doubles or CMvpPoint. A process result holds a list of these matches.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;

using MelvaRa.Common.Params;

namespace MelvaRa.MvpNccMatching.Params
{
    public class CMvpNccMatchingInfo
    {
        public double score;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public CMvpPoint[] vertexPoints;
        public CMvpPoint centroidPoint;
        public double angle;
    }

    public class CMvpNccMatchingProcessResult
    {
        public List<CMvpNccMatchingInfo> matchingInfos;
    }
}
