/*
 * Declares the P/Invoke bindings into the native algorithm library for contour sets, which are
 * held in MvpContourStruct values. The native code fills structs passed by ref, either from
 * regions, point buffers, shape parameters or files, or by transforming, merging, splitting,
 * selecting and sorting other contour structs. Measurement calls hand results back as a native
 * pointer written through a ref IntPtr, plus a ref int count of the entries behind it. Every call
 * returns an int status. Each extern must match the native prototype exactly in argument order and
 * types, because the binding is checked by name only.
 */
using System;
using MelvaRa.Common.Params;
using MelvaRa.MvpContour.Params;
using MelvaRa.Region.Params;

namespace MelvaRa.MvpContour
{
    /// <summary>
    /// 此为C#的API对c++的dll接口处理，当前版本已经更新为面向对象的方式对外，如非必要不建议直接调用该类
    /// </summary>
    class MvpContourApi
    {
        /// <summary>
        /// Shared library name for every import in this class, written without an extension so the
        /// runtime's DllImport probing adds the platform suffix when it loads the library; the code
        /// reader bindings use the same name.
        /// </summary>
        private const string dllName = "ZalveviaAlgorithm64";
        /// <summary>
        /// 创建空的contour对象
        /// </summary>
        /// <param name="mvpContours">MvpContours对象</param>
        /// <returns></returns>
        [System.Runtime.InteropServices.DllImport(dllName)]
        public static extern int mvpCreateEmptyContourXld(ref MvpContourStruct mvpContours);
        /// <summary>
        /// 清空contours
        /// </summary>
        /// <param name="contourObj">contours结构体</param>
        /// <returns></returns>
        [System.Runtime.InteropServices.DllImport(dllName)]
        public static extern int mvpClearContourXld(ref MvpContourStruct contourObj);
        /// <summary>
        /// 清空contours
        /// </summary>
        /// <param name="tuple">contours结构体</param>
        /// <returns></returns>
        [System.Runtime.InteropServices.DllImport(dllName)]
        public static extern int mvpClearContourXldTuple(IntPtr tuple);
        /// <summary>
        /// 根据region对象来生成Contour对象
        /// </summary>
        /// <param name="regSrc">region源对象</param>
        /// <param name="mvpContours">contour集合</param>
        /// <param name="model">模式</param>
        /// <returns></returns>
        [System.Runtime.InteropServices.DllImport(dllName)]
        public static extern int mvpGenContourRegionXld(ref MvpRegionStruct regSrc, ref MvpContourStruct mvpContours, int model);
        /// <summary>
        /// 根据源Contour对象和Dst对象，将dst对象输入到源Contour对象的末尾，返回值给contourconcat
        /// </summary>
        /// <param name="contourSrc1">源对象</param>
        /// <param name="contourSrc2">目标对象</param>
        /// <param name="contourConcat">新对象</param>
        /// <returns></returns>
        [System.Runtime.InteropServices.DllImport(dllName)]
        public static extern int mvpConcatContourXld(ref MvpContourStruct contourSrc1, ref MvpContourStruct contourSrc2, ref MvpContourStruct contourConcat);
        /// <summary>
        /// 获取mvpContours中contour集从起点到终点的化整的坐标点集合
        /// </summary>
        /// <param name="mvpContours">contour对象</param>
        /// <param name="rows">获取的坐标点的y坐标集合</param>
        /// <param name="cols">获取的坐标点的x坐标集合</param>
        /// <param name="nPts">数量</param>
        /// <returns></returns>
        [System.Runtime.InteropServices.DllImport(dllName)]
        public static extern int mvpGetContourXld(ref MvpContourStruct mvpContours, ref IntPtr rows, ref IntPtr cols, ref int nPts);
        /// <summary>
        /// 根据输入的index列表来筛选相应的需要的contourxld
        /// </summary>
        /// <param name="contourSrc">contoursrc对象</param>
        /// <param name="contourDst">contourdst对象</param>
        /// <param name="index">索引</param>
        /// <param name="indexNum">数量</param>
        /// <returns></returns>
        [System.Runtime.InteropServices.DllImport(dllName)]
        public static extern int mvpSelectContourXld(ref MvpContourStruct contourSrc, ref MvpContourStruct contourDst, ref int index, int indexNum);
        /// <summary>
        /// 根据特征选择要转换的contourXld信息
        /// </summary>
        /// <param name="contourSrc">contour对象</param>
        /// <param name="contourDst">contourdst对象</param>
        /// <param name="features">选择特征</param>
        /// <param name="featuresNum">特征数量</param>
        /// <param name="operation">操作符</param>
        /// <param name="min">最小值</param>
        /// <param name="minNum">最小值数量</param>
        /// <param name="max">最大值</param>
        /// <param name="maxNum">最大值数量</param>
        /// <returns></returns>
        [System.Runtime.InteropServices.DllImport(dllName)]
        public static extern int mvpSelectShapeContoursXld(ref MvpContourStruct contourSrc, ref MvpContourStruct contourDst, ref int features, int featuresNum, int operation,
            ref float min, int minNum, ref float max, int maxNum);
        /// <summary>
        /// 根据索引复制contour对象集到dst对象
        /// </summary>
        /// <param name="contourSrc">Contour集对象</param>
        /// <param name="contourDst">Contour目标对象</param>
        /// <param name="index">索引</param>
        /// <param name="numObj">数量</param>
        /// <returns></returns>
        [System.Runtime.InteropServices.DllImport(dllName)]
        public static extern int mvpCopyContourXld(ref MvpContourStruct contourSrc, ref MvpContourStruct contourDst, int index, int numObj);
        /// <summary>
        /// The color argument is a raw pointer that native code reads during the call, so the
        /// caller must keep that memory valid until the call returns; width and height size the
        /// destination image.
        /// </summary>
        [System.Runtime.InteropServices.DllImport(dllName)]
        public static extern int mvpContourXldToImage(ref MvpContourStruct contourSrc, ref MvpImageStruct imgDst, int channel, IntPtr color, int width, int height);
        /// <summary>
        /// Unlike ContourXldToImage, this call takes both a source and a destination image struct
        /// and has no width or height arguments.
        /// </summary>
        [System.Runtime.InteropServices.DllImport(dllName)]
        public static extern int mvpDrawContourXld(ref MvpContourStruct contourSrc, ref MvpImageStruct imgSrc, ref MvpImageStruct imgDst, int channel, IntPtr color);
        /// <summary>
        /// Uses the output pattern shared by the measurement calls below: the native side writes a
        /// buffer address into length and the number of entries into nContours, and the managed
        /// caller copies that many values out of the pointer.
        /// </summary>
        [System.Runtime.InteropServices.DllImport(dllName)]
        public static extern int mvpLengthContourXld(ref MvpContourStruct contourSrc, ref IntPtr length, ref int nContours);
        /// <summary>
        /// Returns four parallel buffers, the two corners per contour, and all of them are indexed
        /// by the single nContours count.
        /// </summary>
        [System.Runtime.InteropServices.DllImport(dllName)]
        public static extern int mvpSmallestRectangle1ContourXld(ref MvpContourStruct contourSrc, ref IntPtr row1, ref IntPtr column1, ref IntPtr row2, ref IntPtr column2, ref int nContours);
        /// <summary>
        /// Same pattern as Rectangle1 but with five parallel outputs: a center, an angle phi and
        /// two lengths per contour.
        /// </summary>
        [System.Runtime.InteropServices.DllImport(dllName)]
        public static extern int mvpSmallestRectangle2ContourXld(ref MvpContourStruct contourSrc, ref IntPtr row, ref IntPtr column, ref IntPtr phi, ref IntPtr length1, ref IntPtr length2, ref int nContours);
        /// <summary>
        /// Returns three parallel outputs that share one count; compare AreaCenterContourXld below,
        /// which adds a pointOrder buffer.
        /// </summary>
        [System.Runtime.InteropServices.DllImport(dllName)]
        public static extern int mvpAreaCenterPointsContourXld(ref MvpContourStruct contourDst, ref IntPtr area, ref IntPtr row, ref IntPtr column, ref int nContours);
        /// <summary>
        /// Returns one isClosed entry per contour behind the pointer, with the number of entries in
        /// nContours.
        /// </summary>
        [System.Runtime.InteropServices.DllImport(dllName)]
        public static extern int mvpTestClosedContourXld(ref MvpContourStruct contour, ref IntPtr isClosed, ref int nContours);
        /// <summary>
        /// Takes an extra closeXLD input by value, ahead of the per-contour output, that
        /// TestClosedContourXld does not take.
        /// </summary>
        [System.Runtime.InteropServices.DllImport(dllName)]
        public static extern int mvpTestSelfIntersectionContourXld(ref MvpContourStruct contour, int closeXLD, ref IntPtr doesIntersect, ref int nContours);
        /// <summary>
        /// Same outputs as AreaCenterPointsContourXld plus pointOrder, so callers must read four
        /// buffers of nContours entries each.
        /// </summary>
        [System.Runtime.InteropServices.DllImport(dllName)]
        public static extern int mvpAreaCenterContourXld(ref MvpContourStruct contourSrc, ref IntPtr area, ref IntPtr row, ref IntPtr column, ref IntPtr pointOrder, ref int nContours);
        /// <summary>
        /// row and column are input buffers passed as raw IntPtr, so the caller must place at least
        /// nPts entries in unmanaged memory for each of them before the call.
        /// </summary>
        [System.Runtime.InteropServices.DllImport(dllName)]
        public static extern int mvpGenContourPolygonXld(ref MvpContourStruct contourSrc, IntPtr row, IntPtr column, int nPts);
        /// <summary>
        /// Writes the pieces into contoursSplit and reads the input from the first struct; the two
        /// float thresholds are passed by value in the order the native prototype expects.
        /// </summary>
        [System.Runtime.InteropServices.DllImport(dllName)]
        public static extern int mvpSegmentContoursXld(ref MvpContourStruct contours, ref MvpContourStruct contoursSplit,
            int mode, int smoothCont, float maxLineDist1, float maxLineDist2);
        /// <summary>
        /// Has the longest signature here: five inputs by value, then seven parallel outputs (begin
        /// point, end point, nr, nc, dist) that all share the single nContours count.
        /// </summary>
        [System.Runtime.InteropServices.DllImport(dllName)]
        public static extern int mvpFitLineContourXld(ref MvpContourStruct contourSrc, int algorithm,
                int maxNumPoints, int clippingPoints, int iterations, float clippingFactor,
                ref IntPtr rowBegin, ref IntPtr colBegin, ref IntPtr rowEnd, ref IntPtr colEnd, ref IntPtr nr, ref IntPtr nc, ref IntPtr dist, ref int nContours);
        /// <summary>
        /// Returns three parallel buffers, height, width and ratio, that all share the single
        /// nContours count.
        /// </summary>
        [System.Runtime.InteropServices.DllImport(dllName)]
        public static extern int mvpHeightWidthRatioContourXld(ref MvpContourStruct contour, ref IntPtr height, ref IntPtr width, ref IntPtr ratio, ref int nContours);
        /// <summary>
        /// Returns a center and a radius per contour, as three parallel buffers counted by
        /// nContours.
        /// </summary>
        [System.Runtime.InteropServices.DllImport(dllName)]
        public static extern int mvpSmallestCircleContourXld(ref MvpContourStruct contour, ref IntPtr row, ref IntPtr column, ref IntPtr radius, ref int nContours);
        /// <summary>
        /// This call and the three that follow, up to convexity, each return one value buffer and
        /// its count.
        /// </summary>
        [System.Runtime.InteropServices.DllImport(dllName)]
        public static extern int mvpCircularityContourXld(ref MvpContourStruct contour, ref IntPtr circularity, ref int nContours);
        [System.Runtime.InteropServices.DllImport(dllName)]
        public static extern int mvpRectangularityContourXld(ref MvpContourStruct contour, ref IntPtr rectangularity, ref int nContours);
        [System.Runtime.InteropServices.DllImport(dllName)]
        public static extern int mvpCompactnessContourXld(ref MvpContourStruct contour, ref IntPtr compactness, ref int nContours);
        [System.Runtime.InteropServices.DllImport(dllName)]
        public static extern int mvpConvexityContourXld(ref MvpContourStruct contour, ref IntPtr convexity, ref int nContours);
        /// <summary>
        /// Has the same signature as MomentsPointsContourXld, so swapping the two entry names still
        /// compiles but calls the other native routine.
        /// </summary>
        [System.Runtime.InteropServices.DllImport(dllName)]
        public static extern int mvpMomentsContourXld(ref MvpContourStruct contour, ref IntPtr m11, ref IntPtr m20, ref IntPtr m02, ref int nContours);
        /// <summary>
        /// Same shape as MomentsContourXld: three moment buffers and one count.
        /// </summary>
        [System.Runtime.InteropServices.DllImport(dllName)]
        public static extern int mvpMomentsPointsContourXld(ref MvpContourStruct contour, ref IntPtr m11, ref IntPtr m20, ref IntPtr m02, ref int nContours);
        /// <summary>
        /// Has the same signature as EllipticAxisPointsContourXld, and both return ra, rb and phi
        /// per contour.
        /// </summary>
        [System.Runtime.InteropServices.DllImport(dllName)]
        public static extern int mvpEllipticAxisContourXld(ref MvpContourStruct contour, ref IntPtr ra, ref IntPtr rb, ref IntPtr phi, ref int nContours);
        [System.Runtime.InteropServices.DllImport(dllName)]
        public static extern int mvpEllipticAxisPointsContourXld(ref MvpContourStruct contour, ref IntPtr ra, ref IntPtr rb, ref IntPtr phi, ref int nContours);
        /// <summary>
        /// Returns three measures per contour, while the Points variant below returns only
        /// anisometry.
        /// </summary>
        [System.Runtime.InteropServices.DllImport(dllName)]
        public static extern int mvpEccentricityContourXld(ref MvpContourStruct contour, ref IntPtr anisometry, ref IntPtr bulkiness, ref IntPtr structureFactor, ref int nContours);
        /// <summary>
        /// Returns a single anisometry buffer, unlike the three-output EccentricityContourXld.
        /// </summary>
        [System.Runtime.InteropServices.DllImport(dllName)]
        public static extern int mvpEccentricityPointsContourXld(ref MvpContourStruct contour, ref IntPtr anisometry, ref int nContours);
        /// <summary>
        /// Returns a per-contour point count, even though the output parameter is named length.
        /// </summary>
        [System.Runtime.InteropServices.DllImport(dllName)]
        public static extern int mvpContourPointNumContourXld(ref MvpContourStruct contour, ref IntPtr length, ref int nContours);
        /// <summary>
        /// Has the same signature as OrientationPointsContourXld: one phi buffer and its count.
        /// </summary>
        [System.Runtime.InteropServices.DllImport(dllName)]
        public static extern int mvpOrientationContourXld(ref MvpContourStruct contour, ref IntPtr phi, ref int nContours);
        [System.Runtime.InteropServices.DllImport(dllName)]
        public static extern int mvpOrientationPointsContourXld(ref MvpContourStruct contour, ref IntPtr phi, ref int nContours);
        /// <summary>
        /// Returns both endpoints and the distance between them for each contour, as five parallel
        /// buffers.
        /// </summary>
        [System.Runtime.InteropServices.DllImport(dllName)]
        public static extern int mvpDiameterContourXld(ref MvpContourStruct contour, ref IntPtr row1, ref IntPtr column1, ref IntPtr row2, ref IntPtr column2, ref IntPtr diameter, ref int nContours);
        /// <summary>
        /// The transform matrix is passed by ref as a struct, and the result goes to a separate
        /// output contour struct.
        /// </summary>
        [System.Runtime.InteropServices.DllImport(dllName)]
        public static extern int mvpAffineTransContourXld(ref MvpContourStruct contour, ref MvpContourStruct contourAffineTrans, ref MvpHomMatStruct homMat);
        /// <summary>
        /// row and col are single ref floats while the count travels in nPts, so each ref must
        /// refer to the first of nPts contiguous values, such as element zero of an array.
        /// </summary>
        [System.Runtime.InteropServices.DllImport(dllName)]
        public static extern int mvpGenCrossContourXld(ref MvpContourStruct cross, ref float row, ref float col, int nPts, float size, float angle);
        /// <summary>
        /// Uses the same convention as GenCrossContourXld: each ref float must start nRect
        /// contiguous values.
        /// </summary>
        [System.Runtime.InteropServices.DllImport(dllName)]
        public static extern int mvpGenRectangle2ContourXld(ref MvpContourStruct contourDst, ref float row, ref float column, ref float phi, ref float length1, ref float length2, int nRect);
        /// <summary>
        /// Sort mode, order and the row or column choice are passed as plain ints, and the result
        /// goes to a separate struct.
        /// </summary>
        [System.Runtime.InteropServices.DllImport(dllName)]
        public static extern int mvpSortContourXld(ref MvpContourStruct contour, ref MvpContourStruct sortedContour, int sortMode, int order, int rowOrCol);
        /// <summary>
        /// Compares contourTodo against contourModel and writes the result to contourDst; the
        /// tuning values are passed by value.
        /// </summary>
        [System.Runtime.InteropServices.DllImport(dllName)]
        public static extern int mvpCompareGradDirectionContourXld(ref MvpContourStruct contourModel, ref MvpContourStruct contourTodo, float distThr, int tupleSize, int smoothSize, int iterations, ref MvpContourStruct contourDst);
        [System.Runtime.InteropServices.DllImport(dllName)]
        public static extern int mvpUnion1ContourXld(ref MvpContourStruct contourSrc, ref MvpContourStruct contourDst);
        /// <summary>
        /// The absolute and relative distance limits and the mode are passed by value, and the
        /// merged result goes to contourUnion.
        /// </summary>
        [System.Runtime.InteropServices.DllImport(dllName)]
        public static extern int mvpUnionAdjacentContoursXld(ref MvpContourStruct contourSrc, ref MvpContourStruct contourUnion, float maxDistAbs, float maxDistRel, int mode);
        /// <summary>
        /// Extends UnionAdjacentContoursXld with shift and angle limits, inserted before mode.
        /// </summary>
        [System.Runtime.InteropServices.DllImport(dllName)]
        public static extern int mvpUnionCollinearContoursXld(ref MvpContourStruct contourSrc, ref MvpContourStruct contourUnion, float maxDistAbs, float maxDistRel, float maxShift, float maxAngle, int mode);
        /// <summary>
        /// Writes offset copies of the input into parallelContours at the given distance.
        /// </summary>
        [System.Runtime.InteropServices.DllImport(dllName)]
        public static extern int mvpGenParallelContourXld(ref MvpContourStruct contours, ref MvpContourStruct parallelContours, int mode, float distance);
        /// <summary>
        /// Every per-circle input is a raw IntPtr buffer, and here nContours is an input int rather
        /// than a ref output, so each buffer must hold nContours entries.
        /// </summary>
        [System.Runtime.InteropServices.DllImport(dllName)]
        public static extern int mvpGenCircleContourXld(ref MvpContourStruct contCircle, IntPtr row, IntPtr column, IntPtr radius, IntPtr startPhi, IntPtr endPhi, IntPtr pointOrder, float resolution, int nContours);
        [System.Runtime.InteropServices.DllImport(dllName)]
        public static extern int mvpShapeTransXld(ref MvpContourStruct contourSrc, ref MvpContourStruct contourDst, int type);
        /// <summary>
        /// No CharSet is set, so fileName is marshaled with the default ANSI charset and is
        /// converted to the system code page.
        /// </summary>
        [System.Runtime.InteropServices.DllImport(dllName)]
        public static extern int mvpWriteContourXld(ref MvpContourStruct contourSrc, string fileName);
        /// <summary>
        /// Uses the same string marshaling as WriteContourXld and fills the struct passed by ref.
        /// </summary>
        [System.Runtime.InteropServices.DllImport(dllName)]
        public static extern int mvpReadContourXld(ref MvpContourStruct contourSrc, string fileName);
        /// <summary>
        /// The number of isEqual entries comes back in the parameter named length.
        /// </summary>
        [System.Runtime.InteropServices.DllImport(dllName)]
        public static extern int mvpTestEqualContourXld(ref MvpContourStruct contour1, ref MvpContourStruct contour2, ref IntPtr isEqual, ref int length);
        /// <summary>
        /// The attribute is selected by an int name, and the values come back as a buffer pointer
        /// and attribNum.
        /// </summary>
        [System.Runtime.InteropServices.DllImport(dllName)]
        public static extern int mvpGetContourAttribXld(ref MvpContourStruct contour, int name, ref IntPtr attrib, ref int attribNum);
        /// <summary>
        /// Reads contourFrom and contourTo and writes the result into contourOut, using the given
        /// mode.
        /// </summary>
        [System.Runtime.InteropServices.DllImport(dllName)]
        public static extern int mvpDistanceContoursXld(ref MvpContourStruct contourFrom, ref MvpContourStruct contourTo, ref MvpContourStruct contourOut, int mode);
        /// <summary>
        /// Filters on one feature with two min and max ranges passed by value, unlike
        /// SelectShapeContoursXld, which takes arrays.
        /// </summary>
        [System.Runtime.InteropServices.DllImport(dllName)]
        public static extern int mvpSelectContoursXldEx(ref MvpContourStruct contours, ref MvpContourStruct selectedContours, int feature, float min1, float max1, float min2, float max2);
        /// <summary>
        /// The image comes first and the contour second; the sampled values return as a buffer
        /// pointer and grayvalNum.
        /// </summary>
        [System.Runtime.InteropServices.DllImport(dllName)]
        public static extern int mvpGetGrayvalContourXld(ref MvpImageStruct image, ref MvpContourStruct contour, int interpolation, ref IntPtr grayval, ref int grayvalNum);

        /// <summary>
        /// 创建C++中的contours句柄对象，该方法为了兼容旧版本API接口而存在的
        /// </summary>
        /// <param name="width"></param>
        /// <param name="height"></param>
        /// <returns></returns>
        [Obsolete("兼容旧版本无实际意义已弃用")]
        public static IntPtr mvpCreateContourXldHandle(int width, int height)
        {
            // Both arguments are ignored and IntPtr.Zero is always returned, so the result is
            // never a usable handle.
            return IntPtr.Zero;
        }
    }
}
