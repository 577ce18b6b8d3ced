namespace MelvaRa.SmartPredict.Params
{
    /// <summary>
    /// 8-bit packed image as raw bytes, for hosts that pass images as byte arrays (pythonNet).
    /// </summary>
    public class MvpByteImage
    {
        public int width;                       ///<宽度
        public int height;                      ///<高度
        public int channel;                     ///<通道数
        public int dataType;                    ///<数据类型
        public byte[] imgDate;                  ///<图像数据
    }
}
