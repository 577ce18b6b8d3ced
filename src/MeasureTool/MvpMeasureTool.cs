using MelvaRa.Common;
using MelvaRa.Common.Params;



namespace MelvaRa.MeasureTool
{
	/// <summary>
	/// 계측 툴 클래스.
	/// </summary>
	public class MvpMeasureTool
	{
		#region 각도.

		/// <summary>
		/// 직선과 직선 사이의 각도를 계산합니다.
		/// </summary>
		/// <param name="lineA">직선A</param>
		/// <param name="lineB">직선B</param>
		/// <param name="angle">두 직선의 각도(단위: Degree)</param>
		/// <returns></returns>
		/// <remarks>2D (-90, 90] Degree.</remarks>
		public ErrorInfoEnum mvpAngleLineLine(
			MvpLinePA64f lineA,
			MvpLinePA64f lineB, 
			ref float angle)
		{
			// The native return code is cast directly to ErrorInfoEnum, so the enum values must
			// match the native codes one to one; an unknown code is kept as an unnamed enum value,
			// not an exception.
			int retVal = MvpMeasureApi.mvpAngleLineLine(
				lineA,
				lineB, 
				ref angle);

			ErrorInfoEnum oFunctionResult = (ErrorInfoEnum)retVal;
			return oFunctionResult;
		}

		/// <summary>
		/// 점과 점 사이의 각도를 계산합니다.
		/// </summary>
		/// <param name="pointA">점A</param>
		/// <param name="pointB">점B</param>
		/// <param name="angle">두 점의 각도(단위: Degree)</param>
		/// <returns></returns>
		/// <remarks>2D (-180, 180] Degree.</remarks>
		public ErrorInfoEnum mvpAnglePointPoint(
			MvpPoint2D64f pointA,
			MvpPoint2D64f pointB,
			ref float angle)
		{
			int retVal = MvpMeasureApi.mvpAnglePointPoint(
				pointA,
				pointB, 
				ref angle);

			ErrorInfoEnum oFunctionResult = (ErrorInfoEnum)retVal;
			return oFunctionResult;
		}
		#endregion

		#region 거리.

		/// <summary>
		/// 원과 원 사이의 거리를 계산합니다.
		/// </summary>
		/// <param name="circleA">원A</param>
		/// <param name="circleB">원B</param>
		/// <param name="distance">두 원 사이의 거리</param>
		/// <param name="pointA">두 원의 최단거리 산출 위치 1</param>
		/// <param name="pointB">두 원의 최단거리 산출 위치 2</param>
		public ErrorInfoEnum mvpDistanceCircleCircle(
			MvpCircle64f circleA,
			MvpCircle64f circleB, 
			ref double distance, 
			ref MvpPoint2D64f pointA, 
			ref MvpPoint2D64f pointB)
		{
			int retVal = MvpMeasureApi.mvpDistanceCircleCircle(
				circleA,
				circleB, 
				ref distance, 
				ref pointA, 
				ref pointB);

			ErrorInfoEnum oFunctionResult = (ErrorInfoEnum)retVal;
			return oFunctionResult;
		}

		/// <summary>
		/// 직선과 원 사이의 거리를 계산합니다.
		/// </summary>
		/// <param name="line">직선</param>
		/// <param name="circle">원</param>
		/// <param name="distance">두 도형 사이의 거리</param>
		/// <param name="linePoint">직선의 최단 거리 산출 위치</param>
		/// <param name="circlePoint">원의 최단거리 산출 위치</param>
		public ErrorInfoEnum mvpDistanceLineCircle(
			MvpLinePA64f line,
			MvpCircle64f circle, 
			ref double distance, 
			ref MvpPoint2D64f linePoint, 
			ref MvpPoint2D64f circlePoint)
		{
			int retVal = MvpMeasureApi.mvpDistanceLineCircle(
				line,
				circle, 
				ref distance,
				ref linePoint, 
				ref circlePoint);

			ErrorInfoEnum oFunctionResult = (ErrorInfoEnum)retVal;
			return oFunctionResult;
		}

