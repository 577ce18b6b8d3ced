using System.Runtime.InteropServices;

namespace MelvaRa.WindowsControls.WindowsClasss
{
    /// <summary>
    /// Mouse event record that the native window hands to MvpWindowsApi.MouseCALLBACKWPF.
    /// x and y are image coordinates, windowX and windowY native window pixels.
    /// state: 0 down, 1 up, 2 move, 3 wheel.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct MvpMouseEventArgsInfoWPF
    {
        public int state;
        public EMouseButtons button;
        public double x;
        public double y;
        public double windowX;
        public double windowY;
        public int delta;
    }
}
