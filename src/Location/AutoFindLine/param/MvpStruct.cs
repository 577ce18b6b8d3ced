/*
 * Interop layouts for finding lines automatically, shaped like the auto circle finder's. The
 * channel parameters give the image size, and the configuration sets a polarity, a maximum count
 * and a sort mode. The process parameters pass an image address and a search rectangle. The result
 * returns a count and an address for the per-line details, each giving the line as a point and an
 * angle, its two end points and an RMS error.
 */
using System.Runtime.InteropServices;
using MelvaRa.Common.Params;

namespace MelvaRa.Location.AutoFindLine.param
{
    internal struct MvpAutoFlChannelParam
    {
        public int width;                                                          //!< 图像宽度
        public int height;                                                         //!< 图像高度
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        public int[] reserved;                                                  //!< 保留字段
    };

    internal struct MvpAutoFlConfigParam
    {
        /// 检测极性
        public int polarity;
        /// 最大称核数量
        public int maxNum;
        /// 排序方式
        public int sortMode;
        //! 保留字段
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public int[] reserved;
    };

    /// <summary>
    /// 自动找线拟合详细信息
    /// </summary>
    internal struct MvpAutoFlInfo
    {
        /// 拟合线
        public MvpLinePA64f line;
        /// 拟合线段（两个端点）坐标
        public MvpLineSegTwoPt64f lineSeg;
        /// 误差均方根
        public double rms;
        /// <summary>
        /// line mixes a double point with a float angle, so it takes 24 bytes after padding. Each
        /// record is therefore 24 + 32 + 8 + 32 = 96 bytes.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        public int[] reserved;				///< 保留字段
    };


    /// <summary>
    /// 自动查找拟合线处理参数
    /// </summary>
    internal struct MvpAutoFlProcessParam
    {
        /// 输入图像
        public System.IntPtr image;
        /// 检测区域
        public MvpRect roi;
        //! 保留字段
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public int[] reserved;
    };

    /// <summary>
    /// 自动查找线处理结果
    /// </summary>
    internal struct MvpAutoFlProcessResult
    {
        /// 检测到的拟合线个数
        public int num;
        /// 检测到的拟合线详细信息
        public System.IntPtr lineInfo;
        //! 保留字段
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public int[] reserved;
    };
}