		/// <summary>
		/// 점과 원 사이의 거리를 계산합니다.
		/// </summary>
		/// <param name="point">점</param>
		/// <param name="circle">원</param>
		/// <param name="distance">두 도형 사이의 거리</param>
		/// <param name="circlePoint">원의 최단 거리 산출 위치</param>
		public ErrorInfoEnum mvpDistancePointCircle(
			MvpPoint2D64f point,
			MvpCircle64f circle, 
			ref double distance, 
			ref MvpPoint2D64f circlePoint)
		{
			int retVal = MvpMeasureApi.mvpDistancePointCircle(
				point,
				circle, 
				ref distance, 
				ref circlePoint);

			ErrorInfoEnum oFunctionResult = (ErrorInfoEnum)retVal;
			return oFunctionResult;
		}

		/// <summary>
		/// 점과 직선 사이의 거리를 계산합니다.
		/// </summary>
		/// <param name="point">점</param>
		/// <param name="line">직선</param>
		/// <param name="distance">두 도형 사이의 거리</param>
		/// <param name="linePoint">직선의 최단 거리 산출 위치</param>
		public ErrorInfoEnum mvpDistancePointLine(
			MvpPoint2D64f point,
			MvpLinePA64f line, 
			ref double distance, 
			ref MvpPoint2D64f linePoint)
		{
			int retVal = MvpMeasureApi.mvpDistancePointLine(
				point,
				line, 
				ref distance, 
				ref linePoint);

			ErrorInfoEnum oFunctionResult = (ErrorInfoEnum)retVal;
			return oFunctionResult;
		}

		/// <summary>
		/// 점과 점 사이의 거리를 계산합니다.
		/// </summary>
		/// <param name="pointA">점A</param>
		/// <param name="pointB">점B</param>
		/// <param name="distance">두 점 사이의 거리</param>
		/// <param name="angle">두 점 사이의 각도(단위: Degree)</param>
		public ErrorInfoEnum mvpDistancePointPoint(
			MvpPoint2D64f pointA,
			MvpPoint2D64f pointB,
			ref double distance,
			ref float angle)
		{
			int retVal = MvpMeasureApi.mvpDistancePointPoint(
				pointA,
				pointB,
				ref distance,
				ref angle);

			ErrorInfoEnum oFunctionResult = (ErrorInfoEnum)retVal;
			return oFunctionResult;
		}

		/// <summary>
		/// 점과 선분 사이의 거리를 계산합니다.
		/// </summary>
		/// <param name="point">점A</param>
		/// <param name="lineSeg">선분B</param>
		/// <param name="distance">두 도형 사이의 거리</param>
		/// <param name="segPoint">선분의 최단 거리 산출 위치</param>
		public ErrorInfoEnum mvpDistancePointSegment(
			MvpPoint2D64f point,
			MvpLineSeg lineSeg, 
			ref double distance, 
			ref MvpPoint2D64f segPoint)
		{
			int retVal = MvpMeasureApi.mvpDistancePointSegment(
				point,
				lineSeg, 
				ref distance, 
				ref segPoint);

			ErrorInfoEnum oFunctionResult = (ErrorInfoEnum)retVal;
			return oFunctionResult;
		}

		/// <summary>
		/// 선분과 원 사이의 거리를 계산합니다.
		/// </summary>
		/// <param name="lineSeg">선분</param>
		/// <param name="circle">원</param>
		/// <param name="distance">두 도형 사이의 거리</param>
		/// <param name="segPoint">선분의 최단 거리 산출 위치</param>
		/// <param name="circlePoint">원의 최단거리 산출 위치</param>
		public ErrorInfoEnum mvpDistanceSegmentCircle(
			MvpLineSeg lineSeg,
			MvpCircle64f circle, 
			ref double distance, 
			ref MvpPoint2D64f segPoint, 
			ref MvpPoint2D64f circlePoint)
		{
			int retVal = MvpMeasureApi.mvpDistanceSegmentCircle(
				lineSeg,
				circle, 
				ref distance, 
				ref segPoint,
				ref circlePoint);

			ErrorInfoEnum oFunctionResult = (ErrorInfoEnum)retVal;
			return oFunctionResult;
		}

