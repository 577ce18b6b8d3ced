/*
 * Interop layouts for finding a line with measuring calipers, mirroring the circle finder. The
 * configuration gives the caliper count and lengths, a homography, an expected two-point line and
 * caliper settings. Processing takes only an image by address. The result carries the per-caliper
 * edges, the fitted line as a point and angle, the fitted segment as two end points, and the
 * residual. Edges come in an internal address form and a public List form.
 */
using MelvaRa.MeasureTool.CaliperTool.Params;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using MelvaRa.Common.Params;

namespace MelvaRa.Location.FindLine.Params
{
    /// <summary>
    /// 拟合线查找通道参数
    /// </summary>
    public struct MvpFlChannelParam
    {
        public int width;						//!< 图像宽度
        public int height;						//!< 图像高度
    };

    /// <summary>
    /// 拟合线查找配置参数
    /// </summary>
    public struct MvpFlConfigParam
    {
        public int nCaliper;				    //!< 卡尺个数
        public int searchLen;			        //!< 搜索宽度
        public int ProjectedLen;		        //!< 投影长度
        public int searchDir;			        //!< 搜索方向（0：从内到外，1：从外到内，2：双向）
        public int ignoreNum;			        //!< 忽略数量
        /// <summary>
        /// homography is stored as single-precision floats, sized by
        /// MvpConst.MVP_HOM_MAT_DATA_SIZE, and needs that full length when marshalled.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = MvpConst.MVP_HOM_MAT_DATA_SIZE)]
        public float[] homography;			    //!< 从世界坐标系到图像坐标系的齐次变换矩阵
        public MvpLineSegTwoPt expectedLine;    //!< 直线期望值
        public MvpCpConfigParam cpConfig;       //!< 测量卡尺配置参数
        public int searchMode;		            //!< 查找模式（0：内到外，1：外到内，2：双向）
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 31)]
        public int[] reserved;				    //!< 保留字段
    }
    /// <summary>
    /// 拟合线的测量卡尺结果:单个边缘
    /// </summary>
    public struct MvpFlEdgeInfo
    {
        public MvpCpEdgeInfo edge;			    //!< 边缘
        public MvpCpEdgePairInfo edgePair;       //!< 边缘对
        public float err;				        //!< 残差
        public int caliperID;			        //!< 使用的卡尺索引，从0起始，如果为-1，那么表示没有找到边缘点
        public int bUsed;			            //!< 是否已用于拟合，0：没有用到，1：用到了
    }

    /// <summary>
    /// 拟合线的测量卡尺结果:指针形式
    /// </summary>
    internal struct MvpFlFitPoints
    {
        public int nSize;               //!< 边缘个数
        /// <summary>
        /// info is a bare address whose edge records, counted by nSize, live in memory outside this
        /// struct and must be copied out while it is valid.
        /// </summary>
        public System.IntPtr info;          //!< 边缘信息
    };

    /// <summary>
    /// 拟合线的测量卡尺结果:列表形式
    /// </summary>
    public struct MvpFlFitPointsEx
    {
        public int nSize;//!< 边缘个数
        /// <summary>
        /// The List holds MvpFlEdgeInfo items, which makes this the public managed form of
        /// MvpFlFitPoints.
        /// </summary>
        public List<MvpFlEdgeInfo> mvpFcEdgeInfo;  //!< 边缘信息
    };

    /// <summary>
    /// 拟合线查找处理参数
    /// </summary>
    internal struct MvpFlProcessParam
    {
        /// <summary>
        /// Unlike the circle finder's process parameters, there is no ROI address, only the image
        /// and 32 reserved ints.
        /// </summary>
        public System.IntPtr image;			    //!< 图像
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public int[] reserved;				    //!< 保留字段
    }

    /// <summary>
    /// 拟合线查找结果
    /// </summary>
    internal struct MvpFlProcessResult
    {
        public MvpFlFitPoints cp;                  //!< 卡尺信息
        /// <summary>
        /// The fit is reported twice, as a point with an angle in line and as two end points in
        /// lineSeg, both in single precision.
        /// </summary>
        public MvpLinePA line;                     //!< 拟合线
        public MvpLineSegTwoPt lineSeg;            //!< 拟合线段(两个端点)
        public float rms;                          //!< 残差
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public int[] reserved;				       //!< 保留字段
    };

    /// <summary>
    /// 拟合线查找结果
    /// </summary>
    public struct MvpFlProcessResultEx
    {
        public MvpFlFitPointsEx cp;                  //!< 卡尺信息
        public MvpLinePA line;                       //!< 拟合线
        public MvpLineSegTwoPt lineSeg;              //!< 拟合线段(两个端点)
        public float rms;                            //!< 残差
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public int[] reserved;				        //!< 保留字段
    }
}
