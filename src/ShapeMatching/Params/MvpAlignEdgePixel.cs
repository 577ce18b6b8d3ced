namespace MelvaRa.ShapeMatching.Params
{
    /// <summary>
    /// One edge pixel of a shape pattern.
    /// </summary>
    public struct MvpAlignEdgePixel
    {
        public float x;                         // 列坐标
        public float y;                         // 行坐标
    }
}
