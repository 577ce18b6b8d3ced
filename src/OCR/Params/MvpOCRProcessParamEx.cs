using MelvaRa.Common.Params;

namespace MelvaRa.OCR.Params
{
    /// <summary>
    /// OCR处理输入参数
    /// </summary>
    public class MvpOCRProcessParamEx
    {
        /// <summary>
        /// 输入图像
        /// </summary>
        public MvpImage pImg;
        /// <summary>
        /// 输入ROI，num为0时处理整幅图像
        /// </summary>
        public MvpMaskRoi maskRoi;
        /// <summary>
        /// 输入检测区域，最多16个
        /// </summary>
        public MvpOCRGraphBaseEx[] pDetectionGraph;
        /// <summary>
        /// 手动分割标志
        /// </summary>
        public int manualSegmentFlag;
    }
}
