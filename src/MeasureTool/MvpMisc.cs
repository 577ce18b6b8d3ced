/*
 * Provides planar measurements on points given as separate row and column coordinates:
 * point-to-line and point-to-point distances, direction angles, projections, line-circle
 * intersections and angles between lines. The distances and the row/column direction angle are
 * computed in managed code. Projection, intersection, line-line angle and point-pair angle go to
 * MvpMeasureApi native calls, whose return codes are handed to MvpAPI.ErrorMessage. Most
 * operations come in a scalar form and an array form that repeats the same computation element by
 * element. The MvpLineOrientation pair temporarily changes the radian and clockwise settings held
 * by MvpOperatorSet and then writes back the values it read, so those settings are shared state.
 */
using System;
using MelvaRa.Common.Params;
using MelvaRa.MvpContour.Params;
using MelvaRa.Common;

namespace MelvaRa.MeasureTool
{
    /// <summary>
    /// Holds no fields, so each call depends only on its arguments and, for the orientation
    /// methods, on the MvpOperatorSet system settings.
    /// </summary>
    public class MvpMisc
    {
        /// <summary>
        /// 点到线段的距离
        /// </summary>
        /// <param name="row">待计算点的行坐标集</param>
        /// <param name="column">待计算点的列坐标集</param>
        /// <param name="row1">线起始点的行坐标集</param>
        /// <param name="column1">线起始点的列坐标集</param>
        /// <param name="row2">线终止点的行坐标集</param>
        /// <param name="column2">线终止点的列坐标集</param>
        /// <returns>点到线段的距离集</returns>
        public double[] MvpDistancePl(double[] row, double[] column, double[] row1,
            double[] column1, double[] row2, double[] column2)
        {
            // All six arrays must be non-null and non-empty; a violation is reported with the
            // input-control error code.
            if (row == null || row.Length < 1 || column == null || column.Length < 1 || row1 == null || column1 == null ||
               row2 == null || column2 == null || row1.Length < 1 || column1.Length < 1 || row2.Length < 1 || column2.Length < 1)
            {
                MvpAPI.ErrorMessage(ErrorInfoEnum.MVP_ERR_INPUT_CONTROL_VALUE);
            }

            if (row.Length != column.Length && column.Length != row1.Length && row1.Length != column1.Length &&
                row2.Length != column2.Length && row1.Length != row2.Length && column2.Length != column1.Length)
            {
                MvpAPI.ErrorMessage(ErrorInfoEnum.MVP_ERR_INPUT_CONTROL_VALUE);
            }

            // There is one result per query point. The loop reads row1, column1, row2 and column2
            // at the same index i, so segments pair one-to-one with points and each segment array
            // needs at least row.Length entries.
            double[] distance = new double[row.Length];

            for (int i = 0; i< row.Length; ++i)
            {
                double row11 = row1[i];
                double row22 = row2[i];
                double col11 = column1[i];
                double col22 = column2[i];

                // Equal columns mean a vertical line, so the distance is just the column offset. A
                // degenerate segment whose two endpoints coincide also lands here and yields only
                // the column offset.
                if (col11 == col22)            //目标线段垂直于x轴
                {
                    distance[i] = Math.Abs((column[i] - col11));

                }
                else if (row11 == row22)       //目标线段垂直于Y轴
                {
                    // A horizontal line, with equal rows, reduces to the row offset.
                    distance[i] = Math.Abs((row[i] - row11));
                }
                else
                {
                    // Writes the line through both endpoints as row = k·column + c; for endpoints
                    // (row 0, col 0) and (row 2, col 2) this gives k = 1 and c = 0.
                    double k = (row11 - row22) * 1.0 / ((col11 - col22));
                    double c = (col11 * row22 - col22 * row11) * 1.0 / ((col11 - col22));
                    // Point-to-line distance |k·col − row + c| / √(k²+1), measured to the whole
                    // line through the endpoints and not clamped to the segment's ends. The point
                    // (row 0, col 2) against the line above gives 2/√2 ≈ 1.414.
                    distance[i] = Math.Abs(k * column[i] - row[i] + c) / Math.Sqrt(k * k + 1);
                }
            }
            return distance;
        }