		/// <summary>
		/// 선분과 직선 사이의 거리를 계산합니다.
		/// </summary>
		/// <param name="segA">선분A</param>
		/// <param name="lineB">직선B</param>
		/// <param name="distance">두 도형 사이의 거리</param>
		/// <param name="segPointA">선분의 최단 거리 산출 위치(선분A)</param>
		/// <param name="linePointB">직선의 최단 거리 산출 위치(직선B)</param>
		/// <param name="flag">거리 구하기 Flag.(flag: 1, SegA to LineB. flag: 2, LineB to SegA.)</param>
		/// <returns></returns>
		public ErrorInfoEnum mvpDistanceSegmentLine(
			MvpLineSeg segA,
			MvpLinePA64f lineB, 
			ref double distance, 
			ref MvpPoint2D64f segPointA, 
			ref MvpPoint2D64f linePointB,  
			int flag = 1)
		{
			// The flag chooses the direction of the measurement; 1 measures from the segment to
			// the line and 2 from the line to the segment, which can change which points are
			// reported.
			int retVal = MvpMeasureApi.mvpDistanceSegmentLine(
				segA,
				lineB, 
				ref distance, 
				ref segPointA, 
				ref linePointB, 
				flag);

			ErrorInfoEnum oFunctionResult = (ErrorInfoEnum)retVal;
			return oFunctionResult;
		}

		/// <summary>
		/// 선분과 선분 사이의 거리를 계산합니다.
		/// </summary>
		/// <param name="segA">선분A</param>
		/// <param name="segB">선분B</param>
		/// <param name="distance">두 도형 사이의 거리</param>
		/// <param name="segPointA">선분의 최단 거리 산출 위치(선분A)</param>
		/// <param name="segPointB">선분의 최단 거리 산출 위치(선분B)</param>
		/// <param name="flag">거리 구하기 Flag.(flag: 1, SegA to SegB)</param>
		public ErrorInfoEnum mvpDistanceSegmentSegment(
			MvpLineSeg segA,
			MvpLineSeg segB,
			ref double distance, 
			ref MvpPoint2D64f segPointA,
			ref MvpPoint2D64f segPointB, 
			int flag = 1)
		{
			// The flag is passed through unchanged; the default of 1 measures from segA to segB.
			int retVal = MvpMeasureApi.mvpDistanceSegmentSegment(
				segA,
				segB, 
				ref distance, 
				ref segPointA,
				ref segPointB, 
				flag);

			ErrorInfoEnum oFunctionResult = (ErrorInfoEnum)retVal;
			return oFunctionResult;
		}
		#endregion

		#region 동심도.

		/// <summary>
		/// 두 원의 동심도를 계산합니다.
		/// </summary>
		/// <param name="circleA">원A</param>
		/// <param name="circleB">원B</param>
		/// <param name="distance">동심도</param>
		/// <returns></returns>
		public ErrorInfoEnum mvpConcentricity(
			MvpCircle64f circleA,
			MvpCircle64f circleB, 
			ref double distance)
		{
			int retVal = MvpMeasureApi.mvpConcentricity(
				circleA,
				circleB,
				ref distance);

			ErrorInfoEnum oFunctionResult = (ErrorInfoEnum)retVal;
			return oFunctionResult;
		}
		#endregion

		#region 교차 여부 및 교차점.

		/// <summary>
		/// 두 원의 교차 여부 및 교차점을 검사합니다.
		/// </summary>
		/// <param name="pA">원A</param>
		/// <param name="pB">원B</param>
		/// <param name="pts">교차점</param>
		public ErrorInfoEnum mvpIntersectCircleCircle(
			MvpCircle64f pA,
			MvpCircle64f pB,
			ref MvpPoint2D64f[] pts)
		{

			// The native call writes up to two points into this buffer, passed by reference to its
			// first element, so it must hold at least two entries; a smaller buffer would let the
			// native side write past the end.
			MvpPoint2D64f[] ppts = new MvpPoint2D64f[2];
			int numPts = 0;

			int retVal = MvpMeasureApi.mvpIntersectCircleCircle(pA, pB, ref numPts, ref ppts[0]);

			// The result array is sized by the count the native call reports, so no intersection
			// yields an empty array rather than null, and unused buffer slots are never exposed.
			pts = new MvpPoint2D64f[numPts];

			// Copying only the first numPts entries means a count above two would read past the
			// buffer and throw; the shown code relies on the native side reporting at most two.
			for (int i = 0; i < numPts; ++i)
			{
				pts[i] = ppts[i];
			}

			ErrorInfoEnum oFunctionResult = (ErrorInfoEnum)retVal;
			return oFunctionResult;
		}

