namespace MelvaRa.Region.Params
{
    /// <summary>
    /// Kind of boundary a region boundary is made of. Passed to the native library as int.
    /// </summary>
    public enum EMvpRegBoundaryType
    {
        MVP_REG_BOUNDARY_INNER = 0,
        MVP_REG_BOUNDARY_INNER_FILLED = 1,
        MVP_REG_BOUNDARY_OUTER = 2,
    }
}
