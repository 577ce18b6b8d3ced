using System.Runtime.InteropServices;

namespace MelvaRa.SmartPredict.Params
{
    /// <summary>
    /// Native list of graphics cards; only the first num entries are filled.
    /// </summary>
    public struct MvpSmartPredictNvidiaMessages
    {
        public int num;                         ///<显卡个数
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public MvpSmartPredictNvidiaMessage[] NGraphics;
    }
}