        /// <summary>
        /// 点到线段的距离
        /// </summary>
        /// <param name="row">待计算点的行坐标</param>
        /// <param name="column">待计算点的列坐标</param>
        /// <param name="row1">线起始点的行坐标</param>
        /// <param name="column1">线起始点的列坐标</param>
        /// <param name="row2">线终止点的行坐标</param>
        /// <param name="column2">线终止点的列坐标</param>
        /// <returns>点到线段的距离</returns>
        public double MvpDistancePl(double row, double column, double row1, double column1, double row2, double column2) 
        {
            double distance = 0;

            double row11 = row1;
            double row22 = row2;
            double col11 = column1;
            double col22 = column2;
            
            // Uses the same three cases as the array overload, including the rule that coincident
            // endpoints fall into the equal-column branch.
            if (col11 == col22)                //目标线段垂直于x轴
            {
                distance = Math.Abs((column - col11));

            }
            else if (row11 == row22)           //目标线段垂直于y轴
            {
                distance = Math.Abs((row - row11));
            }
            else
            {
                double k = (row11 - row22) * 1.0 / ((col11 - col22));
                double c = (col11 * row22 - col22 * row11) * 1.0 / ((col11 - col22));
                // Again measures to the full line, so a point lying beyond an endpoint gets its
                // perpendicular distance rather than its distance to that endpoint.
                distance = Math.Abs(k * column - row + c) / Math.Sqrt(k * k + 1);
            }

            return distance;
        }

        /// <summary>
        /// 点到点的距离
        /// </summary>
        /// <param name="row1">点集1的行坐标集</param>
        /// <param name="column1">点集1的列坐标集</param>
        /// <param name="row2">点集2的行坐标集</param>
        /// <param name="column2">点集2的列坐标集</param>
        /// <returns>点到点集之间的距离（行、列两个点到点的距离）</returns>
        public double[] MvpDistancePp (double[] row1, double[] column1, double[] row2, double[] column2)
        {
            // All four arrays must be non-null and non-empty.
            if (row1 == null || column1 == null || row2 == null || column2 == null || row1.Length < 1 || column1.Length < 1 ||
               row2.Length < 1 || column2.Length < 1)
            {
                MvpAPI.ErrorMessage(ErrorInfoEnum.MVP_ERR_INPUT_CONTROL_VALUE);
            }
            if (row1.Length != column1.Length && row2.Length != column2.Length && row1.Length != row2.Length
                && column2.Length != column1.Length)
            {
                MvpAPI.ErrorMessage(ErrorInfoEnum.MVP_ERR_INPUT_CONTROL_VALUE);
            }

            // The result length follows row1; row2, column1 and column2 are read at the same
            // index.
            double[] distance = new double[row1.Length];
            for (int i = 0; i < row1.Length; ++i)
            {
                // Euclidean distance; the points (0,0) and (3,4) give 5.
                distance[i] = Math.Sqrt(Math.Pow(row1[i] - row2[i], 2) + Math.Pow(column1[i] - column2[i], 2));
            }

            return distance;
        }
        /// <summary>
        /// 点到点的距离
        /// </summary>
        /// <param name="row1">第一个点的行坐标</param>
        /// <param name="column1">第一个点的列坐标</param>
        /// <param name="row2">第二个点的行坐标</param>
        /// <param name="column2">第二个点的列坐标</param>
        /// <returns>点到点的距离</returns>
        public double MvpDistancePp (double row1, double column1, double row2, double column2)
        {
            double distance = 0;

            // Same Euclidean formula, applied to a single pair.
            distance = Math.Sqrt(Math.Pow(row1 - row2, 2) + Math.Pow(column1 - column2, 2));

            return distance;
        }
        /// <summary>
        /// 线段以X轴正方向为基准的角度，范围为[-π, π]
        /// </summary>
        /// <param name="row1">起始点的行坐标</param>
        /// <param name="column1">起始点的列坐标</param>
        /// <param name="row2">结束点的行坐标</param>
        /// <param name="column2">结束点的列坐标</param>
        /// <returns>角度</returns>
        public double MvpAngleLx (double row1, double column1, double row2, double column2)
        {
            double angle = 0;

            // Coincident points have no direction and yield 0.
            if (column1 == column2 && row1 == row2)
            {
                angle = 0;
            }
            else
            {
                // Acos of the column difference over the length gives an unsigned angle in [0, π].
                // The sign then comes from the rows and is positive when the end row is smaller
                // than the start row: start (row 1, col 0) to end (row 0, col 0) gives acos(0) =
                // +π/2.
                if (row1 > row2)
                {
                    angle = Math.Acos((column2 - column1 ) / Math.Sqrt(Math.Pow(row1 - row2, 2) + Math.Pow(column1 - column2, 2)));
                }
                else if (row1 <= row2)
                {
                    // Equal rows land here, so a rightward line gives −0 (which compares equal to
                    // 0) and a leftward line gives −π; +π is never produced. If a row is NaN,
                    // neither comparison holds and the angle stays 0.
                    angle =0- Math.Acos((column2 - column1 ) / Math.Sqrt(Math.Pow(row1 - row2, 2) + Math.Pow(column1 - column2, 2)));
                }
            }

            return angle;
        }

