/*
 * Holds every circle found by one process call, one entry per circle.
 */
using System.Collections.Generic;

namespace MelvaRa.Location.AutoFindCircle.param
{
    public class CMvpAutoFindCircleProcessResults
    {
        public List<CMvpAutoFindCircleInfo> circleInfos;
    }
}
