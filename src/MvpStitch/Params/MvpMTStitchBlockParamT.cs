/*
 * Block settings for stitch defect checks: two gray thresholds, two counts and four raw pointers
 * to percent arrays.
 */
namespace MelvaRa.MvpStitch.Params
{
    public struct MvpMTStitchBlockParamT
    {
        public int graydiffWithPanelTh;     // 屏内缺陷灰度阈值
        public int graydiffWithRowTh;       // 行方向缺陷灰度阈值
        public int nx;      // 行方向列区域的个数
        public int ny;      // 屏内行方向缺陷列阈值，大于次阈值即是缺陷
        public System.IntPtr ybPercents;
        public System.IntPtr ybPercente;
        public System.IntPtr xbPercents;
        public System.IntPtr xbPercente;// xbPercente为数组指针，数组长度nx
    }
}