        /// <summary>
        /// Applies the scalar rule element by element; the output length follows row1, and the
        /// other arrays are read at the same index.
        /// </summary>
        public double[] MvpAngleLx(double[] row1, double[] column1, double[] row2, double[] column2)
        {
            if (row1 == null || column1 == null || row2 == null || column2 == null || row1.Length < 1 || column1.Length < 1 ||
               row2.Length < 1 || column2.Length < 1)
            {
                MvpAPI.ErrorMessage(ErrorInfoEnum.MVP_ERR_INPUT_CONTROL_VALUE);
            }

            if (row1.Length != column1.Length && row2.Length != column2.Length && row1.Length != row2.Length
                && column2.Length != column1.Length)
            {
                MvpAPI.ErrorMessage(ErrorInfoEnum.MVP_ERR_INPUT_CONTROL_VALUE);
            }

            double[] angle = new double[row1.Length];

            for (int i = 0; i < row1.Length; ++i)
            {
                if (column1[i] == column2[i] && row1[i] == row2[i])
                {
                    angle[i] = 0;
                }
                else
                {
                    if (row1[i] > row2[i])
                    {
                        angle[i] = Math.Acos((column2[i] - column1[i]) / Math.Sqrt(Math.Pow(row1[i] - row2[i], 2) + Math.Pow(column1[i] - column2[i], 2)));
                    }
                    else if (row1[i] <= row2[i])
                    {
                        angle[i] = 0-Math.Acos((column2[i] - column1[i]) / Math.Sqrt(Math.Pow(row1[i] - row2[i], 2) + Math.Pow(column1[i] - column2[i], 2)));
                    }
                }
            }

            return angle;
        }
        /// <summary>
        /// 点到线段的垂直投影点
        /// </summary>
        /// <param name="row">点的行坐标</param>
        /// <param name="column">点的列坐标</param>
        /// <param name="row1">线段的起始点的行坐标</param>
        /// <param name="column1">线段的起始点的列坐标</param>
        /// <param name="row2">线段的结束点的行坐标</param>
        /// <param name="column2">线段的结束点的列坐标</param>
        /// <param name="rowProj">投影点的行坐标</param>
        /// <param name="colProj">投影点的列坐标</param>
        public void MvpProjectionPl(double row, double column, double row1, double column1, double row2, double column2
            , out double rowProj, out double colProj)
        {
            // An out parameter must be assigned before it can be passed by ref, so these zeros are
            // set first; they remain the result if the native call does not write them.
            rowProj = 0;
            colProj = 0;

            // The projection is computed natively, and its return code goes to
            // MvpAPI.ErrorMessage.
            int res = MvpMeasureApi.mvpProjectionPlInner(row,column,row1,column1,row2,column2,ref rowProj,ref colProj);
            MvpAPI.ErrorMessage(res);

        }
        /// <summary>
        /// 点到线段的垂直投影点
        /// </summary>
        /// <param name="row">点的行坐标</param>
        /// <param name="column">点的列坐标</param>
        /// <param name="row1">线段的起始点的行坐标</param>
        /// <param name="column1">线段的起始点的列坐标</param>
        /// <param name="row2">线段的结束点的行坐标</param>
        /// <param name="column2">线段的结束点的列坐标</param>
        /// <param name="rowProj">投影点的行坐标</param>
        /// <param name="colProj">投影点的列坐标</param>
        public void MvpProjectionPl(double[] row, double[] column, double[] row1, double[] column1, double[] row2, double[] column2
            , out double[] rowProj, out double[] colProj)
        {
            // Point arrays and segment arrays are checked as two separate groups, so the point
            // count and the segment count may differ.
            if (row.Length != column.Length)
            {
                MvpAPI.ErrorMessage(ErrorInfoEnum.MVP_ERR_INPUT_CONTROL_VALUE);
            }
            if (row1.Length != column1.Length || row1.Length != row2.Length || row1.Length != column2.Length)
            {
                MvpAPI.ErrorMessage(ErrorInfoEnum.MVP_ERR_INPUT_CONTROL_VALUE);
            }

            // Both output buffers take the larger of the two counts; for example, 5 points and 1
            // segment give 5 slots.
            int num = row.Length > row1.Length ? row.Length : row1.Length;
            rowProj = new double[num];
            colProj = new double[num];

            // First elements are passed by ref together with the counts, so every array must be
            // non-empty or indexing [0] throws before the native call. The output buffers are
            // handed over from their first slot.
            int res = MvpMeasureApi.mvpProjectionPl(ref row[0], ref column[0], row.Length,
                ref row1[0], ref column1[0], ref row2[0], ref column2[0], row1.Length, ref rowProj[0], ref colProj[0]);
            MvpAPI.ErrorMessage(res);


        }
        /// <summary>
        /// 直线和圆的交点
        /// </summary>
        /// <param name="lineRow1">直线上第一个点的行坐标</param>
        /// <param name="lineColumn1">直线上第一个点的列坐标</param>
        /// <param name="lineRow2">直线上第二个点的行坐标</param>
        /// <param name="lineColumn2">直线上第二个点的列坐标</param>
        /// <param name="circleRow">圆的中心点的行坐标</param>
        /// <param name="circleColumn">圆的中心点的列坐标</param>
        /// <param name="circleRadius">圆的半径</param>
        /// <param name="circleStartPhi">圆的有方向的起始角度</param>
        /// <param name="circleEndPhi">圆的有方向的结束角度</param>
        /// <param name="circlePointOrder">圆的弧形方向，1代表逆时针方向,2代表顺时针方向</param>
        /// <param name="row">交点的行坐标</param>
        /// <param name="column">交点的列坐标</param>
        public void MvpIntersectionLineCircle(double lineRow1, double lineColumn1, double lineRow2, double lineColumn2,
       double circleRow, double circleColumn, double circleRadius, double circleStartPhi, double circleEndPhi,
       EMvpContourPointOrderType circlePointOrder, out double[] row, out double[] column)
        {
            // A line meets a circle in at most two points, so two-slot buffers receive the native
            // results and num receives how many were found.
            double[] row1 = new double[2];
            double[] column1 = new double[2];
            int num = 0;
            // The point-order enum is passed as its underlying int value.
            int res = MvpMeasureApi.mvpIntersectionLineCircle(lineRow1, lineColumn1, lineRow2, lineColumn2, circleRow,
                circleColumn, circleRadius, circleStartPhi, circleEndPhi, (int)circlePointOrder, ref row1[0], ref column1[0], ref num);

            MvpAPI.ErrorMessage(res);

            // Empty arrays are the result when no intersection is reported.
            row = new double[0];
            column = new double[0];
            if (num > 0)
            {
                row = new double[num];
                column = new double[num];

                // Copies only the num reported entries, so the returned arrays carry no unused
                // slots.
                for (int i = 0; i < num; ++i)
                {
                    row[i] = row1[i];
                    column[i] = column1[i];
                }
            }

        }
        /// <summary>
        /// 线段X轴方向定位
        /// </summary>
        /// <param name="rowBegin">直线起始点行坐标</param>
        /// <param name="colBegin">直线起始点列坐标</param>
        /// <param name="rowEnd">直线终止点行坐标</param>
        /// <param name="colEnd">直线终止点列坐标</param>
        /// <returns>直线X轴正方向的夹角值大小</returns>
        public double MvpLineOrientation(double rowBegin, double colBegin, double rowEnd, double colEnd)
        {
            int mvp_radian;
            int mvp_clockwise;
            // The current radian and clockwise settings are read first so they can be written back
            // after the computation.
            MvpOperatorSet.MvsGetSystem(EMvpSysParamType.MVP_SYS_TYPE_RADIAN, out mvp_radian);
            MvpOperatorSet.MvsGetSystem(EMvpSysParamType.MVP_SYS_TYPE_CLOCKWISE, out mvp_clockwise);

            // Forcing counterclockwise and radian mode makes mvpAnglePointPoint return radians
            // under one fixed convention, whatever the caller had set.
            MvpOperatorSet.MvpSetSystem(EMvpSysParamType.MVP_SYS_TYPE_CLOCKWISE, EMvpSysValueType.MVP_SYS_FALSE);
            MvpOperatorSet.MvpSetSystem(EMvpSysParamType.MVP_SYS_TYPE_RADIAN, EMvpSysValueType.MVP_SYS_TRUE);

            double angle = 0.0;
            // Column maps to x and row maps to y in the native point type.
            MvpPoint2D64f point1 = new MvpPoint2D64f { x = colBegin, y = rowBegin };
            MvpPoint2D64f point2 = new MvpPoint2D64f { x = colEnd, y = rowEnd };

            float ang = 0.0f;
            // The native angle arrives as a float and is widened to double by the folding below.
            int res = MvpMeasureApi.mvpAnglePointPoint(point1, point2, ref ang);
            MvpAPI.ErrorMessage(res);
            // This folds the direction away, so opposite directions give the same value. For
            // example, 2.5 becomes 2.5 − π ≈ −0.64, and −2.5 becomes ≈ 0.64. The result always lies
            // in [−π/2, π/2].
            if (Math.Abs(ang) > Math.PI / 2)
            {
                if (ang > 0)
                {
                    angle = ang - Math.PI;
                }
                else
                {
                    angle = Math.PI + ang;
                }
            }
            else
            {
                angle = ang;
            }

            // Writes back the value that was read: 0 maps to default, 1 to true and 2 to false.
            // Any other value leaves the temporary counterclockwise setting in place.
            switch (mvp_clockwise)
            {
                case 0: 
                    MvpOperatorSet.MvpSetSystem(EMvpSysParamType.MVP_SYS_TYPE_CLOCKWISE, EMvpSysValueType.MVP_SYS_DEfAULT);
                    break;
                case 1:
                    MvpOperatorSet.MvpSetSystem(EMvpSysParamType.MVP_SYS_TYPE_CLOCKWISE, EMvpSysValueType.MVP_SYS_TRUE);
                    break;
                case 2:
                    MvpOperatorSet.MvpSetSystem(EMvpSysParamType.MVP_SYS_TYPE_CLOCKWISE, EMvpSysValueType.MVP_SYS_FALSE);
                    break;
            }

            // The radian setting is written back with the same mapping, after the clockwise
            // setting.
            switch (mvp_radian)
            {
                case 0:
                    MvpOperatorSet.MvpSetSystem(EMvpSysParamType.MVP_SYS_TYPE_RADIAN, EMvpSysValueType.MVP_SYS_DEfAULT);
                    break;
                case 1:
                    MvpOperatorSet.MvpSetSystem(EMvpSysParamType.MVP_SYS_TYPE_RADIAN, EMvpSysValueType.MVP_SYS_TRUE);
                    break;
                case 2:
                    MvpOperatorSet.MvpSetSystem(EMvpSysParamType.MVP_SYS_TYPE_RADIAN, EMvpSysValueType.MVP_SYS_FALSE);
                    break;
            }

            return angle;
        }

