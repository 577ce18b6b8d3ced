using MelvaRa.Common.Params;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace MelvaRa.ShapeMatching.Params
{
    /// <summary>
    /// 形状匹配结果类
    /// </summary>
    public class CMvpShapeMatchingProcessResult
    {
        /// <summary>
        /// 匹配信息集合
        /// </summary>
        public List<CMvpEdgeMatchingInfo> matchingInfos;
    }

    /// <summary>
    /// 精细匹配信息
    /// </summary>
    public class CMvpEdgeMatchingInfo
    {
        /// <summary>
        /// 分数
        /// </summary>
        public double score;
        /// <summary>
        /// 匹配结果的顶点坐标
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public CMvpPoint[] vertexPoints;
        /// <summary>
        /// 匹配结果的质心位置
        /// </summary>
        public CMvpPoint centroidPoint;
        /// <summary>
        /// 匹配结果的旋转角度
        /// </summary>
        public double angle;
        /// <summary>
        /// 匹配结果的缩放尺度
        /// </summary>
        public double scale;
        /// <summary>
        /// 匹配结果的多模ID
        /// </summary>
        public double modelID;
    }
}
