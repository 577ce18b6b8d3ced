/*
 * One edge found by a caliper: its position along the scan line, the same point as X and Y, and
 * its contrast and score.
 */
namespace MelvaRa.MeasureTool.CaliperTool.Params
{
    public struct MvpCpEdgeInfo
    {
        public uint edgeID;                                     // 输出边缘编号, <0有效, >=0无效
        public float position;                                  // 输出边缘位置(截取线指定方向的坐标)
                                                                // 两个坐标记录边缘点坐标，用于XLD类型输出边缘点坐标
        public float positionX;                                 // 输出边缘位置(截取线指定方向的X坐标)
        public float positionY;                                 // 输出边缘位置(截取线指定方向的Y坐标)
        public float contrast;                                  // 最佳目标边缘对比度
        public float score;                                     // 目标边缘分数
    }
}