        /// <summary>
        /// 两直线的夹角
        /// </summary>
        /// <param name="rowBegin1">第1条直线的起始点的行坐标</param>
        /// <param name="colBegin1">第1条直线的起始点的列坐标</param>
        /// <param name="rowEnd1">第1条直线的结束点的行坐标</param>
        /// <param name="colEnd1">第1条直线的结束点的列坐标</param>
        /// <param name="rowBegin2">第2条直线的起始点的行坐标</param>
        /// <param name="colBegin2">第2条直线的起始点的列坐标</param>
        /// <param name="rowEnd2">第2条直线的结束点的行坐标</param>
        /// <param name="colEnd2">第2条直线的结束点的列坐标</param>
        /// <returns>两条直线的夹角</returns>
        public double MvpAngleLl(double rowBegin1, double colBegin1, double rowEnd1, double colEnd1,
            double rowBegin2, double colBegin2, double rowEnd2, double colEnd2)
        {
            double angle;
            // The angle between the two lines is computed natively, so its units and range come
            // from that call.
            int res = MvpMeasureApi.mvpAngleLlInner(rowBegin1, colBegin1, rowEnd1, colEnd1,
            rowBegin2, colBegin2, rowEnd2, colEnd2, out angle);

            MvpAPI.ErrorMessage(res);

            return angle;

        }

