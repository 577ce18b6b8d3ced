/*
 * Native-layout twin of MvpFRectProcessResult. Each side stores a count and a raw pointer instead
 * of a List, and 32 reserved ints follow.
 */
using MelvaRa.Common.Params;
using System.Runtime.InteropServices;

namespace MelvaRa.Location.FindRect.Params
{
    internal struct MvpFRectProcessResultInternal
    {
        public MvpRectangle64f resultRect;                                  // 输出矩形
        public MvpFrectFitPointsInternal cpTop;                             // 上方检测点
        public MvpFrectFitPointsInternal cpBottom;                          // 下方检测点
        public MvpFrectFitPointsInternal cpLeft;                            // 左侧检测点
        public MvpFrectFitPointsInternal cpRight;                           // 右侧检测点
        public double rectangularity;                                       // 矩形可靠度
        /// <summary>
        /// Field order fixes the marshaled layout, so reserved stays last and every field above
        /// keeps its position.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public int[] reserved;                                              // 保留字段
    }
}
