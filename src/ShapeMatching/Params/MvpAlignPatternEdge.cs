using System;

namespace MelvaRa.ShapeMatching.Params
{
    /// <summary>
    /// Native edge point set of a shape pattern: nPixel edge pixels behind pixels (native form of
    /// MvpAlignPatternEdgeEx).
    /// </summary>
    public struct MvpAlignPatternEdge
    {
        public Int32 nPixel;                    // 边缘点个数
        public IntPtr pixels;                   // 边缘点集合
    }
}
