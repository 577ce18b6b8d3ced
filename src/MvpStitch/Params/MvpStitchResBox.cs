namespace MvpStitch.Params
{
    /// <summary>
    /// One box found by the stitch, from (x1, y1) to (x2, y2) in pixels of the stitched image.
    /// </summary>
    public struct MvpStitchResBox
    {
        public int x1;      // 左上角列坐标
        public int y1;      // 左上角行坐标
        public int x2;      // 右下角列坐标
        public int y2;      // 右下角行坐标
    }
}
