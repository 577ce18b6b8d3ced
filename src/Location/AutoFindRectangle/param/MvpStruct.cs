/*
 * Interop layouts for finding rectangles automatically, with the same shape as the auto circle and
 * line finders. There is an image-size channel struct and a configuration with polarity, maximum
 * count and sort mode. Processing takes an image address plus a search rectangle. The result
 * returns a count and an address for records holding a double-precision rectangle and its RMS
 * error.
 */
using System.Runtime.InteropServices;
using MelvaRa.Common.Params;

namespace MelvaRa.Location.AutoFindRectangle.param
{
    internal struct MvpAutoFRectChannelParam
    {
        public int width;                                                          //!< 图像宽度
        public int height;                                                         //!< 图像高度
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        public int[] reserved;                                                  //!< 保留字段
    };

    internal struct MvpAutoFRectConfigParam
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
    /// 自动拟合矩形详细信息
    /// </summary>
    internal struct MvpAutoFRectInfo
    {
        /// 拟合矩形
        public MvpRectangle64f rect;
        /// 误差均方根
        public double rms;
        /// <summary>
        /// The 48-byte rectangle, the 8-byte rms and these 8 ints give an 88-byte record.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        public int[] reserved;				///< 保留字段
    };


    /// <summary>
    /// 自动查找拟合矩形处理参数
    /// </summary>
    internal struct MvpAutoFRectProcessParam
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
    /// 自动查找拟合矩形处理结果
    /// </summary>
    internal struct MvpAutoFRectProcessResult
    {
        /// 检测到的拟合矩形个数
        public int num;
        /// 检测到的拟合矩形详细信息
        public System.IntPtr rectInfo;
        //! 保留字段
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public int[] reserved;
    };
}
