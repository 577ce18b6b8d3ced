/*
 * Tip-finding results come in two shapes. MvpFtProcessResult matches the native layout and keeps
 * its edge points behind a raw pointer. MvpFtProcessResultEx carries the same fields and holds the
 * points in a managed List.
 */
using MelvaRa.Common.Params;
using System;
using System.Runtime.InteropServices;

namespace MelvaRa.Location.FindTip.Params
{
    internal struct MvpFtProcessResult
    {
        public int tipNum;                   // 找到针尖线的个数，如果返回为0则没有找到针尖线。
        public MvpPoint2f tipPoint;          // 针尖坐标
        public MvpPoint2f locPoint;          // 对位点
        public float tipDist;                // 针尖距离
        public int ptsNum;                   // 返回边缘点数（总和），所有卡尺找到的点上限，返回为-1 时表示调用函数前此参 数设置的值小于实际找到的边缘点数
        public IntPtr edgePoints;            // 目标边缘点数组，存储所有边缘点

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public int[] reserved;               // 保留参数
    }
    /// <summary>
    /// Managed counterpart of MvpFtProcessResult: the same fields in the same order, with
    /// edgePoints held as a List instead of a pointer.
    /// </summary>
    public struct MvpFtProcessResultEx
    {
        public int tipNum;                   // 找到针尖线的个数，如果返回为0则没有找到针尖线。
        public MvpPoint2f tipPoint;          // 针尖坐标
        public MvpPoint2f locPoint;          // 对位点
        public float tipDist;                // 针尖距离
        public int ptsNum;                   // 返回边缘点数（总和），所有卡尺找到的点上限，返回为-1 时表示调用函数前此参 数设置的值小于实际找到的边缘点数
        public System.Collections.Generic.List<MvpPoint2f> edgePoints;            // 目标边缘点数组，存储所有边缘点

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public int[] reserved;               // 保留参数
    }
}