		/// <summary>
		/// 직선과 원의 교차점을 검사합니다.
		/// </summary>
		/// <param name="pA">직선A</param>
		/// <param name="pB">원B</param>
		/// <param name="pts">교차점</param>
		/// <returns></returns>
		public ErrorInfoEnum mvpIntersectLineCircle(
			MvpLinePA64f pA,
			MvpCircle64f pB,
			ref MvpPoint2D64f[] pts)
		{

			// Same two-point buffer rule as the circle-circle case: the native call writes through
			// a reference to the first element, so the array must have room for two points.
			MvpPoint2D64f[] ppts = new MvpPoint2D64f[2];

			int numPts = 0;

			int retVal = MvpMeasureApi.mvpIntersectLineCircle(pA, pB, ref numPts, ref ppts[0]);

			// An empty array is returned when the line misses the circle; the caller sees zero,
			// one or two points, never the raw buffer.
			pts = new MvpPoint2D64f[numPts];

			for (int i = 0; i < numPts; ++i)
			{
				pts[i] = ppts[i];
			}

			ErrorInfoEnum oFunctionResult = (ErrorInfoEnum)retVal;
			return oFunctionResult;
		}

		/// <summary>
		/// 두 직선의 교차 여부 및 교차점을 검사합니다.
		/// </summary>
		/// <param name="pA">직선A</param>
		/// <param name="pB">직선B</param>
		/// <param name="angle">두 직선의 각도(단위: Degree)</param>
		/// <param name="npt">교차 여부</param>
		/// <param name="pts">직선의 교차점</param>
		public ErrorInfoEnum mvpIntersectLineLine(
			MvpLinePA64f pA,
			MvpLinePA64f pB, 
			ref float angle,
			ref int npt,
			ref MvpPoint2D64f pts)
		{
			// Unlike the circle cases, this overload takes a single point by reference, so only
			// one intersection is returned and npt tells whether it is valid.
			int retVal = MvpMeasureApi.mvpIntersectLineLine(
				pA,
				pB,
				ref angle,
				ref npt,
				ref pts);

			ErrorInfoEnum oFunctionResult = (ErrorInfoEnum)retVal;
			return oFunctionResult;
		}

		/// <summary>
		/// 선분과 원의 교차점을 검사합니다.
		/// </summary>
		/// <param name="pA">선분A</param>
		/// <param name="pB">원B</param>
		/// <param name="pts">선분의 교차점</param>
		public ErrorInfoEnum mvpIntersectSegmentCircle(
			MvpLineSeg pA,
			MvpCircle64f pB, 
			ref MvpPoint2D64f[] pts)
		{

			// Two slots are reserved because a segment can cross a circle at most twice; the
			// native call fills them through a reference to the first element.
			MvpPoint2D64f[] ppts = new MvpPoint2D64f[2];

			int numPts = 0;

			int retVal = MvpMeasureApi.mvpIntersectSegmentCircle(pA, pB, ref numPts, ref ppts[0]);

			// Only the reported number of points is copied out, so a segment that ends inside the
			// circle can yield a single point.
			pts = new MvpPoint2D64f[numPts];

			for (int i = 0; i < numPts; ++i)
			{
				pts[i] = ppts[i];
			}

			ErrorInfoEnum oFunctionResult = (ErrorInfoEnum)retVal;
			return oFunctionResult;
		}

