/*
 * Wraps native image operations from MvpArithmeticApi. Each method turns its MvpImage arguments
 * into MvpImageStruct values with GetImageStruct, hands them by ref to one native routine, then
 * copies the destination struct back into the managed destination with Update. Sources are kept
 * reachable with GC.KeepAlive until the native call has returned. Failures are never thrown here:
 * the native status comes back cast to ErrorInfoEnum, so callers must check it. The ref on image
 * parameters would let a method replace the caller's reference, but no method here reassigns one.
 */
using MelvaRa.Common;
using MelvaRa.Common.Params;
using System;

namespace MelvaRa.MvpArithmetic
{
    /// <summary>
    /// 图像运算工具类
    /// </summary>
    public class MvpArithmeticTool
    {
        /// <summary>
        /// 两图像差的绝对值
        /// </summary>
        public ErrorInfoEnum mvpAbsDiffImage(ref MvpImage imgSrc1, ref MvpImage imgSrc2, ref MvpImage imgDst, float mult)
        {
            // Struct snapshots of all three images are taken before the call; the destination
            // snapshot is passed by ref, so whatever the native routine writes into it is what
            // Update later copies back.
            MvpImageStruct src1Tmp = imgSrc1.GetImageStruct();
            MvpImageStruct src2Tmp = imgSrc2.GetImageStruct();
            MvpImageStruct dstTmp = imgDst.GetImageStruct();
            int ret = MvpArithmeticApi.mvpAbsDiffImage(ref src1Tmp, ref src2Tmp, ref dstTmp, mult);
            // Update runs whatever ret says, so after a failed call imgDst still receives whatever
            // the native routine left in the struct.
            imgDst.Update(dstTmp);
            // KeepAlive keeps the source objects reachable up to this point, so the collector
            // cannot finalize them while native code is still working from the structs taken from
            // them.
            GC.KeepAlive(imgSrc1);
            GC.KeepAlive(imgSrc2);
            // The int status is cast to ErrorInfoEnum unchanged; a value the enum does not name
            // still passes through as a plain number.
            return (ErrorInfoEnum)ret;
        }

        /// <summary>
        /// 两图像相加
        /// </summary>
        public ErrorInfoEnum mvpAddImage(ref MvpImage imgSrc1, ref MvpImage imgSrc2, ref MvpImage imgDst, float mult, float add)
        {
            MvpImageStruct src1Tmp = imgSrc1.GetImageStruct();
            MvpImageStruct src2Tmp = imgSrc2.GetImageStruct();
            MvpImageStruct dstTmp = imgDst.GetImageStruct();
            // Same sequence as the absolute difference above, with both mult and add forwarded as
            // given; nothing on this side checks their range.
            int ret = MvpArithmeticApi.mvpAddImage(ref src1Tmp, ref src2Tmp, ref dstTmp, mult, add);
            imgDst.Update(dstTmp);
            GC.KeepAlive(imgSrc1);
            GC.KeepAlive(imgSrc2);
            return (ErrorInfoEnum)ret;
        }

        /// <summary>
        /// 两图像相除
        /// </summary>
        public ErrorInfoEnum mvpDivImage(ref MvpImage imgSrc1, ref MvpImage imgSrc2, ref MvpImage imgDst, float mult, float add)
        {
            MvpImageStruct src1Tmp = imgSrc1.GetImageStruct();
            MvpImageStruct src2Tmp = imgSrc2.GetImageStruct();
            MvpImageStruct dstTmp = imgDst.GetImageStruct();
            // The scale and offset reach the native routine as floats; this wrapper reads no pixel
            // values, so everything about the quotient is computed natively.
            int ret = MvpArithmeticApi.mvpDivImage(ref src1Tmp, ref src2Tmp, ref dstTmp, mult, add);
            imgDst.Update(dstTmp);
            GC.KeepAlive(imgSrc1);
            GC.KeepAlive(imgSrc2);
            return (ErrorInfoEnum)ret;
        }

        /// <summary>
        /// 两图像逐像素取最大值
        /// </summary>
        public ErrorInfoEnum mvpMaxImage(ref MvpImage imgSrc1, ref MvpImage imgSrc2, ref MvpImage imgDst)
        {
            MvpImageStruct src1Tmp = imgSrc1.GetImageStruct();
            MvpImageStruct src2Tmp = imgSrc2.GetImageStruct();
            MvpImageStruct dstTmp = imgDst.GetImageStruct();
            // Only the two sources and the destination reach the native routine; unlike add,
            // subtract, multiply and divide there is no scale or offset.
            int ret = MvpArithmeticApi.mvpMaxImage(ref src1Tmp, ref src2Tmp, ref dstTmp);
            imgDst.Update(dstTmp);
            GC.KeepAlive(imgSrc1);
            GC.KeepAlive(imgSrc2);
            return (ErrorInfoEnum)ret;
        }

