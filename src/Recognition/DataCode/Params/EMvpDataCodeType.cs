namespace MelvaRa.Recognition.DataCode.Params
{
    /// <summary>
    /// 码制枚举: the code type of a decoded data code, with the bit values of CMvpDatacodeType.
    /// </summary>
    public enum EMvpDataCodeType
    {
        MVP_DM = (1 << 0),                  //< DMTX码制
        MVP_QR = (1 << 1),                  //< QR码制
        MVP_VC = (1 << 2),                  //< VC码制
        MVP_MQR = (1 << 3),                 //< MQR码制
        MVP_PDF417 = (1 << 4),              //< PDF417码制
        MVP_QR_M1 = (1 << 5),               //< QR-M1码制
        MVP_DM_OLD = (1 << 6),              //< DMTX-OLD码制
    }
}
