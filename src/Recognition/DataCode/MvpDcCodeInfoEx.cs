using MelvaRa.Common.Params;
using MelvaRa.Recognition.DataCode.Params;

namespace MelvaRa.Recognition.DataCode
{
    /// <summary>
    /// Managed copy of MvpDcCodeInfo returned by DataCodeToolEx: the text and the quality items
    /// are converted, so it stays valid after the native result is released.
    /// </summary>
    public class MvpDcCodeInfoEx
    {
        public string pData;                //< 码值
        public int dataLen;                 //< 码值长度（字节）
        public MvpPoint2D32f[] pPointPos;   //< 码四个顶点：左上、右上、右下、左下
        public int quality;                 //< 码质量
        public int type;                    //< 码种类（EMvpDataCodeType）
        public double angle;                //< 码朝向角度
        public MvpQeItemsDPM dpmQE;         //< DPM质量检验项
        public MvpQeItemsISO15415 iso15415QE; //< ISO15415质量检验项
        public MvpQeItemsSEMI semiQE;       //< SEMI质量检验项
        public int signPolarity;            //< 码相对于背景的极性
        public int version;                 //< 码的版本
        public int signMirror;              //< 码是否镜像
        public double edgeContrast;         //< 边界对比度
        public double ppm;                  //< 每模块像素数
        public int[] reserved;              //< 保留字段
    }
}