        /// <summary>
        /// 两图像逐像素取最小值
        /// </summary>
        public ErrorInfoEnum mvpMinImage(ref MvpImage imgSrc1, ref MvpImage imgSrc2, ref MvpImage imgDst)
        {
            MvpImageStruct src1Tmp = imgSrc1.GetImageStruct();
            MvpImageStruct src2Tmp = imgSrc2.GetImageStruct();
            MvpImageStruct dstTmp = imgDst.GetImageStruct();
            int ret = MvpArithmeticApi.mvpMinImage(ref src1Tmp, ref src2Tmp, ref dstTmp);
            imgDst.Update(dstTmp);
            // Both sources are kept alive but not the destination, because imgDst is used by
            // Update after the call and so is reachable anyway.
            GC.KeepAlive(imgSrc1);
            GC.KeepAlive(imgSrc2);
            return (ErrorInfoEnum)ret;
        }

        /// <summary>
        /// 两图像相乘
        /// </summary>
        public ErrorInfoEnum mvpMultImage(ref MvpImage imgSrc1, ref MvpImage imgSrc2, ref MvpImage imgDst, float mult, float add)
        {
            MvpImageStruct src1Tmp = imgSrc1.GetImageStruct();
            MvpImageStruct src2Tmp = imgSrc2.GetImageStruct();
            MvpImageStruct dstTmp = imgDst.GetImageStruct();
            // mult and add are forwarded positionally after the three image structs, in the same
            // order as in mvpAddImage and mvpSubImage.
            int ret = MvpArithmeticApi.mvpMultImage(ref src1Tmp, ref src2Tmp, ref dstTmp, mult, add);
            imgDst.Update(dstTmp);
            GC.KeepAlive(imgSrc1);
            GC.KeepAlive(imgSrc2);
            return (ErrorInfoEnum)ret;
        }

        /// <summary>
        /// 两图像相减
        /// </summary>
        public ErrorInfoEnum mvpSubImage(ref MvpImage imgSrc1, ref MvpImage imgSrc2, ref MvpImage imgDst, float mult, float add)
        {
            MvpImageStruct src1Tmp = imgSrc1.GetImageStruct();
            MvpImageStruct src2Tmp = imgSrc2.GetImageStruct();
            MvpImageStruct dstTmp = imgDst.GetImageStruct();
            // The first source comes first in the native call as well, so swapping imgSrc1 and
            // imgSrc2 changes which image is subtracted from which.
            int ret = MvpArithmeticApi.mvpSubImage(ref src1Tmp, ref src2Tmp, ref dstTmp, mult, add);
            imgDst.Update(dstTmp);
            GC.KeepAlive(imgSrc1);
            GC.KeepAlive(imgSrc2);
            return (ErrorInfoEnum)ret;
        }

        /// <summary>
        /// 两图像相减（溢出处理模式）
        /// </summary>
        public ErrorInfoEnum mvpSubImageModel(ref MvpImage imgSrc1, ref MvpImage imgSrc2, ref MvpImage imgDst, int overFlowModel)
        {
            MvpImageStruct src1Tmp = imgSrc1.GetImageStruct();
            MvpImageStruct src2Tmp = imgSrc2.GetImageStruct();
            MvpImageStruct dstTmp = imgDst.GetImageStruct();
            // overFlowModel takes the place of mult and add and is forwarded as a plain int with
            // no check of its value on this side.
            int ret = MvpArithmeticApi.mvpSubImageModel(ref src1Tmp, ref src2Tmp, ref dstTmp, overFlowModel);
            imgDst.Update(dstTmp);
            GC.KeepAlive(imgSrc1);
            GC.KeepAlive(imgSrc2);
            return (ErrorInfoEnum)ret;
        }

        /// <summary>
        /// 图像取绝对值
        /// </summary>
        public ErrorInfoEnum mvpAbsImage(ref MvpImage imgSrc, ref MvpImage imgDst)
        {
            MvpImageStruct srcTmp = imgSrc.GetImageStruct();
            MvpImageStruct dstTmp = imgDst.GetImageStruct();
            // Single-source operations follow the same pattern as the two-source ones, with a
            // single KeepAlive for the one source.
            int ret = MvpArithmeticApi.mvpAbsImage(ref srcTmp, ref dstTmp);
            imgDst.Update(dstTmp);
            GC.KeepAlive(imgSrc);
            return (ErrorInfoEnum)ret;
        }

        /// <summary>
        /// 二项式滤波
        /// </summary>
        public ErrorInfoEnum mvpBinomialFilter(ref MvpImage imgSrc, ref MvpImage imgDst, int maskHeight, int maskWidth)
        {
            MvpImageStruct srcTmp = imgSrc.GetImageStruct();
            MvpImageStruct dstTmp = imgDst.GetImageStruct();
            // Mask height comes before mask width here, in both the parameters and the native
            // call; mvpEmphasize takes width first, so the two cannot share an argument order.
            int ret = MvpArithmeticApi.mvpBinomialFilter(ref srcTmp, ref dstTmp, maskHeight, maskWidth);
            imgDst.Update(dstTmp);
            GC.KeepAlive(imgSrc);
            return (ErrorInfoEnum)ret;
        }

