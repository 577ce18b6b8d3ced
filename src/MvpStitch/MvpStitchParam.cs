using MelvaRa.Common.Params;
using MelvaRa.Common;


namespace MvpStitch
{
    /// <summary>
    /// Managed form of the create parameters, copied into MvpStitchparam by the MvpStitchTool
    /// constructor. x1, y1, x2 and y2 hold at most 100 entries each, and either all four are null
    /// or all four are set.
    /// </summary>
    public class MvpStitchParamEx
    {
        /// <summary>
        /// x1数组
        /// </summary>
        public int[] x1;
        /// <summary>
        /// y1数
        /// </summary>
        public int[] y1;
        /// <summary>
        /// x2
        /// </summary>
        public int[] x2;
        /// <summary>
        /// y2
        /// </summary>
        public int[] y2;
        /// <summary>
        /// 元件格列数
        /// </summary>
        public int num_rectandle;
        /// <summary>
        /// 相机个数
        /// </summary>
        public int num_camrea;
        /// <summary>
        /// 缩放的倍数
        /// </summary>
        public int scale;
        /// <summary>
        /// 检测类型
        /// </summary>
        public int type_board;
        /// <summary>
        /// 整图宽
        /// </summary>
        public int img_width;
        /// <summary>
        /// 整图高
        /// </summary>
        public int img_height;
        /// <summary>
        /// 单图宽
        /// </summary>
        public int img_single_width;
        /// <summary>
        /// 单图高
        /// </summary>
        public int img_single_height;
        /// <summary>
        /// 图像拼接的间隙，注意拼接过程中存在相机ROI的情况
        /// </summary>
        public int img_space;
        /// <summary>
        /// 图像拼接的y间隙
        /// </summary>
        public int img_space_y;
        /// <summary>
        /// 获取参数时相机中间横向间隙
        /// </summary>
        public int middle_space;

        /// <summary>
        /// 取参数时单个相机的x抠胶带的宽度
        /// </summary>
        public int seam_space;
        /// <summary>
        /// 取图像时单相机图像胶带点位y
        /// </summary>
        public int seam_space_y;
        /// <summary>
        /// 取图像时单相机相机图像左右两边宽度，以拼接部分为基准
        /// </summary>
        public int x_space;

        /// <summary>
        /// 取图像时单相机相机图像上下宽度，以拼接部分为基准
        /// </summary>
        public int y_space;

        /// <summary>
        /// 返回的元件格与线之间的距离
        /// </summary>
        public int wire_space;

        /// <summary>
        /// 二值化阈值
        /// </summary>
        public double threshold;

        /// <summary>
        /// 模型位置文件
        /// </summary>
        public string xml_file;
        /// <summary>
        /// 模型
        /// </summary>
        public string bin_file;
        /// <summary>
        /// 阈值
        /// </summary>
        public float thresh;
        /// <summary>
        /// IOU阈值
        /// </summary>
        public float iouthresh ;
        /// <summary>
        /// 测量均值
        /// </summary>
        public bool use_mean;
        /// <summary>
        /// 打标
        /// </summary>
        public bool save_label;
        


    }
}

namespace MvpStitch.Params
{
    /// <summary>
    /// Each array holds at most 100 entries. y1, x2 and y2 must be at least as long as x1, because
    /// copying follows x1's length.
    /// </summary>
    public class MvpStitchRoiEx
    {
        /// <summary>
        /// x1数组
        /// </summary>
        public int[] x1;
        /// <summary>
        /// y1数
        /// </summary>
        public int[] y1;
        /// <summary>
        /// x2
        /// </summary>
        public int[] x2;
        /// <summary>
        /// y2
        /// </summary>
        public int[] y2;
    }

    /// <summary>
    /// Gray statistics for one detected box, copied out of native memory so they stay valid after
    /// later calls.
    /// </summary>
    public class MvpStitchGrayInfoEx
    {
        public int idx;
        public int row;
        public int col;

        /// <summary>
        /// Row-major block means, row*col bytes; for row 4 and col 6 that is 24 bytes.
        /// </summary>
        public byte[] meandata;

        /// <summary>
        /// One mean per row, row bytes.
        /// </summary>
        public byte[] rowmeandata;

        public byte meanval;

    }

}
