/*
 * How contours are split, with values 0 to 2; the default splits into lines.
 */
namespace MelvaRa.MvpContour.Params
{
    public enum EContoursSplitType
    {
        MVP_CON_SEG_LINES = 0,           // 分割成直线
        MVP_CON_SEG_LINES_CIRCLES,       // 分割成直线或者圆
        MVP_CON_SEG_LINES_ELLIPSES,      // 分割成直线或者椭圆
    }
}
