using System.Runtime.InteropServices;

namespace MelvaRa.ShapeMatching.Params
{
    /// <summary>
    /// Shape-matching settings, passed by ref to native code (the native mirror of
    /// CMvpShapeMatchingConfigParam). The reserved array must be allocated with 23 elements.
    /// </summary>
    public struct MvpAlignConfigParam
    {
        public float minScore;                  // 接受分数
        public float minAngle;                  // 最小角度
        public float maxAngle;                  // 最大角度
        public float minScale;                  // 最小尺度
        public float maxScale;                  // 最大尺度
        public float maxOverlap;                // 重合度
        public float originX;                   // 模板参考点
        public float originY;                   // 模板参考点
        public int maxMatching;                 // 最大匹配个数，0 不限制
        public int sortMode;                    // 匹配结果排序模式
        public int subpixel;                    // 亚像素等级
        public int lastLevel;                   // 起始搜索金字塔层级
        public int maxPyrlevel;                 // 最大金字塔层数
        public int edgeThresh;                  // 边缘阈值
        public int edgeContrast;                // 边缘对比度阈值
        public int minContrast;                 // 最小对比度阈值
        public int compThresh;                  // 组件阈值
        public int ignorePolarity;              // 忽略极性
        public int onBoundary;                  // 是否允许超出图像边界
        public int elasticity;                  // 目标边缘弹性大小
        public int considerClutter;             // 无关物体强度
        public int clutterWeight;               // 无关物体权重
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 23)]
        public int[] reserved;                  // 保留字节
    }
}
