using MelvaRa.Common.Params;

namespace MelvaRa.SmartPredict.Params
{
    /// <summary>
    /// Managed input of the feature extraction.
    /// </summary>
    public class MvpSmartPredictExtractFeatureParamEx
    {
        public MvpImage img;                    ///<图像
        public int featureKey;
        public string featureVal;
        public int[] reserve;                   ///<保留
    }
}
