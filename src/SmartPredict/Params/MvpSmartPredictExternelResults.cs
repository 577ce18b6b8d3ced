using System;

namespace MelvaRa.SmartPredict.Params
{
    /// <summary>
    /// Native output of the defect analysis; defects points to defectNum entries owned by the handle.
    /// </summary>
    public struct MvpSmartPredictExternelResults
    {
        public int defectNum;                   ///<缺陷个数
        public IntPtr defects;                  ///<缺陷数组 (MvpSmartPredictExternelResult[defectNum])
    }
}
