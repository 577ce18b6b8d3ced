using System.Collections.Generic;

namespace MelvaRa.SmartPredict.Params
{
    /// <summary>
    /// Managed copy of one task of a model, with the label names as strings.
    /// </summary>
    public struct MvpSmartPredictModelInfoEx
    {
        public int tasktype;                    ///<功能类型
        public int xSlidStep;                   ///<X方向滑窗尺寸
        public int ySlidStep;                   ///<Y方向滑窗尺寸
        public int xSlidOverlapPercent;         ///<X方向滑窗重叠百分比
        public int ySlidOverlapPercent;         ///<Y方向滑窗重叠百分比
        public int labelNum;                    ///<标签个数
        public List<string> labelName;          ///<标签名称
        public int[] reserved;                  ///<保留
    }
}
