using MelvaRa.Common.Params;

namespace MelvaRa.SmartPredict.Params
{
    /// <summary>
    /// Managed input of the defect analysis that follows a prediction.
    /// </summary>
    public class MvpSmartPredictExternelParamEx
    {
        public MvpImage srcImg;                 ///<原图
        public int mode;
        public float lrOffset;
        public float tbOffset;
        public float expandRatio;
        public float minArea;
        public int cropMinHeight;
        public int cropMinWidth;
    }
}
