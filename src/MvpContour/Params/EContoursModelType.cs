/*
 * Contour region mode with values 0 to 2; the default is MVP_CON_REG_BORDER.
 */
namespace MelvaRa.MvpContour.Params
{
    public enum EContoursModelType
    {
        MVP_CON_REG_BORDER = 0,
        MVP_CON_REG_BORDER_HOLES = 1,
        MVP_CON_REG_CENTER = 2,
    }
}
