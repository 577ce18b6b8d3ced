namespace MelvaRa.SmartPredict.Params
{
    /// <summary>
    /// Managed information on the devices the engine can run on.
    /// </summary>
    public class MvpSmartPredictDeviceInfoEx
    {
        public int cudaVersion;                 ///<cuda版本
        public int driverVersion;               ///<驱动版本
        public MvpSmartPredictNvidiaMessagesEx deviceNvidia;   ///<显卡信息
        public MvpSmartPredictDNNDeviceMessages deviceIntel;   ///<支持的设备
        public int[] reserved;                  ///<保留
    }
}
