namespace MelvaRa.Region.Params
{
    /// <summary>
    /// Projection mode of the gray value projections. Passed to the native library as int.
    /// </summary>
    public enum ERegionModeProjType
    {
        MVP_REG_MODE_PROJ_SIMPLE = 0,
        MVP_REG_MODE_PROJ_RECTANGLE = 1,
    }
}
