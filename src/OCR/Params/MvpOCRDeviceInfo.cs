/*
 * Device report: version numbers, the deviceNvidia and deviceIntel listings, and 32 reserved ints
 * stored inline.
 */
using System.Runtime.InteropServices;

namespace MelvaRa.OCR.Params
{
    public struct MvpOCRDeviceInfo
    {
        public int cudaVersion;                           // 输出cuda版本，例如：10020
        public int driverVersion;                         // 输出驱动程序版本，例如：10020

        public MvpOCRNvidiaMessages deviceNvidia;
        public MvpOCRDNNDeviceMessages deviceIntel;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public int[] reserved;            // 保留扩展参数 防止模型升级，或者为新模型提供对应的参数，减少不必要的重复工作，保证接口的稳定性
    }
}
