namespace MelvaRa.Region.Params
{
    /// <summary>
    /// Gray value feature of a region in an image. Passed to the native library as int.
    /// </summary>
    public enum ERegionGrayType
    {
        MVP_GRAY_FEA_AREA = 0,
        MVP_GRAY_FEA_ROW = 1,
        MVP_GRAY_FEA_COLUMN = 2,
        MVP_GRAY_FEA_RA = 3,
        MVP_GRAY_FEA_RB = 4,
        MVP_GRAY_FEA_PHI = 5,
        MVP_GRAY_FEA_MIN = 6,
        MVP_GRAY_FEA_MAX = 7,
        MVP_GRAY_FEA_MEAN = 8,
        MVP_GRAY_FEA_DEVIATION = 9,
        MVP_GRAY_FEA_PLANE_DEVIATION = 10,
        MVP_GRAY_FEA_ANISOTROPY = 11,
        MVP_GRAY_FEA_ENTROPY = 12,
        MVP_GRAY_FEA_MEDIAN = 13,
        MVP_GRAY_FEA_MOMENTS_ROW = 14,
        MVP_GRAY_FEA_MOMENTS_COLUMN = 15,
        MVP_GRAY_FEA_MOMENTS_ALPHA = 16,
        MVP_GRAY_FEA_MOMENTS_BETA = 17,
    }
}
