using MelvaRa.Common.Params;
using System;

namespace MelvaRa.SmartPredict.Params
{
    /// <summary>
    /// Native description of one defect; the pointers reference memory owned by the handle.
    /// </summary>
    public struct MvpSmartPredictExternelResult
    {
        public int clsIndex;                    ///<模型输出编号
        public MvpRect bbox;                    ///<外接矩形
        public int ptNum;                       ///<轮廓点数
        /// <summary>
        /// contours holds ptNum MvpPoint2D16s in memory owned by the handle; read it while the
        /// handle still owns it.
        /// </summary>
        public IntPtr contours;                 ///<轮廓 (MvpPoint2D16s[ptNum])
        public int area;                        ///<面积
        public int len;                         ///<缺陷的最小外接矩形短边
        public int width;                       ///<缺陷的最小外接矩形长边
        public int minGray;                     ///<最小灰度值
        public int maxGray;                     ///<最大灰度值
        public int meanGray;                    ///<平均灰度值
        public int diffGray;                    ///<最大灰度值-最小灰度值
        /// <summary>
        /// mask is an image struct owned by the handle, not by this record.
        /// </summary>
        public IntPtr mask;                     ///<索引图 (MvpImageStruct*)
        public int score;                       ///<识别率
        public int nContour;                    ///<轮廓个数
        /// <summary>
        /// contourNum and contoursType each hold nContour ints, one per contour, in the same order.
        /// </summary>
        public IntPtr contourNum;               ///<每个轮廓的点数 (int[nContour])
        public IntPtr contoursType;             ///<每个轮廓的类型 (int[nContour])
    }
}
