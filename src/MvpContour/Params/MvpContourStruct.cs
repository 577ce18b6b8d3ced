/*
 * Contour set as a count and a pointer, then six 32-bit reserved values (24 bytes) stored inline
 * and settable only inside the assembly.
 */
using System;
using System.Runtime.InteropServices;

namespace MelvaRa.MvpContour.Params
{
    public struct MvpContourStruct
    {
        public Int32 nContours;                 // 轮廓条数
        public IntPtr pContours;                // 轮廓
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
        internal Int32[] reserved;              // 6个保留字节
    }
}
