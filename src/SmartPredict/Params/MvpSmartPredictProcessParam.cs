using System;
using System.Runtime.InteropServices;

namespace MelvaRa.SmartPredict.Params
{
    /// <summary>
    /// Native input of one prediction: the image struct, up to 64 input graphs and a mask/ROI.
    /// </summary>
    public struct MvpSmartPredictProcessParam
    {
        public IntPtr img;                      ///<待处理的图像 (MvpImageStruct*)
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
        public IntPtr[] pGraph;                 ///<输入图元
        public IntPtr maskRoi;                  ///<maskRoi对象 (MvpMaskRoi*)
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 30)]
        public int[] reserved;                  ///<保留
    }
}
