/*
 * Grades for a 2D matrix code under the 15415 standard: an overall item plus twelve measures, each
 * a score and grade pair, then six reserved bytes.
 */
using System.Runtime.InteropServices;

namespace MelvaRa.MvpDlCode
{
    public struct MvpCodeQuality15415
    {
        /// <summary>
        /// total comes first, at the same offset as total in the other two quality layouts inside
        /// MvpCodeQualityRes.
        /// </summary>
        public MvpDlCodeQualityItem total;
        /// <summary>
        /// Apart from sc and mod, the items share positions and names with MvpCodeQuality29158, so
        /// they overlay the same bytes in the union.
        /// </summary>
        public MvpDlCodeQualityItem sc;                                   // 符号对比度Symbol Contrast
        public MvpDlCodeQualityItem mod;                                  // 调制比Modulation
        public MvpDlCodeQualityItem rm;                                   // Reed Soloman纠错
        public MvpDlCodeQualityItem fpd;                                  // 固定图案损坏Fixed pattern damage
        public MvpDlCodeQualityItem an;                                   // 轴不一致Axial Non-Uniformity
        public MvpDlCodeQualityItem gn;                                   // 增长不一致Grid Non-Uniformity
        public MvpDlCodeQualityItem pgh;                                  // 打印增长水平Print growth horizontal
        public MvpDlCodeQualityItem pgv;                                  // 打印增长垂直Print growth vertical
        public MvpDlCodeQualityItem uec;                                  // 未使用纠错Unused error correction
        public MvpDlCodeQualityItem dec;                                  // 解码Decode
        public MvpDlCodeQualityItem fid;                                  // 符号标识符ECI
        public MvpDlCodeQualityItem vid;                                  // 版本ID
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
        public byte[] reserved;
    }
}