		/// <summary>
		/// 두 선분의 교차 여부 및 교차점을 검사합니다.
		/// </summary>
		/// <param name="pA">선분A</param>
		/// <param name="pB">선분B</param>
		/// <param name="npt">교차점 개수</param>
		/// <param name="pts">선분의 교차점</param>
		public ErrorInfoEnum mvpIntersectSegmentSegment(
			MvpLineSeg pA,
			MvpLineSeg pB, 
			ref int npt,
			ref MvpPoint2D64f pts)
		{
			// A single point is passed by reference, so the native call can return at most one
			// crossing point here; npt says whether it holds one.
			int retVal = MvpMeasureApi.mvpIntersectSegmentSegment(
				pA,
				pB, 
				ref npt, ref
				pts);

			ErrorInfoEnum oFunctionResult = (ErrorInfoEnum)retVal;
			return oFunctionResult;
		}

		/// <summary>
		/// 선분과 직선의 교차 여부 및 교차점을 검사합니다.
		/// </summary>
		/// <param name="pA">선분A</param>
		/// <param name="pB">직선B</param>
		/// <param name="npt">교차점 개수</param>
		/// <param name="pts">선분의 교차점</param>
		public ErrorInfoEnum mvpIntersectSegmentLine(
			MvpLineSeg pA,
			MvpLinePA64f pB, 
			ref int npt,
			ref MvpPoint2D64f pts)
		{
			int retVal = MvpMeasureApi.mvpIntersectSegmentLine(
				pA,
				pB, 
				ref npt, 
				ref pts);

			ErrorInfoEnum oFunctionResult = (ErrorInfoEnum)retVal;
			return oFunctionResult;
		}

		/// <summary>
		/// 두 선분의 교차 여부 및 교차점을 검사합니다.
		/// </summary>
		/// <param name="line1Row1">선분A 시작점 Row.</param>
		/// <param name="line1Column1">선분A 시작점 Column.</param>
		/// <param name="line1Row2">선분A 끝점 Row.</param>
		/// <param name="line1Column2">선분A 끝점 Column.</param>
		/// <param name="line2Row1">선분B 시작점 Row.</param>
		/// <param name="line2Column1">선분B 시작점 Column.</param>
		/// <param name="line2Row2">선분B 끝점 Row.</param>
		/// <param name="line2Column2">선분B 끝점 Column.</param>
		/// <param name="row">선분의 교차점 Row.</param>
		/// <param name="column">선분의 교차점 Column.</param>
		/// <param name="isOverlapping">교차 여부.</param>
		public void MvpIntersectionLines(
			double line1Row1,
			double line1Column1,
			double line1Row2,
			double line1Column2,
			double line2Row1,
			double line2Column1,
			double line2Row2,
			double line2Column2,
			out double[] row,
			out double[] column,
			out int isOverlapping)
		{
			// Row maps to y and column to x, so each point is built as (column, row); swapping
			// them would mirror the result about the diagonal.
			MvpPoint2D64f P1 = new MvpPoint2D64f
			{
				x = line1Column1,
				y = line1Row1,
			};
			MvpPoint2D64f P2 = new MvpPoint2D64f
			{
				x = line1Column2,
				y = line1Row2,
			};
			MvpPoint2D64f P3 = new MvpPoint2D64f
			{
				x = line2Column1,
				y = line2Row1,
			};	
			MvpPoint2D64f P4 = new MvpPoint2D64f
			{
				x = line2Column2,
				y = line2Row2,
			};

			// Each segment is turned into a point-and-angle line through its start point and the
			// direction to its end point, so the intersection is that of the infinite lines, not
			// of the segments themselves.
			float Line1Angle = 0;
			float Line2Angle = 0;
			int retVal;

			// Errors here are passed to MvpAPI.ErrorMessage but do not stop the method; a failed
			// angle leaves it at zero and the line is still built.
			retVal = MvpMeasureApi.mvpAnglePointPoint(P1, P2, ref Line1Angle);
			MvpAPI.ErrorMessage(retVal);
			retVal = MvpMeasureApi.mvpAnglePointPoint(P3, P4, ref Line2Angle);
			MvpAPI.ErrorMessage(retVal);

			MvpLinePA64f Line1 = new MvpLinePA64f();
			MvpLinePA64f Line2 = new MvpLinePA64f();

			// Only the start point and the angle are kept; the end points P2 and P4 affect the
			// result only through the angle.
			Line1.point = P1;
			Line1.angle = Line1Angle;

			Line2.point = P3;
			Line2.angle = Line2Angle;

			int npt = 0;
			MvpPoint2D64f pt = new MvpPoint2D64f();
			float angle = 0;

			// The angle returned between the two lines is not used; only the point count and the
			// point are read.
			retVal = MvpMeasureApi.mvpIntersectLineLine(Line1, Line2, ref angle, ref npt, ref pt);
			MvpAPI.ErrorMessage(retVal);

			// Outputs are set to empty arrays and zero first, so every path assigns the out
			// parameters and a count other than zero or one returns empty arrays with
			// isOverlapping at zero.
			row = new double[0];
			column = new double[0];
			isOverlapping = 0;

			// A count of zero is reported as overlapping, which is how this method flags lines
			// with no single crossing point, such as parallel lines.
			if (npt == 0)
			{
				isOverlapping = 1;
			}

			// Row and column come back as one-element arrays only when there is exactly one
			// crossing point, converted back from (x, y) to (row, column).
			if (npt == 1)
			{
				row = new double[1];
				column = new double[1];

				row[0] = pt.y;
				column[0] = pt.x;
			}
		}
		#endregion

