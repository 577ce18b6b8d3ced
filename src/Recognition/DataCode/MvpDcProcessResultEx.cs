using System.Collections.Generic;

namespace MelvaRa.Recognition.DataCode
{
    /// <summary>
    /// Result of DataCodeToolEx.mvpDcProcess; left as passed when no code was found.
    /// </summary>
    public class MvpDcProcessResultEx
    {
        public int nDataCode;                       //< 识别到的码数量
        public List<MvpDcCodeInfoEx> pDataCode;     //< 码信息
    }
}
