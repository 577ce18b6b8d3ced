namespace MelvaRa.Region.Params
{
    /// <summary>
    /// Shape used to select and fill regions. Passed to the native library as int.
    /// </summary>
    public enum ERegionSelectShapeType
    {
        MVP_SEL_MAX_AREA = 0,
        MVP_SEL_RECTANGLE_1 = 1,
        MVP_SEL_RECTANGLE_2 = 2,
    }
}
