/*
 * Rectangle finding built from four line finds. The configuration gives a double-precision
 * expected rectangle, a search direction, one line-finder configuration per side and a homography.
 * The public and internal configuration structs share that field order, and the internal one adds
 * 32 reserved ints.
 */
using MelvaRa.Location.FindLine.Params;
using System.Runtime.InteropServices;
using MelvaRa.Common.Params;

namespace MelvaRa.Location.FindRect.Params
{
    /// <summary>
    /// 矩形查找通道参数
    /// </summary>
    internal struct MvpFRectChannelParam
    {
        /// <summary>
        /// Width and height followed by 32 reserved ints, a larger block than the line and circle
        /// channel structs, which have none.
        /// </summary>
        public int width;				            //!< 图像宽度
        public int height;				            //!< 图像高度
        //!	保留字段
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public int[] reserved;
    };


    /// <summary>
    /// 矩形查找配置参数
    /// </summary>
    public struct MvpFRectConfigParam
    {
        public MvpRectangle64f expectedRect;                //!< 矩形期望值
        public int searchDir;			            //!< 搜索方向（0：从内到外，1：从外到内）
        /// <summary>
        /// Each side embeds a full MvpFlConfigParam by value, with its own caliper count, lengths,
        /// homography and expected line.
        /// </summary>
        public MvpFlConfigParam flConfigTop;		    //!< 顶部线查找配置参数
        public MvpFlConfigParam flConfigBottom;         //!< 底部线查找配置参数
        public MvpFlConfigParam flConfigLeft;           //!< 左部线查找配置参数
        public MvpFlConfigParam flConfigRight;          //!< 右部线查找配置参数
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = MvpConst.MVP_HOM_MAT_DATA_SIZE)]
        public float[] homography;				    //!< 从世界坐标系到图像坐标系的齐次变换矩阵
    };

    /// <summary>
    /// 矩形查找配置参数
    /// </summary>
    internal struct MvpFRectConfigParamInternal
    {
        public MvpRectangle64f expectedRect;                //!< 矩形期望值
        public int searchDir;			            //!< 搜索方向（0：从内到外，1：从外到内）
        public MvpFlConfigParam flConfigTop;		    //!< 顶部线查找配置参数
        public MvpFlConfigParam flConfigBottom;         //!< 底部线查找配置参数
        public MvpFlConfigParam flConfigLeft;           //!< 左部线查找配置参数
        public MvpFlConfigParam flConfigRight;          //!< 右部线查找配置参数
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = MvpConst.MVP_HOM_MAT_DATA_SIZE)]
        public float[] homography;				    //!< 从世界坐标系到图像坐标系的齐次变换矩阵
        /// <summary>
        /// This block is the only difference from MvpFRectConfigParam, since all preceding fields
        /// match in order; it needs all 32 elements when marshalled.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public int[] reserved;				            //!< 保留字段
    };
}
