/*
 * A matched edge pair: both edges, the width between them, the pair position as a scan coordinate
 * and as an X/Y point, and a match score.
 */
namespace MelvaRa.MeasureTool.CaliperTool.Params
{
    public struct MvpCpEdgePairInfo
    {
        public MvpCpEdgeInfo edge0;           // 正向边缘信息
        public MvpCpEdgeInfo edge1;           // 反向边缘信息
        public float edgeWidth;               // 输出边缘宽度（截取线指定方向的坐标上体现）
                                              // 两个坐标记录边缘点坐标，用于XLD类型输出边缘点坐标
        public float position;                // 边缘位置(截取线指定方向的坐标)
        public float positionX;               // 边缘位置(截取线指定方向的X坐标)
        public float positionY;               // 边缘位置(截取线指定方向的Y坐标)
        public float score;                   // 边缘匹配分数
    }
}
