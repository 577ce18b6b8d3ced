/*
 * Pair selection choice: all (0), first (1) or last (2).
 */
namespace MelvaRa.MeasureTool.CaliperTool.Params
{
    public enum EMeasurePairsSelectMode
    {
        MVP_MEASURE_SELECT_ALL,
        MVP_MEASURE_SELECT_FIRST,
        MVP_MEASURE_SELECT_LAST,
    }
}
