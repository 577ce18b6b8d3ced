using MelvaRa.Common;
using MelvaRa.Common.Params;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace MelvaRa.OCR.Params
{
    /// <summary>
    /// 字符信息
    /// </summary>
    public class MvpOCRCharInfoEx
    {
        /// <summary>
        /// 字符内容
        /// </summary>
        public string contents;
        /// <summary>
        /// 置信度
        /// </summary>
        public int score;
        /// <summary>
        /// 字符外接矩形
        /// </summary>
        public MvpOCRGraphBaseEx charRect;
        /// <summary>
        /// 字符图像
        /// </summary>
        public MvpImage img;
        /// <summary>
        /// 预留
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 29)]
        public int[] reserved;
    }

    /// <summary>
    /// 字符信息
    /// </summary>
    public class CMvpOCRCharInfo
    {
        /// <summary>
        /// 字符内容
        /// </summary>
        public string contents;
        /// <summary>
        /// 置信度
        /// </summary>
        public int score;
        /// <summary>
        /// 字符外接矩形
        /// </summary>
        public CMvpRectangle charRect;
        /// <summary>
        /// 字符图像
        /// </summary>
        public MvpImage img;
    }

    /// <summary>
    /// OCR检测结果
    /// </summary>
    public class CMvpOCRProcessResult
    {
        /// <summary>
        /// 文本信息
        /// </summary>
        public List<CMvpOCRTextInfo> TextInfos;
    }

    /// <summary>
    /// 文本信息
    /// </summary>
    public class CMvpOCRTextInfo
    {
        /// <summary>
        /// 字符信息
        /// </summary>
        public List<CMvpOCRCharInfo> charInfos;
        /// <summary>
        /// 置信度
        /// </summary>
        public int score;
        /// <summary>
        /// 整体的文本
        /// </summary>
        public string contents;
        /// <summary>
        /// 文本位置
        /// </summary>
        public CMvpRectangle textGraph;
        /// <summary>
        /// 识别状态
        /// </summary>
        public MvpOCRTextStatus status;
    }
}
