/*
 * OCR configuration: recognition and detection modes, model data given as pointer plus length,
 * thresholds, segmentation and size limits, search ranges, device choice, sliding-window overlap
 * and step, recognition window offsets, GPU ids and reserved space. Field order sets the native
 * layout, so adding or reordering fields shifts every later offset.
 */
using System.Runtime.InteropServices;

namespace MelvaRa.OCR.Params
{
    public struct MvpOCRConfigParam
    {
        /// <summary>
        /// Equals the 16 slots of gpuId below.
        /// </summary>
        private const int MVP_OCR_GPU_MAX_NUM = 16;

        // 单字符的识别与分割数据配置
        public MvpOCRRecModeFlag recFlag;                       // 字符识别模式标志
        public MvpOCRDetModeFlag detFlag;                       // 分割模式标志
        /// <summary>
        /// Each model is a pointer paired with a length; a missing detection model is passed as a
        /// null pointer with length 0.
        /// </summary>
        public System.IntPtr modelTextDetData;                          // 分割模型数据流地址，如果没有，可以为NULL
        public int modelLenTextDet;                     // 分割模型地数据流长度,如果没有，可以设置为0
        public System.IntPtr modelTextRecData;                          // 模板匹配库数据流地址
        public int modelLenTextRec;                     // 模板匹配库数据流长度
        public int detNmsThreshold;                     // NMS阈值，小于该数值的进行过滤
        public int acceptDetThreshold;                  // 合理的字符识别的阈值
        public int acceptRecThreshold;                  // 识别可接受的字符的最小分数
        public int segmentMode;                         // 单字符的分割模式
        public int segmentPolarity;                     // 单字符分割的极性
        public int segmentWidthType;                    // 单字符分割宽度方向
        public int minConstrast;                        // 图像划分区域与实际背景的灰度差
        public int eliminateBorderBlob;                 // 边界吻合去除阈值
        public int minWidth;                            // 最小字符宽度
        public int maxWidth;                            // 最大字符宽度
        public int minHeight;                           // 最小字符高度
        public int maxHeight;                           // 最大字符高度
        public int insertSpace;                         // 间隔扩展的像素值，建议4像素以下，0-4
        public int noiseFliter;                         // 去除噪声门限 [0-] 
        public int angleRange;                          // 角度搜索区间
        public int skewRange;                           // 倾斜搜索区间
        public int fragMergeMode;                       // 粘连的字符再次分割的模式
        public int isHaveOverlap;                       // 粘连的字符再次分割标志

        public int minCharSize;                         // 最小字符的面积[2，10000]，建议使用最小字符的高度

        public int maxCharSize;                   // 分割的单字符的最大尺寸

        // 此组参数主要是针对图像画面
        public int minStrokeWid;                  // 不连续字符笔画的最小宽度
        public int maxStrokeWid;                  // 不连续字符笔画的最大搜索区域
        public MvpOCRDevices device;                          // 输入指定硬件 0 表示CPU，1表示Intel,2表示GPU
        /// <summary>
        /// Percentages are whole numbers from 0 to 100, so 25 means a quarter of the window
        /// overlaps.
        /// </summary>
        public int slidOverlapVerPercent;         // 滑动窗口竖直方向上的重叠率，取值范围为[0,100],单位为百分比
        public int slidOverlapHorPercent;         // 滑动窗口水平方向上的重叠率，取值范围为[0,100],单位为百分比
        public int slidVerStep;                         // 滑动窗口竖直方向上的步长
        public int slidHorStep;                         // 滑动窗口水平方向上的步长
        public int lrRecOffsetPercent;                  // 左右识别窗口的偏移，相对于滑动窗口的比重[0, 100],0：刚好是没有剔除后的滑动窗口区域（建议使用0值）
        public int tbRecOffsetPercent;                  // 上了识别窗口的偏移，相对于滑动窗口的比重[0, 100],0：刚好是没有剔除后的滑动窗口区域（建议使用0值）
        /// <summary>
        /// Holds up to 16 GPU ids inline.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public int[] gpuId;                       // 提供GPU的id值，用户可以根据自己实际硬件情况，采用多张显卡的方式加载DLL库进行识别
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public int[] reserved;                    // 保留区域,已准备用于对图像的直接处理
    }
}
