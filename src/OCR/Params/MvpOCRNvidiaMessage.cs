using System.Runtime.InteropServices;

namespace MelvaRa.OCR.Params
{
    /// <summary>
    /// One NVIDIA GPU. The name is a zero-padded byte buffer.
    /// </summary>
    public struct MvpOCRNvidiaMessage
    {
        public int gpuID;                                   // GPU ID
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
        public byte[] name;                                 // NVIDIA显卡名
        public int memoryUsed;                              // 已使用的板载内存
        public int memoryTotal;                             // 总内存
    }
}
