/*
 * Manages one native metrology model through MetrologyApi. The usual order is to create the model,
 * optionally set the image size, add line or circle measure objects (each add returns their
 * indices), adjust or read per-object parameters, apply the model to an image, and then query
 * measured points, contours or numeric results by those indices. Each wrapper converts double
 * inputs to the float or int values the imports expect. Inputs are copied into unmanaged buffers
 * where an import takes IntPtr and freed after the call. Every error code goes to
 * MvpAPI.ErrorMessage instead of being returned. Dispose, MvpClearMetrologyModel and the finalizer
 * each clear the handle and set isDisPose, while MvpCreateMetrologyModel builds a fresh handle and
 * clears the flag.
 */
using MelvaRa.Common;
using MelvaRa.Common.Params;
using MelvaRa.MeasureTool.CaliperTool;
using MelvaRa.MeasureTool.CaliperTool.Params;
using MelvaRa.MvpContour.Params;
using MelvaRa.MeasureTool;
using System;
using System.Runtime.InteropServices;

namespace MelvaRa.MeasureTool.MvpMetrology
{
    public class MvpMetrologyModel : IDisposable
    {
        /// <summary>
        /// Public and passed by value to every import except create and clear, which take it by
        /// reference so the native side can write or reset it.
        /// </summary>
        public IntPtr metrologyHandle = IntPtr.Zero;
        /// <summary>
        /// Marks that the handle was cleared through Dispose, the finalizer or
        /// MvpClearMetrologyModel; it guards against clearing twice and is reset whenever a new
        /// model is created.
        /// </summary>
        private Boolean isDisPose = false;
        public MvpMetrologyModel()
        {
            // At this point the handle is still zero, so this Dispose call clears nothing.
            Dispose();
            int error = MetrologyApi.mvpCreateMetrologyModel(ref metrologyHandle);
            // The create result goes to MvpAPI.ErrorMessage; the constructor then marks the object
            // live without checking whether a handle was produced.
            MvpAPI.ErrorMessage(error);
            this.isDisPose = false;
        }
        /// <summary>
        /// Clears the native model if neither Dispose nor MvpClearMetrologyModel already did; it
        /// stays scheduled because Dispose does not suppress finalization.
        /// </summary>
        ~MvpMetrologyModel()
        {
            if (!isDisPose)
            {
                if (metrologyHandle != IntPtr.Zero)
                {
                    int hr = MetrologyApi.mvpClearMetrologyModel(ref metrologyHandle);
                    MvpAPI.ErrorMessage(hr);
                    metrologyHandle = IntPtr.Zero;
                    isDisPose = true;
                }
            }
        }
        /// <summary>
        /// Clears only a live, nonzero handle and then zeroes it, so repeated calls do nothing; the
        /// finalizer later finds isDisPose set and skips.
        /// </summary>
        public void Dispose()
        {
            if (!isDisPose)
            {
                if (metrologyHandle != IntPtr.Zero)
                {
                    int hr = MetrologyApi.mvpClearMetrologyModel(ref metrologyHandle);
                    MvpAPI.ErrorMessage(hr);
                    metrologyHandle = IntPtr.Zero;
                    isDisPose = true;
                }
            }
        }
        /// <summary>
        /// 随机创建一个测量模型
        /// </summary>
        public void MvpCreateMetrologyModel()
        {

            // Any existing model is cleared first, so calling this discards all previously added
            // measure objects and their indices.
            if (metrologyHandle != IntPtr.Zero)
            {
                int hr = MetrologyApi.mvpClearMetrologyModel(ref metrologyHandle);
                MvpAPI.ErrorMessage(hr);
                metrologyHandle = IntPtr.Zero;
            }
            int error = MetrologyApi.mvpCreateMetrologyModel(ref metrologyHandle);
            MvpAPI.ErrorMessage(error);
            this.isDisPose = false;
        }
        /// <summary>
        /// 设置测量模型图像大小
        /// </summary>
        /// <param name="width">待测图像宽度</param>
        /// <param name="height">待测图像高度</param>
        public void MvpSetMetrologyModelImageSize(int width, int height)
        {
            // Sets the image size on the current handle; with a zero handle the call still goes
            // through and its code goes to ErrorMessage.
            int error = MetrologyApi.mvpSetMetrologyModelImageSize(this.metrologyHandle, width, height);
            MvpAPI.ErrorMessage(error);
        }
        /// <summary>
        /// 添加测量模型直线测量对象
        /// </summary>
        /// <param name="rowBegin">测量直线集起始行</param>
        /// <param name="columnBegin">测量直线集起始列</param>
        /// <param name="rowEnd">测量直线集结束行</param>
        /// <param name="columnEnd">测量直线集结束列</param>
        /// <param name="measureLength1">测量搜查半长</param>
        /// <param name="measureLength2">垂直参考轨迹方向测量的矩形半长</param>
        /// <param name="measureSigma">Sigma平滑系数	</param>
        /// <param name="measureThreshold">阈值</param>
        /// <param name="genParamName">参数名称(1 个或多个参数名称)，参数值对应vGenParamValue 中的值</param>
        /// <param name="genParamValue">参数值(于参数名称genParamName对应)，数值类型应与参数名称类型对应</param>
        /// <returns></returns>
        public int[] MvpAddMetrologyObjectLineMeasure(double[] rowBegin, double[] columnBegin,
            double[] rowEnd, double[] columnEnd, double measureLength1, double measureLength2,
            double measureSigma, double measureThreshold, EMvpMetrologyConfigParam[] genParamName, double[] genParamValue)
        {
            // rowBegin.Length is the number of lines. The other three coordinate arrays must have
            // at least that many entries, because the loop indexes them by i; passing 3 row starts
            // with 2 column starts throws before any native call.
            int[] vIndex = new int[rowBegin.Length];
            float[] vRowBegin = new float[rowBegin.Length];
            float[] vColumnBegin = new float[columnBegin.Length];
            float[] vRowEnd = new float[rowEnd.Length];
            float[] vColumnEnd = new float[columnEnd.Length];
            //类型转换
            for (int i = 0; i < rowBegin.Length; i++)
            {
                vRowBegin[i] = (float)rowBegin[i];
                vColumnBegin[i] = (float)columnBegin[i];
                vRowEnd[i] = (float)rowEnd[i];
                vColumnEnd[i] = (float)columnEnd[i];
            }

            // Every coordinate buffer is written with rowBegin.Length elements, matching the line
            // count passed to the native call.
            IntPtr pvRowBegin = MarshalTool.MarshalStructArrayToPtr<float>(vRowBegin, rowBegin.Length);
            IntPtr pvColumnBegin = MarshalTool.MarshalStructArrayToPtr<float>(vColumnBegin, rowBegin.Length);
            IntPtr pvRowEnd = MarshalTool.MarshalStructArrayToPtr<float>(vRowEnd, rowBegin.Length);
            IntPtr pvColumnEnd = MarshalTool.MarshalStructArrayToPtr<float>(vColumnEnd, rowBegin.Length);
            float vMeasureLength1 = (float)measureLength1;
            float vMeasureLength2 = (float)measureLength2;
            // The smoothing value is truncated toward zero and sent as the native FilterHalfSize
            // argument; for example, 1.9 becomes 1.
            int vMeasureSigma = (int)measureSigma;
            float vMeasureThreshold = (float)measureThreshold;
            int[] pvGenParamName = new int[genParamName.Length];
            float[] pvGenParamValue = new float[genParamValue.Length];
            // Names and values pair by position; genParamValue must have at least as many entries
            // as genParamName, and any extra values are marshalled but not counted, since the
            // native count is the names count.
            for (int i = 0; i < genParamName.Length; i++)
            {
                pvGenParamName[i] = (int)genParamName[i];
                pvGenParamValue[i] = (float)genParamValue[i];
            }
            IntPtr pvValueIntPtr = MarshalTool.MarshalStructArrayToPtr<int>(pvGenParamName, pvGenParamName.Length);
            IntPtr pvParamIntPtr = MarshalTool.MarshalStructArrayToPtr<float>(pvGenParamValue, pvGenParamValue.Length);
            // Receives a native pointer to the new objects' indices, one int per added line.
            IntPtr index = IntPtr.Zero;
            int error = MetrologyApi.mvpAddMetrologyObjectLineMeasure(metrologyHandle, pvRowBegin, pvColumnBegin,
                 pvRowEnd, pvColumnEnd, rowBegin.Length, vMeasureLength1, vMeasureLength2, vMeasureSigma, vMeasureThreshold,
                 pvValueIntPtr, pvParamIntPtr, pvGenParamName.Length, ref index);
            // The index array is read before the error code is examined, so on failure the result
            // depends on what the native side left in index.
            vIndex = MarshalTool.MarshalPtrToStructArray1<int>(index, rowBegin.Length);
            // All six input buffers are freed before the error is reported, so they are released
            // even when ErrorMessage reacts to a failure.
            Marshal.FreeHGlobal(pvRowBegin);
            Marshal.FreeHGlobal(pvColumnBegin);
            Marshal.FreeHGlobal(pvRowEnd);
            Marshal.FreeHGlobal(pvColumnEnd);
            Marshal.FreeHGlobal(pvValueIntPtr);
            Marshal.FreeHGlobal(pvParamIntPtr);
            MvpAPI.ErrorMessage(error);
            return vIndex;
        }
        /// <summary>
        /// 往测量模型中添加测量圆集
        /// </summary>
        /// <param name="row">测量圆集的圆心行坐标</param>
        /// <param name="column">测量圆集的圆心列坐标</param>
        /// <param name="radius">测量圆集的半径</param>
        /// <param name="measureLength1">测量搜查半长</param>
        /// <param name="measureLength2">垂直参考轨迹方向测量的矩形半长</param>
        /// <param name="measureSigma">Sigma平滑系数	</param>
        /// <param name="MeasureThreshold">阈值</param>
        /// <param name="genParamName">参数名称(1 个或多个参数名称)，参数值对应vGenParamValue 中的值</param>
        /// <param name="genParamValue">参数值(于参数名称genParamName对应)，数值类型应与参数名称类型对应</param>
        /// <returns></returns>
        public int[] MvpAddMetrologyObjectCircleMeasure(double[] row, double[] column, double[] radius,
            double measureLength1, double measureLength2, double measureSigma, double MeasureThreshold,
            EMvpMetrologyConfigParam[] genParamName, double[] genParamValue)
        {
            // row.Length is the number of circles that the loop converts; column and radius must
            // be at least that long.
            int[] vIndex = new int[row.Length];
            float[] vRow = new float[row.Length];
            float[] vColumn = new float[column.Length];
            float[] vRadius = new float[radius.Length];
            for (int i = 0; i < row.Length; i++)
            {
                vRow[i] = (float)row[i];
                vColumn[i] = (float)column[i];
                vRadius[i] = (float)radius[i];
            }
            // The column and radius buffers use their own lengths, while the native count is
            // radius.Length and the loop only filled row.Length entries of each.
            IntPtr pvRow = MarshalTool.MarshalStructArrayToPtr<float>(vRow, row.Length);
            IntPtr pvColumn = MarshalTool.MarshalStructArrayToPtr<float>(vColumn, vColumn.Length);
            IntPtr pvRadius = MarshalTool.MarshalStructArrayToPtr<float>(vRadius, vRadius.Length);
            float vMeasureLength1 = (float)measureLength1;
            float vMeasureLength2 = (float)measureLength2;
            // As with lines, the smoothing value is truncated to an int filter half-size, so 2.7
            // becomes 2.
            int vMeasureSigma = (int)measureSigma;
            float vMeasureThreshold = (float)MeasureThreshold;
            int[] pvGenParamName = new int[genParamName.Length];
            float[] pvGenParamValue = new float[genParamValue.Length];
            for (int i = 0; i < genParamName.Length; i++)
            {
                pvGenParamName[i] = (int)genParamName[i];
                pvGenParamValue[i] = (float)genParamValue[i];
            }
            IntPtr index = new IntPtr();
            IntPtr pvValueIntPtr = MarshalTool.MarshalStructArrayToPtr<int>(pvGenParamName, pvGenParamName.Length);
            IntPtr pvParamIntPtr = MarshalTool.MarshalStructArrayToPtr<float>(pvGenParamValue, pvGenParamValue.Length);
            int error = MetrologyApi.mvpAddMetrologyObjectCircleMeasure(metrologyHandle, pvRow, pvColumn, pvRadius, radius.Length,
                vMeasureLength1, vMeasureLength2, vMeasureSigma, vMeasureThreshold, pvValueIntPtr, pvParamIntPtr, genParamName.Length, ref index);
            // One index is read per circle, counted by row.Length, before the error code is
            // checked.
            vIndex = MarshalTool.MarshalPtrToStructArray1<int>(index, row.Length);
            Marshal.FreeHGlobal(pvRow);
            Marshal.FreeHGlobal(pvColumn);
            Marshal.FreeHGlobal(pvRadius);
            Marshal.FreeHGlobal(pvValueIntPtr);
            Marshal.FreeHGlobal(pvParamIntPtr);
            // The inputs are freed first and the error reported last, the same order as the line
            // variant.
            MvpAPI.ErrorMessage(error);
            return vIndex;
        }
        /// <summary>
        /// 通过参数设置测量模型对象参数
        /// </summary>
        /// <param name="index">测量结果的索引</param>
        /// <param name="genParamName">参数名称</param>
        /// <param name="genParamValue">参数值</param>
        public void MvpSetMetrologyObjectParam(int[] index, EMvpMetrologyConfigParam[] genParamName, double[] genParamValue)
        {
            // The value array is sized by genParamName.Length, so genParamValue must have at least
            // that many entries.
            int[] pvGenParamName = new int[genParamName.Length];
            float[] pvGenParamValue = new float[genParamName.Length];
            for (int i = 0; i < genParamName.Length; i++)
            {
                pvGenParamName[i] = (int)genParamName[i];
                pvGenParamValue[i] = (float)genParamValue[i];
            }
            // Passing index[0] and pvGenParamName[0] by reference hands the native side a pointer
            // to each array's first element plus a count; an empty index or name array throws
            // IndexOutOfRangeException before the call.
            int error = MetrologyApi.mvpSetMetrologyObjectParam(metrologyHandle, ref index[0], index.Length, ref pvGenParamName[0], pvGenParamName.Length, ref pvGenParamValue[0]);
            MvpAPI.ErrorMessage(error);
        }
        /// <summary>
        /// 通过索引查询测量模型对象参数
        /// </summary>
        /// <param name="index">测量结果的索引</param>
        /// <param name="genParamName">in传入期望获取的对象参数名称</param>
        /// <returns>out返回对象参数的取值</returns>
        public double[] MvpGetMetrologyObjectParam(int[] index, EMvpMetrologyConfigParam[] genParamName)
        {
            float[] vGenParamValue = new float[40800];
            IntPtr pvGenParamValue = IntPtr.Zero;
            int[] pGenParamName = new int[genParamName.Length];
            // Starts at -1, so nothing is copied unless the native call succeeds and reports a
            // positive count; otherwise an empty array is returned.
            int outParamNum = -1;
            float[] outGenParamValue = new float[0];
            double[] Value = new double[0];
            for (int i = 0; i < genParamName.Length; i++)
            {
                pGenParamName[i] = (int)genParamName[i];
            }
            // The native side writes a pointer to its own float buffer into pvGenParamValue along
            // with the count of values it holds.
            int error = MetrologyApi.mvpGetMetrologyObjectParam(metrologyHandle, ref index[0], index.Length,
               ref pGenParamName[0], pGenParamName.Length, ref pvGenParamValue, ref outParamNum);
            if (error == 0)
            {
                if (outParamNum > 0)
                {
                    // The native floats are copied out and widened to double one by one; for
                    // example, two values 0.5f and 3f come back as {0.5, 3.0}.
                    outGenParamValue = MarshalTool.MarshalPtrToStructArray1<float>(pvGenParamValue, outParamNum);
                    Value = new double[outParamNum];
                    for (int i = 0; i < outParamNum; i++)
                    {
                        Value[i] = outGenParamValue[i];
                    }
                }
            }
            MvpAPI.ErrorMessage(error);
            return Value;
        }
        /// <summary>
        /// 将模型应用在一张图像上
        /// </summary>
        /// <param name="Image"></param>
        public void MvpApplyMetrologyModel(MvpImage Image)
        {
            // The image struct built from the managed image is passed by reference; measurement
            // results stay inside the native model and are read later through the query methods by
            // index.
            MvpImageStruct mvpImageStruct = Image.GetImageStruct();
            int error = MetrologyApi.mvpApplyMetrologyModel(ref mvpImageStruct, this.metrologyHandle);
            MvpAPI.ErrorMessage(error);
        }
        /// <summary>
        /// 通过索引查询测量模型对象的测量结果
        /// </summary>
        /// <param name="index">测量结果的索引</param>
        /// <param name="transition">输出轮廓的边沿极性</param>
        /// <param name="row">所有测量点的行坐标</param>
        /// <param name="column">所有测量点的列坐标</param>
        /// <returns>返回点集的contour</returns>
        public MvpContours MvpGetMetrologyObjectMeasures(int[] index, EMvpMetrologyPolar transition, out double[] row, out double[] column)
        {
            // The contour struct comes from a new MvpContours, is filled in place by the native
            // call, and is written back through Update.
            MvpContours contours = new MvpContours();
            MvpContourStruct mvpContourStruct = contours.GetMvpContourStruct();
            IntPtr pvRow = IntPtr.Zero;
            IntPtr pvColumn = IntPtr.Zero;
            // Both out arrays start empty, so on failure or a zero count the caller receives empty
            // arrays rather than null.
            int length = -1;
            row = new double[0];
            column = new double[0];
            int error = MetrologyApi.mvpGetMetrologyObjectMeasures(ref mvpContourStruct, this.metrologyHandle,
                ref index[0], index.Length, (int)transition, ref pvRow, ref pvColumn, ref length);
            MvpAPI.ErrorMessage(error);
            if (error == (int)ErrorInfoEnum.MVP_SYS_OK)
            {
                if (length > 0)
                {
                    // Row and column buffers hold length floats each and are widened into parallel
                    // double arrays; entry i of row pairs with entry i of column.
                    float[] pv_row = MarshalTool.MarshalPtrToStructArray1<float>(pvRow, length);
                    float[] pv_column = MarshalTool.MarshalPtrToStructArray1<float>(pvColumn, length);
                    row = new double[length];
                    column = new double[length];
                    for (int i = 0; i < length; i++)
                    {
                        row[i] = pv_row[i];
                        column[i] = pv_column[i];
                    }
                }
            }
            // Update runs whether or not the query succeeded, so a failed call returns a contour
            // built from whatever the struct holds.
            contours.Update(mvpContourStruct);
            return contours;
        }
        /// <summary>
        /// 通过索引查询测量模型对象的测量结果轮廓
        /// </summary>
        /// <param name="index">测量结果轮廓的索引</param>
        /// <param name="resolution">轮廓像素分辨率</param>
        /// <returns>返回矩形轮廓</returns>
        public MvpContours MvpGetMetrologyObjectResultContour(int[] index, int instance, double resolution)
        {
            MvpContours contours = new MvpContours();
            MvpContourStruct mvpContourStruct = contours.GetMvpContourStruct();
            // The resolution is narrowed to float; as in the other index-based queries, an empty
            // index array throws before the native call.
            int error = MetrologyApi.mvpGetMetrologyObjectResultContour(ref mvpContourStruct, this.metrologyHandle,
                ref index[0], index.Length, (float)resolution);
            MvpAPI.ErrorMessage(error);
            contours.Update(mvpContourStruct);
            return contours;
        }
        public double[] MvpGetMetrologyObjectResult(int[] index, int instance,
            EMvpMetrologyGenParamName[] genParamName, EMvpMetrologyGenParamValue[] genParamValue)
        {
            // Name and value arrays are sized and counted separately, and both must be non-empty
            // because their first elements are passed by reference.
            int[] pvtGenParamName = new int[genParamName.Length];
            int[] pvtGenParamValue = new int[genParamValue.Length];
            float[] vParameter = new float[40800];
            IntPtr pvParameter = IntPtr.Zero;
            int parameterSize = -1;
            double[] parameter = new double[0];
            for (int i = 0; i < genParamName.Length; i++)
            {
                pvtGenParamName[i] = (int)genParamName[i];
            }
            for (int i = 0; i < pvtGenParamValue.Length; i++)
            {
                pvtGenParamValue[i] = (int)genParamValue[i];
            }
            int error = MetrologyApi.mvpGetMetrologyObjectResult(this.metrologyHandle, ref index[0], index.Length,
                ref pvtGenParamName[0], pvtGenParamName.Length, ref pvtGenParamValue[0], pvtGenParamValue.Length,
                ref pvParameter, ref parameterSize);
            // Results are copied only on MVP_SYS_OK with a positive size; for example, a size of 3
            // yields three doubles, and anything else returns an empty array.
            if (error == (int)ErrorInfoEnum.MVP_SYS_OK)
            {
                if (parameterSize > 0)
                {
                    parameter = new double[parameterSize];
                    float[] pv_parameter = MarshalTool.MarshalPtrToStructArray1<float>(pvParameter, parameterSize);
                    for (int i = 0; i < parameterSize; i++)
                    {
                        parameter[i] = pv_parameter[i];
                    }
                }
            }
            MvpAPI.ErrorMessage(error);
            return parameter;
        }
        /// <summary>
        /// 清除模型
        /// </summary>
        public void MvpClearMetrologyModel()
        {
            // Same guard and effect as Dispose; afterwards the handle is zero until
            // MvpCreateMetrologyModel builds a new model.
            if (!isDisPose)
            {
                if (metrologyHandle != IntPtr.Zero)
                {
                    int hr = MetrologyApi.mvpClearMetrologyModel(ref metrologyHandle);
                    MvpAPI.ErrorMessage(hr);
                    metrologyHandle = IntPtr.Zero;
                    isDisPose = true;
                }
            }
        }
    }
    /// <summary>
    /// Static P/Invoke declarations for the native metrology entry points, each returning an int
    /// status code that the wrappers compare with MVP_SYS_OK. Parameters declared as ref int
    /// receive the first element of a managed array plus a separate count. Parameters declared as
    /// ref IntPtr receive pointers to native-side output buffers, and ref MvpContourStruct is
    /// filled in place.
    /// </summary>
    public class MetrologyApi
    {
        private const string dllName = "ZalveviaAlgorithm64";
        /// <summary>
        /// 随机创建测量模型句柄
        /// </summary>
        /// <param name="MetrologyHandle">返回一个长整型数据，用于存储测量模型句柄</param>
        /// <returns></returns>
        [DllImport("ZalveviaAlgorithm64", EntryPoint = "mvpCreateMetrologyModel")]
        public static extern int mvpCreateMetrologyModel(ref IntPtr MetrologyHandle);
        /// <summary>
        /// 设置测量模型图像大小
        /// </summary>
        /// <param name="MetrologyHandle">测量模型句柄</param>
        /// <param name="Width">图像宽度</param>
        /// <param name="Height">图像高度</param>
        /// <returns></returns>
        [DllImport("ZalveviaAlgorithm64", EntryPoint = "mvpSetMetrologyModelImageSize")]
        public static extern int mvpSetMetrologyModelImageSize(IntPtr MetrologyHandle, int Width, int Height);
        /// <summary>
        /// 往测量模型中添加测量直线集
        /// </summary>
        /// <param name="MetrologyHandle">测量模型句柄</param>
        /// <param name="RowBegin">测量直线起始行坐标</param>
        /// <param name="ColumnBegin">测量直线起始列坐标</param>
        /// <param name="RowEnd">测量直线结束行坐标</param>
        /// <param name="ColumnEnd">测量直线结束列坐标</param>
        /// <param name="LineObjNum">直线集中直线的数量</param>
        /// <param name="MeasureLength1">测量搜查半长</param>
        /// <param name="MeasureLength2">垂直参考轨迹方向测量的矩形半长</param>
        /// <param name="FilterHalfSize">Sigma平滑系数	</param>
        /// <param name="MeasureThreshold">阈值</param>
        /// <param name="GenParamName">参数名称(1 个或多个参数名称)，参数值对应vGenParamValue 中的值</param>
        /// <param name="GenParamValue">参数值(于参数名称genParamName对应)，数值类型应与参数名称类型对应</param>
        /// <param name="ParamNum">参数值的数量</param>
        /// <param name="index">返回生成的测量模型索引</param>
        /// <returns></returns>
        [DllImport("ZalveviaAlgorithm64", EntryPoint = "mvpAddMetrologyObjectLineMeasure")]
        public static extern int mvpAddMetrologyObjectLineMeasure(IntPtr MetrologyHandle, IntPtr RowBegin, IntPtr ColumnBegin,
            IntPtr RowEnd, IntPtr ColumnEnd, int LineObjNum, float MeasureLength1, float MeasureLength2, int FilterHalfSize,
            float MeasureThreshold, IntPtr GenParamName, IntPtr GenParamValue, int ParamNum, ref IntPtr index);
        /// <summary>
        /// 往测量模型中添加测量圆集
        /// </summary>
        /// <param name="MetrologyHandle">测量模型句柄</param>
        /// <param name="Row">测量圆集的圆心行坐标</param>
        /// <param name="Column">测量圆集的圆心列坐标</param>
        /// <param name="Radius">测量圆集的半径</param>
        /// <param name="CircleObjNum">测量圆集的测量对象总个数</param>
        /// <param name="MeasureLength1">测量搜查半长</param>
        /// <param name="MeasureLength2">垂直参考轨迹方向测量的矩形半长</param>
        /// <param name="FilterHalfSize">Sigma平滑系数	</param>
        /// <param name="MeasureThreshold">阈值</param>
        /// <param name="GenParamName">参数名称(1 个或多个参数名称)，参数值对应vGenParamValue 中的值</param>
        /// <param name="GenParamValue">参数值(于参数名称genParamName对应)，数值类型应与参数名称类型对应</param>
        /// <param name="ParamNum">参数值的数量</param>
        /// <param name="index">返回生成的测量模型索引</param>
        /// <returns></returns>
        [DllImport("ZalveviaAlgorithm64", EntryPoint = "mvpAddMetrologyObjectCircleMeasure")]
        public static extern int mvpAddMetrologyObjectCircleMeasure(IntPtr MetrologyHandle, IntPtr Row, IntPtr Column, IntPtr Radius,
            int CircleObjNum, float MeasureLength1, float MeasureLength2, int FilterHalfSize, float MeasureThreshold, IntPtr GenParamName,
            IntPtr GenParamValue, int ParamNum, ref IntPtr index);
        /// <summary>
        /// 通过参数查询测量模型对象参数
        /// </summary>
        /// <param name="MetrologyHandle">测量模型句柄</param>
        /// <param name="Index">测量结果的索引</param>
        /// <param name="IndexNum">输入测量结果的索引个数</param>
        /// <param name="GenParamName">输入参数名称</param>
        /// <param name="InParamNum">in输入参数的个数</param>
        /// <param name="GenParamValue">out对象中的参数取值</param>
        /// <param name="OutParamNum">out对象中参数个数</param>
        /// <returns></returns>
        [DllImport("ZalveviaAlgorithm64", EntryPoint = "mvpGetMetrologyObjectParam")]
        public static extern int mvpGetMetrologyObjectParam(IntPtr MetrologyHandle, ref int Index, int IndexNum,
            ref int GenParamName, int InParamNum, ref IntPtr GenParamValue,
            ref int OutParamNum);
        /// <summary>
        /// 通过参数设置测量模型对象参数
        /// </summary>
        /// <param name="MetrologyHandle">测量模型句柄</param>
        /// <param name="Index">测量结果的索引</param>
        /// <param name="IndexNum">输入测量结果索引的个数</param>
        /// <param name="GenParamName">参数名称</param>
        /// <param name="InParamNum">对象参数的个数</param>
        /// <param name="GenParamValue">对象参数的取值</param>
        /// <returns>成功返回：MVP_SYS_OK; 失败返回：具体见ERRORINFO枚举</returns>
        [DllImport("ZalveviaAlgorithm64", EntryPoint = "mvpSetMetrologyObjectParam")]
        public static extern int mvpSetMetrologyObjectParam(IntPtr MetrologyHandle, ref int Index, int IndexNum,
            ref int GenParamName, int InParamNum, ref float GenParamValue);
        /// <summary>
        /// 通过索引查询测量模型对象的测量结果
        /// </summary>
        /// <param name="Contour">out返回标记点集行、列坐标</param>
        /// <param name="MetrologyHandle">测量模型句柄</param>
        /// <param name="Index">测量结果的索引</param>
        /// <param name="IndexNum">输入索引个数</param>
        /// <param name="Transition">点集的边沿极性(只用于卡尺法寻找到的边沿点集)</param>
        /// <param name="Row">返回测量结果行坐标</param>
        /// <param name="Column">返回测量结果列坐标</param>
        /// <param name="length">返回点集个数</param>
        /// <returns>成功返回：MVP_SYS_OK; 失败返回：具体见ERRORINFO枚举</returns>
        [DllImport("ZalveviaAlgorithm64", EntryPoint = "mvpGetMetrologyObjectMeasures")]
        public static extern int mvpGetMetrologyObjectMeasures(ref MvpContourStruct Contour, IntPtr MetrologyHandle,
                ref int Index, int IndexNum, int Transition, ref IntPtr Row, ref IntPtr Column, ref int length);
        /// <summary>
        /// 通过索引查询测量模型对象的测量结果轮廓
        /// </summary>
        /// <param name="Contour">out返回矩形轮廓</param>
        /// <param name="MetrologyHandle">测量模型句柄</param>
        /// <param name="Index">测量结果轮廓的索引</param>
        /// <param name="IndexNum">输入测量结果轮廓索引的个数</param>
        /// <param name="Resolution">轮廓像素分辨率</param>
        /// <returns>成功返回：MVP_SYS_OK; 失败返回：具体见ERRORINFO枚举</returns>
        [DllImport("ZalveviaAlgorithm64", EntryPoint = "mvpGetMetrologyObjectResultContour")]
        public static extern int mvpGetMetrologyObjectResultContour(ref MvpContourStruct Contour, IntPtr MetrologyHandle,
                            ref int Index, int IndexNum, float Resolution);
        /// <summary>
        /// 从图像中获取测量模型中的各个测量结果
        /// </summary>
        /// <param name="Image">输入图像</param>
        /// <param name="MetrologyHandle">测量模型句柄</param>
        /// <returns>成功返回：MVP_SYS_OK; 失败返回：具体见ERRORINFO枚举</returns>
        [DllImport("ZalveviaAlgorithm64", EntryPoint = "mvpApplyMetrologyModel")]
        public static extern int mvpApplyMetrologyModel(ref MvpImageStruct Image, IntPtr MetrologyHandle);
        /// <summary>
        /// 通过索引查询测量模型对象结果列表
        /// </summary>
        /// <param name="MetrologyHandle">测量模型句柄</param>
        /// <param name="Index">测量结果的索引</param>
        /// <param name="IndexNum">要查询的测量结果的数量</param>
        /// <param name="GenParamName">参数名称(1 个或多个参数名称)，参数值对应vGenParamValue 中的值</param>
        /// <param name="InParamNum1">参数名称数量</param>
        /// <param name="GenParamValue">参数值(于参数名称vGenParamName对应)，数值类型应与参数名称类型对应</param>
        /// <param name="InParamNum2">参数值数量</param>
        /// <param name="Parameter">输出参数结果集所对应的浮点型数值 </param>
        /// <param name="OutParamNum">输出参数结果集中浮点型数值的个数 </param>
        /// <returns>成功返回：MVP_SYS_OK; 失败返回：具体见ERRORINFO枚举</returns>
        [DllImport("ZalveviaAlgorithm64", EntryPoint = "mvpGetMetrologyObjectResult")]
        public static extern int mvpGetMetrologyObjectResult(IntPtr MetrologyHandle, ref int Index, int IndexNum,
            ref int GenParamName, int InParamNum1, ref int GenParamValue, int InParamNum2,
            ref IntPtr Parameter, ref int OutParamNum);
        /// <summary>
        /// 清除测量模型
        /// </summary>
        /// <param name="MetrologyHandle">测量模型句柄</param>
        /// <returns>成功返回：MVP_SYS_OK; 失败返回：具体见ERRORINFO枚举</returns>
        [DllImport("ZalveviaAlgorithm64", EntryPoint = "mvpClearMetrologyModel")]
        public static extern int mvpClearMetrologyModel(ref IntPtr MetrologyHandle);
    }
}