        /// <summary>
        /// Canny边缘幅度
        /// </summary>
        public ErrorInfoEnum mvpCannyAmp(ref MvpImage imgSrc, ref MvpImage imgDst, double lowThreshold, double highThreshold, int l2gradient)
        {
            MvpImageStruct srcTmp = imgSrc.GetImageStruct();
            MvpImageStruct dstTmp = imgDst.GetImageStruct();
            // The two thresholds are doubles, and l2gradient is an int rather than a bool; all
            // three are forwarded unchanged.
            int ret = MvpArithmeticApi.mvpCannyAmp(ref srcTmp, ref dstTmp, lowThreshold, highThreshold, l2gradient);
            imgDst.Update(dstTmp);
            GC.KeepAlive(imgSrc);
            return (ErrorInfoEnum)ret;
        }

        /// <summary>
        /// 图像锐化
        /// </summary>
        public ErrorInfoEnum mvpEmphasize(ref MvpImage imgSrc, ref MvpImage imgDst, int maskWidth, int maskHeight, float factor)
        {
            MvpImageStruct srcTmp = imgSrc.GetImageStruct();
            MvpImageStruct dstTmp = imgDst.GetImageStruct();
            // Width precedes height in both this method's parameters and the native call, with
            // factor appended as a float.
            int ret = MvpArithmeticApi.mvpEmphasize(ref srcTmp, ref dstTmp, maskWidth, maskHeight, factor);
            imgDst.Update(dstTmp);
            GC.KeepAlive(imgSrc);
            return (ErrorInfoEnum)ret;
        }

        /// <summary>
        /// 直方图均衡化
        /// </summary>
        public ErrorInfoEnum mvpEquHistoImage(ref MvpImage imgSrc, ref MvpImage imgDst)
        {
            MvpImageStruct srcTmp = imgSrc.GetImageStruct();
            MvpImageStruct dstTmp = imgDst.GetImageStruct();
            // No parameters besides the two images; the destination struct is still passed by ref
            // and written back as in every other method.
            int ret = MvpArithmeticApi.mvpEquHistoImage(ref srcTmp, ref dstTmp);
            imgDst.Update(dstTmp);
            GC.KeepAlive(imgSrc);
            return (ErrorInfoEnum)ret;
        }

        /// <summary>
        /// 高斯滤波
        /// </summary>
        public ErrorInfoEnum mvpGaussImage(ref MvpImage imgSrc, ref MvpImage imgDst, int maskHeight, int maskWidth, float sigma1, float sigma2)
        {
            MvpImageStruct srcTmp = imgSrc.GetImageStruct();
            MvpImageStruct dstTmp = imgDst.GetImageStruct();
            // The mask height and width come first, then sigma1 and sigma2, all forwarded as given
            // with no range check here.
            int ret = MvpArithmeticApi.mvpGaussImage(ref srcTmp, ref dstTmp, maskHeight, maskWidth, sigma1, sigma2);
            imgDst.Update(dstTmp);
            GC.KeepAlive(imgSrc);
            return (ErrorInfoEnum)ret;
        }

        /// <summary>
        /// 灰度闭运算（矩形结构元素）
        /// </summary>
        public ErrorInfoEnum mvpGrayClosingRect(ref MvpImage imgSrc, ref MvpImage imgDst, int maskHeight, int maskWidth)
        {
            MvpImageStruct srcTmp = imgSrc.GetImageStruct();
            MvpImageStruct dstTmp = imgDst.GetImageStruct();
            // The Rect variant passes only the mask size; the Shape variant below adds a maskShape
            // selector.
            int ret = MvpArithmeticApi.mvpGrayClosingRect(ref srcTmp, ref dstTmp, maskHeight, maskWidth);
            imgDst.Update(dstTmp);
            GC.KeepAlive(imgSrc);
            return (ErrorInfoEnum)ret;
        }

        /// <summary>
        /// 灰度闭运算
        /// </summary>
        public ErrorInfoEnum mvpGrayClosingShape(ref MvpImage imgSrc, ref MvpImage imgDst, int maskHeight, int maskWidth, int maskShape)
        {
            MvpImageStruct srcTmp = imgSrc.GetImageStruct();
            MvpImageStruct dstTmp = imgDst.GetImageStruct();
            // maskShape is an int forwarded unchanged after the mask height and width; this
            // wrapper does not restrict its values.
            int ret = MvpArithmeticApi.mvpGrayClosingShape(ref srcTmp, ref dstTmp, maskHeight, maskWidth, maskShape);
            imgDst.Update(dstTmp);
            GC.KeepAlive(imgSrc);
            return (ErrorInfoEnum)ret;
        }

        /// <summary>
        /// 灰度膨胀（矩形结构元素）
        /// </summary>
        public ErrorInfoEnum mvpGrayDilationRect(ref MvpImage imgSrc, ref MvpImage imgDst, int maskHeight, int maskWidth)
        {
            MvpImageStruct srcTmp = imgSrc.GetImageStruct();
            MvpImageStruct dstTmp = imgDst.GetImageStruct();
            // The same height-then-width mask order as the other Rect operations.
            int ret = MvpArithmeticApi.mvpGrayDilationRect(ref srcTmp, ref dstTmp, maskHeight, maskWidth);
            imgDst.Update(dstTmp);
            GC.KeepAlive(imgSrc);
            return (ErrorInfoEnum)ret;
        }

