/*
 * Has one member only, valued -1 rather than 0.
 */
namespace MelvaRa.MvpContour.Params
{
    public enum EContourParallelContour
    {
        MVP_REGRESSION_NORMAL = -1,          // 垂直回归线输出
    }
}
