/*
 * Shared value types and enum codes for the imaging library: points, sizes, rectangles, circles,
 * ellipses, arcs, polygons, line segments, images, masks, ROIs and matrices. They are laid out
 * sequentially, so the interop marshaller can copy them to and from native structs field by field.
 * Fixed-length inline arrays use MarshalAs ByValArray with a SizeConst, and blocks of reserved
 * ints fill each struct out to its agreed size. Explicit-layout unions overlay alternative shapes
 * at offset 0, and a type field stored next to the union says which view holds data. Several
 * shapes come in both float and double variants.
 */
using MelvaRa.ImageRoi.Params;
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace MelvaRa.Common.Params
{
    /// <summary>
    /// 尺寸
    /// </summary>
    public struct MvpSize
    {
        /// <summary>
        /// 宽度
        /// </summary>
        public int width;
        /// <summary>
        /// 高度
        /// </summary>
        public int height;
    };

    /// <summary>
    /// 圆
    /// </summary>
    public struct MvpCircle
    {
        public float cx;
        public float cy;
        public float radius;
    }

    /// <summary>
    /// Double-precision form of MvpCircle with the same member order, 24 bytes instead of 12; the
    /// auto circle finder reports its fitted circle in this form.
    /// </summary>
    public struct MvpCircle64f
    {
        public double cx;
        public double cy;
        public double radius;
    }

    /// <summary>
    /// 椭圆
    /// </summary>
    public struct MvpEllipse
    {
        public float cx;
        public float cy;
        public float rx;
        public float ry;
        public float ra;
        public float ska;
    }

    /// <summary>
    /// 32位整型设备点
    /// </summary>
    public struct MvpPoint
    {
        public int x;
        public int y;
    };

    /// <summary>
    /// 图像矩形区域
    /// </summary>
    public struct MvpRect
    {
        public int x;
        public int y;
        public int width;
        public int height;
    };

    public struct MvpRoi
    {
        public int num;                                                         //!< ROI区域数量
        /// <summary>
        /// The marshaller always lays out exactly 64 rectangles inline, whatever num holds, and the
        /// managed array needs all 64 elements when marshalled or the copy fails. So num counts the
        /// leading entries that carry regions, and values above 64 have no slot.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
        public MvpRect2D32s[] rect;                                             //!< ROI区域
    };

    /// <summary>
    /// 32位整型矩形区域
    /// </summary>
    public struct MvpRect2D32s
    {
        public int x;
        public int y;
        public int width;
        public int height;
    };

    /// <summary>
    /// 多边形
    /// </summary>
    public struct MvpPolygon
    {
        /// <summary>
        /// num counts how many of the 128 inline points in pts make up the polygon; the whole array
        /// is still copied.
        /// </summary>
        public int num;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 128)]
        public MvpPoint2D32f[] pts;
        public reserved_data reserved;

        /// <summary>
        /// Only the first int is named, but StructLayout Size stretches the block to 0x7c = 124
        /// bytes (31 ints). The whole polygon is therefore 4 + 128 × 8 + 124 = 1152 bytes.
        /// </summary>
        [UnsafeValueType]
        [StructLayout(LayoutKind.Sequential, Size = 0x7c)]
        public struct reserved_data
        {
            public int FixedElementField;
        }
    };

    /// <summary>
    /// 矩形
    /// </summary>
    public struct MvpRectangle
    {
        public float cx;
        public float cy;
        public float lx;
        public float ly;
        public float ra;
        public float ska;

    }

    public struct MvpRectangle64f
    {
        public double cx;
        public double cy;
        public double lx;
        public double ly;
        public double ra;
        public double ska;
    }

    /// <summary>
    /// 点和倾角
    /// </summary>
    public struct MvpLinePA
    {
        public MvpPoint2D32f point;
        public float angle;
    };

    /// <summary>
    /// 双精度点和倾角
    /// </summary>
    public struct MvpLinePA64f
    {
        public MvpPoint2D64f point;
        /// <summary>
        /// angle stays a float even though point is a double. After the 16-byte point and the
        /// 4-byte angle, the marshalled size is rounded up to a multiple of 8, giving 24 bytes.
        /// </summary>
        public float angle;
    };

    /// <summary>
    /// 两点确定一个线段
    /// </summary>
    public struct MvpLineSegTwoPt
    {
        public MvpPoint2D32f pt1;
        public MvpPoint2D32f pt2;

    };

    /// <summary>
    /// 双精度线段
    /// </summary>
    public struct MvpLineSegPtSlope64f
    {
        public float angle;
        public float length;
        public MvpPoint2D64f pt;
    };

    /// <summary>
    /// 双精度两点确定线段
    /// </summary>
    public struct MvpLineSegTwoPt64f
    {
        public MvpPoint2D64f pt1;
        public MvpPoint2D64f pt2;
    };

    /// <summary>
    /// 线段类型
    /// </summary>
    public enum MvpLineSegType
    {
        /// <summary>
        /// 两点式
        /// </summary>
        MVP_LINESEG_TOW_POINT,
        /// <summary>
        /// 点和倾角式
        /// </summary>
        MVP_LINESEG_POINT_SLOPE
    };

    /// <summary>
    /// imageData and meta are raw addresses that keep no managed buffer alive. Whatever they point
    /// at must stay allocated, and pinned if it is managed, for as long as native code reads it.
    /// </summary>
    public struct MvpImageStruct
    {
        public int channel;
        public int dataType;
        public int width;
        public int height;
        public IntPtr imageData;
        public IntPtr meta;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 24)]
        public int[] reserved;
    };

    /// <summary>
    /// 图像结构体
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 8)]
    public struct MvpImageEx
    {
        public int channel;
        public int dataType;
        public int width;
        public int height;
        public byte[] imageData;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 26)]
        public int[] reserved;
    };
    internal struct MvpImagesStruct
    {
        public int nImage;              //图像个数（1: 单光源场景，大于 1: 多光源场景）
        /// <summary>
        /// pImage is a bare address; this struct neither allocates nor frees what it refers to.
        /// That memory must outlive every call that receives the struct, and nImage must match what
        /// is there.
        /// </summary>
        public IntPtr pImage;
    };

    /// <summary>
    /// 图像数据类型
    /// </summary>
    public enum MvpImgDataType
    {
        /// <summary>
        /// 无符号 8 位整型
        /// </summary>
        MVP_IMGDTP_U8,
        /// <summary>
        /// 有符号 8 位整型
        /// </summary>
        MVP_IMGDTP_S8,
        /// <summary>
        /// 有符号 32 位整型
        /// </summary>
        MVP_IMGDTP_S32,
        /// <summary>
        /// 无符号 32 位整型
        /// </summary>
        MVP_IMGDTP_U32,
        /// <summary>
        /// 有符号 16 位整型
        /// </summary>
        MVP_IMGDTP_S16,
        /// <summary>
        /// 无符号 16 位整型
        /// </summary>
        MVP_IMGDTP_U16,
        /// <summary>
        /// 有符号 32 位浮点型
        /// </summary>
        MVP_IMGDTP_F32,
        /// <summary>
        /// 有符号 64 位浮点型
        /// </summary>
        MVP_IMGDTP_F64
    }
    /// <summary>
    /// Mask图像结构体
    /// </summary>
    public struct MvpMaskEx
    {
        public int width;
        public int height;
        public byte[] imageData;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 28)]
        public int[] reserved;
    };

    public struct MvpMask
    {
        public int width;
        public int height;
        public IntPtr imageData;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 28)]
        public int[] reserved;
    };

    /// <summary>
    /// 圆弧
    /// </summary>
    public struct MvpArc
    {
        /// <summary>
        /// The arc is given by a start angle and a span, whereas MvpAnnulusSection stores
        /// startAngle and endAngle, so code moving between the two must convert span to end angle.
        /// </summary>
        public float cx;
        public float cy;
        public float radius;
        public float angleStart;
        public float angleSpan;
    };

    /// <summary>
    /// 图形结构体
    /// </summary>
    public struct MvpGraphObj
    {
        /// <summary>
        /// The shapes sit side by side rather than overlaid, so all five can hold data at once. The
        /// struct is 24 + 12 + 24 + 1152 + 128 + 32 × 4 = 1468 bytes, against 128 for the overlaid
        /// MvpUnionGraphObj.
        /// </summary>
        public MvpRectangle rect;
        public MvpCircle circle;
        public MvpEllipse ellipse;
        public MvpPolygon polygon;
        public MvpAnnulusSection annulusSection;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public int[] reserved;
    };

    /// <summary>
    /// Face codes run from 0 to 7, and MVP_FONT_ITALIC is 16, a bit outside that range, so it can
    /// be OR-ed onto a face. For example, MVP_FONT_HERSHEY_COMPLEX | MVP_FONT_ITALIC = 3 | 16 = 19,
    /// a value with no member of its own.
    /// </summary>
    public enum MvpFontType
    {
        MVP_FONT_HERSHEY_SIMPLEX = 0,
        MVP_FONT_HERSHEY_PLAIN = 1,
        MVP_FONT_HERSHEY_DUPLEX = 2,
        MVP_FONT_HERSHEY_COMPLEX = 3,
        MVP_FONT_HERSHEY_TRIPLEX = 4,
        MVP_FONT_HERSHEY_COMPLEX_SMALL = 5,
        MVP_FONT_HERSHEY_SCRIPT_SIMPLEX = 6,
        MVP_FONT_HERSHEY_SCRIPT_COMPLEX = 7,
        MVP_FONT_ITALIC = 16,
    }

    public enum MvpLineType
    {
        MVP_LINE_4 = 4,     //!< 4连通线型
        MVP_LINE_8 = 8,     //!< 8连通线型
        MVP_LINE_AA = 16    //!< 抗锯齿线型
    }

    /// <summary>
    /// 镜像方向
    /// </summary>
    public enum MvpMirrorDirection
    {
        /// <summary>
        /// 水平镜像
        /// </summary>
        MVP_MIRROR_HORIZONTAL,
        /// <summary>
        /// 垂直镜像
        /// </summary>
        MVP_MIRROR_VERTICAL,
        /// <summary>
        /// 对角镜像
        /// </summary>
        MVP_MIRROR_DIAGONAL
    }

    /// <summary>
    /// 图形结构类型
    /// </summary>
    public struct MvpGraphBase
    {
        /// <summary>
        /// type is a plain int that tells which overlaid view of graph holds the shape. All views
        /// share offset 0, so reading a different view reinterprets the same bytes.
        /// </summary>
        public int type;
        public MvpUnionGraphObj graph;
    };

    /// <summary>
    /// 描述坐标
    /// </summary>
    public struct MvpPoint2D64f
    {
        public double x;
        public double y;
    };

    /// <summary>
    /// 描述坐标和倾角
    /// </summary>
    public struct MvpPos2D64f
    {
        public MvpPoint2D64f pos;
        public double angle;
    };

    /// <summary>
    /// 描述坐标
    /// </summary>
    public struct MvpPoint2D32f
    {
        public float x;
        public float y;
    };

    public struct MvpPoint2f
    {
        public float x;
        public float y;
    };

    /// <summary>
    /// 描述坐标
    /// </summary>
    public struct MvpPoint2D16s
    {
        /// <summary>
        /// Coordinates are 16-bit, so only values from -32768 to 32767 fit; the blob Ex results
        /// keep their contours as lists of this type.
        /// </summary>
        public short x;
        public short y;
    };

    /// <summary>
    /// 描述坐标
    /// </summary>
    public struct MvpPoint3D64f
    {
        public double x;
        public double y;
        public double z;
    };

    /// <summary>
    /// 描述坐标
    /// </summary>
    public struct MvpPoint3D32f
    {
        public float x;
        public float y;
        public float z;
    };

    /// <summary>
    /// 描述坐标
    /// </summary>
    public struct MvpPoint3D32s
    {
        public int x;
        public int y;
        public int z;
    };

    public struct MvpMaskRoiEx
    {
        public MvpRoi roi;
        public MvpMask mask;
    }

    public struct MvpMaskRoi
    {
        public MvpRoi maskRoi;
        public IntPtr mask;
    }

    /// <summary>
    /// score is a signed byte and holds only -128 to 127. grade is a C# char, which in this struct
    /// marshals as one byte under the default Ansi character set.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 8)]
    public struct MvpQeItem
    {
        public sbyte score;
        public char grade;
    };

    /// <summary>
    /// Overlay fixed at 0x80 = 128 bytes. twoPt (32 bytes) and ptSlope (24 bytes) both start at
    /// offset 0, so writing one overwrites the start of the other, and the union stays 128 bytes
    /// whichever one is used.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 0x80)]
    public struct MvpUnionLineSeg
    {
        [FieldOffset(0x0)]
        public MvpLineSegTwoPt64f twoPt;
        [FieldOffset(0x0)]
        public MvpLineSegPtSlope64f ptSlope;
        [FieldOffset(0x0)]
        public IntPtr reserved;
    }


    /// <summary>
    /// 线段
    /// </summary>
    public struct MvpLineSeg
    {
        /// <summary>
        /// type names the view of lineSeg that holds data: MVP_LINESEG_TOW_POINT (0) for twoPt and
        /// MVP_LINESEG_POINT_SLOPE (1) for ptSlope.
        /// </summary>
        public MvpLineSegType type;             //!< 线段类型
        public MvpUnionLineSeg lineSeg;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 31)]
        public int[] reserved;
    };

    /// <summary>
    /// 通用同构矩阵结构体
    /// </summary>
    public struct MvpHomMatStruct
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = MvpConst.MVP_HOM_MAT_DATA_SIZE)]
        public double[] mat;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 18)]
        public int[] reserved;
    };

    public enum MvpCHFontType
    {
        MVP_FONT_CH_SONG = 0,				// 宋体 
        MVP_FONT_CH_MICROSOFT_YAHEI = 1,    // 微软雅黑
        MVP_FONT_CH_IMITATION_SONG = 2,     // 仿宋
        MVP_FONT_CH_BLACK = 3,              // 黑体
        MVP_FONT_CH_REGULAR_SCRIPT = 4,     // 楷体
        MVP_FONT_CH_ITALIC = 16,            // 斜体
    };

    public struct MvpArrows64f
    {
        public MvpPoint2D64f lineStartPoint;
        public MvpPoint2D64f lineEndPoint;
    }

    //轴方向
    public enum MvpAxis
    {
        MVP_AXIS_X = 0,             //轴方向为X            
        MVP_AXIS_Y = 1              //轴方向为Y 
    };

    /// <summary>
    /// 边缘生成方式
    /// </summary>
    public enum MvpEdgeType
    {
        MVP_EDGE_SUM_SQRT = 0,       //!< 平方开根号
        MVP_EDGE_SUM_ABS = 1,        //!< 取绝对值
        MVP_EDGE_X = 2,              //!< X方向
        MVP_EDGE_Y = 3,              //!< Y方向
        MVP_EDGE_ROBERTS_MAX = 4,    //!< Roberts
        MVP_EDGE_GRADIENT_MAX = 5,   //!< 梯度-梯度最大值
        MVP_EDGE_GRADIENT_SUM = 6    //!< 梯度-梯度求和
    };

    /// <summary>
    /// 同构矩阵结构体
    /// </summary>
    public struct MvpHomMat3D64f
    {
        /// <summary>
        /// 16 doubles, enough for a 4 × 4 matrix, followed by 32 reserved ints; both arrays need
        /// their full length when marshalled.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public double[] mat;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public int[] reserved;
    };
}