		#region 기하도형 생성.

		/// <summary>
		/// 직선 기하형상을 ptSlope 형식에서 twoPt 형식으로 변환합니다.
		/// </summary>
		/// <param name="ptSlope">직선 기하형상 ptSlope 변환. (cos, sin)</param>
		/// <param name="twoPt">직선 기하형상 twoPt 변환.</param>
		public ErrorInfoEnum mvpTransferSlope2Pt(
			ref MvpLineSegPtSlope64f ptSlope,
			ref MvpLineSegTwoPt64f twoPt)
		{
			// The ptSlope form stores direction as (cos, sin); both structures are passed by
			// reference and the native call fills the other form.
			int retVal = MvpMeasureApi.mvpTransferSlope2Pt(
				ref ptSlope,
				ref twoPt);

			ErrorInfoEnum oFunctionResult = (ErrorInfoEnum)retVal;
			return oFunctionResult;
		}

		/// <summary>
		/// 직선 기하형상을 twoPt 형식에서 ptSlope 형식으로 변환합니다.
		/// </summary>
		/// <param name="twoPt">직선 기하형상 twoPt 변환.</param>
		/// <param name="ptSlope">직선 기하형상 ptSlope 변환. (cos, sin)</param>
		public ErrorInfoEnum mvpTransferPt2Slope(
			ref MvpLineSegTwoPt64f twoPt,
			ref MvpLineSegPtSlope64f ptSlope)
			
		{
			int retVal = MvpMeasureApi.mvpTransferPt2Slope(
				ref twoPt,
				ref ptSlope);

			ErrorInfoEnum oFunctionResult = (ErrorInfoEnum)retVal;
			return oFunctionResult;
		}

		/// <summary>
		/// 기준 점과 각도를 이용하여 직선을 생성합니다.
		/// </summary>
		/// <param name="point">기준 점</param>
		/// <param name="angle">직선의 각도값(Degree)</param>
		/// <param name="line">생성된 직선</param>
		public ErrorInfoEnum mvpCreateLine(
			MvpPoint2D64f point,
			float angle,
			ref MvpLinePA64f line)
		{
			int retVal = MvpMeasureApi.mvpCreateLine(
				point,
				angle,
				ref line);

			ErrorInfoEnum oFunctionResult = (ErrorInfoEnum)retVal;
			return oFunctionResult;
		}

		/// <summary>
		/// 기준 점을 이용하여 평행한 직선을 생성합니다.
		/// </summary>
		/// <param name="point">기준 점</param>
		/// <param name="srcLine">기준 직선</param>
		/// <param name="dstLine">생성된 직선</param>
		public ErrorInfoEnum mvpCreateParallelLinePoint(
			MvpPoint2D64f point,
			MvpLinePA64f srcLine,
			ref MvpLinePA64f dstLine)
		{
			int retVal = MvpMeasureApi.mvpCreateParallelLinePoint(
				point,
				srcLine,
				ref dstLine);

			ErrorInfoEnum oFunctionResult = (ErrorInfoEnum)retVal;
			return oFunctionResult;
		}

