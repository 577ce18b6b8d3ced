namespace MelvaRa.Recognition.BarCode.Params
{
    /// <summary>
    /// 一维码码制. Bit flags: MvpBcConfigParam.codeType OR-s the types to search for, and each
    /// decoded code carries the one type it was read as.
    /// </summary>
    public enum MvpBarcodeType
    {
        MVP_BC_NONE = 0,
        MVP_BC_EAN13 = (1 << 0),
        MVP_BC_CODE128 = (1 << 1),
        MVP_BC_CODE39 = (1 << 2),
        MVP_BC_EAN8 = (1 << 3),
        MVP_BC_UPCA = (1 << 4),
        MVP_BC_UPCE = (1 << 5),
        MVP_BC_CODE93 = (1 << 6),
        MVP_BC_ITF25 = (1 << 7),
        MVP_BC_INDUSTRIAL25 = (1 << 8),
        MVP_BC_MSI = (1 << 9),
        MVP_BC_MATRIX2OF5 = (1 << 10),
    }
}
