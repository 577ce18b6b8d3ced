namespace MelvaRa.Region.Params
{
    /// <summary>
    /// Fill mode when regions are painted: filled or only the margin. Passed to the native library as int.
    /// </summary>
    public enum ERegionFillType
    {
        MVP_REG_FILL = 0,
        MVP_REG_MARGIN = 1,
    }
}
