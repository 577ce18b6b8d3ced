using System.Collections.Generic;

namespace MelvaRa.OCR.Params
{
    /// <summary>
    /// OCR处理结果
    /// </summary>
    public class MvpOCRProcessResultEx
    {
        /// <summary>
        /// 文本行个数
        /// </summary>
        public int nObject;
        /// <summary>
        /// 文本行信息
        /// </summary>
        public List<MvpOCRTextInfoEx> pTextInfo;
    }
}
