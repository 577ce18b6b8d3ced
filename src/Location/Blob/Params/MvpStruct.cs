/*
 * Interop layouts for blob detection. The configuration combines a polarity, a detect mode, a
 * threshold kind with its parameters, up to 10 morphology steps, min/max filter ranges and sort
 * settings. The process parameters pass the input image and a mask by address. The result returns
 * a blob count with an address for the blob records. The Ex forms hold the same data in managed
 * Lists, and EMvpBlobPropertyType is a bit mask choosing which properties are filled.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;
using MelvaRa.Common.Params;

namespace MelvaRa.Location.Blob.Params
{
    /// <summary>
    /// Blob通道参数
    /// </summary>
    public struct MvpBlobChannelParam
    {
        public int width;                                                          //!< 图像宽度
        public int height;                                                         //!< 图像高度
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 30)]
        public int[] reserved;                                                  //!< 保留字段
    };

    /// <summary>
    /// Blob配置参数
    /// </summary>
    public struct MvpBlobConfigParam
    {
        public int blobDetectNum;                                                       //!< Blob检测数量（不超过MVP_BLOBDETECT_MAXNUM倍的图像大小）
        public MvpBlobPolar polarity;                                                       //!< Blob检测极性
        public MvpBlobDetectMode blobDetectMode;                                                //!< Blob检测模式
        /// <summary>
        /// resultOptions holds a combination of EMvpBlobPropertyType bits stored as a single int,
        /// not just one member.
        /// </summary>
        public EMvpBlobPropertyType resultOptions;                                               //!< 结果详细参数
        public MvpBlobThresholdType thrType;                                                     //!< 阈值类型
        /// <summary>
        /// thrParam is a 128-byte union whose only named view is thrHard; of the two thrType
        /// values, MVP_BLOB_THRESHOLD_HARD is the one with a matching view here.
        /// </summary>
        public MvpBlobThreshold thrParam;                                                        //!< 阈值参数
        public MvpBlobMorph blobmorph;                                                          //!< 形态学参数
        public MvpBlobFilter blobFilter;                                                        //!< 滤波参数
        public int sortType;				                                                    //!< 排序方式
        public int sortOrder;				                                                    //!< 排序顺序
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 21)]
        public int[] reserved;                                                                  //!< 保留字段
    };

    /// <summary>
    /// Blob检测模式
    /// </summary>
    public enum MvpBlobDetectMode
    {
        /// 检测所有
        MVP_BLOB_DETECT_ALL = 0,
        /// 检测亮斑
        MVP_BLOB_DETECT_BLOB = 1,
        /// 检测暗洞
        MVP_BLOB_DETECT_HOLE = 2,
        /// 检测填充后的亮斑
        MVP_BLOB_DETECT_FILL_HLOE = 3
    };

    /// <summary>
    /// Blob检测极性
    /// </summary>
    public enum MvpBlobPolar
    {
        MVP_BLOB_POLAR_DARK_ON_LIGHT = 0,           //!< 亮背景上的暗斑
        MVP_BLOB_POLAR_LIGHT_ON_DARK = 1            //!< 暗背景上的亮斑
    };

    /// <summary>
    /// Blob阈值类型
    /// </summary>
    public enum MvpBlobThresholdType
    {
        MVP_BLOB_THRESHOLD_AUTO = 0,                //!< 自动阈值
        MVP_BLOB_THRESHOLD_HARD = 1                 //!< 硬阈值
    };

    /// <summary>
    /// Blob形态学参数
    /// </summary>
    public struct MvpBlobMorph
    {
        public int nOperation;                      //!< 形态学操作数量
        /// <summary>
        /// morphMode and kernelSize each have 10 inline slots, so at most 10 operations fit;
        /// nOperation counts the leading entries in use, and both arrays need all 10 elements when
        /// marshalled.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
        public int[] morphMode;                     //!< 形态学操作方式
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
        public int[] kernelSize;                    //!< 核尺寸
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 11)]
        public int[] reserved;                      //!< 保留字段
    };

    /// <summary>
    /// Blob滤波属性
    /// </summary>
    public struct MvpBlobFilter
    {
        public int filterType;			    //!< 滤波类型（或滤波/且滤波）MVP_BLOB_OR, MVP_BLOB_AND
        public int minArea;				    //!< 滤波属性-最小斑点面积
        public int maxArea;				    //!< 滤波属性-最大斑点面积
        public float minCircularity;	    //!< 滤波属性-最小斑点圆度
        public float maxCircularity;	    //!< 滤波属性-最大斑点圆度
        public float minRectangularity;	    //!< 滤波属性-最小斑点矩形度
        public float maxRectangularity;	    //!< 滤波属性-最大斑点矩形度
        public int minBoundWidth;			//!< 滤波属性-最小包络宽度
        public int maxBoundWidth;			//!< 滤波属性-最大包络宽度
        public int minBoundHeight;			//!< 滤波属性-最小包络高度
        public int maxBoundHeight;			//!< 滤波属性-最大包络高度
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
        public int[] reserved;			    //!< 保留字段
    };

    /// <summary>
    /// Blob检测结果
    /// </summary>
    public struct MvpBlobInfo
    {
        public int blobID;				                                    //!< 斑点ID
        public int ishole;				                                    //!< 是否是洞
        public int area;				                                    //!< 斑点面积
        public float perimeter;			                                    //!< 周长
        public float circularity;		                                    //!< 斑点圆度
        public float rectangularity;	                                    //!< 斑点矩形度
        public MvpPoint2f massCenter;                               		//!< 斑点质心
        public MvpRect boundRect;                         		            //!< 轮廓最小外接矩
        /// <summary>
        /// minRect holds exactly 4 inline points, one per corner, whereas boundRect stores an
        /// axis-aligned x, y, width and height.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public MvpPoint2f[] minRect;					                                    //!< 轮廓最小外接矩形
        public int contourSize;			                                    //!< 轮廓尺寸
        /// <summary>
        /// contour is only an address, with contourSize giving the point count. The points live in
        /// memory outside this struct, so they must be copied out before that memory is released.
        /// </summary>
        public System.IntPtr contour;				//!< 斑点轮廓（封闭的point数组）
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public int[] reserved;			                                    //!< 保留字段
    };

    /// <summary>
    /// Blob检测结果
    /// </summary>
    public struct MvpBlobInfoEx
    {
        public int blobID;				        //!< 斑点ID
        public int ishole;				        //!< 是否是洞
        public int area;				        //!< 斑点面积
        public float perimeter;			        //!< 周长
        public float circularity;		        //!< 斑点圆度
        public float rectangularity;	        //!< 斑点矩形度
        public MvpPoint2f massCenter;              //!< 斑点质心
        public MvpRect boundRect;                  //!< 轮廓最小外接矩
        public MvpPoint2f[] minRect;               //!< 轮廓最小外接矩形
        public int contourSize;			        //!< 轮廓尺寸
        /// <summary>
        /// contour is a List of 16-bit points here rather than an address, and minRect has no fixed
        /// length. A List field cannot pass through the interop marshaller, so this form is for
        /// managed code only.
        /// </summary>
        public List<MvpPoint2D16s> contour;         //!< 斑点轮廓（封闭的point数组）
        private int[] reserved;			        //!< 保留字段
    };

    /// <summary>
    /// Blob处理参数
    /// </summary>
    internal struct MvpBlobProcessParam
    {
        public System.IntPtr img;                                  //!< 输入图像
        public System.IntPtr imgRoi;                               //!< 输出掩膜
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 28)]
        public int[] reserved;				                                    //!< 保留字段
    };

    /// <summary>
    /// Blob检测结果
    /// </summary>
    public struct MvpBlobProcessResult
    {
        public int nBlob;				                                     //!< Blob个数
        public System.IntPtr pBlob;  //!< Blob结果(需要提前为该结果分配空间)
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 29)]
        public int[] reserved;				                                     //!< 保留字段
    };

    /// <summary>
    /// Blob检测结果
    /// </summary>
    public struct MvpBlobProcessResultEx
    {
        public int nBlob;				                                    //!< Blob个数
        /// <summary>
        /// A managed List replaces the pBlob address; nBlob is a separate count kept beside the
        /// List's own Count.
        /// </summary>
        public List<MvpBlobInfoEx> pBlob;                        //!< Blob结果(需要提前为该结果分配空间)
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 29)]
        public int[] reserved;				                                    //!< 保留字段
    };

    /// <summary>
    /// 硬阈值参数
    /// </summary>
    public struct MvpBlobThrHard
    {
        public int thr;			//!< 阈值
    };

    /// <summary>
    /// Blob的阈值参数
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 128)]
    public struct MvpBlobThreshold
    {
        /// <summary>
        /// thrHard and reserved both start at offset 0, so thr and reserved are the same 4 bytes
        /// within the 128-byte union.
        /// </summary>
        [FieldOffset(0x0)]
        public MvpBlobThrHard thrHard;				//!< 硬阈值

        [FieldOffset(0x0)]
        public int reserved;				        //!< 保留字段
    };

    /// <summary>
    /// These single-bit values combine with bitwise OR: MVP_BLOB_AREA | MVP_BLOB_CIRCULARITY =
    /// 0x03, and MVP_BLOB_MASSCENTER_X | MVP_BLOB_MASSCENTER_Y = 0x18. There is no Flags attribute,
    /// so a combination prints as its number.
    /// </summary>
    public enum EMvpBlobPropertyType
    {
        MVP_BLOB_NONE = 0x00,				        //!< 不输出属性
        MVP_BLOB_AREA = 0x01,				        //!< 斑点面积
        MVP_BLOB_CIRCULARITY = 0x02,				//!< 斑点圆度
        MVP_BLOB_RECTANGLULARITY = 0x04,			//!< 斑点矩形度
        MVP_BLOB_MASSCENTER_X = 0x08,				//!< 斑点质心-X坐标
        MVP_BLOB_MASSCENTER_Y = 0x10,				//!< 斑点质心-Y坐标
        MVP_BLOB_BOUND_WIDTH = 0x20,				//!< 轮廓包围盒宽度
        MVP_BLOB_BOUND_HEIGHT = 0x40,				//!< 轮廓包围盒高度
        /// <summary>
        /// 0x3FFFFFFF sets bits 0 to 29, covering all seven defined bits (0x7F) as well as any
        /// later bit up to 29.
        /// </summary>
        MVP_BLOB_ALL = 0x3FFFFFFF					//!< 全部
    };
}
