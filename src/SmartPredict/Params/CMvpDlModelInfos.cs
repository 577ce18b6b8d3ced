/*
 * Describes loaded models: each entry gives the task type, sliding-window sizes and overlaps, and
 * label names. One wrapper holds an array of the interop MvpSmartPredictModelInfoEx, and the other
 * holds a list of the managed CMvpDlModelInfo.
 */
using MelvaRa.Common.Params;
using System.Collections.Generic;

namespace MelvaRa.SmartPredict.Params
{
    public class CMvpDlModelInfo
    {
        public EMvpDlTaskInfo tasktype;  //功能类型
        public int xSlidStep;                          ///<X方向滑窗尺寸
        public int ySlidStep;                          ///<Y方向滑窗尺寸
        public int xSlidOverlapPercent;                ///<X方向滑窗重叠百分比
        public int ySlidOverlapPercent;                ///<Y方向滑窗重叠百分比
        public List<string> labelName;

    };

    public class MvpSmartPredictModelsInfoEx
    {
        public MvpSmartPredictModelInfoEx[] modelsInfo;
    };

    public class CMvpDlModelsInfo
    {
        public List<CMvpDlModelInfo> modelsInfo;
    };

}
