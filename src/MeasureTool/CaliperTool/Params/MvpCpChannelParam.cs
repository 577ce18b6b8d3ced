/*
 * Caliper size in pixels of the input image, given at setup.
 */
namespace MelvaRa.MeasureTool.CaliperTool.Params
{
    public struct MvpCpChannelParam
    {
        public int caliperWidth;             // 卡尺宽度（像素）,此宽度为输入图像的坐标系
        public int caliperHeight;            // 卡尺高度（像素）,此高度为输入图像的坐标系
    }
}
