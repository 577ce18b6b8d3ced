namespace MelvaRa.MvpContour.Params
{
    /// <summary>
    /// Shape features used for selecting or sorting contours. The values are implicit from 0, so
    /// the position of each member is its value.
    /// </summary>
    public enum EContoursShapeType
    {
        MVP_CON_SEL_SHAPE_AREA = 0,                  // 面积
        /// <summary>
        /// The _POINTS variants sum a feature over all regions rather than reporting it per region.
        /// </summary>
        MVP_CON_SEL_SHAPE_AREA_POINTS,               // 面积
        MVP_CON_SEL_SHAPE_ROW,                       // 行坐标
        MVP_CON_SEL_SHAPE_COLUMN,                    // 列坐标
        MVP_CON_SEL_SHAPE_ROW_POINTS,
        MVP_CON_SEL_SHAPE_COLUMN_POINTS,             // 列坐标
        MVP_CON_SEL_SHAPE_WIDTH,                     // 矩形外接框宽度
        MVP_CON_SEL_SHAPE_HEIGHT,                    // 矩形外接框长度
        MVP_CON_SEL_SHAPE_RATIO,                     // 宽度/长度的比值
        MVP_CON_SEL_SHAPE_ROW1,                      // 矩形外接框左上行坐标
        MVP_CON_SEL_SHAPE_COLUMN1,                   // 矩形外接框左上列坐标
        MVP_CON_SEL_SHAPE_ROW2,                      // 矩形外接框右上行坐标
        MVP_CON_SEL_SHAPE_COLUMN2,                   // 矩形外接框右上列坐标
        /// <summary>
        /// A worked example for the perimeter line below: area 100 gives 2*pi*sqrt(100/pi), about
        /// 35.4.
        /// </summary>
        MVP_CON_SEL_SHAPE_CIRCULARITY,               // 圆度
                                                     // 周长 = 2*Math.PI*sqrt(area/Math.PI)
        MVP_CON_SEL_SHAPE_COMPACTNESS,               // 紧密性(结构因子~~~) = 周长 * 周长 / (4 * Math.PI * 面积) >= 1  越大越不紧凑
                                                     // 矩形度 = 面积 / (矩形面积 = 矩形框长乘宽)
        MVP_CON_SEL_SHAPE_RECTANGULARITY,
        MVP_CON_SEL_SHAPE_CONTLENGTH,                // 轮廓长度(每条轮廓累加最小值提取,有重复)
        MVP_CON_SEL_SHAPE_CONVEXITY,                 // 凸度(凹凸性程度~~~) = 凸边形的面积/区域的面积 >= 1 越大越凸
        MVP_CON_SEL_SHAPE_RA,                        // 区域内最大椭圆矩形长公式：2*sqrt((u20+u02)/2+sqrt(4*u11*u11+(u20-u02)*(u20-u02))/2)P224
        MVP_CON_SEL_SHAPE_RB,                        // 区域内最大椭圆矩形短 公式：2*sqrt((u20+u02)/2-sqrt(4*u11*u11+(u20-u02)*(u20-u02))/2)
        MVP_CON_SEL_SHAPE_PHI,                       // 最大椭圆矩形的长轴相对于正方向（X）的弧度角 公式：atan2(2*u11,u20-u02)/2
        MVP_CON_SEL_SHAPE_RA_POINTS,                 // 所有区域内最大椭圆长轴的和
        MVP_CON_SEL_SHAPE_RB_POINTS,                 // 所有区域内最大椭圆短轴的和
        MVP_CON_SEL_SHAPE_PHI_POINTS,                // 所有区域内最大椭圆弧度的和
                                                     // 椭圆度 = 区域内最大椭圆矩形 （长/短） 的比值  区域是矩形的话就是长宽  >= 1 交大越不椭圆
        MVP_CON_SEL_SHAPE_ANISOMETRY,
        MVP_CON_SEL_SHAPE_ANISOMETRY_POINTS,         // 所有区域内的椭圆度的和
        MVP_CON_SEL_SHAPE_BULKINESS,
        MVP_CON_SEL_SHAPE_STRUCT_FACTOR,             // 区域内椭圆度/紧密性的值 椭圆度*(周长*周长/(4*PI*面积)-1)P226
        MVP_CON_SEL_SHAPE_OUTER_RADIUS,              // 外径 = 寻找半径  与  质心 最大的距离
        MVP_CON_SEL_SHAPE_MAX_DIAMETER,              // 寻找直径大 光心  到  轮廓相交的 最大距离
        MVP_CON_SEL_SHAPE_ORIENTATION,               // 最长轴的角度
        MVP_CON_SEL_SHAPE_ORIENTATION_POINTS,        // 最长轴的角度之和
        MVP_CON_SEL_SHAPE_RECT2_PHI,                 // 最小外接矩形的角度
        MVP_CON_SEL_SHAPE_RECT2_LEN1,                // 最小外接矩形的长边
        MVP_CON_SEL_SHAPE_RECT2_LEN2,                // 最小外接矩形的短边
        MVP_CON_SEL_SHAPE_M11,                       // m11  平移、旋转和对称变换下具有不变性的一种形状因子
        MVP_CON_SEL_SHAPE_M20,                       // m20  同上
        MVP_CON_SEL_SHAPE_M02,                       // m02  同上
        MVP_CON_SEL_SHAPE_M11_POINTS,
        MVP_CON_SEL_SHAPE_M20_POINTS,
        MVP_CON_SEL_SHAPE_M02_POINTS,
    }
}
