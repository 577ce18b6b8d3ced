namespace MelvaRa.MeasureTool.MvpMetrology
{
    /// <summary>
    /// Selects what a metrology result query returns. The numbering in the comments is the value to
    /// pass alongside the key.
    /// </summary>
    public enum EMvpMetrologyGenParamName
    {
        MVP_METROLOGY_RESULT_TYPE,          // 度量结果类型:0行起点 1列起点 2行终点 3列终点 4椭圆/直线行坐标 5椭圆/直线列坐标 6半径 7所有拟合点行坐标 8所有拟合点列坐标 9所有拟合点的幅值 10拟合的得分 11拟合点和拟合曲线的最大极限距离
        MVP_METROLOGY_USE_EDGE,             // 选择结果类型:0可选择所有参数 1选择单个参数 2行垂直的距离 3列垂直的距离 4半径垂直的距离
    }
}
