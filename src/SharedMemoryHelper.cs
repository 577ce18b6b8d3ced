/*
 * Holds static state for the assembly: two byte buffers, one byte each to start, and an MvpImage.
 */
using MelvaRa.Common.Params;

namespace MelvaRa
{
    public static  class SharedMemoryHelper
    {
        internal static  byte[] imageDataArrayBuff = new byte[1];
        internal static  byte[] regionDataArrayBuff = new byte[1];
        internal static MvpImage currentMvpImage = new MvpImage();
    }
}
