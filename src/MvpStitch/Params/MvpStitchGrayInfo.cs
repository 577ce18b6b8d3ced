using System;

namespace MvpStitch.Params
{
    /// <summary>
    /// Native form of MvpStitchGrayInfoEx: the two pointers refer to native arrays of row*col and
    /// row bytes.
    /// </summary>
    public struct MvpStitchGrayInfo
    {
        public int idx;
        public int row;
        public int col;
        public IntPtr meandata;
        public IntPtr rowmeandata;
        public byte meanval;
    }
}
