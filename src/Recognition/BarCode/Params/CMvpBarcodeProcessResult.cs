using System.Collections.Generic;

namespace MelvaRa.Recognition.BarCode.Params
{
    /// <summary>
    /// The list stays null when no code was decoded.
    /// </summary>
    public class CMvpBarcodeProcessResult
    {
        public List<CMvpBarcodeInfo> barcodeInfos;
    }
}
