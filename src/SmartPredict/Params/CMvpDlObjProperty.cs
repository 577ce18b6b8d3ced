/*
 * Holds the types that carry processing input and results. CMvpDlObjProperty describes one found
 * object: its label, score, ids, text and graph. The Ex parameter and result classes use interop
 * element types and fixed-size marshaling attributes. CMvpDlProcessResult holds the same kind of
 * data as a list of CMvpDlObjProperty.
 */
using MelvaRa.Common.Params;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace MelvaRa.SmartPredict.Params
{
    public class CMvpDlObjProperty
    {
        public EMvpDlBinaryStatus status;        ///<状态  软标签
        public int score;                        ///<分数 0-100  软标签
        public int objId;                        ///<ID 索引 硬标签
        public int fatherId;                     ///<父ID  硬标签
        public int objCode;                      ///<类编号 硬标签
        public string content;                   ///<识别出的文本结果 软标签
        public EMvpGraphType graphType;          ///<图形类型 硬标签
        public CMvpGraphObj graph;               ///<图形内容 硬标签
    };

    public class MvpSmartPredictProcessParamEx
    {
        public MelvaRa.Common.Params.MvpImage img;                 ///<待处理的图像

        /// <summary>
        /// ByValArray with SizeConst 64 fixes the inline length at 64 elements when this is
        /// marshaled. The array itself is not allocated here.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
        public MvpSmartPredictGraphBase[] pGraph;               ///<输入图元
        public MelvaRa.Common.Params.MvpMaskRoiEx maskRoi;                 ///<面阵连续 maskRoi对象，逻辑处理
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 30)]
        public int[] reserved;                                 ///<定义30个保留位对应C式结构
    }

    public class MvpSmartPredictProcessResultEx
    {
        /// <summary>
        /// This count is stored separately from ObjPropertyS, and nothing here keeps the two equal.
        /// </summary>
        public Int32 numObject;                                       ///<结果对象个数
        public List<MvpSmartPredictObjProperty> ObjPropertyS;         ///<对象结果数组
        /// <summary>
        /// Example: a pixel value of 3 marks the object whose ObjId is 3.
        /// </summary>
        public MelvaRa.Common.Params.MvpImage pIndexImg;                        ///<索引图(整尺寸图像大小，索引ID从1开始，内容为ObjId)
        public EMvpSmartPredictResultType resultType;  ///<解析类型
    }

    public class CMvpDlProcessResult
    {
        public List<CMvpDlObjProperty> ObjPropertyS;         ///<对象结果数组
        public MvpImage indexImg;                        ///<索引图(整尺寸图像大小，索引ID从1开始，内容为ObjId)
        public EMvpDlResultType resultType;  ///<解析类型
    }

}
