/*
 * Holds a managed copy of the native matching configuration and converts it to and from
 * MvpAlignConfigParam. setConfigValue copies every struct field in. getConfigValue builds a struct
 * from the fields and casts the double fields to float. The constructor fills the fields with
 * defaults read from a small native handle shared through MvpInternalConfigHandle. The public
 * fastMode field travels as the struct's clutterWeight in both directions, and
 * MvpAlignPatternEdgeEx is a separate plain holder of edge pixels and a count.
 */
using System;
using System.Collections.Generic;
using MelvaRa.Common;
using MelvaRa.ShapeMatching;
using MelvaRa.ShapeMatching.Params;
using MelvaRa.Common.Params;

namespace MelvaRa.Location.ShapeMatching.Params
{
    /// <summary>
    /// Nothing here keeps nPixel equal to pixels.Count; the two fields are set independently.
    /// </summary>
    public class MvpAlignPatternEdgeEx
    {
        /// <summary>
        /// 模型匹配边缘点集列表
        /// </summary>
        public List<MvpAlignEdgePixel> pixels;
        /// <summary>
        /// 边缘点集合
        /// </summary>
        public int nPixel;
    }

    public class CMvpShapeMatchingConfigParam
    {
        /// <summary>
        ///     最小尺度
        /// </summary>
        public double minScale;

        /// <summary>
        ///     最大尺度
        /// </summary>
        public double maxScale;

        /// <summary>
        ///     最小角度
        /// </summary>
        public double minAngle;

        /// <summary>
        ///     最大角度
        /// </summary>
        public double maxAngle;

        /// <summary>
        ///     最大匹配个数：0：不限制个数(推荐) 1：最多匹配个数为1  2：最多匹配个数为2 3：最多匹配个数为3  4：最多匹配个数为4
        /// </summary>
        public int maxMatching;

        /// <summary>
        ///     接受分数
        /// </summary>
        public double minScore;

        /// <summary>
        ///     忽略极性 0：极性敏感(白黑和黑白属于不同物体) 1：极性无关（白黑和黑白属于一个物体）
        /// </summary>
        public int ignorePolarity;

        /// <summary>
        ///     目标边缘弹性大小 0：小  1：中  2： 大  3：最大 4：超最大
        /// </summary>
        public int elasticity;

        /// <summary>
        ///     亚像素等级: 0(无亚像素)  1：1/2  2：1/4  3：1/8  4：1/16  5：1/32  6：1/64
        /// </summary>
        public int subpixel;

        /// <summary>
        ///     重合度  (两个前后匹配目标物体坐标点之间距离如果小于该值，则说明重合，物体按分数进行区分)
        /// </summary>
        public double maxOverlap;

        /// <summary>
        ///     匹配结果排序模式 0：按照匹配分数进行排序  1：按照匹配位置从下到上进行排序（位置相同时，按照分数进行排序）  2：按照匹配从上到下进行排序（位置相同时按照分数进行排序） 3：按照位置 从左到右进行匹配（位置相同时按照分数进行排列）  4：按照位置排列从右到左进行匹配（位置相同时按照分数进行排列）
        /// </summary>
        public int sortMode;

        /// <summary>
        ///     匹配对象是否允许超出图像边界 0：匹配结果不允许超出边界  1：允许超出边界 2：超出边界，且整体可超出
        /// </summary>
        public int onBoundary;

        /// <summary>
        ///     无关物体强度 0：相关物体强  1：无关物体较强  2：无关物体强
        /// </summary>
        public int considerClutter;

        /// <summary>
        ///     快速模式 0:关闭 1:打开
        /// </summary>
        public int fastMode;

        /// <summary>
        ///     最小对比度阈值 0~255，用于排除图像背景的影响
        /// </summary>
        public int minContrast;

        /// <summary>
        ///     起始搜索金字塔层级，层数越大，搜索速度越快，精度越差
        /// </summary>
        public int lastLevel;

        /// <summary>
        ///     边缘对比度阈值
        /// </summary>
        public int edgeContrast;

        /// <summary>
        /// These private fields are not exposed, but setConfigValue fills them and getConfigValue
        /// writes them back. A config read with MvpGetShapeMatchingConfig and later passed to
        /// MvpSetShapeMatchingConfig therefore carries them unchanged.
        /// </summary>
        private Int32 edgeThresh;

        private Int32 compThresh;

        private Int32 maxPyrlevel;

        private double originX;

        private double originY;


