/*
 * Metrology edge polarity with the values 1, 2 and 3; zero names nothing.
 */
namespace MelvaRa.MeasureTool.MvpMetrology
{
    public enum EMvpMetrologyPolar
    {
        MVP_METROLOGY_POSITIVE = 1,     // 正向,亮到暗
        MVP_METROLOGY_NEGATIVE,         // 负向,暗到亮
        MVP_METROLOGY_ALL,              // 正反向
    }
}
