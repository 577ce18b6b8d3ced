/*
 * Native layout of one decoded code: the type name bytes, polarity, resolution, angle, content
 * pointer, four corner points, the requested quality standard and its result, then 32 reserved
 * ints.
 */
using MelvaRa.Common.Params;
using System;
using System.Runtime.InteropServices;

namespace MelvaRa.MvpDlCode
{
    internal struct MvpCodeInfoInternal
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public byte[] type;                                             // 识别到的条码类型名
        public EMvpDlCodePolar polar;                                   // 条码极性
        public float ppm;                                               // 条码解码出来的分辨率
        public float angle;                                             // 旋转角度
        public IntPtr content;                                          // 条码内容，传入100个字符长度的buf
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public MvpPoint[] pos;                                          // 码四个角点位置坐标（没有的为空/负值） 0：左上角，1：右上角，2：右下角，3：左下角
        /// <summary>
        /// Chooses which overlapping member of qualityRes is meaningful: 1 reads _15416, 2 reads
        /// _15415 and 3 reads _29158.
        /// </summary>
        public EMvpDlCodeQualityType qualityType;                       // 检测质量类型设置
        public MvpCodeQualityRes qualityRes;                            // 检测质量结果
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public int[] reserved;                                          // 保留字段
    }
}
