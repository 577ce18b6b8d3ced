namespace MelvaRa.Recognition.BarCode.Params
{
    /// <summary>
    /// Native barcode configuration, read and written whole by mvpBcGetConfig and mvpBcSetConfig.
    /// </summary>
    public struct MvpBcConfigParam
    {
        public int codeType;                //< 码制识别（MvpBarcodeType位组合）
        public int decodeNum;               //< 识别出码的最大个数
        public int timeOut;                 //< 识别时间设置（毫秒，0为不限）
        public int quality;                 //< 码质量评定（ISO/IEC 15416），0为关闭
    }
}