        /// <summary>
        /// 灰度膨胀
        /// </summary>
        public ErrorInfoEnum mvpGrayDilationShape(ref MvpImage imgSrc, ref MvpImage imgDst, int maskHeight, int maskWidth, int maskShape)
        {
            MvpImageStruct srcTmp = imgSrc.GetImageStruct();
            MvpImageStruct dstTmp = imgDst.GetImageStruct();
            // Like the closing Shape variant, maskShape is appended after the mask size and
            // forwarded unchanged.
            int ret = MvpArithmeticApi.mvpGrayDilationShape(ref srcTmp, ref dstTmp, maskHeight, maskWidth, maskShape);
            imgDst.Update(dstTmp);
            GC.KeepAlive(imgSrc);
            return (ErrorInfoEnum)ret;
        }

        /// <summary>
        /// 灰度腐蚀（矩形结构元素）
        /// </summary>
        public ErrorInfoEnum mvpGrayErosionRect(ref MvpImage imgSrc, ref MvpImage imgDst, int maskHeight, int maskWidth)
        {
            MvpImageStruct srcTmp = imgSrc.GetImageStruct();
            MvpImageStruct dstTmp = imgDst.GetImageStruct();
            // Erosion, dilation, opening and closing all share this wrapper layout; only the
            // native entry point differs.
            int ret = MvpArithmeticApi.mvpGrayErosionRect(ref srcTmp, ref dstTmp, maskHeight, maskWidth);
            imgDst.Update(dstTmp);
            GC.KeepAlive(imgSrc);
            return (ErrorInfoEnum)ret;
        }

        /// <summary>
        /// 灰度腐蚀
        /// </summary>
        public ErrorInfoEnum mvpGrayErosionShape(ref MvpImage imgSrc, ref MvpImage imgDst, int maskHeight, int maskWidth, int maskShape)
        {
            MvpImageStruct srcTmp = imgSrc.GetImageStruct();
            MvpImageStruct dstTmp = imgDst.GetImageStruct();
            int ret = MvpArithmeticApi.mvpGrayErosionShape(ref srcTmp, ref dstTmp, maskHeight, maskWidth, maskShape);
            imgDst.Update(dstTmp);
            GC.KeepAlive(imgSrc);
            return (ErrorInfoEnum)ret;
        }

        /// <summary>
        /// 灰度开运算（矩形结构元素）
        /// </summary>
        public ErrorInfoEnum mvpGrayOpeningRect(ref MvpImage imgSrc, ref MvpImage imgDst, int maskHeight, int maskWidth)
        {
            MvpImageStruct srcTmp = imgSrc.GetImageStruct();
            MvpImageStruct dstTmp = imgDst.GetImageStruct();
            // The mask height and width are ints forwarded without checking that they are
            // positive.
            int ret = MvpArithmeticApi.mvpGrayOpeningRect(ref srcTmp, ref dstTmp, maskHeight, maskWidth);
            imgDst.Update(dstTmp);
            GC.KeepAlive(imgSrc);
            return (ErrorInfoEnum)ret;
        }

        /// <summary>
        /// 灰度开运算
        /// </summary>
        public ErrorInfoEnum mvpGrayOpeningShape(ref MvpImage imgSrc, ref MvpImage imgDst, int maskHeight, int maskWidth, int maskShape)
        {
            MvpImageStruct srcTmp = imgSrc.GetImageStruct();
            MvpImageStruct dstTmp = imgDst.GetImageStruct();
            // The last of the Shape variants; the argument order height, width, shape is the same
            // as in the other three.
            int ret = MvpArithmeticApi.mvpGrayOpeningShape(ref srcTmp, ref dstTmp, maskHeight, maskWidth, maskShape);
            imgDst.Update(dstTmp);
            GC.KeepAlive(imgSrc);
            return (ErrorInfoEnum)ret;
        }

        /// <summary>
        /// 直方图拉伸
        /// </summary>
        public ErrorInfoEnum mvpHistStretch(ref MvpImage imgSrc, ref MvpImage imgDst, float leftRatio, float rightRatio)
        {
            MvpImageStruct srcTmp = imgSrc.GetImageStruct();
            MvpImageStruct dstTmp = imgDst.GetImageStruct();
            // leftRatio and rightRatio are forwarded as floats, with no check here that they are
            // ordered or lie in any range.
            int ret = MvpArithmeticApi.mvpHistStretch(ref srcTmp, ref dstTmp, leftRatio, rightRatio);
            imgDst.Update(dstTmp);
            GC.KeepAlive(imgSrc);
            return (ErrorInfoEnum)ret;
        }

        /// <summary>
        /// 图像取反
        /// </summary>
        public ErrorInfoEnum mvpInvertImage(ref MvpImage imgSrc, ref MvpImage imgDst)
        {
            MvpImageStruct srcTmp = imgSrc.GetImageStruct();
            MvpImageStruct dstTmp = imgDst.GetImageStruct();
            // Takes only the two images; the result is visible in imgDst only after Update copies
            // the struct back.
            int ret = MvpArithmeticApi.mvpInvertImage(ref srcTmp, ref dstTmp);
            imgDst.Update(dstTmp);
            GC.KeepAlive(imgSrc);
            return (ErrorInfoEnum)ret;
        }

