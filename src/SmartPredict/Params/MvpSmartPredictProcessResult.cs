using System;

namespace MelvaRa.SmartPredict.Params
{
    /// <summary>
    /// Native output of one prediction; the memory behind the pointers belongs to the handle.
    /// </summary>
    public struct MvpSmartPredictProcessResult
    {
        public int numObject;                   ///<结果对象个数
        public IntPtr pObjProp;                 ///<对象结果数组 (MvpSmartPredictObjProperty[numObject])
        public IntPtr pIndexImg;                ///<索引图 (MvpImageStruct*)
        public EMvpSmartPredictResultType resultType;   ///<解析类型
    }
}
