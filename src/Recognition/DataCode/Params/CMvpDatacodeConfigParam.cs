/*
 * CMvpDatacodeType holds single-bit code-type flags that are OR'd into codeType.
 * CMvpDatacodeConfigParam mirrors the native MvpDcConfigParam field by field, with setConfigValue
 * and getConfigValue copying between the two forms. Its constructor lazily creates one shared
 * 10x10 native handle in MvpInternalConfigHandle and reads that handle's config to fill in
 * defaults.
 */
namespace MelvaRa.Recognition.DataCode.Params {
    using global::System;
    using global::System.Runtime.InteropServices;
    using global::MelvaRa.Common;
    using global::MelvaRa.Common.Params;

    //码制枚举
    public static class CMvpDatacodeType
    {
        /// <summary>
        /// Each flag is one bit, so several can be combined, for example MVP_DM | MVP_QR = 1 | 2 =
        /// 3. Bit value 4 is absent here, and MvpDataCodeBL names it MVP_VC.
        /// </summary>
        public static int MVP_DM = (1 << 0);  //< DMTX码制.《30mil TO 1200mil》
        public static int MVP_QR = (1 << 1);  //< QR码制，《5*5 TO 100*100》
        public static int MVP_MQR = (1 << 3); //< MQR码制，《3*3 TO 10*10》
        public static int MVP_PDF417 = (1 << 4); //< PDF417码制，《13*13(mod,rows) TO 90*90(mod,rows)》
        public static int MVP_QR_M1 = (1 << 5); //< QR-M1码制，《3*3 TO 5*5》
        public static int MVP_DM_OLD = (1 << 6); //< DMTX-OLD码制，《1 TO 1200》, obsolete, just type field only
    }
    public class CMvpDatacodeConfigParam
    {
        /// <summary>
        /// The OR of CMvpDatacodeType flags, so one call can search for several symbologies.
        /// </summary>
        public int codeType;				//< 码制识别（MvpDatacodeType）包括DM、QR、MQR和PDF417，可以同时解多种码制
        public int signPolarity;			//< 码相对背景的极性
        public int decodeNum;				//< 识别出码的个数
        public int decoderCapacity;         //< 解码器容量（保留）.Keep it
        public int timeOut;					//< 识别时间设置
        public int codeMinWidth;			//< 识别区域最小直径
        public int codeMaxWidth;			//< 识别区域最大直径
        /// <summary>
        /// With the 4*M+17 rule, M=1 gives 21 modules and M=40 gives 177.
        /// </summary>
        public int versionMinQR;			//< QR码搜索最小块数（4*M+17，1<=M<=40）为正，实际解码必须小于等于4
        public int versionMaxQR;			//< QR码搜索最大块数（4*M+17，1<=M<=40）
        /// <summary>
        /// With the 8*M+10 rule, M=1 gives 18 and M=24 gives 202.
        /// </summary>
        public int versionMinDM;			//< DM码搜索最小块数（8*M+10，1<=M<=24）为正，实际解码必须小于等于10
        public int versionMaxDM;			//< DM码搜索最大块数（8*M+10，1<=M<=24）
        public int minSclIdx;				//< 最小倍率索引，识别最小X像素倍率的索引
        public int maxSclIdx;				//< 最大倍率索引，识别最大X像素倍率的索引
        public int quality;                 //< 码质量评定.MvpDcQECType，《支持DPM、ISO/IEC15415和SEMI T10-0702》
        public int qualityItemsDPM;         //< DPM码质量评级标准细化检验项MvpDcQEItemDPM
        public int qualityItemsISO;         //< ISO码质量评级标准细化检验项MvpDcQEItemISO15415
        public mvpDcResFilter callBackFunc;	//< 回调函数.callback function for codes response
        public IntPtr userData;	            //< 自定义用户指针.use it for what you want
        //// End of version 2.0.0

