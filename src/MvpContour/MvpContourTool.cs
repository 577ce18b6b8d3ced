/*
 * Wraps a native contour (XLD) library so managed callers can query, build, combine and draw
 * contour sets. The public methods follow three patterns. Queries pass a struct copy of the source
 * contours, receive one native buffer per result per contour plus a count, and copy those buffers
 * into managed arrays before freeing them. Transforms and generators pass the destination
 * wrapper's struct, let the native call fill it, and write it back with Update. Generators and
 * drawing calls first copy managed arrays or a color into unmanaged memory and free it after the
 * call; most methods return the raw native status as an int.
 */
using MelvaRa.Common;
using MelvaRa.Common.Params;
using MelvaRa.MvpContour.Params;
using MelvaRa.ToolInterface.Params;
using System;
using System.Linq;
using System.Runtime.InteropServices;

namespace MelvaRa.MvpContour
{
    /// <summary>
    /// 轮廓（XLD）工具类
    /// </summary>
    public class MvpContourTool
    {
        /// <summary>
        /// 读出本地返回的浮点数组并释放
        /// </summary>
        private static float[] GetFloatTuple(IntPtr tuple, int num)
        {
            // The values are copied out before the buffer is cleared on the next line. ToArray
            // forces every element to be read while the memory is still valid. For num = 3 this
            // yields a 3-element array.
            float[] values = MarshalTool.MarshalPtrToStructArray<float>(tuple, num).ToArray();
            // From here on this helper owns the native buffer, so each pointer returned by a
            // native call should go through exactly one Get*Tuple call.
            MvpContourApi.mvpClearContourXldTuple(tuple);
            return values;
        }

        /// <summary>
        /// 每个轮廓一个浮点特征：调用本地函数，成功时读出结果并释放
        /// </summary>
        private delegate int FeatureApi(ref MvpContourStruct contours, ref IntPtr feature, ref int num);

        /// <summary>
        /// Shared body for every query that returns one float per contour. It passes a struct copy
        /// of the contours and the target native function (bound through FeatureApi), then converts
        /// the returned buffer with GetFloatTuple. If the status is not OK or the count is 0,
        /// feature is left exactly as the caller passed it, so a stale array from an earlier call
        /// can survive. The native status is returned unchanged.
        /// </summary>
        private static int GetFeature(MvpContours contours, FeatureApi api, ref float[] feature)
        {
            // Both outputs start at zero and are filled by the native call through ref. If the
            // call fails, pFeature stays IntPtr.Zero and is never read.
            IntPtr pFeature = IntPtr.Zero;
            int num = 0;
            // The native side works on this stack copy, not on the wrapper itself, so the wrapper
            // must stay alive until the call returns (see the KeepAlive below).
            MvpContourStruct srcTmp = contours.GetMvpContourStruct();
            int ret = api(ref srcTmp, ref pFeature, ref num);
            // Both conditions are needed. A failed call may leave the buffer unset, and with num =
            // 0 there is nothing to copy, so no buffer is read or cleared in either case.
            if (ret == (int)ErrorInfoEnum.MVP_SYS_OK && num > 0)
            {
                feature = GetFloatTuple(pFeature, num);
            }
            // Keeps the contours wrapper reachable until after the native call, so it cannot be
            // collected while srcTmp, built from it, is still in use.
            GC.KeepAlive(contours);
            return ret;
        }

        /// <summary>
        /// 读出本地返回的整数数组并释放
        /// </summary>
        private static int[] GetIntTuple(IntPtr tuple, int num)
        {
            // Same order as the float helper: read all num ints first, then release the native
            // buffer.
            int[] values = MarshalTool.MarshalPtrToStructArray<int>(tuple, num).ToArray();
            MvpContourApi.mvpClearContourXldTuple(tuple);
            return values;
        }

