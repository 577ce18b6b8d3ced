using System;
using System.Runtime.InteropServices;

namespace MelvaRa.SmartPredict.Params
{
    /// <summary>
    /// Native input of the defect analysis that follows a prediction.
    /// </summary>
    public struct MvpSmartPredictExternelParam
    {
        public IntPtr srcImg;                   ///<原图 (MvpImageStruct*)
        public int mode;
        public float lrOffset;
        public float tbOffset;
        public float expandRatio;
        public float minArea;
        public int cropMinHeight;
        public int cropMinWidth;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 24)]
        public int[] reserve;                   ///<保留
    }
}
