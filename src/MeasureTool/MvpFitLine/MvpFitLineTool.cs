/*
 * Wraps the native line and circle fits so a caller passes a managed point array instead of a
 * first element and a count. The native return code comes back as an ErrorInfoEnum.
 */
using MelvaRa.Common.Params;
using MelvaRa.Common;

namespace MelvaRa.MeasureTool.mvpFitLine
{
    public class MvpFitLineTool
    {
        /// <summary>
        /// 直线拟合
        /// </summary>
        /// <param name="pts">待拟合点集</param>
        /// <param name="ignoreNum">忽略前n个点或后n个为负数的值</param>
        /// <param name="line">拟合的直线</param>
        /// <param name="rms">均方根误差</param>
        /// <returns>错误枚举</returns>
        public ErrorInfoEnum mvpFitLine(ref MvpPoint2D32f[] pts, int ignoreNum, ref MvpLinePA line, ref float rms)
        {
            // Passing pts[0] by ref gives the native call the array's first element, and
            // pts.Length supplies the count, so an empty array throws IndexOutOfRangeException
            // before any native call.
            int iRet = MvpFitLine.MvpFitLineApi.mvpFitLine(ref pts[0], pts.Length, ignoreNum, ref line, ref rms);
            // The cast does not check the value, so a code with no matching enum member comes
            // through as a bare number.
            ErrorInfoEnum ret = (ErrorInfoEnum)iRet;

            return ret;
        }

        /// <summary>
        /// 圆拟合
        /// </summary>
        /// <param name="pts">待拟合点集</param>
        /// <param name="ignoreNum">忽略前n个点或后n个为负数的值</param>
        /// <param name="circle">拟合的圆</param>
        /// <param name="rms">均方根误差</param>
        /// <returns>错误枚举</returns>
        public ErrorInfoEnum mvpFitCircle(ref MvpPoint2D32f[] pts, int ignoreNum, ref MvpCircle circle, ref float rms)
        {
            int iRet = MvpFitLine.MvpFitLineApi.mvpFitCircle(ref pts[0], pts.Length, ignoreNum, ref circle, ref rms);
            ErrorInfoEnum ret = (ErrorInfoEnum)iRet;

            return ret;
        }
    }
}