        /// <summary>
        /// 颜色结构体复制到非托管内存，用完以 Marshal.FreeHGlobal 释放
        /// </summary>
        private static IntPtr ColorToPtr(MvpColor color)
        {
            // Allocates exactly the marshaled size of MvpColor. The caller owns the block and must
            // free it with Marshal.FreeHGlobal after the native call.
            IntPtr pColor = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(MvpColor)));
            // fDeleteOld is false because the block was just allocated and holds no earlier
            // structure that would need its fields released.
            Marshal.StructureToPtr(color, pColor, false);
            return pColor;
        }

        /// <summary>
        /// 获取轮廓点坐标
        /// </summary>
        public int mvpGetContourXld(MvpContours contours, ref float[] rows, ref float[] cols)
        {
            // One buffer is returned for row coordinates and one for column coordinates. Both
            // share the single count written to num.
            IntPtr pRows = IntPtr.Zero;
            IntPtr pCols = IntPtr.Zero;
            int num = 0;
            MvpContourStruct srcTmp = contours.GetMvpContourStruct();
            // On success, num is the number of points. rows[i] and cols[i] together form point i.
            int ret = MvpContourApi.mvpGetContourXld(ref srcTmp, ref pRows, ref pCols, ref num);
            if (ret == (int)ErrorInfoEnum.MVP_SYS_OK && num > 0)
            {
                // Rows are copied and freed first, then cols. Each pointer is cleared once. If the
                // status is not OK or num is 0, neither ref array is touched.
                rows = GetFloatTuple(pRows, num);
                cols = GetFloatTuple(pCols, num);
            }
            GC.KeepAlive(contours);
            return ret;
        }

        /// <summary>
        /// 轮廓面积和中心
        /// </summary>
        public int mvpAreaCenterContourXld(MvpContours contours, ref float[] area, ref float[] row, ref float[] column, ref int[] pointOrder)
        {
            // Four native result buffers, all sized by the same num.
            IntPtr pArea = IntPtr.Zero;
            IntPtr pRow = IntPtr.Zero;
            IntPtr pColumn = IntPtr.Zero;
            IntPtr pPointOrder = IntPtr.Zero;
            int num = 0;
            MvpContourStruct srcTmp = contours.GetMvpContourStruct();
            // If the call returns three contours, num = 3. Area, row, column and pointOrder then
            // each get three entries, where index i describes contour i. All four native buffers
            // are cleared.
            int ret = MvpContourApi.mvpAreaCenterContourXld(ref srcTmp, ref pArea, ref pRow, ref pColumn, ref pPointOrder, ref num);
            if (ret == (int)ErrorInfoEnum.MVP_SYS_OK && num > 0)
            {
                area = GetFloatTuple(pArea, num);
                row = GetFloatTuple(pRow, num);
                column = GetFloatTuple(pColumn, num);
                // Point order comes back as ints, not floats, so it goes through GetIntTuple.
                pointOrder = GetIntTuple(pPointOrder, num);
            }
            GC.KeepAlive(contours);
            return ret;
        }

        /// <summary>
        /// 轮廓点集的面积和中心
        /// </summary>
        public int mvpAreaCenterPointsContourXld(MvpContours contours, ref int[] index, ref float[] row, ref float[] column)
        {
            IntPtr pIndex = IntPtr.Zero;
            IntPtr pRow = IntPtr.Zero;
            IntPtr pColumn = IntPtr.Zero;
            int num = 0;
            MvpContourStruct srcTmp = contours.GetMvpContourStruct();
            // Index is returned as ints and the centre coordinates as floats. All three share one
            // count.
            int ret = MvpContourApi.mvpAreaCenterPointsContourXld(ref srcTmp, ref pIndex, ref pRow, ref pColumn, ref num);
            if (ret == (int)ErrorInfoEnum.MVP_SYS_OK && num > 0)
            {
                // Copying index before the coordinates does not matter for correctness, because
                // each buffer is independent and freed separately.
                index = GetIntTuple(pIndex, num);
                row = GetFloatTuple(pRow, num);
                column = GetFloatTuple(pColumn, num);
            }
            GC.KeepAlive(contours);
            return ret;
        }

        /// <summary>
        /// 轮廓圆度
        /// </summary>
        public int mvpCircularityContourXld(MvpContours contours, ref float[] circularity)
        {
            // The native function converts to the FeatureApi delegate by method-group conversion.
            // GetFeature then handles copying, freeing and the keep-alive.
            return GetFeature(contours, MvpContourApi.mvpCircularityContourXld, ref circularity);
        }

        /// <summary>
        /// 轮廓紧密度
        /// </summary>
        public int mvpCompactnessContourXld(MvpContours contours, ref float[] compactness)
        {
            // Same single-float-per-contour path through GetFeature as circularity.
            return GetFeature(contours, MvpContourApi.mvpCompactnessContourXld, ref compactness);
        }

        /// <summary>
        /// 轮廓点数
        /// </summary>
        public int mvpContourPointNumContourXld(MvpContours contours, ref int[] pointNum)
        {
            // Point counts come back as integers, so this method cannot reuse GetFeature, which
            // only handles float results.
            IntPtr pPointNum = IntPtr.Zero;
            int num = 0;
            MvpContourStruct srcTmp = contours.GetMvpContourStruct();
            int ret = MvpContourApi.mvpContourPointNumContourXld(ref srcTmp, ref pPointNum, ref num);
            if (ret == (int)ErrorInfoEnum.MVP_SYS_OK && num > 0)
            {
                // pointNum[i] is the number of points in contour i. It is only assigned on success
                // with at least one contour.
                pointNum = GetIntTuple(pPointNum, num);
            }
            GC.KeepAlive(contours);
            return ret;
        }

        /// <summary>
        /// 轮廓凸度
        /// </summary>
        public int mvpConvexityContourXld(MvpContours contours, ref float[] convexity)
        {
            // Routed through GetFeature, one float per contour.
            return GetFeature(contours, MvpContourApi.mvpConvexityContourXld, ref convexity);
        }

        /// <summary>
        /// 轮廓最大直径
        /// </summary>
        public int mvpDiameterContourXld(MvpContours contours, ref float[] row1, ref float[] column1, ref float[] row2, ref float[] column2, ref float[] diameter)
        {
            IntPtr pRow1 = IntPtr.Zero;
            IntPtr pColumn1 = IntPtr.Zero;
            IntPtr pRow2 = IntPtr.Zero;
            IntPtr pColumn2 = IntPtr.Zero;
            IntPtr pDiameter = IntPtr.Zero;
            int num = 0;
            MvpContourStruct srcTmp = contours.GetMvpContourStruct();
            // Each contour yields its two farthest points (row1/column1, row2/column2) and their
            // distance. All five buffers use one count.
            int ret = MvpContourApi.mvpDiameterContourXld(ref srcTmp, ref pRow1, ref pColumn1, ref pRow2, ref pColumn2, ref pDiameter, ref num);
            if (ret == (int)ErrorInfoEnum.MVP_SYS_OK && num > 0)
            {
                row1 = GetFloatTuple(pRow1, num);
                column1 = GetFloatTuple(pColumn1, num);
                row2 = GetFloatTuple(pRow2, num);
                column2 = GetFloatTuple(pColumn2, num);
                diameter = GetFloatTuple(pDiameter, num);
            }
            // Without this call, contours could be collected as soon as its struct was copied,
            // before the native function has finished.
            GC.KeepAlive(contours);
            return ret;
        }

        /// <summary>
        /// 轮廓离心率特征
        /// </summary>
        public int mvpEccentricityContourXld(MvpContours contours, ref float[] eccentricity, ref float[] bulkiness, ref float[] structureFactor)
        {
            IntPtr pEccentricity = IntPtr.Zero;
            IntPtr pBulkiness = IntPtr.Zero;
            IntPtr pStructureFactor = IntPtr.Zero;
            int num = 0;
            MvpContourStruct srcTmp = contours.GetMvpContourStruct();
            // Three float features per contour, all sized by num. They are copied and freed only
            // on success.
            int ret = MvpContourApi.mvpEccentricityContourXld(ref srcTmp, ref pEccentricity, ref pBulkiness, ref pStructureFactor, ref num);
            if (ret == (int)ErrorInfoEnum.MVP_SYS_OK && num > 0)
            {
                eccentricity = GetFloatTuple(pEccentricity, num);
                bulkiness = GetFloatTuple(pBulkiness, num);
                structureFactor = GetFloatTuple(pStructureFactor, num);
            }
            GC.KeepAlive(contours);
            return ret;
        }

        /// <summary>
        /// 轮廓点集离心率
        /// </summary>
        public int mvpEccentricityPointsContourXld(MvpContours contours, ref float[] eccentricity)
        {
            // Points variant of eccentricity. It has a single output, so it goes through
            // GetFeature.
            return GetFeature(contours, MvpContourApi.mvpEccentricityPointsContourXld, ref eccentricity);
        }

        /// <summary>
        /// 轮廓等效椭圆参数
        /// </summary>
        public int mvpEllipticAxisContourXld(MvpContours contours, ref float[] ra, ref float[] rb, ref float[] phi)
        {
            IntPtr pRa = IntPtr.Zero;
            IntPtr pRb = IntPtr.Zero;
            IntPtr pPhi = IntPtr.Zero;
            int num = 0;
            MvpContourStruct srcTmp = contours.GetMvpContourStruct();
            // Ra, rb and phi describe one ellipse per contour. Entry i in each array belongs
            // together.
            int ret = MvpContourApi.mvpEllipticAxisContourXld(ref srcTmp, ref pRa, ref pRb, ref pPhi, ref num);
            if (ret == (int)ErrorInfoEnum.MVP_SYS_OK && num > 0)
            {
                ra = GetFloatTuple(pRa, num);
                rb = GetFloatTuple(pRb, num);
                phi = GetFloatTuple(pPhi, num);
            }
            GC.KeepAlive(contours);
            return ret;
        }

        /// <summary>
        /// 轮廓点集等效椭圆参数
        /// </summary>
        public int mvpEllipticAxisPointsContourXld(MvpContours contours, ref float[] ra, ref float[] rb, ref float[] phi)
        {
            IntPtr pRa = IntPtr.Zero;
            IntPtr pRb = IntPtr.Zero;
            IntPtr pPhi = IntPtr.Zero;
            int num = 0;
            MvpContourStruct srcTmp = contours.GetMvpContourStruct();
            // Same marshaling as the contour variant above, but calls the points-based native
            // function.
            int ret = MvpContourApi.mvpEllipticAxisPointsContourXld(ref srcTmp, ref pRa, ref pRb, ref pPhi, ref num);
            if (ret == (int)ErrorInfoEnum.MVP_SYS_OK && num > 0)
            {
                ra = GetFloatTuple(pRa, num);
                rb = GetFloatTuple(pRb, num);
                phi = GetFloatTuple(pPhi, num);
            }
            GC.KeepAlive(contours);
            return ret;
        }

        /// <summary>
        /// 轮廓高宽比
        /// </summary>
        public int mvpHeightWidthRatioContourXld(MvpContours contours, ref float[] height, ref float[] width, ref float[] ratio)
        {
            IntPtr pHeight = IntPtr.Zero;
            IntPtr pWidth = IntPtr.Zero;
            IntPtr pRatio = IntPtr.Zero;
            int num = 0;
            MvpContourStruct srcTmp = contours.GetMvpContourStruct();
            // Height, width and their ratio are returned as three parallel float arrays of length
            // num.
            int ret = MvpContourApi.mvpHeightWidthRatioContourXld(ref srcTmp, ref pHeight, ref pWidth, ref pRatio, ref num);
            if (ret == (int)ErrorInfoEnum.MVP_SYS_OK && num > 0)
            {
                height = GetFloatTuple(pHeight, num);
                width = GetFloatTuple(pWidth, num);
                ratio = GetFloatTuple(pRatio, num);
            }
            GC.KeepAlive(contours);
            return ret;
        }

        /// <summary>
        /// 轮廓长度
        /// </summary>
        public int mvpLengthContourXld(MvpContours contours, ref float[] length)
        {
            // Single float per contour through GetFeature.
            return GetFeature(contours, MvpContourApi.mvpLengthContourXld, ref length);
        }

        /// <summary>
        /// 轮廓二阶矩
        /// </summary>
        public int mvpMomentsContourXld(MvpContours contours, ref float[] moment, ref float[] m20, ref float[] m02)
        {
            IntPtr pMoment = IntPtr.Zero;
            IntPtr pM20 = IntPtr.Zero;
            IntPtr pM02 = IntPtr.Zero;
            int num = 0;
            MvpContourStruct srcTmp = contours.GetMvpContourStruct();
            // Three parallel float arrays per contour. They are left unchanged if the status is
            // not OK or num is 0.
            int ret = MvpContourApi.mvpMomentsContourXld(ref srcTmp, ref pMoment, ref pM20, ref pM02, ref num);
            if (ret == (int)ErrorInfoEnum.MVP_SYS_OK && num > 0)
            {
                moment = GetFloatTuple(pMoment, num);
                m20 = GetFloatTuple(pM20, num);
                m02 = GetFloatTuple(pM02, num);
            }
            GC.KeepAlive(contours);
            return ret;
        }

        /// <summary>
        /// 轮廓点集二阶矩
        /// </summary>
        public int mvpMomentsPointsContourXld(MvpContours contours, ref float[] moment, ref float[] m20, ref float[] m02)
        {
            IntPtr pMoment = IntPtr.Zero;
            IntPtr pM20 = IntPtr.Zero;
            IntPtr pM02 = IntPtr.Zero;
            int num = 0;
            MvpContourStruct srcTmp = contours.GetMvpContourStruct();
            // Points-based counterpart of the moments query, with identical buffer handling.
            int ret = MvpContourApi.mvpMomentsPointsContourXld(ref srcTmp, ref pMoment, ref pM20, ref pM02, ref num);
            if (ret == (int)ErrorInfoEnum.MVP_SYS_OK && num > 0)
            {
                moment = GetFloatTuple(pMoment, num);
                m20 = GetFloatTuple(pM20, num);
                m02 = GetFloatTuple(pM02, num);
            }
            GC.KeepAlive(contours);
            return ret;
        }

        /// <summary>
        /// 轮廓方向
        /// </summary>
        public int mvpOrientationContourXld(MvpContours contours, ref float[] phi)
        {
            // Orientation is one float per contour, read through GetFeature.
            return GetFeature(contours, MvpContourApi.mvpOrientationContourXld, ref phi);
        }

        /// <summary>
        /// 轮廓点集方向
        /// </summary>
        public int mvpOrientationPointsContourXld(MvpContours contours, ref float[] phi)
        {
            // Points variant of orientation, also through GetFeature.
            return GetFeature(contours, MvpContourApi.mvpOrientationPointsContourXld, ref phi);
        }

        /// <summary>
        /// 轮廓矩形度
        /// </summary>
        public int mvpRectangularityContourXld(MvpContours contours, ref float[] rectangularity)
        {
            // Single float per contour through GetFeature.
            return GetFeature(contours, MvpContourApi.mvpRectangularityContourXld, ref rectangularity);
        }

        /// <summary>
        /// 轮廓最小外接圆
        /// </summary>
        public int mvpSmallestCircleContourXld(MvpContours contours, ref float[] row, ref float[] column, ref float[] radius)
        {
            IntPtr pRow = IntPtr.Zero;
            IntPtr pColumn = IntPtr.Zero;
            IntPtr pRadius = IntPtr.Zero;
            int num = 0;
            MvpContourStruct srcTmp = contours.GetMvpContourStruct();
            // The centre (row, column) and radius form one circle per contour, in three parallel
            // arrays.
            int ret = MvpContourApi.mvpSmallestCircleContourXld(ref srcTmp, ref pRow, ref pColumn, ref pRadius, ref num);
            if (ret == (int)ErrorInfoEnum.MVP_SYS_OK && num > 0)
            {
                row = GetFloatTuple(pRow, num);
                column = GetFloatTuple(pColumn, num);
                radius = GetFloatTuple(pRadius, num);
            }
            GC.KeepAlive(contours);
            return ret;
        }

        /// <summary>
        /// 轮廓最小外接矩形
        /// </summary>
        public int mvpSmallestRectangle1ContourXld(MvpContours contours, ref float[] row1, ref float[] column1, ref float[] row2, ref float[] column2)
        {
            IntPtr pRow1 = IntPtr.Zero;
            IntPtr pColumn1 = IntPtr.Zero;
            IntPtr pRow2 = IntPtr.Zero;
            IntPtr pColumn2 = IntPtr.Zero;
            int num = 0;
            MvpContourStruct srcTmp = contours.GetMvpContourStruct();
            // Two corner points per contour, split into four arrays that share one count.
            int ret = MvpContourApi.mvpSmallestRectangle1ContourXld(ref srcTmp, ref pRow1, ref pColumn1, ref pRow2, ref pColumn2, ref num);
            if (ret == (int)ErrorInfoEnum.MVP_SYS_OK && num > 0)
            {
                row1 = GetFloatTuple(pRow1, num);
                column1 = GetFloatTuple(pColumn1, num);
                row2 = GetFloatTuple(pRow2, num);
                column2 = GetFloatTuple(pColumn2, num);
            }
            GC.KeepAlive(contours);
            return ret;
        }

        /// <summary>
        /// 轮廓最小外接旋转矩形
        /// </summary>
        public int mvpSmallestRectangle2ContourXld(MvpContours contours, ref float[] row, ref float[] column, ref float[] phi, ref float[] length1, ref float[] length2)
        {
            IntPtr pRow = IntPtr.Zero;
            IntPtr pColumn = IntPtr.Zero;
            IntPtr pPhi = IntPtr.Zero;
            IntPtr pLength1 = IntPtr.Zero;
            IntPtr pLength2 = IntPtr.Zero;
            int num = 0;
            MvpContourStruct srcTmp = contours.GetMvpContourStruct();
            // Five parallel arrays per contour: centre, angle and the two lengths. Entry i in each
            // describes the same rectangle.
            int ret = MvpContourApi.mvpSmallestRectangle2ContourXld(ref srcTmp, ref pRow, ref pColumn, ref pPhi, ref pLength1, ref pLength2, ref num);
            if (ret == (int)ErrorInfoEnum.MVP_SYS_OK && num > 0)
            {
                row = GetFloatTuple(pRow, num);
                column = GetFloatTuple(pColumn, num);
                phi = GetFloatTuple(pPhi, num);
                length1 = GetFloatTuple(pLength1, num);
                length2 = GetFloatTuple(pLength2, num);
            }
            GC.KeepAlive(contours);
            return ret;
        }

        /// <summary>
        /// 判断轮廓是否闭合
        /// </summary>
        public int mvpTestClosedContourXld(MvpContours contours, ref int[] closed)
        {
            IntPtr pClosed = IntPtr.Zero;
            int num = 0;
            MvpContourStruct srcTmp = contours.GetMvpContourStruct();
            // Closed flags come back as integers, one per contour, so GetIntTuple is used.
            int ret = MvpContourApi.mvpTestClosedContourXld(ref srcTmp, ref pClosed, ref num);
            if (ret == (int)ErrorInfoEnum.MVP_SYS_OK && num > 0)
            {
                closed = GetIntTuple(pClosed, num);
            }
            GC.KeepAlive(contours);
            return ret;
        }

        /// <summary>
        /// 判断轮廓是否自相交
        /// </summary>
        public int mvpTestSelfIntersectionContourXld(MvpContours contours, int closeXld, ref int[] isOverlapping)
        {
            IntPtr pIsOverlapping = IntPtr.Zero;
            int num = 0;
            MvpContourStruct srcTmp = contours.GetMvpContourStruct();
            // closeXld is passed by value to the native call. The result is one integer flag per
            // contour.
            int ret = MvpContourApi.mvpTestSelfIntersectionContourXld(ref srcTmp, closeXld, ref pIsOverlapping, ref num);
            if (ret == (int)ErrorInfoEnum.MVP_SYS_OK && num > 0)
            {
                isOverlapping = GetIntTuple(pIsOverlapping, num);
            }
            GC.KeepAlive(contours);
            return ret;
        }

        /// <summary>
        /// 轮廓直线拟合
        /// </summary>
        public int mvpFitLineContourXld(ref MvpContours contours, int algorithm, int maxNumPoints, int clippingPoints, int iterations, float clippingFactor, ref float[] rowBegin, ref float[] colBegin, ref float[] rowEnd, ref float[] colEnd, ref float[] nr, ref float[] nc, ref float[] dist)
        {
            IntPtr pRowBegin = IntPtr.Zero;
            IntPtr pColBegin = IntPtr.Zero;
            IntPtr pRowEnd = IntPtr.Zero;
            IntPtr pColEnd = IntPtr.Zero;
            IntPtr pNr = IntPtr.Zero;
            IntPtr pNc = IntPtr.Zero;
            IntPtr pDist = IntPtr.Zero;
            int num = 0;
            MvpContourStruct srcTmp = contours.GetMvpContourStruct();
            // The five fitting parameters are forwarded unchanged. On success the seven output
            // buffers all have num entries, one fitted line per contour.
            int ret = MvpContourApi.mvpFitLineContourXld(ref srcTmp, algorithm, maxNumPoints, clippingPoints, iterations, clippingFactor, ref pRowBegin, ref pColBegin, ref pRowEnd, ref pColEnd, ref pNr, ref pNc, ref pDist, ref num);
            if (ret == (int)ErrorInfoEnum.MVP_SYS_OK && num > 0)
            {
                rowBegin = GetFloatTuple(pRowBegin, num);
                colBegin = GetFloatTuple(pColBegin, num);
                rowEnd = GetFloatTuple(pRowEnd, num);
                colEnd = GetFloatTuple(pColEnd, num);
                nr = GetFloatTuple(pNr, num);
                nc = GetFloatTuple(pNc, num);
                dist = GetFloatTuple(pDist, num);
            }
            // contours is a ref parameter here. KeepAlive applies to the object it refers to after
            // the call.
            GC.KeepAlive(contours);
            return ret;
        }

        /// <summary>
        /// 轮廓仿射变换
        /// </summary>
        public ErrorInfoEnum mvpAffineTransContourXld(MvpContours contours, ref MvpContours contoursAffineTrans, MvpHomMat homMat)
        {
            // Source and destination are both passed as struct copies. The destination copy is the
            // one the native call fills.
            MvpContourStruct srcTmp = contours.GetMvpContourStruct();
            MvpContourStruct dstTmp = contoursAffineTrans.GetMvpContourStruct();
            // The matrix wrapper is also converted to its native struct form.
            MvpHomMatStruct homMatTmp = homMat.getHomMatStruct();
            int ret = MvpContourApi.mvpAffineTransContourXld(ref srcTmp, ref dstTmp, ref homMatTmp);
            // The filled destination struct is written back to the wrapper whatever the status, so
            // callers should check the return value before using contoursAffineTrans.
            contoursAffineTrans.Update(dstTmp);
            GC.KeepAlive(contours);
            // Unlike the other methods, the status is cast to ErrorInfoEnum rather than returned
            // as a raw int.
            return (ErrorInfoEnum)ret;
        }

        /// <summary>
        /// 合并两组轮廓
        /// </summary>
        public int mvpConcatContourXld(MvpContours contours, MvpContours contourSrc2, ref MvpContours concatContours)
        {
            // Both source sets are copied into structs, and concatContours supplies the struct
            // that receives the merged result.
            MvpContourStruct src1Tmp = contours.GetMvpContourStruct();
            MvpContourStruct src2Tmp = contourSrc2.GetMvpContourStruct();
            MvpContourStruct dstTmp = concatContours.GetMvpContourStruct();
            int ret = MvpContourApi.mvpConcatContourXld(ref src1Tmp, ref src2Tmp, ref dstTmp);
            // Update runs even if ret reports an error, copying back whatever state the native
            // call left in dstTmp.
            concatContours.Update(dstTmp);
            GC.KeepAlive(contours);
            // Both inputs are kept alive, because both of their structs were in use during the
            // call.
            GC.KeepAlive(contourSrc2);
            return ret;
        }

        /// <summary>
        /// 复制部分轮廓
        /// </summary>
        public int mvpCopyContourXld(MvpContours contours, ref MvpContours contToDst, int index, int numObj)
        {
            MvpContourStruct srcTmp = contours.GetMvpContourStruct();
            MvpContourStruct dstTmp = contToDst.GetMvpContourStruct();
            // index and numObj are passed by value and select which contours are copied into the
            // destination.
            int ret = MvpContourApi.mvpCopyContourXld(ref srcTmp, ref dstTmp, index, numObj);
            contToDst.Update(dstTmp);
            GC.KeepAlive(contours);
            return ret;
        }

        /// <summary>
        /// 按索引选择轮廓
        /// </summary>
        public int mvpSelectContourXld(MvpContours contours, ref MvpContours contToDst, int[] index)
        {
            MvpContourStruct srcTmp = contours.GetMvpContourStruct();
            MvpContourStruct dstTmp = contToDst.GetMvpContourStruct();
            // The native call receives the address of the first element of index, with
            // index.Length as the count. An empty array throws IndexOutOfRangeException here,
            // before the native call runs.
            int ret = MvpContourApi.mvpSelectContourXld(ref srcTmp, ref dstTmp, ref index[0], index.Length);
            contToDst.Update(dstTmp);
            GC.KeepAlive(contours);
            return ret;
        }

        /// <summary>
        /// 按形状特征选择轮廓
        /// </summary>
        public int mvpSelectShapeContoursXld(MvpContours contours, ref MvpContours outContours, EContoursShapeType[] features,
            int operation, float[] min, float[] max)
        {
            // Each enum value is converted to its underlying int, because the native function
            // takes a plain int array.
            int[] intFeatures = new int[features.Length];
            for (int i = 0; i < intFeatures.Length; ++i)
            {
                intFeatures[i] = (int)features[i];
            }
            MvpContourStruct srcTmp = contours.GetMvpContourStruct();
            MvpContourStruct dstTmp = outContours.GetMvpContourStruct();
            // Features, min and max are each passed as a first-element reference plus their own
            // length. An empty array in any of them throws before the call.
            int ret = MvpContourApi.mvpSelectShapeContoursXld(ref srcTmp, ref dstTmp, ref intFeatures[0], intFeatures.Length, operation,
                ref min[0], min.Length, ref max[0], max.Length);
            outContours.Update(dstTmp);
            GC.KeepAlive(contours);
            return ret;
        }

        /// <summary>
        /// 轮廓分割
        /// </summary>
        public int mvpSegmentContoursXld(MvpContours contours, ref MvpContours outContours, int mode, int smoothCont, float maxLineDist1, float maxLineDist2)
        {
            MvpContourStruct srcTmp = contours.GetMvpContourStruct();
            MvpContourStruct dstTmp = outContours.GetMvpContourStruct();
            int ret = MvpContourApi.mvpSegmentContoursXld(ref srcTmp, ref dstTmp, mode, smoothCont, maxLineDist1, maxLineDist2);
            outContours.Update(dstTmp);
            GC.KeepAlive(contours);
            return ret;
        }

        /// <summary>
        /// 轮廓排序
        /// </summary>
        public int mvpSortContourXld(MvpContours contours, ref MvpContours contDst, int sortMode, bool isRiseOrder, bool isCol)
        {
            MvpContourStruct srcTmp = contours.GetMvpContourStruct();
            MvpContourStruct dstTmp = contDst.GetMvpContourStruct();
            // The booleans become 0/1 integers for the native side. For example, isRiseOrder =
            // true and isCol = false send 1 and 0.
            int ret = MvpContourApi.mvpSortContourXld(ref srcTmp, ref dstTmp, sortMode, isRiseOrder ? 1 : 0, isCol ? 1 : 0);
            contDst.Update(dstTmp);
            GC.KeepAlive(contours);
            return ret;
        }

        /// <summary>
        /// 生成平行轮廓
        /// </summary>
        public int mvpGenParallelContourXld(ref MvpContours srcContours, ref MvpContours parContours, int mode, float distance)
        {
            MvpContourStruct srcTmp = srcContours.GetMvpContourStruct();
            MvpContourStruct dstTmp = parContours.GetMvpContourStruct();
            // mode and distance are forwarded by value. The parallel contours are written into
            // parContours through dstTmp.
            int ret = MvpContourApi.mvpGenParallelContourXld(ref srcTmp, ref dstTmp, mode, distance);
            parContours.Update(dstTmp);
            GC.KeepAlive(srcContours);
            return ret;
        }

        /// <summary>
        /// 轮廓形状变换
        /// </summary>
        public int mvpShapeTransXld(ref MvpContours inContours, ref MvpContours outContours, EContourShapeType type)
        {
            MvpContourStruct srcTmp = inContours.GetMvpContourStruct();
            MvpContourStruct dstTmp = outContours.GetMvpContourStruct();
            // The enum is passed as its int value.
            int ret = MvpContourApi.mvpShapeTransXld(ref srcTmp, ref dstTmp, (int)type);
            outContours.Update(dstTmp);
            GC.KeepAlive(inContours);
            return ret;
        }

        /// <summary>
        /// 生成多边形轮廓
        /// </summary>
        public int mvpGenContourPolygonXld(ref MvpContours contours, float[] row, float[] col)
        {
            // Allocates 4 bytes per float. For example, 5 rows gives 20 bytes. The col buffer is
            // sized from col.Length separately.
            IntPtr pRow = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(float)) * row.Length);
            Marshal.Copy(row, 0, pRow, row.Length);
            IntPtr pCol = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(float)) * col.Length);
            Marshal.Copy(col, 0, pCol, col.Length);
            MvpContourStruct dstTmp = contours.GetMvpContourStruct();
            // The point count comes only from row.Length, so col is expected to hold at least as
            // many entries.
            int ret = MvpContourApi.mvpGenContourPolygonXld(ref dstTmp, pRow, pCol, row.Length);
            contours.Update(dstTmp);
            // The coordinate buffers are freed only after the native call and Update have both
            // finished.
            Marshal.FreeHGlobal(pRow);
            Marshal.FreeHGlobal(pCol);
            return ret;
        }

        /// <summary>
        /// 生成十字轮廓
        /// </summary>
        public int mvpGenCrossContourXld(ref MvpContours contours, float[] row, float[] col, float size, float angle)
        {
            MvpContourStruct dstTmp = contours.GetMvpContourStruct();
            // Only row.Length is passed as the count. The native side receives the first-element
            // addresses of row and col, so an empty row throws IndexOutOfRangeException before the
            // call.
            int ret = MvpContourApi.mvpGenCrossContourXld(ref dstTmp, ref row[0], ref col[0], row.Length, size, angle);
            contours.Update(dstTmp);
            return ret;
        }

        /// <summary>
        /// 生成旋转矩形轮廓
        /// </summary>
        public int mvpGenRectangle2ContourXld(ref MvpContours contours, float[] row, float[] col, float[] phi, float[] length1, float[] length2)
        {
            MvpContourStruct dstTmp = contours.GetMvpContourStruct();
            // All five arrays are passed by first-element reference, but row.Length alone is the
            // count. Every other array should be at least that long.
            int ret = MvpContourApi.mvpGenRectangle2ContourXld(ref dstTmp, ref row[0], ref col[0], ref phi[0], ref length1[0], ref length2[0], row.Length);
            contours.Update(dstTmp);
            return ret;
        }

        /// <summary>
        /// 生成圆或圆弧轮廓
        /// </summary>
        public int mvpGenCircleContourXld(ref MvpContours contours, double[] row, double[] column, double[] radius,
            double[] startPhi, double[] endPhi, EContourPointOrderType[] pointOrder, double resolution)
        {
            // Each double array is narrowed to float and copied into its own unmanaged block. All
            // five are freed together after the call.
            IntPtr pRow = DoublesToFloatPtr(row);
            IntPtr pColumn = DoublesToFloatPtr(column);
            IntPtr pRadius = DoublesToFloatPtr(radius);
            IntPtr pStartPhi = DoublesToFloatPtr(startPhi);
            IntPtr pEndPhi = DoublesToFloatPtr(endPhi);
            // Point order enums become ints in a separate unmanaged block, freed along with the
            // coordinate blocks.
            int[] intPointOrder = new int[pointOrder.Length];
            for (int i = 0; i < intPointOrder.Length; ++i)
            {
                intPointOrder[i] = (int)pointOrder[i];
            }
            IntPtr pPointOrder = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(int)) * intPointOrder.Length);
            Marshal.Copy(intPointOrder, 0, pPointOrder, intPointOrder.Length);
            MvpContourStruct dstTmp = contours.GetMvpContourStruct();
            // resolution is narrowed to float, and the number of circles is taken from row.Length.
            int ret = MvpContourApi.mvpGenCircleContourXld(ref dstTmp, pRow, pColumn, pRadius, pStartPhi, pEndPhi, pPointOrder,
                (float)resolution, row.Length);
            contours.Update(dstTmp);
            // All six blocks are freed after Update, so the native call must not keep these
            // pointers past its return.
            Marshal.FreeHGlobal(pRow);
            Marshal.FreeHGlobal(pColumn);
            Marshal.FreeHGlobal(pRadius);
            Marshal.FreeHGlobal(pStartPhi);
            Marshal.FreeHGlobal(pEndPhi);
            Marshal.FreeHGlobal(pPointOrder);
            return ret;
        }

        /// <summary>
        /// double 数组转 float 后复制到非托管内存，用完以 Marshal.FreeHGlobal 释放
        /// </summary>
        private static IntPtr DoublesToFloatPtr(double[] values)
        {
            // Narrowing to float keeps only float precision. For example, 0.1 becomes roughly
            // 0.100000001.
            float[] floats = new float[values.Length];
            for (int i = 0; i < floats.Length; ++i)
            {
                floats[i] = (float)values[i];
            }
            // Allocates 4 bytes per value. For example, 3 values give 12 bytes. The caller frees
            // the block with Marshal.FreeHGlobal.
            IntPtr p = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(float)) * floats.Length);
            Marshal.Copy(floats, 0, p, floats.Length);
            return p;
        }

        /// <summary>
        /// 将轮廓绘制到新图像
        /// </summary>
        public int mvpContourXldToImage(MvpContours contours, ref MvpImage dst, int channel, MvpColor color, int width, int height)
        {
            MvpContourStruct srcTmp = contours.GetMvpContourStruct();
            // The destination image's struct is passed in, and width and height describe the image
            // the native call renders into.
            MvpImageStruct dstTmp = dst.GetImageStruct();
            // The color lives in unmanaged memory only for the duration of the native call, then
            // it is freed.
            IntPtr pColor = ColorToPtr(color);
            int ret = MvpContourApi.mvpContourXldToImage(ref srcTmp, ref dstTmp, channel, pColor, width, height);
            // The rendered image state is written back to dst before the color block is released.
            dst.Update(dstTmp);
            Marshal.FreeHGlobal(pColor);
            GC.KeepAlive(contours);
            return ret;
        }

        /// <summary>
        /// 将轮廓绘制到图像上
        /// </summary>
        public int mvpDrawContourXld(MvpContours contours, ref MvpImage imgSrc, ref MvpImage dst, int channel, MvpColor color)
        {
            MvpContourStruct srcTmp = contours.GetMvpContourStruct();
            MvpImageStruct imgTmp = imgSrc.GetImageStruct();
            MvpImageStruct dstTmp = dst.GetImageStruct();
            IntPtr pColor = ColorToPtr(color);
            // imgSrc is the image to draw on and dst receives the result. Only dst is updated
            // afterwards.
            int ret = MvpContourApi.mvpDrawContourXld(ref srcTmp, ref imgTmp, ref dstTmp, channel, pColor);
            dst.Update(dstTmp);
            Marshal.FreeHGlobal(pColor);
            GC.KeepAlive(contours);
            // imgSrc is kept alive as well, because its struct was read by the native call.
            GC.KeepAlive(imgSrc);
            return ret;
        }
    }
}
