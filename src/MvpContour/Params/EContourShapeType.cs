/*
 * Shape derived from a contour, with implicit values from 0 (convex hull) to 4.
 */
namespace MelvaRa.MvpContour.Params
{
    public enum EContourShapeType
    {
        MVP_CON_SHAPE_CONVEX = 0,        // 寻找输入轮廓的凸包
        MVP_CON_SHAPE_ELLIPSE,           // 轮廓内切最大椭圆
        MVP_CON_SHAPE_OUT_CIRCLE,        // 轮廓外接最小圆
        MVP_CON_SHAPE_RECTANGLE_1,       // 最小外接矩形
        MVP_CON_SHAPE_RECTANGLE_2,       // 最小外接矩形这里主要作用为输出外接旋转矩形的另一种方法
    }
}
