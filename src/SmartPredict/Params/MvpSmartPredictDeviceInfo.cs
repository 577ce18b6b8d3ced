using System.Runtime.InteropServices;

namespace MelvaRa.SmartPredict.Params
{
    /// <summary>
    /// Native information on the devices the engine can run on.
    /// </summary>
    public struct MvpSmartPredictDeviceInfo
    {
        public int cudaVersion;                 ///<cuda版本
        public int driverVersion;               ///<驱动版本
        public MvpSmartPredictNvidiaMessages deviceNvidia;     ///<显卡信息
        public MvpSmartPredictDNNDeviceMessages deviceIntel;   ///<支持的设备
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public int[] reserved;                  ///<保留
    }
}
