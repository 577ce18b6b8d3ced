using MelvaRa.Common.Params;
using System.Collections.Generic;

namespace MelvaRa.SmartPredict.Params
{
    /// <summary>
    /// Managed description of one defect.
    /// </summary>
    public class MvpSmartPredictExternelResultEx
    {
        public int clsIndex;                    ///<模型输出编号
        public MvpRect bbox;                    ///<外接矩形
        public int ptNum;                       ///<轮廓点数
        /// <summary>
        /// contours should hold ptNum points, and contourNum and contoursType should hold nContour
        /// entries each.
        /// </summary>
        public List<MvpPoint2D16s> contours;    ///<轮廓
        public int area;                        ///<面积
        public int len;                         ///<缺陷的最小外接矩形短边
        public int width;                       ///<缺陷的最小外接矩形长边
        public int minGray;                     ///<最小灰度值
        public int maxGray;                     ///<最大灰度值
        public int meanGray;                    ///<平均灰度值
        public int diffGray;                    ///<最大灰度值-最小灰度值
        /// <summary>
        /// mask is a managed MvpImage rather than a pointer to memory owned by the handle.
        /// </summary>
        public MvpImage mask;                   ///<索引图
        public int score;                       ///<识别率
        public int nContour;                    ///<轮廓个数
        public List<int> contourNum;            ///<每个轮廓的点数
        public List<int> contoursType;          ///<每个轮廓的类型
    }
}
