/*
 * Settings for tip finding: the tip type, a projection length, a nested caliper configuration, an
 * output spacing and a projection matrix.
 */
using MelvaRa.MeasureTool.CaliperTool.Params;
using System.Runtime.InteropServices;

namespace MelvaRa.Location.FindTip.Params
{
    public struct MvpFtConfigParam
    {
        public int tipMode;                 // 针尖类型，0表示没有明显突出点，1表示有针尖突出
        public int projectedLen;            // 投影长度，算法计算投影帽沿，四边找针尖位置截取的线条长度（前后各projectedLen）
        public MvpCpConfigParam cpConfig;   // 查找椭圆脏污边的卡尺配置参数，卡尺大小只做宽度的设置，CP_EDGE_SINGLE，CP_SCORING_POSITION（灰度变化）
        public int caliperGap;              // 四个边的卡尺隔多少个有效像素上有效点会输出到最后结果
        /// <summary>
        /// The nine floats are the entries of one 3x3 matrix, stored inline in the struct.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 9)]
        public float[] homography;          // 投影矩阵,长度为9的float数组，构造旋转回竖直位置的投影矩阵
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public int[] reserved;              // 保留参数
    }
}
