/*
 * Point order: negative is 0, positive is 1; the default is negative.
 */
namespace MelvaRa.MvpContour.Params
{
    public enum EContourPointOrderType
    {
        MVP_POINTORDER_NEGATIVE = 0,
        MVP_POINTORDER_POSITIVE = 1,
    }
}
