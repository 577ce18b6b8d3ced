/*
 * Contour sets in native and managed forms. MvpXldTotalContour points at an array of contour
 * pointers. MvpXldTotalContourEx holds XldContour values with managed vertex arrays. XldContourEx
 * keeps the same int-plus-pointer layout as MvpXldContour.
 */
namespace MelvaRa.MeasureTool.MvpXldContour.Params
{
    public struct MvpXldTotalContour
    {
        public int nContour;                // 轮廓总数量
        public int xldAttrib;               // 记录度量属性的位或运算结果
        public System.IntPtr contour;           // 这是一个指针数组，指针指向轮廓中的每一个数据
    }

    public struct MvpXldTotalContourEx
    {
        public int nContour;                // 轮廓总数量
        public int xldAttrib;               // 记录度量属性的位或运算结果
        public System.Collections.Generic.List<XldContour> contour;           // 轮廓中的每一个数据
    }

    public struct XldContour
    {
        public int nVertex;                 // 廓线顶点个数
        public MvpXldContourVertex[] pts;            // 一个轮廓的顶点，顶点从第一个开始顺序存储
    }

    public struct XldContourEx
    {
        public int nVertex;                 // 廓线顶点个数
        public System.IntPtr pts;            // 一个轮廓的顶点，顶点从第一个开始顺序存储
    }
}
