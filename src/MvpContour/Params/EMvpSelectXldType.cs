/*
 * Contour selection feature with implicit values 0 to 5, so member order fixes the numbers.
 */
namespace MelvaRa.MvpContour.Params
{
    public enum EMvpSelectXldType
    {
        MVP_CON_SEL_XLD_CONTOUR_LENGTH = 0,       // 轮廓到小
        MVP_CON_SEL_XLD_MAXIMUM_EXTENT,           // 轮廓的最大长度幅(外接矩形的大边长度）
        MVP_CON_SEL_XLD_DIRECTION,                // 轮廓的梯度方向
        MVP_CON_SEL_XLD_CURVATURE,                // 轮廓的曲率（外接矩形定点之间的形变）
        MVP_CON_SEL_XLD_CLOSED,                   // 轮廓闭合，首位轮廓点之间距离值小
        MVP_CON_SEL_XLD_OPEN,                     // 轮廓开放，首位轮廓点之间距离值大
    }
}
