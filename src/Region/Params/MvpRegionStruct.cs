using System;
using System.Runtime.InteropServices;

namespace MelvaRa.Region.Params
{
    /// <summary>
    /// Native set of regions. pRegions holds nRegions entries in native memory.
    /// </summary>
    public struct MvpRegionStruct
    {
        public Int32 nRegions;                  // 区域个数
        public IntPtr pRegions;                 // 区域
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
        internal Int32[] reserved;              // 6个保留字节
    }
}
