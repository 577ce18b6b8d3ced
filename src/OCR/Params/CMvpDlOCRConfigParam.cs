/*
 * Holds the OCR deep-learning configuration as public fields and converts it to and from the
 * native MvpOCRConfigParam struct. A shared native OCR handle, created on the first construction
 * and stored in MvpInternalConfigHandle, supplies default values. The constructor reads those
 * defaults into the fields, and getConfigValue reads them again as its base, so struct fields not
 * held here keep their defaults. deviceId folds the native device kind and GPU id into one number,
 * where -1 means the CPU. All reads from the shared handle happen under a shared lock object.
 */
using MelvaRa.Common;
using MelvaRa.Common.Params;
using System;

namespace MelvaRa.OCR.Params
{
    /// <summary>
    /// DL模型算子配置参数
    /// </summary>
    public class CMvpDlOCRConfigParam
    {
        /// <summary>
        /// 检测的非极大值阈值 百分比
        /// </summary>
        public int detNmsThreshold;
        /// <summary>
        /// 检测分类置信度阈值 百分比
        /// </summary>
        public int acceptDetThreshold;
        /// <summary>
        /// 识别分类置信度阈值 百分比
        /// </summary>
        public int acceptRecThreshold;
        /// <summary>
        /// 字符串拆分参数，水平间距超过字符高度比例时将被拆分 百分比
        /// </summary>
        public int minWidth;
        /// <summary>
        /// 字符串拆分参数，水平间距超过字符高度比例时将被拆分 百分比
        /// </summary>
        public int maxWidth;
        /// <summary>
        /// 字符串拆分参数，字符串宽高比超过指定比例时将被拆分 百分比
        /// </summary>
        public int minHeight;
        /// <summary>
        /// 字符串拆分参数，字符宽高比不超过指定比例时将被拆分 百分比
        /// </summary>
        public int maxHeight;
        /// <summary>
        /// 结果是否需要插入空格
        /// </summary>
        public int insertSpaceFlag;
        /// <summary>
        /// 是否检测角度
        /// </summary>
        public int angleFlag;
        /// <summary>
        /// 竖直方向滑窗重叠比例 百分比
        /// </summary>
        public int slidOverlapVerPercent;
        /// <summary>
        /// 水平方向滑窗重叠比例 百分比
        /// </summary>
        public int slidOverlapHorPercent;
        /// <summary>
        /// 竖直方向滑窗步长 百分比
        /// </summary>
        public int slidVerStep;
        /// <summary>
        /// 水平方向滑窗步长 百分比
        /// </summary>
        public int slidHorStep;
        /// <summary>
        /// 左右字符的偏移比例，大于等于0，大于0时被框住的文本左右进行偏移识别 百分比
        /// </summary>
        public int lrRecOffsetPercent;
        /// <summary>
        /// 上下字符的偏移比例，大于等于0，大于0时被框住的文本上下进行偏移识别 百分比
        /// </summary>
        public int tbRecOffsetPercent;

        /// <summary>
        /// 设备id
        /// </summary>
        public int deviceId;

        /// <summary>
        /// 类接口转结构体
        /// </summary>
        /// <param name="configParamStruct">算子配置参数</param>
        internal void setConfigValue(MvpOCRConfigParam configParamStruct)
        {
            // Copies the native struct into the fields; insertSpace maps to insertSpaceFlag and
            // angleRange maps to angleFlag.
            detNmsThreshold = configParamStruct.detNmsThreshold;
            acceptDetThreshold = configParamStruct.acceptDetThreshold;
            acceptRecThreshold = configParamStruct.acceptRecThreshold;

            minWidth = configParamStruct.minWidth;          
            maxWidth = configParamStruct.maxWidth;         
            minHeight = configParamStruct.minHeight;           
            maxHeight = configParamStruct.maxHeight;           
            insertSpaceFlag = configParamStruct.insertSpace;
            angleFlag = configParamStruct.angleRange;               
            slidOverlapVerPercent = configParamStruct.slidOverlapVerPercent;
            slidOverlapHorPercent = configParamStruct.slidOverlapHorPercent;
            slidVerStep = configParamStruct.slidVerStep;                    
            slidHorStep = configParamStruct.slidHorStep;                    


            lrRecOffsetPercent = configParamStruct.lrRecOffsetPercent; 
            tbRecOffsetPercent = configParamStruct.tbRecOffsetPercent;

            // Any device other than the CPU one is stored as its first GPU id, so a GPU device
            // with gpuId[0] = 1 gives deviceId 1.
            if (configParamStruct.device == MvpOCRDevices.MVP_OCR_INTER_CPU)
            {
                deviceId = -1;
            }
            else
            {
                deviceId = configParamStruct.gpuId[0];
            }
        }

