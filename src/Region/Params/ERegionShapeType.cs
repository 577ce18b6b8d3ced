namespace MelvaRa.Region.Params
{
    /// <summary>
    /// Shape a region is transformed into. Passed to the native library as int.
    /// </summary>
    public enum ERegionShapeType
    {
        MVP_REG_SHAPE_CONVEX = 0,
        MVP_REG_SHAPE_ELLIPSE = 1,
        MVP_REG_SHAPE_OUT_CIRCLE = 2,
        MVP_REG_SHAPE_INNER_CIRCLE = 3,
        MVP_REG_SHAPE_RECTANGLE_1 = 4,
        MVP_REG_SHAPE_RECTANGLE_2 = 5,
        MVP_REG_SHAPE_INNER_RECTANGLE_1 = 6,
        MVP_REG_SHAPE_INNER_CENTER = 7,
    }
}
