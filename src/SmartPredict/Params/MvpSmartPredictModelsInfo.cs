using System.Runtime.InteropServices;

namespace MelvaRa.SmartPredict.Params
{
    /// <summary>
    /// Native information on the tasks of a model; only the first num entries are filled.
    /// </summary>
    public struct MvpSmartPredictModelsInfo
    {
        public int num;                         ///<任务个数
        public int isNeedCalMem;                ///<是否由引擎申请标签内存
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public MvpSmartPredictModelInfo[] modelsInfo;
    }
}