        /// <summary>
        /// Copies each struct field into the matching public or private field as it arrives, with
        /// no range check.
        /// </summary>
        internal void setConfigValue(MvpAlignConfigParam configParamStruct)
        {
            minScale = configParamStruct.minScale;
            maxScale = configParamStruct.maxScale;
            minAngle = configParamStruct.minAngle;
            maxAngle = configParamStruct.maxAngle;
            maxMatching = configParamStruct.maxMatching;
            minScore = configParamStruct.minScore;
            ignorePolarity = configParamStruct.ignorePolarity;
            elasticity = configParamStruct.elasticity;
            subpixel = configParamStruct.subpixel;
            maxOverlap = configParamStruct.maxOverlap;
            sortMode = configParamStruct.sortMode;
            onBoundary = configParamStruct.onBoundary;
            considerClutter = configParamStruct.considerClutter;
            // fastMode is stored in the struct's clutterWeight field, and getConfigValue maps it
            // back the same way.
            fastMode = configParamStruct.clutterWeight;
            minContrast = configParamStruct.minContrast;
            lastLevel = configParamStruct.lastLevel;
            edgeContrast = configParamStruct.edgeContrast;
            edgeThresh = configParamStruct.edgeThresh;
            compThresh = configParamStruct.compThresh;
            maxPyrlevel = configParamStruct.maxPyrlevel;
            originX = configParamStruct.originX;
            originY = configParamStruct.originY;
        }
        /// <summary>
        /// Builds a fresh struct on each call: reserved gets a new 23-element int array and the
        /// double fields are cast to float. Example: a minScore of 0.7 goes out as the float
        /// nearest 0.7 and comes back through setConfigValue as 0.699999988079071.
        /// </summary>
        internal MvpAlignConfigParam getConfigValue()
        {
            MvpAlignConfigParam configParamStruct = new MvpAlignConfigParam
            {
                reserved = new int[23],
                minScale = (float)this.minScale,
                maxScale = (float)this.maxScale,
                minAngle = (float)this.minAngle,
                maxAngle = (float)this.maxAngle,
                maxMatching = this.maxMatching,
                minScore = (float)this.minScore,
                ignorePolarity = this.ignorePolarity,
                elasticity = this.elasticity,
                subpixel = this.subpixel,
                maxOverlap = (float)this.maxOverlap,
                sortMode = this.sortMode,
                onBoundary = this.onBoundary,
                considerClutter = this.considerClutter,
                clutterWeight = this.fastMode,
                minContrast = this.minContrast,
                lastLevel = this.lastLevel,
                edgeContrast = this.edgeContrast,
                edgeThresh = this.edgeThresh,
                compThresh = this.compThresh,
                maxPyrlevel = this.maxPyrlevel,
                originX = (float)this.originX,
                originY = (float)this.originY,
            };
            return configParamStruct;
        }

        /// <summary>
        /// Seeds the fields with native defaults. When the shared handle is still zero, a 10x10
        /// channel is created for it, and every construction then reads that channel's config.
        /// </summary>
        public CMvpShapeMatchingConfigParam()
        {
            if (MvpInternalConfigHandle.CMvpShapeMatchMatchingGetConfighandle == IntPtr.Zero)
            {
                MvpAlignChannelParam configParamStruct = new MvpAlignChannelParam();
                configParamStruct.width = 10;
                configParamStruct.height = 10;
                ShapeMatchingApi.mvpAlignCreate(ref MvpInternalConfigHandle.CMvpShapeMatchMatchingGetConfighandle, ref configParamStruct);
            }
            if (MvpInternalConfigHandle.CMvpShapeMatchMatchingGetConfiglockObject == null)
            {
                MvpInternalConfigHandle.CMvpShapeMatchMatchingGetConfiglockObject = new object();
            }
            // Every instance reads the same shared handle, so the reads are serialized on the
            // shared lock object.
            lock (MvpInternalConfigHandle.CMvpShapeMatchMatchingGetConfiglockObject)
            {
                MvpAlignConfigParam configParamStruct = new MvpAlignConfigParam();
                int result = ShapeMatchingApi.mvpAlignGetConfig(MvpInternalConfigHandle.CMvpShapeMatchMatchingGetConfighandle, ref configParamStruct);
                // Fields are copied only on success. On a non-zero code they keep their C#
                // defaults of zero, and the code still goes to MvpAPI.ErrorMessage.
                if (result == 0)
                {
                    setConfigValue(configParamStruct);
                }
                MvpAPI.ErrorMessage(result);
            }
        }

    }
}