		/// <summary>
		/// 기준 직선과의 거리를 이용하여 평행한 직선을 생성합니다.
		/// </summary>
		/// <param name="distance">기준 직선과의 거리</param>
		/// <param name="srcLine">기준 직선</param>
		/// <param name="dstLine">생성된 직선</param>
		public ErrorInfoEnum mvpCreateParallelLineDistance(
			double distance,
			MvpLinePA64f srcLine,
			ref MvpLinePA64f dstLine)
		{
			int retVal = MvpMeasureApi.mvpCreateParallelLineDistance(
				distance,
				srcLine,
				ref dstLine);

			ErrorInfoEnum oFunctionResult = (ErrorInfoEnum)retVal;
			return oFunctionResult;
		}

		/// <summary>
		/// 기준 점을 이용하여 수직한 직선을 생성합니다.
		/// </summary>
		/// <param name="point">기준 점</param>
		/// <param name="srcLine">기준 직선</param>
		/// <param name="dstLine">생성된 직선</param>
		public ErrorInfoEnum mvpCreatePerpendicularLine(
			MvpPoint2D64f point,
			MvpLinePA64f srcLine,
			ref MvpLinePA64f dstLine)
		{
			int retVal = MvpMeasureApi.mvpCreatePerpendicularLine(
				point,
				srcLine,
				ref dstLine);

			ErrorInfoEnum oFunctionResult = (ErrorInfoEnum)retVal;
			return oFunctionResult;
		}

		/// <summary>
		/// 시작점과 끝점을 이용하여 선분을 생성합니다.
		/// </summary>
		/// <param name="startPoint">시작 점</param>
		/// <param name="endPoint">끝 점</param>
		/// <param name="lineSegment">생성된 선분</param>
		public ErrorInfoEnum mvpCreateSegment(
			MvpPoint2D64f startPoint,
			MvpPoint2D64f endPoint,
			ref MvpLineSegTwoPt64f lineSegment)
		{
			int retVal = MvpMeasureApi.mvpCreateSegment(
				startPoint,
				endPoint,
				ref lineSegment);

			ErrorInfoEnum oFunctionResult = (ErrorInfoEnum)retVal;
			return oFunctionResult;
		}

		/// <summary>
		/// Builds one segment from two input segments through the native library and returns its
		/// error code.
		/// </summary>
		public ErrorInfoEnum mvpCreateSegmentAvgSegment(
			MvpLineSegTwoPt64f lineSegmentA,
			MvpLineSegTwoPt64f lineSegmentB,
			ref MvpLineSegTwoPt64f lineSegment)
		{
			int retVal = MvpMeasureApi.mvpCreateSegmentAvgSegment(
				lineSegmentA,
				lineSegmentB,
				ref lineSegment);

			ErrorInfoEnum oFunctionResult = (ErrorInfoEnum)retVal;
			return oFunctionResult;
		}

		/// <summary>
		/// 기준 원의 중심을 이용하여 원을 생성 합니다.
		/// </summary>
		/// <param name="centerPoint">기준 원의 중심</param>
		/// <param name="radius">원의 반지름</param>
		/// <param name="circle">생성된 원</param>
		public ErrorInfoEnum mvpCreateCircle(
			MvpPoint2D64f centerPoint,
			double radius,
			ref MvpCircle64f circle)
		{
			int retVal = MvpMeasureApi.mvpCreateCircle(
				centerPoint,
				radius,
				ref circle);

			ErrorInfoEnum oFunctionResult = (ErrorInfoEnum)retVal;
			return oFunctionResult;
		}

		/// <summary>
		/// Builds a line from two points through the native library, writing it into line, and
		/// returns its error code.
		/// </summary>
		public ErrorInfoEnum mvpCreateMidperpendicular(
			MvpPoint2D64f startPoint, 
			MvpPoint2D64f endPoint,
			ref MvpLinePA64f line)
		{
			int retVal = MvpMeasureApi.mvpCreateMidperpendicular(
				startPoint,
				endPoint,
				ref line);

			ErrorInfoEnum oFunctionResult = (ErrorInfoEnum)retVal;
			return oFunctionResult;
		}
		#endregion
	}
}
