using System;
using System.Runtime.InteropServices;

namespace MvpStitch.Params
{
    /// <summary>
    /// Native form of MvpStitchParamEx, passed by value to mvpMTStitchCreate. The four coordinate
    /// arrays hold exactly 100 entries; the file paths are ANSI strings in unmanaged memory.
    /// </summary>
    public struct MvpStitchparam
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 100)]
        public int[] x1;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 100)]
        public int[] y1;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 100)]
        public int[] x2;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 100)]
        public int[] y2;
        public int num_rectandle;       // 元件格列数
        public int num_camrea;          // 相机个数
        public int scale;               // 缩放的倍数
        public int type_board;          // 检测类型
        public int img_width;           // 整图宽
        public int img_height;          // 整图高
        public int img_single_width;    // 单图宽
        public int img_single_height;   // 单图高
        public int img_space;           // 图像拼接的间隙
        public int img_space_y;         // 图像拼接的y间隙
        public int middle_space;        // 相机中间横向间隙
        public int seam_space;          // 单个相机的x抠胶带的宽度
        public int seam_space_y;        // 单相机图像胶带点位y
        public int x_space;             // 单相机图像左右两边宽度
        public int y_space;             // 单相机图像上下宽度
        public int wire_space;          // 元件格与线之间的距离
        public double threshold;        // 二值化阈值
        public IntPtr xml_file;         // 模型位置文件
        public IntPtr bin_file;         // 模型
        public float thresh;            // 阈值
        public float iouthresh;         // IOU阈值
        public bool use_mean;           // 测量均值
        public bool save_label;         // 打标
    }
}
