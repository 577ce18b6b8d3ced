namespace MelvaRa.Region.Params
{
    /// <summary>
    /// Feature used to select regions against prototype regions. Passed to the native library as int.
    /// </summary>
    public enum ERegionShapeProto
    {
        MVP_REG_FEA_DISTANCE_CONTOUR = 0,
        MVP_REG_FEA_OVERLAPS_ABS = 1,
        MVP_REG_FEA_OVERLAPS_REL = 2,
    }
}