        /// <summary>
        /// 均值滤波
        /// </summary>
        public ErrorInfoEnum mvpMeanImage(ref MvpImage imgSrc, ref MvpImage imgDst, int maskHeight, int maskWidth)
        {
            MvpImageStruct srcTmp = imgSrc.GetImageStruct();
            MvpImageStruct dstTmp = imgDst.GetImageStruct();
            // The mask height and width are forwarded unchanged, height first.
            int ret = MvpArithmeticApi.mvpMeanImage(ref srcTmp, ref dstTmp, maskHeight, maskWidth);
            imgDst.Update(dstTmp);
            GC.KeepAlive(imgSrc);
            return (ErrorInfoEnum)ret;
        }

        /// <summary>
        /// 椒盐均值滤波
        /// </summary>
        public ErrorInfoEnum mvpMeanSp(ref MvpImage imgSrc, ref MvpImage imgDst, int maskHeight, int maskWidth, int minThresh, int maxThresh)
        {
            MvpImageStruct srcTmp = imgSrc.GetImageStruct();
            MvpImageStruct dstTmp = imgDst.GetImageStruct();
            // minThresh and maxThresh are forwarded as given; nothing here checks that minThresh
            // does not exceed maxThresh.
            int ret = MvpArithmeticApi.mvpMeanSp(ref srcTmp, ref dstTmp, maskHeight, maskWidth, minThresh, maxThresh);
            imgDst.Update(dstTmp);
            GC.KeepAlive(imgSrc);
            return (ErrorInfoEnum)ret;
        }

        /// <summary>
        /// 中值滤波
        /// </summary>
        public ErrorInfoEnum mvpMedianImage(ref MvpImage imgSrc, ref MvpImage imgDst, int maskType, int radius)
        {
            MvpImageStruct srcTmp = imgSrc.GetImageStruct();
            MvpImageStruct dstTmp = imgDst.GetImageStruct();
            // Unlike the Rect median below, this variant takes a maskType and a radius instead of
            // a mask height and width.
            int ret = MvpArithmeticApi.mvpMedianImage(ref srcTmp, ref dstTmp, maskType, radius);
            imgDst.Update(dstTmp);
            GC.KeepAlive(imgSrc);
            return (ErrorInfoEnum)ret;
        }

        /// <summary>
        /// 矩形中值滤波
        /// </summary>
        public ErrorInfoEnum mvpMedianRect(ref MvpImage imgSrc, ref MvpImage imgDst, int maskHeight, int maskWidth)
        {
            MvpImageStruct srcTmp = imgSrc.GetImageStruct();
            MvpImageStruct dstTmp = imgDst.GetImageStruct();
            // The mask height and width go to the native routine in the same order as in
            // mvpMeanImage.
            int ret = MvpArithmeticApi.mvpMedianRect(ref srcTmp, ref dstTmp, maskHeight, maskWidth);
            imgDst.Update(dstTmp);
            GC.KeepAlive(imgSrc);
            return (ErrorInfoEnum)ret;
        }

        /// <summary>
        /// 图像镜像
        /// </summary>
        public ErrorInfoEnum mvpMirrorImage(ref MvpImage imgSrc, ref MvpImage imgDst, int mode)
        {
            MvpImageStruct srcTmp = imgSrc.GetImageStruct();
            MvpImageStruct dstTmp = imgDst.GetImageStruct();
            // mode is a plain int forwarded unchanged; the meaning of each value is set by the
            // native routine.
            int ret = MvpArithmeticApi.mvpMirrorImage(ref srcTmp, ref dstTmp, mode);
            imgDst.Update(dstTmp);
            GC.KeepAlive(imgSrc);
            return (ErrorInfoEnum)ret;
        }

        /// <summary>
        /// 极坐标变换
        /// </summary>
        public ErrorInfoEnum mvpPolarTransImageExt(ref MvpImage imgSrc, ref MvpImage imgDst, int row, int col, float angleStart, float angleEnd, int radiusStart, int radiusEnd, int height, int width, int interpolation)
        {
            MvpImageStruct srcTmp = imgSrc.GetImageStruct();
            MvpImageStruct dstTmp = imgDst.GetImageStruct();
            // Arguments are passed positionally: the centre as row and col, the angle range, the
            // radius range, the output height and width, then the interpolation code as an int.
            int ret = MvpArithmeticApi.mvpPolarTransImageExt(ref srcTmp, ref dstTmp, row, col, angleStart, angleEnd, radiusStart, radiusEnd, height, width, interpolation);
            imgDst.Update(dstTmp);
            GC.KeepAlive(imgSrc);
            return (ErrorInfoEnum)ret;
        }

