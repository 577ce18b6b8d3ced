using MelvaRa.Common;
using System.Collections.Generic;

namespace MelvaRa.OCR.Params
{
    /// <summary>
    /// NVIDIA GPU信息
    /// </summary>
    public class CMvpOCRNvidiaMessage
    {
        /// <summary>
        /// GPU ID
        /// </summary>
        public int gpuID;
        /// <summary>
        /// NVIDIA显卡名
        /// </summary>
        public string name;
        /// <summary>
        /// 已使用的板载内存
        /// </summary>
        public int memoryUsed;
        /// <summary>
        /// 总内存
        /// </summary>
        public int memoryTotal;
    }

    /// <summary>
    /// 设备信息
    /// </summary>
    public class CMvpOCRDeviceInfo
    {
        /// <summary>
        /// CUDA版本
        /// </summary>
        public int cudaVersion;
        /// <summary>
        /// 显卡驱动版本
        /// </summary>
        public int driverVersion;
        /// <summary>
        /// NVIDIA显卡个数
        /// </summary>
        public List<CMvpOCRNvidiaMessage> deviceNvidia;
        /// <summary>
        /// Intel DNN设备个数
        /// </summary>
        public List<EMvpOCRDNNDevice> deviceIntel;
        /// <summary>
        /// 预留
        /// </summary>
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 32)]
        public int[] reserved;
    }
}
