using MelvaRa.Common.Params;

namespace MelvaRa.OCR.Params
{
    /// <summary>
    /// OCR region with its shape held by value.
    /// </summary>
    public struct MvpOCRGraphBaseEx
    {
        /// <summary>
        /// 图元类型
        /// </summary>
        public EMvpGraphType type;
        /// <summary>
        /// 图元数据
        /// </summary>
        public MvpRectangle graph;
    }
}
