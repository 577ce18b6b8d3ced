/*
 * Image size given when setting up code reading.
 */
namespace MelvaRa.MvpDlCode
{
    internal struct MvpCodeChannelParam
    {
        public int imgWidth;                                    // 图像宽度
        public int imgHeight;                                   // 图像高度
    }
}
