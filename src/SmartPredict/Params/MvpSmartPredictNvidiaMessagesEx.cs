namespace MelvaRa.SmartPredict.Params
{
    /// <summary>
    /// Managed list of graphics cards; only the first num entries are filled.
    /// </summary>
    public struct MvpSmartPredictNvidiaMessagesEx
    {
        public int num;                         ///<显卡个数
        public MvpSmartPredictNvidiaMessageEx[] NGraphics;
    }
}
