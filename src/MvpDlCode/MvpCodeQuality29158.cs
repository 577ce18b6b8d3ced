/*
 * Grades for a polygon code under the 29158 standard: an overall item and twelve measures, each a
 * score and grade pair, then six reserved bytes.
 */
using System.Runtime.InteropServices;

namespace MelvaRa.MvpDlCode
{
    public struct MvpCodeQuality29158
    {
        public MvpDlCodeQualityItem total;
        /// <summary>
        /// cc and cm take the places that sc and mod hold in MvpCodeQuality15415; the remaining
        /// items match that struct position for position.
        /// </summary>
        public MvpDlCodeQualityItem cc;                                 // 色对比度
        public MvpDlCodeQualityItem cm;                                 // 颜色调制比
        public MvpDlCodeQualityItem rm;                                 // Reed Soloman纠错
        public MvpDlCodeQualityItem fpd;                                // 固定图案损坏Fixed pattern damage
        public MvpDlCodeQualityItem an;                                 // 轴不一致Axial Non-Uniformity
        public MvpDlCodeQualityItem gn;                                 // 增长不一致Grid Non-Uniformity
        public MvpDlCodeQualityItem pgh;                                // 打印增长水平Print growth horizontal
        public MvpDlCodeQualityItem pgv;                                // 打印增长垂直Print growth vertical
        public MvpDlCodeQualityItem uec;                                // 未使用纠错Unused error correction
        public MvpDlCodeQualityItem dec;                                // 解码Decode
        public MvpDlCodeQualityItem fid;                                // 符号标识符ECI
        public MvpDlCodeQualityItem vid;                                // 版本ID
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
        public byte[] reserved;
    }
}
