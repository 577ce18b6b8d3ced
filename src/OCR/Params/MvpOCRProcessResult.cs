using System;

namespace MelvaRa.OCR.Params
{
    /// <summary>
    /// Native output of mvpOCRProcess: pTextInfo points to nObject MvpOCRTextInfo, owned by the
    /// handle until its next process or release.
    /// </summary>
    public struct MvpOCRProcessResult
    {
        public int nObject;                                 // 文本行个数
        public IntPtr pTextInfo;                            // 文本行信息
    }
}
