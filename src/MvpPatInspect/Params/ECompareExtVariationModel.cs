/*
 * Comparison direction: light is 0, dark is 1, absolute is 2.
 */
namespace MelvaRa.MvpPatInspect.Params
{
    public enum ECompareExtVariationModel
    {
        light = 0,
        dark = 1,
        absolute = 2,
    }
}
