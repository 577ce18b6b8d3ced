using System;
using System.Runtime.InteropServices;
using MelvaRa.Recognition.DataCode.Params;

namespace MelvaRa.Recognition.DataCode
{
    /// <summary>
    /// Native data-code configuration, shared by data codes (DM, QR, MQR, PDF417) and verification
    /// codes; read and written whole by mvpDcGetConfig and mvpDcSetConfig.
    /// </summary>
    public struct MvpDcConfigParam
    {
        /// <summary>
        /// Field order must match the native struct, which mvpDcGetConfig and mvpDcSetConfig copy
        /// whole.
        /// </summary>
        public int codeType;                //< 码制识别（CMvpDatacodeType位组合）
        public int decodeNum;               //< 识别出码的个数
        public int decoderCapacity;         //< 解码器容量（保留）
        public int presentationMode;        //< 图像呈现方式.[0]Direct[1]Mirror
        public int signPolarity;            //< 码相对背景的极性
        public int codeMinWidth;            //< 识别区域最小直径
        public int codeMaxWidth;            //< 识别区域最大直径
        public int minSclIdx;               //< 最小倍率索引
        public int maxSclIdx;               //< 最大倍率索引
        public int versionMinDM;            //< DM码最小版本
        public int versionMaxDM;            //< DM码最大版本
        public int versionMinQR;            //< QR码最小版本
        public int versionMaxQR;            //< QR码最大版本
        public int versionMinVC;            //< VC码最小块数
        public int versionMaxVC;            //< VC码最大块数
        public int quality;                 //< 码质量评定（MvpDcQECType）
        public int qualityItemsDPM;         //< DPM码质量检验项
        public int qualityItemsISO;         //< ISO码质量检验项
        public int timeOut;                 //< 识别时间设置
        /// <summary>
        /// A delegate field marshals as a function pointer; keep the delegate referenced while
        /// native code may call it, or the garbage collector can reclaim it.
        /// </summary>
        public mvpDcResFilter callBackFunc; //< 回调函数
        /// <summary>
        /// This pointer is handed back to callBackFunc as its second argument.
        /// </summary>
        public IntPtr userData;             //< 自定义用户指针
        /// <summary>
        /// Exactly 10 ints are required for the layout.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
        public int[] reserved;              //< 保留字段
    }
}
