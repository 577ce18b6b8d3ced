namespace MelvaRa.Common.Params
{
    /// <summary>
    /// 　MvpAPI与图像分割等函数交互所使用的椭圆结构体 (double mirror of MvpEllipse)
    /// </summary>
    public class CMvpEllipse
    {
        /// <summary>
        /// Center, radii, rotation angle and skew angle, as in MvpEllipse.
        /// </summary>
        public double cx;
        public double cy;
        public double rx;
        public double ry;
        public double ra;
        public double ska;
    }
}
