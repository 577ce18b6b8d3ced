/*
 * Mask shapes numbered 1 to 7; a default zero value is not a shape.
 */
namespace MelvaRa.MvpArithmetic.Params
{
    public enum EMvpMaskShape
    {
        MVP_MASK_TYPE_CIRCLE = 1,               // 圆
        MVP_MASK_TYPE_SQUARE = 2,               // 正方形
        MVP_MASK_TYPE_INNER = 3,                // 菱形
        MVP_MASK_TYPE_GAUSS = 4,                // 高斯
        MVP_MASK_TYPE_RECTANGLE = 5,            // 矩形
        MVP_MASK_TYPE_RHOMBUS = 6,
        MVP_MASK_TYPE_OCTAGON = 7                   // 八角形
    }
}