        /// <summary>
        /// 图像幂运算
        /// </summary>
        public ErrorInfoEnum mvpPowImage(ref MvpImage imgSrc, ref MvpImage imgDst, double exponent)
        {
            MvpImageStruct srcTmp = imgSrc.GetImageStruct();
            MvpImageStruct dstTmp = imgDst.GetImageStruct();
            // exponent is a double, unlike the float scale factors used by most other methods
            // here.
            int ret = MvpArithmeticApi.mvpPowImage(ref srcTmp, ref dstTmp, exponent);
            imgDst.Update(dstTmp);
            GC.KeepAlive(imgSrc);
            return (ErrorInfoEnum)ret;
        }

        /// <summary>
        /// Prewitt边缘幅度
        /// </summary>
        public ErrorInfoEnum mvpPrewittAmp(ref MvpImage imgSrc, ref MvpImage imgDst)
        {
            MvpImageStruct srcTmp = imgSrc.GetImageStruct();
            MvpImageStruct dstTmp = imgDst.GetImageStruct();
            // Prewitt, Roberts and Robinson amplitudes use the same wrapper, and only Roberts
            // takes an extra argument.
            int ret = MvpArithmeticApi.mvpPrewittAmp(ref srcTmp, ref dstTmp);
            imgDst.Update(dstTmp);
            GC.KeepAlive(imgSrc);
            return (ErrorInfoEnum)ret;
        }

        /// <summary>
        /// Roberts边缘幅度
        /// </summary>
        public ErrorInfoEnum mvpRoberts(ref MvpImage imgSrc, ref MvpImage imgDst, int filterType)
        {
            MvpImageStruct srcTmp = imgSrc.GetImageStruct();
            MvpImageStruct dstTmp = imgDst.GetImageStruct();
            // filterType is an int here, whereas the Sobel methods take an MvpEdgeType enum and
            // cast it.
            int ret = MvpArithmeticApi.mvpRoberts(ref srcTmp, ref dstTmp, filterType);
            imgDst.Update(dstTmp);
            GC.KeepAlive(imgSrc);
            return (ErrorInfoEnum)ret;
        }

        /// <summary>
        /// Robinson边缘幅度
        /// </summary>
        public ErrorInfoEnum mvpRobinsonAmp(ref MvpImage imgSrc, ref MvpImage imgDst)
        {
            MvpImageStruct srcTmp = imgSrc.GetImageStruct();
            MvpImageStruct dstTmp = imgDst.GetImageStruct();
            // No parameters besides the two images.
            int ret = MvpArithmeticApi.mvpRobinsonAmp(ref srcTmp, ref dstTmp);
            imgDst.Update(dstTmp);
            GC.KeepAlive(imgSrc);
            return (ErrorInfoEnum)ret;
        }

        /// <summary>
        /// 图像旋转
        /// </summary>
        public ErrorInfoEnum mvpRotateImage(ref MvpImage imgSrc, ref MvpImage imgDst, float angle, int interpolation)
        {
            MvpImageStruct srcTmp = imgSrc.GetImageStruct();
            MvpImageStruct dstTmp = imgDst.GetImageStruct();
            // angle is a float and interpolation a plain int, whereas the zoom and affine methods
            // take an EMvpInterType and cast it.
            int ret = MvpArithmeticApi.mvpRotateImage(ref srcTmp, ref dstTmp, angle, interpolation);
            imgDst.Update(dstTmp);
            GC.KeepAlive(imgSrc);
            return (ErrorInfoEnum)ret;
        }

        /// <summary>
        /// 灰度拉伸到最大范围
        /// </summary>
        public ErrorInfoEnum mvpScaleImageMax(ref MvpImage imgSrc, ref MvpImage imgDst)
        {
            MvpImageStruct srcTmp = imgSrc.GetImageStruct();
            MvpImageStruct dstTmp = imgDst.GetImageStruct();
            // Takes no range arguments, unlike mvpScaleImageRange below.
            int ret = MvpArithmeticApi.mvpScaleImageMax(ref srcTmp, ref dstTmp);
            imgDst.Update(dstTmp);
            GC.KeepAlive(imgSrc);
            return (ErrorInfoEnum)ret;
        }

        /// <summary>
        /// 灰度范围拉伸
        /// </summary>
        public ErrorInfoEnum mvpScaleImageRange(ref MvpImage imgSrc, ref MvpImage imgDst, int minGray, int maxGray)
        {
            MvpImageStruct srcTmp = imgSrc.GetImageStruct();
            MvpImageStruct dstTmp = imgDst.GetImageStruct();
            // minGray and maxGray are forwarded as ints with no check of their order.
            int ret = MvpArithmeticApi.mvpScaleImageRange(ref srcTmp, ref dstTmp, minGray, maxGray);
            imgDst.Update(dstTmp);
            GC.KeepAlive(imgSrc);
            return (ErrorInfoEnum)ret;
        }

        /// <summary>
        /// Sobel边缘幅度
        /// </summary>
        public ErrorInfoEnum mvpSobelAmp(ref MvpImage imgSrc, ref MvpImage imgDst, MvpEdgeType filterType, int size)
        {
            MvpImageStruct srcTmp = imgSrc.GetImageStruct();
            MvpImageStruct dstTmp = imgDst.GetImageStruct();
            // The MvpEdgeType value goes to the native routine as its int value, followed by size.
            int ret = MvpArithmeticApi.mvpSobelAmp(ref srcTmp, ref dstTmp, (int)filterType, size);
            imgDst.Update(dstTmp);
            GC.KeepAlive(imgSrc);
            return (ErrorInfoEnum)ret;
        }

