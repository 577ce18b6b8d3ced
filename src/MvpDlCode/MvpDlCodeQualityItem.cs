/*
 * One quality measure: a signed score and a grade character, with 8-byte packing.
 */
using System.Runtime.InteropServices;

namespace MelvaRa.MvpDlCode
{
    [StructLayout(LayoutKind.Sequential, Pack = 8)]
    public struct MvpDlCodeQualityItem
    {
        public sbyte score;
        public char grade;
    }
}
