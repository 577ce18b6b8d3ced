using System.Runtime.InteropServices;

namespace MelvaRa.SmartPredict.Params
{
    /// <summary>
    /// Native information on one graphics card; name is zero-padded text.
    /// </summary>
    public struct MvpSmartPredictNvidiaMessage
    {
        public int gpuID;                       ///<索引
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 128)]
        public byte[] name;                     ///<显卡名称
        public int memoryUsed;                  ///<已使用内存
        public int memoryTotal;                 ///<总内存
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public int[] reserved;                  ///<保留
    }
}
