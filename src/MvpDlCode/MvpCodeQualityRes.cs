/*
 * Overlays the three quality layouts at offset 0; only the one chosen by qualityType is
 * meaningful.
 */
using System.Runtime.InteropServices;

namespace MelvaRa.MvpDlCode
{
    [StructLayout(LayoutKind.Explicit)]
    public struct MvpCodeQualityRes
    {
        [FieldOffset(0)]
        public MvpCodeQuality15416 _15416;
        [FieldOffset(0)]
        public MvpCodeQuality15415 _15415;
        [FieldOffset(0)]
        public MvpCodeQuality29158 _29158;
    }
}
