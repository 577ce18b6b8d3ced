/*
 * Per-vertex attribute flags. Each is a distinct bit, so they combine with OR: ANGLE|CONTRAST
 * gives 0x05.
 */
namespace MelvaRa.MeasureTool.MvpXldContour.Params
{
    public enum MvpXldContourAttribute
    {
        MVP_XLD_ATTRIBUTE_ANGLE = 0x01,            // 边缘点切线方向的角度，[-pi,pi]
        MVP_XLD_ATTRIBUTE_DIRECTION = 0x02,        // 通过边缘的边缘点方向角度，[-pi,pi]
        MVP_XLD_ATTRIBUTE_CONTRAST = 0x04,         // 边缘点梯度的模，正数
        MVP_XLD_ATTRIBUTE_RESPONSE = 0x08,         // 边缘点梯度的方向角度，[-pi,pi]
        MVP_XLD_ATTRIBUTE_DISTANCE = 0x10,         // 两条边缘的距离
    }
}