        public int presentationMode;			//< 图像呈现方式.[0]Direct[1]Mirror，《码可能被读取翻转从大图像或镜像从源图像的变化产生.Before v2.1.0 command of MVP_DC_ID_PRESENT_MIRROR. The code can be read mirrored from large image or mirrored from source image changes.》
        //// End of version 2.2.0
        internal void setConfigValue(MvpDcConfigParam configParamStruct)
        {
            // Copies the data code fields only. versionMinVC and versionMaxVC are not carried into
            // this class.
            codeType = configParamStruct.codeType;
            signPolarity = configParamStruct.signPolarity;
            decodeNum = configParamStruct.decodeNum;
            decoderCapacity = configParamStruct.decoderCapacity;
            timeOut = configParamStruct.timeOut;
            codeMinWidth = configParamStruct.codeMinWidth;
            codeMaxWidth = configParamStruct.codeMaxWidth;
            versionMinQR = configParamStruct.versionMinQR;
            versionMaxQR = configParamStruct.versionMaxQR;
            versionMinDM = configParamStruct.versionMinDM;
            versionMaxDM = configParamStruct.versionMaxDM;
            minSclIdx = configParamStruct.minSclIdx;
            maxSclIdx = configParamStruct.maxSclIdx;
            quality = configParamStruct.quality;
            qualityItemsDPM = configParamStruct.qualityItemsDPM;
            qualityItemsISO = configParamStruct.qualityItemsISO;
            callBackFunc = configParamStruct.callBackFunc;
            userData = configParamStruct.userData;
            presentationMode = configParamStruct.presentationMode;
        }
        internal MvpDcConfigParam getConfigValue()
        {
            // A fresh struct on each call. Fields not copied here, such as versionMinVC and
            // versionMaxVC, keep their default of 0.
            MvpDcConfigParam temparam = new MvpDcConfigParam();
            temparam.codeType = codeType;
            temparam.signPolarity = signPolarity;
            temparam.decodeNum = decodeNum;
            temparam.decoderCapacity = decoderCapacity;
            temparam.timeOut = timeOut;
            temparam.codeMinWidth = codeMinWidth;
            temparam.codeMaxWidth = codeMaxWidth;
            temparam.versionMinQR = versionMinQR;
            temparam.versionMaxQR = versionMaxQR;
            temparam.versionMinDM = versionMinDM;
            temparam.versionMaxDM = versionMaxDM;
            temparam.minSclIdx = minSclIdx;
            temparam.maxSclIdx = maxSclIdx;
            temparam.quality = quality;
            temparam.qualityItemsDPM = qualityItemsDPM;
            temparam.qualityItemsISO = qualityItemsISO;
            temparam.callBackFunc = callBackFunc;
            temparam.userData = userData;
            temparam.presentationMode = presentationMode;
            // Fills the reserved field with a new 10-element array before the struct is handed to
            // the native side.
            temparam.reserved = new int[10];
            return temparam;
        }
        //构造函数
        public CMvpDatacodeConfigParam()
        {
            //未申请句柄时，申请默认句柄
            if (MvpInternalConfigHandle.CMvpDatacodeGetConfighandle == IntPtr.Zero)
            {
                // 10x10 is only the size of the shared handle used to query defaults. This handle
                // never processes images here.
                MvpDcChannelParam tmpParam = new MvpDcChannelParam
                {
                    imgWidth = 10,
                    imgHeight = 10,
                };
                // Created at most once per process while the static stays non-zero. All later
                // instances reuse it.
                DataCodeApi.mvpDcCreate(ref MvpInternalConfigHandle.CMvpDatacodeGetConfighandle, ref tmpParam);
            }
            if (MvpInternalConfigHandle.CMvpDatacodeGetConfiglockObject == null)
                MvpInternalConfigHandle.CMvpDatacodeGetConfiglockObject = new object();
            // Serializes the config reads that all instances make on the one shared handle.
            lock (MvpInternalConfigHandle.CMvpDatacodeGetConfiglockObject)
            {
                MvpDcConfigParam param = new MvpDcConfigParam();
                int getResult = DataCodeApi.mvpDcGetConfig(MvpInternalConfigHandle.CMvpDatacodeGetConfighandle, ref param);
                // On failure, the fields keep their C# defaults (0 or null) and only the status is
                // reported.
                if (getResult == (int)ErrorInfoEnum.MVP_SYS_OK)
                {
                    this.setConfigValue(param);
                }
                MvpAPI.ErrorMessage(getResult);
            }
        }
    }
}
