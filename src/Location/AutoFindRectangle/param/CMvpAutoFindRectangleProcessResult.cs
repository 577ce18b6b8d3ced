/*
 * Holds the rectangles one process call found; empty when none match.
 */
using System.Collections.Generic;

namespace MelvaRa.Location.AutoFindRectangle.param
{
    public class CMvpAutoFindRectangleProcessResult
    {
        public List<CMvpAutoFindRectangleInfo> rectangleInfos;
    }
}