        public double[] MvpAngleLl(double[] rowBegin1, double[] colBegin1, double[] rowEnd1, double[] colEnd1,
           double[] rowBegin2, double[] colBegin2, double[] rowEnd2, double[] colEnd2)
        {
            // Every adjacent pair of the eight arrays is compared, so any length mismatch among
            // them is reported.
            if (rowBegin1.Length != colBegin1.Length || colBegin1.Length != rowEnd1.Length || rowEnd1.Length != colEnd1.Length
                || colEnd1.Length != rowBegin2.Length || rowBegin2.Length != colBegin2.Length
                || colBegin2.Length != rowEnd2.Length || rowEnd2.Length != colEnd2.Length)
            {
                MvpAPI.ErrorMessage(ErrorInfoEnum.MVP_ERR_INPUT_CONTROL_VALUE);
            }

            // The result length follows rowBegin1, and each native call writes straight into its
            // own slot through out angle[i].
            double[] angle = new double[rowBegin1.Length];

            for (int i = 0; i < angle.Length; ++i)
            {
                int res = MvpMeasureApi.mvpAngleLlInner(rowBegin1[i], colBegin1[i], rowEnd1[i], colEnd1[i],
                    rowBegin2[i], colBegin2[i], rowEnd2[i], colEnd2[i], out angle[i]);

                // Each pair's return code is checked on its own inside the loop.
                MvpAPI.ErrorMessage(res);

            }

            return angle;
        }

