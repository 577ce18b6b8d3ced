/*
 * Holds device information without any logic. CMvpDlDeviceInfo combines CUDA and driver version
 * numbers with a list of graphics cards and a list of supported DNN devices. Each card entry gives
 * its index, name, used memory and total memory.
 */
using System.Collections.Generic;

namespace MelvaRa.SmartPredict.Params
{
    public class CMvpDlNvidiaMessage
    {
        public int gpuID;                       /// 索引
        public string name;                     /// 显卡名称
        public int memoryUsed;                  /// 已使用内存
        public int memoryTotal;                 /// 总内存
    };

    public class CMvpDltNvidiaMessages
    {
        public List<CMvpDlNvidiaMessage> NGraphics;
    }

    public class CMvpDlDNNDeviceMessages
    {
        public List<MvpDlDNNDevice> supportedDevice;
    };

    public class CMvpDlDeviceInfo
    {
        public int cudaVersion;                 /// cuda支持版本
        public int driverVersion;               /// 驱动支持版本
        public CMvpDltNvidiaMessages deviceNvidia;      /// 多个显卡信息
        /// <summary>
        /// Despite its name, this field holds the generic supported-device list.
        /// </summary>
        public CMvpDlDNNDeviceMessages deviceIntel; /// 支持的设备
    }
}
