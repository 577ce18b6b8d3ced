/*
 * Caliper results in native and managed forms. MvpCpProcessResult holds a count and two raw
 * pointers to the edge and pair arrays. MvpCpProcessResultEx keeps the same count, uses managed
 * arrays instead, and adds a distances array.
 */
using System;
using System.Runtime.InteropServices;

namespace MelvaRa.MeasureTool.CaliperTool.Params
{
    internal struct MvpCpProcessResult
    {
        public uint nEdge;                  // 每个边缘的卡尺数目
        public IntPtr edgeInfo;             // 每个卡尺寻找到的单边缘信息点阵
        public IntPtr pairInfo;             // 每个卡尺寻找到的边缘对信息点阵
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public int[] reserved;              // 预留参数
    }

    public struct MvpCpProcessResultEx
    {
        public uint nEdge;                  // 每个边缘的卡尺数目
        public MvpCpEdgeInfo[] edgeInfo;             // 每个卡尺寻找到的单边缘信息点阵
        public MvpCpEdgePairInfo[] pairInfo;             // 每个卡尺寻找到的边缘对信息点阵
        public double[] distances;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public int[] reserved;              // 预留参数
    }
}
