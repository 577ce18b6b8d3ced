/*
 * Quality standard to grade against. The value picks which MvpCodeQualityRes member holds the
 * result, and 0 means none.
 */
namespace MelvaRa.MvpDlCode
{
    public enum EMvpDlCodeQualityType
    {
        MVP_CODE_NONE = 0,                                      // 无质量
        MVP_CODE_1D_15416 = 1,                                  // 一维码15416质量检测
        MVP_CODE_2D_15415 = 2,                                  // 二维矩阵码15415质量检测
        MVP_CODE_2D_29158 = 3,                                  // 二维多边形码29158质量检测
    }
}
