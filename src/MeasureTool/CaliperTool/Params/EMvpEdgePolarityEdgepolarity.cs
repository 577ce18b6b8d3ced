/*
 * Has the same three transition members and values as EMvpEdgePolarity, but is a separate type.
 */
namespace MelvaRa.MeasureTool.CaliperTool.Params
{
    public enum EMvpEdgePolarityEdgepolarity
    {
        MVP_MEASURE_TRANSITION_ALL,
        MVP_MEASURE_TRANSITION_POSITIVE,
        MVP_MEASURE_TRANSITION_NEGATIVE,
    }
}