        /// <summary>
        /// 图像开方
        /// </summary>
        public ErrorInfoEnum mvpSqrtImage(ref MvpImage imgSrc, ref MvpImage imgDst)
        {
            MvpImageStruct srcTmp = imgSrc.GetImageStruct();
            MvpImageStruct dstTmp = imgDst.GetImageStruct();
            // No parameters besides the two images.
            int ret = MvpArithmeticApi.mvpSqrtImage(ref srcTmp, ref dstTmp);
            imgDst.Update(dstTmp);
            GC.KeepAlive(imgSrc);
            return (ErrorInfoEnum)ret;
        }

        /// <summary>
        /// 图像细化
        /// </summary>
        public ErrorInfoEnum mvpThinning(ref MvpImage imgSrc, ref MvpImage imgDst)
        {
            MvpImageStruct srcTmp = imgSrc.GetImageStruct();
            MvpImageStruct dstTmp = imgDst.GetImageStruct();
            // Only the source and destination structs are passed; any preparation the source needs
            // must happen before this call.
            int ret = MvpArithmeticApi.mvpThinning(ref srcTmp, ref dstTmp);
            imgDst.Update(dstTmp);
            GC.KeepAlive(imgSrc);
            return (ErrorInfoEnum)ret;
        }

        /// <summary>
        /// 图像阈值化
        /// </summary>
        public ErrorInfoEnum mvpThreshold(ref MvpImage imgSrc, ref MvpImage imgDst, int threshold1, int threshold2, int maxval)
        {
            MvpImageStruct srcTmp = imgSrc.GetImageStruct();
            MvpImageStruct dstTmp = imgDst.GetImageStruct();
            // threshold1, threshold2 and maxval are forwarded as ints in that order, with no check
            // that threshold1 is at most threshold2.
            int ret = MvpArithmeticApi.mvpThreshold(ref srcTmp, ref dstTmp, threshold1, threshold2, maxval);
            imgDst.Update(dstTmp);
            GC.KeepAlive(imgSrc);
            return (ErrorInfoEnum)ret;
        }

        /// <summary>
        /// Otsu阈值化
        /// </summary>
        public ErrorInfoEnum mvpThreshOtsu(ref MvpImage imgSrc, ref MvpImage imgDst, int maxval)
        {
            MvpImageStruct srcTmp = imgSrc.GetImageStruct();
            MvpImageStruct dstTmp = imgDst.GetImageStruct();
            // Only maxval is passed, unlike mvpThreshold, which takes two explicit thresholds as
            // well.
            int ret = MvpArithmeticApi.mvpThreshOtsu(ref srcTmp, ref dstTmp, maxval);
            imgDst.Update(dstTmp);
            GC.KeepAlive(imgSrc);
            return (ErrorInfoEnum)ret;
        }

        /// <summary>
        /// 按比例缩放图像
        /// </summary>
        public ErrorInfoEnum mvpZoomImageFactor(ref MvpImage imgSrc, ref MvpImage imgDst, float scaleHeight, float scaleWidth, EMvpInterType interpolation)
        {
            MvpImageStruct srcTmp = imgSrc.GetImageStruct();
            MvpImageStruct dstTmp = imgDst.GetImageStruct();
            // scaleHeight comes before scaleWidth, and the interpolation enum goes to the native
            // routine as its int value.
            int ret = MvpArithmeticApi.mvpZoomImageFactor(ref srcTmp, ref dstTmp, scaleHeight, scaleWidth, (int)interpolation);
            imgDst.Update(dstTmp);
            GC.KeepAlive(imgSrc);
            return (ErrorInfoEnum)ret;
        }

        /// <summary>
        /// 按尺寸缩放图像
        /// </summary>
        public ErrorInfoEnum mvpZoomImageSize(ref MvpImage imgSrc, ref MvpImage imgDst, int height, int width, EMvpInterType interpolation)
        {
            MvpImageStruct srcTmp = imgSrc.GetImageStruct();
            MvpImageStruct dstTmp = imgDst.GetImageStruct();
            // The output height comes before the width, matching the order of the parameters.
            int ret = MvpArithmeticApi.mvpZoomImageSize(ref srcTmp, ref dstTmp, height, width, (int)interpolation);
            imgDst.Update(dstTmp);
            GC.KeepAlive(imgSrc);
            return (ErrorInfoEnum)ret;
        }

        /// <summary>
        /// 图像灰度线性变换
        /// </summary>
        public ErrorInfoEnum mvpScaleImage(MvpImage imgSrc, ref MvpImage imgDst, float mult, float add)
        {
            // imgSrc is taken without ref here, and in the methods below; only the outputs keep
            // ref.
            MvpImageStruct srcTmp = imgSrc.GetImageStruct();
            MvpImageStruct dstTmp = imgDst.GetImageStruct();
            int ret = MvpArithmeticApi.mvpScaleImage(ref srcTmp, ref dstTmp, mult, add);
            imgDst.Update(dstTmp);
            GC.KeepAlive(imgSrc);
            return (ErrorInfoEnum)ret;
        }

