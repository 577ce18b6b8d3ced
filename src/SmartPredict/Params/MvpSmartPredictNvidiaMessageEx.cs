namespace MelvaRa.SmartPredict.Params
{
    /// <summary>
    /// Managed information on one graphics card.
    /// </summary>
    public struct MvpSmartPredictNvidiaMessageEx
    {
        public int gpuID;                       ///<索引
        /// <summary>
        /// name comes from the native 128-byte field, so its encoded form is at most 128 bytes.
        /// </summary>
        public string name;                     ///<显卡名称
        public int memoryUsed;                  ///<已使用内存
        public int memoryTotal;                 ///<总内存
        public int[] reserved;                  ///<保留
    }
}
