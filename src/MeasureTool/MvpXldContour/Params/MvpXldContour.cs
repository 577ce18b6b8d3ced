/*
 * One contour as a vertex count and a raw pointer to the vertices.
 */
namespace MelvaRa.MeasureTool.MvpXldContour.Params
{
    public struct MvpXldContour
    {
        public int nVertex;                 // 廓线顶点个数
        public System.IntPtr pts;         // 一个轮廓的顶点，顶点从第一个开始顺序存储
    }
}
