/*
 * Input for rectangle finding: an image pointer followed by 32 reserved ints stored inline.
 */
using System;
using System.Runtime.InteropServices;

namespace MelvaRa.Location.FindRect.Params
{
    internal struct MvpFRectProcessParam
    {
        public IntPtr image;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public int[] reserved;
    }
}
