namespace MelvaRa.Region.Params
{
    /// <summary>
    /// Sort mode of regions. Passed to the native library as int.
    /// </summary>
    public enum ERegionSortType
    {
        MVP_REG_SORT_CHARACTER = 0,
        MVP_REG_SORT_FIRST_POINT = 1,
        MVP_REG_SORT_LAST_POINT = 2,
        MVP_REG_SORT_UPPER_LEFT = 3,
        MVP_REG_SORT_UPPER_RIGHT = 4,
        MVP_REG_SORT_LOWER_LEFT = 5,
        MVP_REG_SORT_LOWER_RIGHT = 6,
    }
}
