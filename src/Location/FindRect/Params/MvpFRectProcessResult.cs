/*
 * Public rectangle-fit result: the fitted rectangle, the edge hits found on each of its four
 * sides, and a rectangularity score. Each side keeps its hits in a managed List, not a native
 * pointer.
 */
using MelvaRa.Common.Params;

namespace MelvaRa.Location.FindRect.Params
{
    public struct MvpFRectProcessResult
    {
        public MvpRectangle64f resultRect;                                  // 输出矩形
        public MvpFrectFitPoints cpTop;                                     // 上方检测点
        public MvpFrectFitPoints cpBottom;                                  // 下方检测点
        public MvpFrectFitPoints cpLeft;                                    // 左侧检测点
        public MvpFrectFitPoints cpRight;                                   // 右侧检测点
        public double rectangularity;                                       // 矩形可靠度
    }
}
