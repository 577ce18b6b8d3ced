namespace MelvaRa.Region.Params
{
    /// <summary>
    /// Kind of grid region: lines or points. Passed to the native library as int.
    /// </summary>
    public enum ERegionGridType
    {
        MVP_REG_GRID_LINES = 0,
        MVP_REG_GRID_POINTS = 1,
    }
}
