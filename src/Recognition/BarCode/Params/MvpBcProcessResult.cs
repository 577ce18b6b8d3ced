using System;

namespace MelvaRa.Recognition.BarCode.Params
{
    /// <summary>
    /// Native result of mvpBcProcess: pBarCode points to nBarCode MvpBcCodeInfo records owned by
    /// the handle, valid until its next process or release.
    /// </summary>
    public struct MvpBcProcessResult
    {
        public int nBarCode;                //< 识别到的条码数量
        public IntPtr pBarCode;             //< 指向条码信息（MvpBcCodeInfo数组）
    }
}
