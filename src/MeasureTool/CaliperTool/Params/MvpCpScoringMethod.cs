/*
 * Scoring choice with the values 1, 2 and 4, each a separate bit.
 */
namespace MelvaRa.MeasureTool.CaliperTool.Params
{
    public enum MvpCpScoringMethod
    {
        CP_SCORING_CONTRAST = 1,
        CP_SCORING_POSITION = 2,
        CP_SCORING_DIRECTION = 4,
    }
}
