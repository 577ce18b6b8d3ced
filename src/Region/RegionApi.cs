using System;
using System.Runtime.InteropServices;
using MelvaRa.Common.Params;
using MelvaRa.MvpContour.Params;
using MelvaRa.Region.Params;
using MelvaRa.Common;

namespace MelvaRa.Region
{
    // 区域库操作.
    ///
    /// 函数执行成功，返回值为MVP_STATUS_OK 或者返回值大于0； 函数执行不成功，返回值小于0，返回值字段意义参见MVPStatusType。
    ///
    public class RegionApi
    {
        private const string dllName = "ZalveviaAlgorithm64";
        /// <summary>
        /// Second native library, used only by mvpSmallestRectangle. That method takes an image
        /// rather than a region and returns its four corners through plain out int arguments, not
        /// native buffers. This library is resolved separately from dllName and also only on first
        /// use. A deployment can therefore run every other region call and still fail with
        /// DllNotFoundException the first time mvpSmallestRectangle is called, if this file is
        /// absent. Both names must stay in step with the files shipped beside the application.
        /// Renaming either constant changes which binary every import bound to it looks for.
        /// </summary>
        private const string dllName1 = "MvsSupport64";
        #region 算子 - 阈值 - Threshold

        // 用区域减小图像的关注域.
        // \param[in]imgSrc 输入图像.
        // \param[in]regSrc 输入区域.
        // \param[out]imgDst 输出图像.
        [DllImport(dllName, EntryPoint = "mvpReduceDomain", CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpReduceDomain(ref MvpImageStruct imgSrc, ref MvpRegionStruct regSrc, ref MvpImageStruct imgDst);
        //选取灰度值变换区域.（输出为scr1 or scr2的区域）.
        // \param[in]image 输入图像.
        // \param[out]regDst 输出区域.
        // \param[in]maskWidth 均值和方差的矩阵宽度.
        // \param[in]maskHeight 均值和方差矩阵高度.
        // \param[in]stdDevScale 标准差乘因子.
        // \param[in]absThreshold 绝对阈值.
        // \param[in]lightOrDark 区域小于或者大于灰度值方差值.
        #region mvpVarThresholdDomain 扩展版
        [DllImport(dllName, EntryPoint = "mvpVarThresholdDomainEx", CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpVarThresholdDomainEx(ref MvpImageStruct image, ref MvpRegionStruct regDst, int maskWidth, int maskHeight, double stdDevScale, int absThreshold, int lightOrDark);
        #endregion
        // 根据最小灰度值和最大灰度值从图像imgSrc中选择出灰度区域（对于输出区域结果，若原图像像素不变为感兴趣区域，则：最小灰度值minGray=1，最大灰度值maxGray=255；若原图像像素变为原来的0.5倍为感兴趣区域，则：最小灰度值minGray= 0，最大灰度值maxGray=127）.
        // \param[in]imgSrc 输入图像.
        // \param[out]regDst 输出区域.
        // \param[in]minGray 灰度最小值.
        // \param[in]maxGray 灰度最大值.
        #region mvpThresholdDomain 扩展版
        [DllImport(dllName, EntryPoint = "mvpThresholdDomainEx", CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpThresholdDomainEx(ref MvpImageStruct imgSrc, ref MvpRegionStruct regDst, int minGray, int maxGray);
        #endregion

        // 根据局部阀值选择图像的区域（对于输出区域结果，若原图像像素不变为感兴趣区域，则：最小灰度值minGray=1，最大灰度值maxGray=255；若原图像像素变为原来的0.5倍为感兴趣区域，则：最小灰度值minGray= 0，最大灰度值maxGray=127）.
        // \param[in]image 输入图像.
        // \param[out]regDst 输出区域.
        // \param[in]maskWidth 均值和方差的矩阵宽度.
        // \param[in]maskHeight 均值和方差矩阵高度.
        // \param[in]stdDevScale 标准差乘因子.
        // \param[in]lightOrDark 区域小于或者大于灰度值方差值.
        #region mvpLocalThresholdDomain 扩展版
        [DllImport(dllName, EntryPoint = "mvpLocalThresholdDomainEx", CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpLocalThresholdDomainEx(ref MvpImageStruct image, ref MvpRegionStruct regDst, int maskWidth, int maskHeight, double stdDevScale, int lightOrDark);
        #endregion

        // 使用动态阈值进行分割（输出为imgThreshold的区域） .
        // \param[in]imgOrig 输入图像.
        // \param[in]imgThreshold 输入图像(imgThres-imgOrig+offset).
        // \param[out]regDst 输出区域.
        // \param[in]offset 偏移量.
        // \param[in]lightOrDark 大于或者小于偏移量.
        #region mvpDynThresholdDomain 扩展版
        [DllImport(dllName, EntryPoint = "mvpDynThresholdDomainEx", CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpDynThresholdDomainEx(ref MvpImageStruct imgOrig, ref MvpImageStruct imgThreshold, ref MvpRegionStruct regDst, int offset, int lightOrDark);
        #endregion

        // 对二值图像进行阈值分割（对于区域结果，若输入的二值图像中像素值为0，则最小灰度值minGray=1，最大灰度值maxGray=255；若原二值图像中像素值为255，则最小灰度值minGray=0，最大灰度值maxGray=127 ）.
        // \param[in]image 输入图像.
        // \param[out]regDst 输出区域.
        #region mvpBinThresholdDomain 扩展版
        [DllImport(dllName, EntryPoint = "mvpBinThresholdDomainEx", CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpBinThresholdDomainEx(ref MvpImageStruct image, ref MvpRegionStruct regDst);
        #endregion

        // 自动计算最优阈值并进行图像分割，返回Region. 
        // \param[in]image 输入图像.
        // \param[out]regDst 输出区域.
        // \param[in]method  二值法类型.
        // \param[in]lightOrDark 前景色类型输出区域为：为亮区域MVP_THRESH_LIGHT，为暗区域MVP_THRESH_DARK.
        // \param[out]usedThreshold 输出的分割的最优阈值.
        #region mvpBinaryThresholdDomain 扩展版
        [DllImport(dllName, EntryPoint = "mvpBinaryThresholdDomainEx", CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpBinaryThresholdDomainEx(ref MvpImageStruct image, ref MvpRegionStruct regDst, int method, int lightOrDark, ref int usedThreshold);
        #endregion

        #endregion

        #region 算子 - 区域选择 - Region Selection


        // 函数功能：选取满足指定形状特征值的区域.
        // \param[in]regSrc 输入区域.
        // \param[out]regDst 输出区域.
        // \param[in]features 形状特征.
        // \param[in]min 特征的最小值.
        // \param[in]max 特征的最大值.
        [DllImport(dllName, EntryPoint = "mvpSelectShapeSfea", CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpSelectShapeSfea(ref MvpRegionStruct regSrc, ref MvpRegionStruct regDst, int features, float min, float max);

        // 函数功能：选取灰度特征值满足指定条件的区域.
        // \param[in]regSrc 输入区域.
        // \param[in]imgSrc 输入图像.
        // \param[out]regDst 输出区域.
        // \param[in]features 灰度特征.
        // \param[in]min 特征的最小值.0.0_ang, -90.0_ang, 0.1*255_gray
        // \param[in]max 特征的最大值.0.0_ang, 90.0_ang, 1.0*255_gray
        [DllImport(dllName, EntryPoint = "mvpSelectGraySfea", CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpSelectGraySfea(ref MvpRegionStruct regSrc, ref MvpImageStruct imgSrc, ref MvpRegionStruct regDst, int features, double min, double max);

        // 功能：选取灰度值特征满足指定条件的区域.
        // 提示： regSrc和regDst可以为同一个区域对象.
        // \param[in]regSrc 输入区域.
        // \param[in]imgSrc 输入图像.
        // \param[out]regDst 输出区域.
        // \param[in]features 选择的灰度特征.
        // \param[in]featuresNum 特征的数量.
        // \param[in]operation 选择特征的操作（小于最小值，等于最小值，大于最小值，小于最大值，等于最大值，大于最大值）.
        // \param[in]min 每个特征的最小值.
        // \param[in]minNum 最小值的个数.
        // \param[in]max 每个特征的最大值.
        // \param[in]maxNum 最大值的个数.
        [DllImport(dllName, EntryPoint = "mvpSelectGray", CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpSelectGray(ref MvpRegionStruct regSrc, ref MvpImageStruct imgSrc, ref MvpRegionStruct regDst, ref int features, int featuresNum, int operation, ref double min, int minNum, ref double max, int maxNum);

        // 函数功能：选取形状特征满足指定条件的区域.
        // \param[in]regSrc 输入区域.
        // \param[out]regDst 输出区域.
        // \param[in]features 形状特征.
        // \param[in]featuresNum 特征的数量.
        // \param[in]operation 选择的特征操作.
        // \param[in]min 每个特征的最小值.
        // \param[in]minNum 最小值的个数.
        // \param[in]max 每个特征的最大值.
        // \param[in]maxNum 最大值的个数.
        [DllImport(dllName, EntryPoint = "mvpSelectShape", CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpSelectShape(ref MvpRegionStruct regSrc, ref MvpRegionStruct regDst, ref int features, int featuresNum, int operation, ref float min, int minNum, ref float max, int maxNum);

        // 函数功能：选取高度周长比满足指定条件的区域.
        // \param[in]regSrc 输入区域.
        // \param[out]regDst 输出区域.
        // \param[in]shape 周长特征 高度周长比.
        //  - 1. 高度周长比.
        // \param[in]percent 偏离标准差的百分比.
        /*
         * （1）在特征(如区域面积）数值的设定范围比较准确时，建议在0.00~0.05之间选择.
         * （2）特征数值的设定范围和实际特征数值差距较大时，建议在0.05~4.0之间选择.
         */
        [DllImport(dllName, EntryPoint = "mvpSelectShapeStd", CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpSelectShapeStd(ref MvpRegionStruct regSrc, ref MvpRegionStruct regDst, int shape, double percent);

        #endregion

        #region 算子 - 域区和二值图像的转换 - Transformation

        // 二值图像转换为区域.
        // \param[in]imgBin 输入二值图像.
        // \param[out]regDst 输出区域.
        [DllImport(dllName, EntryPoint = "mvpBinaryToRegion", CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpBinaryToRegion(ref MvpImageStruct imgBin, ref MvpRegionStruct regDst);
        // 区域转换为二值图像.
        // \param[in]regSrc 输入区域.
        // \param[out]imgBin 输出二值图像.
        [DllImport(dllName, EntryPoint = "mvpRegionToBinary", CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpRegionToBinary(ref MvpRegionStruct regSrc, ref MvpImageStruct imgBin);
        // 区域转换为二值图像.
        // \param[in]regSrc 输入区域.
        // \param[out]imgBin 输出二值图像.
        // \param[in]foregroundGray 前景灰度值.
        // \param[in]backgroundGray 背景灰度值.
        // \param[in]width 二值图像的宽度.
        // \param[in]height 二值图像的高度.
        #region mvpRegionToBin 扩展版
        [DllImport(dllName, EntryPoint = "mvpRegionToBin", CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpRegionToBin(ref MvpRegionStruct regSrc, ref MvpImageStruct imgBin, byte foregroundGray, byte backgroundGray, int width, int height);
        #endregion
        #endregion

        #region 算子 - 区域比较 - Comparison
        // 同一区域内将相互接触区域分成几部分.
        // \param[in]regSrc 输入区域.
        // \param[out]regDst 输出区域.
        [DllImport(dllName, EntryPoint = "mvpConnection", CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpConnection(ref MvpRegionStruct regSrc, ref MvpRegionStruct regDst);
        #endregion

        #region 算子 - 区域链码特征 - Features
        // 区域的最小外接矩形.
        // \param[in]regSrc 输入区域.
        // \param[out]row1 矩形的左上角行坐标.
        // \param[out]column1 矩形的左上角列坐标.
        // \param[out]row2 矩形的右下角行坐标.
        // \param[out]column2 矩形的右下角列坐标.
        // \param[out]nRegs 区域的数量.
        [DllImport(dllName, EntryPoint = "mvpSmallestRectangle1", CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpSmallestRectangle1(ref MvpRegionStruct regSrc, ref IntPtr row1, ref IntPtr column1, ref IntPtr row2, ref IntPtr column2, ref int nRegs);
        // 区域面积、中心（考虑区域内每一点概率）.
        // \param[in]regSrc 输入区域.
        /* area[out] 区域面积.
         * row[out] 行坐标.
         * column[out] 列坐标.
         * nRegs[out] 区域的数量. 
         */
        [DllImport(dllName, EntryPoint = "mvpAreaCenter", CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpAreaCenter(ref MvpRegionStruct regSrc, ref IntPtr area, ref IntPtr row, ref IntPtr column, ref int nRegs);
        // 区域面积、中心（考虑区域内每一点概率）.
        // \param[in]regSrc 输入区域.
        // \param[in]imgSrc 输入图像.
        /* area[out] 区域面积.
         * row[out] 行坐标.
         * column[out] 列坐标.
         * nRegs[out] 区域的数量. 
         */
        [DllImport(dllName, EntryPoint = "mvpAreaCenterGray", CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpAreaCenterGray(ref MvpRegionStruct regSrc, ref MvpImageStruct imgSrc, ref IntPtr area, ref IntPtr row, ref IntPtr column, ref int nRegs);
        // 函数功能：计算区域的圆度.
        // \param[in]regSrc 输入区域.
        // \param[out]circular 区域圆度.
        // \param[out]nRegs 区域的数量.
        [DllImport(dllName, EntryPoint = "mvpCircularity", CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpCircularity(ref MvpRegionStruct regSrc, ref IntPtr circular, ref int nRegs);

        #endregion

        #region 算子 - 集合运算 - Set Operations
        // 函数功能：计算区域的并集.
        // \param[in]regSrc 输入区域.
        // \param[out]regDst 输出区域
        [DllImport(dllName, EntryPoint = "mvpUnion1", CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpUnion1(ref MvpRegionStruct regSrc, ref MvpRegionStruct regDst);
        // 函数功能：计算两个区域的并集.
        // \param[in]regSrc1 输入的第一个区域.
        // \param[in]regSrc2 输入的第二个区域.
        // \param[out]regDst 输出区域.
        [DllImport(dllName, EntryPoint = "mvpUnion2", CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpUnion2(ref MvpRegionStruct regSrc1, ref MvpRegionStruct regSrc2, ref MvpRegionStruct regDst);
        // 函数功能：计算两个区域的交集.
        // \param[in]regSrc1 输入的第一个区域.
        // \param[in]regSrc2 输入的第二个区域.
        // \param[out]regDst 输出区域.
        [DllImport(dllName, EntryPoint = "mvpIntersection", CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpIntersection(ref MvpRegionStruct regSrc1, ref MvpRegionStruct regSrc2, ref MvpRegionStruct regDst);
        // 函数功能：复制区域.
        // \param[in]regSrc 输入区域.
        // \param[out]regDst 输出区域.
        // \param[in]index 目标区域的索引.
        // \param[in]numObj 区域的数量.
        [DllImport(dllName, EntryPoint = "mvpCopyRegion", CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpCopyRegion(ref MvpRegionStruct regSrc, ref MvpRegionStruct regDst, int index, int numObj);
        // 函数功能：选择区域.
        // \param[in]regSrc 输入区域.
        // \param[out]regDst 输出区域.
        // \param[in]index 区域的索引.
        // \param[in]indexNum 索引的数量.
        [DllImport(dllName, EntryPoint = "mvpSelectRegion", CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpSelectRegion(ref MvpRegionStruct regSrc, ref MvpRegionStruct regDst, ref int index, int indexNum);
        // 函数功能：选择区域.
        // \param[in]regSrc 输入区域.
        // \param[out]regDst 输出区域.
        // \param[in]index 区域的索引.
        // \param[in]indexNum 索引的数量.
        [DllImport(dllName, EntryPoint = "mvpSelectRegion", CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpSelectRegion(IntPtr regSrc, IntPtr regDst, ref int index, int indexNum);

        #endregion

        #region 算子 - 生成区域 - 矩形 - generated Geometries - Rectangle
        // 函数功能：生成矩形区域.
        // \param[out]regDst 矩形 区域.
        // \param[in]row1 矩形的左上角的行的坐标.
        // \param[in]column1 矩形的左上角的列的坐标.
        // \param[in]row2 矩形的右下角的行的坐标.
        // \param[in]column2 矩形的右下角的列的坐标.
        // \param[in]nRects 矩形的数量.
        [DllImport(dllName, EntryPoint = "mvpGenRectangle1", CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpGenRectangle1(ref MvpRegionStruct regDst, IntPtr row1, IntPtr column1, IntPtr row2, IntPtr column2, int nRects);
        // 函数功能：区域轮廓线.
        // \param[in]regSrc 输入区域.
        // \param[out]rows 轮廓线的行坐标.
        // \param[out]columns 轮廓线的列坐标.
        // \param[out]nPoints 待检测的数目.
        [DllImport(dllName, EntryPoint = "mvpGetRegionContour", CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpGetRegionContour(ref MvpRegionStruct regSrc, ref IntPtr rows, ref IntPtr columns, ref int nPoints);
        // 函数功能：区域轮廓线.
        // \param[in]regSrc 输入区域.
        // \param[out]rows 轮廓线的行坐标.
        // \param[out]columns 轮廓线的列坐标.
        // \param[out]nPoints 待检测的数目.
        [DllImport(dllName, EntryPoint = "mvpGetRegionContour", CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpGetRegionContour(IntPtr regSrc, ref IntPtr rows, ref IntPtr columns, ref int nPoints);
        // 函数功能：区域轮廓线.
        // \param[in]regSrc 输入区域.
        // \param[out]row 轮廓线的行坐标.
        // \param[out]columnBegin 轮廓线的列坐标起点.
        // \param[out]columnEnd 轮廓线的列坐标终点.
        // \param[out]nRuns 待检测的数目.
        [DllImport(dllName, EntryPoint = "mvpGetRegionRuns", CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpGetRegionRuns(ref MvpRegionStruct regSrc, ref IntPtr row, ref IntPtr columnBegin, ref IntPtr columnEnd, ref int nRuns);
        // 函数功能：区域轮廓线.
        // \param[in]regSrc 输入区域.
        // \param[out]row 轮廓线的行坐标.
        // \param[out]columnBegin 轮廓线的列坐标起点.
        // \param[out]columnEnd 轮廓线的列坐标终点.
        // \param[out]nRuns 待检测的数目
        [DllImport(dllName, EntryPoint = "mvpGetRegionRuns", CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpGetRegionRuns(IntPtr regSrc, ref IntPtr row, ref IntPtr columnBegin, ref IntPtr columnEnd, ref int nRuns);
        // 函数功能：生成区域轮廓线.
        // \param[out]regDst 生成目标区域.
        // \param[in]row 轮廓线的行坐标.
        // \param[in]columnBegin 轮廓线的列坐标起点.
        // \param[in]columnEnd 轮廓线的列坐标终点.
        // \param[in]nRuns 待检测的数目.
        [DllImport(dllName, EntryPoint = "mvpGenRegionRuns", CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpGenRegionRuns(ref MvpRegionStruct regDst, IntPtr row, IntPtr columnBegin, IntPtr columnEnd, int nRuns);
        // 区域的最小外接旋转矩形.
        // \param[in]regSrc 输入区域.
        // \param[out]row 矩形中心的行坐标.
        // \param[out]column 矩形中心的列坐标.
        // \param[out]phi 矩形的方向角度.
        // \param[out]length1 矩形的长轴长度.
        // \param[out]length2 矩形的短轴长度.
        // \param[out]nRegs 区域的数量.
        [DllImport(dllName, EntryPoint = "mvpSmallestRectangle2", CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpSmallestRectangle2(ref MvpRegionStruct regSrc, ref IntPtr row, ref IntPtr column, ref IntPtr phi, ref IntPtr length1, ref IntPtr length2, ref int nRegs);
        // 函数功能：生成旋转矩形区域.
        // \param[out]regDst 目标区域.
        // \param[in]row 矩形中心的行坐标.
        // \param[in]column 矩形中心的列坐标.
        // \param[in]phi 矩形的方向角度.
        // \param[in]length1 矩形的长轴长度.
        // \param[in]length2 矩形的短轴长度.
        // \param[in]nRects 生成的矩形的数量.
        [DllImport(dllName, EntryPoint = "mvpGenRectangle2", CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpGenRectangle2(ref MvpRegionStruct regDst, IntPtr row, IntPtr column, IntPtr phi, IntPtr length1, IntPtr length2, int nRects);

        #endregion
        #region 算子 - 集合运算 - Set Operations
        // 函数功能：计算两个区域的差集.
        // \param[in]regSrc1 输入的第一个区域.
        // \param[in]regSrc2 输入的第二个区域.
        // \param[out]regDst 输出区域.
        [DllImport(dllName, EntryPoint = "mvpDifference", CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpDifference(ref MvpRegionStruct regSrc1, ref MvpRegionStruct regSrc2, ref MvpRegionStruct regDst);
        #endregion
        #region 算子 - 区域形状变换 - Region Shape Transformation 
        // 函数功能：对输入区域进行形状转换（算子：shape_trans，halcon）.
        // \param[in]regSrc 输入区域.
        // \param[out]regDst 输出区域.
        // \param[in]type 形状变换类型.
        [DllImport(dllName, EntryPoint = "mvpShapeTrans", CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpShapeTrans(ref MvpRegionStruct regSrc, ref MvpRegionStruct regDst, int type);
        // 区域的填充.
        // \param[in]regSrc 输入区域.
        // \param[out]regDst 输出区域.
        [DllImport(dllName, EntryPoint = "mvpFillUp", CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpFillUp(ref MvpRegionStruct regSrc, ref MvpRegionStruct regDst);

        // 区域的填充.
        // \param[in]regSrc 输入区域.
        // \param[out]regDst 输出区域.
        // \param[in]feature 区域特征类型.
        // \param[in]min 区域特征最小值.
        // \param[in]max 区域特征最大值.
        [DllImport(dllName, EntryPoint = "mvpFillUpShape", CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpFillUpShape(ref MvpRegionStruct regSrc, ref MvpRegionStruct regDst, int feature, double min, double max);

        #endregion

        #region 算子 - 排序区域 - Sorting - sort_region

        // 函数功能：排序区域.
        // \param[in]regSrc 输入区域.
        // \param[out]regDst 输出区域.
        // \param[in]sortMode 排序类型：按照面积、宽度、高度、行坐标或者列坐标.
        // \param[in]order 排序的顺序：按照升序或者降序排序.
        // \param[in]rowOrCol 按照顺序（升序和降序）选取区域中第一个坐标的竖坐标或者横坐标.
        [DllImport(dllName, EntryPoint = "mvpSortRegion", CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpSortRegion(ref MvpRegionStruct regSrc, ref MvpRegionStruct regDst, int sortMode, int order, int rowOrCol);
        #endregion

        #region 算子 - 区域的划分 - Partition
        // 将给定的区域划分成等大小的矩形.
        // \param[in]regSrc 输入区域.
        // \param[out]regPartitioned 输出区域.
        // \param[in]width 分割出来矩形的目标宽度.
        // \param[in]height 分割出来矩形的目标高度.
        [DllImport(dllName, EntryPoint = "mvpPartitionRectangle", CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpPartitionRectangle(ref MvpRegionStruct regSrc, ref MvpRegionStruct regPartitioned, double width, double height);
        #endregion

        #region 算子 - 转换区域 - Transforming
        // 对输入区域进行仿射变换.
        // \param[in]regSrc 输入区域.
        // \param[out]regAffineTrans 输出区域.
        // \param[in]homMat 一个3 x 3的矩阵.
        // \param[in]interpolation 采用的插值方式.
        [DllImport(dllName, EntryPoint = "mvpAffineTransRegion", CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpAffineTransRegion(ref MvpRegionStruct regSrc, ref MvpRegionStruct regAffineTrans, ref MvpHomMatStruct homMat, int interpolation);

        // 缩放区域对象.
        // \param[in]regSrc 输入区域.
        // \param[out]regZoom 输出缩放区域.
        // \param[in]scaleWidth 缩放的宽度.
        // \param[in]scaleHeight 缩放的高度.
        [DllImport(dllName, EntryPoint = "mvpZoomRegion", CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpZoomRegion(ref MvpRegionStruct regSrc, ref MvpRegionStruct regZoom, float scaleWidth, float scaleHeight);
        #endregion

        #region 算子 - 区域链码特征 - Features 
        // 链码之凸区域.
        // \param[in]regSrc 输入区域.
        // \param[out]rows 输出凸区域.
        // \param[out]columns 输出凸区域列.
        // \param[out]nConvex 输出凸区域数量.
        [DllImport(dllName, EntryPoint = "mvpGetRegionConvex", CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpGetRegionConvex(ref MvpRegionStruct regSrc, ref IntPtr rows, ref IntPtr columns, ref int nConvex);

        // 提取区域的轮廓对应的多边形.
        // \param[in]regSrc 输入区域.
        // \param[in]tolerance 提取多边形容差大小.
        // \param[out]rows 多边形的顶点坐标.
        // \param[out]columns 多边形的顶点列.
        // \param[out]nPts 多边形顶点的数量.
        [DllImport(dllName, EntryPoint = "mvpGetRegionPolygon", CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpGetRegionPolygon(ref MvpRegionStruct regSrc, double tolerance, ref IntPtr rows, ref IntPtr columns, ref int nPts);
        #endregion

        #region 算子 - 域区和标记图像的转换 - Transformation
        // 函数功能：图像转换为标记图像.
        // \param[in]imgBin 输入图像.
        // \param[out]imgLabel 输出标记图像.
        [DllImport(dllName, EntryPoint = "mvpImageToLabel", CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpImageToLabel(ref MvpImageStruct imgBin, ref MvpImageStruct imgLabel);

        // 函数功能：标记图像转换为区域 （算子：label_to_region，Halcon）.
        // \param[in]imgLabel 输入标记图像.
        // \param[out]regDst 输出区域.
        [DllImport(dllName, EntryPoint = "mvpLabelToRegion", CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpLabelToRegion(ref MvpImageStruct imgLabel, ref MvpRegionStruct regDst);
        // 函数功能：区域转换换为标记图像 （算子：region_to_label ，Halcon）
        // \param[in]regSrc 输入区域.
        // \param[out]imgLabel 输出标记图像.
        #region mvpRegionToLabel 扩展版
        [DllImport(dllName, EntryPoint = "mvpRegionToLabel", CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpRegionToLabel(ref MvpRegionStruct regSrc, ref MvpImageStruct imgLabel);
        /// <summary>
        /// 函数功能：区域转换换为标记图像 （算子：region_to_label ，Halcon）
        /// </summary>
        /// <param name="regSrc">输入区域</param>
        /// <param name="imgLabel">标记转换后图像</param>
        /// <param name="type">标注类型（当前无类型选择，此处填0）</param>
        /// <param name="width">宽</param>
        /// <param name="height">高</param>
        [DllImport(dllName, EntryPoint = "mvpRegionToLabel", CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpRegionToLabel(ref MvpRegionStruct regSrc, ref MvpImageStruct imgLabel, int type, int width, int height);
        #endregion
        #endregion
        #region 算子 - 区域点 - Points in Fine-to-Coarse Matching
        // 提取所有区域的点.
        // \param[in]regSrc 输入区域.
        // \param[out]rows 输出区域行.
        // \param[out]columns 输出区域列.
        // \param[out]nPts 输出区域数量.
        [DllImport(dllName, EntryPoint = "mvpGetRegionPoints", CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpGetRegionPoints(ref MvpRegionStruct regSrc, ref IntPtr rows, ref IntPtr columns, ref int nPts);
        // 创建区域.
        // \param[out]regDst 目标区域.
        // \param[in]rows 区域内像素点行坐标.
        // \param[in]columns 区域内像素点列坐标.
        // \param[in]nPts 区域内像素个数.
        [DllImport(dllName, EntryPoint = "mvpGenRegionPoints", CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpGenRegionPoints(ref MvpRegionStruct regDst, ref short rows, ref short columns, int nPts);
        // 用于判断点是否属于区域.
        //row[in] 点的行坐标.
        //column[in] 点的列坐标.
        /* islnside[out] 结果是否属于区域.
           range(0,1),０表示不是区域，１表示是区域.
         */
        [DllImport(dllName, EntryPoint = "mvpTestRegionPoint", CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpTestRegionPoint(ref MvpRegionStruct regSrc, ref int row, ref int column, int nPts, ref int isInside);
        // 将给定的点从区域中删除.
        // \param[in]regSrc 输入区域.
        // \param[out]regDst 输出区域.
        // \param[in]row 点的行坐标.
        // \param[in]column 点的列坐标.
        [DllImport(dllName, EntryPoint = "mvpRemoveRegionPoint", CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpRemoveRegionPoint(ref MvpRegionStruct regSrc, ref MvpRegionStruct regDst, short row, short column);
        #endregion

        #region 算子 - 区域工具
        /// <summary>
        /// 创建区域句柄.
        /// </summary>
        /// <param name="imgHeight">图像高.</param>
        /// <param name="imgWidth">图像宽.</param>
        [DllImport(dllName, EntryPoint = "mvpCreateRegionHandle", CallingConvention = CallingConvention.StdCall)]
        public static extern IntPtr mvpCreateRegionHandle(int imgHeight, int imgWidth);
        /// <summary>
        /// 释放区域句柄.
        /// </summary>
        /// <param name="handle">Region句柄</param>
        [DllImport(dllName, EntryPoint = "mvpReleaseRegionHandle", CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpReleaseRegionHandle(ref IntPtr handle);
        /// <summary>
        /// 重置区域句柄（消除区域中所有像素点，输出区域为空）.
        /// </summary>
        /// <param name="handle">Region句柄</param>
        [DllImport(dllName, EntryPoint = "mvpResetRegionHandle", CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpResetRegionHandle(IntPtr handle);
        /// <summary>
        ///  创建一个空的Region区域.
        /// </summary>
        /// <param name="regObj">Region区域.</param>
        [DllImport(dllName, EntryPoint = "mvpCreateEmptyRegion", CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpCreateEmptyRegion(ref MvpRegionStruct regObj);

        /// <summary>
        /// 创建一个空的Region区域.
        /// </summary>
        /// <param name="regObj">regObj.</param>
        [DllImport(dllName, EntryPoint = "mvpCreateEmptyRegion", CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpCreateEmptyRegion(IntPtr regObj);

        /// <summary>
        /// 获取当前系统已分配Region的数量.
        /// </summary>
        /// <param name="number">当前内存中Region句柄的个数.</param>
        [DllImport(dllName, EntryPoint = "mvpGetHandleRegionsNumber", CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpGetHandleRegionsNumber(ref int number);
        #endregion
        #region 算子 - 生成区域 - 矩形 - Geometries - Rectangle
        // 函数功能：区域的最大内接矩形 （算子：inner_rectangle1 ， Halcon）.
        // \param[in]regSrc 输入区域.
        // \param[out]row1 矩形的左上角的行坐标.
        // \param[out]column1 矩形的左上角的列坐标.
        // \param[out]row2 矩形的右下角的行坐标.
        // \param[out]column2 矩形的右下角的列坐标.
        // \param[out]nRegs 内接矩形的数量.
        [DllImport(dllName, EntryPoint = "mvpInnerRectangle1", CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpInnerRectangle1(ref MvpRegionStruct regSrc, ref IntPtr row1, ref IntPtr column1, ref IntPtr row2, ref IntPtr column2, ref int nRegs);
        #endregion

        #region 算子 - 区域链码特征 - Features 
        // 求区域轮廓的长度.
        // \param[in]regSrc 输入区域.
        // \param[out]contLength 输出轮廓长度.
        // \param[out]nRegs 输出轮廓数量.
        [DllImport(dllName, EntryPoint = "mvpContlength", CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpContlength(ref MvpRegionStruct regSrc, ref IntPtr contLength, ref int nRegs);
        // 函数功能：区域的紧密度（算子：compactness ，Halcon）
        // \param[in]regSrc 输入区域
        // \param[out]compact 输出紧密度
        // \param[out]nRegs 输出区域的数量
        [DllImport(dllName, EntryPoint = "mvpCompactness", CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpCompactness(ref MvpRegionStruct regSrc, ref IntPtr compact, ref int nRegs);
        // 函数功能：区域的凸性.
        // \param[in]regSrc 输入区域.
        // \param[out]convexityy 输出凸性.
        // \param[out]nRegs 凸性区域数量.
        [DllImport(dllName, EntryPoint = "mvpConvexity", CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpConvexity(ref MvpRegionStruct regSrc, ref IntPtr convexityy, ref int nRegs);
        // 函数功能：区域的中心矩.
        // \param[in]regSrc 输入区域.
        // \param[out]m11 二阶中心矩.
        // \param[out]m20 二阶中心矩.
        // \param[out]m02 二阶中心矩.
        // \param[out]ia 区域的最大半轴长度.
        // \param[out]ib 区域的最小半轴长度.
        // \param[out]nRegs 区域的数量.
        [DllImport(dllName, EntryPoint = "mvpMomentsRegion2nd", CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpMomentsRegion2nd(ref MvpRegionStruct regSrc, ref IntPtr m11, ref IntPtr m20, ref IntPtr m02, ref IntPtr ia, ref IntPtr ib, ref int nRegs);
        // 函数功能：区域的二阶中心矩伸缩旋转不变特征.
        /* regSrc[in] 输入区域.
         * m11[out] 输出二阶中心矩.
         * m20[out] 输出二阶中心矩.
         * m02[out] 输出二阶中心矩.
         * nRegs[out] 区域的数量.
         */
        [DllImport(dllName, EntryPoint = "mvpMomentsRegion2ndInvar", CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpMomentsRegion2ndInvar(ref MvpRegionStruct regSrc, ref IntPtr m11, ref IntPtr m20, ref IntPtr m02, ref int nRegs);
        // 函数功能：区域的二阶中心矩的相对伸缩旋转不变特征.
        // \param[in]regSrc 输入区域.
        // \param[out]phi1 二阶中心矩第一特征.
        // \param[out]phi2 二阶中心矩第二特征.
        // \param[out]nRegs 区域的数量.
        [DllImport(dllName, EntryPoint = "mvpMomentsRegion2ndRelInvar", CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpMomentsRegion2ndRelInvar(ref MvpRegionStruct regSrc, ref IntPtr phi1, ref IntPtr phi2, ref int nRegs);
        // 函数功能：区域的三阶中心矩
        /* regSrc[in] 输入区域.
         * m21[out] 输出三阶中心矩.
         * m12[out] 输出三阶中心矩.
         * m03[out] 输出三阶中心矩.
         * m30[out] 输出三阶中心矩.
         * nRegs[out] 输出区域的数量.
         */
        [DllImport(dllName, EntryPoint = "mvpMomentsRegion3rd", CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpMomentsRegion3rd(ref MvpRegionStruct regSrc, ref IntPtr m21, ref IntPtr m12, ref IntPtr m03, ref IntPtr m30, ref int nRegs);
        // 函数功能：区域的三阶中心矩不变特征
        /* regSrc[in] 输入区域.
         * m21[out] 输出三阶中心矩.
         * m12[out] 输出三阶中心矩.
         * m03[out] 输出三阶中心矩.
         * m30[out] 输出三阶中心矩.
         * nRegs[out] 输出区域的数量.
         */
        [DllImport(dllName, EntryPoint = "mvpMomentsRegion3rdInvar", CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpMomentsRegion3rdInvar(ref MvpRegionStruct regSrc, ref IntPtr m21, ref IntPtr m12, ref IntPtr m03, ref IntPtr m30, ref int nRegs);
        // 函数功能：区域的中心矩.
        // \param[in]regSrc 输入区域.
        // \param[out]i1 输出中心矩.
        // \param[out]i2 输出中心矩.
        // \param[out]i3 输出中心矩.
        // \param[out]i4 输出中心矩.
        // \param[out]nRegs 输出中心矩的数量.
        [DllImport(dllName, EntryPoint = "mvpMomentsRegionCentral", CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpMomentsRegionCentral(ref MvpRegionStruct regSrc, ref IntPtr i1, ref IntPtr i2, ref IntPtr i3, ref IntPtr i4, ref int nRegs);
        // 函数功能：区域的中心矩不变特征.
        // \param[in]regSrc 输入区域.
        // \param[out]psi1 输出中心矩.
        // \param[out]psi2 输出中心矩.
        // \param[out]psi3 输出中心矩.
        // \param[out]psi4 输出中心矩.
        // \param[out]nRegs 输出中心矩的数量.
        [DllImport(dllName, EntryPoint = "mvpMomentsRegionCentralInvar", CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpMomentsRegionCentralInvar(ref MvpRegionStruct regSrc, ref IntPtr psi1, ref IntPtr psi2, ref IntPtr psi3, ref IntPtr psi4, ref int nRegs);
        // 函数功能：计算区域的矩形度.
        // \param[in]regSrc 输入区域.
        // \param[out]rectangularityy 区域矩形度.
        // \param[out]nRegs 区域的数量.
        [DllImport(dllName, EntryPoint = "mvpRectangularity", CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpRectangularity(ref MvpRegionStruct regSrc, ref IntPtr rectangularityy, ref int nRegs);
        // 函数功能：计算区域的最小周围长方形的高度宽度比.
        // \param[in]regSrc 输入区域.
        // \param[out]height 矩形的高度.
        // \param[out]width 矩形的宽度.
        // \param[out]ratio 矩形的高宽比.
        // \param[out]nRegs 区域的数量.
        [DllImport(dllName, EntryPoint = "mvpHeightWidthRatio", CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpHeightWidthRatio(ref MvpRegionStruct regSrc, ref IntPtr height, ref IntPtr width, ref IntPtr ratio, ref int nRegs);
        #endregion

        #region 算子 - 生成区域 - 圆形 - Generated Geometries - Circle
        // 函数功能：创建圆形区域.
        // \param[out]regDst 圆形区域.
        // \param[in]row 圆心的行坐标.
        // \param[in]column 圆心的列坐标.
        // \param[in]radius 圆的半径.
        // \param[in]nCircles 圆的数量.
        [DllImport(dllName, EntryPoint = "mvpGenCircle", CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpGenCircle(ref MvpRegionStruct regDst, ref double row, ref double column, ref double radius, int nCircles);
        // 函数功能：创建椭圆形的区域面.
        // \param[out]regDst 椭圆形的区域.
        // \param[in]row 椭圆形区域的中心坐标的行.
        // \param[in]column 椭圆形区域的中心坐标的列.
        // \param[in]phi 长半轴的方向.
        // \param[in]radius1 第一个半径.
        // \param[in]radius2 第二个半径.
        // \param[in]nEllipses 椭圆形区域的个数.
        [DllImport(dllName, EntryPoint = "mvpGenEllipse", CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpGenEllipse(ref MvpRegionStruct regDst, ref double row, ref double column, ref double phi, ref double radius1, ref double radius2, int nEllipses);
        // 函数功能：区域的最小外接圆.
        // \param[in]regSrc 输入区域.
        // \param[out]row 圆心的行坐标.
        // \param[out]column 圆心的列坐标.
        // \param[out]radius 圆的半径.
        // \param[out]nRegs 区域的数量.
        [DllImport(dllName, EntryPoint = "mvpSmallestCircle", CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpSmallestCircle(ref MvpRegionStruct regSrc, ref IntPtr row, ref IntPtr column, ref IntPtr radius, ref int nRegs);
        // 函数功能：区域的最大内接圆.
        // \param[in]regSrc 输入区域.
        // \param[out]row 圆心的行坐标.
        // \param[out]column 圆心的列坐标.
        // \param[out]radius 圆的半径.
        // \param[out]nRegs 区域的数量.
        [DllImport(dllName, EntryPoint = "mvpInnerCircle", CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpInnerCircle(ref MvpRegionStruct regSrc, ref IntPtr row, ref IntPtr column, ref IntPtr radius, ref int nRegs);
        #endregion

        #region 算子 - 区域链码特征扩展
        // 算子：区域的多个特征.
        // \param[in]regSrc 输入区域.
        // \param[in]features 区域特征.
        // \param[in]featuresNum 特征数量.
        // \param[out]value 提取的区域特征值.
        // \param[out]nRegs 区域数量.
        [DllImport(dllName, EntryPoint = "mvpRegionFeatures", CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpRegionFeatures(ref MvpRegionStruct regSrc, IntPtr features, int featuresNum, ref IntPtr value, ref int nRegs);
        #endregion

        #region 算子 - 连接区域 - Concatenation - concat_obj
        // 函数功能：连接两个区域集合.
        // \param[in]regSrc1 输入区域1.
        // \param[in]regSrc2 输入区域2.
        // \param[out]regConcat 输出连接区域.
        [DllImport(dllName, EntryPoint = "mvpConcatRegion", CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpConcatRegion(ref MvpRegionStruct regSrc1, ref MvpRegionStruct regSrc2, ref MvpRegionStruct regConcat);
        #endregion

        #region 算子 - 数学形态学操作 - Morphology  
        // 圆形膨胀处理.
        // \param[in]regSrc 输入区域.
        // \param[out]regDst 输出区域.
        // \param[in]radius 半径.
        [DllImport(dllName, EntryPoint = "mvpDilationCircle", CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpDilationCircle(ref MvpRegionStruct regSrc, ref MvpRegionStruct regDst, float radius);
        // 圆形腐蚀处理.
        // \param[in]regSrc 输入区域.
        // \param[out]regDst 输出区域.
        // \param[in]radius 半径.
        [DllImport(dllName, EntryPoint = "mvpErosionCircle", CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpErosionCircle(ref MvpRegionStruct regSrc, ref MvpRegionStruct regDst, float radius);
        // 圆形开操作 （先腐蚀后膨胀，用于除去较小的明亮细节并保持暗度和较大的亮度区域和形状相对不变，但可能会扩展暗区域）.
        // \param[in]regSrc 输入区域.
        // \param[out]regDst 输出区域.
        // \param[in]radius 半径.
        [DllImport(dllName, EntryPoint = "mvpOpeningCircle", CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpOpeningCircle(ref MvpRegionStruct regSrc, ref MvpRegionStruct regDst, float radius);
        // 圆形闭操作 （先膨胀后腐蚀，用于去除较小的暗细节，同时保持亮度和较大的暗区域和形状相对不变，但可能会扩展亮区域）.
        // \param[in]regSrc 输入区域.
        // \param[out]regDst 输出区域.
        // \param[in]radius 半径.
        [DllImport(dllName, EntryPoint = "mvpClosingCircle", CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpClosingCircle(ref MvpRegionStruct regSrc, ref MvpRegionStruct regDst, float radius);
        // 矩形膨胀. 
        // \param[in]regSrc 输入区域.
        // \param[out]regDst 输出区域.
        // \param[in]sWidth 核的宽度.
        // \param[in]sHeight 核的高度.
        [DllImport(dllName, EntryPoint = "mvpDilationRectangle1", CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpDilationRectangle1(ref MvpRegionStruct regSrc, ref MvpRegionStruct regDst, int sWidth, int sHeight);
        // 矩形腐蚀.
        // \param[in]regSrc 输入区域.
        // \param[out]regDst 输出区域.
        // \param[in]sWidth 核的宽度.
        // \param[in]sHeight 核的高度.
        [DllImport(dllName, EntryPoint = "mvpErosionRectangle1", CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpErosionRectangle1(ref MvpRegionStruct regSrc, ref MvpRegionStruct regDst, int sWidth, int sHeight);
        // 矩形开操作. 
        // \param[in]regSrc 输入区域.
        // \param[out]regDst 输出区域.
        // \param[in]sWidth 核的宽度.
        // \param[in]sHeight 核的高度.
        [DllImport(dllName, EntryPoint = "mvpOpeningRectangle1", CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpOpeningRectangle1(ref MvpRegionStruct regSrc, ref MvpRegionStruct regDst, int sWidth, int sHeight);
        // 矩形闭操作.
        // \param[in]regSrc 输入区域.
        // \param[out]regDst 输出区域.
        // \param[in]sWidth 核的宽度.
        // \param[in]sHeight 核的高度.
        [DllImport(dllName, EntryPoint = "mvpClosingRectangle1", CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpClosingRectangle1(ref MvpRegionStruct regSrc, ref MvpRegionStruct regDst, int sWidth, int sHeight);
        #endregion

        #region 算子 - 域区分水岭阈值域 - Threshold
        /// 
        /// 用阈值 可调减小区域面积. 将区域regSrc中灰度值大于等于minGray，小于等于maxGray的像素选出，其余部分剔除.
        /// \param[in]image 输入图像.
        /// \param[in]domain 测试区域.
        /// \param[in,out]regDst 区域.
        /// \param[in]minGray 灰度最小值.
        /// \param[in]maxGray 灰度最大值.
        /// 
        [DllImport(dllName, EntryPoint = "mvpThresholdDomain", CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpThresholdDomain(ref MvpImageStruct image, IntPtr domain, ref MvpRegionStruct regDst, int minGray, int maxGray);
        ///
        /// 选出灰度值变化区域.（输出为scr1 or scr2的区域）.
        /// \param[in]image 输入图像.
        /// \param[in]domain 测试区域.
        /// \param[in,out]regDst 区域.
        /// \param[in]maskWidth 均值和方差的矩阵宽度.
        /// \param[in]maskHeight 均值和方差矩阵高度.
        /// \param[in]stdDevScale 标准差乘因子.
        /// \param[in]absThreshold 绝对阈值.
        /// \param[in]lightOrDark 亮区域或者暗区域（分割方式选为：阈值MVP_THRESH_BINARY，反值MVP_THRESH_BINARY_INV.）
        /// 当lightOrDark 等于MVP_THRESH_BINARY这个临界时，选择区域是亮区域；
        /// 当lightOrDark等于MVP_THRESH_BINARY_INV这个临界时，选择区域是暗区域.
        /// 
        [DllImport(dllName, EntryPoint = "mvpVarThresholdDomain", CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpVarThresholdDomain(ref MvpImageStruct image, IntPtr domain, ref MvpRegionStruct regDst, int maskWidth, int maskHeight, double stdDevScale, int absThreshold, int lightOrDark);
        /// 
        /// 根据局部阀值选择图像的区域.
        /// \param[in]image 输入图像.
        /// \param[in]domain 测试区域.
        /// \param[in,out]regDst 区域.
        /// \param[in]maskWidth 均值和方差的矩阵宽度.
        /// \param[in]maskHeight 均值和方差矩阵高度.
        /// \param[in]stdDevScale 标准差乘因子.
        /// \param[in]lightOrDark 亮区域或者暗区域（分割方式选为：阈值MVP_THRESH_BINARY，反值MVP_THRESH_BINARY_INV.）
        /// 当lightOrDark 等于MVP_THRESH_BINARY这个临界时，选择区域是亮区域；
        /// 当lightOrDark等于MVP_THRESH_BINARY_INV这个临界时，选择区域是暗区域.
        /// 
        [DllImport(dllName, EntryPoint = "mvpLocalThresholdDomain", CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpLocalThresholdDomain(ref MvpImageStruct image, IntPtr domain, ref MvpRegionStruct regDst, int maskWidth, int maskHeight, double stdDevScale, int lightOrDark);
        /// 
        /// 使用动态阈值进行分割.
        /// \param[in]imgOrig 输入图像.
        /// \param[in]imgThreshold 输入图像.
        /// \param[in]domain 测试区域.
        /// \param[in,out]regDst 区域.
        /// \param[in]offset 偏移量.
        /// \param[in]lightOrDark 亮区域或者暗区域（分割方式选为：阈值MVP_THRESH_BINARY，反值MVP_THRESH_BINARY_INV.）
        /// 当lightOrDark 等于MVP_THRESH_BINARY这个临界时，选择区域是亮区域；
        /// 当lightOrDark等于MVP_THRESH_BINARY_INV这个临界时，选择区域是暗区域.
        /// 
        [DllImport(dllName, EntryPoint = "mvpDynThresholdDomain", CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpDynThresholdDomain(ref MvpImageStruct imgOrig, ref MvpImageStruct imgThreshold, IntPtr domain, ref MvpRegionStruct regDst, int offset, int lightOrDark);
        /// 
        /// 区域阈值分割 对二值图像进行阈值分割.
        /// \param[in]image 输入图像.
        /// \param[in]domain 测试区域.
        /// \param[in,out]regDst 区域.
        /// 
        [DllImport(dllName, EntryPoint = "mvpBinThresholdDomain", CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpBinThresholdDomain(ref MvpImageStruct image, IntPtr domain, ref MvpRegionStruct regDst);
        /// 
        /// 自动计算最优阈值并进行图像分割，返回Region.  
        /// \param[in]image 输入图像.
        /// \param[in]domain 测试区域.
        /// \param[in,out]regDst 区域.
        /// \param[in]method  二值法类型.
        /// \param[in]lightOrDark 亮区域或者暗区域.
        /// \param[out]usedThreshold 输出的分割的最优阈值.
        /// 
        [DllImport(dllName, EntryPoint = "mvpBinaryThresholdDomain", CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpBinaryThresholdDomain(ref MvpImageStruct image, IntPtr domain, ref MvpRegionStruct regDst, int method, int lightOrDark, ref int usedThreshold);
        #endregion

        #region 算子 - 区域清除与计数
        // 清除区域.
        // \param[in,out]regObj 待清除的区域.
        [DllImport(dllName, EntryPoint = "mvpClearRegion", CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpClearRegion(ref MvpRegionStruct regObj);
        // 清除区域.
        // \param[in,out]regObj 待清除的区域.
        [DllImport(dllName, EntryPoint = "mvpClearRegion", CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpClearRegion(IntPtr regObj);
        // 清除区域.
        // \param[in]regObj 待清除的区域.
        public static int mvpClearRegion(MvpRegionStruct regObj)
        {
            return mvpClearRegion(ref regObj);
        }
        // 统计区域集合中区域的数量.
        // \param[in]regObj 输入区域.
        // \param[out]number 区域的数量.
        [DllImport(dllName, EntryPoint = "mvpCountRegion", CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpCountRegion(ref MvpRegionStruct regObj, ref int number);
        #endregion

        #region 算子 - 区域方向 - Orientation
        // 函数功能：区域的主方向.
        /*
         * regSrc[in] 输入区域.
         * ra[out] 输出半长轴.
         * rb[out] 输出半短轴.
         * phi[out] 输出主方向.
         * nRegs[out] 输出区域的数量.
         */
        [DllImport(dllName, EntryPoint = "mvpEllipticAxis", CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpEllipticAxis(ref MvpRegionStruct regSrc, ref IntPtr ra, ref IntPtr rb, ref IntPtr phi, ref int nRegs);
        // 函数功能：区域的离心性、紧凑度和结构因子 .
        // \param[in]regSrc 输入区域.
        // \param[out]anisometry 输出离心性.
        // \param[out]bulkiness 输出区域的紧凑度.
        // \param[out]structureFactor 输出区域的结构因子.
        // \param[out]nRegs 输出区域的数量.
        [DllImport(dllName, EntryPoint = "mvpEccentricity", CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpEccentricity(ref MvpRegionStruct regSrc, ref IntPtr anisometry, ref IntPtr bulkiness, ref IntPtr structureFactor, ref int nRegs);
        // 函数功能：计算输入区域的边界到边界点的距离的最大和最小值、标准差.
        /* regSrc[in] 输入区域.
         * distance[out] 输出距离.
         * sigma[out] 输出标准差.
         * roundnesss[out] 输出区域的圆度 .
         * sides[out] 输出区域的边数.
         * nRegs[out] 输出区域的数量.
         */
        [DllImport(dllName, EntryPoint = "mvpRoundness", CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpRoundness(ref MvpRegionStruct regSrc, ref IntPtr distance, ref IntPtr sigma, ref IntPtr roundnesss, ref IntPtr sides, ref int nRegs);
        // 函数功能：计算输入区域连通区域和孔洞的数量.
        /* regSrc[in] 输入区域.
         * numConnected[out] 输出连通区域的数量.
         * numHoles[out] 输出孔洞的数量.
         * nRegs[out] 输出区域的数量.
         */
        [DllImport(dllName, EntryPoint = "mvpConnectAndHoles", CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpConnectAndHoles(ref MvpRegionStruct regSrc, ref IntPtr numConnected, ref IntPtr numHoles, ref int nRegs);
        // 函数功能：计算输入区域的孔洞的面积.
        /* regSrc[in] 输入区域.
         * area[out] 输出孔洞的面积.
         * nRegs[out] 输入区域的数量.
         */
        [DllImport(dllName, EntryPoint = "mvpAreaHoles", CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpAreaHoles(ref MvpRegionStruct regSrc, ref IntPtr area, ref int nRegs);
        // 函数功能：计算输入区域之间的最长距离（直径）和最长道路.
        /* regSrc[in] 输入区域.
         * row1[out] 第一个点的行坐标.
         * column1[out] 第一个点的列坐标.
         * row2[out] 第二个点的行坐标.
         * column2[out] 第二个点的列坐标.
         * diameter[out] 所选两点之间的区域的线段路径.
         * nRegs[out] 区域的数目.
         */
        [DllImport(dllName, EntryPoint = "mvpDiameterRegion", CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpDiameterRegion(ref MvpRegionStruct regSrc, ref IntPtr row1, ref IntPtr column1, ref IntPtr row2, ref IntPtr column2, ref IntPtr diameter, ref int nRegs);
        // 函数功能：区域的方向.
        // \param[in]regSrc 输入区域.
        // \param[out]phi 输出方向.
        // \param[out]nRegs 输出区域的数目.
        [DllImport(dllName, EntryPoint = "mvpOrientationRegion", CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpOrientationRegion(ref MvpRegionStruct regSrc, ref IntPtr phi, ref int nRegs);
        // 函数功能：确定Euler特性定义为每连通区域数减去孔的个数.
        /* regSrc[in] 输入区域.
         * eulerNumber[out] 输出Euler特性.
         * nRegs[out] 输出区域的数量.
         */
        [DllImport(dllName, EntryPoint = "mvpEulerNumber", CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpEulerNumber(ref MvpRegionStruct regSrc, ref IntPtr eulerNumber, ref int nRegs);
        #endregion

        #region 算子 - 区域扩展
        // 函数功能：区域写入文件.
        // \param[in]regSrc 输入区域.
        // \param[in]fileName 写入的文件名.
        [DllImport(dllName, EntryPoint = "mvpWriteRegion", CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpWriteRegion(ref MvpRegionStruct regSrc, string fileName);
        // 函数功能：读取区域.
        // \param[out]regObj 读取的区域.
        // \param[in]fileName 读取的文件名.
        [DllImport(dllName, EntryPoint = "mvpReadRegion", CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpReadRegion(ref MvpRegionStruct regObj, string fileName);
        // 函数功能:平移区域.
        // \param[in]regSrc 输入区域.
        // \param[out]regMoved 输出区域.
        // \param[in]row 区域中心点的行坐标.
        // \param[in]column 区域中心点的列坐标.
        [DllImport(dllName, EntryPoint = "mvpMoveRegion", CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpMoveRegion(ref MvpRegionStruct regSrc, ref MvpRegionStruct regMoved, int row, int column);
        // 函数功能:输出区域中的点的下标.
        /* regSrc[in] 输入区域.
         * row[in] 区域的行坐标.
         * column[in] 区域的列坐标.
         * index[out] 区域点指针.
         * indexNum[out] 区域点的指针数量.
         */
        [DllImport(dllName, EntryPoint = "mvpGetRegionIndex", CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpGetRegionIndex(ref MvpRegionStruct regSrc, int row, int column, ref IntPtr index, ref int indexNum);
        // 生成一个线段区域.
        // \param[out]regDst 输出生成的线段区域.
        // \param[in]beginRow 线段的起点的行坐标.
        // \param[in]beginCol 线段的起点的列坐标.
        // \param[in]endRow 线段的终点的行坐标.
        // \param[in]endCol 线段的终点的列坐标.
        // \param[in]nLines 线段的个数.
        [DllImport(dllName, EntryPoint = "mvpGenRegionLine", CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpGenRegionLine(ref MvpRegionStruct regDst, ref int beginRow, ref int beginCol, ref int endRow, ref int endCol, int nLines);
        // 生成多边形区域.
        // \param[out]regDst 输出生成的多边形区域.
        // \param[in]rows 多边形的顶点的行坐标.
        // \param[in]columns 多边形的顶点的列坐标.
        // \param[in]nPts 多边形的顶点的个数.
        [DllImport(dllName, EntryPoint = "mvpGenRegionPolygon", CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpGenRegionPolygon(ref MvpRegionStruct regDst, ref int rows, ref int columns, int nPts);
        // 函数功能：区域灰度特征.
        /* regions[in] 输入区域.
         * image[in] 输入图像.
         * mean[out] 输出灰度特征值中的灰度平均值.
         * deviation[out] 输出灰度特征值中的灰度标准差.
         * nRegs[out] 区域的数量.
         */
        [DllImport(dllName, EntryPoint = "mvpRegionIntensity", CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpRegionIntensity(ref MvpRegionStruct regions, ref MvpImageStruct image, ref IntPtr mean, ref IntPtr deviation, ref int nRegs);
        // 函数功能：区域灰度度级.
        /* regions[in] 输入区域.
         * image[in] 输入图像.
         * ra[out] 输出半长轴.
         * rb[out] 输出半短轴.
         * phi[out] 输出区域主轴与经过坐标原点的水平线的夹角.
         * nRegs[out] 区域的数量.
         */
        [DllImport(dllName, EntryPoint = "mvpEllipticAxisGray", CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpEllipticAxisGray(ref MvpRegionStruct regions, ref MvpImageStruct image, ref IntPtr ra, ref IntPtr rb, ref IntPtr phi, ref int nRegs);
        // 函数功能：区域内灰度直方图.
        /* regions[in] 输入区域.
         * image[in] 输入图像.
         * absoluteHisto[out] 区域内灰度值的绝对直方图.
         * relativeHisto[out] 区域内灰度值的相对直方图.
         * nVals[out] 绝对直方图和相对直方图的数量.
         */
        [DllImport(dllName, EntryPoint = "mvpRegionGrayHisto", CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpRegionGrayHisto(ref MvpRegionStruct regions, ref MvpImageStruct image, ref IntPtr absoluteHisto, ref IntPtr relativeHisto, ref int nVals);
        // 函数功能：区域的灰度极值.
        /* regions[in] 输入区域.
         * image[in] 输入图像.
         * percent[in] 旁边行和列贡献的百分比 (最小值 : 0.0).
         * minv[out] 输出最小值.
         * maxv[out] 输出最大值.
         * range[out] 输出灰度范围.
         * nRegs[out] 输出区域的数量.
         */
        [DllImport(dllName, EntryPoint = "mvpMinMaxGray", CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpMinMaxGray(ref MvpRegionStruct regions, ref MvpImageStruct image, double percent, ref IntPtr minv, ref IntPtr maxv, ref IntPtr range, ref int nRegs);
        // 函数功能：区域的灰度熵和各向异性.
        /* regions[in] 输入区域.
         * image[in] 输入图像.
         * entropy[out] 输出灰度熵.（如果灰度值总频率为0，且指数为0时，按0计算）
         * anisotropy[out] 输出各向异性.
         * nRegs[out] 输出区域的数量.
         */
        [DllImport(dllName, EntryPoint = "mvpEntropyGray", CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpEntropyGray(ref MvpRegionStruct regions, ref MvpImageStruct image, ref IntPtr entropy, ref IntPtr anisotropy, ref int nRegs);
        // 函数功能：区域内灰度值的平面矩.
        /* regions[in] 输入区域.
         * image[in] 输入图像.
         * mRow[out] 输出行阶矩.
         * mCol[out] 输出列阶矩.
         * alpha[out] 输出主轴与 （ X -axis) 的角度.
         * beta[out] 输出行二阶矩、列阶矩.
         * mean[out] 输出平均灰度值.
         * nRegs[out] 输出区域的数量.
         */
        [DllImport(dllName, EntryPoint = "mvpMomentsGrayPlane", CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpMomentsGrayPlane(ref MvpRegionStruct regions, ref MvpImageStruct image, ref IntPtr mRow, ref IntPtr mCol, ref IntPtr alpha, ref IntPtr beta, ref IntPtr mean, ref int nRegs);
        // 函数功能：近似观察值的线性平面的灰色值.
        /* regions[in] 输入区域.
         * image[in] 输入图像.
         * deviation[out] 输出近似观察值的线性平面的灰色值的偏移量.
         * nRegs[out] 输出区域的数量.
         */
        [DllImport(dllName, EntryPoint = "mvpPlaneDeviation", CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpPlaneDeviation(ref MvpRegionStruct regions, ref MvpImageStruct image, ref IntPtr deviation, ref int nRegs);
        // 函数功能：计算灰度图像中的监管区域的特征.
        /* regions[in] 输入区域.
         * image[in] 输入图像.
         * features[in] 特征值指针.
         * featuresNum[in] 特征值个数.
         * value[out] 输出特征值.
         * nRegs[out] 输出区域的数量.  
         */
        [DllImport(dllName, EntryPoint = "mvpGrayFeatures", CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpGrayFeatures(ref MvpRegionStruct regions, ref MvpImageStruct image, IntPtr features, int featuresNum, ref IntPtr value, ref int nRegs);
        // 函数功能：获取区域的投影.
        /* regions[in] 输入区域.
         * image[in] 输入图像.
         * mode[in] 投影模式.
         * horProjection[out] 输出水平投影.
         * vertProjection[out] 输出垂直投影
         * nHors[out] 水平投影个数.
         * nVers[out] 垂直投影个数.
         */
        [DllImport(dllName, EntryPoint = "mvpGrayProjections", CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpGrayProjections(ref MvpRegionStruct regions, ref MvpImageStruct image, int mode, ref IntPtr horProjection, ref IntPtr vertProjection, ref int nHors, ref int nVers);
        // 函数功能:根据选定区域颜色进行绘画.
        // \param[in]regions 输入区域.
        // \param[in]image 输入图像.
        // \param[out]imageResult 输出区域图像.
        // \param[in]grayValue 灰度填充值.
        // \param[in]grayValueNum 灰度绘制中填充区域的个数.
        // \param[in]type 输出结果图像的颜色类型.
        [DllImport(dllName, EntryPoint = "mvpPaintRegion", CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpPaintRegion(ref MvpRegionStruct regions, ref MvpImageStruct image, ref MvpImageStruct imageResult, int[] grayValue, int grayValueNum, int type);
        // 函数功能：计算区域指定点的最大和最小距离.
        // \param[in]region 输入区域.
        // \param[in]row 指定点在行上的坐标.
        // \param[in]column 指定点在列上的坐标.
        // \param[in]nPts 指定点的个数
        // \param[out]distanceMin 区域指定点的最小距离.
        // \param[out]distanceMax 区域指定点的最大距离.
        [DllImport(dllName, EntryPoint = "mvpDistancePr", CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpDistancePr(ref MvpRegionStruct region, ref double row, ref double column, int nPts, ref IntPtr distanceMin, ref IntPtr distanceMax);
        // 函数功能：执行区域内部的填充.
        // \param[in,out]region 待填充的图像.
        // \param[in]regions 区域.
        // \param[in]grayValue 灰度填充值.
        // \param[in]grayValueNum 灰度绘制中填充区域的个数.
        // \param[in]type 输出图像的类型.
        [DllImport(dllName, EntryPoint = "mvpOverpaintRegion", CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpOverpaintRegion(ref MvpImageStruct region, ref MvpRegionStruct regions, IntPtr grayValue, int grayValueNum, int type);
        // 函数功能：通过区域生成轮廓.
        // \param[out]contour 轮廓对象.
        // \param[in]region 连通区域.
        // \param[in]mode 定义轮廓的生成方式.
        [DllImport(dllName, EntryPoint = "mvpGenRegionContourXld", CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpGenRegionContourXld(ref MvpContourStruct contour, ref MvpRegionStruct region, int mode);
        // 功能：区域句柄元数据清零.
        // \param[in]buff 输入区域.
        [DllImport(dllName, EntryPoint = "mvpClearRegionTuple", CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpClearRegionTuple(IntPtr buff);
        // 返回系统当前所占用的Region句柄对象的内存大小.
        // \param[out]size 输出Region对象所占内存大小.
        [DllImport(dllName, EntryPoint = "mvpGetRegionMemSize", CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpGetRegionMemSize(ref ulong size);
        // 函数功能：区域映射(区域映射之后的区域数量会发生变化，可以使用函数mvpGetRegionNum(const RegionH *regObj,int *Num) 获得映射之后的区域面积.
        // \param[in]regSrc 输入映射区域.
        // \param[out]regDst 输出映射后区域.
        [DllImport(dllName, EntryPoint = "mvpMappingRegion", CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpMappingRegion(ref MvpRegionStruct regSrc, ref MvpRegionStruct regDst);
        // 函数功能：获取符合指定形状的区域.
        // \param[in]regions 输入区域.
        // \param[in]pattern 检测目标区域.
        // \param[out]selectedRegions 选择的区域.
        // \param[in]feature 形状特征.
        // \param[in]min 特征的最小值.
        // \param[in]max 特征的最大值.
        [DllImport(dllName, EntryPoint = "mvpSelectShapeProto", CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpSelectShapeProto(ref MvpRegionStruct regions, ref MvpRegionStruct pattern, ref MvpRegionStruct selectedRegions, int feature, float min, float max);
        #endregion
        #region 算子 - 处理域区 Handling Regions of Interest 
        // 函数功能：完全覆盖输入图像的关注区域.
        // \param[in]imgSrc 输入图像.
        // \param[out]imgDst 输出图像.
        [DllImport(dllName, EntryPoint = "mvpFullDomain", CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpFullDomain(ref MvpImageStruct imgSrc, ref MvpImageStruct imgDst);
        // 获取图像的关注域.
        // \param[in]imgSrc 输入图像.
        // \param[out]domain 输出区域.
        [DllImport(dllName, EntryPoint = "mvpGetDomain", CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpGetDomain(ref MvpImageStruct imgSrc, ref MvpRegionStruct domain);
        // 函数功能：在图像上产生一个关注域.
        // \param[in]imgSrc 输入图像.
        // \param[out]imgDst 输出图像.
        // \param[in]row1 矩形左上角的行坐标.
        // \param[in]column1 矩形左上角的列坐标.
        // \param[in]row2 矩形右下角的行坐标.
        // \param[in]column2 矩形右下角的列坐标.
        [DllImport(dllName, EntryPoint = "mvpRectangle1Domain", CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpRectangle1Domain(ref MvpImageStruct imgSrc, ref MvpImageStruct imgDst, int row1, int column1, int row2, int column2);
        // 函数功能：改变图像的区域.
        // \param[in]imgSrc 输入图像.
        // \param[in]regSrc 输入区域.
        // \param[out]imgDst 输出图像.
        [DllImport(dllName, EntryPoint = "mvpChangeDomain", CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpChangeDomain(ref MvpImageStruct imgSrc, ref MvpRegionStruct regSrc, ref MvpImageStruct imgDst);
        #endregion 
        #region 算子 - 搜索域区 - fine to coarse matching 
        // 函数功能：计算输入区域的补集（用于求外边界）.
        // \param[in]regions 输入区域.
        // \param[out]regionComplements 输出区域.
        [DllImport(dllName, EntryPoint = "mvpComplement", CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpComplement(ref MvpRegionStruct regions, ref MvpRegionStruct regionComplements);
        // 函数功能：镜像区域.
        // \param[in]regions 输入区域.
        // \param[out]regionMirrors 输出区域.
        // \param[in]mode 镜像的模式.
        // \param[in]widthHeight 高度或宽度类型.
        [DllImport(dllName, EntryPoint = "mvpMirrorRegion", CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpMirrorRegion(ref MvpRegionStruct regions, ref MvpRegionStruct regionMirrors, int mode, int widthHeight);
        // 函数功能：生成网格区域.
        // \param[out]regionGrid 输出区域.
        // \param[in]rowSteps 输入网格的行步长.
        // \param[in]columnSteps 输入网格的列步长.
        // \param[in]type 输出网格的类型：顶点（vertices）和交叉（crossing）.
        // \param[in]width 图像的宽度.
        // \param[in]height 图像的高度.
        [DllImport(dllName, EntryPoint = "mvpGenGridRegion", CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpGenGridRegion(ref MvpRegionStruct regionGrid, float rowSteps, float columnSteps, int type, int width, int height);
        #endregion
        #region 算子 - 掩膜ROI
        // 创建空的掩膜ROI.
        // 用于给MaskRoi对象分配内存空间.
        [DllImport(dllName, EntryPoint = "mvpCreateEmptyMaskRoi", CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpCreateEmptyMaskRoi(ref MvpMaskRoi maskRoi);

        /**
         * \brief 区域转换为掩膜.
         * \param[in] region	输入区域.
         * \param[in] height		    掩膜高度.
         * \param[in] width		    掩膜宽度.
         * \param[out] mvpMaskRoi		输出ROI掩膜.
         */
        [DllImport(dllName, EntryPoint = "mvpRegionToMaskRoi", CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpRegionToMaskRoi(ref MvpRegionStruct region, int height, int width, ref MvpMaskRoi mvpMaskRoi);
        /// <summary>
        /// 释放内存.
        /// 用来给MaskRoi对象释放内存.
        /// </summary>
        /// <param name="maskRoi">掩膜ROI.</param>
        [DllImport(dllName, EntryPoint = "mvpReleaseMaskRoi", CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpReleaseMaskRoi(ref MvpMaskRoi maskRoi);
        #endregion
        #region 算子 - 区域比较
        /// 
        /// 区域的比较 判断输入区域集合中的区域是否相等.
        /// \param[in]region1 第一个区域.
        /// \param[in]region2 第二个区域.
        /// \param[out]isEqual 表示区域是否相等，相等返回１，不相等返回０.
        /// \param[in]length 区域的数量.
        [DllImport(dllName, EntryPoint = "mvpTestEqualRegion", CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpTestEqualRegion(ref MvpRegionStruct region1, ref MvpRegionStruct region2, ref IntPtr isEqual, ref int length);
        /// 
        /// 计算两个输入区域的距离和最小距离的点.
        /// \param[in]region1 输入第一个区域.
        /// \param[in]region2 输入第二个区域.
        /// \param[out]minDistance 最小点的距离.
        /// \param[out]row1 第一个区域中离第二个区域的距离最近点的行坐标.
        /// \param[out]column1 第一个区域中离第二个区域的距离最近点的列坐标.
        /// \param[out]row2 第二个区域中离第一个区域的距离最近点的行坐标.
        /// \param[out]column2 第二个区域中离第一个区域的距离最近点的列坐标.
        /// \param[in]length 区域的数量.
        /// @brief mvpDistanceRrMin 计算最小距离和最小距离的点.
        /// 
        [DllImport(dllName, EntryPoint = "mvpDistanceRrMin", CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpDistanceRrMin(ref MvpRegionStruct region1, ref MvpRegionStruct region2, ref IntPtr minDistance, ref IntPtr row1, ref IntPtr column1, ref IntPtr row2, ref IntPtr column2, ref int length);
        /// 
        /// 自动阈值分割区域. 
        /// \param[in]image 输入图像.
        /// \param[in,out]regDst 输出区域.
        /// \param[in]sigma 噪声类型参数.
        /// 
        [DllImport(dllName, EntryPoint = "mvpAutoThreshold", CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpAutoThreshold(ref MvpImageStruct image, ref MvpRegionStruct regDst, double sigma);
        #endregion
        #region 算子 - 区域扩展
        // 生成填充的多边形区域.
        // \param[out]region 输出生成的多边形区域.
        // \param[in]rows 多边形的顶点的行坐标.
        // \param[in]column 多边形的顶点的列坐标.
        // \param[in]nPts 多边形的顶点的个数.
        [DllImport(dllName, EntryPoint = "mvpGenRegionPolygonFilled", CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpGenRegionPolygonFilled(ref MvpRegionStruct region, ref float rows, ref float column, int nPts);
        /**
         *  将图像转换为区域，扩展算子mvpRegion1、mvpRegion2、mvpRegion3、mvpRectangularity、mvpDilationRectangle1、mvpErosionRectangle1、mvpOpeningRectangle1、mvpClosingRectangle1用到mvpSmallestRectangle.
         * \param[in] imgSrc 输入图像.
         * \param[out] row1		最小外接矩形的左上角行坐标.
         * \param[out] column1		最小外接矩形的左上角列坐标.
         * \param[out] row2		最小外接矩形的右下角行坐标.
         * \param[out] column2		最小外接矩形的右下角列坐标.
         * \return					MVP_STATUS_OK	操作成功.
         */
        [DllImport(dllName1, EntryPoint = "mvpSmallestRectangle", CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpSmallestRectangle(ref MvpImageStruct imgSrc, out int row1, out int column1, out int row2, out int column2);
        /**
         * 区域变成骨架部分.
         * \param[in]  region		 区域集合.
         * \param[out] skeleton      骨架.
         * \return 返回值信息状态，使用返回值与`#MvpStatusType`进行比对，等于0则正常无误，小于0则请查阅文档查错.
         */
        [DllImport(dllName, EntryPoint = "mvpSkeleton", CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpSkeleton(ref MvpRegionStruct region, ref MvpRegionStruct skeleton);

        /**
         * 区域边缘.
         * \param[in]  region		 区域集合.
         * \param[out] skeleton      区域边缘.
         * \param[in]  boundaryType  区域边缘类型.
         * \return 返回值信息状态，使用返回值与`#MvpStatusType`进行比对，等于0则正常无误，小于0则请查阅文档查错.
        */
        [DllImport(dllName, EntryPoint = "mvpBoundary", CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpBoundary(ref MvpRegionStruct region, ref MvpRegionStruct skeleton, int boundaryType);

        /**
         * 函数功能： 计算点（边界点）和线段的距离.
         * @param[in]  region			区域集合.
         * @param[in]  row1				线段的第一个端点的行坐标集合.
         * @param[in]  column1			线段的第一个端点的列坐标集合.
         * @param[in]  row2				线段的第二个端点的行坐标集合.
         * @param[in]  column2			线段的第二个端点的列坐标集合.
         * @param[in]  nLine			线段的数量.
         * @param[out] distanceMin      点（边界点）和线段的最小距离.
         * @param[out] distanceMax      点（边界点）和线段的最大距离.
         * @note 若将region参数和返回值distanceMin,distanceMax对应的申请内存大小视为N,则row1,column1,row2,column2对应的申请内存大小应为N*nLine.
         * @return 返回值信息状态，使用返回值与`#MvpStatusType`进行比对，等于0则正常无误，小于0则请查阅文档查错.
        */
        [DllImport(dllName, EntryPoint = "mvpDistanceLr", CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpDistanceLr(ref MvpRegionStruct region, ref double row1, ref double column1, ref double row2, ref double column2, int nLine, ref IntPtr distanceMin, ref IntPtr distanceMax);

        #endregion
    }
}
