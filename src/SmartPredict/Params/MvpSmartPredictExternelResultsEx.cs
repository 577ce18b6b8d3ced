using System.Collections.Generic;

namespace MelvaRa.SmartPredict.Params
{
    /// <summary>
    /// Managed output of the defect analysis.
    /// </summary>
    public class MvpSmartPredictExternelResultsEx
    {
        public int defectNum;                   ///<缺陷个数
        public List<MvpSmartPredictExternelResultEx> defects;
    }
}
