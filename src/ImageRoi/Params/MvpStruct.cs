/*
 * Layouts for building an ROI from a list of up to 32 shapes, each marked to be added or deleted,
 * and for the mask ROI returned. Shapes are carried in one of two ways. In MvpUnionGraphObj, the
 * rectangle, circle, ellipse and annulus section overlay one 128-byte block and a type field picks
 * the view. In MvpGraphObj, they sit side by side. The Ex result form holds its mask struct inline
 * rather than by address.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using MelvaRa.Common.Params;

namespace MelvaRa.ImageRoi.Params
{
    /// <summary>
    /// ROI通道参数
    /// </summary>
    public struct MvpRoiChannelParam
    {
        /// <summary>
        /// Two ints plus 30 reserved make 32 ints, 128 bytes in all.
        /// </summary>
        public int width;                                                          //!< 图像宽度
        public int height;                                                         //!< 图像高度
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 30)]
        public int[] reserved;                                                  //!< 保留字段
    };

    /// <summary>
    /// 图形操作方式
    /// </summary>
    public enum MvpGraphOperation
    {
        /// <summary>
        /// There are no explicit values, so DELETE is 0 and ADD is 1 by position; inserting a
        /// member before them changes the code stored in each graph.
        /// </summary>
        MVP_GRAPH_OPERATION_DELETE,                     //!< 删除
        MVP_GRAPH_OPERATION_ADD,                        //!< 增加
    };

    /// <summary>
    /// ROI处理结果
    /// </summary>
    public struct MvpRoiResult
    {
        public MvpRect maxRect;            //!< 最大图形最小外接矩
        public MvpMaskRoi roi;                    //!< ROI掩膜
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public int[] reserved;	                //!< 保留字段
    };

    /// <summary>
    /// Every member starts at offset 0, so writing one shape overwrites the others. The 128-byte
    /// reserved view keeps the union at 128 bytes even when a smaller shape, such as the 12-byte
    /// circle, is stored.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Pack = 1)]
    public struct MvpUnionGraphObj
    {
        [FieldOffset(0x0)]
        public MvpRectangle rect;

        [FieldOffset(0x0)]
        public MvpCircle circle;

        [FieldOffset(0x0)]
        public MvpEllipse ellipse;

        [FieldOffset(0x0)]
        public MvpAnnulusSection annulusSection;

        [FieldOffset(0x0)]
        public reserved_data reserved;

        [StructLayout(LayoutKind.Sequential, Size = 0x80), UnsafeValueType]
        public struct reserved_data
        {
            public int FixedElementField;
        }

    };

    /// <summary>
    /// 扇环
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct MvpAnnulusSection
    {
        /// <summary>
        /// Six floats take 24 bytes, and the 0x68 = 104-byte reserved block brings the struct to
        /// 128, exactly the size of MvpUnionGraphObj, so as a union view it fills the whole block.
        /// </summary>
        public float cx;
        public float cy;
        public float innerR;
        public float outerR;
        public float startAngle;
        public float endAngle;
        public reserved_data reserved;

        [StructLayout(LayoutKind.Sequential, Size = 0x68), UnsafeValueType]
        public struct reserved_data
        {
            public int FixedElementField;
        }
    };

    /// <summary>
    /// ROI处理参数
    /// </summary>
    internal struct MvpRoiProcessParam
    {
        public int nGraph;						//!< 图形结构数量
        /// <summary>
        /// pGraph always marshals as 32 inline graphs, and the managed array needs all 32 elements;
        /// nGraph says how many leading entries are in use.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)] public MvpRoiGraph[] pGraph;      //!< 图形结构体
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 31)] public int[] reserved;	///< 保留字段
    };

    /// <summary>
    /// 参数用于决定图形是相加还是相减
    /// </summary>
    public struct MvpRoiGraph
    {
        public EMvpGraphType type;                                             //!< 图形类型
        public MvpGraphOperation operation;                                         //!< 图形操作方式
        public MvpUnionGraphObj shape;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 30)] public int[] reserved;	        ///< 保留字段
    };


    /// <summary>
    /// ROI处理参数
    /// </summary>
    public struct MvpRoiProcessParamEx
    {
        const int MVP_ROI_MAX_GRAPH_NUM = 32;           //!< ROI图形最大数量
        public int nGraph;						        //!< 图形结构数量
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = MVP_ROI_MAX_GRAPH_NUM)]
        public MvpRoiGraphExt[] pGraph;      //!< 图形结构体
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 31)]
        public int[] reserved;	                        ///< 保留字段
    };

    /// <summary>
    /// 参数用于决定图形是相加还是相减
    /// </summary>
    public struct MvpRoiGraphExt
    {
        public EMvpGraphType type;                                             //!< 图形类型
        public MvpGraphOperation operation;                                         //!< 图形操作方式
        /// <summary>
        /// shape is the side-by-side MvpGraphObj rather than the overlaid union used by
        /// MvpRoiGraph, so each entry is far larger and every shape has its own member.
        /// </summary>
        public MvpGraphObj shape;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 30)]
        public int[] reserved;	                                    ///< 保留字段
    };


    /// <summary>
    /// ROI处理参数
    /// </summary>
    public struct MvpRoiProcessParamExt
    {
        /// <summary>
        /// Same fields, order and array sizes as MvpRoiProcessParamEx, so the two have identical
        /// layouts.
        /// </summary>
        const int MVP_ROI_MAX_GRAPH_NUM = 32;     //!< ROI图形最大数量
        public int nGraph;						        //!< 图形结构数量
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = MVP_ROI_MAX_GRAPH_NUM)]
        public MvpRoiGraphExt[] pGraph;      //!< 图形结构体
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 31)]
        public int[] reserved;	                        //!< 保留字段
    };

    /// <summary>
    /// ROI处理结果
    /// </summary>
    public struct MvpRoiResultEx
    {
        public MvpRect maxRect;                                         //!< 最大图形最小外接矩
        public MvpMaskRoiEx roi;                                        //!< ROI掩膜
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public int[] reserved;	                                        //!< 保留字段
    };
}
