namespace MelvaRa.Common.Params
{
    /// <summary>
    /// 　MvpAPI与图像分割等函数交互所使用的矩形结构体 (double mirror of MvpRectangle)
    /// </summary>
    public class CMvpRectangle
    {
        /// <summary>
        /// Center, full side lengths, rotation angle and skew angle, as in MvpRectangle.
        /// </summary>
        public double cx;
        public double cy;
        public double lx;
        public double ly;
        public double ra;
        public double ska;
    }
}
