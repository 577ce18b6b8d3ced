using MelvaRa.Common.Params;

namespace MelvaRa.Recognition.BarCode.Params
{
    /// <summary>
    /// Managed result for one decoded barcode, copied out of the native result.
    /// </summary>
    public class CMvpBarcodeInfo
    {
        public string code;                         //< 码值
        public MvpBarcodeType type;                 //< 码制
        public CMvpPoint[] vertexPoints;            //< 码四个顶点：左上、右上、右下、左下
        public double edgeContrast;                 //< 边缘对比度
        public double ppm;                          //< 每模块像素数
        public double symbolIntegrity;              //< 符号完整度
        public MvpQeItemsISO15416 iso15416QE;       //< ISO15416质量检验项
    }
}
