namespace MelvaRa.MeasureTool.MvpMetrology
{
    /// <summary>
    /// Keys for setting metrology parameters. The tag at the end of each comment names the kind of
    /// value the key expects.
    /// </summary>
    public enum EMvpMetrologyConfigParam
    {
        /// <summary>
        /// The values are implicit, counting from 0, so inserting a member renumbers every member
        /// after it.
        /// </summary>
        MVP_METROLOGY_NUM_MEASURES,                 // 度量参数，卡尺的数目 MVP_MEASURE_INT
        MVP_METROLOGY_MEASURE_TRANSITION,           // 度量参数，边缘对极性 MVP_MEASURE_STRING
        MVP_METROLOGY_MIN_SCORE,                    // 度量参数，最小边缘匹配分数 MVP_MEASURE_INT
        MVP_METROLOGY_OBJECT_PARAMS,                // 度量参数，创建度量对象 MVP_MEASURE_POINTER
        MVP_METROLOGY_MEASURE_LENGTH_1,             // 度量参数，卡尺宽度 MVP_MEASURE_INT
        MVP_METROLOGY_MEASURE_LENGTH_2,             // 度量参数，卡尺高度 MVP_MEASURE_INT
        MVP_METROLOGY_GAUSS_SIZE,                   // 度量参数，卡尺进行灰度投影是的高斯模型大小 MVP_MEASURE_INT
        MVP_METROLOGY_OBJECT_TYPE,                  // 度量输出类型 MVP_MEASURE_STRING
        MVP_METROLOGY_MEASURE_THRESHOLD,            // 卡尺对比度敏感阈值 MVP_MEASURE_INT
        /// <summary>
        /// Depends on how the calipers are linked along the shape.
        /// </summary>
        MVP_METROLOGY_NUM_IGNONRE,                  // 度量参数，忽略的卡尺个数，和卡尺正反连接有关 MVP_MEASURE_INT
    }
}
