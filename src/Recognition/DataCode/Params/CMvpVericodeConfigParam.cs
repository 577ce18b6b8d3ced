/*
 * Managed form of the vericode subset of the native MvpDcConfigParam. getConfigValue always sends
 * codeType 4, which MvpDataCodeBL names MVP_VC. The constructor reads its defaults from its own
 * shared handle and lock in MvpInternalConfigHandle, separate from the ones
 * CMvpDatacodeConfigParam uses.
 */
namespace MelvaRa.Recognition.DataCode.Params
{
    using global::System;
    using global::System.Runtime.InteropServices;
    using global::MelvaRa.Common;
    using global::MelvaRa.Common.Params;

    /// <summary>
    /// Has no codeType or quality fields, because the code type is fixed when converting to the
    /// native struct.
    /// </summary>
    public class CMvpVericodeConfigParam
    {
        public int signPolarity;			//< 码相对背景的极性
        public int decodeNum;				//< 识别出码的个数
        public int decoderCapacity;         //< 解码器容量（保留）.Keep it
        public int timeOut;					//< 识别时间设置
        public int codeMinWidth;			//< 识别区域最小直径
        public int codeMaxWidth;			//< 识别区域最大直径
        public int versionMinVC;			//< VC码搜索最小块数（8，1<=M<=86）
        public int versionMaxVC;			//< VC码搜索最大块数（8，1<=M<=86）
        public int minSclIdx;				//< 最小倍率索引，识别最小X像素倍率的索引
        public int maxSclIdx;				//< 最大倍率索引，识别最大X像素倍率的索引
        public mvpDcResFilter callBackFunc;	//< 回调函数.callback function for codes response
        public IntPtr userData;	            //< 自定义用户指针.use it for what you want
        //// End of version 2.0.0
        public int presentationMode;			//< 图像呈现方式.[0]Direct[1]Mirror，《码可能被读取翻转从大图像或镜像从源图像的变化产生.Before v2.1.0 command of MVP_DC_ID_PRESENT_MIRROR. The code can be read mirrored from large image or mirrored from source image changes.》
        //// End of version 2.2.0
        internal void setConfigValue(MvpDcConfigParam configParamStruct)
        {
            // Reads only the vericode-relevant fields. Native codeType, quality settings and the
            // QR and DM version bounds are dropped.
            signPolarity = configParamStruct.signPolarity;
            decodeNum = configParamStruct.decodeNum;
            decoderCapacity = configParamStruct.decoderCapacity;
            timeOut = configParamStruct.timeOut;
            codeMinWidth = configParamStruct.codeMinWidth;
            codeMaxWidth = configParamStruct.codeMaxWidth;
            versionMinVC = configParamStruct.versionMinVC;
            versionMaxVC = configParamStruct.versionMaxVC;
            minSclIdx = configParamStruct.minSclIdx;
            maxSclIdx = configParamStruct.maxSclIdx;
            callBackFunc = configParamStruct.callBackFunc;
            userData = configParamStruct.userData;
            presentationMode = configParamStruct.presentationMode;
        }
        internal MvpDcConfigParam getConfigValue()
        {
            MvpDcConfigParam temparam = new MvpDcConfigParam();
            // Fixed to 4, the MVP_VC bit in MvpDataCodeBL. Whatever codeType the native side
            // reported, setting this config selects vericode only.
            temparam.codeType = 4;
            temparam.signPolarity = signPolarity;
            temparam.decodeNum = decodeNum;
            temparam.decoderCapacity = decoderCapacity;
            temparam.timeOut = timeOut;
            temparam.codeMinWidth = codeMinWidth;
            temparam.codeMaxWidth = codeMaxWidth;
            temparam.versionMinVC = versionMinVC;
            temparam.versionMaxVC = versionMaxVC;
            temparam.minSclIdx = minSclIdx;
            temparam.maxSclIdx = maxSclIdx;
            // The delegate and userData pass through unchanged in both directions.
            temparam.callBackFunc = callBackFunc;
            temparam.userData = userData;
            temparam.presentationMode = presentationMode;
            // Fills the reserved field with a new 10-element array before the struct goes to the
            // native side.
            temparam.reserved = new int[10];
            return temparam;
        }
        //构造函数
        public CMvpVericodeConfigParam()
        {
            //未申请句柄时，申请默认句柄
            if (MvpInternalConfigHandle.CMvpVericodeGetConfighandle == IntPtr.Zero)
            {
                // A 10x10 size is enough because this handle is only queried for defaults.
                MvpDcChannelParam tmpParam = new MvpDcChannelParam
                {
                    imgWidth = 10,
                    imgHeight = 10,
                };
                // A separate shared handle, created at most once and then reused by every later
                // instance.
                DataCodeApi.mvpDcCreate(ref MvpInternalConfigHandle.CMvpVericodeGetConfighandle, ref tmpParam);
            }
            if (MvpInternalConfigHandle.CMvpVericodeGetConfiglockObject == null)
                MvpInternalConfigHandle.CMvpVericodeGetConfiglockObject = new object();
            // Serializes default reads on the shared vericode handle.
            lock (MvpInternalConfigHandle.CMvpVericodeGetConfiglockObject)
            {
                MvpDcConfigParam param = new MvpDcConfigParam();
                int getResult = DataCodeApi.mvpDcGetConfig(MvpInternalConfigHandle.CMvpVericodeGetConfighandle, ref param);
                // On failure the fields stay at their C# defaults, and the status still goes to
                // MvpAPI.ErrorMessage.
                if (getResult == (int)ErrorInfoEnum.MVP_SYS_OK)
                {
                    this.setConfigValue(param);
                }
                MvpAPI.ErrorMessage(getResult);
            }
        }
    }
}