        /// <summary>
        /// Sobel边缘幅度和方向
        /// </summary>
        public ErrorInfoEnum mvpSobelDir(MvpImage imgSrc, ref MvpImage imgAmp, ref MvpImage imgDir, MvpEdgeType filterType, int size)
        {
            MvpImageStruct srcTmp = imgSrc.GetImageStruct();
            MvpImageStruct ampTmp = imgAmp.GetImageStruct();
            MvpImageStruct dirTmp = imgDir.GetImageStruct();
            // One native call fills two outputs: the amplitude and direction structs are both
            // passed by ref.
            int ret = MvpArithmeticApi.mvpSobelDir(ref srcTmp, ref ampTmp, ref dirTmp, (int)filterType, size);
            // Each output is written back with its own Update call, amplitude first, and neither
            // depends on ret.
            imgAmp.Update(ampTmp);
            imgDir.Update(dirTmp);
            GC.KeepAlive(imgSrc);
            return (ErrorInfoEnum)ret;
        }

        /// <summary>
        /// 非极大值抑制
        /// </summary>
        public ErrorInfoEnum mvpNonmaxSuppressionDir(MvpImage imgSrc, MvpImage imgDir, ref MvpImage imgAmp, EMvpEdgeCurbType mode)
        {
            MvpImageStruct srcTmp = imgSrc.GetImageStruct();
            MvpImageStruct dirTmp = imgDir.GetImageStruct();
            MvpImageStruct dstTmp = imgAmp.GetImageStruct();
            // imgAmp is the output here; imgSrc and imgDir are not written back, so only imgAmp
            // shows the native result.
            int ret = MvpArithmeticApi.mvpNonmaxSuppressionDir(ref srcTmp, ref dirTmp, ref dstTmp, (int)mode);
            imgAmp.Update(dstTmp);
            GC.KeepAlive(imgSrc);
            GC.KeepAlive(imgDir);
            return (ErrorInfoEnum)ret;
        }

        /// <summary>
        /// 图像仿射变换
        /// </summary>
        public ErrorInfoEnum mvpAffineTransImage(MvpImage image, ref MvpImage imageAffineTrans, MvpHomMat homMat, EMvpInterType interpolation, bool isAutoSize)
        {
            MvpImageStruct srcTmp = image.GetImageStruct();
            MvpImageStruct dstTmp = imageAffineTrans.GetImageStruct();
            // The matrix is converted with getHomMatStruct and passed by ref, but the local copy
            // is never read afterwards, so the native routine's changes to it are discarded.
            MvpHomMatStruct homMatTmp = homMat.getHomMatStruct();
            // isAutoSize goes to the native int argument as 1 for true and 0 for false.
            int ret = MvpArithmeticApi.mvpAffineTransImage(ref srcTmp, ref dstTmp, ref homMatTmp, (int)interpolation, isAutoSize ? 1 : 0);
            imageAffineTrans.Update(dstTmp);
            GC.KeepAlive(image);
            return (ErrorInfoEnum)ret;
        }

        /// <summary>
        /// 图像仿射变换（指定输出尺寸）
        /// </summary>
        public ErrorInfoEnum mvpAffineTransImageSize(MvpImage image, ref MvpImage imageAffineTrans, MvpHomMat homMat, int width, int height, EMvpInterType interpolation)
        {
            MvpImageStruct srcTmp = image.GetImageStruct();
            MvpImageStruct dstTmp = imageAffineTrans.GetImageStruct();
            // Same matrix conversion as mvpAffineTransImage, with an explicit output size in place
            // of the auto-size flag.
            MvpHomMatStruct homMatTmp = homMat.getHomMatStruct();
            int ret = MvpArithmeticApi.mvpAffineTransImageSize(ref srcTmp, ref dstTmp, ref homMatTmp, height, width, (int)interpolation);
            imageAffineTrans.Update(dstTmp);
            GC.KeepAlive(image);
            return (ErrorInfoEnum)ret;
        }

        /// <summary>
        /// 极坐标逆变换
        /// </summary>
        public ErrorInfoEnum mvpPolarTransImageInv(ref MvpImage imgSrc, ref MvpImage imgDst, int row, int col, float angleStart, float angleEnd,
            int radiusStart, int radiusEnd, int height, int width, int interpolation)
        {
            MvpImageStruct srcTmp = imgSrc.GetImageStruct();
            MvpImageStruct dstTmp = imgDst.GetImageStruct();
            // Takes the same centre, angle range, radius range and interpolation arguments as
            // mvpPolarTransImageExt.
            int ret = MvpArithmeticApi.mvpPolarTransImageInv(ref srcTmp, ref dstTmp, row, col, angleStart, angleEnd,
                radiusStart, radiusEnd, width, height, interpolation);
            imgDst.Update(dstTmp);
            GC.KeepAlive(imgSrc);
            return (ErrorInfoEnum)ret;
        }
    }
}
