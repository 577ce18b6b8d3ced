namespace MelvaRa.OCR.Params
{
    /// <summary>
    /// Recognition status of one text line.
    /// </summary>
    public enum MvpOCRTextStatus
    {
        /// <summary>
        /// 识别分数达到acceptRecThreshold
        /// </summary>
        MVP_OCR_TEXT_OK = 0,
        /// <summary>
        /// 识别分数低于acceptRecThreshold
        /// </summary>
        MVP_OCR_TEXT_NG = 1,
    }
}
