using System;

namespace MelvaRa.SmartPredict.Params
{
    /// <summary>
    /// A graph: its type (EMvpGraphType) and a pointer to the shape struct of that type.
    /// </summary>
    public struct MvpSmartPredictGraphBase
    {
        public int type;                        ///<图形类型
        public IntPtr graph;                    ///<图形内容
    }
}
