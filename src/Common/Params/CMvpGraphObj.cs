/*
 * A container with one public field for each of five shape types: rectangle, circle, ellipse,
 * polygon and annulus section.
 */
using MelvaRa.ImageRoi.Params;

namespace MelvaRa.Common.Params
{
    /// <summary>
    /// MvpAPI与图像分割等函数交互所使用的图形结构体
    /// </summary>
    public class CMvpGraphObj
    {
        public CMvpRectangle rect;

        public CMvpCircle circle;

        public CMvpEllipse ellipse;

        public CMvpPolygon polygon;

        public MelvaRa.ImageRoi.Params.CMvpAnnulusSection annulusSection;
    }
}
