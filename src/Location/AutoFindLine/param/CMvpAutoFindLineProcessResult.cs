/*
 * Holds every line found by one process call, in the order the library returned them.
 */
using System.Collections.Generic;

namespace MelvaRa.Location.AutoFindLine.param
{
    public class CMvpAutoFindLineProcessResult
    {
        public List<CMvpAutoFindLineInfo> lineInfos;
    }
}
