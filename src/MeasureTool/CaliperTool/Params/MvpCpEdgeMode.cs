/*
 * Edge count per caliper: single (1) or double (2); zero is not a member.
 */
namespace MelvaRa.MeasureTool.CaliperTool.Params
{
    public enum MvpCpEdgeMode
    {
        CP_EDGE_SINGLE = 1,
        CP_EDGE_DOUBLE,
    }
}
