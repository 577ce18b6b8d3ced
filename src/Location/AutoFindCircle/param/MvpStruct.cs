/*
 * Interop layouts for finding circles automatically. The channel parameters give the image size,
 * and the configuration sets a polarity, a maximum count and a sort mode. The process parameters
 * pass an image address and a search rectangle. The result returns a count and an address for the
 * per-circle details, each a double-precision circle with its RMS error.
 */
using System.Runtime.InteropServices;
using MelvaRa.Common.Params;

namespace MelvaRa.Location.AutoFindCircle.param
{
    internal struct MvpAutoFcChannelParam
    {
        public int width;                                                          //!< 图像宽度
        public int height;                                                         //!< 图像高度
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        public int[] reserved;                                                  //!< 保留字段
    };

    internal struct MvpAutoFcConfigParam
    {
        /// 检测极性
        public int polarity;
        /// 最大拟合数量
        public int maxNum;
        /// 排序方式
        public int sortMode;
        //! 保留字段
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public int[] reserved;
    };


    /// <summary>
    /// 自动查找拟合圆处理参数
    /// </summary>
    internal struct MvpAutoFcProcessParam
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
    /// 自动查找圆处理结果
    /// </summary>
    internal struct MvpAutoFcProcessResult
    {
        /// 检测到的拟合圆个数
        public int num;
        /// 检测到的拟合圆详细信息
        public System.IntPtr circleInfo;
        //! 保留字段
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public int[] reserved;
    };


    /// <summary>
    /// 自动找圆拟合详细信息
    /// </summary>
    internal struct MvpAutoFindCircleInfo
    {
        /// 拟合圆
        public MvpCircle64f circle;
        /// 误差均方根
        public double rms;
        /// <summary>
        /// With the 24-byte circle, the 8-byte rms and these 8 ints, each record is 24 + 8 + 32 =
        /// 64 bytes, the stride when stepping through an array of them.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        public int[] reserved;				///< 保留字段
    };
}
