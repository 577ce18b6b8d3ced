/*
 * Grades for a 1D code under the 15416 standard: an overall item and nine measures, each a score
 * and grade pair, then twelve reserved bytes.
 */
using System.Runtime.InteropServices;

namespace MelvaRa.MvpDlCode
{
    public struct MvpCodeQuality15416
    {
        /// <summary>
        /// Shares offset 0 with total in the other quality layouts of MvpCodeQualityRes, so all
        /// three read the same bytes here.
        /// </summary>
        public MvpDlCodeQualityItem total;                              // 整体质量检测
        public MvpDlCodeQualityItem dec;                                // 条码译码
        public MvpDlCodeQualityItem sc;                                 // 符号对比度
        public MvpDlCodeQualityItem dcd;                                // 可译码度
        public MvpDlCodeQualityItem mine;                               // 最小边缘对比度
        public MvpDlCodeQualityItem mod;                                // 调制比
        public MvpDlCodeQualityItem minr;                               // 最小反射率
        public MvpDlCodeQualityItem def;                                // 缺陷
        public MvpDlCodeQualityItem edge;                               // 起止符（一维码必要项）; decode（二维必要项）
        public MvpDlCodeQualityItem qz;                                 // 静区
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 12)]
        public byte[] reserved;
    }
}
