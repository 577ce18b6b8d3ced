namespace MelvaRa.OCR.Params
{
    /// <summary>
    /// Native graph of an OCR region: its type and a pointer to the shape (an MvpRectangle).
    /// </summary>
    public struct MvpOCRGraphBase
    {
        public int type;                        // 图元类型
        public System.IntPtr graph;             // 图元数据
    }
}
