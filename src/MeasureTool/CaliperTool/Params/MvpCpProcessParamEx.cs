using MelvaRa.Common.Params;
using System.Runtime.InteropServices;

namespace MelvaRa.MeasureTool.CaliperTool.Params
{
    /// <summary>
    /// Managed caliper input: the image and the rectangle to measure along. reserved is overwritten
    /// with a fresh 32-element array on every call.
    /// </summary>
    public class MvpCpProcessParamEx
    {
        public MvpImage image;           // 图像
        public MvpRectangle roiRect;     // 区域属性
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public int[] reserved;           // 预留参数
    }
}
