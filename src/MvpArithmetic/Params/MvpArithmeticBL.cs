using MelvaRa.Common;
using System.Windows;

namespace MelvaRa.MvpArithmetic.Params
{
    public class MvpArithmeticBL
    {
        /// <summary>
        /// These two strings hold the text of C-style macro definitions and are not executable
        /// here. The swap form leaves x and y exchanged only when x + y does not overflow and x and
        /// y are distinct storage.
        /// </summary>
        public const string MVP_SWAP = "(x,y) (x) = (x) + (y); (y) = (x) - (y); (x) = (x) - (y)";
        /// <summary>
        /// In the clip form, a value below b yields b and a value above c yields c. With a = 7, b =
        /// 0 and c = 5 the result is 5. It assumes b &lt;= c, otherwise a value below b still
        /// returns b.
        /// </summary>
        public const string MVP_CLIP = "(a,b,c) ((a)<(b)) ? (b) : (((a)>(c))?(c):(a))";

        /*mvpMathImFilter*/
        public const int MVP_FILTER_LAPLACE = 0; /* 拉普拉斯滤波器 */
        /// <summary>
        /// These filter codes are passed as plain ints, so a value outside 0 and 1 is not rejected
        /// on this side.
        /// </summary>
        public const int MVP_FILTER_CANNY = 1;   /* Canny边缘检测滤波器 */

        /*mvpImEdgesSubPix*/
        public const int MVP_LIGHT = 0; /* 边缘灰度值提取亮边 */
        public const int MVP_DARK = 1;  /* 边缘灰度值提取暗边 */
        /// <summary>
        /// MVP_ALL is 2, so it is not the bitwise OR of MVP_LIGHT and MVP_DARK. Do not combine
        /// these with "|".
        /// </summary>
        public const int MVP_ALL = 2;  /* 边缘灰度值提取亮边和暗边 */

        /*mvpGenMeasureRectangle2*/
        public const int MVP_SUM_SQRT = 0; /* 测量灰度值经过y方法上积分平均后的结果滤波，并返回对应的沿卡尺方向灰度值的一阶导函数 */
        /// <summary>
        /// The filter selector for the rectangle caliper takes exactly one of these two values.
        /// </summary>
        public const int MVP_SUM_ABS = 1;  /* 测量灰度值经过y方法上积分平均后的结果滤波，并返回对应的沿卡尺方向灰度值的二阶导函数 */

        /*mvpImageCalibrationExt*/
        public const int MVP_IMGTP_UITL_AUTO = 0;  /* 自动判断最好的方法 */

        /**
         * Selects whether the input matrix is modified.
         */
        public const int MVP_MAT_SVD_DEFAULT = 0;    /* The original input matrix is unmodified*/
        /// <summary>
        /// The SVD values 0 and 1 choose whether the input is modified. 2 and 4 are separate bits,
        /// so MVP_MAT_SVD_MODIFY_A | MVP_MAT_SVD_U_T | MVP_MAT_SVD_V_T = 7 requests all three
        /// options at once.
        /// </summary>
        public const int MVP_MAT_SVD_MODIFY_A = 1;   /* The original input matrix A is modified */

        /**
         * Selects whether the orthogonal matrices U and V are returned as they are or transposed.
         */
        public const int MVP_MAT_SVD_U_T = 2;        /* Returns the transpose matrix U' instead of the matrix U in U */
        /// <summary>
        /// Each SVD flag is a distinct power of two, so a new flag must take the next free bit, 8.
        /// </summary>
        public const int MVP_MAT_SVD_V_T = 4;        /* Returns the transpose matrix V' instead of the matrix V in V */
    }
}
