/*
 * Edge transition filter: all (0), positive (1) or negative (2).
 */
namespace MelvaRa.MeasureTool.CaliperTool.Params
{
    public enum EMvpEdgePolarity
    {
        MVP_MEASURE_TRANSITION_ALL,
        MVP_MEASURE_TRANSITION_POSITIVE,
        MVP_MEASURE_TRANSITION_NEGATIVE,
    }
}
