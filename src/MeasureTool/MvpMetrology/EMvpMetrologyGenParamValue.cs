/*
 * Selectors for which metrology result to read. The values are implicit, running from 0 for
 * MVP_METROLOGY_ALL_PARAM to 12 for MVP_METROLOGY_RMS, so inserting a member renumbers every later
 * one.
 */
namespace MelvaRa.MeasureTool.MvpMetrology
{
    public enum EMvpMetrologyGenParamValue
    {
        MVP_METROLOGY_ALL_PARAM,            // 获取所有参数
        MVP_METROLOGY_ROW_BEGIN,            // 行起点
        MVP_METROLOGY_COLUMN_BEGIN,         // 列起点
        MVP_METROLOGY_ROW_END,              // 行终点
        MVP_METROLOGY_COLUMN_END,           // 列终点
        MVP_METROLOGY_ROW,                  // 椭圆或圆行坐标
        MVP_METROLOGY_COLUMN,               // 椭圆或圆列坐标
        MVP_METROLOGY_RADIUS,               // 圆半径
        MVP_METROLOGY_FIT_POINT_ROW,        // 拟合点行坐标
        MVP_METROLOGY_FIT_POINT_COLUMN,     // 拟合点列坐标
        MVP_METROLOGY_FIT_POINT_AMPLITUDE,  // 拟合点幅值
        MVP_METROLOGY_SCORE,                // 拟合得分
        MVP_METROLOGY_RMS,                  // 拟合点和拟合曲线最大极限距离
    }
}
