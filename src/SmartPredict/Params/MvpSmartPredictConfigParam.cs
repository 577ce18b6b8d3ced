using System;
using System.Runtime.InteropServices;

namespace MelvaRa.SmartPredict.Params
{
    /// <summary>
    /// Native configuration of a prediction handle: the model buffer and the detection settings.
    /// </summary>
    public struct MvpSmartPredictConfigParam
    {
        /// <summary>
        /// pSmartModel must point to modelLen bytes that stay valid for the native call.
        /// </summary>
        public IntPtr pSmartModel;              ///<模型内存
        public int modelLen;                    ///<模型内存长度
        public int deviceId;                    ///<-1 代表支持的设备，0 代表第一个GPU
        public int acceptThreshold;             ///<输出置信度阈值
        public int nmsThresholdPercent;         ///<NMS阈值百分比
        public int nmsWithoutClass;             ///<检测模式下的nms是否区分类别
        public int maxObject;                   ///<最大检测目标个数
        /// <summary>
        /// An int-based enum marshals as 4 bytes, so the layout is the same as for an int field.
        /// </summary>
        public EMvpSmartPredictSortMode sortMode;   ///<排序方式
        public int xSlidStep;                   ///<X方向滑窗尺寸
        public int ySlidStep;                   ///<Y方向滑窗尺寸
        public int xSlidOverlapPercent;         ///<X方向滑窗重叠百分比
        public int ySlidOverlapPercent;         ///<Y方向滑窗重叠百分比
        /// <summary>
        /// reserved must hold 21 ints.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 21)]
        public int[] reserved;                  ///<保留
    }
}
