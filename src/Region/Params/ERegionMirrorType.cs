namespace MelvaRa.Region.Params
{
    /// <summary>
    /// Axis a region is mirrored about. Passed to the native library as int.
    /// </summary>
    public enum ERegionMirrorType
    {
        MVP_REG_MIRROR_MODE_ROW = 0,
        MVP_REG_MIRROR_MODE_COLUMN = 1,
        MVP_REG_MIRROR_MODE_DIAGONAL = 2,
    }
}
