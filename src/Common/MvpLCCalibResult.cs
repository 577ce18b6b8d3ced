using System.Runtime.InteropServices;

namespace MelvaRa.Common
{
    /// <summary>
    /// 线阵标定台相机外参
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct MvpLCCalibResult
    {
        /// <summary>
        /// [A,B,C;D,E,F;G,H,I;Xc,Yc,Zc],默认值 A=0.001,B=0,C=0,D=0,E=0.001,F=0,G=0,H=0,I=0.001,Xc=0,Yc=0,Zc=0
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 12)]
        public double[] trans;

        /// <summary>
        /// 方差
        /// </summary>
        public double rms;

        /// <summary>
        /// 保留
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
        public int[] reserved;
    }
}
