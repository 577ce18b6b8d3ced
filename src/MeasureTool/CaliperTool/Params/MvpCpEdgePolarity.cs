/*
 * Edge direction filter numbered from 1; a default zero matches no member.
 */
namespace MelvaRa.MeasureTool.CaliperTool.Params
{
    public enum MvpCpEdgePolarity
    {
        CP_POLARITY_DARK2LIGHT = 1,
        CP_POLARITY_LIGHT2DARK,
        CP_POLARITY_IGNORE,
    }
}