        /// <summary>
        /// 上线段X轴方向定位
        /// </summary>
        /// <param name="rowBegin">直线起始点行坐标</param>
        /// <param name="colBegin">直线起始点列坐标</param>
        /// <param name="rowEnd">直线终止点行坐标</param>
        /// <param name="colEnd">直线终止点列坐标</param>
        /// <returns>直线X轴正方向的夹角值大小</returns>
        public double[] MvpLineOrientation(double[] rowBegin, double[] colBegin, double[] rowEnd, double[] colEnd)
        {
            // Unlike the other array overloads, this check also requires the four lengths to
            // agree.
            if (rowBegin == null || colBegin == null || rowEnd == null || colEnd == null || rowBegin.Length < 1 || colBegin.Length < 1 ||
               rowEnd.Length < 1 || colEnd.Length < 1 ||
               rowBegin.Length != colBegin.Length || colBegin.Length != rowEnd.Length || rowEnd.Length != colEnd.Length)
            {
                MvpAPI.ErrorMessage(ErrorInfoEnum.MVP_ERR_INPUT_CONTROL_VALUE);
            }

            // The settings are swapped once around the whole loop rather than per element, so
            // every element is computed under the same temporary mode.
            int mvp_radian;
            int mvp_clockwise;
            MvpOperatorSet.MvsGetSystem(EMvpSysParamType.MVP_SYS_TYPE_RADIAN, out mvp_radian);
            MvpOperatorSet.MvsGetSystem(EMvpSysParamType.MVP_SYS_TYPE_CLOCKWISE, out mvp_clockwise);

            MvpOperatorSet.MvpSetSystem(EMvpSysParamType.MVP_SYS_TYPE_CLOCKWISE, EMvpSysValueType.MVP_SYS_FALSE);
            MvpOperatorSet.MvpSetSystem(EMvpSysParamType.MVP_SYS_TYPE_RADIAN, EMvpSysValueType.MVP_SYS_TRUE);

            double[] angle = new double[rowBegin.Length];
            for(int i = 0; i< rowBegin.Length; ++i)
            {
                MvpPoint2D64f point1 = new MvpPoint2D64f { x = colBegin[i], y = rowBegin[i] };
                MvpPoint2D64f point2 = new MvpPoint2D64f { x = colEnd[i], y = rowEnd[i] };

                float ang = 0.0f;
                int res = MvpMeasureApi.mvpAnglePointPoint(point1, point2, ref ang);
                MvpAPI.ErrorMessage(res);

                // Folds each angle into [−π/2, π/2] exactly as the scalar overload does.
                if (Math.Abs(ang) > Math.PI / 2)
                {
                    if (ang > 0)
                    {
                        angle[i] = ang - Math.PI;
                    }
                    else
                    {
                        angle[i] = Math.PI + ang;
                    }
                }
                else
                {
                    angle[i] = ang;
                }

            }

            // Writes back both settings with the same 0/1/2 mapping as the scalar overload.
            switch (mvp_clockwise)
            {
                case 0:
                    MvpOperatorSet.MvpSetSystem(EMvpSysParamType.MVP_SYS_TYPE_CLOCKWISE, EMvpSysValueType.MVP_SYS_DEfAULT);
                    break;
                case 1:
                    MvpOperatorSet.MvpSetSystem(EMvpSysParamType.MVP_SYS_TYPE_CLOCKWISE, EMvpSysValueType.MVP_SYS_TRUE);
                    break;
                case 2:
                    MvpOperatorSet.MvpSetSystem(EMvpSysParamType.MVP_SYS_TYPE_CLOCKWISE, EMvpSysValueType.MVP_SYS_FALSE);
                    break;
            }

            switch (mvp_radian)
            {
                case 0:
                    MvpOperatorSet.MvpSetSystem(EMvpSysParamType.MVP_SYS_TYPE_RADIAN, EMvpSysValueType.MVP_SYS_DEfAULT);
                    break;
                case 1:
                    MvpOperatorSet.MvpSetSystem(EMvpSysParamType.MVP_SYS_TYPE_RADIAN, EMvpSysValueType.MVP_SYS_TRUE);
                    break;
                case 2:
                    MvpOperatorSet.MvpSetSystem(EMvpSysParamType.MVP_SYS_TYPE_RADIAN, EMvpSysValueType.MVP_SYS_FALSE);
                    break;
            }

            return angle;
        }

    }
}
