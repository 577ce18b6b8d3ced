namespace MelvaRa.SmartPredict.Params
{
    /// <summary>
    /// Size of the images a prediction handle is made for; passed by value to create, by ref to reset.
    /// </summary>
    public struct MvpSmartPredictChannelParam
    {
        public int width;                       ///<图像宽度
        public int height;                      ///<图像高度
        public int channel;                     ///<图像通道数
    }
}
