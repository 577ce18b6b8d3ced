using System.Runtime.InteropServices;

namespace MelvaRa.SmartPredict.Params
{
    /// <summary>
    /// One object of a prediction result.
    /// </summary>
    public struct MvpSmartPredictObjProperty
    {
        public int objId;                       ///<ID 索引
        public int fatherId;                    ///<父ID
        public int objCode;                     ///<类编号
        /// <summary>
        /// The score is an int percentage, e.g. 87 means 0.87.
        /// </summary>
        public int score;                       ///<分数 0-100
        public int status;                      ///<状态
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
        public byte[] content;                  ///<识别出的文本结果
        public MvpSmartPredictGraphBase pGraph; ///<图形内容
    }
}
