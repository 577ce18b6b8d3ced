using MelvaRa.Common.Params;

namespace MelvaRa.Recognition.DataCode
{
    /// <summary>
    /// Input of DataCodeToolEx.mvpDcProcess: the image, an optional ROI (rectangles and/or a mask;
    /// none = the whole image) and the reserved block passed on natively.
    /// </summary>
    public class MvpDcProcessParamEx
    {
        public MvpImage image;              //< 图像
        public MvpMaskRoiEx roi;            //< 感兴趣区域
        public int[] reserved = new int[28]; //< 保留字段
    }
}
