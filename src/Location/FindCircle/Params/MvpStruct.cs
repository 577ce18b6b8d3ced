/*
 * Interop layouts for finding a circle with measuring calipers. The configuration sets the caliper
 * count and lengths, a world-to-image homography, the expected arc and the caliper tool's own
 * settings. Processing takes an image and ROIs by address. The result carries the per-caliper
 * edges, the fitted circle and arc, and the residual. Edge lists come in two forms: an internal
 * count-and-address form and a public List form.
 */
using MelvaRa.MeasureTool.CaliperTool.Params;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using MelvaRa.Common.Params;

namespace MelvaRa.Location.FindCircle.Params
{
    /// <summary>
    /// 圆查找通道参数
    /// </summary>
    public struct MvpFcChannelParam
    {
        /// <summary>
        /// Only width and height, with no reserved block, unlike the ROI and blob channel
        /// parameters.
        /// </summary>
        public int width;						//!< 图像宽度
        public int height;						//!< 图像高度
    };

    /// <summary>
    /// 圆查找配置参数
    /// </summary>
    public struct MvpFcConfigParam
    {
        public int nCaliper;			        //!< 卡尺个数
        public int searchLen;			        //!< 搜索宽度
        public int ProjectedLen;		        //!< 投影长度
        public int searchDir;			        //!< 搜索方向
        public int ignoreNum;			        //!< 忽略数量
        /// <summary>
        /// homography holds MvpConst.MVP_HOM_MAT_DATA_SIZE floats inline, in single precision,
        /// whereas MvpHomMatStruct holds its matrix as doubles.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = MvpConst.MVP_HOM_MAT_DATA_SIZE)]
        public float[] homography;			    //!< 从世界坐标系到图像坐标系的齐次变换矩阵
        public MvpArc expectedArc;			    //!< 圆弧期望值
        public MvpCpConfigParam cpConfig;       //!< 测量卡尺配置参数
        public int searchMode;		            //!< 查找模式（0：内到外，1：外到内，2：双向）
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 31)]
        public int[] reserved;				    //!< 保留字段
    };

    /// <summary>
    /// 拟合圆的测量卡尺结果:单个边缘
    /// </summary>
    public struct MvpFcEdgeInfo
    {
        public MvpCpEdgeInfo edge;			    	//!< 边缘
        public MvpCpEdgePairInfo edgePair; 			//!< 边缘对
        public float err;				            //!< 残差
        public int caliperID;			            //!< 使用的卡尺索引，从0起始，如果为-1，那么表示没有找到边缘点
        public int bUsed;			                //!< 是否已用于拟合，0：没有用到，1：用到了
    };

    /// <summary>
    /// 拟合圆的测量卡尺结果:指针形式
    /// </summary>
    internal struct MvpFcFitPoints
    {
        public int nSize;               //!< 边缘个数
        /// <summary>
        /// mvpFcEdgeInfo is a bare address read together with nSize; its memory is owned outside
        /// this struct and must be copied out while it is still valid.
        /// </summary>
        public System.IntPtr mvpFcEdgeInfo;    //!< 边缘信息
    };

    /// <summary>
    /// 拟合圆的测量卡尺结果:列表形式
    /// </summary>
    public struct MvpFcFitPointsEx
    {
        public int nSize;//!< 边缘个数
        /// <summary>
        /// The same count and edges as MvpFcFitPoints, held in a managed List, which cannot pass
        /// through the interop marshaller.
        /// </summary>
        public List<MvpFcEdgeInfo> mvpFcEdgeInfo;  //!< 边缘信息
    };

    /// <summary>
    /// 圆查找处理参数
    /// </summary>
    internal struct MvpFcProcessParam
    {
        public System.IntPtr image;				//!< 图像
        public System.IntPtr rois;              //!< ROI(多个)
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public int[] reserved;				    //!< 保留字段
    };

    /// <summary>
    /// 圆查找结果
    /// </summary>
    internal struct MvpFcProcessResult
    {
        public MvpFcFitPoints cp;                  //!< 卡尺信息
        public MvpCircle circle;                   //!< 拟合圆
        public MvpArc arc;                         //!< 拟合圆弧
        public float rms;                          //!< 残差
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public int[] reserved;				        //!< 保留字段
    };

    /// <summary>
    /// 圆查找结果
    /// </summary>
    public struct MvpFcProcessResultEx
    {
        /// <summary>
        /// Same as MvpFcProcessResult except cp, which carries the edges as a List, so this result
        /// lives on the managed side.
        /// </summary>
        public MvpFcFitPointsEx cp;                  //!< 卡尺信息
        public MvpCircle circle;                     //!< 拟合圆
        public MvpArc arc;                           //!< 拟合圆弧
        public float rms;                            //!< 残差
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public int[] reserved;				        //!< 保留字段
    };
}
