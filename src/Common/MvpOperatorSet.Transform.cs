/*
 * Exposes string-and-tuple operator entry points for contour sorting, circle contour generation,
 * contour shape transforms, 2D homogeneous matrix arithmetic, point, image, region and contour
 * transforms, and a few object helpers, each as a static method of the MvpOperatorSet partial
 * class. Each method converts its MvpTuple arguments into doubles, double arrays, ints, booleans
 * or enum values, and maps keyword strings onto library enums through a switch. It then passes the
 * real work to an MvpContours, MvpHomMat, MvpImage or MvpRegions method and converts the result
 * back to an MvpTuple or MvpObject. The matrix-based methods share one sequence: pre-assign empty
 * outputs, check the incoming matrix tuple with MvpHomMatAnalysis, copy it into a fresh MvpHomMat
 * through MvpTupleToDoubleArray, then call the matching MvpHomMat method. Unknown keywords and
 * rejected matrices are reported through MvpAPI.ErrorMessage with MVP_ERR_INPUT_CONTROL_VALUE, and
 * the class keeps no fields between calls.
 */
using MelvaRa.MvpContour.Params;
using MelvaRa.Common;
using MelvaRa.Common.Params;
using MelvaRa.Region.Params;
using MvpCore;
using MelvaRa;

namespace MelvaRa.Common
{
    /// <summary>
    /// 算子库的C＃实现
    /// </summary>
    public partial class MvpOperatorSet
    {
        /// <summary>
        /// 对轮廓尽心排序
        /// </summary>
        /// <param name="contours"></param>
        /// <param name="sortedContours"></param>
        /// <param name="sortMode"></param>
        /// <param name="order"></param>
        /// <param name="rowOrCol"></param>
        public static void MvpSortContoursXld(MvpCore.MvpObject contours, out MvpCore.MvpObject sortedContours, MvpCore.MvpTuple sortMode, MvpCore.MvpTuple order, MvpCore.MvpTuple rowOrCol)
        {
            // The tuple is cast to a single string, so sortMode carries one keyword; the five
            // accepted keywords map one-to-one onto EContoursSortType members.
            string sortModeS = (string)sortMode;
            // Character ordering is the starting value, so if MvpAPI.ErrorMessage returns after an
            // unknown keyword, the sort still runs with this mode.
            EContoursSortType contoursSortType = EContoursSortType.MVP_CON_SORT_CHARACTER;
            switch (sortModeS)
            {
                case ("upper_left"):
                    contoursSortType = EContoursSortType.MVP_CON_SORT_UPPER_LEFT;
                    break;
                case ("upper_right"):
                    contoursSortType = EContoursSortType.MVP_CON_SORT_UPPER_RIGHT;
                    break;
                case ("lower_left"):
                    contoursSortType = EContoursSortType.MVP_CON_SORT_LOWER_LEFT;
                    break;
                case ("lower_right"):
                    contoursSortType = EContoursSortType.MVP_CON_SORT_LOWER_RIGHT;
                    break;
                case ("character"):
                    contoursSortType = EContoursSortType.MVP_CON_SORT_CHARACTER;
                    break;
                default:
                    // Reports the unknown keyword; the switch then exits and contoursSortType
                    // keeps its initial character value.
                    MvpAPI.ErrorMessage(ErrorInfoEnum.MVP_ERR_INPUT_CONTROL_VALUE);
                    break;
            }

            // The order flag arrives as the strings "true" or "false" rather than as a boolean;
            // any other text is reported and, if the report returns, leaves the flag false.
            bool orderS = false;
            string orderT = (string)order;
            switch (orderT)
            {
                case ("false"):
                    orderS = false;
                    break;
                case ("true"):
                    orderS = true;
                    break;
                default:
                    MvpAPI.ErrorMessage(ErrorInfoEnum.MVP_ERR_INPUT_CONTROL_VALUE);
                    break;
            }

            string rowOrColS = (string)rowOrCol;
            // "column" becomes true and "row" becomes false, so the boolean passed on means sort
            // by column; an unrecognized value is reported and leaves the row setting (false).
            bool rowOrColT = false;
            switch (rowOrColS)
            {
                case ("column"):
                    rowOrColT = true;
                    break;
                case ("row"):
                    rowOrColT = false;
                    break;
                default:
                    MvpAPI.ErrorMessage(ErrorInfoEnum.MVP_ERR_INPUT_CONTROL_VALUE);
                    break;
            }
            // The input object is cast to MvpContours before sorting, and the three converted
            // settings are passed in the order sort type, order flag, column flag.
            sortedContours = ((MvpContours)contours).MvpSortContourXld(contoursSortType, orderS, rowOrColT);
        }
        /// <summary>
        /// 生产圆形轮廓
        /// </summary>
        /// <param name="contCircle"></param>
        /// <param name="row"></param>
        /// <param name="column"></param>
        /// <param name="radius"></param>
        /// <param name="startPhi"></param>
        /// <param name="endPhi"></param>
        /// <param name="pointOrder"></param>
        /// <param name="resolution"></param>
        public static void MvpGenCircleContourXld(out MvpCore.MvpObject contCircle, MvpCore.MvpTuple row, MvpCore.MvpTuple column, MvpCore.MvpTuple radius, MvpCore.MvpTuple startPhi, MvpCore.MvpTuple endPhi, MvpCore.MvpTuple pointOrder, MvpCore.MvpTuple resolution)
        {
            // Reports an error only when all seven tuples are empty at the same time; if any one
            // of them holds a value, this check passes and the conversions below run on whatever
            // was given.
            if (row.Length < 1 && column.Length < 1 && radius.Length < 1 && startPhi.Length < 1 && endPhi.Length < 1 && pointOrder.Length < 1 && resolution.Length < 1)
            {
                MvpAPI.ErrorMessage(ErrorInfoEnum.MVP_ERR_INPUT_CONTROL_VALUE);
            }
            // One MvpContours object receives the whole input arrays, so a single call can produce
            // several circles in one collection.
            MvpContours multipleCircleConCours = new MvpContours();
            // One point-order enum is built per pointOrder element; an element with an unknown
            // keyword is reported and its slot keeps the enum's default value.
            EContourPointOrderType[] orderTypeS = new EContourPointOrderType[pointOrder.Length];
            for (int s = 0; s < pointOrder.Length; s++)
            {
                // Each element is cast to a string on its own, so pointOrder may hold one keyword
                // per element, e.g. ["positive","negative"] becomes [MVP_POINTORDER_POSITIVE,
                // MVP_POINTORDER_NEGATIVE].
                string orderType = (string)pointOrder[s];
                switch (orderType)
                {
                    case ("positive"):
                        orderTypeS[s] = EContourPointOrderType.MVP_POINTORDER_POSITIVE;
                        break;
                    case ("negative"):
                        orderTypeS[s] = EContourPointOrderType.MVP_POINTORDER_NEGATIVE;
                        break;
                    default:
                        MvpAPI.ErrorMessage(ErrorInfoEnum.MVP_ERR_INPUT_CONTROL_VALUE);
                        break;
                }
            }
            // Row, column, radius and both angles are passed as whole double arrays, while
            // resolution is cast to a single double that covers the entire call.
            multipleCircleConCours.MvpGenCircleContourXld((double[])row, (double[])column, (double[])radius, (double[])startPhi, (double[])endPhi, orderTypeS, (double)resolution);
            // The filled collection is handed out through the generic MvpObject output.
            contCircle = multipleCircleConCours;
        }

