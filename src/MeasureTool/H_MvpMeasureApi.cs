using System;
using System.Runtime.InteropServices;
using MelvaRa.Common.Params;


namespace MelvaRa.MeasureTool
{
    /**
    * \brief 测量工具类
    */
    internal class H_MvpMeasureApi
    {
        /// <summary>
        /// This must match the native library file name on the load path. Both classes here bind to
        /// the same library, so renaming it means changing both constants.
        /// </summary>
        private const string dllName = "ZalveviaAlgorithm64";

        /** \brief 生成用于边缘定位的卡尺工具。
         @param[in] Row 卡尺的行坐标。
         @param[in] Column 卡尺的列坐标。
         @param[in] Phi 测量矩形的方向。
         @param[in] Length1 卡尺的长。
         @param[in] Length2 卡尺的宽。
         @param[in] Width 测量的积分范围。
         @param[in] Height 沿卡尺方向积分的边。
         @param[in] MeasureHandle 用于测量模型的句柄[Handle]。
         @return 操作正确：MVP_STATUS_OK；否则：MVP_STATUS_ERROR。
         */
        [DllImport(dllName, CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpGenMeasureRectangle2(float Row, float Column, float Phi, float Length1, float Length2, float Width, float Height, ref  System.IntPtr MeasureHandle);

        /** \brief 沿卡尺方向投影出边缘点。
         @param[in] Image 灰度图。
         @param[in] MeasureHandle 已创建的卡尺模型句柄[Handle]。
         @param[in] Threshold 沿卡尺方向滤波后的结果为一阶导函数，灰度值在二次曲线上拟合后，
             定位到边缘处的灰度峰。当Threshold==0 时，有两种情况。
             (1) 当滤波方式为一阶导函数时，寻找局部灰度极大值或极小值的边缘，
             这两种情形所对应的边缘分别对应为沿积分方向场景上明显由暗变亮和由亮变暗的边缘。
             (2) 当滤波方式为二阶导函数时，寻找一阶导函数的零交叉点，即边缘所对应的位置处，
             这两种情形所对应的边缘分别对应为沿积分方向场景上明显由暗变亮和由亮变暗的边缘。
             当Threshold>0时，寻找局部灰度极大值大于Threshold的边缘，
             这两种情形所对应的边缘分别对应为沿积分方向场景上明显由暗变亮和由亮变暗的边缘。
         @param[in] Transition 边缘类型，只对亮边，暗边，亮暗边都有检测三种选项。
         @param[in] Select 边缘选择，只对第一个点，最后一个点，所有点三种选项。
         @param[out] RowEdge 输出的边缘处对应的行坐标[double]。
         @param[out] ColumnEdgePtr 输出的边缘处对应的列坐标[double]。
         @param[out] Amplitude 边缘点对应的灰度值极大或极小值[double]。
         @param[out] Distance 沿卡尺方向计算的，输出的边缘处当前点与前一个输出点的距离[double]。
         @return 操作正确：MVP_STATUS_OK；否则：MVP_STATUS_ERROR。
         */
        [DllImport(dllName, CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpMeasurePos(ref MvpImageStruct Image, IntPtr MeasureHandle,
                    int filterHalfSize, byte Threshold, byte Transition, byte Select, 
                    ref System.IntPtr RowEdge, ref System.IntPtr ColumnEdgePtr, 
                    ref System.IntPtr Amplitude, ref System.IntPtr Distance, ref int EdgeNum);

        /** \brief 沿卡尺方向投影出边缘对[边缘对（Pair）数量等于输出边缘点个数的二分之一，且一个边对包含： 
         一个sp：沿着积分方向由亮变暗的边缘，一个ep：沿着积分方向上由暗变亮的边缘]。
         */
        [DllImport(dllName, CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpMeasurePairs(ref MvpImageStruct Image, IntPtr MeasureHandle,
                    int filterHalfSize, byte Threshold, byte Transition, byte Select, 
                    ref System.IntPtr RowEdgeFirst, ref System.IntPtr ColumnEdgeFirst, 
                    ref System.IntPtr AmplitudeFirst, ref System.IntPtr RowEdgeSecond, 
                    ref System.IntPtr ColumnEdgeSecond, ref System.IntPtr AmplitudeSecond, 
                    ref System.IntPtr IntraDistance, ref System.IntPtr InterDistance, ref int EdgePairsNum);

        /** \brief 平移卡尺。
         @param[in] MeasureHandle 卡尺模型。
         @param[in] Row 平移量的行坐标。
         @param[in] Column 平移量的列坐标。
         @return 操作正确：MVP_STATUS_OK；否则：MVP_STATUS_ERROR。
        */
        [DllImport(dllName, CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpTranslateMeasure(System.IntPtr MeasureHandle, float Row, float Column);

        /** \brief 清除定位时的卡尺。
         @param MeasureHandle 句柄。
         @return 操作正确：MVP_STATUS_OK；否则：MVP_STATUS_ERROR。
         */
        [DllImport(dllName, CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpCloseMeasure(ref System.IntPtr MeasureHandle);
    }

    /// <summary>
    /// 测量工具类
    /// </summary>
    public class MvpMeasureApi
    {
        /// <summary>
        /// This is the same library name as the internal caliper class uses. Both classes must load
        /// the one binary, because a handle or struct from one is passed into functions declared by
        /// the other.
        /// </summary>
        private const string dllName = "ZalveviaAlgorithm64";

        /** \brief 计算定位结果线线夹角。
         @param[in] lineA 输入的点线对中的直线[LinePA]。
         @param[in] lineB 输入的点线对中的直线[LinePA]。
         @param[out] angle 带方向的角度值（弧度值）[float]。 
         @return 操作正确：1；否则：0。 
         */
        [DllImport(dllName, CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpAngleLineLine(MvpLinePA64f lineA,
                                                  MvpLinePA64f lineB,
                                                  ref float angle);

        /** \brief 计算定位结果两点夹角。
         @param[in] pointA 输入的点线对中的点[MvpPoint2D]。
         @param[in] pointB 输入的点线对中的点[MvpPoint2D]。
         @param[out] angle 输出带方向的角度值（弧度单位）[float]。
         @return 操作正确：1；否则：0。 
         */
        [DllImport(dllName, CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpAnglePointPoint(MvpPoint2D64f pointA,
                                                    MvpPoint2D64f pointB,
                                                    ref float angle);

        /** \brief 计算圆和圆的距离。
         @param[in] circleA 输入的结果圆[MvpCircle]。
         @param[in] circleB 输入的结果圆[MvpCircle]。
         @param[out] distance 输出的两圆的距离[double]。
         @param[out] pointA 距离最近点对中的点[MvpPoint2D]。
         @param[out] pointB 距离最近点对中的点[MvpPoint2D]。
         @return 操作正确：1；否则：0。 
        */
        [DllImport(dllName, CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpDistanceCircleCircle(MvpCircle64f circleA,
                                                        MvpCircle64f circleB,
                                                        ref double distance,
                                                        ref MvpPoint2D64f pointA,
                                                        ref MvpPoint2D64f pointB);

        /** \brief 计算直线和圆的距离。
         @param[in] line 输入的结果直线[LinePA]。
         @param[in] circle 输入的结果圆[MvpCircle]。
         @param[out] distance 输出的直线和圆的距离[double]。
         @param[out] linePoint 距离最近点对中的直线的点[MvpPoint2D]。
         @param[out] circlePoint 距离最近点对中的圆的点[MvpPoint2D]。
         @return 操作正确：1；否则：0。 
        */
        [DllImport(dllName, CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpDistanceLineCircle(MvpLinePA64f line,
                                                       MvpCircle64f circle,
                                                       ref double distance,
                                                       ref MvpPoint2D64f linePoint,
                                                       ref MvpPoint2D64f circlePoint);

        /** \brief 计算点到圆的距离。
         @param[in] point 输入的结果点[MvpPoint2D]。
         @param[in] circle 输入的结果圆[MvpCircle]。
         @param[out] distance 输出的点和圆的距离[double]。
         @param[out] circlePoint 距离最近点对中的圆的点[MvpPoint2D]。
         @return 操作正确：1；否则：0。 
        */
        [DllImport(dllName, CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpDistancePointCircle(MvpPoint2D64f point,
                                                        MvpCircle64f circle,
                                                        ref double distance,
                                                        ref MvpPoint2D64f circlePoint);

        /** \brief 计算点到直线的距离。
         @param[in] point 输入的结果点[MvpPoint2D]。
         @param[in] line 输入的结果直线[LinePA]。
         @param[out] distance 输出的点和直线的距离[double]。
         @param[out] linePoint 距离最近点对中的直线的点[MvpPoint2D]。
         @return 操作正确：1；否则：0。 
         */
        [DllImport(dllName, CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpDistancePointLine(MvpPoint2D64f point,
                                                      MvpLinePA64f line,
                                                      ref double distance,
                                                      ref MvpPoint2D64f linePoint);

        /** \brief 计算两点距离。
         @param[in] pointA 输入的点线对中的点[MvpPoint2D]。
         @param[in] pointB 输入的点线对中的点[MvpPoint2D]。
         @param[out] distance 输出的点之间的距离[double]。
         @param[out] angle 逆时针方向的角度（弧度单位）[float]。
         @return 操作正确：1；否则：0。 
        */
        [DllImport(dllName, CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpDistancePointPoint(MvpPoint2D64f pointA,
                                                       MvpPoint2D64f pointB,
                                                       ref double distance,
                                                       ref float angle);

        /** \brief 计算点到线段的距离。
         @param[in] point 输入的点[MvpPoint2D]。
         @param[in] lineSeg 输入的线段[LineSeg]。
         @param[out] distance 输出的点和线段之间的距离[double]。
         @param[out] segPoint 距离最近的线段上的点[MvpPoint2D]。
         @return 操作正确：1；否则：0。
        */
        [DllImport(dllName, CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpDistancePointSegment(MvpPoint2D64f point,
                                                         MvpLineSeg lineSeg,
                                                         ref double distance,
                                                         ref MvpPoint2D64f segPoint);

        /** \brief 计算线段和圆的距离。
         @param[in] lineSeg 输入的结果点线对中的线段[LineSeg]。
         @param[in] circle 输入的结果点线对中的圆[MvpCircle]。
         @param[out] distance 输出的线段和圆之间的距离[double]。
         @param[out] segPoint 距离最近点对中的线段上的点[MvpPoint2D]。
         @param[out] circlePoint 距离最近点对中的圆上的点[MvpPoint2D]。
         @return 操作正确：1；否则：0。
         */
        [DllImport(dllName, CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpDistanceSegmentCircle(MvpLineSeg lineSeg,
                                                          MvpCircle64f circle,
                                                          ref double distance,
                                                          ref MvpPoint2D64f segPoint,
                                                          ref MvpPoint2D64f circlePoint);

        /** \brief 计算线段和直线的距离。
         @param[in] segA 输入点线对中的线段[LineSeg]。
         @param[in] lineB 输入点线对中的直线[LinePA]。
         @param[out] distance 输出的距离[double]。
         @param[out] segPointA 距离最近点对中的线段上的点[MvpPoint2D]。
         @param[out] linePointB 距离最近点对中的直线上的点[MvpPoint2D]。
         @param[in] flag 计算位置类型标记：
             0 —— 只返回计算的最短距离；
             1 —— 线段1和直线2的的长度方向均延长；
             2 —— 线段1的长度方向延长；
             >2 —— 只返回计算的最短距离。
         @return 操作正确：1；否则：0。
        */
        [DllImport(dllName, CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpDistanceSegmentLine(MvpLineSeg segA,
                                                        MvpLinePA64f lineB,
                                                        ref double distance,
                                                        ref MvpPoint2D64f segPointA,
                                                        ref MvpPoint2D64f linePointB,
                                                        int flag);

        /** \brief 通过线段和直线得到线段/直线对。
         @param[in] segA 输入点线对中的线段[LineSeg]。
         @param[in] segB 输入点线对中的线段[LineSeg]。
         @param[out] distance 输出的距离[double]。
         @param[out] segPointA 距离最近点对中的线段上的点[MvpPoint2D]。
         @param[out] segPointB 距离最近点对中的线段上的点[MvpPoint2D]。
         @param[in] flag 计算位置类型标记：
             0 —— 只返回计算的最短距离；
             1 —— 线段1和线段2的的长度方向均延长；
             2 —— 线段1的长度方向延长；
             3 —— 线段2的长度方向延长；
             >3 —— 只返回计算的最短距离。
         @return 操作正确：1；否则：0。 
        */
        [DllImport(dllName, CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpDistanceSegmentSegment(MvpLineSeg segA,
                                                           MvpLineSeg segB,
                                                           ref double distance,
                                                           ref MvpPoint2D64f segPointA,
                                                           ref MvpPoint2D64f segPointB, 
                                                           int flag);

        /** \brief 计算同心度。
         @param[in] circleA 输入的结果圆[MvpCircle]。
         @param[in] circleB 输入的结果圆[MvpCircle]。
         @param[out] distance 输出的两圆的圆心距离[double]。
         @return 操作正确：1；否则：0。 
         */
        [DllImport(dllName, CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpConcentricity(MvpCircle64f circleA,
                                                  MvpCircle64f circleB,
                                                  ref double distance);

        /** \brief 计算两个圆的交点。
         @param[in] pA 输入的结果圆[MvpCircle]。
         @param[in] pB 输入的结果圆[MvpCircle]。
         @param[out] npt 输出的交点数目[int]。
         @param[out] pts 输出的交点坐标[MvpPoint2D]。
         @return 操作正确：1；否则：0。 
        */
        [DllImport(dllName, CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpIntersectCircleCircle(MvpCircle64f pA,
                                                          MvpCircle64f pB,
                                                          ref int npt,
                                                          ref MvpPoint2D64f pts);

        /** \brief 计算直线和圆的交点。
         @param[in] pA 输入的结果直线[LinePA]。
         @param[in] pB 输入的结果圆[MvpCircle]。
         @param[out] npt 输出的交点数目[int]。
         @param[out] pts 输出的交点坐标[MvpPoint2D]。
         @return 操作正确：1；否则：0。 
        */
        [DllImport(dllName, CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpIntersectLineCircle(MvpLinePA64f pA,
                                                        MvpCircle64f pB,
                                                        ref int npt,
                                                        ref MvpPoint2D64f pts);

        /** \brief 计算两直线的交点。
         @param[in] pA 输入的结果点线对中的直线[LinePA]。
         @param[in] pB 输入的结果点线对中的直线[LinePA]。
         @param[out] angle 输出的两条直线的夹角[float]。
         @param[out] npt 输出的交点数目[int]。
         @param[out] pts 输出的交点坐标[MvpPoint2D]。
         @return 操作正确：1；否则：0。 
        */
        [DllImport(dllName, CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpIntersectLineLine(MvpLinePA64f pA,
                                                      MvpLinePA64f pB,
                                                      ref float angle,
                                                      ref int npt,
                                                      ref MvpPoint2D64f pts);

        /** \brief 计算线段和圆的交点。
         @param[in] pA 输入的结果点线对中的线段[LineSeg]。
         @param[in] pB 输入的结果点线对中的圆[MvpCircle]。
         @param[out] npt 输出的交点数目[int]。
         @param[out] pts 输出的交点坐标[MvpPoint2D]。 
         @return 操作正确：1；否则：0。
        */
        [DllImport(dllName, CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpIntersectSegmentCircle(MvpLineSeg pA,
                                                           MvpCircle64f pB,
                                                           ref int npt,
                                                           ref MvpPoint2D64f pts);

        /** \brief 计算线段之间的交点。
         @param[in] pA 输入的结果点对中的线段[LineSeg]。
         @param[in] pB 输入的结果点对中的线段[LineSeg]。
         @param[out] npt 输出的交点数目[int]。
         @param[out] pts 输出的交点坐标[MvpPoint2D]。
         @return 操作正确：1；否则：0。 
         */
        [DllImport(dllName, CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpIntersectSegmentSegment(MvpLineSeg pA,
                                                            MvpLineSeg pB,
                                                            ref int npt,
                                                            ref MvpPoint2D64f pts);

        /** \brief 计算线段和直线的交点。
         @param[in] pA 输入的结果点线对中的线段[LineSeg]。
         @param[in] pB 输入的结果点线对中的直线[LinePA]。
         @param[out] npt 输出的交点数目[int]。
         @param[out] pts 输出的交点坐标[MvpPoint2D]。
         @return 操作正确：1；否则：0。
        */
        [DllImport(dllName, CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpIntersectSegmentLine(MvpLineSeg pA,
                                                         MvpLinePA64f pB,
                                                         ref int npt,
                                                         ref MvpPoint2D64f pts);

        /** \brief 点斜(直线斜率)到两点转换。
        (起点，终点，线段长度)<==>(点坐标，线段长度，倾斜角度)
         @param[in] ptSlope 输入的线段的起点坐标和长度，线段的倾斜角度[LineSegPtSlope]。
         @param[out] twoPt 输出的线段的起点坐标和终点坐标，线段的长度[LineSegTwoPt]。
         @return 操作正确：1；否则：0。
        */
        [DllImport(dllName, CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpTransferSlope2Pt(ref MvpLineSegPtSlope64f ptSlope,
                                                     ref MvpLineSegTwoPt64f twoPt);

        /** \brief 两点到点斜(直线斜率)转换。
         @param[in] twoPt 输入的线段的起点坐标和终点坐标，线段的长度[LineSegTwoPt]。
         @param[out] ptSlope 输出的线段的起点坐标和长度，线段的倾斜角度[LineSegPtSlope]。
         @return 操作正确：1；否则：0。
        */
        [DllImport(dllName, CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpTransferPt2Slope(ref MvpLineSegTwoPt64f twoPt,
                                                     ref MvpLineSegPtSlope64f ptSlope);

        /** \brief 显式构建直线。
         @param[in] point 输入的点[MvpPoint2D]。
         @param[in] angle 输入直线的角度[float]。
         @param[out] line 创建的直线[LinePA]。
         @return 操作正确：1；否则：0。 
        */
        [DllImport(dllName, CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpCreateLine(MvpPoint2D64f point,
                                               float angle,
                                               ref MvpLinePA64f line);

        /** \brief 创建通过一点且平行于已知直线的平行线。
         @param[in] point 输入的点[MvpPoint2D]。
         @param[in] srcLine 输入的直线[LinePA]。
         @param[out] dstLine 创建的平行直线[LinePA]。
        @return 操作正确：1；否则：0。
        */
        [DllImport(dllName, CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpCreateParallelLinePoint(MvpPoint2D64f point,
            MvpLinePA64f srcLine, ref MvpLinePA64f dstLine);

        /** \brief 创建已知直线平移一段距离的平行线。
         @param[in] distance 输入的线段距离[double]。
         @param[in] srcLine 输入的直线[LinePA]。
         @param[out] dstLine 创建的直线[LinePA]。
         @return 操作正确：1；否则：0。 
        */
        [DllImport(dllName, CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpCreateParallelLineDistance(double distance,
            MvpLinePA64f srcLine, ref MvpLinePA64f dstLine);

        /** \brief 创建通过一点且垂直于已知直线的垂线。
         @param[in] point 输入的点[MvpPoint2D]。
         @param[in] srcLine 输入的直线[LinePA]。
         @param[out] dstLine 创建的直线[LinePA]。
         @return 操作正确：1；否则：0。 
        */
        [DllImport(dllName, CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpCreatePerpendicularLine(MvpPoint2D64f point,
            MvpLinePA64f srcLine, ref MvpLinePA64f dstLine);

        /** \brief 构建线段。
         @param[in] startPoint 输入的点[MvpPoint2D]。
         @param[in] endPoint 输入的点[MvpPoint2D]。
         @param[out] lineSegment 创建的线段[LineSeg]。
         @return 操作正确：1；否则：0。
        */
        [DllImport(dllName, CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpCreateSegment(MvpPoint2D64f startPoint,
            MvpPoint2D64f endPoint, ref MvpLineSegTwoPt64f lineSegment);

        /** \brief 输入两个平行线段输出长度均值线段。
         @param[in] lineSegmentA 输入的结果线段[LineSegTwoPt64f]。
         @param[in] lineSegmentB 输入的结果线段[LineSegTwoPt64f]。
         @param[out] lineSegment 创建的线段[LineSegTwoPt64f]。
         @return 操作正确：1；否则：0。 
        */
        [DllImport(dllName, CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpCreateSegmentAvgSegment(MvpLineSegTwoPt64f lineSegmentA,
            MvpLineSegTwoPt64f lineSegmentB, ref MvpLineSegTwoPt64f lineSegment);

        /** \brief 显式构建圆。
         @param[in] centerPoint 输入的点[MvpPoint2D]。
         @param[in] radius 输入的半径[double]。
         @param[out] circle 创建的圆[MvpCircle]。
         @return 操作正确：1；否则：0。 
        */
        [DllImport(dllName, CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpCreateCircle(MvpPoint2D64f centerPoint,
            double radius, ref MvpCircle64f circle);

        /** \brief 创建通过线段中点的垂线。
         @param[in] startPoint 输入的点[MvpPoint2D]。
         @param[in] endPoint 输入的点[MvpPoint2D]。
         @param[out] line 创建的直线[LinePA]。
         @return 操作正确：1；否则：0。 
        */
        [DllImport(dllName, CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpCreateMidperpendicular(MvpPoint2D64f startPoint,
            MvpPoint2D64f endPoint, ref MvpLinePA64f line);

        /** \brief 内部投影线段。
         @param[in] row 输入的行坐标[double]。
         @param[in] column 输入的列坐标[double]。
         @param[in] row1 输入的结果点对中线段的行坐标[double]。
         @param[in] column1 输入的结果点对中线段的列坐标[double]。
         @param[in] row2 输入的结果点对中线段的行坐标[double]。
         @param[in] column2 输入的结果点对中线段的列坐标[double]。
         @param[out] rowProj 投影线段的起始点的行坐标[double]。
         @param[out] colProj 投影线段的起始点的列坐标[double]。
         @return 操作正确：1；否则：0。 
        */
        [DllImport(dllName, CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpProjectionPlInner(double row,
                                                     double column,
                                                     double row1,
                                                     double column1,
                                                     double row2,
                                                     double column2,
                                                     ref double rowProj,
                                                     ref double colProj);

        /** \brief 对点集进行因子投影。
         @param[in] row 输入的点集中的每个点的行坐标[double]。
         @param[in] column 输入的点集中的每个点的列坐标[double]。
         @param[in] npt 输入点集中的数目[int]。
         @param[in] row1 输入的结果点对中直线的行坐标[double]。
         @param[in] column1 输入的结果点对中直线的列坐标[double]。
         @param[in] row2 输入的结果点对中直线的行坐标[double]。
         @param[in] column2 输入的结果点对中直线的列坐标[double]。
         @param[in] nline 输入直线的数目[int]。
         @param[out] rowProj 输出的投影点集的行坐标[double]。
         @param[out] colProj 输出的投影点集的列坐标[double]。
         @return 操作正确：1；否则：0。 
        */
        [DllImport(dllName, CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpProjectionPl(ref double row,
                                                       ref double column,
                                                       int npt,
                                                       ref double row1,
                                                       ref double column1,
                                                       ref double row2,
                                                       ref double column2,
                                                       int nline,
                                                       ref double rowProj,
                                                       ref double colProj);

        /** \brief [进行直线和弧线求交点]。
        @param[in] lineRow1 输入直线起始点的Y坐标。
        @param[in] lineColumn1 输入直线起始点的X坐标。
        @param[in] lineRow2 输入直线终止点的Y坐标。
        @param[in] lineColumn2 输入直线终止点的X坐标。
        @param[in] circleRow 输入圆弧圆点的Y坐标。
        @param[in] circleColumn 输入圆弧圆点的X坐标。
        @param[in] circleRadius 输入圆弧的半径。
        @param[in] circleStartPhi 输入圆弧曲线的起始角度。
        @param[in] circleEndPhi 输入圆弧曲线的结束角度。
        @param[in] circlePointOrder 选择圆弧的走向,1表示正，反表示负。
        @param[out] row 输出交点坐标的Y坐标。
        @param[out] column 输出交点坐标的X坐标。
        @param[out] npt 输出交点的个数。
        */
        [DllImport(dllName, CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpIntersectionLineCircle(double lineRow1,
                                                           double lineColumn1,
                                                           double lineRow2,
                                                           double lineColumn2,
                                                           double circleRow,
                                                           double circleColumn,
                                                           double circleRadius,
                                                           double circleStartPhi,
                                                           double circleEndPhi,
                                                           int circlePointOrder,
                                                           ref double row,
                                                           ref double column,
                                                           ref int npt);

        /** \brief 内部计算结果线线夹角。
         @param[in] rowBegin1 输入的结果点线对中的直线的起始点的行坐标[double]。
         @param[in] colBegin1 输入的结果点线对中的直线的起始点的列坐标[double]。
         @param[in] rowEnd1 输入的结果点线对中的直线的终止点的行坐标[double]。
         @param[in] colEnd1 输入的结果点线对中的直线的终止点的列坐标（double）。
         @param[in] rowBegin2 输入的结果点线对中的直线的起始点的行坐标[double]。
         @param[in] colBegin2 输入的结果点线对中的直线的起始点的列坐标[double]。
         @param[in] rowEnd2 输入的结果点线对中的直线的终止点的行坐标[double]。
         @param[in] colEnd2 输入的结果点线对中的直线的终止点的列坐标（double）。
         @param[out] angle 带方向的角度值（弧度值）[double]。 
         @return 操作正确：1；否则：0。 
         */
        [DllImport(dllName, CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpAngleLlInner(double rowBegin1,
                                                 double colBegin1,
                                                 double rowEnd1,
                                                 double colEnd1,
                                                 double rowBegin2,
                                                 double colBegin2,
                                                 double rowEnd2,
                                                 double colEnd2,
                                                 out double angle);
    }
}
