using System;

namespace MelvaRa.Recognition.DataCode
{
    /// <summary>
    /// Native result of mvpDcProcess: pDataCode points to nDataCode MvpDcCodeInfo records owned
    /// by the handle, valid until its next process or release.
    /// </summary>
    public struct MvpDcProcessResult
    {
        public int nDataCode;               //< 识别到的码数量
        public IntPtr pDataCode;            //< 指向码信息（MvpDcCodeInfo数组）
    }
}
