using System;
using System.Runtime.InteropServices;

namespace MelvaRa.SmartPredict.Params
{
    /// <summary>
    /// Native input of the feature extraction: the image struct and the feature key and value.
    /// </summary>
    public struct MvpSmartPredictExtractFeatureParam
    {
        public IntPtr img;                      ///<图像 (MvpImageStruct*)
        public int featureKey;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
        public byte[] featureVal;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 30)]
        public int[] reserve;                   ///<保留
    }
}
