namespace MelvaRa.Recognition.DataCode
{
    /// <summary>
    /// Largest image size a data-code handle is created for.
    /// </summary>
    public struct MvpDcChannelParam
    {
        public int imgWidth;                //< 图像宽度
        public int imgHeight;               //< 图像高度
    }
}
