/*
 * Managed-object form of MvpCalibProcessParam, holding the image and mask ROI as objects rather
 * than unmanaged pointers.
 */
using System.Runtime.InteropServices;
using MelvaRa.Common.Params;

namespace MelvaRa.Calibration.CalibrationCommon.Params
{
    [StructLayout(LayoutKind.Sequential)]
    public class MvpCalibProcessParamEx
    {
        public MvpImage img;

        public MvpMaskRoiEx maskRoi;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 20)]
        public int[] reserved;
    }
}
