using System;
using System.Runtime.InteropServices;

namespace MelvaRa.SmartPredict.Params
{
    /// <summary>
    /// Native information on one task of a model; labelName points to labelNum strings.
    /// </summary>
    public struct MvpSmartPredictModelInfo
    {
        public int tasktype;                    ///<功能类型
        public int xSlidStep;                   ///<X方向滑窗尺寸
        public int ySlidStep;                   ///<Y方向滑窗尺寸
        public int xSlidOverlapPercent;         ///<X方向滑窗重叠百分比
        public int ySlidOverlapPercent;         ///<Y方向滑窗重叠百分比
        public int labelNum;                    ///<标签个数
        public IntPtr labelName;                ///<标签名称 (char*[labelNum])
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public int[] reserved;                  ///<保留
    }
}
