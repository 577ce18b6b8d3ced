/*
 * Contour sort order with values 0 to 4; the default is MVP_CON_SORT_CHARACTER.
 */
namespace MelvaRa.MvpContour.Params
{
    public enum EContoursSortType
    {
        MVP_CON_SORT_CHARACTER = 0,
        MVP_CON_SORT_UPPER_LEFT,
        MVP_CON_SORT_UPPER_RIGHT,
        MVP_CON_SORT_LOWER_LEFT,
        MVP_CON_SORT_LOWER_RIGHT,
    }
}
