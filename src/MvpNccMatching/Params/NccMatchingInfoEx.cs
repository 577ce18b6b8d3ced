using System.Collections.Generic;
using MelvaRa.Common;
using MelvaRa.Common.Params;
using MelvaRa.Region.Params;

namespace MelvaRa.MvpNccMatching.Params
{
    /// <summary>
    /// 匹配结果
    /// </summary>
    public class CMvpNccMatchingInfo
    {
        /// <summary>
        /// 相似度
        /// </summary>
        public int score;
        /// <summary>
        /// 角度
        /// </summary>
        public double angle;
        /// <summary>
        /// 模板最外围四角点坐标
        /// </summary>
        public CMvpPoint[] vertexPoints;
        /// <summary>
        /// 模板中心点
        /// </summary>
        public CMvpPoint centroidPoint;
    }

    /// <summary>
    /// NCC匹配处理结果
    /// </summary>
    public class CMvpNccMatchingProcessResult
    {
        /// <summary>
        /// 匹配信息
        /// </summary>
        public List<CMvpNccMatchingInfo> matchingInfos;
    }
}
