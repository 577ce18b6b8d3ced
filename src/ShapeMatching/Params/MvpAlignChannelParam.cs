namespace MelvaRa.ShapeMatching.Params
{
    /// <summary>
    /// Image size used when opening a shape-matching channel.
    /// </summary>
    public struct MvpAlignChannelParam
    {
        public int width;                   // 图像宽度
        public int height;                  // 图像高度
    }
}
