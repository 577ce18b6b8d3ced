namespace MelvaRa.ImageRoi.Params
{
    /// <summary>
    /// Ring sector given by centre, inner and outer radius, and start and end angles.
    /// </summary>
    public class CMvpAnnulusSection
    {
        public double cx; //圆心x坐标
        public double cy; //圆心y坐标
        public double innerR;//内圆半径
        public double outerR;//外圆半径
        public double startAngle;//起始角度
        public double endAngle;//终止角度
    }
}