        /// <summary>
        /// 结构体转类接口
        /// </summary>
        /// <returns>结构体参数</returns>
        internal MvpOCRConfigParam getConfigValue()
        {
            MvpOCRConfigParam configParamStruct = new MvpOCRConfigParam();

            // Starts from the shared handle's current config, so that struct fields this class
            // does not hold are already filled before the assignments below overwrite the rest.
            lock (MvpInternalConfigHandle.CMvpOCRGetConfiglockObject)
            {
                int res = OCRApi.mvpOCRGetConfig(MvpInternalConfigHandle.CMvpOCRGetConfighandle, ref configParamStruct);
                MvpAPI.ErrorMessage(res);
            }
            configParamStruct.detNmsThreshold = detNmsThreshold;
            configParamStruct.acceptDetThreshold = acceptDetThreshold;
            configParamStruct.acceptRecThreshold = acceptRecThreshold;

            configParamStruct.minWidth = minWidth; 
            configParamStruct.maxWidth = maxWidth; 
            configParamStruct.minHeight = minHeight;
            configParamStruct.maxHeight = maxHeight;
            configParamStruct.insertSpace = insertSpaceFlag;
            configParamStruct.angleRange = angleFlag;    
            configParamStruct.slidOverlapVerPercent = slidOverlapVerPercent;
            configParamStruct.slidOverlapHorPercent = slidOverlapHorPercent;
            configParamStruct.slidVerStep = slidVerStep; 
            configParamStruct.slidHorStep = slidHorStep;          


            configParamStruct.lrRecOffsetPercent = lrRecOffsetPercent;
            configParamStruct.tbRecOffsetPercent = tbRecOffsetPercent;
            // deviceId -1 selects the CPU and sets both gpuId entries to -1. Values below -1
            // report MVP_ERR_INPUT_CONTROL_VALUE and set neither device nor gpuId. A value of 0 or
            // more selects an NVIDIA GPU, so 2 gives gpuId[0] = gpuId[1] = 2 in a 16-entry array.
            if (deviceId == -1)
            {
                configParamStruct.device = MvpOCRDevices.MVP_OCR_INTER_CPU;
                configParamStruct.gpuId = new int[16];
                configParamStruct.gpuId[0] = -1;
                configParamStruct.gpuId[1] = -1;
            }
            else if (deviceId < -1)
            {
                MvpAPI.ErrorMessage(ErrorInfoEnum.MVP_ERR_INPUT_CONTROL_VALUE);
            }
            else
            {
                configParamStruct.device = MvpOCRDevices.MVP_OCR_NVIDIA_GPU;
                configParamStruct.gpuId = new int[16];
                configParamStruct.gpuId[0] = deviceId;
                configParamStruct.gpuId[1] = deviceId;
            }

            return configParamStruct;
        }

        /// <summary>
        /// 配置参数构造函数
        /// </summary>
        public CMvpDlOCRConfigParam()
        {
            // A zero shared handle means none has been made yet, so a minimal 10x10 single-channel
            // OCR handle is created just to read default settings from.
            if (MvpInternalConfigHandle.CMvpOCRGetConfighandle == (IntPtr)0)
            {
                MvpOCRChannelParam channelParamStruct = new MvpOCRChannelParam();
                channelParamStruct.imgWidth = 10;
                channelParamStruct.imgHeight = 10;
                channelParamStruct.imgChannel = 1;
                OCRApi.mvpOCRCreate(ref MvpInternalConfigHandle.CMvpOCRGetConfighandle, ref channelParamStruct);
            }
            // The lock object is created on first use as well; getConfigValue locks on the same
            // object.
            if (MvpInternalConfigHandle.CMvpOCRGetConfiglockObject == null)
            {
                MvpInternalConfigHandle.CMvpOCRGetConfiglockObject = new object();
            }
            lock (MvpInternalConfigHandle.CMvpOCRGetConfiglockObject)
            {
                MvpOCRConfigParam configParamStruct = new MvpOCRConfigParam();
                int res = OCRApi.mvpOCRGetConfig(MvpInternalConfigHandle.CMvpOCRGetConfighandle, ref configParamStruct);
                // Fields are filled only when the read succeeds; otherwise they keep their zero
                // defaults and the result code goes to ErrorMessage.
                if (res == 0)
                {
                    setConfigValue(configParamStruct);
                }
                MvpAPI.ErrorMessage(res);
            }
        }
    }
}
