using System.Collections.Generic;

namespace MelvaRa.Common.Params
{
    /// <summary>
    /// 　MvpAPI与图像分割等函数交互所使用的多边形结构体
    /// </summary>
    public class CMvpPolygon
    {
        /// <summary>
        /// Vertices of the polygon.
        /// </summary>
        public List<CMvpPoint> pts;
    }
}
