/*
 * Declares plain data holders with no behaviour for an external processing step. One holds the
 * input parameters: the source image, a mode, offsets, an expand ratio, a minimum area and minimum
 * crop sizes. Another holds one defect's class index, box, contours, size, gray statistics, mask
 * and score, and a third wraps a list of those defects.
 */
using MelvaRa.Common.Params;
using System.Collections.Generic;

namespace MelvaRa.SmartPredict.Params
{
    public class CMvpDlExternelParam
    {
        public MvpImage srcImg;
        public int mode;
        public double lrOffset;
        public double tbOffset;
        public double expandRatio;
        public double minArea;
        public int cropMinHeight;
        public int cropMinWidth;
    }

    public class CMvpDlExternelResult
    {
        // 分割输出格式用
        public int clsIndex;                        //模型输出编号
        public CMvpRect bbox;                       //外接矩形
        public List<CMvpPoint> contours;            //轮廓
        public int area;                            //面积
        public int len;                             //缺陷的最小外接矩形短边
        public int width;                           //缺陷的最小外接矩形长边
        public int minGray;                         //最小灰度值
        public int maxGray;                         //最大灰度值
        public int meanGray;                        //平均灰度值
        /// <summary>
        /// Example: maxGray 200 and minGray 50 give diffGray 150.
        /// </summary>
        public int diffGray;                        //最大灰度值-最小灰度值
        public MvpImage mask;                       //索引图
        public int score;                           //识别率
        public List<int> contourNum;                //轮廓点数
        public List<int> contoursType;              //轮廓类型
    };

    public class CMvpDlExternelResults
    {
        /// <summary>
        /// No constructor creates this list, so it stays null until assigned.
        /// </summary>
        public List<CMvpDlExternelResult> defects;
    }
}
