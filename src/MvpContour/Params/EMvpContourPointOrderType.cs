/*
 * Has the same two point-order values as EContourPointOrderType, but is a separate type.
 */
namespace MelvaRa.MvpContour.Params
{
    public enum EMvpContourPointOrderType
    {
        MVP_POINTORDER_NEGATIVE = 0,
        MVP_POINTORDER_POSITIVE = 1,
    }
}
