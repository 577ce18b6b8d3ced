namespace MelvaRa.Recognition.BarCode.Params
{
    /// <summary>
    /// Largest image size a barcode handle is created for.
    /// </summary>
    public struct MvpBcChannelParam
    {
        public int imgWidth;                //< 图像宽度
        public int imgHeight;               //< 图像高度
    }
}
