using System.Runtime.InteropServices;

namespace MelvaRa.WindowsControls.WindowsClasss
{
    /// <summary>
    /// Mouse event record that the native window hands to MvpWindowsApi.MouseCALLBACK.
    /// state: 0 down, 1 up, 2 move, 3 wheel.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct MvpMouseEventArgsInfo
    {
        public int state;
        public EMouseButtons button;
        public int clicks;
        public double x;
        public double y;
        public int delta;
    }
}
