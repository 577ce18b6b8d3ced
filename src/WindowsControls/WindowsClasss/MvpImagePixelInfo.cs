using System.Runtime.InteropServices;

namespace MelvaRa.WindowsControls.WindowsClasss
{
    /// <summary>
    /// Pixel information of the image shown in a window, filled by mvpGetPixelInfo.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct MvpImagePixelInfo
    {
        /// <summary>
        /// Gray value at the queried position.
        /// </summary>
        public double gray;
    }
}
