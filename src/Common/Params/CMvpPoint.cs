namespace MelvaRa.Common.Params
{
    /// <summary>
    /// 　MvpAPI与图像分割等函数交互所使用的点结构体 (double mirror of MvpPoint2D32f)
    /// </summary>
    public class CMvpPoint
    {
        public double x;
        public double y;
    }
}
