using System.Runtime.InteropServices;

namespace MelvaRa.SmartPredict.Params
{
    /// <summary>
    /// Native list of the inference devices that are available; only the first num entries are filled.
    /// </summary>
    public struct MvpSmartPredictDNNDeviceMessages
    {
        public int num;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public MvpDlDNNDevice[] supportedDevice;
    }
}
