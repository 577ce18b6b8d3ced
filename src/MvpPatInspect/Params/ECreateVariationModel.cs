/*
 * Variation model training mode: standard is 0, robust is 1, direct is 2.
 */
namespace MelvaRa.MvpPatInspect.Params
{
    public enum ECreateVariationModel
    {
        standard = 0,
        robust = 1,
        direct = 2,
    }
}
