/*
 * Training and matching settings for NCC template search: angle range, result limit, score
 * threshold, polarity handling, pyramid depth, reference point, subpixel switch, overlap limit and
 * last training level, followed by 32 reserved ints.
 */
using System.Runtime.InteropServices;

namespace MelvaRa.MvpNccMatching.Params
{
    public struct MvpNccConfigParam
    {
        // 图像匹配训练模板的数据结构,参数设置
        public float minAngle;                  // 最小匹配角度
        public float maxAngle;                  // 最大匹配角度
        public int maxMatching;                 // 匹配最多目标数
        /// <summary>
        /// The scale is 0 to 1000, not 0 to 1, so a threshold of 0.8 is written as 800.
        /// </summary>
        public float minScore;                  // 最小匹配得分，取值[0,1000]，用户需根据自己实际要求设置，最大为1000。
        public int ignorePolarity;              // 模板训练时，忽略极性（K）

        /* preserve1取值范围为[0,32]，默认值为0，当其为0时，最大金子塔层数自动计算。
         * 用户根据用户根据自己设定最小匹配模板大小为宽100 * 高100，图片大小为2000 * 2000.
         * 则经过自动计算后的最大金字塔为5层.
         */
        public int maxPyrlevel;                 // 最大金字塔层数
        public float originX;                   // 匹配模板参考点
        public float originY;                   // 匹配模板参考点
        public int subpixel;                    // 是否需要亚像素精度
        /// <summary>
        /// Unlike minScore, this is a fraction: 0.5 lets kept matches overlap by at most half.
        /// </summary>
        public float maxOverlap;                // 覆盖率，匹配目标去重叠，去重叠的重叠率为不超过maxOverlap取[0, 1.0]，根据实际要求设置
        public int lastLevel;                   // 训练模板时，图片的最后一层，可以自动刷新，可以根据自己的最小匹配模板大小来设置，如若，最小匹配模板大小为宽
                                                // 为65 * 70，可设置lastLevel为3,则经过自动刷新后，最小模板大小为17 * 18.
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public int[] reserved;                  // 额外操作，用户可自行扩展操作。
    }
}
