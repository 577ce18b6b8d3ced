/*
 * Untyped value slot. Every field sits at offset 0, so all five names read and write the same
 * pointer.
 */
using System;
using System.Runtime.InteropServices;

namespace MelvaRa.MvpContour.Params
{
    [StructLayout(LayoutKind.Explicit, Size = 8)] // 64-bit system
    public struct MvpUnionData
    {
        [FieldOffset(0)]
        public IntPtr v;
        [FieldOffset(0)]
        public IntPtr s32;
        [FieldOffset(0)]
        public IntPtr f32;
        [FieldOffset(0)]
        public IntPtr f64;
        [FieldOffset(0)]
        public IntPtr str;
    }
}
