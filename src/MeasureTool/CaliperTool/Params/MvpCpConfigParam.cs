/*
 * Caliper configuration: how many edges to look for and their polarities, the scoring method,
 * thresholds, a result limit, a 3x3 transform, and bright and dark thresholds for double-edge
 * search. Under the default sequential layout, field order is the native layout. The number of
 * inline arrays and their sizes must therefore stay as they are.
 */
using System.Runtime.InteropServices;

namespace MelvaRa.MeasureTool.CaliperTool.Params
{
    public struct MvpCpConfigParam
    {
        /// <summary>
        /// The enum values start at 1, so a zero-filled struct holds no valid edge mode.
        /// </summary>
        public MvpCpEdgeMode edgeMode;                          // 观察边缘个数
        public MvpCpEdgePolarity edgeSingle;                    // 单边缘模式边缘极性
        /// <summary>
        /// Two polarities, one for each edge of the pair, used in CP_EDGE_DOUBLE mode; edgeSingle
        /// covers CP_EDGE_SINGLE.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        public MvpCpEdgePolarity[] edgeDouble;                  // 双边缘模式边缘极性[2]
        public MvpCpScoringMethod method;                       // 打分参考方式
        public int contrastThresh;                              // 对比度阈值
        public int filterHalfSize;                              // 扫面线条的数目
        public int exceptedWidth;                               // 期望的双边缘宽度（输出坐标系）
        public int maxResNum;                                   // 返回点数上限
        /// <summary>
        /// The nine floats hold one 3x3 matrix inline.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 9)]
        public float[] homography;                              // 二次处理的线性变换

        public int edgeDoubleMode;                              /* 双边缘卡尺搜索模式 (0 表示当前搜索默认模式; 1 表示搜索所有满足条件的亮暗边缘对)，
                                                                 * 当否找到一组或多组用edgeDoubleMode来控制 */

        public int LightThreshLow;                              /* 亮部分的亮部阈值下界 pCaliperParam->reserved[0]
                                                                 * ，同时也是亮部分匹配分数的系数 */
        public int LightThreshHigh;                             /* 亮部分的亮部阈值下界 pCaliperParam->reserved[1] */
        public int darkThreshLow;                               /* 暗部分的暗部阈值上界 pCaliperParam->reserved[2] 
                                                                 * ，同时也是暗部分匹配分数的系数 */
        public int darkThreshHigh;                              /* 暗部分的暗部阈值下界 pCaliperParam->reserved[3] */
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 18)]
        public int[] reserved;                                  // 预留参数
    }
}