        /// <summary>
        /// 对轮廓进行特征的计算
        /// </summary>
        /// <param name="XLD"></param>
        /// <param name="XLDTrans"></param>
        /// <param name="type"></param>
        public static void MvpShapeTransXld(MvpCore.MvpObject XLD, out MvpCore.MvpObject XLDTrans, MvpCore.MvpTuple type)
        {
            // The keyword chooses the shape each contour is turned into; convex is both the
            // starting value and the fallback after an unknown keyword is reported.
            string typeS = (string)type;
            EContourShapeType shapeType = EContourShapeType.MVP_CON_SHAPE_CONVEX;
            switch (typeS)
            {
                case ("convex"):
                    shapeType = EContourShapeType.MVP_CON_SHAPE_CONVEX;
                    break;
                case ("ellipse"):
                    shapeType = EContourShapeType.MVP_CON_SHAPE_ELLIPSE;
                    break;
                case ("outer_circle"):
                    shapeType = EContourShapeType.MVP_CON_SHAPE_OUT_CIRCLE;
                    break;
                // rectangle1 and rectangle2 are separate modes mapped to separate enum members.
                case ("rectangle1"):
                    shapeType = EContourShapeType.MVP_CON_SHAPE_RECTANGLE_1;
                    break;
                case ("rectangle2"):
                    shapeType = EContourShapeType.MVP_CON_SHAPE_RECTANGLE_2;
                    break;
                default:
                    MvpAPI.ErrorMessage(ErrorInfoEnum.MVP_ERR_INPUT_CONTROL_VALUE);
                    break;
            }
            // The input is cast to MvpContours and the transformed contours come back as a new
            // object assigned to the output.
            XLDTrans = ((MvpContours)XLD).MvpShapeTransXld(shapeType);
        }
        /// <summary>
        /// 2D 变换单位矩阵
        /// </summary>
        /// <param name="homMat2DIdentity"></param>
        public static void MvpHomMat2dIdentity(out MvpCore.MvpTuple homMat2DIdentity)
        {
            // A default-constructed MvpHomMat is converted straight to a tuple, so the identity
            // result rests on the matrix the constructor sets up; this method takes no input to
            // check.
            MvpHomMat homMat2D = new MvpHomMat();
            homMat2DIdentity = (MvpTuple)homMat2D;
        }
        /// <summary>
        /// 2D 变换矩阵--反转
        /// </summary>
        /// <param name="homMat2D"></param>
        /// <param name="homMat2DInvert"></param>
        public static void MvpHomMat2dInvert(MvpCore.MvpTuple homMat2D, out MvpCore.MvpTuple homMat2DInvert)
        {
            // The output is pre-assigned an empty tuple so that a rejected input matrix still
            // leaves a defined, empty result after the error is reported, as C# requires every out
            // parameter to be assigned.
            homMat2DInvert = new MvpTuple();
            // MvpHomMatAnalysis gates the work; only a matrix tuple it accepts is copied and
            // inverted.
            if (MvpHomMatAnalysis(homMat2D))
            {
                /*主要代码实现*/
                MvpHomMat homMat2d = new MvpHomMat();
                // MvpTupleToDoubleArray writes the tuple values into the mat field through an out
                // argument, replacing the array the constructor set up.
                MvpTupleToDoubleArray(homMat2D, out homMat2d.mat);
                // Inversion returns a new MvpHomMat, which is then converted back to a tuple for
                // the caller.
                MvpHomMat homMat2DInvertS = homMat2d.MvpHomMat2dInvert();
                homMat2DInvert = (MvpTuple)homMat2DInvertS;

            }
            else
            {
                MvpAPI.ErrorMessage(ErrorInfoEnum.MVP_ERR_INPUT_CONTROL_VALUE);

            }
        }
        /// <summary>
        /// 2D 变换矩阵--向量对应
        /// </summary>
        /// <param name="row1"></param>
        /// <param name="column1"></param>
        /// <param name="angle1"></param>
        /// <param name="row2"></param>
        /// <param name="column2"></param>
        /// <param name="angle2"></param>
        /// <param name="homMat2D"></param>
        public static void MvpVectorAngleToRigid(MvpCore.MvpTuple row1, MvpCore.MvpTuple column1, MvpCore.MvpTuple angle1, MvpCore.MvpTuple row2, MvpCore.MvpTuple column2, MvpCore.MvpTuple angle2, out MvpCore.MvpTuple homMat2D)
        {

            // Unlike most methods here, MvpVectorAngleToRigid's result is not taken from a return
            // value; the fresh matrix's mat field is read after the call.
            MvpHomMat mvpHomMat = new MvpHomMat();
            // Each of the six tuples is cast to a single double, so one point-and-angle pair per
            // side is handled per call.
            mvpHomMat.MvpVectorAngleToRigid((double)row1, (double)column1, (double)angle1, (double)row2, (double)column2, (double)angle2);
            // The raw mat array is converted to the tuple, whereas the other matrix methods
            // convert the MvpHomMat object itself.
            homMat2D = (MvpTuple)mvpHomMat.mat;
        }
        /// <summary>
        /// 2D变换矩阵--单点变换
        /// </summary>
        /// <param name="homMat2D"></param>
        /// <param name="row"></param>
        /// <param name="col"></param>
        /// <param name="rowTrans"></param>
        /// <param name="colTrans"></param>
        public static void MvpAffineTransPixel(MvpCore.MvpTuple homMat2D, MvpCore.MvpTuple row, MvpCore.MvpTuple col, out MvpCore.MvpTuple rowTrans, out MvpCore.MvpTuple colTrans)
        {
            // Both outputs start as empty tuples so that a rejected matrix yields two empty
            // results.
            rowTrans = new MvpTuple();
            colTrans = new MvpTuple();
            if (MvpHomMatAnalysis(homMat2D))
            {
                /*主要代码实现*/
                MvpHomMat homMat2d = new MvpHomMat();
                MvpTupleToDoubleArray(homMat2D, out homMat2d.mat);
                double[] rowTransS, colTransT;
                // Row and column tuples are passed as double arrays, so several pixels are
                // transformed in one call; the two transformed arrays come back through out
                // parameters.
                homMat2d.MvpAffineTransPixel((double[])row, (double[])col, out rowTransS, out colTransT);
                rowTrans = (MvpTuple)rowTransS;
                colTrans = (MvpTuple)colTransT;
            }
            else
            {
                MvpAPI.ErrorMessage(ErrorInfoEnum.MVP_ERR_INPUT_CONTROL_VALUE);

            }

        }
        /// <summary>
        /// 2D变换矩阵--点变换
        /// </summary>
        /// <param name="homMat2D"></param>
        /// <param name="px"></param>
        /// <param name="py"></param>
        /// <param name="qx"></param>
        /// <param name="qy"></param>
        public static void MvpAffineTransPoint2d(MvpCore.MvpTuple homMat2D, MvpCore.MvpTuple px, MvpCore.MvpTuple py, out MvpCore.MvpTuple qx, out MvpCore.MvpTuple qy)
        {

            qx = new MvpTuple();
            qy = new MvpTuple();
            if (MvpHomMatAnalysis(homMat2D))
            {
                /*主要代码实现*/
                MvpHomMat homMat2d = new MvpHomMat();
                MvpTupleToDoubleArray(homMat2D, out homMat2d.mat);
                double[] qyT;
                // Here the transformed x coordinates are the return value and only the y
                // coordinates come back through the out parameter.
                qx = (MvpTuple)homMat2d.MvpAffineTransPoint2d((double[])px, (double[])py, out qyT);
                qy = (MvpTuple)qyT;
            }
            else
            {
                MvpAPI.ErrorMessage(ErrorInfoEnum.MVP_ERR_INPUT_CONTROL_VALUE);

            }
        }
        /// <summary>
        /// 2d变换矩阵--平移
        /// </summary>
        /// <param name="homMat2D"></param>
        /// <param name="tx"></param>
        /// <param name="ty"></param>
        /// <param name="homMat2DTranslate"></param>
        public static void MvpHomMat2dTranslate(MvpCore.MvpTuple homMat2D, MvpCore.MvpTuple tx, MvpCore.MvpTuple ty, out MvpCore.MvpTuple homMat2DTranslate)
        {
            homMat2DTranslate = new MvpTuple();
            if (MvpHomMatAnalysis(homMat2D))
            {
                /*主要代码实现*/
                MvpHomMat homMat2d = new MvpHomMat();
                MvpTupleToDoubleArray(homMat2D, out homMat2d.mat);
                // tx and ty are cast to single doubles; the translated matrix is a new MvpHomMat
                // returned by the call.
                MvpHomMat homMat2DTranslateS = homMat2d.MvpHomMat2dTranslate((double)tx, (double)ty);
                homMat2DTranslate = (MvpTuple)homMat2DTranslateS;
            }
            else
            {
                MvpAPI.ErrorMessage(ErrorInfoEnum.MVP_ERR_INPUT_CONTROL_VALUE);

            }
        }
        /// <summary>
        /// 2D变换矩阵--复合
        /// </summary>
        /// <param name="homMat2DLeft"></param>
        /// <param name="homMat2DRight"></param>
        /// <param name="homMat2DCompose"></param>
        public static void MvpHomMat2dCompose(MvpCore.MvpTuple homMat2DLeft, MvpCore.MvpTuple homMat2DRight, out MvpCore.MvpTuple homMat2DCompose)
        {
            homMat2DCompose = new MvpTuple();
            // Both matrices must pass MvpHomMatAnalysis; if either one fails, nothing is composed
            // and the output stays an empty tuple.
            if (MvpHomMatAnalysis(homMat2DLeft) && MvpHomMatAnalysis(homMat2DRight))
            {
                /*主要代码实现*/
                MvpHomMat homMat2dLeft = new MvpHomMat();
                MvpHomMat homMat2dRight = new MvpHomMat();
                // Each side is copied into its own MvpHomMat, so the two mat arrays are filled
                // separately.
                MvpTupleToDoubleArray(homMat2DLeft, out homMat2dLeft.mat);
                MvpTupleToDoubleArray(homMat2DRight, out homMat2dRight.mat);
                // The call is made on the left matrix with the right one as argument; swapping
                // them can change the product, since matrix multiplication is not commutative in
                // general.
                MvpHomMat homMat2DComposeS = homMat2dLeft.MvpHomMat2dCompose(homMat2dRight);
                homMat2DCompose = (MvpTuple)homMat2DComposeS;
            }
            else
            {
                MvpAPI.ErrorMessage(ErrorInfoEnum.MVP_ERR_INPUT_CONTROL_VALUE);
            }
        }
        /// <summary>
        /// 2D变换矩阵--行列式
        /// </summary>
        /// <param name="homMat2D"></param>
        /// <param name="determinant"></param>
        public static void MvpHomMat2dDeterminant(MvpCore.MvpTuple homMat2D, out MvpCore.MvpTuple determinant)
        {
            determinant = new MvpTuple();
            if (MvpHomMatAnalysis(homMat2D))
            {
                /*主要代码实现*/
                MvpHomMat homMat2d = new MvpHomMat();
                MvpTupleToDoubleArray(homMat2D, out homMat2d.mat);
                // The determinant is a single double, wrapped into a one-value tuple for the
                // caller.
                double determinantS = homMat2d.MvpHomMat2dDeterminant();
                determinant = (MvpTuple)determinantS;

            }
            else
            {
                MvpAPI.ErrorMessage(ErrorInfoEnum.MVP_ERR_INPUT_CONTROL_VALUE);
            }
        }
        /// <summary>
        /// 2d变换矩阵--旋转
        /// </summary>
        /// <param name="homMat2D"></param>
        /// <param name="phi"></param>
        /// <param name="px"></param>
        /// <param name="py"></param>
        /// <param name="homMat2DRotate"></param>
        public static void MvpHomMat2dRotate(MvpCore.MvpTuple homMat2D, MvpCore.MvpTuple phi, MvpCore.MvpTuple px, MvpCore.MvpTuple py, out MvpCore.MvpTuple homMat2DRotate)
        {
            homMat2DRotate = new MvpTuple();
            if (MvpHomMatAnalysis(homMat2D))
            {
                /*主要代码实现*/
                MvpHomMat homMat2d = new MvpHomMat();
                MvpTupleToDoubleArray(homMat2D, out homMat2d.mat);
                // The angle phi and the point px, py are each cast to a single double before the
                // MvpHomMat call.
                MvpHomMat homMat2DRotateS = homMat2d.MvpHomMat2dRotate((double)phi, (double)px, (double)py);
                homMat2DRotate = (MvpTuple)homMat2DRotateS;
            }
            else
            {
                MvpAPI.ErrorMessage(ErrorInfoEnum.MVP_ERR_INPUT_CONTROL_VALUE);
            }
        }
        /// <summary>
        /// 2d变换矩阵--局部旋转
        /// </summary>
        /// <param name="homMat2D"></param>
        /// <param name="phi"></param>
        /// <param name="homMat2DRotate"></param>
        public static void MvpHomMat2dRotateLocal(MvpCore.MvpTuple homMat2D, MvpCore.MvpTuple phi, out MvpCore.MvpTuple homMat2DRotate)
        {

            homMat2DRotate = new MvpTuple();
            if (MvpHomMatAnalysis(homMat2D))
            {
                /*主要代码实现*/
                MvpHomMat homMat2d = new MvpHomMat();
                MvpTupleToDoubleArray(homMat2D, out homMat2d.mat);
                // Only the angle is passed; the local rotation takes no point, unlike
                // MvpHomMat2dRotate above.
                MvpHomMat homMat2DRotateS = homMat2d.MvpHomMat2dRotateLocal((double)phi);
                homMat2DRotate = (MvpTuple)homMat2DRotateS;
            }
            else
            {
                MvpAPI.ErrorMessage(ErrorInfoEnum.MVP_ERR_INPUT_CONTROL_VALUE);
            }
        }
        /// <summary>
        /// 2d变换矩阵--缩放
        /// </summary>
        /// <param name="homMat2D"></param>
        /// <param name="sx"></param>
        /// <param name="sy"></param>
        /// <param name="px"></param>
        /// <param name="py"></param>
        /// <param name="homMat2DScale"></param>
        public static void MvpHomMat2dScale(MvpCore.MvpTuple homMat2D, MvpCore.MvpTuple sx, MvpCore.MvpTuple sy, MvpCore.MvpTuple px, MvpCore.MvpTuple py, out MvpCore.MvpTuple homMat2DScale)
        {
            homMat2DScale = new MvpTuple();
            if (MvpHomMatAnalysis(homMat2D))
            {
                /*主要代码实现*/
                MvpHomMat homMat2d = new MvpHomMat();
                MvpTupleToDoubleArray(homMat2D, out homMat2d.mat);
                // The scale factors sx, sy and the point px, py are each cast to a single double.
                MvpHomMat homMat2DScaleS = homMat2d.MvpHomMat2dScale((double)sx, (double)sy, (double)px, (double)py);
                homMat2DScale = (MvpTuple)homMat2DScaleS;

            }
            else
            {
                MvpAPI.ErrorMessage(ErrorInfoEnum.MVP_ERR_INPUT_CONTROL_VALUE);

            }
        }
        /// <summary>
        /// 2d变换矩阵--局部缩放
        /// </summary>
        /// <param name="homMat2D"></param>
        /// <param name="sx"></param>
        /// <param name="sy"></param>
        /// <param name="homMat2DScale"></param>
        public static void MvpHomMat2dScaleLocal(MvpCore.MvpTuple homMat2D, MvpCore.MvpTuple sx, MvpCore.MvpTuple sy, out MvpCore.MvpTuple homMat2DScale)
        {
            homMat2DScale = new MvpTuple();
            if (MvpHomMatAnalysis(homMat2D))
            {
                /*主要代码实现*/
                MvpHomMat homMat2d = new MvpHomMat();
                MvpTupleToDoubleArray(homMat2D, out homMat2d.mat);
                // The local scaling call takes only the two scale factors.
                MvpHomMat homMat2DScaleS = homMat2d.MvpHomMat2dScaleLocal((double)sx, (double)sy);
                homMat2DScale = (MvpTuple)homMat2DScaleS;

            }
            else
            {
                MvpAPI.ErrorMessage(ErrorInfoEnum.MVP_ERR_INPUT_CONTROL_VALUE);

            }
        }
        /// <summary>
        /// 2d变换矩阵--倾斜
        /// </summary>
        /// <param name="homMat2D"></param>
        /// <param name="theta"></param>
        /// <param name="axis"></param>
        /// <param name="px"></param>
        /// <param name="py"></param>
        /// <param name="homMat2DSlant"></param>
        public static void MvpHomMat2dSlant(MvpCore.MvpTuple homMat2D, MvpCore.MvpTuple theta, MvpCore.MvpTuple axis, MvpCore.MvpTuple px, MvpCore.MvpTuple py, out MvpCore.MvpTuple homMat2DSlant)
        {
            homMat2DSlant = new MvpTuple();
            if (MvpHomMatAnalysis(homMat2D))
            {
                /*主要代码实现*/
                MvpHomMat homMat2d = new MvpHomMat();
                MvpTupleToDoubleArray(homMat2D, out homMat2d.mat);
                // The axis keyword is parsed only after the matrix is accepted, so a rejected
                // matrix is reported without any axis check.
                string axisS = (string)axis;
                // Only "x" and "y" are accepted; an unknown keyword is reported and, if the report
                // returns, the x axis is used.
                MvpAxis mvpAxis = MvpAxis.MVP_AXIS_X;
                switch (axisS)
                {
                    case ("x"):
                        mvpAxis = MvpAxis.MVP_AXIS_X;
                        break;
                    case ("y"):
                        mvpAxis = MvpAxis.MVP_AXIS_Y;
                        break;
                    default:
                        MvpAPI.ErrorMessage(ErrorInfoEnum.MVP_ERR_INPUT_CONTROL_VALUE);
                        break;
                }
                // theta, the chosen axis and the point px, py are forwarded in that order.
                MvpHomMat homMat2DSlantS = homMat2d.MvpHomMat2dSlant((double)theta, mvpAxis, (double)px, (double)py);
                homMat2DSlant = (MvpTuple)homMat2DSlantS;
            }
            else
            {
                MvpAPI.ErrorMessage(ErrorInfoEnum.MVP_ERR_INPUT_CONTROL_VALUE);
            }
        }
        /// <summary>
        /// 2d变换矩阵--局部变换
        /// </summary>
        /// <param name="homMat2D"></param>
        /// <param name="theta"></param>
        /// <param name="axis"></param>
        /// <param name="homMat2DSlant"></param>
        public static void MvpHomMat2dSlantLocal(MvpCore.MvpTuple homMat2D, MvpCore.MvpTuple theta, MvpCore.MvpTuple axis, out MvpCore.MvpTuple homMat2DSlant)
        {

            homMat2DSlant = new MvpTuple();
            if (MvpHomMatAnalysis(homMat2D))
            {
                /*主要代码实现*/
                MvpHomMat homMat2d = new MvpHomMat();
                MvpTupleToDoubleArray(homMat2D, out homMat2d.mat);
                // Same axis parsing as in MvpHomMat2dSlant, done again because this method
                // converts its own axis argument.
                string axisS = (string)axis;
                MvpAxis mvpAxis = MvpAxis.MVP_AXIS_X;
                switch (axisS)
                {
                    case ("x"):
                        mvpAxis = MvpAxis.MVP_AXIS_X;
                        break;
                    case ("y"):
                        mvpAxis = MvpAxis.MVP_AXIS_Y;
                        break;
                    default:
                        MvpAPI.ErrorMessage(ErrorInfoEnum.MVP_ERR_INPUT_CONTROL_VALUE);
                        break;
                }
                // No point is passed: the local slant takes just the angle and the axis.
                MvpHomMat homMat2DSlant1 = homMat2d.MvpHomMat2dSlantLocal((double)theta, mvpAxis);
                homMat2DSlant = (MvpTuple)homMat2DSlant1;

            }
            else
            {
                MvpAPI.ErrorMessage(ErrorInfoEnum.MVP_ERR_INPUT_CONTROL_VALUE);

            }
        }
        /// <summary>
        /// 2d变换矩阵--分解为仿射参数
        /// </summary>
        /// <param name="homMat2D"></param>
        /// <param name="sx"></param>
        /// <param name="sy"></param>
        /// <param name="phi"></param>
        /// <param name="theta"></param>
        /// <param name="tx"></param>
        /// <param name="ty"></param>
        public static void MvpHomMat2dToAffinePar(MvpCore.MvpTuple homMat2D, out MvpCore.MvpTuple sx, out MvpCore.MvpTuple sy, out MvpCore.MvpTuple phi, out MvpCore.MvpTuple theta, out MvpCore.MvpTuple tx, out MvpCore.MvpTuple ty)
        {
            // All six outputs are pre-assigned empty tuples, so a rejected matrix returns six
            // empty results.
            sx = new MvpTuple();
            sy = new MvpTuple();
            phi = new MvpTuple();
            theta = new MvpTuple();
            tx = new MvpTuple();
            ty = new MvpTuple();
            if (MvpHomMatAnalysis(homMat2D))
            {
                /*主要代码实现*/
                MvpHomMat homMat2d = new MvpHomMat();
                MvpTupleToDoubleArray(homMat2D, out homMat2d.mat);
                double syT, phiT, thetaT, txT, tyT;
                // sx comes back as the return value and the other five values through out
                // arguments; each is then wrapped in its own tuple in the order sx, sy, phi,
                // theta, tx, ty.
                double sxT = homMat2d.MvpHomMat2dToAffinePar(out syT, out phiT, out thetaT, out txT, out tyT);
                sx = (MvpTuple)sxT;
                sy = (MvpTuple)syT;
                phi = (MvpTuple)phiT;
                theta = (MvpTuple)thetaT;
                tx = (MvpTuple)txT;
                ty = (MvpTuple)tyT;
            }
            else
            {
                MvpAPI.ErrorMessage(ErrorInfoEnum.MVP_ERR_INPUT_CONTROL_VALUE);

            }
        }
        /// <summary>
        /// 2d变换矩阵--局部变换
        /// </summary>
        /// <param name="homMat2D"></param>
        /// <param name="tx"></param>
        /// <param name="ty"></param>
        /// <param name="homMat2DTranslate"></param>
        public static void MvpHomMat2dTranslateLocal(MvpCore.MvpTuple homMat2D, MvpCore.MvpTuple tx, MvpCore.MvpTuple ty, out MvpCore.MvpTuple homMat2DTranslate)
        {

            homMat2DTranslate = new MvpTuple();
            if (MvpHomMatAnalysis(homMat2D))
            {
                /*主要代码实现*/
                MvpHomMat homMat2d = new MvpHomMat();
                MvpTupleToDoubleArray(homMat2D, out homMat2d.mat);
                // Same steps as MvpHomMat2dTranslate, but the local translation is called on the
                // copied matrix.
                MvpHomMat homMat2DTranslateS = homMat2d.MvpHomMat2dTranslateLocal((double)tx, (double)ty);
                homMat2DTranslate = (MvpTuple)homMat2DTranslateS;
            }
            else
            {
                MvpAPI.ErrorMessage(ErrorInfoEnum.MVP_ERR_INPUT_CONTROL_VALUE);
            }
        }
        /// <summary>
        /// 2d变换矩阵--转置
        /// </summary>
        /// <param name="homMat2D"></param>
        /// <param name="homMat2DTranspose"></param>
        public static void MvpHomMat2dTranspose(MvpCore.MvpTuple homMat2D, out MvpCore.MvpTuple homMat2DTranspose)
        {
            homMat2DTranspose = new MvpTuple();
            if (MvpHomMatAnalysis(homMat2D))
            {
                /*主要代码实现*/
                MvpHomMat homMat2d = new MvpHomMat();
                MvpTupleToDoubleArray(homMat2D, out homMat2d.mat);
                // The transpose comes back as a new MvpHomMat and is converted to a tuple.
                MvpHomMat homMat2DTransposeS = homMat2d.MvpHomMat2dTranspose();
                homMat2DTranspose = (MvpTuple)homMat2DTransposeS;
            }
            else
            {
                MvpAPI.ErrorMessage(ErrorInfoEnum.MVP_ERR_INPUT_CONTROL_VALUE);

            }
        }
        /// <summary>
        /// 2d变换矩阵--透视变换
        /// </summary>
        /// <param name="homMat2D"></param>
        /// <param name="row"></param>
        /// <param name="col"></param>
        /// <param name="rowTrans"></param>
        /// <param name="colTrans"></param>
        public static void MvpProjectiveTransPixel(MvpCore.MvpTuple homMat2D, MvpCore.MvpTuple row, MvpCore.MvpTuple col, out MvpCore.MvpTuple rowTrans, out MvpCore.MvpTuple colTrans)
        {
            rowTrans = new MvpTuple();
            colTrans = new MvpTuple();
            if (MvpHomMatAnalysis(homMat2D))
            {
                /*主要代码实现*/
                MvpHomMat homMat2d = new MvpHomMat();
                MvpTupleToDoubleArray(homMat2D, out homMat2d.mat);
                double[] rowTransS, colTransT;
                // Mirrors MvpAffineTransPixel with the same array inputs and out arrays, but calls
                // the MvpHomMat projective routine.
                homMat2d.MvpProjectiveTransPixel((double[])row, (double[])col, out rowTransS, out colTransT);
                // The order of these two assignments does not matter; both arrays come from the
                // same call.
                colTrans = (MvpTuple)colTransT;
                rowTrans = (MvpTuple)rowTransS;

            }
            else
            {
                MvpAPI.ErrorMessage(ErrorInfoEnum.MVP_ERR_INPUT_CONTROL_VALUE);

            }
        }
        /// <summary>
        /// 2d变换矩阵--转换点
        /// </summary>
        /// <param name="homMat2D"></param>
        /// <param name="px"></param>
        /// <param name="py"></param>
        /// <param name="pw"></param>
        /// <param name="qx"></param>
        /// <param name="qy"></param>
        /// <param name="qw"></param>
        public static void MvpProjectiveTransPoint2d(MvpCore.MvpTuple homMat2D, MvpCore.MvpTuple px, MvpCore.MvpTuple py, MvpCore.MvpTuple pw, out MvpCore.MvpTuple qx, out MvpCore.MvpTuple qy, out MvpCore.MvpTuple qw)
        {
            qx = new MvpTuple();
            qy = new MvpTuple();
            // A third output qw is pre-assigned as well, for the extra homogeneous coordinate
            // returned by the projective point transform.
            qw = new MvpTuple();
            if (MvpHomMatAnalysis(homMat2D))
            {
                /*主要代码实现*/
                MvpHomMat homMat2d = new MvpHomMat();
                MvpTupleToDoubleArray(homMat2D, out homMat2d.mat);
                double[] qyT, qwT;
                // px, py and pw go in as arrays; qx is the return value, while qy and qw come back
                // through out arguments.
                qx = (MvpTuple)homMat2d.MvpProjectiveTransPoint2d((double[])px, (double[])py, (double[])pw, out qyT, out qwT);
                qy = (MvpTuple)qyT;
                qw = (MvpTuple)qwT;
            }
            else
            {
                MvpAPI.ErrorMessage(ErrorInfoEnum.MVP_ERR_INPUT_CONTROL_VALUE);

            }
        }
        /// <summary>
        /// 2d变换矩阵--向量对应
        /// </summary>
        /// <param name="px"></param>
        /// <param name="py"></param>
        /// <param name="qx"></param>
        /// <param name="qy"></param>
        /// <param name="homMat2D"></param>
        public static void MvpVectorToHomMat2d(MvpCore.MvpTuple px, MvpCore.MvpTuple py, MvpCore.MvpTuple qx, MvpCore.MvpTuple qy, out MvpCore.MvpTuple homMat2D)
        {
            // No MvpHomMatAnalysis check comes before this call: the four tuples go straight to
            // MvpHomMat as double arrays, and the MvpHomMat it returns, not homMat2D1, becomes the
            // output.
            MvpHomMat homMat2D1 = new MvpHomMat();
            MvpHomMat homMat2DTemp = homMat2D1.MvpVectorToHomMat2d((double[])px, (double[])py, (double[])qx, (double[])qy);
            homMat2D = (MvpTuple)homMat2DTemp;

        }
        /// <summary>
        /// 2d变换矩阵--向量对应
        /// </summary>
        /// <param name="px"></param>
        /// <param name="py"></param>
        /// <param name="qx"></param>
        /// <param name="qy"></param>
        /// <param name="homMat2D"></param>
        public static void MvpVectorToRigid(MvpCore.MvpTuple px, MvpCore.MvpTuple py, MvpCore.MvpTuple qx, MvpCore.MvpTuple qy, out MvpCore.MvpTuple homMat2D)
        {
            MvpHomMat homMat2D1 = new MvpHomMat();
            // Same steps as MvpVectorToHomMat2d, but the rigid routine is called on the point
            // arrays.
            MvpHomMat homMat2DTemp = homMat2D1.MvpVectorToRigid((double[])px, (double[])py, (double[])qx, (double[])qy);
            homMat2D = (MvpTuple)homMat2DTemp;
        }
        /// <summary>
        /// 2d变换矩阵--向量对应
        /// </summary>
        /// <param name="px"></param>
        /// <param name="py"></param>
        /// <param name="qx"></param>
        /// <param name="qy"></param>
        /// <param name="homMat2D"></param>
        public static void MvpVectorToSimilarity(MvpCore.MvpTuple px, MvpCore.MvpTuple py, MvpCore.MvpTuple qx, MvpCore.MvpTuple qy, out MvpCore.MvpTuple homMat2D)
        {
            MvpHomMat homMat2D1 = new MvpHomMat();
            // Same steps again with the similarity routine; only the MvpHomMat method called
            // differs among these three.
            MvpHomMat homMat2DTemp = homMat2D1.MvpVectorToSimilarity((double[])px, (double[])py, (double[])qx, (double[])qy);
            homMat2D = (MvpTuple)homMat2DTemp;
        }
        /// <summary>
        /// 2d图像变换
        /// </summary>
        /// <param name="image"></param>
        /// <param name="imageAffineTrans"></param>
        /// <param name="homMat2D"></param>
        /// <param name="interpolation"></param>
        /// <param name="adaptImageSize"></param>
        public static void MvpAffineTransImage(MvpCore.MvpObject image, out MvpCore.MvpObject imageAffineTrans, MvpCore.MvpTuple homMat2D, MvpCore.MvpTuple interpolation, MvpCore.MvpTuple adaptImageSize)
        {
            // The output is pre-assigned a new MvpImage so a rejected keyword or matrix still
            // returns an image object.
            imageAffineTrans = new MvpImage();
            string interpolationType = (string)interpolation;
            EMvpInterType eMvpInterType = EMvpInterType.MVP_INTERPOLATION_NEAREST;
            // Four keywords are accepted; "constant" maps to the same bilinear mode as "bilinear",
            // and nearest neighbour is both an explicit choice and the fallback after an unknown
            // keyword.
            switch (interpolationType)
            {
                case ("bicubic"):
                    eMvpInterType = EMvpInterType.MVP_INTERPOLATION_BICUBIC;
                    break;
                case ("bilinear"):
                    eMvpInterType = EMvpInterType.MVP_INTERPOLATION_BILINEAR;
                    break;
                case ("constant"):
                    eMvpInterType = EMvpInterType.MVP_INTERPOLATION_BILINEAR;
                    break;
                case ("nearest_neighbor"):
                    eMvpInterType = EMvpInterType.MVP_INTERPOLATION_NEAREST;
                    break;
                default:
                    MvpAPI.ErrorMessage(ErrorInfoEnum.MVP_ERR_INPUT_CONTROL_VALUE);
                    break;
            }
            string adaptImageSizeT = (string)adaptImageSize;
            bool adaptImageSizeS = false;
            // adaptImageSize arrives as the strings "true" or "false"; other values are reported
            // and leave the flag false.
            switch (adaptImageSizeT)
            {
                case ("true"):
                    adaptImageSizeS = true;
                    break;
                case ("false"):
                    adaptImageSizeS = false;
                    break;
                default:
                    MvpAPI.ErrorMessage(ErrorInfoEnum.MVP_ERR_INPUT_CONTROL_VALUE);
                    break;
            }
            // Both keywords are parsed before the matrix is checked, so a bad keyword and a bad
            // matrix can each raise their own error report in the same call.
            if (MvpHomMatAnalysis(homMat2D))
            {
                /*主要代码实现*/
                MvpHomMat homMat2d = new MvpHomMat();
                MvpTupleToDoubleArray(homMat2D, out homMat2d.mat);
                // The input object is cast to MvpImage, and the copied matrix, interpolation mode
                // and size flag are forwarded in that order.
                imageAffineTrans = ((MvpImage)image).MvpAffineTransImage(homMat2d, eMvpInterType, adaptImageSizeS);
            }
            else
            {
                MvpAPI.ErrorMessage(ErrorInfoEnum.MVP_ERR_INPUT_CONTROL_VALUE);

            }
        }
        /// <summary>
        /// 2d图像变换大小
        /// </summary>
        /// <param name="image"></param>
        /// <param name="imageAffineTrans"></param>
        /// <param name="homMat2D"></param>
        /// <param name="interpolation"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        public static void MvpAffineTransImageSize(MvpCore.MvpObject image, out MvpCore.MvpObject imageAffineTrans, MvpCore.MvpTuple homMat2D, MvpCore.MvpTuple interpolation, MvpCore.MvpTuple width, MvpCore.MvpTuple height)
        {
            imageAffineTrans = new MvpImage();
            string interpolationType = (string)interpolation;
            EMvpInterType eMvpInterType = EMvpInterType.MVP_INTERPOLATION_NEAREST;
            // Same keyword table as MvpAffineTransImage, including "constant" mapping to bilinear.
            switch (interpolationType)
            {
                case ("bicubic"):
                    eMvpInterType = EMvpInterType.MVP_INTERPOLATION_BICUBIC;
                    break;
                case ("bilinear"):
                    eMvpInterType = EMvpInterType.MVP_INTERPOLATION_BILINEAR;
                    break;
                case ("constant"):
                    eMvpInterType = EMvpInterType.MVP_INTERPOLATION_BILINEAR;
                    break;
                case ("nearest_neighbor"):
                    eMvpInterType = EMvpInterType.MVP_INTERPOLATION_NEAREST;
                    break;
                default:
                    MvpAPI.ErrorMessage(ErrorInfoEnum.MVP_ERR_INPUT_CONTROL_VALUE);
                    break;
            }
            if (MvpHomMatAnalysis(homMat2D))
            {
                /*主要代码实现*/
                MvpHomMat homMat2d = new MvpHomMat();
                MvpTupleToDoubleArray(homMat2D, out homMat2d.mat);
                // An explicit output size is passed instead of an adapt flag; width and height are
                // each cast to int.
                imageAffineTrans = ((MvpImage)image).MvpAffineTransImageSize(homMat2d, eMvpInterType, (int)width, (int)height);
            }
            else
            {
                MvpAPI.ErrorMessage(ErrorInfoEnum.MVP_ERR_INPUT_CONTROL_VALUE);

            }
        }
        /// <summary>
        /// 2d区域变换
        /// </summary>
        /// <param name="region"></param>
        /// <param name="regionAffineTrans"></param>
        /// <param name="homMat2D"></param>
        /// <param name="interpolate"></param>
        public static void MvpAffineTransRegion(MvpCore.MvpObject region, out MvpCore.MvpObject regionAffineTrans, MvpCore.MvpTuple homMat2D, MvpCore.MvpTuple interpolate)
        {
            // The region variant pre-assigns an empty MvpRegions as its output for the
            // rejected-matrix path.
            regionAffineTrans = new MvpRegions();
            string interpolateT = (string)interpolate;
            EMvpInterType eMvpInterType = EMvpInterType.MVP_INTERPOLATION_NEAREST;
            // Only "constant" and "nearest_neighbor" are accepted here; "bilinear" and "bicubic"
            // reach the default branch and are reported.
            switch (interpolateT)
            {
                case ("constant"):
                    eMvpInterType = EMvpInterType.MVP_INTERPOLATION_BILINEAR;
                    break;
                case ("nearest_neighbor"):
                    eMvpInterType = EMvpInterType.MVP_INTERPOLATION_NEAREST;
                    break;
                default:
                    MvpAPI.ErrorMessage(ErrorInfoEnum.MVP_ERR_INPUT_CONTROL_VALUE);
                    break;
            }
            if (MvpHomMatAnalysis(homMat2D))
            {
                /*主要代码实现*/
                MvpHomMat homMat2d = new MvpHomMat();
                MvpTupleToDoubleArray(homMat2D, out homMat2d.mat);
                // The input is cast to MvpRegions and transformed with the copied matrix and the
                // chosen interpolation mode.
                regionAffineTrans = ((MvpRegions)region).MvpAffineTransRegion(homMat2d, eMvpInterType);
            }
            else
            {
                MvpAPI.ErrorMessage(ErrorInfoEnum.MVP_ERR_INPUT_CONTROL_VALUE);

            }
        }
        /// <summary>
        /// 区域反转
        /// </summary>
        /// <param name="region"></param>
        /// <param name="regionComplement"></param>
        public static void MvpComplement(MvpCore.MvpObject region, out MvpCore.MvpObject regionComplement)
        {
            // Takes nothing beyond the region; the complement is computed by MvpRegions and
            // returned directly.
            regionComplement = ((MvpRegions)region).MvpComplement();
        }
        /// <summary>
        /// 区域镜像
        /// </summary>
        /// <param name="region"></param>
        /// <param name="regionMirror"></param>
        /// <param name="mode"></param>
        /// <param name="widthHeight"></param>
        public static void MvpMirrorRegion(MvpCore.MvpObject region, out MvpCore.MvpObject regionMirror, MvpCore.MvpTuple mode, MvpCore.MvpTuple widthHeight)
        {
            string modeT = (string)mode;
            // Column mirroring is the starting value and the fallback after an unknown mode is
            // reported.
            ERegionMirrorType eRegionMirrorType = ERegionMirrorType.MVP_REG_MIRROR_MODE_COLUMN;
            switch (modeT)
            {
                case ("row"):
                    eRegionMirrorType = ERegionMirrorType.MVP_REG_MIRROR_MODE_ROW;
                    break;
                case ("column"):
                    eRegionMirrorType = ERegionMirrorType.MVP_REG_MIRROR_MODE_COLUMN;
                    break;
                case ("diagonal"):
                    eRegionMirrorType = ERegionMirrorType.MVP_REG_MIRROR_MODE_DIAGONAL;
                    break;
                default:
                    MvpAPI.ErrorMessage(ErrorInfoEnum.MVP_ERR_INPUT_CONTROL_VALUE);
                    break;
            }
            // widthHeight is cast to a single int and passed along with the mirror mode.
            regionMirror = ((MvpRegions)region).MvpMirrorRegion(eRegionMirrorType, (int)widthHeight);
        }
        /// <summary>
        /// 2D-变换轮廓
        /// </summary>
        /// <param name="contours"></param>
        /// <param name="contoursAffineTrans"></param>
        /// <param name="homMat2D"></param>
        public static void MvpAffineTransContourXld(MvpCore.MvpObject contours, out MvpCore.MvpObject contoursAffineTrans, MvpCore.MvpTuple homMat2D)
        {
            // An empty MvpContours is the output if the matrix is rejected.
            contoursAffineTrans = new MvpContours();
            if (MvpHomMatAnalysis(homMat2D))
            {
                /*主要代码实现*/
                MvpHomMat homMat2d = new MvpHomMat();
                MvpTupleToDoubleArray(homMat2D, out homMat2d.mat);
                // Only the matrix is forwarded; this contour transform takes no interpolation
                // keyword.
                contoursAffineTrans = ((MvpContours)contours).MvpAffineTransContourXld(homMat2d);
            }
            else
            {
                MvpAPI.ErrorMessage(ErrorInfoEnum.MVP_ERR_INPUT_CONTROL_VALUE);

            }

        }
        /// <summary>
        /// 创建空的对象
        /// </summary>
        /// <param name="emptyObject"></param>
        public static void MvpGenEmptyObj(out MvpCore.MvpObject emptyObject)
        {
            // Returns a plain MvpObject, while MvpGenEmptyRegion below returns an MvpRegions
            // instance.
            emptyObject = new MvpObject();
        }
        /// <summary>
        /// 产生空的区域
        /// </summary>
        /// <param name="emptyRegion"></param>
        public static void MvpGenEmptyRegion(out MvpCore.MvpObject emptyRegion)
        {
            emptyRegion = new MvpRegions();
        }
        /// <summary>
        /// 图像或者图像阵列比较
        /// </summary>
        /// <param name="objects1"></param>
        /// <param name="objects2"></param>
        /// <param name="isEqual"></param>
        public static void MvpTestEqualObj(MvpCore.MvpObject objects1, MvpCore.MvpObject objects2, out MvpCore.MvpTuple isEqual)
        {

            // The comparison runs on objects1 with objects2 as argument, and its result is wrapped
            // into a tuple.
            isEqual = (MvpTuple)objects1.TestEqualObj(objects2);
        }
        /// <summary>
        /// 连接对象
        /// </summary>
        /// <param name="objects1"></param>
        /// <param name="objects2"></param>
        /// <param name="objectsConcat"></param>
        public static void MvpConcatObj(MvpCore.MvpObject objects1, MvpCore.MvpObject objects2, out MvpCore.MvpObject objectsConcat)
        {

            // objects1 is the receiver and objects2 the argument; the object returned by ConcatObj
            // becomes the output.
            objectsConcat = objects1.ConcatObj(objects2);
        }


    }
}
