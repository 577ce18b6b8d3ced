/*
 * Plain circle record with public double centre cx, cy and radius.
 */
namespace MelvaRa.Common.Params
{
    /// <summary>
    /// 　MvpAPI与图像分割等函数交互所使用的圆形结构体
    /// </summary>
    public class CMvpCircle
    {
        public double cx;
        public double cy;
        public double radius;
    }
}
