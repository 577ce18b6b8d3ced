/*
 * Wraps a native region-processing library (RegionApi) in instance methods that create, filter,
 * combine, measure, threshold, paint and store regions held in MvpRegions wrappers. Most methods
 * follow the same path. They copy each wrapper into a struct with GetRegionStruct and pass it by
 * reference to one RegionApi function. They push changed structs back with Update and cast the
 * native integer status straight to ErrorInfoEnum. Measurement methods receive native buffers plus
 * a count, copy them into managed arrays and release each buffer with mvpClearRegionTuple. No
 * region method reads the instance's fields, and every output wrapper must already exist because
 * its struct is read before the call.
 */
using MelvaRa.Common;
using MelvaRa.Common.Params;
using MelvaRa.Region.Params;
using MelvaRa.MvpContour.Params;
using System;
using System.Linq;
using System.Runtime.InteropServices;

namespace MelvaRa.Region
{
    /// <summary>
    /// 区域特征工具类
    /// </summary>
    public class RegionTool : IDisposable
    {
        /// <summary>
        /// 区域结构体的操作句柄
        /// </summary>
        private IntPtr handle;
        private bool isDispose = false;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="imgWidth">图像宽</param>
        /// <param name="imgHeight">图像高</param>
        public RegionTool(int imgWidth = 0, int imgHeight = 0)
        {
        }

        /// <summary>
        /// 释放资源
        /// </summary>
        public void Dispose()
        {
            try
            {
                if (handle != IntPtr.Zero && !isDispose)
                {
                }
            }
            catch (Exception)
            {
            }
            // GC.SuppressFinalize(this) sits outside the try block, and the catch swallows any
            // exception from the guarded code, so this line is reached on every call to Dispose.
            GC.SuppressFinalize(this);
        }

        #region 区域创建

        #region mvpSelectShapeSfea
        /// <summary>
        /// 利用区域的各种面积特征筛选区域
        /// 注意：仅适用于面积区域，也就是成员regBox中的area大于等于1的区域。
        /// </summary>
        /// <param name="regSrc">待筛选的区域，判断合理性</param>
        /// <param name="regDst">返回区域</param>
        /// <param name="features">面积特征, 0 為矩形度, 1 為凸度, 2 為致密度,  3 為致密度，4 為長寬比，5 為伸长度，6 為二阶矩不变特征</param>
        /// <param name="min">参考值域下限</param>
        /// <param name="max">参考值域上限</param>
        /// <returns>状态码，具体状态码查询MvkRegionErrorCode</returns>
        public ErrorInfoEnum mvpSelectShapeSfea(MvpRegions regSrc, ref MvpRegions regDst,
                                                ERegionType features, float min, float max)
        {
            // The -1 start value is always replaced by the native status before it is returned; it
            // never reaches the caller on its own.
            int ret = -1;

            // GetRegionStruct hands back a struct copy of each wrapper. Passing those copies by
            // reference lets the native function read the source and fill the destination. Nothing
            // written into stDstTmp reaches regDst until the Update call after the native call.
            MvpRegionStruct stSrcTmp = regSrc.GetRegionStruct();
            MvpRegionStruct stDstTmp = regDst.GetRegionStruct();

            // The feature enum is cast to Int32 because the native entry point takes a plain
            // integer selector. In this overload min and max are single-precision floats, unlike
            // the double bounds of mvpSelectGraySfea, and they form the reference range the
            // feature is compared against.
            ret = RegionApi.mvpSelectShapeSfea(ref stSrcTmp, ref stDstTmp,
                                                (Int32)features, min, max);
            // Update copies the struct the native side filled back into the caller's regDst
            // wrapper. It runs regardless of ret, so after a failed call regDst holds whatever the
            // native call left in the struct.
            regDst.Update(stDstTmp);
            // GC.KeepAlive keeps regSrc reachable up to this point. Without it the collector could
            // treat the wrapper as dead right after GetRegionStruct and collect or finalize it
            // while the native call may still be using data the wrapper owns.
            GC.KeepAlive(regSrc);
            // After being used as input, the source wrapper's isDipose flag is set back to false;
            // almost every method that reads a source region repeats this reset after its native
            // call.
            regSrc.isDipose = false;
            // The cast does not validate the integer, so a native code with no matching
            // ErrorInfoEnum member is returned as its raw numeric value rather than raising an
            // error.
            return (ErrorInfoEnum)ret;
        }
        #endregion

        #region mvpSelectGraySfea
        /// <summary>
        /// 利用区域的各种面积特征筛选区域
        /// 注意：仅适用于面积区域，也就是成员regBox中的area大于等于1的区域。
        /// </summary>
        /// <param name="regSrc">待筛选的区域，并判断合理性</param>
        /// <param name="imgSrc">原始图片</param>
        /// <param name="regDst">返回区域</param>
        /// <param name="features">面积特征, 0 五点内比度, 1 五点内比度(二阶), 2 灰度均值, 3 灰度方差, 4 灰度值分形维数, 5 平面度误差, 6 最大灰度值变化率, 7 最小灰度值变化率, 8 平均灰度变化率, 9 灰度变化率均方差</param>
        /// <param name="min">参考值域下限</param>
        /// <param name="max">参考值域上限</param>
        /// <returns>状态码，具体状态码查询MvkRegionErrorCode</returns>
        public ErrorInfoEnum mvpSelectGraySfea(MvpRegions regSrc, ref MvpImage imgSrc,
                                               ref MvpRegions regDst, ERegionGrayType features,
                                               double min, double max)
        {
            int ret = -1;

            // Two region structs and one image struct are copied out. The image also travels by
            // reference, which is why imgSrc is a ref parameter and is updated afterwards.
            MvpRegionStruct srcTmp = regSrc.GetRegionStruct();
            MvpRegionStruct dstTmp = regDst.GetRegionStruct();
            MvpImageStruct imgTmp = imgSrc.GetImageStruct();

            // The call has the same shape as mvpSelectShapeSfea, with the source image placed
            // between source and destination so gray-value features can be measured. The bounds
            // here are doubles and the selector comes from ERegionGrayType.
            ret = RegionApi.mvpSelectGraySfea(ref srcTmp, ref imgTmp, ref dstTmp,
                                              (Int32)features, min, max);
            // The destination is written back first and the image second; the two Updates touch
            // different wrappers, so their order does not affect the result.
            regDst.Update(dstTmp);
            // imgSrc.Update stores the image struct returned by reference, keeping the wrapper in
            // step with whatever the native side left in that struct.
            imgSrc.Update(imgTmp);
            // regSrc is the only input kept alive here; imgSrc stays reachable anyway because it
            // is still used on the line above.
            GC.KeepAlive(regSrc);

            regSrc.isDipose = false;

            return (ErrorInfoEnum)ret;
        }
        #endregion

        #region mvpSelectGray
        /// <summary>
        /// 利用区域的各种灰度特征筛选区域
        /// </summary>
        /// <param name="regSrc">待筛选的区域，判断合理性</param>
        /// <param name="imgSrc">原始图片</param>
        /// <param name="regDst">返回区域</param>
        /// <param name="features">灰度特征, 0 五点内比度, 1 五点内比度(二阶), 2 灰度均值, 3 灰度方差, 4 灰度值分形维数, 5 平面度误差, 6 最大灰度值变化率, 7 最小灰度值变化率, 8 平均灰度变化率, 9 灰度变化率均方差</param>
        /// <param name="operation">多个条件的逻辑处理</param>
        /// <param name="min">参考值域下限</param>
        /// <param name="max">参考值域上限</param>
        /// <returns>状态码，具体状态码查询MvkRegionErrorCode</returns>
        public ErrorInfoEnum mvpSelectGray(MvpRegions regSrc, MvpImage imgSrc,
                                           ref MvpRegions regDst, ERegionGrayType[] features,
                                           int operation, double[] min, double[] max)
        {
            // Missing or empty feature and bound arrays are rejected with
            // MVP_ERR_INPUT_CONTROL_VALUE before any native work. This guard protects the
            // element-0 references below, because indexing element 0 of an empty array throws
            // IndexOutOfRangeException. The three lengths are not compared with one another.
            if (features == null || features.Length < 1 || min == null || max == null || min.Length < 1 || max.Length < 1)
            {
                return ErrorInfoEnum.MVP_ERR_INPUT_CONTROL_VALUE;
            }
            int ret = -1;

            // The enum selectors are copied into a plain Int32 array so the native side receives a
            // contiguous block of 32-bit integers. Two requested features give a two-element array
            // in the caller's order.
            Int32[] intFeatures = new Int32[features.Length];

            for (int i = 0; i < intFeatures.Length; ++i)
            {
                intFeatures[i] = (Int32)(features[i]);
            }

            // Struct copies are taken only after validation, so a rejected call never reads any
            // wrapper.
            MvpRegionStruct srcTmp = regSrc.GetRegionStruct();
            MvpRegionStruct dstTmp = regDst.GetRegionStruct();
            MvpImageStruct imgTmp = imgSrc.GetImageStruct();

            // Passing ref intFeatures[0] together with features.Length hands the native side the
            // start of the array and its element count. The same pairing is used for min and max,
            // each with its own length. operation is documented as the rule that combines the
            // per-feature conditions.
            ret = RegionApi.mvpSelectGray(ref srcTmp, ref imgTmp, ref dstTmp,
                                            ref intFeatures[0], features.Length,
                                            operation, ref min[0], min.Length, ref max[0], max.Length);
            // As in the single-feature version, regDst and imgSrc are refreshed from their structs
            // whether or not the native call succeeded.
            regDst.Update(dstTmp);
            imgSrc.Update(imgTmp);
            GC.KeepAlive(regSrc);

            regSrc.isDipose = false;

            return (ErrorInfoEnum)ret;
        }
        #endregion

        #region mvpSelectShape
        /// <summary>
        /// 利用区域的各种特征筛选区域
        /// 注意：仅适用于面积区域，也就是成员regBox中的area大于等于1的区域。
        /// </summary>
        /// <param name="regSrc">待筛选的区域，判断合理性</param>
        /// <param name="regDst">返回区域</param>
        /// <param name="features">面积特征, 0 面积, 1 外径为 2PA/(A+Sqrt(S))^2, 2 致密度为 4PAxA/(P^2)， 3 圆度为4PAxA/(P xP), 4 长度与宽度比为diameterLen/diameterWid, 5 归一化长度为 ((P-Sqrt(P^2 - 16A))/4 )^2/A, 6 区域票际比为ManhaltonDistance(Sqrt(subWid^2 + subLen^2))/Sqrt(width^2 + height^2), 7 1~az, 8 1~bz, 9 面积的x坐标平均值, 10 面积的y坐标平均值, 11 轮廓左上x坐标, 12 轮廓左上y坐标, 13 轮廓右下x坐标, 14 轮廓右下y坐标，15 外接圆半径 </param>
        /// <param name="operation">多种特征的逻辑处理</param>
        /// <param name="min">参考值域下限</param>
        /// <param name="max">参考值域上限</param>
        /// <returns>状态码，具体状态码查询MvkRegionErrorCode</returns>
        public ErrorInfoEnum mvpSelectShape(MvpRegions regSrc, ref MvpRegions regDst,
                                            ERegionType[] features, int operation, float[] min, float[] max)
        {
            // Null arrays return MVP_ERR_INPUT_NULL_POINTER here. mvpSelectGray reports
            // MVP_ERR_INPUT_CONTROL_VALUE for the same conditions, so callers that compare codes
            // must treat the two methods differently.
            if (features == null || min == null || max == null)
            {
                return ErrorInfoEnum.MVP_ERR_INPUT_NULL_POINTER;
            }

            // Empty arrays also map to MVP_ERR_INPUT_NULL_POINTER. This check keeps the min[0],
            // max[0] and intFeatures[0] references below from throwing on a zero-length array.
            if (features.Length < 1 || min.Length < 1 || max.Length < 1)
            {
                return ErrorInfoEnum.MVP_ERR_INPUT_NULL_POINTER;
            }
            int ret = -1;

            // Each ERegionType is widened to its Int32 value in the caller's order. A
            // three-feature request becomes a three-element Int32 array.
            Int32[] intFeatures = new Int32[features.Length];

            for (int i = 0; i < intFeatures.Length; ++i)
            {
                intFeatures[i] = (Int32)(features[i]);
            }

            MvpRegionStruct srcTmp = regSrc.GetRegionStruct();
            MvpRegionStruct dstTmp = regDst.GetRegionStruct();

            // No image is involved, and min and max are float arrays. Each array is sent as a
            // reference to its first element plus its length, and operation is passed through
            // unchanged.
            ret = RegionApi.mvpSelectShape(ref srcTmp, ref dstTmp, ref intFeatures[0], features.Length,
                                            operation, ref min[0], min.Length, ref max[0], max.Length);
            regDst.Update(dstTmp);
            GC.KeepAlive(regSrc);
            regSrc.isDipose = false;

            return (ErrorInfoEnum)ret;
        }
        #endregion

        #region mvpSelectShapeStd
        /// <summary>
        /// 根据面积最大或形状最好（最极端）的区域筛选区域
        /// </summary>
        /// <param name="regSrc">待筛选的区域，判断合理性</param>
        /// <param name="regDst">返回区域</param>
        /// <param name="shape">特征类型，当前支持以下两种，1：SELECT_AREA 根据区域面积大小进行筛选, 2：SELECT_SHAPE 根据形状选择区域选择区域</param>
        /// <param name="percent"> 筛选区域的百分比(0 < percent < 100)</param>
        /// <returns>状态码，具体状态码查询MvkRegionErrorCode</returns>
        public ErrorInfoEnum mvpSelectShapeStd(MvpRegions regSrc, ref MvpRegions regDst,
                                               ERegionSelectShapeType shape, double percent)
        {
            // ret is set by the native call on the next step that uses it; the initial -1 is never
            // returned on its own.
            int ret = -1;

            MvpRegionStruct stSrcTmp = regSrc.GetRegionStruct();
            MvpRegionStruct stDstTmp = regDst.GetRegionStruct();

            // shape is cast to Int32 and percent is passed as a double. The documented 0 < percent
            // < 100 range is not checked in this method; the native status code is the only
            // feedback if it is violated.
            ret = RegionApi.mvpSelectShapeStd(ref stSrcTmp, ref stDstTmp, (Int32)shape, percent);
            regDst.Update(stDstTmp);
            GC.KeepAlive(regSrc);
            regSrc.isDipose = false;
            return (ErrorInfoEnum)ret;
        }
        #endregion

        #region mvpBinaryToRegion
        /// <summary>
        /// 将二值化图转换为区域对象
        /// </summary>
        /// <param name="imgBin">二值化图片，要求背景为零值(0)，前景为非零值(1-255)，建议为1</param>
        /// <param name="regDst">返回区域</param>
        /// <returns>状态码，具体状态码查询MvkRegionErrorCode</returns>
        public ErrorInfoEnum mvpBinaryToRegion(ref MvpImage imgBin, ref MvpRegions regDst)
        {
            // Only an input image and an output region are involved here, with no source region,
            // so this method neither calls GC.KeepAlive nor resets an isDipose flag.
            int ret = -1;

            MvpRegionStruct dstTmp = regDst.GetRegionStruct();
            MvpImageStruct imgTmp = imgBin.GetImageStruct();

            // The image struct goes by reference, so the native conversion may write into it; that
            // is why imgBin is a ref parameter.
            ret = RegionApi.mvpBinaryToRegion(ref imgTmp, ref dstTmp);
            regDst.Update(dstTmp);
            // The image wrapper is refreshed after the region, mirroring the two ref structs the
            // native call received.
            imgBin.Update(imgTmp);

            return (ErrorInfoEnum)ret;
        }
        #endregion

        #region mvpRegionToBin
        /// <summary>
        /// 将区域对象转换为二值化图
        /// </summary>
        /// <param name="regSrc">区域，判断合理性</param>
        /// <param name="imgBin">二值化图</param>
        /// <param name="foregroundGray">二值化图片的前景灰度值</param> 
        /// <param name="backgroundGray">二值化图片的背景灰度值</param>
        /// <param name="width">二值化图片的宽，有效值[>0]，在width <= 0时，采用区域的外包围的宽</param>
        /// <param name="height">二值化图片的高，有效值[>0]，在height <= 0时，采用区域的外包围的高</param>
        /// <returns>状态码，具体状态码查询MvkRegionErrorCode</returns>
        public ErrorInfoEnum mvpRegionToBin(MvpRegions regSrc, ref MvpImage imgBin,
                                            byte foregroundGray, byte backgroundGray, int width, int height)
        {
            int ret = -1;

            MvpRegionStruct srcTmp = regSrc.GetRegionStruct();
            MvpImageStruct imgTmp = imgBin.GetImageStruct();

            // foregroundGray and backgroundGray are the two byte values written into the output
            // image. width and height pass through unchanged: the documented fallback to the
            // region's bounding size for values at or below zero is not applied in this method.
            ret = RegionApi.mvpRegionToBin(ref srcTmp, ref imgTmp, foregroundGray, backgroundGray, width, height);

            // Only the image is written back. regSrc is input only, so no region Update follows.
            imgBin.Update(imgTmp);

            GC.KeepAlive(regSrc);
            regSrc.isDipose = false;

            return (ErrorInfoEnum)ret;
        }
        #endregion

        #region mvpRegionToBinary
        /// <summary>
        /// 将区域对象转换为二值化图
        /// </summary>
        /// <param name="regSrc">区域，判断合理性</param>
        /// <param name="imgBin">二值化图</param>
        /// <returns>状态码，具体状态码查询MvkRegionErrorCode</returns>
        internal ErrorInfoEnum mvpRegionToBinary(MvpRegions regSrc, ref MvpImage imgBin)
        {
            int ret = -1;

            MvpRegionStruct srcTmp = regSrc.GetRegionStruct();
            MvpImageStruct imgTmp = imgBin.GetImageStruct();

            // Unlike the public mvpRegionToBin, this call takes no gray values or size. Being
            // internal, it is reachable only from code in the same assembly.
            ret = RegionApi.mvpRegionToBinary(ref srcTmp, ref imgTmp);

            // The image struct filled by the native call is stored back into the caller's wrapper
            // before the source is released for collection.
            imgBin.Update(imgTmp);
            GC.KeepAlive(regSrc);
            regSrc.isDipose = false;

            return (ErrorInfoEnum)ret;
        }
        #endregion

        #region mvpConnection
        /// <summary>
        /// 区域的连通性分析
        /// </summary>
        /// <param name="regSrc">待筛选的区域，判断合理性</param>
        /// <param name="regDst">返回区域</param>
        /// <returns>状态码，具体状态码查询MvkRegionErrorCode</returns>
        public ErrorInfoEnum mvpConnection(MvpRegions regSrc, ref MvpRegions regDst)
        {
            int ret = -1;

            MvpRegionStruct srcTmp = regSrc.GetRegionStruct();
            MvpRegionStruct dstTmp = regDst.GetRegionStruct();

            // Documented as connectivity analysis: the native call reads the source region and
            // writes its result into dstTmp, which reaches regDst only through the Update that
            // follows.
            ret = RegionApi.mvpConnection(ref srcTmp, ref dstTmp);
            regDst.Update(dstTmp);
            GC.KeepAlive(regSrc);
            regSrc.isDipose = false;

            return (ErrorInfoEnum)ret;
        }
        #endregion
        #endregion

        #region 区域特征提取

        #region mvpSmallestRectangle1
        /// <summary>
        /// 最小外接矩形
        /// </summary>
        /// <param name="regSrc">区域，判断合理性</param>
        /// <param name="row1">输出区域对象left-top角行坐标</param>
        /// <param name="column1">输出区域对象letf-top角列坐标</param>
        /// <param name="row2">输出区域对象right-bottom角行坐标</param>
        /// <param name="column2">输出区域对象right-bottom角列坐标</param>
        /// <returns>状态码，具体状态码查询MvkRegionErrorCode</returns>
        public ErrorInfoEnum mvpSmallestRectangle1(MvpRegions regSrc, ref int[] row1, ref int[] column1, ref int[] row2, ref int[] column2)
        {
            // The four pointers start at zero and are filled by the native call with buffer
            // addresses. Those buffers are handed back through mvpClearRegionTuple below rather
            // than freed with Marshal.
            IntPtr prow1 = IntPtr.Zero;       //区域对象rect行起始坐标
            IntPtr pcolumn1 = IntPtr.Zero;    //区域对象rect列起始坐标
            IntPtr prow2 = IntPtr.Zero;       //区域对象rect行终止坐标
            IntPtr pcolumn2 = IntPtr.Zero;    //区域对象rect列终止坐标
            // num is written by the native call with the number of results and sizes every managed
            // array created below.
            int num = 0;

            MvpRegionStruct srcTemp = regSrc.GetRegionStruct();

            // The output arrays are reset to empty before the call, so a failed call or a zero
            // count leaves the caller with zero-length arrays instead of null or the values passed
            // in.
            row1 = new int[0];
            column1 = new int[0];
            row2 = new int[0];
            column2 = new int[0];

            // A single call produces all four corner coordinates of every rectangle, and num tells
            // how many rectangles there are.
            Int32 ret = RegionApi.mvpSmallestRectangle1(ref srcTemp, ref prow1, ref pcolumn1, ref prow2, ref pcolumn2, ref num);

            // Copying happens only when the call succeeded and reported at least one rectangle.
            // With num = 2, each of the four arrays ends up holding two Int32 values, one per
            // rectangle.
            if (ret == (int)ErrorInfoEnum.MVP_SYS_OK && num > 0)
            {
                row1 = new int[num];
                column1 = new int[num];
                row2 = new int[num];
                column2 = new int[num];
                if (num != 0)
                {
                    // MarshalPtrToStructArray reads num Int32 values from a native buffer. ToArray
                    // turns them into the managed array that replaces the placeholder allocated
                    // just above.
                    row1 = MarshalTool.MarshalPtrToStructArray<Int32>(prow1, num).ToArray();
                    column1 = MarshalTool.MarshalPtrToStructArray<Int32>(pcolumn1, num).ToArray();
                    row2 = MarshalTool.MarshalPtrToStructArray<Int32>(prow2, num).ToArray();
                    column2 = MarshalTool.MarshalPtrToStructArray<Int32>(pcolumn2, num).ToArray();

                    // Each native buffer is released only after its contents have been copied,
                    // since a buffer must not be read once released. ret is overwritten by every
                    // release, so the status returned is that of the last release, not of the
                    // measurement call.
                    ret = RegionApi.mvpClearRegionTuple(prow1);
                    ret = RegionApi.mvpClearRegionTuple(pcolumn1);
                    ret = RegionApi.mvpClearRegionTuple(prow2);
                    ret = RegionApi.mvpClearRegionTuple(pcolumn2);
                }
            }
            GC.KeepAlive(regSrc);
            regSrc.isDipose = false;
            return (ErrorInfoEnum)ret;
        }
        #endregion

        #region mvpAreaCenter
        /// <param name="regSrc">区域，判断合理性</param>
        /// <param name="area">区域的面积</param>
        /// <param name="row">区域的中心行位置</param>
        /// <param name="column">区域的中心列位置</param>
        /// <returns>状态码，具体状态码查询MvkRegionErrorCode</returns>
        public ErrorInfoEnum mvpAreaCenter(MvpRegions regSrc, ref Int32[] area, ref double[] row, ref double[] column)
        {
            // The three pointers receive native buffers for areas, center rows and center columns,
            // one entry per result.
            IntPtr parea = IntPtr.Zero;   //区域的面积
            IntPtr prow = IntPtr.Zero;    //区域的中心行位置
            IntPtr pcolumn = IntPtr.Zero;    //区域的中心列位置
            int num = 0;

            MvpRegionStruct srcTemp = regSrc.GetRegionStruct();

            // Empty defaults guarantee non-null outputs on any failure path, since the arrays are
            // replaced only inside the success branch.
            area = new Int32[0];
            row = new double[0];
            column = new double[0];

            // num comes back as the count shared by all three buffers. A region set with three
            // parts would give num = 3 and three entries in each buffer.
            Int32 ret = RegionApi.mvpAreaCenter(ref srcTemp, ref parea, ref prow, ref pcolumn, ref num);

            GC.KeepAlive(regSrc);
            // Both a success status and a positive count are required. A success with num = 0
            // leaves the three outputs empty and skips the release calls.
            if (ret == (int)ErrorInfoEnum.MVP_SYS_OK && num > 0)
            {
                area = new Int32[num];
                row = new double[num];
                column = new double[num];

                // Area is read as Int32 while the center coordinates are read as double. Each
                // buffer must be read with its own element type, because the wrong width would
                // misplace every value after the first.
                area = MarshalTool.MarshalPtrToStructArray<Int32>(parea, num).ToArray();
                row = MarshalTool.MarshalPtrToStructArray<double>(prow, num).ToArray();
                column = MarshalTool.MarshalPtrToStructArray<double>(pcolumn, num).ToArray();
                // The release results replace ret one after another, so the final status is that
                // of releasing the column buffer.
                ret = RegionApi.mvpClearRegionTuple(parea);
                ret = RegionApi.mvpClearRegionTuple(prow);
                ret = RegionApi.mvpClearRegionTuple(pcolumn);
            }
            GC.KeepAlive(regSrc);
            regSrc.isDipose = false;
            return (ErrorInfoEnum)ret;
        }
        #endregion

        #region mvpAreaCenterGray
        /// <param name="regSrc">区域，判断合理性</param>
        /// <param name="imgSrc">原始图片</param>
        /// <param name="area">每个连通域的面积</param>
        /// <param name="row">每个连通域的x坐标中心位置</param>
        /// <param name="column">每个连通域的y坐标中心位置</param>
        /// <returns>状态码，具体状态码查询MvkRegionErrorCode</returns>
        public ErrorInfoEnum mvpAreaCenterGray(MvpRegions regSrc, ref MvpImage imgSrc,
            ref uint[] area, ref double[] row, ref double[] column)
        {
            // This guard runs before any struct copy. A null image, or one whose imageData pointer
            // is zero, returns MVP_ERR_INPUT_CONTROL_VALUE, so the native call never receives an
            // image without pixel data.
            if (imgSrc == null || imgSrc.imageData == IntPtr.Zero)
            {
                return ErrorInfoEnum.MVP_ERR_INPUT_CONTROL_VALUE;
            }

            IntPtr parea = IntPtr.Zero;     //区域的面积
            IntPtr prow = IntPtr.Zero;      //x轴位置
            IntPtr pcolumn = IntPtr.Zero;   //y轴位置
            int num = 0;

            MvpRegionStruct srcTemp = regSrc.GetRegionStruct();
            // The image struct is passed by reference, matching the ref imgSrc parameter that
            // receives the Update below.
            MvpImageStruct imgTemp = imgSrc.GetImageStruct();

            area = new uint[0];
            row = new double[0];
            column = new double[0];

            // The call computes area and center from the region together with the gray values of
            // imgSrc, which sets it apart from mvpAreaCenter.
            Int32 ret = RegionApi.mvpAreaCenterGray(ref srcTemp, ref imgTemp, ref parea, ref prow, ref pcolumn, ref num);

            // The image is written back before the result is checked, so imgSrc is refreshed even
            // when the call fails.
            imgSrc.Update(imgTemp);
            if (ret == (int)ErrorInfoEnum.MVP_SYS_OK && num > 0)
            {
                area = new uint[num];
                row = new double[num];
                column = new double[num];

                // Here area is read as uint rather than the Int32 used by mvpAreaCenter. The
                // caller's array type follows that difference.
                area = MarshalTool.MarshalPtrToStructArray<uint>(parea, num).ToArray();
                row = MarshalTool.MarshalPtrToStructArray<double>(prow, num).ToArray();
                column = MarshalTool.MarshalPtrToStructArray<double>(pcolumn, num).ToArray();
                ret = RegionApi.mvpClearRegionTuple(parea);
                ret = RegionApi.mvpClearRegionTuple(prow);
                ret = RegionApi.mvpClearRegionTuple(pcolumn);
            }
            GC.KeepAlive(regSrc);
            regSrc.isDipose = false;
            return (ErrorInfoEnum)ret;
        }
        #endregion

        #region mvpCircularity
        /// <summary>
        /// 通过面积与周长计算区域的圆度
        /// 圆度为4*pi*面积/(周长*周长)
        /// </summary>
        /// <param name="regSrc">区域，判断合理性</param>
        /// <param name="circular">圆度</param>
        /// <returns>状态码，具体状态码查询MvkRegionErrorCode</returns>
        public ErrorInfoEnum mvpCircularity(MvpRegions regSrc, ref float[] circular)
        {
            // A single native buffer carries one circularity value per result, with num giving its
            // length.
            IntPtr pcircular = IntPtr.Zero;
            int num = 0;

            MvpRegionStruct srcTemp = regSrc.GetRegionStruct();

            circular = new float[0];

            // Under the documented formula 4·π·area/perimeter², a square of side 10 (area 100,
            // perimeter 40) gives about 0.785, and an ideal circle gives 1.
            Int32 ret = RegionApi.mvpCircularity(ref srcTemp, ref pcircular, ref num);
            // Values are copied as float. As in the other measurements, a zero count leaves
            // circular empty.
            if (ret == (Int32)ErrorInfoEnum.MVP_SYS_OK && num > 0)
            {
                circular = new float[num];
                circular = MarshalTool.MarshalPtrToStructArray<float>(pcircular, num).ToArray();
                // The single buffer is released after copying, and its release status becomes the
                // returned code.
                ret = RegionApi.mvpClearRegionTuple(pcircular);
            }
            GC.KeepAlive(regSrc);
            regSrc.isDipose = false;
            return (ErrorInfoEnum)ret;
        }
        #endregion

        #region mvpUnion1
        /// <summary>
        /// 区域复制
        /// </summary>
        /// <param name="regSrc">原始区域，判断合理性</param>
        /// <param name="regDst">复制后的区域</param>
        /// <returns>状态码，具体状态码查询MvkRegionErrorCode</returns>
        public ErrorInfoEnum mvpUnion1(MvpRegions regSrc, ref MvpRegions regDst)
        {
            // Both structs are taken before the call, so regDst must be an existing wrapper even
            // though its previous contents are replaced.
            MvpRegionStruct srcTemp = regSrc.GetRegionStruct();
            MvpRegionStruct dstTemp = regDst.GetRegionStruct();

            // With one input this union is documented as a copy of regSrc into regDst.
            Int32 ret = RegionApi.mvpUnion1(ref srcTemp, ref dstTemp);

            regDst.Update(dstTemp);
            GC.KeepAlive(regSrc);
            regSrc.isDipose = false;
            return (ErrorInfoEnum)ret;
        }
        #endregion

        #region mvpUnion2
        /// <summary>
        /// 区域合并
        /// </summary>
        /// <param name="regSrc1">区域1，判断合理性</param>
        /// <param name="regSrc2">区域2，判断合理性</param>
        /// <param name="regDst">区域合并</param>
        /// <returns>状态码，具体状态码查询MvkRegionErrorCode</returns>
        public ErrorInfoEnum mvpUnion2(MvpRegions regSrc1, MvpRegions regSrc2, ref MvpRegions regDst)
        {
            // Three struct copies are taken: both inputs and the destination that the native union
            // fills.
            MvpRegionStruct src1Temp = regSrc1.GetRegionStruct();
            MvpRegionStruct src2Temp = regSrc2.GetRegionStruct();
            MvpRegionStruct dstTemp = regDst.GetRegionStruct();

            // Both inputs go by reference, but only the destination struct is written back
            // afterwards.
            Int32 ret = RegionApi.mvpUnion2(ref src1Temp, ref src2Temp, ref dstTemp);

            regDst.Update(dstTemp);
            // Both sources are kept alive, and both flags are reset, because each one's data is
            // used by the native call.
            GC.KeepAlive(regSrc1);
            GC.KeepAlive(regSrc2);
            regSrc1.isDipose = false;
            regSrc2.isDipose = false;
            return (ErrorInfoEnum)ret;
        }
        #endregion

        #region mvpIntersection
        /// <summary>
        /// 区域交运算
        /// </summary>
        /// <param name="regSrc1">区域1，判断合理性</param>
        /// <param name="regSrc2">区域2，判断合理性</param>
        /// <param name="regDst">区域交运算</param>
        /// <returns>状态码，具体状态码查询MvkRegionErrorCode</returns>
        public ErrorInfoEnum mvpIntersection(MvpRegions regSrc1, MvpRegions regSrc2, ref MvpRegions regDst)
        {
            MvpRegionStruct src1Temp = regSrc1.GetRegionStruct();
            MvpRegionStruct src2Temp = regSrc2.GetRegionStruct();
            MvpRegionStruct dstTemp = regDst.GetRegionStruct();

            // Same shape as mvpUnion2: only dstTemp is written back, and swapping regSrc1 and
            // regSrc2 gives the same intersection.
            Int32 ret = RegionApi.mvpIntersection(ref src1Temp, ref src2Temp, ref dstTemp);

            regDst.Update(dstTemp);
            GC.KeepAlive(regSrc1);
            GC.KeepAlive(regSrc2);
            regSrc1.isDipose = false;
            regSrc2.isDipose = false;
            return (ErrorInfoEnum)ret;
        }
        #endregion

        #region mvpCopyRegion
        /// <summary>
        /// 区域复制
        /// </summary>
        /// <param name="regSrc">原始区域，判断合理性</param>
        /// <param name="regDst">复制后的区域</param>
        /// <param name="index">复制从第几个开始</param>
        /// <param name="numObj">复制的个数</param>
        /// <returns>状态码，具体状态码查询MvkRegionErrorCode</returns>
        public ErrorInfoEnum mvpCopyRegion(MvpRegions regSrc, ref MvpRegions regDst, Int32 index, Int32 numObj)
        {
            // index and numObj are not checked here. Any out-of-range start or count is reported
            // only through the native status code.
            MvpRegionStruct srcTempStruct = regSrc.GetRegionStruct();
            MvpRegionStruct dstTempStruct = regDst.GetRegionStruct();

            Int32 ret = -1;
            //复制数量为1时，为index索引的区域复制
            ret = RegionApi.mvpCopyRegion(ref srcTempStruct, ref dstTempStruct, index, numObj);

            // The copied part of the source reaches the caller's regDst only through this Update.
            regDst.Update(dstTempStruct);
            GC.KeepAlive(regSrc);
            regSrc.isDipose = false;
            return (ErrorInfoEnum)ret;
        }
        #endregion

        #region mvpSelectRegion
        /// <summary>
        /// 区域筛选
        /// </summary>
        /// <param name="regSrc">原始区域，判断合理性</param>
        /// <param name="regDst">筛选区域内返回值</param>
        /// <param name="index">单个或多个区域的索引</param>
        /// <param name="indexNum">区域位置的个数</param>
        /// <returns>状态码，具体状态码查询MvkRegionErrorCode</returns>
        public ErrorInfoEnum mvpSelectRegion(MvpRegions regSrc, ref MvpRegions regDst, Int32[] index, int indexNum)
        {
            // Only a null or empty index array is rejected. indexNum, not index.Length, is the
            // count given to the native call, and the two are not compared.
            if (index == null || index.Length < 1)
            {
                return ErrorInfoEnum.MVP_ERR_INPUT_CONTROL_VALUE;
            }
            int ret = -1;

            MvpRegionStruct stSrcTmp = regSrc.GetRegionStruct();
            MvpRegionStruct stDstTmp = regDst.GetRegionStruct();

            // index travels as a reference to its first element, so the native side sees the
            // caller's array in place rather than a copy.
            ret = RegionApi.mvpSelectRegion(ref stSrcTmp, ref stDstTmp, ref index[0], indexNum);
            regDst.Update(stDstTmp);
            GC.KeepAlive(regSrc);
            regSrc.isDipose = false;
            return (ErrorInfoEnum)ret;
        }
        #endregion

        #region mvpGenRectangle1
        /// <summary>
        /// 创建区域
        /// </summary>
        /// <param name="regDst">区域，不判断合理性</param>
        /// <param name="row1">输出区域对象left-top角行坐标</param>
        /// <param name="column1">输出区域对象letf-top角列坐标</param>
        /// <param name="row2">输出区域对象right-bottom角行坐标</param>
        /// <param name="column2">输出区域对象right-bottom角列坐标</param>
        /// <returns>状态码，具体状态码查询MvkRegionErrorCode</returns>
        public ErrorInfoEnum mvpGenRectangle1(ref MvpRegions regDst, Int32[] row1, Int32[] column1, Int32[] row2, Int32[] column2)
        {
            // A null coordinate array returns MVP_ERR_INPUT_NULL_POINTER before any unmanaged
            // memory is allocated, so nothing needs freeing on this path.
            if (row1 == null || column1 == null || row2 == null || column2 == null)
            {
                return ErrorInfoEnum.MVP_ERR_INPUT_NULL_POINTER;
            }

            // Empty arrays return the same null-pointer code. This prevents zero-byte allocations
            // and a rectangle count of zero.
            if (row1.Length < 1 || column1.Length < 1 || row2.Length < 1 || column2.Length < 1)
            {
                return ErrorInfoEnum.MVP_ERR_INPUT_NULL_POINTER;
            }

            // Each coordinate array is copied into its own unmanaged block of 4 bytes per element,
            // so three rectangles need 12 bytes per block. These blocks are passed as IntPtr
            // arguments instead of element references.
            IntPtr plrow = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(Int32)) * row1.Length);
            Marshal.Copy(row1, 0, plrow, row1.Length);

            IntPtr plcol = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(Int32)) * column1.Length);
            Marshal.Copy(column1, 0, plcol, column1.Length);

            IntPtr prrow = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(Int32)) * row2.Length);
            Marshal.Copy(row2, 0, prrow, row2.Length);

            IntPtr prcol = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(Int32)) * column2.Length);
            Marshal.Copy(column2, 0, prcol, column2.Length);

            MvpRegionStruct stDstTmp = regDst.GetRegionStruct();
            // row1.Length is the only count passed, so the four arrays are expected to hold one
            // entry each per rectangle.
            Int32 ret = RegionApi.mvpGenRectangle1(ref stDstTmp, plrow, plcol, prrow, prcol, row1.Length);
            regDst.Update(stDstTmp);

            // The four blocks are freed only after the native call has returned, because it reads
            // them during the call. The result has already been copied into regDst by then.
            Marshal.FreeHGlobal(plrow);
            Marshal.FreeHGlobal(plcol);
            Marshal.FreeHGlobal(prrow);
            Marshal.FreeHGlobal(prcol);

            return (ErrorInfoEnum)ret;
        }
        #endregion

        #region mvpGetRegionContour
        /// <summary>
        /// 获取区域轮廓点坐标
        /// </summary>
        /// <param name="regSrc">区域，判断合理性</param>
        /// <param name="rows">区域轮廓点行坐标</param>
        /// <param name="columns">区域轮廓点列坐标</param>
        /// <returns>状态码，具体状态码查询MvkErrorInfo</returns>
        public ErrorInfoEnum mvpGetRegionContour(MvpRegions regSrc, ref Int16[] rows, ref Int16[] columns)
        {
            // The row and column pointers receive native Int16 buffers for the contour points.
            IntPtr rowPtr = IntPtr.Zero;
            IntPtr columnPtr = IntPtr.Zero;
            int num = 0;

            MvpRegionStruct stSrcTmp = regSrc.GetRegionStruct();

            rows = new Int16[0];
            columns = new Int16[0];

            // The native call writes both buffer addresses and num, the number of contour points.
            Int32 ret = RegionApi.mvpGetRegionContour(ref stSrcTmp, ref rowPtr, ref columnPtr, ref num);
            // The success check and the count check are nested here instead of combined, but the
            // effect is the same: copying happens only on success with at least one point.
            if (ret == (int)ErrorInfoEnum.MVP_SYS_OK)
            {
                if (num > 0)
                {
                    rows = new Int16[num];
                    columns = new Int16[num];

                    // The Int16 overload of Marshal.Copy copies num values straight into the
                    // preallocated managed arrays, without a typed helper.
                    Marshal.Copy(rowPtr, rows, 0, num);
                    Marshal.Copy(columnPtr, columns, 0, num);
                    // The release results are discarded here, so ret still carries the status of
                    // mvpGetRegionContour when the method returns.
                    RegionApi.mvpClearRegionTuple(rowPtr);
                    RegionApi.mvpClearRegionTuple(columnPtr);
                }
            }
            GC.KeepAlive(regSrc);
            regSrc.isDipose = false;
            return (ErrorInfoEnum)ret;
        }
        #endregion

        #region mvpGetHandleRegionsNumber
        /// <summary>
        /// 获取区域对象数量
        /// </summary>
        /// <param name="number">区域对象数量</param>
        /// <returns>状态码，具体状态码查询MvkErrorInfo</returns>
        public ErrorInfoEnum mvpGetHandleRegionsNumber(ref int number)
        {
            // No region argument is passed. number is written directly by the native call and
            // returned alongside its status.
            int ret = RegionApi.mvpGetHandleRegionsNumber(ref number);

            return (ErrorInfoEnum)ret;
        }
        #endregion

        #region mvpGetRegionRuns
        /// <summary>
        /// 获取区域的Run
        /// </summary>
        /// <param name="regSrc">区域，判断合理性</param>
        /// <param name="row">区域的行坐标</param>
        /// <param name="columnBegin">区域的左右坐标</param>
        /// <param name="columnEnd">区域的左右坐标</param>
        /// <returns>状态码，具体状态码查询MvkRegionErrorCode</returns>
        public ErrorInfoEnum mvpGetRegionRuns(MvpRegions regSrc, ref Int16[] row, ref Int16[] columnBegin, ref Int16[] columnEnd)
        {
            // The three pointers receive parallel Int16 buffers describing the region's runs.
            IntPtr rRowPtr = IntPtr.Zero;
            IntPtr rColumnBeginPtr = IntPtr.Zero;  //区域左侧列坐标
            IntPtr rColumnEndPtr = IntPtr.Zero;    //区域右侧列坐标
            int num = 0;

            MvpRegionStruct stSrcTmp = regSrc.GetRegionStruct();

            row = new Int16[0];
            columnBegin = new Int16[0];
            columnEnd = new Int16[0];

            // Entry i of the three buffers describes one run: row[i] is its row, and
            // columnBegin[i] and columnEnd[i] are its left and right column.
            Int32 ret = RegionApi.mvpGetRegionRuns(ref stSrcTmp, ref rRowPtr, ref rColumnBeginPtr, ref rColumnEndPtr, ref num);
            if (ret == (int)ErrorInfoEnum.MVP_SYS_OK && num > 0)
            {
                row = new Int16[num];
                columnBegin = new Int16[num];
                columnEnd = new Int16[num];

                // Each run component is copied with the Int16 overload of Marshal.Copy before its
                // buffer is released.
                Marshal.Copy(rRowPtr, row, 0, num);
                Marshal.Copy(rColumnBeginPtr, columnBegin, 0, num);
                Marshal.Copy(rColumnEndPtr, columnEnd, 0, num);
                // The release statuses are ignored, so the returned code is that of
                // mvpGetRegionRuns itself.
                RegionApi.mvpClearRegionTuple(rRowPtr);
                RegionApi.mvpClearRegionTuple(rColumnBeginPtr);
                RegionApi.mvpClearRegionTuple(rColumnEndPtr);
            }

            return (ErrorInfoEnum)ret;
        }
        #endregion

        #region mvpGenRegionRuns
        /// <summary>
        /// 通过多个点，生成区域RUN，注意Run数据必须是按列排序
        /// </summary>
        /// <param name="regDst">输出区域</param>
        /// <param name="row">区域的行坐标，按列处理之后的行坐标</param>
        /// <param name="columnBegin">列的起始坐标</param>
        /// <param name="columnEnd">列的终止坐标</param>
        /// <returns>状态码，具体状态码查询MvkRegionErrorCode</returns>
        public ErrorInfoEnum mvpGenRegionRuns(ref MvpRegions regDst, Int16[] row, Int16[] columnBegin, Int16[] columnEnd)
        {
            // A null array returns MVP_ERR_INPUT_CONTROL_VALUE here, whereas the rectangle
            // generators use MVP_ERR_INPUT_NULL_POINTER for the same case.
            if (row == null || columnBegin == null || columnEnd == null)
            {
                return ErrorInfoEnum.MVP_ERR_INPUT_CONTROL_VALUE;
            }

            // Empty arrays are rejected with the same code, before any unmanaged allocation.
            if (row.Length < 1 || columnBegin.Length < 1 || columnEnd.Length < 1)
            {
                return ErrorInfoEnum.MVP_ERR_INPUT_CONTROL_VALUE;
            }

            // Each Int16 array is copied into an unmanaged block of 2 bytes per element, so five
            // runs need 10 bytes per block.
            IntPtr plrow = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(Int16)) * row.Length);
            Marshal.Copy(row, 0, plrow, row.Length);

            IntPtr plcol = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(Int16)) * columnBegin.Length);
            Marshal.Copy(columnBegin, 0, plcol, columnBegin.Length);

            IntPtr prrow = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(Int16)) * columnEnd.Length);
            Marshal.Copy(columnEnd, 0, prrow, columnEnd.Length);

            //区域对象数量，状态码
            int num = columnBegin.Length;

            MvpRegionStruct stDstTmp = regDst.GetRegionStruct();
            // columnBegin.Length is the run count passed for all three blocks. The documented
            // requirement that runs be sorted by column is not checked here.
            Int32 ret = RegionApi.mvpGenRegionRuns(ref stDstTmp, plrow, plcol, prrow, num);
            regDst.Update(stDstTmp);

            // The three blocks are freed after the native call and the Update, so the native side
            // can read them for the whole call.
            Marshal.FreeHGlobal(plrow);
            Marshal.FreeHGlobal(plcol);
            Marshal.FreeHGlobal(prrow);
            return (ErrorInfoEnum)ret;
        }
        #endregion

        #region mvpSmallestRectangle2
        /// <summary>
        /// 最小外接矩形2
        /// </summary>
        /// <param name="regSrc">区域，判断合理性</param>
        /// <param name="row">矩形中心的行坐标</param>
        /// <param name="column">矩形中心的列坐标</param>
        /// <param name="phi">矩形角度</param>
        /// <param name="length1">矩形宽扩出中心的宽度</param>
        /// <param name="length2">矩形高扩出中心的宽度</param>
        /// <returns>状态码，具体状态码查询MvkRegionErrorCode</returns>
        public ErrorInfoEnum mvpSmallestRectangle2(MvpRegions regSrc, ref Double[] row, ref Double[] column,
                                            ref Double[] phi, ref Double[] length1, ref Double[] length2)
        {
            // num is filled by the native call with the number of rotated rectangles, and it sizes
            // all five outputs.
            Int32 num = 0;      //参数个数
            IntPtr prow = IntPtr.Zero;
            IntPtr pcolumn = IntPtr.Zero;
            IntPtr pphi = IntPtr.Zero;
            IntPtr plength1 = IntPtr.Zero;
            IntPtr plength2 = IntPtr.Zero;

            MvpRegionStruct srcTemp = regSrc.GetRegionStruct();

            row = new Double[0];
            column = new Double[0];
            phi = new Double[0];
            length1 = new Double[0];
            length2 = new Double[0];

            // The native call returns five parallel double buffers: center row and column, angle
            // phi, and the two half-lengths length1 and length2.
            Int32 ret = RegionApi.mvpSmallestRectangle2(ref srcTemp, ref prow, ref pcolumn, ref pphi, 
                ref plength1, ref plength2, ref num);

            // All five outputs are filled only when the call succeeded with a positive count.
            // Otherwise they stay empty.
            if (ret == (int)ErrorInfoEnum.MVP_SYS_OK && num > 0)
            {
                row = new Double[num];
                column = new Double[num];
                phi = new Double[num];
                length1 = new Double[num];
                length2 = new Double[num];

                // Each buffer is read as double with the same num. Entry i of all five arrays
                // describes the same rectangle.
                row = MarshalTool.MarshalPtrToStructArray<Double>(prow, num).ToArray();
                column = MarshalTool.MarshalPtrToStructArray<Double>(pcolumn, num).ToArray();
                phi = MarshalTool.MarshalPtrToStructArray<Double>(pphi, num).ToArray();
                length1 = MarshalTool.MarshalPtrToStructArray<Double>(plength1, num).ToArray();
                length2 = MarshalTool.MarshalPtrToStructArray<Double>(plength2, num).ToArray();

                // ret ends up holding the status of the last release, for the length2 buffer.
                ret = RegionApi.mvpClearRegionTuple(prow);
                ret = RegionApi.mvpClearRegionTuple(pcolumn);
                ret = RegionApi.mvpClearRegionTuple(pphi);
                ret = RegionApi.mvpClearRegionTuple(plength1);
                ret = RegionApi.mvpClearRegionTuple(plength2);
            }
            GC.KeepAlive(regSrc);
            regSrc.isDipose = false;
            return (ErrorInfoEnum)ret;
        }
        #endregion

        #region mvpGenRectangle2
        /// <summary>
        /// 生成矩形，该处定义的角度是矩形的短边与水平方向的夹角，该角度取正，则逆时针旋转，钭边的颜色是从黑到白的过渡色
        /// </summary>
        /// <param name="regDst">区域，不判断合理性</param>
        /// <param name="row">矩形中心的行坐标</param>
        /// <param name="column">矩形中心的列坐标</param>
        /// <param name="phi">矩形角度</param>
        /// <param name="length1">矩形宽扩出中心的宽度</param>
        /// <param name="length2">矩形高扩出中心的宽度</param>
        /// <returns>状态码，具体状态码查询MvkRegionErrorCode</returns>
        public ErrorInfoEnum mvpGenRectangle2(ref MvpRegions regDst, Double[] row, Double[] column, Double[] phi, Double[] length1, Double[] length2)
        {
            // A null input array returns MVP_ERR_INPUT_NULL_POINTER before any unmanaged memory is
            // allocated.
            if (row == null || column == null || phi == null || length1 == null || length2 == null)
            {
                return ErrorInfoEnum.MVP_ERR_INPUT_NULL_POINTER;
            }

            // Empty arrays get the same code, which keeps numObj above zero.
            if (row.Length < 1 || column.Length < 1 || phi.Length < 1 || length1.Length < 1 || length2.Length < 1)
            {
                return ErrorInfoEnum.MVP_ERR_INPUT_NULL_POINTER;
            }
            // numObj comes from row.Length alone, and the other four arrays are read against that
            // same count.
            Int32 numObj = row.Length;

            // Doubles take 8 bytes each, so two rectangles need a 16-byte block for each parameter
            // array.
            IntPtr prow = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(Double)) * row.Length);
            Marshal.Copy(row, 0, prow, row.Length);

            IntPtr pcolumn = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(Double)) * column.Length);
            Marshal.Copy(column, 0, pcolumn, column.Length);

            IntPtr pphi = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(Double)) * phi.Length);
            Marshal.Copy(phi, 0, pphi, phi.Length);

            IntPtr plength1 = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(Double)) * length1.Length);
            Marshal.Copy(length1, 0, plength1, length1.Length);

            IntPtr plength2 = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(Double)) * length2.Length);
            Marshal.Copy(length2, 0, plength2, length2.Length);
            MvpRegionStruct stDstTmp = regDst.GetRegionStruct();

            // The five blocks are passed as IntPtr values together with numObj. Only the
            // destination region struct goes by reference.
            Int32 ret = RegionApi.mvpGenRectangle2(ref stDstTmp, prow, pcolumn, pphi, plength1, plength2, numObj);

            regDst.Update(stDstTmp);

            // All five blocks are freed after the call returns and regDst has been updated.
            Marshal.FreeHGlobal(prow);
            Marshal.FreeHGlobal(pcolumn);
            Marshal.FreeHGlobal(pphi);
            Marshal.FreeHGlobal(plength1);
            Marshal.FreeHGlobal(plength2);

            return (ErrorInfoEnum)ret;
        }
        #endregion

        #region mvpDifference
        /// <summary>
        /// 区域差
        /// </summary>
        /// <param name="regSrc1">区域1，判断合理性</param>
        /// <param name="regSrc2">区域2，判断合理性</param>
        /// <param name="regDst">区域差，不判断合理性</param>
        /// <returns>状态码，具体状态码查询MvkRegionErrorCode</returns>
        public ErrorInfoEnum mvpDifference(MvpRegions regSrc1, MvpRegions regSrc2, ref MvpRegions regDst)
        {
            MvpRegionStruct src1Temp = regSrc1.GetRegionStruct();
            MvpRegionStruct src2Temp = regSrc2.GetRegionStruct();
            MvpRegionStruct dstTemp = regDst.GetRegionStruct();

            // Argument order matters: a region difference removes the second input from the first,
            // so swapping regSrc1 and regSrc2 generally gives a different result.
            Int32 ret = RegionApi.mvpDifference(ref src1Temp, ref src2Temp, ref dstTemp);

            regDst.Update(dstTemp);
            GC.KeepAlive(regSrc1);
            GC.KeepAlive(regSrc2);
            regSrc1.isDipose = false;
            regSrc2.isDipose = false;
            return (ErrorInfoEnum)ret;
        }
        #endregion

        #region mvpShapeTrans 
        /// <summary>
        /// 区域形状的普通转换
        /// </summary>
        /// <param name="regSrc">原始区域，判断合理性</param>
        /// <param name="regDst">转换后的区域</param>
        /// <param name="type">转换的类型，参考RegionShapeType，当前未启用行列扫描还有串行扫描模式</param>
        /// <returns>状态码，具体状态码查询MvkRegionErrorCode</returns>
        public ErrorInfoEnum mvpShapeTrans(MvpRegions regSrc, ref MvpRegions regDst, ERegionShapeType type)
        {
            int ret = -1;

            MvpRegionStruct srcTemp = regSrc.GetRegionStruct();
            MvpRegionStruct dstTemp = regDst.GetRegionStruct();

            // type is cast to int for the native selector. The destination receives the
            // transformed shape, and the source is only read.
            ret = RegionApi.mvpShapeTrans(ref srcTemp, ref dstTemp, (int)type);
            regDst.Update(dstTemp);
            GC.KeepAlive(regSrc);
            regSrc.isDipose = false;
            return (ErrorInfoEnum)ret;
        }
        #endregion

        #region mvpFillUp 
        /// <summary>
        /// 填充区域
        /// </summary>
        /// <param name="regSrc">原始区域，判断合理性</param>
        /// <param name="regDst">转换后的区域</param>
        /// <returns>状态码，具体状态码查询MvkRegionErrorCode</returns>
        public ErrorInfoEnum mvpFillUp(MvpRegions regSrc, ref MvpRegions regDst)
        {
            int ret = -1;

            MvpRegionStruct srcTemp = regSrc.GetRegionStruct();
            MvpRegionStruct dstTemp = regDst.GetRegionStruct();

            // The source is read and the filled result goes to dstTemp. This method takes no
            // parameters beyond the two regions.
            ret = RegionApi.mvpFillUp(ref srcTemp, ref dstTemp);
            regDst.Update(dstTemp);
            GC.KeepAlive(regSrc);
            regSrc.isDipose = false;
            return (ErrorInfoEnum)ret;
        }
        #endregion

        #region mvpFillUpShape
        /// <summary>
        /// 填充特殊孔的区域，通过面积去筛选
        /// </summary>
        /// <param name="regSrc">原始区域，判断合理性</param>
        /// <param name="regDst">转换后的区域</param>
        /// <param name="feature">筛选参数</param>
        /// <param name="min">即输入下限</param>
        /// <param name="max">即输入上限</param>
        /// <returns>状态码，具体状态码查询MvkRegionErrorCode</returns>
        public ErrorInfoEnum mvpFillUpShape(MvpRegions regSrc, ref MvpRegions regDst, ERegionType feature, double min, double max)
        {
            int ret = -1;

            MvpRegionStruct srcTemp = regSrc.GetRegionStruct();
            MvpRegionStruct dstTemp = regDst.GetRegionStruct();

            // feature is cast to int, and min and max are passed as doubles. Per the
            // documentation, they bound which holes are selected for filling.
            ret = RegionApi.mvpFillUpShape(ref srcTemp, ref dstTemp, (int)feature, min, max);
            regDst.Update(dstTemp);
            GC.KeepAlive(regSrc);
            regSrc.isDipose = false;
            return (ErrorInfoEnum)ret;
        }
        #endregion

        #region mvpSortRegion
        /// <summary>
        /// 排序区域
        /// </summary>
        /// <param name="regSrc">原始区域，判断合理性</param>
        /// <param name="regDst">转换后的区域</param>
        /// <param name="sortMode">排序的类型, 当前未启用行列混合排序</param>
        /// <param name="IsAscOrder">是否对regions进行升序排序, true: 升序排序 or false: 降序排序,其他值：输入错误异常</param>
        /// <param name="IsCol">是否沿着列排序</param>
        ///  <returns>状态码，具体状态码查询MvkRegionErrorCode</returns>
        public ErrorInfoEnum mvpSortRegion(MvpRegions regSrc, ref MvpRegions regDst, ERegionSortType sortMode, bool IsAscOrder, bool IsCol)
        {
            int ret = -1;
            MvpRegionStruct srcTemp = regSrc.GetRegionStruct();
            MvpRegionStruct dstTemp = regDst.GetRegionStruct();

            // Convert.ToInt32 maps true to 1 and false to 0, so an ascending sort along columns
            // sends 1 and 1 after the int-cast sortMode.
            ret = RegionApi.mvpSortRegion(ref srcTemp, ref dstTemp, (int)sortMode, Convert.ToInt32(IsAscOrder), Convert.ToInt32(IsCol));

            regDst.Update(dstTemp);
            GC.KeepAlive(regSrc);
            regSrc.isDipose = false;
            return (ErrorInfoEnum)ret;
        }
        #endregion

        #region mvpPartitionRectangle
        /// <summary>
        /// 连通性，根据长宽分割区域
        /// </summary>
        /// <param name="regSrc">原始区域，判断合理性</param>
        /// <param name="regDst">转换后的区域</param>
        /// <param name="width">分割的宽度</param>
        /// <param name="height">分割的高度</param>
        /// <returns>状态码，具体状态码查询MvkRegionErrorCode</returns>
        public ErrorInfoEnum mvpPartitionRectangle(MvpRegions regSrc, ref MvpRegions regDst, double width, double height)
        {
            int ret = -1;

            MvpRegionStruct srcTemp = regSrc.GetRegionStruct();
            MvpRegionStruct dstTemp = regDst.GetRegionStruct();

            // width and height are passed as doubles, setting the size of the pieces the source is
            // partitioned into.
            ret = RegionApi.mvpPartitionRectangle(ref srcTemp, ref dstTemp, width, height);
            regDst.Update(dstTemp);
            GC.KeepAlive(regSrc);
            regSrc.isDipose = false;
            return (ErrorInfoEnum)ret;
        }
        #endregion

        #region mvpAffineTransRegion
        /// <param name="regSrc">原始区域，判断合理性</param>
        /// <param name="regDst">转换后的区域</param>
        /// <param name="homMat">仿射矩阵</param>
        /// <param name="interpolation">区域填充类型(0:填充为1; 1:二线性内插; 2:插值)</param>
        /// <returns>状态码，具体状态码查询MvkRegionErrorCode</returns>
        public ErrorInfoEnum mvpAffineTransRegion(MvpRegions regSrc, ref MvpRegions regDst,
                                                      MvpHomMat homMat, EMvpInterType interpolation)
        {
            // A request for constant interpolation is replaced by bilinear before the call. The
            // native side therefore never receives MVP_INTERPOLATION_CONSTANT from this method.
            if (interpolation == EMvpInterType.MVP_INTERPOLATION_CONSTANT)
            {
                interpolation = EMvpInterType.MVP_INTERPOLATION_BILINEAR;
            }

            Int32 ret = -1;

            MvpRegionStruct srcTemp = regSrc.GetRegionStruct();
            MvpRegionStruct dstTemp = regDst.GetRegionStruct();
            // The matrix is converted with getHomMatStruct and passed by reference, but it is not
            // written back into homMat afterwards.
            MvpHomMatStruct homMatStruct = homMat.getHomMatStruct();

            // interpolation is cast to int after the substitution above. The transformed region
            // lands in dstTemp.
            ret = RegionApi.mvpAffineTransRegion(ref srcTemp, ref dstTemp, ref homMatStruct, (int)interpolation);
            regDst.Update(dstTemp);
            GC.KeepAlive(regSrc);
            regSrc.isDipose = false;
            return (ErrorInfoEnum)ret;
        }

        /// <summary>
        /// Scales the source region by scaleWidth horizontally and scaleHeight vertically through
        /// the native zoom call. It writes the result into regZoom, then keeps the source alive and
        /// resets its flag like the other region-to-region operations.
        /// </summary>
        public ErrorInfoEnum mvpZoomRegion(MvpRegions regSrc, ref MvpRegions regZoom, float scaleWidth, float scaleHeight)
        {
            Int32 ret = -1;

            MvpRegionStruct stSrcTemp = regSrc.GetRegionStruct();
            MvpRegionStruct stDstTemp = regZoom.GetRegionStruct();

            ret = RegionApi.mvpZoomRegion(ref stSrcTemp, ref stDstTemp, scaleWidth, scaleHeight);
            regZoom.Update(stDstTemp);
            GC.KeepAlive(regSrc);
            regSrc.isDipose = false;
            return (ErrorInfoEnum)ret;
        }
        #endregion

        #region mvpGetRegionConvex
        /// <summary>
        /// 获取区域凸包轮廓线
        /// </summary>
        /// <param name="regSrc">原始区域，判断合理性</param>
        /// <param name="rows">区域凸包轮廓点行坐标</param>
        /// <param name="columns">区域凸包轮廓点列坐标</param>
        /// <param name="nConvex">区域轮廓个数</param>
        /// <returns>状态码，具体状态码查询MvkRegionErrorCode</returns>
        public ErrorInfoEnum mvpGetRegionConvex(MvpRegions regSrc, ref Int16[] rows, ref Int16[] columns, ref int nConvex)
        {
            // The two pointers receive native Int16 buffers holding the convex hull points.
            IntPtr pRow = IntPtr.Zero;
            IntPtr pColumn = IntPtr.Zero;

            MvpRegionStruct stSrcTmp = regSrc.GetRegionStruct();

            rows = new Int16[0];
            columns = new Int16[0];

            // nConvex is the caller's own ref variable. The native call writes the point count
            // straight into it, so the caller gets the count without another output.
            Int32 ret = RegionApi.mvpGetRegionConvex(ref stSrcTmp, ref pRow, ref pColumn, ref nConvex);

            if (ret == (Int32)ErrorInfoEnum.MVP_SYS_OK)
            {
                // Arrays are built from nConvex only when the call succeeded and the count is
                // positive. Otherwise rows and columns stay empty, while nConvex keeps whatever
                // the native call wrote.
                if (nConvex > 0)
                {
                    rows = new Int16[nConvex];
                    columns = new Int16[nConvex];
                    Marshal.Copy(pRow, rows, 0, nConvex);
                    Marshal.Copy(pColumn, columns, 0, nConvex);
                    RegionApi.mvpClearRegionTuple(pRow);
                    RegionApi.mvpClearRegionTuple(pColumn);
                }
            }
            GC.KeepAlive(regSrc);
            regSrc.isDipose = false;
            return (ErrorInfoEnum)ret;
        }
        #endregion

        #region mvpGetRegionPolygon
        /// <summary>
        /// 获取区域近似多边形轮廓点坐标
        /// </summary>
        /// <param name="regSrc">区域，判断合理性</param>
        /// <param name="tolerance">逼近精度</param>
        /// <param name="rows">区域近似多边形轮廓点行坐标</param>
        /// <param name="columns">区域近似多边形轮廓点列坐标</param>
        /// <returns>状态码，具体状态码查询MvkRegionErrorCode</returns>
        public ErrorInfoEnum mvpGetRegionPolygon(MvpRegions regSrc, double tolerance, ref int[] rows, ref int[] columns)
        {
            IntPtr rowPtr = IntPtr.Zero;
            IntPtr columnPtr = IntPtr.Zero;
            MvpRegionStruct stSrcTmp = regSrc.GetRegionStruct();
            int num = 0;

            rows = new Int32[0];
            columns = new Int32[0];

            // tolerance sets the approximation precision of the polygon. The vertex coordinates
            // come back as Int32, unlike the Int16 used by mvpGetRegionContour.
            Int32 ret = RegionApi.mvpGetRegionPolygon(ref stSrcTmp, tolerance, ref rowPtr, ref columnPtr, ref num);

            if (ret == (int)ErrorInfoEnum.MVP_SYS_OK)
            {
                if (num > 0)
                {
                    rows = new Int32[num];
                    columns = new Int32[num];
                    // The Int32 overload of Marshal.Copy fills the arrays. The release results are
                    // not assigned to ret, so the method returns the polygon call's status.
                    Marshal.Copy(rowPtr, rows, 0, num);
                    Marshal.Copy(columnPtr, columns, 0, num);
                    RegionApi.mvpClearRegionTuple(rowPtr);
                    RegionApi.mvpClearRegionTuple(columnPtr);
                }
            }
            GC.KeepAlive(regSrc);
            regSrc.isDipose = false;
            return (ErrorInfoEnum)ret;
        }
        #endregion

        #region mvpImageToLabel
        /// <summary>
        /// 标签化二值图，一般用于统计每个面积
        /// </summary>
        /// <param name="imgBin">二值图,不判断合理性，</param>
        /// <param name="imgLabel">标签化后的图片,在传入之前不需要判断宽高和数据类型，内部会自动生成转换，必须要求imgBin和imgLabel内存分配方式一致</param>
        /// <returns>状态码，具体状态码查询MvkRegionErrorCode</returns>
        public ErrorInfoEnum mvpImageToLabel(MvpImage imgBin, ref MvpImage imgLabel)
        {
            MvpImageStruct imgBinTemp = imgBin.GetImageStruct();
            MvpImageStruct imgLabTemp = imgLabel.GetImageStruct();

            // Both images go by reference. The documentation requires imgBin and imgLabel to be
            // allocated the same way, and the label image's size and type are set up by the native
            // side.
            Int32 ret = RegionApi.mvpImageToLabel(ref imgBinTemp, ref imgLabTemp);

            // Both wrappers are refreshed, since the native call received both structs by
            // reference. imgBin is updated even though it is not a ref parameter.
            imgBin.Update(imgBinTemp);
            imgLabel.Update(imgLabTemp);

            return (ErrorInfoEnum)ret;
        }
        #endregion

        #region mvpLabelToRegion
        /// <summary>
        /// 标签化二值图，将标签图的每个区域转为区域
        /// </summary>
        /// <param name="imgLabel">标签化后的图片</param>
        /// <param name="regDst">转换区域</param>
        /// <returns>状态码，具体状态码查询MvkRegionErrorCode</returns>
        public ErrorInfoEnum mvpLabelToRegion(MvpImage imgLabel, ref MvpRegions regDst)
        {
            MvpRegionStruct stDstTemp = regDst.GetRegionStruct();
            MvpImageStruct imgLabTemp = imgLabel.GetImageStruct();

            // The label image is read, and one region per label is written into stDstTemp, as
            // documented.
            Int32 ret = RegionApi.mvpLabelToRegion(ref imgLabTemp, ref stDstTemp);

            imgLabel.Update(imgLabTemp);
            regDst.Update(stDstTemp);

            return (ErrorInfoEnum)ret;
        }
        #endregion

        #region mvpRegionToLabel
        /// <summary>
        /// 标签化二值图，将区域对象转换为标签图
        /// </summary>
        /// <param name="regSrc">区域，判断合理性</param>
        /// <param name="imgLabel">标签图，不判断合理性，可以重配宽高，但建议保证数据类型一致</param>
        /// <param name="type">图片像素的数据类型，参考MvkImgDataType</param>
        /// <param name="width">图片的宽</param>
        /// <param name="height">图片的高</param>
        /// <returns>状态码，具体状态码查询MvkRegionErrorCode</returns>
        public ErrorInfoEnum mvpRegionToLabel(MvpRegions regSrc, ref MvpImage imgLabel, EMvpImgDataType type, int width, int height)
        {
            MvpRegionStruct srcTemp = regSrc.GetRegionStruct();
            MvpImageStruct imgLabTemp = imgLabel.GetImageStruct();

            // type is cast to int to select the label image's pixel data type. width and height
            // give the documented image size.
            Int32 ret = RegionApi.mvpRegionToLabel(ref srcTemp, ref imgLabTemp, (int)type, width, height);

            imgLabel.Update(imgLabTemp);
            GC.KeepAlive(regSrc);
            regSrc.isDipose = false;
            return (ErrorInfoEnum)ret;
        }
        #endregion

        #region mvpGetRegionPoints
        /// <summary>
        /// 返回区域的点坐标
        /// </summary>
        /// <param name="regSrc">原始区域，判断合理性，区域指针非0</param>
        /// <param name="rows">区域的行坐标</param>
        /// <param name="columns">区域的列坐标</param>
        /// <returns>状态码，具体状态码查询MvkRegionErrorCode</returns>
        public ErrorInfoEnum mvpGetRegionPoints(MvpRegions regSrc, ref Int16[] rows, ref Int16[] columns)
        {
            IntPtr pRowPtr = IntPtr.Zero;
            IntPtr pColumnPtr = IntPtr.Zero;

            MvpRegionStruct stSrcTmp = regSrc.GetRegionStruct();
            //当区域选择的mr等于0时，生成点坐标为空值，异常处理
            int num = 0;
            rows = new Int16[0];
            columns = new Int16[0];

            // Per the existing note on num, an empty region yields no points. The count check
            // below leaves rows and columns empty in that case.
            Int32 ret = RegionApi.mvpGetRegionPoints(ref stSrcTmp, ref pRowPtr, ref pColumnPtr, ref num);

            if (ret == (int)ErrorInfoEnum.MVP_SYS_OK && num > 0)
            {
                rows = new Int16[num];
                columns = new Int16[num];
                // Both coordinate buffers are copied as Int16 before they are released.
                Marshal.Copy(pRowPtr, rows, 0, num);
                Marshal.Copy(pColumnPtr, columns, 0, num);
                // Unlike mvpGetRegionContour, the release statuses replace ret here, so the last
                // release decides the returned code.
                ret = RegionApi.mvpClearRegionTuple(pRowPtr);
                ret = RegionApi.mvpClearRegionTuple(pColumnPtr);
            }
            GC.KeepAlive(regSrc);
            regSrc.isDipose = false;
            return (ErrorInfoEnum)ret;
        }
        #endregion

        #region mvpGenRegionPoints
        /// <summary>
        /// 通过多个点，生成区域对象
        /// </summary>
        /// <param name="regDst">输出区域</param>
        /// <param name="rows">行坐标</param>
        /// <param name="columns">列坐标</param>
        /// <returns>状态码，具体状态码查询MvkRegionErrorCode</returns>
        public ErrorInfoEnum mvpGenRegionPoints(ref MvpRegions regDst, Int16[] rows, Int16[] columns)
        {
            // There is no null or empty check here. A null rows throws NullReferenceException at
            // rows.Length, an empty rows throws IndexOutOfRangeException at rows[0], and only
            // rows.Length is passed as the point count.
            int num = rows.Length;
            MvpRegionStruct stDstTmp = regDst.GetRegionStruct();
            // rows and columns travel as references to their first elements, so the native call
            // reads the caller's arrays in place.
            Int32 ret = RegionApi.mvpGenRegionPoints(ref stDstTmp, ref rows[0], ref columns[0], num);
            regDst.Update(stDstTmp);
            return (ErrorInfoEnum)ret;
        }
        #endregion

        #region mvpTestRegionPoint
        /// <summary>
        /// 判断一个点坐标是否在区域内
        /// 如果点坐标集，至少有一个点在区域内，则点坐标集合就算在区域之内
        /// </summary>
        /// <param name="regSrc">区域，判断合理性</param>
        /// <param name="rows">点坐标集的行坐标</param>
        /// <param name="columns">点坐标集的列坐标</param>
        /// <param name="isInside">true:在区域内； false:不在区域内</param>
        /// <returns>状态码，具体状态码查询MvkRegionErrorCode</returns>
        public ErrorInfoEnum mvpTestRegionPoint(MvpRegions regSrc, Int32[] rows, Int32[] columns, ref bool isInside)
        {
            // Null or empty coordinate arrays return MVP_ERR_INPUT_NULL_POINTER before the
            // element-0 references below could throw.
            if (rows == null || columns == null || rows.Length < 1 || columns.Length < 1)
            {
                return ErrorInfoEnum.MVP_ERR_INPUT_NULL_POINTER;
            }

            // num starts at -1 and is written by the native call. It is the only value isInside is
            // derived from.
            int num = -1;
            isInside = false;
            MvpRegionStruct stSrcTmp = regSrc.GetRegionStruct();

            // All points are tested in one call. Per the documentation, the set counts as inside
            // when at least one point lies in the region.
            Int32 ret = RegionApi.mvpTestRegionPoint(ref stSrcTmp, ref rows[0], ref columns[0], rows.Length, ref num);

            // isInside depends only on num, not on ret. With num starting at -1, isInside ends up
            // true unless the native call writes 0, so callers should check the returned status
            // before trusting it.
            if (num == 0)
            {
                isInside = false;
            }
            else
            {
                isInside = true;
            }

            GC.KeepAlive(regSrc);
            regSrc.isDipose = false;
            return (ErrorInfoEnum)ret;
        }
        #endregion

        #region mvpRemoveRegionPoint
        /// <summary>
        /// 移除区域的点坐标
        /// 如果区域内无此点坐标，移除操作不进行
        /// </summary>
        /// <param name="regSrc">原始区域，判断合理性</param>
        /// <param name="regDst">移除后的区域</param>
        /// <param name="row">区域内点坐标的行坐标</param>
        /// <param name="column">区域内点坐标的列坐标</param>
        /// <returns>状态码，具体状态码查询MvkRegionErrorCode</returns>
        public ErrorInfoEnum mvpRemoveRegionPoint(MvpRegions regSrc, ref MvpRegions regDst, Int16 row, Int16 column)
        {
            int ret = -1;

            MvpRegionStruct stSrcTmp = regSrc.GetRegionStruct();
            MvpRegionStruct stDstTmp = regDst.GetRegionStruct();

            // row and column are passed as Int16. The documentation says the region is left
            // unchanged when it does not contain that point.
            ret = RegionApi.mvpRemoveRegionPoint(ref stSrcTmp, ref stDstTmp, row, column);
            regDst.Update(stDstTmp);
            GC.KeepAlive(regSrc);
            regSrc.isDipose = false;

            return (ErrorInfoEnum)ret;
        }
        #endregion

        #region mvpInnerRectangle1
        /// <summary>
        /// 最大内接矩形
        /// </summary>
        /// <param name="regSrc">区域，判断合理性</param>
        /// <param name="row1">输出区域对象left-top角行坐标</param>
        /// <param name="column1">输出区域对象letf-top角列坐标</param>
        /// <param name="row2">输出区域对象right-bottom角行坐标</param>
        /// <param name="column2">输出区域对象right-bottom角列坐标</param>
        /// <returns>状态码，具体状态码查询MvkRegionErrorCode</returns>
        public ErrorInfoEnum mvpInnerRectangle1(MvpRegions regSrc, ref Int32[] row1, ref Int32[] column1, ref Int32[] row2, ref Int32[] column2)
        {
            IntPtr prow1 = IntPtr.Zero;       //区域对象rect行起始坐标
            IntPtr pcolumn1 = IntPtr.Zero;    //区域对象rect列起始坐标
            IntPtr prow2 = IntPtr.Zero;       //区域对象rect行终止坐标
            IntPtr pcolumn2 = IntPtr.Zero;    //区域对象rect列终止坐标
            int num = 0;

            MvpRegionStruct srcTemp = regSrc.GetRegionStruct();
            row1 = new Int32[0];
            column1 = new Int32[0];
            row2 = new Int32[0];
            column2 = new Int32[0];

            // The call mirrors mvpSmallestRectangle1, but it asks for the largest inscribed
            // axis-parallel rectangle. The four corner buffers and num are filled the same way.
            Int32 ret = RegionApi.mvpInnerRectangle1(ref srcTemp, ref prow1, ref pcolumn1, ref prow2, ref pcolumn2, ref num);

            // With num = 1 each output holds one corner coordinate. The release statuses then
            // overwrite ret in order.
            if (ret == (int)ErrorInfoEnum.MVP_SYS_OK && num > 0)
            {
                row1 = new Int32[num];
                column1 = new Int32[num];
                row2 = new Int32[num];
                column2 = new Int32[num];
                if (num != 0)
                {
                    row1 = MarshalTool.MarshalPtrToStructArray<Int32>(prow1, num).ToArray();
                    column1 = MarshalTool.MarshalPtrToStructArray<Int32>(pcolumn1, num).ToArray();
                    row2 = MarshalTool.MarshalPtrToStructArray<Int32>(prow2, num).ToArray();
                    column2 = MarshalTool.MarshalPtrToStructArray<Int32>(pcolumn2, num).ToArray();
                    ret = RegionApi.mvpClearRegionTuple(prow1);
                    ret = RegionApi.mvpClearRegionTuple(pcolumn1);
                    ret = RegionApi.mvpClearRegionTuple(prow2);
                    ret = RegionApi.mvpClearRegionTuple(pcolumn2);
                }
            }
            GC.KeepAlive(regSrc);
            regSrc.isDipose = false;
            return (ErrorInfoEnum)ret;
        }
        #endregion

        #region mvpContlength
        /// <summary>
        /// 正方形周长特征
        /// </summary>
        /// <param name="regSrc">原始区域，判断合理性，不判断合理性</param>
        /// <param name="contLength">周长特征</param>
        /// <returns>状态码，具体状态码查询MvkRegionErrorCode</returns>
        public ErrorInfoEnum mvpContlength(MvpRegions regSrc, ref float[] contLength)
        {
            IntPtr pContLength = IntPtr.Zero;
            int num = 0;

            MvpRegionStruct stSrcTmp = regSrc.GetRegionStruct();

            contLength = new float[0];

            // One float per result comes back through pContLength, with num giving the length.
            Int32 ret = RegionApi.mvpContlength(ref stSrcTmp, ref pContLength, ref num);

            if (ret == (int)ErrorInfoEnum.MVP_SYS_OK && num > 0)
            {
                contLength = new float[num];
                if (num != 0)
                {
                    // The feature values are copied as float before the buffer is released. The
                    // release status then becomes ret.
                    contLength = MarshalTool.MarshalPtrToStructArray<float>(pContLength, num).ToArray();
                    ret = RegionApi.mvpClearRegionTuple(pContLength);
                }
            }
            GC.KeepAlive(regSrc);
            regSrc.isDipose = false;
            return (ErrorInfoEnum)ret;
        }
        #endregion

        #region mvpCompactness
        /// <summary>
        /// 区域的致密特征
        /// </summary>
        /// <param name="regSrc">原始区域，判断合理性，不判断合理性</param>
        /// <param name="compact">返回致密度</param>
        /// <returns>状态码，具体状态码查询MvkRegionErrorCode</returns>
        public ErrorInfoEnum mvpCompactness(MvpRegions regSrc, ref float[] compact)
        {
            IntPtr pCompact = IntPtr.Zero;
            int num = 0;

            MvpRegionStruct stSrcTmp = regSrc.GetRegionStruct();
            compact = new float[0];

            // Compactness uses the same single-buffer float protocol as mvpContlength.
            Int32 ret = RegionApi.mvpCompactness(ref stSrcTmp, ref pCompact, ref num);

            if (ret == (int)ErrorInfoEnum.MVP_SYS_OK && num > 0)
            {
                compact = new float[num];
                if (num != 0)
                {
                    compact = MarshalTool.MarshalPtrToStructArray<float>(pCompact, num).ToArray();
                    ret = RegionApi.mvpClearRegionTuple(pCompact);
                }
            }
            GC.KeepAlive(regSrc);
            regSrc.isDipose = false;
            return (ErrorInfoEnum)ret;
        }
        #endregion

        #region mvpConvexity
        /// <summary>
        /// 区域的凸度特征
        /// </summary>
        /// <param name="regSrc">原始区域，判断合理性，不判断合理性</param>
        /// <param name="convexityy">区域的凸度</param>
        /// <returns>状态码，具体状态码查询MvkRegionErrorCode</returns>
        public ErrorInfoEnum mvpConvexity(MvpRegions regSrc, ref float[] convexityy)
        {
            IntPtr pConvex = IntPtr.Zero;
            int num = 0;

            MvpRegionStruct stSrcTmp = regSrc.GetRegionStruct();

            convexityy = new float[0];

            // Convexity follows the same pattern again. convexityy keeps its spelling as the
            // caller-visible parameter name.
            Int32 ret = RegionApi.mvpConvexity(ref stSrcTmp, ref pConvex, ref num);

            if (ret == (int)ErrorInfoEnum.MVP_SYS_OK && num > 0)
            {
                convexityy = new float[num];
                if (num != 0)
                {
                    convexityy = MarshalTool.MarshalPtrToStructArray<float>(pConvex, num).ToArray();
                    ret = RegionApi.mvpClearRegionTuple(pConvex);
                }
            }
            GC.KeepAlive(regSrc);
            regSrc.isDipose = false;
            return (ErrorInfoEnum)ret;
        }
        #endregion

        #region mvpMomentsRegion2nd
        /// <summary>
        /// 区域的二阶矩特征
        /// </summary>
        /// <param name="regSrc">原始区域，判断合理性，不判断合理性</param>
        /// <param name="m11">返回二阶矩特征m11</param>
        /// <param name="m20">返回二阶矩特征m20</param>
        /// <param name="m02">返回二阶矩特征m02</param>
        /// <param name="ia">返回二阶矩特征ia</param>
        /// <param name="ib">返回二阶矩特征ib</param>
        /// <returns>状态码，具体状态码查询MvkRegionErrorCode</returns>
        public ErrorInfoEnum mvpMomentsRegion2nd(MvpRegions regSrc, ref Double[] m11, ref Double[] m20, ref Double[] m02, ref Double[] ia, ref Double[] ib)
        {
            IntPtr pm11 = IntPtr.Zero;
            IntPtr pm20 = IntPtr.Zero;
            IntPtr pm02 = IntPtr.Zero;
            IntPtr pia = IntPtr.Zero;
            IntPtr pib = IntPtr.Zero;
            int num = 0;

            MvpRegionStruct stSrcTmp = regSrc.GetRegionStruct();

            m11 = new Double[0];
            m20 = new Double[0];
            m02 = new Double[0];
            ia = new Double[0];
            ib = new Double[0];

            // Five parallel double buffers come back, one entry per result in each, all sized by
            // the same num.
            Int32 ret = RegionApi.mvpMomentsRegion2nd(ref stSrcTmp, ref pm11, ref pm20, ref pm02, ref pia, ref pib, ref num);

            if (ret == (int)ErrorInfoEnum.MVP_SYS_OK && num > 0)
            {
                m11 = new Double[num];
                m20 = new Double[num];
                m02 = new Double[num];
                ia = new Double[num];
                ib = new Double[num];

                if (num != 0)
                {
                    m11 = MarshalTool.MarshalPtrToStructArray<Double>(pm11, num).ToArray();
                    m20 = MarshalTool.MarshalPtrToStructArray<Double>(pm20, num).ToArray();
                    m02 = MarshalTool.MarshalPtrToStructArray<Double>(pm02, num).ToArray();
                    ia = MarshalTool.MarshalPtrToStructArray<Double>(pia, num).ToArray();
                    ib = MarshalTool.MarshalPtrToStructArray<Double>(pib, num).ToArray();

                    // The five buffers are released in the order they were read, and ret keeps the
                    // status of the last one, for pib.
                    ret = RegionApi.mvpClearRegionTuple(pm11);
                    ret = RegionApi.mvpClearRegionTuple(pm20);
                    ret = RegionApi.mvpClearRegionTuple(pm02);
                    ret = RegionApi.mvpClearRegionTuple(pia);
                    ret = RegionApi.mvpClearRegionTuple(pib);
                }
            }
            GC.KeepAlive(regSrc);
            regSrc.isDipose = false;
            return (ErrorInfoEnum)ret;
        }
        #endregion

        #region mvpMomentsRegion2ndInvar
        /// <summary>
        /// 区域的二阶矩结果特征
        /// </summary>
        /// <param name="regSrc">原始区域，判断合理性，不判断合理性</param>
        /// <param name="m11">返回二阶矩特征m11</param>
        /// <param name="m20">返回二阶矩特征m20</param>
        /// <param name="m02">返回二阶矩特征m02</param>
        /// <returns>状态码，具体状态码查询MvkRegionErrorCode</returns>
        public ErrorInfoEnum mvpMomentsRegion2ndInvar(MvpRegions regSrc, ref Double[] m11, ref Double[] m20, ref Double[] m02)
        {
            IntPtr pm11 = IntPtr.Zero;
            IntPtr pm20 = IntPtr.Zero;
            IntPtr pm02 = IntPtr.Zero;
            int num = 0;

            MvpRegionStruct stSrcTmp = regSrc.GetRegionStruct();

            m11 = new Double[0];
            m20 = new Double[0];
            m02 = new Double[0];

            // Only three double buffers are returned here, for m11, m20 and m02, and they share
            // one count.
            Int32 ret = RegionApi.mvpMomentsRegion2ndInvar(ref stSrcTmp, ref pm11, ref pm20, ref pm02, ref num);

            if (ret == (int)ErrorInfoEnum.MVP_SYS_OK && num > 0)
            {
                m11 = new Double[num];
                m20 = new Double[num];
                m02 = new Double[num];

                if (num != 0)
                {
                    m11 = MarshalTool.MarshalPtrToStructArray<Double>(pm11, num).ToArray();
                    m20 = MarshalTool.MarshalPtrToStructArray<Double>(pm20, num).ToArray();
                    m02 = MarshalTool.MarshalPtrToStructArray<Double>(pm02, num).ToArray();

                    ret = RegionApi.mvpClearRegionTuple(pm11);
                    ret = RegionApi.mvpClearRegionTuple(pm20);
                    ret = RegionApi.mvpClearRegionTuple(pm02);
                }
            }
            GC.KeepAlive(regSrc);
            regSrc.isDipose = false;
            return (ErrorInfoEnum)ret;
        }
        #endregion

        #region mvpMomentsRegion2ndRelInvar
        /// <summary>
        /// 区域的二阶矩关系结果特征返回
        /// </summary>
        /// <param name="regSrc">原始区域，判断合理性，不判断合理性</param>
        /// <param name="phi1">返回二阶矩结果特征phi1</param>
        /// <param name="phi2">返回二阶矩结果特征phi2</param>
        /// <returns>状态码，具体状态码查询MvkRegionErrorCode</returns>
        public ErrorInfoEnum mvpMomentsRegion2ndRelInvar(MvpRegions regSrc, ref Double[] phi1, ref Double[] phi2)
        {
            IntPtr pPhi1 = IntPtr.Zero;
            IntPtr pPhi2 = IntPtr.Zero;
            int num = 0;

            MvpRegionStruct stSrcTmp = regSrc.GetRegionStruct();
            phi1 = new Double[0];
            phi2 = new Double[0];

            // Two buffers, phi1 and phi2, share num. Both are copied before either is released.
            Int32 ret = RegionApi.mvpMomentsRegion2ndRelInvar(ref stSrcTmp, ref pPhi1, ref pPhi2, ref num);

            if (ret == (int)ErrorInfoEnum.MVP_SYS_OK && num > 0)
            {
                phi1 = new Double[num];
                phi2 = new Double[num];

                if (num != 0)
                {
                    phi1 = MarshalTool.MarshalPtrToStructArray<Double>(pPhi1, num).ToArray();
                    phi2 = MarshalTool.MarshalPtrToStructArray<Double>(pPhi2, num).ToArray();

                    ret = RegionApi.mvpClearRegionTuple(pPhi1);
                    ret = RegionApi.mvpClearRegionTuple(pPhi2);
                }
            }
            GC.KeepAlive(regSrc);
            regSrc.isDipose = false;
            return (ErrorInfoEnum)ret;
        }
        #endregion

        #region mvpMomentsRegion3rd
        /// <summary>
        /// 区域的三阶矩特征
        /// </summary>
        /// <param name="regSrc">原始区域，判断合理性，不判断合理性</param>
        /// <param name="m21">返回三阶矩特征m21</param>
        /// <param name="m12">返回三阶矩特征m12</param>
        /// <param name="m03">返回三阶矩特征m03</param>
        /// <param name="m30">返回三阶矩特征m30</param>
        /// <returns>状态码，具体状态码查询MvkRegionErrorCode</returns>
        public ErrorInfoEnum mvpMomentsRegion3rd(MvpRegions regSrc, ref Double[] m21, ref Double[] m12, ref Double[] m03, ref Double[] m30)
        {
            int num = 0;
            IntPtr pm21 = IntPtr.Zero;
            IntPtr pm12 = IntPtr.Zero;
            IntPtr pm03 = IntPtr.Zero;
            IntPtr pm30 = IntPtr.Zero;

            MvpRegionStruct stSrcTmp = regSrc.GetRegionStruct();
            m21 = new Double[0];
            m12 = new Double[0];
            m03 = new Double[0];
            m30 = new Double[0];

            // Four third-order moment buffers are returned in the order m21, m12, m03, m30 and
            // read with the same num.
            Int32 ret = RegionApi.mvpMomentsRegion3rd(ref stSrcTmp, ref pm21, ref pm12, ref pm03, ref pm30, ref num);

            if (ret == (int)ErrorInfoEnum.MVP_SYS_OK && num > 0)
            {
                m21 = new Double[num];
                m12 = new Double[num];
                m03 = new Double[num];
                m30 = new Double[num];

                if (num != 0)
                {
                    m21 = MarshalTool.MarshalPtrToStructArray<Double>(pm21, num).ToArray();
                    m12 = MarshalTool.MarshalPtrToStructArray<Double>(pm12, num).ToArray();
                    m03 = MarshalTool.MarshalPtrToStructArray<Double>(pm03, num).ToArray();
                    m30 = MarshalTool.MarshalPtrToStructArray<Double>(pm30, num).ToArray();

                    ret = RegionApi.mvpClearRegionTuple(pm21);
                    ret = RegionApi.mvpClearRegionTuple(pm12);
                    ret = RegionApi.mvpClearRegionTuple(pm03);
                    ret = RegionApi.mvpClearRegionTuple(pm30);
                }
            }
            GC.KeepAlive(regSrc);
            regSrc.isDipose = false;
            return (ErrorInfoEnum)ret;
        }
        #endregion

        #region mvpMomentsRegion3rdInvar
        /// <summary>
        /// 区域的三阶矩结果特征
        /// </summary>
        /// <param name="regSrc">原始区域，判断合理性，不判断合理性</param>
        /// <param name="m21">返回三阶矩特征m21</param>
        /// <param name="m12">返回三阶矩特征m12</param>
        /// <param name="m03">返回三阶矩特征m03</param>
        /// <param name="m30">返回三阶矩特征m30</param>
        /// <returns>状态码，具体状态码查询MvkRegionErrorCode</returns>
        public ErrorInfoEnum mvpMomentsRegion3rdInvar(MvpRegions regSrc, ref Double[] m21, ref Double[] m12, ref Double[] m03, ref Double[] m30)
        {
            IntPtr pm21 = IntPtr.Zero;
            IntPtr pm12 = IntPtr.Zero;
            IntPtr pm03 = IntPtr.Zero;
            IntPtr pm30 = IntPtr.Zero;
            MvpRegionStruct stSrcTmp = regSrc.GetRegionStruct();

            int num = 0;
            m21 = new Double[0];
            m12 = new Double[0];
            m03 = new Double[0];
            m30 = new Double[0];

            // The output parameters share their names with mvpMomentsRegion3rd, but they are
            // filled from a separate native entry point.
            Int32 ret = RegionApi.mvpMomentsRegion3rdInvar(ref stSrcTmp, ref pm21, ref pm12, ref pm03, ref pm30, ref num);

            if (ret == (int)ErrorInfoEnum.MVP_SYS_OK && num > 0)
            {
                m21 = new Double[num];
                m12 = new Double[num];
                m03 = new Double[num];
                m30 = new Double[num];

                m21 = MarshalTool.MarshalPtrToStructArray<Double>(pm21, num).ToArray();
                m12 = MarshalTool.MarshalPtrToStructArray<Double>(pm12, num).ToArray();
                m03 = MarshalTool.MarshalPtrToStructArray<Double>(pm03, num).ToArray();
                m30 = MarshalTool.MarshalPtrToStructArray<Double>(pm30, num).ToArray();

                ret = RegionApi.mvpClearRegionTuple(pm21);
                ret = RegionApi.mvpClearRegionTuple(pm12);
                ret = RegionApi.mvpClearRegionTuple(pm03);
                ret = RegionApi.mvpClearRegionTuple(pm30);

                // The two branches differ only in whether the literal MVP_SYS_OK or the cast of
                // ret is returned. Since ret equals MVP_SYS_OK in the first branch, the result is
                // the same as the fall-through path below.
                if (ret == (int)ErrorInfoEnum.MVP_SYS_OK)
                {
                    GC.KeepAlive(regSrc);
                    regSrc.isDipose = false;
                    return ErrorInfoEnum.MVP_SYS_OK;
                }
                else
                {
                    GC.KeepAlive(regSrc);
                    regSrc.isDipose = false;
                    return (ErrorInfoEnum)ret;
                }
            }
            GC.KeepAlive(regSrc);
            regSrc.isDipose = false;
            return (ErrorInfoEnum)ret;
        }
        #endregion

        #region mvpMomentsRegionCentral
        /// <summary>
        /// 区域的中心矩特征
        /// </summary>
        /// <param name="regSrc">原始区域，判断合理性，不判断合理性</param>
        /// <param name="psi1">返回中心矩特征psi1</param>
        /// <param name="psi2">返回中心矩特征psi2</param>
        /// <param name="psi3">返回中心矩特征psi3</param>
        /// <param name="psi4">返回中心矩特征psi4</param>
        /// <returns>状态码，具体状态码查询MvkRegionErrorCode</returns>
        public ErrorInfoEnum mvpMomentsRegionCentral(MvpRegions regSrc, ref Double[] psi1, ref Double[] psi2, ref Double[] psi3, ref Double[] psi4)
        {
            IntPtr ppsi1 = IntPtr.Zero;
            IntPtr ppsi2 = IntPtr.Zero;
            IntPtr ppsi3 = IntPtr.Zero;
            IntPtr ppsi4 = IntPtr.Zero;

            MvpRegionStruct stSrcTmp = regSrc.GetRegionStruct();

            int num = 0;
            psi1 = new Double[0];
            psi2 = new Double[0];
            psi3 = new Double[0];
            psi4 = new Double[0];

            // Four psi buffers come back with a shared count. The releases below do not touch ret,
            // so the method returns the native call's status.
            Int32 ret = RegionApi.mvpMomentsRegionCentral(ref stSrcTmp, ref ppsi1, ref ppsi2, ref ppsi3, ref ppsi4, ref num);

            if (ret == (int)ErrorInfoEnum.MVP_SYS_OK && num > 0)
            {
                psi1 = new Double[num];
                psi2 = new Double[num];
                psi3 = new Double[num];
                psi4 = new Double[num];

                psi1 = MarshalTool.MarshalPtrToStructArray<Double>(ppsi1, num).ToArray();
                psi2 = MarshalTool.MarshalPtrToStructArray<Double>(ppsi2, num).ToArray();
                psi3 = MarshalTool.MarshalPtrToStructArray<Double>(ppsi3, num).ToArray();
                psi4 = MarshalTool.MarshalPtrToStructArray<Double>(ppsi4, num).ToArray();

                RegionApi.mvpClearRegionTuple(ppsi1);
                RegionApi.mvpClearRegionTuple(ppsi2);
                RegionApi.mvpClearRegionTuple(ppsi3);
                RegionApi.mvpClearRegionTuple(ppsi4);
            }

            GC.KeepAlive(regSrc);
            regSrc.isDipose = false;
            return (ErrorInfoEnum)ret;
        }
        #endregion

        #region mvpMomentsRegionCentralInvar
        /// <summary>
        /// 区域的中心矩结果特征
        /// </summary>
        /// <param name="regSrc">原始区域，判断合理性，不判断合理性</param>
        /// <param name="psi1">返回中心矩结果特征psi1</param>
        /// <param name="psi2">返回中心矩结果特征psi2</param>
        /// <param name="psi3">返回中心矩结果特征psi3</param>
        /// <param name="psi4">返回中心矩结果特征psi4</param>
        /// <returns>状态码，具体状态码查询MvkRegionErrorCode</returns>
        public ErrorInfoEnum mvpMomentsRegionCentralInvar(MvpRegions regSrc, ref Double[] psi1, ref Double[] psi2, ref Double[] psi3, ref Double[] psi4)
        {
            IntPtr ppsi1 = IntPtr.Zero;
            IntPtr ppsi2 = IntPtr.Zero;
            IntPtr ppsi3 = IntPtr.Zero;
            IntPtr ppsi4 = IntPtr.Zero;

            MvpRegionStruct stSrcTmp = regSrc.GetRegionStruct();

            int num = 0;
            psi1 = new Double[0];
            psi2 = new Double[0];
            psi3 = new Double[0];
            psi4 = new Double[0];

            // Same protocol as mvpMomentsRegionCentral, with the invariant variant of the native
            // call. Here too the release results are ignored.
            Int32 ret = RegionApi.mvpMomentsRegionCentralInvar(ref stSrcTmp, ref ppsi1, ref ppsi2, ref ppsi3, ref ppsi4, ref num);

            if (ret == (int)ErrorInfoEnum.MVP_SYS_OK && num > 0)
            {
                psi1 = new Double[num];
                psi2 = new Double[num];
                psi3 = new Double[num];
                psi4 = new Double[num];

                psi1 = MarshalTool.MarshalPtrToStructArray<Double>(ppsi1, num).ToArray();
                psi2 = MarshalTool.MarshalPtrToStructArray<Double>(ppsi2, num).ToArray();
                psi3 = MarshalTool.MarshalPtrToStructArray<Double>(ppsi3, num).ToArray();
                psi4 = MarshalTool.MarshalPtrToStructArray<Double>(ppsi4, num).ToArray();

                RegionApi.mvpClearRegionTuple(ppsi1);
                RegionApi.mvpClearRegionTuple(ppsi2);
                RegionApi.mvpClearRegionTuple(ppsi3);
                RegionApi.mvpClearRegionTuple(ppsi4);
            }
            GC.KeepAlive(regSrc);
            regSrc.isDipose = false;
            return (ErrorInfoEnum)ret;
        }
        #endregion

        #region mvpRectangularity
        /// <summary>
        /// 区域的矩形特征
        /// </summary>
        /// <param name="regSrc">原始区域，判断合理性，不判断合理性</param>
        /// <param name="rectangularityy">矩形特征</param>
        /// <returns>状态码，具体状态码查询MvkRegionErrorCode</returns>
        public ErrorInfoEnum mvpRectangularity(MvpRegions regSrc, ref float[] rectangularityy)
        {
            IntPtr pRectangularity = IntPtr.Zero;

            MvpRegionStruct stSrcTmp = regSrc.GetRegionStruct();

            int num = 0;
            rectangularityy = new float[0];

            // Rectangularity is returned as floats, one per result, and the buffer's release
            // status becomes ret.
            Int32 ret = RegionApi.mvpRectangularity(ref stSrcTmp, ref pRectangularity, ref num);
            if (ret == (int)ErrorInfoEnum.MVP_SYS_OK && num > 0)
            {
                rectangularityy = new float[num];
                rectangularityy = MarshalTool.MarshalPtrToStructArray<float>(pRectangularity, num).ToArray();
                ret = RegionApi.mvpClearRegionTuple(pRectangularity);
            }
            GC.KeepAlive(regSrc);
            regSrc.isDipose = false;
            return (ErrorInfoEnum)ret;
        }
        #endregion

        #region mvpHeightWidthRatio
        /// <summary>
        /// 区域的高、宽及比例
        /// </summary>
        /// <param name="regSrc">原始区域，判断合理性，不判断合理性</param>
        /// <param name="height">返回区域高</param>
        /// <param name="width">返回区域宽</param>
        /// <param name="ratio">返回宽高比</param>
        /// <returns>状态码，具体状态码查询MvkRegionErrorCode</returns>
        public ErrorInfoEnum mvpHeightWidthRatio(MvpRegions regSrc, ref int[] height, ref int[] width, ref double[] ratio)
        {
            MvpRegionStruct stSrcTmp = regSrc.GetRegionStruct();
            IntPtr pHeight = IntPtr.Zero;
            IntPtr pWidth = IntPtr.Zero;
            IntPtr pRatio = IntPtr.Zero;
            int num = 0;

            height = new int[0];
            width = new int[0];
            ratio = new double[0];

            // Height and width come back as int buffers and the ratio as a double buffer, so each
            // is read with its own element type.
            Int32 ret = RegionApi.mvpHeightWidthRatio(ref stSrcTmp, ref pHeight, ref pWidth, ref pRatio, ref num);

            if (ret == (int)ErrorInfoEnum.MVP_SYS_OK && num > 0)
            {
                height = new int[num];
                width = new int[num];
                ratio = new double[num];
                height = MarshalTool.MarshalPtrToStructArray<int>(pHeight, num).ToArray();
                width = MarshalTool.MarshalPtrToStructArray<int>(pWidth, num).ToArray();
                ratio = MarshalTool.MarshalPtrToStructArray<double>(pRatio, num).ToArray();
                ret = RegionApi.mvpClearRegionTuple(pHeight);
                ret = RegionApi.mvpClearRegionTuple(pWidth);
                ret = RegionApi.mvpClearRegionTuple(pRatio);
            }
            GC.KeepAlive(regSrc);
            regSrc.isDipose = false;
            return (ErrorInfoEnum)ret;
        }
        #endregion

        #region mvpGenCircle
        /// <summary>
        /// 创建带中心的圆
        /// </summary>
        /// <param name="regDst">区域，不判断合理性</param>
        /// <param name="row">行坐标</param>
        /// <param name="column">列坐标</param>
        /// <param name="radius">半径</param>
        /// <returns>状态码，具体状态码查询MvkRegionErrorCode</returns>
        public ErrorInfoEnum mvpGenCircle(ref MvpRegions regDst, Double[] row, Double[] column, Double[] radius)
        {
            // A null input array returns MVP_ERR_INPUT_NULL_POINTER before any struct is read.
            if (row == null || column == null || radius == null)
            {
                return ErrorInfoEnum.MVP_ERR_INPUT_NULL_POINTER;
            }

            if (row.Length < 1 || column.Length < 1 || radius.Length < 1)
            {
                return ErrorInfoEnum.MVP_ERR_INPUT_NULL_POINTER;
            }

            MvpRegionStruct stDstTmp = regDst.GetRegionStruct();

            // The three arrays are passed as element-0 references with row.Length as the circle
            // count, so column and radius are read against the row count.
            Int32 ret = RegionApi.mvpGenCircle(ref stDstTmp, ref row[0], ref column[0], ref radius[0], row.Length);
            regDst.Update(stDstTmp);

            return (ErrorInfoEnum)ret;
        }
        #endregion

        #region mvpGenEllipse
        /// <summary>
        /// 创建带中心的椭圆
        /// </summary>
        /// <param name="regDst">区域，不判断合理性</param>
        /// <param name="row">行坐标</param>
        /// <param name="column">列坐标</param>
        /// <param name="phi">dangle固定为0或90，表示绕X/Y轴旋转</param>
        /// <param name="radius1">行轴虚径</param>
        /// <param name="radius2">列轴虚径</param>
        /// <returns>状态码，具体状态码查询MvkRegionErrorCode</returns>
        public ErrorInfoEnum mvpGenEllipse(ref MvpRegions regDst, Double[] row, Double[] column, Double[] phi, Double[] radius1, Double[] radius2)
        {
            // The destination struct is read before the input checks, but that has no effect: an
            // early return skips the native call and the Update.
            MvpRegionStruct stDstTmp = regDst.GetRegionStruct();

            if (row == null || column == null || phi == null || radius1 == null || radius2 == null)
            {
                return ErrorInfoEnum.MVP_ERR_INPUT_NULL_POINTER;
            }

            if (row.Length < 1 || column.Length < 1 || phi.Length < 1 || radius1.Length < 1 || radius2.Length < 1)
            {
                return ErrorInfoEnum.MVP_ERR_INPUT_NULL_POINTER;
            }

            // Each of the five arrays goes as a reference to its first element, and row.Length
            // gives the ellipse count.
            Int32 ret = RegionApi.mvpGenEllipse(ref stDstTmp, ref row[0], ref column[0], ref phi[0], ref radius1[0],
                ref radius2[0], row.Length);
            regDst.Update(stDstTmp);
            return (ErrorInfoEnum)ret;
        }
        #endregion

        #region mvpSmallestCircle
        /// <summary>
        /// 获取区域的最小外接圆
        /// </summary>
        /// <param name="regSrc">原始区域，判断合理性</param>
        /// <param name="row">返回行坐标</param>
        /// <param name="column">返回列坐标</param>
        /// <param name="radius">半径</param>
        /// <returns>状态码，具体状态码查询MvkRegionErrorCode</returns>
        public ErrorInfoEnum mvpSmallestCircle(MvpRegions regSrc, ref Double[] row, ref Double[] column, ref Double[] radius)
        {
            MvpRegionStruct stSrcTmp = regSrc.GetRegionStruct();

            IntPtr pRow = IntPtr.Zero;
            IntPtr pColumn = IntPtr.Zero;
            IntPtr pRadius = IntPtr.Zero;
            int num = 0;

            row = new Double[0];
            column = new Double[0];
            radius = new Double[0];

            Int32 ret = RegionApi.mvpSmallestCircle(ref stSrcTmp, ref pRow, ref pColumn, ref pRadius, ref num);

            // Unlike most methods, no placeholder arrays are allocated inside the success branch.
            // The marshalled arrays replace the empty defaults directly.
            if (ret == (int)ErrorInfoEnum.MVP_SYS_OK && num > 0)
            {
                row = MarshalTool.MarshalPtrToStructArray<Double>(pRow, num).ToArray();
                column = MarshalTool.MarshalPtrToStructArray<Double>(pColumn, num).ToArray();
                radius = MarshalTool.MarshalPtrToStructArray<Double>(pRadius, num).ToArray();
                ret = RegionApi.mvpClearRegionTuple(pRow);
                ret = RegionApi.mvpClearRegionTuple(pColumn);
                ret = RegionApi.mvpClearRegionTuple(pRadius);
            }
            GC.KeepAlive(regSrc);
            regSrc.isDipose = false;
            return (ErrorInfoEnum)ret;
        }
        #endregion

        #region mvpInnerCircle
        /// <summary>
        /// 获取区域的最大内接圆
        /// </summary>
        /// <param name="regSrc">原始区域，判断合理性</param>
        /// <param name="row">返回行坐标</param>
        /// <param name="column">返回列坐标</param>
        /// <param name="radius">半径</param>
        /// <returns>状态码，具体状态码查询MvkRegionErrorCode</returns>
        public ErrorInfoEnum mvpInnerCircle(MvpRegions regSrc, ref Double[] row, ref Double[] column, ref Double[] radius)
        {
            MvpRegionStruct stSrcTmp = regSrc.GetRegionStruct();

            IntPtr pRow = IntPtr.Zero;
            IntPtr pColumn = IntPtr.Zero;
            IntPtr pRadius = IntPtr.Zero;

            int num = 0;

            row = new Double[0];
            column = new Double[0];
            radius = new Double[0];

            // The largest inscribed circle per result comes back as center row, center column and
            // radius buffers of length num.
            Int32 ret = RegionApi.mvpInnerCircle(ref stSrcTmp, ref pRow, ref pColumn, ref pRadius, ref num);

            if (ret == (int)ErrorInfoEnum.MVP_SYS_OK && num > 0)
            {
                row = MarshalTool.MarshalPtrToStructArray<Double>(pRow, num).ToArray();
                column = MarshalTool.MarshalPtrToStructArray<Double>(pColumn, num).ToArray();
                radius = MarshalTool.MarshalPtrToStructArray<Double>(pRadius, num).ToArray();
                ret = RegionApi.mvpClearRegionTuple(pRow);
                ret = RegionApi.mvpClearRegionTuple(pColumn);
                ret = RegionApi.mvpClearRegionTuple(pRadius);
            }
            GC.KeepAlive(regSrc);
            regSrc.isDipose = false;
            return (ErrorInfoEnum)ret;
        }
        #endregion

        #region mvpRegionFeatures
        /// <summary>
        /// 获取单一区域形状特征值
        /// </summary>
        /// <param name="regSrc">原始区域，判断合理性</param>
        /// <param name="value">计算得到的数值</param>
        /// <param name="features">区域形状特征 1 area;  2 row; 3 column; 4 upper_left_row; 5 upper_left_column; 6 lower_right_row; 7 lower_left_column; 8 width; 9 height; 10 circularity; 11 row_width_ratio; 12 euler_number;</param>
        /// <returns>状态码，具体状态码查询MvkRegionErrorCode</returns>
        public ErrorInfoEnum mvpRegionFeatures(MvpRegions regSrc, ERegionType features, ref Double[] value)
        {
            MvpRegionStruct srcTemp = regSrc.GetRegionStruct();
            IntPtr valueFea = IntPtr.Zero;
            int valueNum = 0;

            // The single feature is wrapped in a one-element Int32 array, so this overload can
            // share the native entry point used by the array overload.
            Int32[] featureArray = new Int32[1];
            featureArray[0] = (Int32)features;

            // MarshalTool copies the one-element array into an unmanaged block. The pointer is
            // passed to the native call and freed with Marshal.FreeHGlobal at the end.
            IntPtr featurePtr = MarshalTool.MarshalStructArrayToPtr(featureArray, 1);

            value = new double[0];

            // The feature count is fixed at 1. valueNum is the number of values the native call
            // returns, which is not limited to one.
            Int32 ret = RegionApi.mvpRegionFeatures(ref srcTemp, featurePtr, 1, ref valueFea, ref valueNum);

            if (ret == (int)ErrorInfoEnum.MVP_SYS_OK && valueNum > 0)
            {
                if (valueNum != 0)
                {
                    value = MarshalTool.MarshalPtrToStructArray<Double>(valueFea, valueNum).ToArray();
                    ret = RegionApi.mvpClearRegionTuple(valueFea);
                }
            }
            // The feature block is freed on both the success and the failure path, because this
            // line follows the result check.
            Marshal.FreeHGlobal(featurePtr);
            GC.KeepAlive(regSrc);
            regSrc.isDipose = false;
            return (ErrorInfoEnum)ret;
        }

        /// <summary>
        /// 获取单一区域形状特征值
        /// </summary>
        /// <param name="regSrc">原始区域，判断合理性</param>
        /// <param name="value">计算得到的数值</param>
        /// <param name="features">区域形状特征 1 area;  2 row; 3 column; 4 upper_left_row; 5 upper_left_column; 6 lower_right_row; 7 lower_left_column; 8 width; 9 height; 10 circularity; 11 row_width_ratio; 12 euler_number;</param>
        /// <returns>状态码，具体状态码查询MvkRegionErrorCode</returns>
        public ErrorInfoEnum mvpRegionFeatures(MvpRegions regSrc, ERegionType[] features, ref Double[] value)
        {
            // Null or empty feature lists return MVP_ERR_INPUT_CONTROL_VALUE before any unmanaged
            // memory is allocated.
            if (features == null || features.Length < 1)
            {
                return ErrorInfoEnum.MVP_ERR_INPUT_CONTROL_VALUE;
            }

            MvpRegionStruct srcTemp = regSrc.GetRegionStruct();
            IntPtr valueFea = IntPtr.Zero;
            int valueNum = 0;

            // The enum values are copied into an Int32 array in the caller's order, and that array
            // is marshalled into one unmanaged block.
            Int32[] featureArray = new Int32[features.Length];
            for (int i = 0; i < features.Length; ++i)
            {
                featureArray[i] = (Int32)(features[i]);
            }

            IntPtr featurePtr = MarshalTool.MarshalStructArrayToPtr(featureArray, features.Length);

            value = new double[0];

            // features.Length is passed as the feature count. The returned value array holds
            // valueNum doubles, however the native side lays them out.
            Int32 ret = RegionApi.mvpRegionFeatures(ref srcTemp, featurePtr, features.Length, ref valueFea, ref valueNum);

            if (ret == (int)ErrorInfoEnum.MVP_SYS_OK && valueNum > 0)
            {
                if (valueNum != 0)
                {
                    value = MarshalTool.MarshalPtrToStructArray<Double>(valueFea, valueNum).ToArray();
                    ret = RegionApi.mvpClearRegionTuple(valueFea);
                }
            }
            Marshal.FreeHGlobal(featurePtr);
            GC.KeepAlive(regSrc);
            regSrc.isDipose = false;
            return (ErrorInfoEnum)ret;
        }
        #endregion

        #region mvpConcatRegion
        /// <summary>
        /// 区域两两之间连接
        /// </summary>
        /// <param name="regSrc1">原始区域1，判断合理性</param>
        /// <param name="regSrc2">原始区域2，判断合理性</param>
        /// <param name="regConcat">连接后的区域</param>
        /// <returns>状态码，具体状态码查询MvkRegionErrorCode</returns>
        public ErrorInfoEnum mvpConcatRegion(MvpRegions regSrc1, MvpRegions regSrc2, ref MvpRegions regConcat)
        {
            MvpRegionStruct src1Temp = regSrc1.GetRegionStruct();
            MvpRegionStruct src2Temp = regSrc2.GetRegionStruct();
            MvpRegionStruct dstTemp = regConcat.GetRegionStruct();

            // Both inputs are read and the joined result is written into regConcat. The inputs
            // themselves are not written back.
            Int32 ret = RegionApi.mvpConcatRegion(ref src1Temp, ref src2Temp, ref dstTemp);

            regConcat.Update(dstTemp);
            GC.KeepAlive(regSrc1);
            GC.KeepAlive(regSrc2);
            regSrc1.isDipose = false;
            regSrc2.isDipose = false;
            return (ErrorInfoEnum)ret;
        }
        #endregion

        #region mvpDilationCircle
        /// <summary>
        /// 区域的圆形膨胀
        /// </summary>
        /// <param name="regSrc">原始区域</param>
        /// <param name="regDst">膨胀后的区域</param>
        /// <param name="radius">膨胀的半径，有效值[>0.5]</param>
        /// <returns>状态码，具体状态码查询MvkRegionErrorCode</returns>
        public ErrorInfoEnum mvpDilationCircle(MvpRegions regSrc, ref MvpRegions regDst, float radius)
        {
            int ret = -1;

            MvpRegionStruct srcTemp = regSrc.GetRegionStruct();
            MvpRegionStruct dstTemp = regDst.GetRegionStruct();

            // radius is a float. The documented valid range, above 0.5, is not checked in this
            // method.
            ret = RegionApi.mvpDilationCircle(ref srcTemp, ref dstTemp, radius);
            regDst.Update(dstTemp);

            GC.KeepAlive(regSrc);
            regSrc.isDipose = false;
            return (ErrorInfoEnum)ret;
        }
        #endregion

        #region mvpErosionCircle
        /// <summary>
        /// 区域的圆形腐蚀
        /// </summary>
        /// <param name="regSrc">原始区域</param>
        /// <param name="regDst">腐蚀后的区域</param>
        /// <param name="radius">腐蚀的半径，有效值[>0.5]</param>
        /// <returns>状态码，具体状态码查询MvkRegionErrorCode</returns>
        public ErrorInfoEnum mvpErosionCircle(MvpRegions regSrc, ref MvpRegions regDst, float radius)
        {
            int ret = -1;

            MvpRegionStruct srcTemp = regSrc.GetRegionStruct();
            MvpRegionStruct dstTemp = regDst.GetRegionStruct();

            // Erosion takes the same float radius as dilation, and the documented range is again
            // left unchecked here.
            ret = RegionApi.mvpErosionCircle(ref srcTemp, ref dstTemp, radius);
            regDst.Update(dstTemp);

            GC.KeepAlive(regSrc);
            regSrc.isDipose = false;
            return (ErrorInfoEnum)ret;
        }
        #endregion

        #region mvpOpeningCircle
        /// <summary>
        /// 区域的圆形的形态学开运算
        /// </summary>
        /// <param name="regSrc">原始区域，判断合理性</param>
        /// <param name="regDst">开运算后得到的区域</param>
        /// <param name="radius">开运算的半径，有效值[>0.5]</param>
        /// <returns>状态码，具体状态码查询MvkRegionErrorCode</returns>
        public ErrorInfoEnum mvpOpeningCircle(MvpRegions regSrc, ref MvpRegions regDst, float radius)
        {
            int ret = -1;

            MvpRegionStruct srcTemp = regSrc.GetRegionStruct();
            MvpRegionStruct dstTemp = regDst.GetRegionStruct();

            // The opening radius follows the same float convention. The result goes to regDst
            // through Update.
            ret = RegionApi.mvpOpeningCircle(ref srcTemp, ref dstTemp, radius);
            regDst.Update(dstTemp);

            GC.KeepAlive(regSrc);
            regSrc.isDipose = false;
            return (ErrorInfoEnum)ret;
        }
        #endregion

        #region mvpClosingCircle
        /// <summary>
        /// 区域的圆形的形态学闭运算
        /// </summary>
        /// <param name="regSrc">原始区域，判断合理性</param>
        /// <param name="regDst">转换后的区域</param>
        /// <param name="radius">区域的圆形的形态学闭运算半径，有效值[>0.5]</param>
        /// <returns>状态码，具体状态码查询MvkRegionErrorCode</returns>
        public ErrorInfoEnum mvpClosingCircle(MvpRegions regSrc, ref MvpRegions regDst, float radius)
        {
            int ret = -1;

            MvpRegionStruct srcTemp = regSrc.GetRegionStruct();
            MvpRegionStruct dstTemp = regDst.GetRegionStruct();

            // The closing uses the same radius rule as the other circular morphology calls.
            ret = RegionApi.mvpClosingCircle(ref srcTemp, ref dstTemp, radius);
            regDst.Update(dstTemp);

            GC.KeepAlive(regSrc);
            regSrc.isDipose = false;
            return (ErrorInfoEnum)ret;
        }
        #endregion

        #region mvpDilationRectangle1
        /// <summary>
        /// 区域的矩形膨胀
        /// </summary>
        /// <param name="regSrc">原始区域</param>
        /// <param name="regDst">膨胀后的区域</param>
        /// <param name="sWidth">膨胀的宽度，有效值[>0.5]</param>
        /// <param name="sHeight">膨胀的高度，有效值[>0.5]</param>
        /// <returns>状态码，具体状态码查询MvkRegionErrorCode</returns>
        public ErrorInfoEnum mvpDilationRectangle1(MvpRegions regSrc, ref MvpRegions regDst, int sWidth, int sHeight)
        {
            int ret = -1;

            MvpRegionStruct srcTemp = regSrc.GetRegionStruct();
            MvpRegionStruct dstTemp = regDst.GetRegionStruct();

            // sWidth and sHeight are integers, so the documented lower bound of 0.5 means a size
            // of at least 1 in practice.
            ret = RegionApi.mvpDilationRectangle1(ref srcTemp, ref dstTemp, sWidth, sHeight);
            regDst.Update(dstTemp);

            GC.KeepAlive(regSrc);
            regSrc.isDipose = false;
            return (ErrorInfoEnum)ret;
        }
        #endregion

        #region mvpErosionRectangle1
        /// <summary>
        /// 区域的矩形腐蚀
        /// </summary>
        /// <param name="regSrc">原始区域</param>
        /// <param name="regDst">腐蚀后的区域</param>
        /// <param name="sWidth">腐蚀的矩形宽度，有效值[>0.5]</param>
        /// <param name="sHeight">腐蚀的矩形高度，有效值[>0.5]</param>
        /// <returns>状态码，具体状态码查询MvkRegionErrorCode</returns>
        public ErrorInfoEnum mvpErosionRectangle1(MvpRegions regSrc, ref MvpRegions regDst, int sWidth, int sHeight)
        {
            int ret = -1;

            MvpRegionStruct srcTemp = regSrc.GetRegionStruct();
            MvpRegionStruct dstTemp = regDst.GetRegionStruct();

            // The rectangle erosion takes integer sizes, as the dilation does, and writes its
            // result through the usual Update.
            ret = RegionApi.mvpErosionRectangle1(ref srcTemp, ref dstTemp, sWidth, sHeight);
            regDst.Update(dstTemp);

            GC.KeepAlive(regSrc);
            regSrc.isDipose = false;
            return (ErrorInfoEnum)ret;
        }
        #endregion

        #region mvpOpeningRectangle1
        /// <summary>
        /// 区域的矩形开运算
        /// </summary>
        /// <param name="regSrc">原始区域，判断合理性</param>
        /// <param name="regDst">开运算后得到的区域</param>
        /// <param name="sWidth">开运算的宽度，有效值[>0.5]</param>
        /// <param name="sHeight">开运算的高度，有效值[>0.5]</param>
        /// <returns>状态码，具体状态码查询MvkRegionErrorCode</returns>
        public ErrorInfoEnum mvpOpeningRectangle1(MvpRegions regSrc, ref MvpRegions regDst, int sWidth, int sHeight)
        {
            int ret = -1;

            MvpRegionStruct srcTemp = regSrc.GetRegionStruct();
            MvpRegionStruct dstTemp = regDst.GetRegionStruct();

            // The rectangle opening takes the same integer width and height.
            ret = RegionApi.mvpOpeningRectangle1(ref srcTemp, ref dstTemp, sWidth, sHeight);
            regDst.Update(dstTemp);

            GC.KeepAlive(regSrc);
            regSrc.isDipose = false;
            return (ErrorInfoEnum)ret;
        }
        #endregion

        #region mvpClosingRectangle1
        /// <summary>
        /// 区域的矩形闭运算
        /// </summary>
        /// <param name="regSrc">原始区域</param>
        /// <param name="regDst">转换后的区域</param>
        /// <param name="sWidth">区域的矩形开运算闭运算宽度，有效值[>0.5]</param>
        /// <param name="sHeight">区域的矩形开运算闭运算高度，有效值[>0.5]</param>
        /// <returns>状态码，具体状态码查询MvkRegionErrorCode</returns>
        public ErrorInfoEnum mvpClosingRectangle1(MvpRegions regSrc, ref MvpRegions regDst, int sWidth, int sHeight)
        {
            int ret = -1;

            MvpRegionStruct srcTemp = regSrc.GetRegionStruct();
            MvpRegionStruct dstTemp = regDst.GetRegionStruct();

            // The rectangle closing takes the same integer sizes and the same source-release steps
            // as the other morphology calls.
            ret = RegionApi.mvpClosingRectangle1(ref srcTemp, ref dstTemp, sWidth, sHeight);
            regDst.Update(dstTemp);

            GC.KeepAlive(regSrc);
            regSrc.isDipose = false;
            return (ErrorInfoEnum)ret;
        }
        #endregion

        #region mvpThresholdDomain
        /// <summary>
        /// 利用阈值进行分割图像
        /// </summary>
        /// <param name="image">输入图像</param>
        /// <param name="domain">输入阈值区域（可选）</param>
        /// <param name="regDst">分割区域</param>
        /// <param name="minGray">最小阈值</param>
        /// <param name="maxGray">最大阈值</param>
        /// <returns>状态码，具体状态码查询MvkRegionErrorCode</returns>
        public ErrorInfoEnum mvpThresholdDomain(MvpImage image, MvpRegions domain, ref MvpRegions regDst, int minGray, int maxGray)
        {
            // A null domain is replaced by a newly constructed MvpRegions, so an optional domain
            // always has a struct to marshal.
            if (domain == null)
            {
                domain = new MvpRegions();
            }

            IntPtr pDomain;
            int ret = -1;
            MvpRegionStruct stDstTmp = regDst.GetRegionStruct();
            MvpRegionStruct dTmp = domain.GetRegionStruct();
            // The domain struct is marshalled into an unmanaged block and passed as a pointer,
            // while the image and destination structs go by reference.
            pDomain = MarshalTool.MarshalStructureToPtr(dTmp);
            MvpImageStruct imgTmp = image.GetImageStruct();

            // minGray and maxGray are passed as integers and bound the gray values selected from
            // image.
            ret = RegionApi.mvpThresholdDomain(ref imgTmp, pDomain, ref stDstTmp, minGray, maxGray);

            // The domain block is freed right after the call, before the image and region Updates,
            // because it is no longer needed once the call returns.
            Marshal.FreeHGlobal(pDomain);
            image.Update(imgTmp);
            regDst.Update(stDstTmp);
            // The domain is the source kept alive and reset here, including the wrapper created
            // locally when null was passed.
            GC.KeepAlive(domain);
            domain.isDipose = false;
            return (ErrorInfoEnum)ret;
        }
        #endregion

        #region mvpCreateRegionHandle
        /// <summary>
        /// 创建区域结构体
        /// 该接口已弃用，新功能通过内存管理类实现，尽量避免使用
        /// </summary>
        /// <param name="imgWidth">图像宽</param>
        /// <param name="imgHeight">图像高</param>
        /// <returns>区域结构体的操作句柄IntPtr</returns>
        [Obsolete("该接口已弃用")]
        public IntPtr mvpCreateRegionHandle(int imgWidth, int imgHeight)
        {
            // This stub allocates nothing and always returns IntPtr.Zero.
            return IntPtr.Zero;
        }
        #endregion

        #region mvpReleaseRegionHandle
        /// <summary>
        /// 清理区域结构体
        /// 该接口已弃用，新功能通过内存管理类实现，尽量避免使用
        /// </summary>
        /// <param name="handle">区域结构体的操作句柄IntPtr</param>
        /// <returns>状态码，具体状态码查询MvkRegionErrorCode</returns>
        [Obsolete("该接口已弃用")]
        private ErrorInfoEnum mvpReleaseRegionHandle(ref IntPtr handle)
        {
            // This stub does not touch handle and always reports MVP_SYS_OK.
            return ErrorInfoEnum.MVP_SYS_OK;
        }
        #endregion

        #region mvpResetRegionHandle
        /// <summary>
        /// 清理并重置区域结构体
        /// 该接口已弃用，新功能通过内存管理类实现，尽量避免使用
        /// </summary>
        /// <param name="handle">区域结构体的操作句柄IntPtr</param>
        /// <returns>状态码，具体状态码查询MvkRegionErrorCode</returns>
        [Obsolete("该接口已弃用")]
        public ErrorInfoEnum mvpResetRegionHandle(IntPtr handle)
        {
            // This stub returns MVP_SYS_OK without using handle.
            return ErrorInfoEnum.MVP_SYS_OK;
        }
        #endregion

        #region mvpCreateEmptyRegion
        /// <summary>
        /// 创建一个新的空区域对象
        /// </summary>
        /// <param name="regObj">需要操作的区域对象</param>
        /// <returns>状态码，具体状态码查询MvkRegionErrorCode</returns>
        public ErrorInfoEnum mvpCreateEmptyRegion(ref MvpRegions regObj)
        {
            MvpRegionStruct stTmp = regObj.GetRegionStruct();
            // The struct is passed by reference so the native call can initialize an empty region
            // in it. Update then stores that state in regObj.
            int ret = RegionApi.mvpCreateEmptyRegion(ref stTmp);
            regObj.Update(stTmp);
            return (ErrorInfoEnum)ret;
        }
        #endregion

        #region mvpVarThresholdDomain
        /// <summary>
        /// 方差阈值分割算法 方差阈值一般稍微小些。如果对比度不够，可以再减小方差阈值
        /// </summary>
        /// <param name="image">输入图片，要求单通道</param>
        /// <param name="domain">输入的感兴趣区域，可选</param>
        /// <param name="regDst">分割出来的区域</param>
        /// <param name="maskWidth">方差窗口宽度,此参数默认为5</param>
        /// <param name="maskHeight">方差窗口高度,此参数默认为5</param>
        /// <param name="stdDevScale">方差阈值比例因子（单位为sigma*10）。提取图像的多少倍方差，这个参数越大，选出的区域越小，此参数默认20</param>
        /// <param name="absThreshold">提取图像的最小方差, 提取图像大于阈值的方差，针对图像比较平坦（方差小，对比度低）的情况，增大方差阈值，此参数最好5</param>
        /// <param name="lightOrDark">light 提取比背景色亮的区域； dark 提取比背景色暗的区域</param>
        /// <returns>状态码，具体状态码查询MvkVisionErrorCode</returns>
        public ErrorInfoEnum mvpVarThresholdDomain(ref MvpImage image, MvpRegions domain, ref MvpRegions regDst,
                                                   int maskWidth, int maskHeight, double stdDevScale, int absThreshold,
                                                   ESeparateLighType lightOrDark)
        {
            // A missing domain is replaced by an empty MvpRegions, matching mvpThresholdDomain.
            if (domain == null)
            {
                domain = new MvpRegions();
            }

            IntPtr pdomain;
            MvpRegionStruct stDstTmp = regDst.GetRegionStruct();
            MvpRegionStruct stTemp = domain.GetRegionStruct();
            pdomain = MarshalTool.MarshalStructureToPtr(stTemp);

            Int32 ret = -1;
            MvpImageStruct imageTmp = image.GetImageStruct();
            // Per the documented units, stdDevScale is sigma times 10, so the default 20 means two
            // standard deviations. absThreshold and the light/dark choice are passed as ints.
            ret = RegionApi.mvpVarThresholdDomain(ref imageTmp, pdomain, ref stDstTmp,
                                                    maskWidth, maskHeight, stdDevScale, absThreshold, (int)lightOrDark);
            regDst.Update(stDstTmp);
            image.Update(imageTmp);

            // The domain block is freed after both Updates here. The placement is safe because the
            // native call has already returned.
            Marshal.FreeHGlobal(pdomain);
            GC.KeepAlive(domain);
            domain.isDipose = false;
            return (ErrorInfoEnum)ret;
        }
        #endregion

        #region mvpLocalThresholdDomain
        /// <summary>
        /// 局部阈值分割算法
        /// 函数内部以 maskWidth * maskHeight 为窗口，以窗口的均值作为真正的阈值进行门限分割
        /// </summary>
        /// <param name="image">输入图片，要求单通道</param>
        /// <param name="domain">输入的感兴趣区域，可选</param>
        /// <param name="regDst">分割出来的区域</param>
        /// <param name="maskWidth">分割窗口宽度</param>
        /// <param name="maskHeight">分割窗口高度</param>
        /// <param name="stdDevScale">方差阈值比例因子（单位为sigma*10）。提取图像的多少倍方差，这个参数越大，选出的区域越小</param>
        /// <param name="lightOrDark">light 提取比背景色亮的区域； dark 提取比背景色暗的区域</param>
        /// <returns>状态码，具体状态码查询MvkVisionErrorCode</returns>
        public ErrorInfoEnum mvpLocalThresholdDomain(MvpImage image, MvpRegions domain, ref MvpRegions regDst,
                                                     int maskWidth, int maskHeight, double stdDevScale, ESeparateLighType lightOrDark)
        {
            if (domain == null)
            {
                domain = new MvpRegions();
            }

            IntPtr pdomain;
            int ret = -1;
            MvpRegionStruct stTemp = domain.GetRegionStruct();
            MvpRegionStruct stDstTmp = regDst.GetRegionStruct();
            pdomain = MarshalTool.MarshalStructureToPtr(stTemp);

            MvpImageStruct imgTmp = image.GetImageStruct();
            // The local threshold is taken over a maskWidth by maskHeight window. lightOrDark is
            // cast to int for the native selector.
            ret = RegionApi.mvpLocalThresholdDomain(ref imgTmp, pdomain, ref stDstTmp, maskWidth, maskHeight, stdDevScale, (int)lightOrDark);
            image.Update(imgTmp);
            regDst.Update(stDstTmp);

            Marshal.FreeHGlobal(pdomain);
            GC.KeepAlive(domain);
            domain.isDipose = false;
            return (ErrorInfoEnum)ret;
        }
        #endregion

        #region mvpDynThresholdDomain
        /// <summary>
        /// 动态或探测阈值分割算法
        /// 通过一阶低通滤波器获取阈值
        /// </summary>
        /// <param name="imgOrig">输入图片，要求单通道</param>
        /// <param name="imgThreshold">低通滤波生成的图片</param>
        /// <param name="domain">输入的感兴趣区域，可选</param>
        /// <param name="regDst">分割出来的区域</param>
        /// <param name="offset">偏移量（经过低通滤波，向上和向下一定偏移后的像素作为阈值）</param>
        /// <param name="lightOrDark">light 提取比背景色亮的区域； dark 提取比背景色暗的区域</param>
        /// <returns>状态码，具体状态码查询MvkVisionErrorCode</returns>
        public ErrorInfoEnum mvpDynThresholdDomain(MvpImage imgOrig, MvpImage imgThreshold, MvpRegions domain, ref MvpRegions regDst,
                                                    int offset, ESeparateLighType lightOrDark)
        {
            if (domain == null)
            {
                domain = new MvpRegions();
            }
            int ret = -1;
            IntPtr pdomain;
            MvpRegionStruct stTemp = domain.GetRegionStruct();
            MvpRegionStruct stDstTmp = regDst.GetRegionStruct();
            pdomain = MarshalTool.MarshalStructureToPtr(stTemp);

            MvpImageStruct oImgTmp = imgOrig.GetImageStruct();
            MvpImageStruct tImgTmp = imgThreshold.GetImageStruct();
            // Both images go by reference: imgOrig supplies the gray values and imgThreshold the
            // low-pass reference. offset shifts that reference before the comparison.
            ret = RegionApi.mvpDynThresholdDomain(ref oImgTmp, ref tImgTmp, pdomain, ref stDstTmp, offset, (int)lightOrDark);
            regDst.Update(stDstTmp);
            // Both image wrappers are refreshed after the region, since each struct was passed by
            // reference.
            imgOrig.Update(oImgTmp);
            imgThreshold.Update(tImgTmp);

            Marshal.FreeHGlobal(pdomain);
            GC.KeepAlive(domain);
            domain.isDipose = false;
            return (ErrorInfoEnum)ret;
        }
        #endregion

        #region mvpBinThresholdDomain
        /// <summary>
        /// 二值图自身阈值分割算法
        /// </summary>
        /// <param name="image">输入图片，单通道</param>
        /// <param name="domain">输入的感兴趣区域，可选，类型regions</param>
        /// <param name="regDst">分割出来的区域</param>
        /// <returns>状态码，具体状态码查询MvkVisionErrorCode</returns>
        public ErrorInfoEnum mvpBinThresholdDomain(MvpImage image, MvpRegions domain, ref MvpRegions regDst)
        {
            if (domain == null)
            {
                domain = new MvpRegions();
            }

            int ret = -1;
            IntPtr pdomain;
            MvpRegionStruct stTemp = domain.GetRegionStruct();
            MvpRegionStruct stDstTmp = regDst.GetRegionStruct();
            pdomain = MarshalTool.MarshalStructureToPtr(stTemp);

            MvpImageStruct imgTmp = image.GetImageStruct();
            // Only the image, the optional domain pointer and the destination are passed. There
            // are no threshold parameters.
            ret = RegionApi.mvpBinThresholdDomain(ref imgTmp, pdomain, ref stDstTmp);
            regDst.Update(stDstTmp);
            image.Update(imgTmp);

            Marshal.FreeHGlobal(pdomain);
            GC.KeepAlive(domain);
            domain.isDipose = false;
            return (ErrorInfoEnum)ret;
        }
        #endregion

        #region mvpBinaryThresholdDomain
        /// <summary>
        /// 最大类间方差分割法，即Otsu分割算法
        /// 算法原理自动选取一个阈值（最大类间方差法，即Otsu分割算法)
        /// </summary>
        /// <param name="image">输入图片，单通道</param>
        /// <param name="domain">输入的感兴趣区域，可选，类型regions</param>
        /// <param name="regDst">分割出来的区域</param>
        /// <param name="lightOrDark">light 提取比背景色亮的区域，即目标的灰度值比背景色高； dark 提取比背景色暗的区域，即目标的灰度值比背景色低</param>
        /// <param name="usedThreshold">自动选取的阈值</param>
        /// <returns>状态码，具体状态码查询MvkVisionErrorCode</returns>
        public ErrorInfoEnum mvpBinaryThresholdDomain(MvpImage image, MvpRegions domain, ref MvpRegions regDst,
                                                     ESeparatemethodType method, ESeparateLighType lightOrDark, ref int usedThreshold)
        {
            if (domain == null)
            {
                domain = new MvpRegions();
            }
            int ret = -1;
            IntPtr pdomain;
            MvpRegionStruct stTemp = domain.GetRegionStruct();
            MvpRegionStruct stDstTmp = regDst.GetRegionStruct();
            pdomain = MarshalTool.MarshalStructureToPtr(stTemp);

            MvpImageStruct imgTmp = image.GetImageStruct();
            // method and lightOrDark are cast to int. usedThreshold is the caller's ref variable,
            // which the native call fills with the threshold it picked.
            ret = RegionApi.mvpBinaryThresholdDomain(ref imgTmp, pdomain, ref stDstTmp, (int)method, (int)lightOrDark, ref usedThreshold);
            regDst.Update(stDstTmp);
            image.Update(imgTmp);

            Marshal.FreeHGlobal(pdomain);
            GC.KeepAlive(domain);
            domain.isDipose = false;
            return (ErrorInfoEnum)ret;
        }
        #endregion

        #region mvpClearRegion
        /// <summary>
        /// 清理区域指针内存
        /// 现对接口进行简化，不需要此类接口
        /// </summary>
        /// <param name="regObj">原始区域</param>
        /// <returns>状态码，具体状态码查询MvkRegionErrorCode</returns>
        [Obsolete("该接口已弃用")]
        public ErrorInfoEnum mvpClearRegion(MvpRegions regObj)
        {
            // This stub ignores regObj and always returns MVP_SYS_OK.
            return ErrorInfoEnum.MVP_SYS_OK;
        }
        #endregion

        #region mvpCountRegion
        /// <summary>
        /// 计算不连通的个数
        /// </summary>
        /// <param name="regSrc">原始区域，不判断合理性</param>
        /// <param name="number">返回连通区域的个数</param>
        /// <returns>状态码，具体状态码查询MvkRegionErrorCode</returns>
        public ErrorInfoEnum mvpCountRegion(MvpRegions regSrc, ref int number)
        {
            MvpRegionStruct srcTemp = regSrc.GetRegionStruct();
            // number is the caller's ref variable and is written directly, with no native buffer
            // to release.
            Int32 ret = RegionApi.mvpCountRegion(ref srcTemp, ref number);

            GC.KeepAlive(regSrc);
            regSrc.isDipose = false;
            return (ErrorInfoEnum)ret;
        }
        #endregion

        #region mvpEllipticAxis
        /// <summary>
        /// 计算区域的惯性椭圆特征
        /// </summary>
        /// <param name="regSrc">原始区域，不判断合理性</param>
        /// <param name="ra">返回惯性椭圆特征tuple类型的长轴</param>
        /// <param name="rb">返回惯性椭圆特征tuple类型的短轴</param>
        /// <param name="phi">返回惯性椭圆的角度</param>
        /// <returns>状态码，具体状态码查询MvkRegionErrorCode</returns>
        public ErrorInfoEnum mvpEllipticAxis(MvpRegions regSrc, ref Double[] ra, ref Double[] rb, ref Double[] phi)
        {
            IntPtr pra = IntPtr.Zero;
            IntPtr prb = IntPtr.Zero;
            IntPtr pphi = IntPtr.Zero;
            int num = 0;

            MvpRegionStruct srcTemp = regSrc.GetRegionStruct();

            ra = new Double[0];
            rb = new Double[0];
            phi = new Double[0];

            // The axis lengths ra and rb and the angle phi come back as three parallel double
            // buffers with one shared count.
            Int32 ret = RegionApi.mvpEllipticAxis(ref srcTemp, ref pra, ref prb, ref pphi, ref num);

            if (ret == (int)ErrorInfoEnum.MVP_SYS_OK && num > 0)
            {
                ra = new Double[num];
                rb = new Double[num];
                phi = new Double[num];

                ra = MarshalTool.MarshalPtrToStructArray<Double>(pra, num).ToArray();
                rb = MarshalTool.MarshalPtrToStructArray<Double>(prb, num).ToArray();
                phi = MarshalTool.MarshalPtrToStructArray<Double>(pphi, num).ToArray();

                ret = RegionApi.mvpClearRegionTuple(pra);
                ret = RegionApi.mvpClearRegionTuple(prb);
                ret = RegionApi.mvpClearRegionTuple(pphi);
            }
            GC.KeepAlive(regSrc);
            regSrc.isDipose = false;
            return (ErrorInfoEnum)ret;
        }
        #endregion

        #region mvpEccentricity
        /// <summary>
        /// 区域的形状特征
        /// </summary>
        /// <param name="regSrc">原始区域，不判断合理性</param>
        /// <param name="anisometry">返回区域的形状特征tuple类型的区域大小比</param>
        /// <param name="bulkiness">返回区域的形状特征tuple类型的区域的膨胀度</param>
        /// <param name="structureFactor">返回区域的形状特征tuple类型的区域的结构系数</param>
        /// <returns>状态码，具体状态码查询MvkRegionErrorCode</returns>
        public ErrorInfoEnum mvpEccentricity(MvpRegions regSrc, ref Double[] anisometry, ref Double[] bulkiness, ref Double[] structureFactor)
        {
            IntPtr pAnisometry = IntPtr.Zero;
            IntPtr pBulkiness = IntPtr.Zero;
            IntPtr pStructureFactor = IntPtr.Zero;
            int num = 0;

            MvpRegionStruct srcTemp = regSrc.GetRegionStruct();

            anisometry = new Double[0];
            bulkiness = new Double[0];
            structureFactor = new Double[0];

            // Anisometry, bulkiness and structure factor are returned as three double buffers of
            // length num.
            Int32 ret = RegionApi.mvpEccentricity(ref srcTemp, ref pAnisometry, ref pBulkiness, ref pStructureFactor, ref num);

            if (ret == (int)ErrorInfoEnum.MVP_SYS_OK && num > 0)
            {
                anisometry = new Double[num];
                bulkiness = new Double[num];
                structureFactor = new Double[num];

                anisometry = MarshalTool.MarshalPtrToStructArray<Double>(pAnisometry, num).ToArray();
                bulkiness = MarshalTool.MarshalPtrToStructArray<Double>(pBulkiness, num).ToArray();
                structureFactor = MarshalTool.MarshalPtrToStructArray<Double>(pStructureFactor, num).ToArray();

                ret = RegionApi.mvpClearRegionTuple(pAnisometry);
                ret = RegionApi.mvpClearRegionTuple(pBulkiness);
                ret = RegionApi.mvpClearRegionTuple(pStructureFactor);
            }
            GC.KeepAlive(regSrc);
            regSrc.isDipose = false;
            return (ErrorInfoEnum)ret;
        }
        #endregion

        #region mvpRoundness
        /// <summary>
        /// 区域的形状特征
        /// </summary>
        /// <param name="regSrc">原始区域，不判断合理性</param>
        /// <param name="distance">返回tuple类型的区域重心到与最小外接圆圆心之间的平均距离</param>
        /// <param name="sigma">返回tuple类型的区域重心到与最小外接圆圆心之间的平均距离的方差</param>
        /// <param name="roundnesss">返回tuple类型的圆度大小</param>
        /// <param name="sides">返回tuple类型区域的多变形的形状特征</param>
        /// <returns>状态码，具体状态码查询MvkRegionErrorCode</returns>
        public ErrorInfoEnum mvpRoundness(MvpRegions regSrc, ref Double[] distance, ref Double[] sigma, ref Double[] roundnesss, ref Double[] sides)
        {
            IntPtr pDistance = IntPtr.Zero;
            IntPtr pSigma = IntPtr.Zero;
            IntPtr pRoundness = IntPtr.Zero;
            IntPtr pSides = IntPtr.Zero;
            int num = 0;

            MvpRegionStruct srcTemp = regSrc.GetRegionStruct();

            distance = new Double[0];
            sigma = new Double[0];
            roundnesss = new Double[0];
            sides = new Double[0];

            // Four double buffers come back, and their releases overwrite ret in turn, ending with
            // pSides.
            Int32 ret = RegionApi.mvpRoundness(ref srcTemp, ref pDistance, ref pSigma, ref pRoundness, ref pSides, ref num);

            if (ret == (int)ErrorInfoEnum.MVP_SYS_OK && num > 0)
            {
                distance = new Double[num];
                sigma = new Double[num];
                roundnesss = new Double[num];
                sides = new Double[num];

                distance = MarshalTool.MarshalPtrToStructArray<Double>(pDistance, num).ToArray();
                sigma = MarshalTool.MarshalPtrToStructArray<Double>(pSigma, num).ToArray();
                roundnesss = MarshalTool.MarshalPtrToStructArray<Double>(pRoundness, num).ToArray();
                sides = MarshalTool.MarshalPtrToStructArray<Double>(pSides, num).ToArray();

                ret = RegionApi.mvpClearRegionTuple(pDistance);
                ret = RegionApi.mvpClearRegionTuple(pSigma);
                ret = RegionApi.mvpClearRegionTuple(pRoundness);
                ret = RegionApi.mvpClearRegionTuple(pSides);
            }
            GC.KeepAlive(regSrc);
            regSrc.isDipose = false;
            return (ErrorInfoEnum)ret;
        }
        #endregion

        #region mvpConnectAndHoles
        /// <summary>
        /// 区域中的空洞检测和连通现象
        /// </summary>
        /// <param name="regSrc">原始区域，不判断合理性</param>
        /// <param name="numConnected">返回tuple类型的连通区域个数</param>
        /// <param name="numHoles">返回tuple类型的空洞数</param>
        /// <returns>状态码，具体状态码查询MvkRegionErrorCode</returns>
        public ErrorInfoEnum mvpConnectAndHoles(MvpRegions regSrc, ref Int32[] numConnected, ref Int32[] numHoles)
        {
            IntPtr pNumConnected = IntPtr.Zero;
            IntPtr pNumHoles = IntPtr.Zero;
            int num = 0;

            MvpRegionStruct srcTemp = regSrc.GetRegionStruct();

            numConnected = new Int32[0];
            numHoles = new Int32[0];

            // The connected-component and hole counts arrive as Int32 buffers.
            Int32 ret = RegionApi.mvpConnectAndHoles(ref srcTemp, ref pNumConnected, ref pNumHoles, ref num);

            if (ret == (int)ErrorInfoEnum.MVP_SYS_OK && num > 0)
            {
                numConnected = new Int32[num];
                numHoles = new Int32[num];

                // The integer buffers are copied with Marshal.Copy, with no typed helper.
                Marshal.Copy(pNumConnected, numConnected, 0, num);
                Marshal.Copy(pNumHoles, numHoles, 0, num);
                ret = RegionApi.mvpClearRegionTuple(pNumConnected);
                ret = RegionApi.mvpClearRegionTuple(pNumHoles);
            }
            GC.KeepAlive(regSrc);
            regSrc.isDipose = false;
            return (ErrorInfoEnum)ret;
        }
        #endregion

        #region mvpAreaHoles
        /// <summary>
        /// 输出区域的孔洞面积
        /// </summary>
        /// <param name="regSrc">原始区域，不判断合理性</param>
        /// <param name="area">返回tuple类型的区域总面积</param>
        /// <returns>状态码，具体状态码查询MvkRegionErrorCode</returns>
        public ErrorInfoEnum mvpAreaHoles(MvpRegions regSrc, ref Int32[] area)
        {
            IntPtr pArea = IntPtr.Zero;
            int num = 0;

            MvpRegionStruct srcTemp = regSrc.GetRegionStruct();
            // The native call runs before area is reset to empty. This ordering is harmless
            // because area is only assigned on the managed side.
            Int32 ret = RegionApi.mvpAreaHoles(ref srcTemp, ref pArea, ref num);

            area = new Int32[0];

            if (ret == (int)ErrorInfoEnum.MVP_SYS_OK && num > 0)
            {
                area = new Int32[num];
                // The hole areas are Int32 values copied straight from the buffer before it is
                // released.
                Marshal.Copy(pArea, area, 0, num);
                ret = RegionApi.mvpClearRegionTuple(pArea);
            }
            GC.KeepAlive(regSrc);
            regSrc.isDipose = false;
            return (ErrorInfoEnum)ret;
        }
        #endregion

        #region mvpDiameterRegion
        /// <summary>
        /// 区域的直径
        /// </summary>
        /// <param name="regSrc">原始区域，不判断合理性</param>
        /// <param name="row1">返回tuple类型的截面长度左侧开始行坐标</param>
        /// <param name="column1">返回tuple类型的截面长度左侧开始列坐标</param>
        /// <param name="row2">返回tuple类型的截面长度右侧结束行坐标</param>
        /// <param name="column2">返回tuple类型的截面长度右侧结束列坐标</param>
        /// <param name="diameter">返回tuple类型的所有截面的长度</param>
        /// <returns>状态码，具体状态码查询MvkRegionErrorCode</returns>
        public ErrorInfoEnum mvpDiameterRegion(MvpRegions regSrc, ref Int32[] row1, ref Int32[] column1, ref Int32[] row2, ref Int32[] column2, ref Double[] diameter)
        {
            IntPtr prow1 = IntPtr.Zero;
            IntPtr pcolumn1 = IntPtr.Zero;
            IntPtr prow2 = IntPtr.Zero;
            IntPtr pcolumn2 = IntPtr.Zero;
            IntPtr pDiameter = IntPtr.Zero;
            int num = 0;

            MvpRegionStruct srcTemp = regSrc.GetRegionStruct();

            row1 = new Int32[0];
            column1 = new Int32[0];
            row2 = new Int32[0];
            column2 = new Int32[0];
            diameter = new Double[0];

            // Four Int32 endpoint buffers and one double diameter buffer come back, all with the
            // same num.
            Int32 ret = RegionApi.mvpDiameterRegion(ref srcTemp, ref prow1, ref pcolumn1, ref prow2, ref pcolumn2, ref pDiameter, ref num);

            if (ret == (int)ErrorInfoEnum.MVP_SYS_OK && num > 0)
            {
                row1 = new Int32[num];
                column1 = new Int32[num];
                row2 = new Int32[num];
                column2 = new Int32[num];
                diameter = new Double[num];

                // The integer endpoints go through Marshal.Copy and the diameters through
                // MarshalTool, matching their element types.
                Marshal.Copy(prow1, row1, 0, num);
                Marshal.Copy(prow2, row2, 0, num);
                Marshal.Copy(pcolumn1, column1, 0, num);
                Marshal.Copy(pcolumn2, column2, 0, num);
                diameter = MarshalTool.MarshalPtrToStructArray<Double>(pDiameter, num).ToArray();
                ret = RegionApi.mvpClearRegionTuple(prow1);
                ret = RegionApi.mvpClearRegionTuple(pcolumn1);
                ret = RegionApi.mvpClearRegionTuple(prow2);
                ret = RegionApi.mvpClearRegionTuple(pcolumn2);
                ret = RegionApi.mvpClearRegionTuple(pDiameter);
            }
            GC.KeepAlive(regSrc);
            regSrc.isDipose = false;
            return (ErrorInfoEnum)ret;
        }
        #endregion

        #region mvpOrientationRegion
        /// <summary>
        /// 区域的主方向
        /// </summary>
        /// <param name="regSrc">原始区域，不判断合理性</param>
        /// <param name="phi">返回tuple类型的主方向的角度</param>
        /// <returns>状态码，具体状态码查询MvkRegionErrorCode</returns>
        public ErrorInfoEnum mvpOrientationRegion(MvpRegions regSrc, ref Double[] phi)
        {
            IntPtr pPhi = IntPtr.Zero;
            int num = 0;

            MvpRegionStruct srcTemp = regSrc.GetRegionStruct();

            phi = new Double[0];

            // One orientation angle per result is returned as a double buffer.
            Int32 ret = RegionApi.mvpOrientationRegion(ref srcTemp, ref pPhi, ref num);

            if (ret == (int)ErrorInfoEnum.MVP_SYS_OK && num > 0)
            {
                phi = new Double[num];

                phi = MarshalTool.MarshalPtrToStructArray<Double>(pPhi, num).ToArray();
                ret = RegionApi.mvpClearRegionTuple(pPhi);
            }
            GC.KeepAlive(regSrc);
            regSrc.isDipose = false;
            return (ErrorInfoEnum)ret;
        }
        #endregion

        #region mvpEulerNumber
        /// <summary>
        /// 区域的欧拉数
        /// </summary>
        /// <param name="regSrc">原始区域，不判断合理性</param>
        /// <param name="eulerNumber">返回tuple类型的欧拉数</param>
        /// <returns>状态码，具体状态码查询MvkRegionErrorCode</returns>
        public ErrorInfoEnum mvpEulerNumber(MvpRegions regSrc, ref Int32[] eulerNumber)
        {
            IntPtr pEulerNumber = IntPtr.Zero;
            int num = 0;

            MvpRegionStruct srcTemp = regSrc.GetRegionStruct();

            eulerNumber = new Int32[0];

            // Euler numbers arrive as Int32 values and are copied with Marshal.Copy.
            Int32 ret = RegionApi.mvpEulerNumber(ref srcTemp, ref pEulerNumber, ref num);

            if (ret == (int)ErrorInfoEnum.MVP_SYS_OK && num > 0)
            {
                eulerNumber = new Int32[num];
                Marshal.Copy(pEulerNumber, eulerNumber, 0, num);
                ret = RegionApi.mvpClearRegionTuple(pEulerNumber);
            }
            GC.KeepAlive(regSrc);
            regSrc.isDipose = false;
            return (ErrorInfoEnum)ret;
        }
        #endregion

        #region mvpWriteRegion
        /// <summary>
        /// 保存region
        /// </summary>
        /// <param name="regObj">需要保存的区域对象</param>
        /// <param name="fileName">文件名称</param>
        /// <returns>状态码，具体状态码查询MvkRegionErrorCode</returns>
        public ErrorInfoEnum mvpWriteRegion(MvpRegions regObj, string fileName)
        {
            MvpRegionStruct srcTemp = regObj.GetRegionStruct();
            // fileName is passed to the native call as is, with no path check. The region struct
            // is read but not written back.
            int ret = RegionApi.mvpWriteRegion(ref srcTemp, fileName);

            GC.KeepAlive(regObj);
            regObj.isDipose = false;
            return (ErrorInfoEnum)ret;
        }
        #endregion

        #region mvpReadRegion
        /// <summary>
        /// 读取保存region文件到区域对象
        /// </summary>
        /// <param name="regObj">目标区域对象</param>
        /// <param name="fileName">文件名称</param>
        /// <returns>状态码，具体状态码查询MvkRegionErrorCode</returns>
        public ErrorInfoEnum mvpReadRegion(ref MvpRegions regObj, string fileName)
        {
            MvpRegionStruct srcTemp = regObj.GetRegionStruct();
            // The struct goes by reference so the native reader can fill it from the file.
            int ret = RegionApi.mvpReadRegion(ref srcTemp, fileName);

            // Without this Update the region read from the file would stay in the local struct and
            // never reach regObj.
            regObj.Update(srcTemp);
            GC.KeepAlive(regObj);
            regObj.isDipose = false;
            return (ErrorInfoEnum)ret;
        }
        #endregion

        #region mvpMoveRegion
        /// <summary>
        /// 区域的移动
        /// </summary>
        /// <param name="regSrc">原始区域，不判断合理性</param>
        /// <param name="regMoved">返回区域</param>
        /// <param name="row">移动的行坐标</param>
        /// <param name="column">移动的列坐标</param>
        /// <returns>状态码，具体状态码查询MvkRegionErrorCode</returns>
        public ErrorInfoEnum mvpMoveRegion(MvpRegions regSrc, ref MvpRegions regMoved, int row, int column)
        {
            int ret = -1;

            MvpRegionStruct srcTemp = regSrc.GetRegionStruct();
            MvpRegionStruct dstTemp = regMoved.GetRegionStruct();

            // row and column are integer offsets applied to the source. The moved copy lands in
            // regMoved and the source is left as it was.
            ret = RegionApi.mvpMoveRegion(ref srcTemp, ref dstTemp, row, column);
            regMoved.Update(dstTemp);
            GC.KeepAlive(regSrc);
            regSrc.isDipose = false;
            return (ErrorInfoEnum)ret;
        }
        #endregion

        #region mvpGetRegionIndex
        /// <summary>
        /// 获取区域中的某一个点所在不连通区域的索引
        /// </summary>
        /// <param name="regSrc">原始区域，不判断合理性</param>
        /// <param name="row">给定点的行坐标</param>
        /// <param name="column">给定点的列坐标</param>
        /// <param name="index">由点行列坐标确定的索引值</param>
        /// <returns>状态码，具体状态码查询MvkRegionErrorCode</returns>
        public ErrorInfoEnum mvpGetRegionIndex(MvpRegions regSrc, int row, int column, ref Int32[] index)
        {
            IntPtr pi = IntPtr.Zero;

            MvpRegionStruct srcTemp = regSrc.GetRegionStruct();
            int num = 0;

            index = new Int32[0];

            // The point is given as row and column. The native call returns a buffer of region
            // indices together with its length.
            Int32 ret = RegionApi.mvpGetRegionIndex(ref srcTemp, row, column, ref pi, ref num);
            // The test here is num != 0 instead of num > 0. A success with a nonzero count copies
            // the indices as Int32.
            if (ret == (int)ErrorInfoEnum.MVP_SYS_OK && num != 0)
            {
                index = new Int32[num];
                Marshal.Copy(pi, index, 0, num);
                ret = RegionApi.mvpClearRegionTuple(pi);
            }
            GC.KeepAlive(regSrc);
            regSrc.isDipose = false;
            return (ErrorInfoEnum)ret;
        }
        #endregion

        #region mvpGenRegionLine
        /// <summary>
        /// 通过一系列参数，生成区域对象单线条
        /// </summary>
        /// <param name="regDst">区域，不判断合理性</param>
        /// <param name="beginRow">初始行</param>
        /// <param name="beginCol">初始列</param>
        /// <param name="endRow">结尾行</param>
        /// <param name="endCol">结尾列</param>
        /// <returns>状态码，具体状态码查询MvkRegionErrorCode</returns>
        public ErrorInfoEnum mvpGenRegionLine(ref MvpRegions regDst, Int32[] beginRow, Int32[] beginCol, Int32[] endRow, Int32[] endCol)
        {
            // The destination struct is read before the checks, which does nothing on the
            // early-return paths because no Update follows them.
            MvpRegionStruct stDstTmp = regDst.GetRegionStruct();

            if (beginRow == null || beginCol == null || endRow == null || endCol == null)
            {
                return ErrorInfoEnum.MVP_ERR_INPUT_NULL_POINTER;
            }

            if (beginRow.Length < 1 || beginCol.Length < 1 || endRow.Length < 1 || endCol.Length < 1)
            {
                return ErrorInfoEnum.MVP_ERR_INPUT_NULL_POINTER;
            }

            // The four endpoint arrays go as element-0 references, and beginRow.Length is the line
            // count for all of them.
            Int32 ret = RegionApi.mvpGenRegionLine(ref stDstTmp, ref beginRow[0], ref beginCol[0], ref endRow[0], ref endCol[0], beginRow.Length);
            regDst.Update(stDstTmp);
            return (ErrorInfoEnum)ret;
        }
        #endregion

        #region mvpGenRegionPolygon
        /// <summary>
        /// 创建多边形的区域对象
        /// </summary>
        /// <param name="regDst">输入区域，不判断合理性</param>
        /// <param name="rows">多边形的坐标点行</param>
        /// <param name="columns">多边形的坐标点列</param>
        /// <returns>状态码，具体状态码查询MvkRegionErrorCode</returns>
        public ErrorInfoEnum mvpGenRegionPolygon(ref MvpRegions regDst, Int32[] rows, Int32[] columns)
        {
            // A null coordinate array returns MVP_ERR_INPUT_NULL_POINTER before any struct is
            // read.
            if (rows == null || columns == null)
            {
                return ErrorInfoEnum.MVP_ERR_INPUT_NULL_POINTER;
            }

            if (rows.Length < 1 || columns.Length < 1)
            {
                return ErrorInfoEnum.MVP_ERR_INPUT_NULL_POINTER;
            }

            if (rows != null && columns != null)
            {
                MvpRegionStruct stDstTmp = regDst.GetRegionStruct();
                // rows.Length is the vertex count, and both arrays are read in place through their
                // first-element references.
                Int32 ret = RegionApi.mvpGenRegionPolygon(ref stDstTmp, ref rows[0], ref columns[0], rows.Length);
                regDst.Update(stDstTmp);
                return (ErrorInfoEnum)ret;
            }
            return ErrorInfoEnum.MVP_ERR_INPUT_NULL_POINTER;
        }

        #endregion

        #region mvpRegionIntensity
        /// <summary>
        /// 区域的灰度特征
        /// </summary>
        /// <param name="regSrc">原始区域，不判断合理性</param>
        /// <param name="image">原始图片，不判断合理性</param>
        /// <param name="mean">返回平均灰度值</param>
        /// <param name="deviation">返回灰度值的标准偏移</param>
        /// <returns>状态码，具体状态码查询MvkRegionErrorCode</returns>
        public ErrorInfoEnum mvpRegionIntensity(MvpRegions regSrc, MvpImage image, ref Double[] mean, ref Double[] deviation)
        {
            IntPtr pMean = IntPtr.Zero;
            IntPtr pDeviation = IntPtr.Zero;

            MvpRegionStruct regTemp = regSrc.GetRegionStruct();
            MvpImageStruct imageTemp = image.GetImageStruct();

            int num = 0;

            mean = new Double[0];
            deviation = new Double[0];

            // The mean and deviation buffers come back with one entry per result, computed from
            // the gray values of image.
            Int32 ret = RegionApi.mvpRegionIntensity(ref regTemp, ref imageTemp, ref pMean, ref pDeviation, ref num);

            // The image struct is written back before the result check, so image is refreshed on
            // failure as well.
            image.Update(imageTemp);

            if (ret == (int)ErrorInfoEnum.MVP_SYS_OK && num > 0)
            {
                mean = new Double[num];
                mean = MarshalTool.MarshalPtrToStructArray<Double>(pMean, num).ToArray();
                deviation = new Double[num];
                deviation = MarshalTool.MarshalPtrToStructArray<Double>(pDeviation, num).ToArray();
                // The release results are ignored, so the method returns mvpRegionIntensity's
                // status.
                RegionApi.mvpClearRegionTuple(pMean);
                RegionApi.mvpClearRegionTuple(pDeviation);
            }
            GC.KeepAlive(regSrc);
            regSrc.isDipose = false;
            return (ErrorInfoEnum)ret;
        }
        #endregion

        #region mvpEllipticAxisGray
        /// <summary>
        /// 利用灰度值计算区域的惯性椭圆特征
        /// </summary>
        /// <param name="regSrc">原始区域，不判断合理性</param>
        /// <param name="image">原始图片，不判断合理性</param>
        /// <param name="ra">返回惯性椭圆特征tuple类型的长轴</param>
        /// <param name="rb">返回惯性椭圆特征tuple类型的短轴</param>
        /// <param name="phi">返回惯性椭圆的角度</param>
        /// <returns>状态码，具体状态码查询MvkRegionErrorCode</returns>
        public ErrorInfoEnum mvpEllipticAxisGray(MvpRegions regSrc, MvpImage image, ref Double[] ra, ref Double[] rb, ref Double[] phi)
        {
            IntPtr pra = IntPtr.Zero;
            IntPtr prb = IntPtr.Zero;
            IntPtr pphi = IntPtr.Zero;
            int num = 0;

            MvpRegionStruct srcTemp = regSrc.GetRegionStruct();
            MvpImageStruct imageTemp = image.GetImageStruct();

            ra = new Double[0];
            rb = new Double[0];
            phi = new Double[0];

            // This is the gray-weighted version of mvpEllipticAxis. The image struct is passed by
            // reference and refreshed right after the call.
            Int32 ret = RegionApi.mvpEllipticAxisGray(ref srcTemp, ref imageTemp, ref pra, ref prb, ref pphi, ref num);

            image.Update(imageTemp);
            if (ret == (int)ErrorInfoEnum.MVP_SYS_OK && num > 0)
            {
                ra = new Double[num];
                ra = MarshalTool.MarshalPtrToStructArray<Double>(pra, num).ToArray();
                rb = new Double[num];
                rb = MarshalTool.MarshalPtrToStructArray<Double>(prb, num).ToArray();
                phi = new Double[num];
                phi = MarshalTool.MarshalPtrToStructArray<Double>(pphi, num).ToArray();

                RegionApi.mvpClearRegionTuple(pra);
                RegionApi.mvpClearRegionTuple(prb);
                RegionApi.mvpClearRegionTuple(pphi);
            }
            GC.KeepAlive(regSrc);
            regSrc.isDipose = false;
            return (ErrorInfoEnum)ret;
        }
        #endregion

        #region mvpRegionGrayHisto
        /// <summary>
        /// 输出区域的灰度直方向图结果
        /// </summary>
        /// <param name="regSrc">原始区域，判断合理性</param>
        /// <param name="image">原始图片，判断合理性，灰度图，单通道</param>
        /// <param name="absoluteHisto">返回灰度直方图</param>
        /// <param name="relativeHisto">返回归一化的灰度直方图</param>
        /// <returns>状态码，具体状态码查询MvkRegionErrorCode</returns>
        public ErrorInfoEnum mvpRegionGrayHisto(MvpRegions regSrc, MvpImage image, ref Int32[] absoluteHisto, ref Double[] relativeHisto)
        {
            IntPtr pAbsHisto = IntPtr.Zero;
            IntPtr pRelHisto = IntPtr.Zero;

            MvpRegionStruct regTemp = regSrc.GetRegionStruct();
            MvpImageStruct imageTemp = image.GetImageStruct();

            int num = 0;

            absoluteHisto = new Int32[0];
            relativeHisto = new Double[0];

            // num is the length of both histograms. absoluteHisto holds Int32 counts and
            // relativeHisto holds the normalized doubles.
            Int32 ret = RegionApi.mvpRegionGrayHisto(ref regTemp, ref imageTemp, ref pAbsHisto, ref pRelHisto, ref num);

            image.Update(imageTemp);
            if (ret == (int)ErrorInfoEnum.MVP_SYS_OK && num > 0)
            {
                absoluteHisto = new Int32[num];
                // The absolute counts go through Marshal.Copy and the relative values through
                // MarshalTool, matching their element types.
                Marshal.Copy(pAbsHisto, absoluteHisto, 0, num);
                relativeHisto = new Double[num];
                relativeHisto = MarshalTool.MarshalPtrToStructArray<Double>(pRelHisto, num).ToArray();
                RegionApi.mvpClearRegionTuple(pAbsHisto);
                RegionApi.mvpClearRegionTuple(pRelHisto);
            }
            // regSrc is kept alive until the histograms have been copied and both buffers
            // released.
            GC.KeepAlive(regSrc);
            return (ErrorInfoEnum)ret;
        }
        #endregion

        #region mvpMinMaxGray
        /// <summary>
        /// 输出目标区域中灰度的最大值, 最小值, 百分数
        /// </summary>
        /// <param name="regSrc">原始区域，判断合理性</param>
        /// <param name="image">原始图片，判断合理性，灰度图，单通道</param>
        /// <param name="percent">输入百分比</param>
        /// <param name="minv">灰度最小值</param>
        /// <param name="maxv">灰度最大值</param>
        /// <param name="range">灰度差值</param>
        /// <returns>状态码，具体状态码查询MvkRegionErrorCode</returns>
        public ErrorInfoEnum mvpMinMaxGray(MvpRegions regSrc, MvpImage image, Double percent, ref Double[] minv, ref Double[] maxv, ref Double[] range)
        {
            IntPtr pMinv = IntPtr.Zero;
            IntPtr pMaxv = IntPtr.Zero;
            IntPtr pRange = IntPtr.Zero;
            int num = 0;

            MvpRegionStruct regTemp = regSrc.GetRegionStruct();
            MvpImageStruct imageTemp = image.GetImageStruct();

            minv = new Double[0];
            maxv = new Double[0];
            range = new Double[0];

            // percent is passed unchanged as a double. It affects which gray values the native
            // side reports as minimum and maximum.
            Int32 ret = RegionApi.mvpMinMaxGray(ref regTemp, ref imageTemp, percent, ref pMinv, ref pMaxv, ref pRange, ref num);

            image.Update(imageTemp);
            if (ret == (int)ErrorInfoEnum.MVP_SYS_OK && num > 0)
            {
                minv = new Double[num];
                minv = MarshalTool.MarshalPtrToStructArray<Double>(pMinv, num).ToArray();

                maxv = new Double[num];
                maxv = MarshalTool.MarshalPtrToStructArray<Double>(pMaxv, num).ToArray();

                range = new Double[num];
                range = MarshalTool.MarshalPtrToStructArray<Double>(pRange, num).ToArray();

                // All three buffers are released with their statuses ignored, so ret still holds
                // the measurement status.
                RegionApi.mvpClearRegionTuple(pMinv);
                RegionApi.mvpClearRegionTuple(pMaxv);
                RegionApi.mvpClearRegionTuple(pRange);
            }
            GC.KeepAlive(regSrc);
            regSrc.isDipose = false;
            return (ErrorInfoEnum)ret;
        }
        #endregion

        #region mvpEntropyGray
        /// <summary>
        /// 计算灰度图的熵和各向异性
        /// </summary>
        /// <param name="regSrc">原始区域，判断合理性</param>
        /// <param name="image">原始图片，判断合理性，灰度图，单通道</param>
        /// <param name="entropy">返回灰度图的熵</param>
        /// <param name="anisotropy">返回灰度图的各向异性</param>
        /// <returns>状态码，具体状态码查询MvkRegionErrorCode</returns>
        public ErrorInfoEnum mvpEntropyGray(MvpRegions regSrc, MvpImage image, ref Double[] entropy, ref Double[] anisotropy)
        {
            IntPtr pEntropy = IntPtr.Zero;
            IntPtr pAnisotropy = IntPtr.Zero;

            MvpRegionStruct regTemp = regSrc.GetRegionStruct();
            MvpImageStruct imageTemp = image.GetImageStruct();

            int num = 0;
            entropy = new Double[0];
            anisotropy = new Double[0];

            // Entropy and anisotropy arrive as two double buffers sharing num.
            Int32 ret = RegionApi.mvpEntropyGray(ref regTemp, ref imageTemp, ref pEntropy, ref pAnisotropy, ref num);

            image.Update(imageTemp);
            if (ret == (int)ErrorInfoEnum.MVP_SYS_OK && num > 0)
            {
                entropy = new Double[num];
                entropy = MarshalTool.MarshalPtrToStructArray<Double>(pEntropy, num).ToArray();
                anisotropy = new Double[num];
                anisotropy = MarshalTool.MarshalPtrToStructArray<Double>(pAnisotropy, num).ToArray();
                RegionApi.mvpClearRegionTuple(pEntropy);
                RegionApi.mvpClearRegionTuple(pAnisotropy);
            }
            GC.KeepAlive(regSrc);
            regSrc.isDipose = false;
            return (ErrorInfoEnum)ret;
        }
        #endregion

        #region mvpMomentsGrayPlane
        /// <summary>
        /// 拟合图形区域的灰度平面
        /// </summary>
        /// <param name="regSrc">原始区域，判断合理性</param>
        /// <param name="image">原始图片，判断合理性，灰度图，单通道</param>
        /// <param name="mRow">利用灰度重新计算的区域中心行坐标</param>
        /// <param name="mCol">利用灰度重新计算的区域中心列坐标</param>
        /// <param name="alpha">表示倾斜x的角度</param>
        /// <param name="beta">表示倾斜y的角度，若角度为正，则往向量方向倾斜，不然则相反</param>
        /// <param name="mean">为平面灰度的基本值</param>
        /// <returns>状态码，具体状态码查询MvkRegionErrorCode</returns>
        public ErrorInfoEnum mvpMomentsGrayPlane(MvpRegions regSrc, MvpImage image, ref Double[] mRow, ref Double[] mCol,
                                                ref Double[] alpha, ref Double[] beta, ref Double[] mean)
        {
            IntPtr pMrow = IntPtr.Zero;
            IntPtr pMcol = IntPtr.Zero;
            IntPtr palpha = IntPtr.Zero;
            IntPtr pbeta = IntPtr.Zero;
            IntPtr pMean = IntPtr.Zero;
            int num = 0;

            MvpRegionStruct regTemp = regSrc.GetRegionStruct();
            MvpImageStruct imageTemp = image.GetImageStruct();

            mRow = new Double[0];
            mCol = new Double[0];
            alpha = new Double[0];
            beta = new Double[0];
            mean = new Double[0];

            // Five buffers come back: the gray-weighted center row and column, the two tilt
            // angles, and the plane's base gray value.
            Int32 ret = RegionApi.mvpMomentsGrayPlane(ref regTemp, ref imageTemp, ref pMrow, ref pMcol, ref palpha, ref pbeta,
                                                    ref pMean, ref num);

            image.Update(imageTemp);
            if (ret == (int)ErrorInfoEnum.MVP_SYS_OK && num > 0)
            {
                mRow = new Double[num];
                mRow = MarshalTool.MarshalPtrToStructArray<Double>(pMrow, num).ToArray();

                mCol = new Double[num];
                mCol = MarshalTool.MarshalPtrToStructArray<Double>(pMcol, num).ToArray();

                alpha = new Double[num];
                alpha = MarshalTool.MarshalPtrToStructArray<Double>(palpha, num).ToArray();

                beta = new Double[num];
                beta = MarshalTool.MarshalPtrToStructArray<Double>(pbeta, num).ToArray();

                mean = new Double[num];
                mean = MarshalTool.MarshalPtrToStructArray<Double>(pMean, num).ToArray();

                // The five releases discard their statuses, so ret stays as the plane-fit call
                // returned it.
                RegionApi.mvpClearRegionTuple(pMrow);
                RegionApi.mvpClearRegionTuple(pMcol);
                RegionApi.mvpClearRegionTuple(palpha);
                RegionApi.mvpClearRegionTuple(pbeta);
                RegionApi.mvpClearRegionTuple(pMean);
            }
            GC.KeepAlive(regSrc);
            regSrc.isDipose = false;
            return (ErrorInfoEnum)ret;
        }
        #endregion

        #region mvpPlaneDeviation
        /// <summary>
        /// 计算灰度平面的标准偏差
        /// </summary>
        /// <param name="regSrc">原始区域，判断合理性</param>
        /// <param name="image">原始图片，判断合理性</param>
        /// <param name="deviation">灰度平面的标准偏差</param>
        /// <returns>状态码，具体状态码查询MvkRegionErrorCode</returns>
        public ErrorInfoEnum mvpPlaneDeviation(MvpRegions regSrc, MvpImage image, ref Double[] deviation)
        {
            IntPtr pDeviation = IntPtr.Zero;
            int num = 0;

            MvpRegionStruct regTemp = regSrc.GetRegionStruct();
            MvpImageStruct imageTemp = image.GetImageStruct();
            deviation = new Double[0];

            // The deviation of the fitted gray plane comes back as a single double buffer.
            Int32 ret = RegionApi.mvpPlaneDeviation(ref regTemp, ref imageTemp, ref pDeviation, ref num);

            image.Update(imageTemp);
            if (ret == (int)ErrorInfoEnum.MVP_SYS_OK && num > 0)
            {
                deviation = new Double[num];
                deviation = MarshalTool.MarshalPtrToStructArray<Double>(pDeviation, num).ToArray();
                RegionApi.mvpClearRegionTuple(pDeviation);
            }
            GC.KeepAlive(regSrc);
            regSrc.isDipose = false;
            return (ErrorInfoEnum)ret;
        }
        #endregion

        #region mvpGrayFeatures
        /// <summary>
        /// 获取区域灰度相关特征参数
        /// </summary>
        /// <param name="regSrc">原始区域，判断合理性</param>
        /// <param name="image">原始图片，判断合理性，灰度图，单通道</param>
        /// <param name="value">计算得到的结果值</param>
        /// <param name="features">区域<灰度特征>枚举类型字段</param>
        /// <returns>状态码，具体状态码查询MvkRegionErrorCode</returns>
        public ErrorInfoEnum mvpGrayFeatures(MvpRegions regSrc, MvpImage image, ERegionGrayType features, ref Double[] value)
        {
            IntPtr pValue = IntPtr.Zero;
            int num = 0;

            MvpRegionStruct regTemp = regSrc.GetRegionStruct();
            MvpImageStruct imageTemp = image.GetImageStruct();

            // The single gray feature is wrapped in a one-element Int32 array so it can share the
            // native entry point with the array overload.
            Int32[] featureArray = new Int32[1];
            featureArray[0] = (Int32)features;

            value = new Double[0];

            // The one-element array is marshalled into an unmanaged block, which is freed after
            // the result has been copied.
            IntPtr featurePtr = MarshalTool.MarshalStructArrayToPtr(featureArray, featureArray.Length);

            Int32 ret = RegionApi.mvpGrayFeatures(ref regTemp, ref imageTemp, featurePtr, 1, ref pValue, ref num);

            image.Update(imageTemp);
            if (ret == (int)ErrorInfoEnum.MVP_SYS_OK && num > 0)
            {
                value = MarshalTool.MarshalPtrToStructArray<Double>(pValue, num).ToArray();
                RegionApi.mvpClearRegionTuple(pValue);
            }
            // The feature block is freed whether or not the native call succeeded.
            Marshal.FreeHGlobal(featurePtr);
            GC.KeepAlive(regSrc);
            regSrc.isDipose = false;
            return (ErrorInfoEnum)ret;
        }

        /// <summary>
        /// 获取区域灰度相关特征参数
        /// </summary>
        /// <param name="regSrc">原始区域，判断合理性</param>
        /// <param name="image">原始图片，判断合理性，灰度图，单通道</param>
        /// <param name="value">计算得到的结果值</param>
        /// <param name="features">区域<灰度特征>枚举类型字段</param>
        /// <returns>状态码，具体状态码查询MvkRegionErrorCode</returns>
        public ErrorInfoEnum mvpGrayFeatures(MvpRegions regSrc, MvpImage image, ERegionGrayType[] features, ref Double[] value)
        {
            // Null or empty feature lists return MVP_ERR_INPUT_NULL_POINTER here, unlike the array
            // overload of mvpRegionFeatures, which uses MVP_ERR_INPUT_CONTROL_VALUE.
            if (features == null || features.Length < 1)
            {
                return ErrorInfoEnum.MVP_ERR_INPUT_NULL_POINTER;
            }

            IntPtr pValue = IntPtr.Zero;
            int num = 0;

            MvpRegionStruct regTemp = regSrc.GetRegionStruct();
            MvpImageStruct imageTemp = image.GetImageStruct();

            Int32[] featureArray = new Int32[features.Length];
            for (int i = 0; i < features.Length; ++i)
            {
                featureArray[i] = (Int32)(features[i]);
            }

            // The selectors are marshalled into one block whose element count is features.Length.
            IntPtr featurePtr = MarshalTool.MarshalStructArrayToPtr(featureArray, features.Length);

            value = new Double[0];

            Int32 ret = RegionApi.mvpGrayFeatures(ref regTemp, ref imageTemp, featurePtr, features.Length, ref pValue, ref num);

            image.Update(imageTemp);
            if (ret == (int)ErrorInfoEnum.MVP_SYS_OK && num > 0)
            {
                value = new Double[num];
                value = MarshalTool.MarshalPtrToStructArray<Double>(pValue, num).ToArray();
                RegionApi.mvpClearRegionTuple(pValue);
            }
            GC.KeepAlive(regSrc);
            regSrc.isDipose = false;
            // The block is freed as the last step before returning, after the source has been
            // released for collection.
            Marshal.FreeHGlobal(featurePtr);
            return (ErrorInfoEnum)ret;
        }
        #endregion

        #region mvpGrayProjections
        /// <summary>
        /// 获取区域灰度投影特征
        /// </summary>
        /// <param name="regSrc">原始区域，判断合理性</param>
        /// <param name="image">原始图片，判断合理性，灰度图，单通道</param>
        /// <param name="mode">计算方式(fast无值,slow一维,normal二维)</param>
        /// <param name="horProjection">返回的横坐标梯形图</param>
        /// <param name="vertProjection">返回的纵坐标梯形图</param>
        /// <returns>状态码，具体状态码查询MvkRegionErrorCode</returns>
        public ErrorInfoEnum mvpGrayProjections(MvpRegions regSrc, MvpImage image, ERegionModeProjType mode, ref Double[] horProjection, ref Double[] vertProjection)
        {
            IntPtr pHorProjection = IntPtr.Zero;
            IntPtr pVertProjection = IntPtr.Zero;
            int horProjectionNum = 0;
            int vertProjectionNum = 0;

            MvpRegionStruct regTemp = regSrc.GetRegionStruct();
            MvpImageStruct imageTemp = image.GetImageStruct();

            horProjection = new Double[0];
            vertProjection = new Double[0];

            // Two projections come back, each with its own count, instead of one shared num.
            Int32 ret = RegionApi.mvpGrayProjections(ref regTemp, ref imageTemp, (int)mode, ref pHorProjection, ref pVertProjection,
                                                    ref horProjectionNum, ref vertProjectionNum);

            image.Update(imageTemp);
            // Only horProjectionNum is checked. vertProjection is then copied with
            // vertProjectionNum, and both buffers are released inside this branch.
            if (ret == (int)ErrorInfoEnum.MVP_SYS_OK && horProjectionNum > 0)
            {
                horProjection = new Double[horProjectionNum];
                horProjection = MarshalTool.MarshalPtrToStructArray<Double>(pHorProjection, horProjectionNum).ToArray();
                vertProjection = new Double[vertProjectionNum];
                vertProjection = MarshalTool.MarshalPtrToStructArray<Double>(pVertProjection, vertProjectionNum).ToArray();

                RegionApi.mvpClearRegionTuple(pHorProjection);
                RegionApi.mvpClearRegionTuple(pVertProjection);
            }
            GC.KeepAlive(regSrc);
            regSrc.isDipose = false;
            return (ErrorInfoEnum)ret;
        }
        #endregion

        #region mvpPaintRegion
        /// <summary>
        /// 在图片上绘制区域
        /// </summary>
        /// <param name="regSrc">原始区域，判断合理性</param>
        /// <param name="image">原始图片，判断合理性，灰度图，单通道或三通道</param>
        /// <param name="imageResult">绘制后的图片</param>
        /// <param name="grayValue">绘制的通道值灰度值</param>
        /// <param name="type">绘制方式(fill区域填充,margin轮廓绘制,innerMargin轮廓的内部绘制,outerMargin轮廓的外部绘制)</param>
        /// <returns>状态码，具体状态码查询MvkRegionErrorCode</returns>
        public ErrorInfoEnum mvpPaintRegion(MvpRegions regSrc, MvpImage image, ref MvpImage imageResult, int[] grayValue, ERegionFillType type)
        {
            MvpRegionStruct stRegTemp = regSrc.GetRegionStruct();
            MvpImageStruct imgTemp = image.GetImageStruct();
            MvpImageStruct imgResTemp = imageResult.GetImageStruct();

            // grayValue is passed with its length so the native side knows how many channel values
            // it received. A null grayValue throws NullReferenceException at grayValue.Length
            // before the call.
            Int32 ret = RegionApi.mvpPaintRegion(ref stRegTemp, ref imgTemp, ref imgResTemp, grayValue, grayValue.Length, (int)type);
            ErrorInfoEnum mvpRetVal = (ErrorInfoEnum)ret;

            // Both image structs went by reference, so the source image and the result image are
            // both refreshed.
            image.Update(imgTemp);
            imageResult.Update(imgResTemp);
            GC.KeepAlive(regSrc);
            regSrc.isDipose = false;
            return mvpRetVal;
        }
        #endregion

        #region mvpDistancePr
        /// <summary>
        /// 计算点到区域的最大最小距离
        /// </summary>
        /// <param name="regSrc">原始区域</param>
        /// <param name="row">点的行</param>
        /// <param name="column">点的列</param>
        /// <param name="distanceMin">点到区域的最小距离</param>
        /// <param name="distanceMax">点到区域的最大距离</param>
        /// <returns>状态码，具体状态码查询MvkRegionErrorCode</returns>
        public ErrorInfoEnum mvpDistancePr(MvpRegions regSrc, Double[] row, Double[] column, ref Double[] distanceMin, ref Double[] distanceMax)
        {
            if (row == null || column == null || row.Length < 1 || column.Length < 1)
            {
                MvpAPI.ErrorMessage(ErrorInfoEnum.MVP_ERR_INPUT_NULL_POINTER);
            }

            MvpRegionStruct srcTemp = regSrc.GetRegionStruct();
            IntPtr pMin = IntPtr.Zero;
            IntPtr pMax = IntPtr.Zero;
            // num is taken from column.Length, and it is both the point count sent to the native
            // call and the length of each returned distance array.
            int num = column.Length;

            // Unlike the other measurements, the outputs start as null instead of empty, so a
            // failed call leaves distanceMin and distanceMax null.
            distanceMin = null;
            distanceMax = null;

            // The native call receives row and column as element-0 references and returns one
            // minimum and one maximum distance per point.
            Int32 ret = RegionApi.mvpDistancePr(ref srcTemp, ref row[0], ref column[0], num, ref pMin, ref pMax);

            // The nested num != 0 test repeats the num > 0 condition. On success both buffers are
            // copied and then released, with the statuses overwriting ret.
            if (ret == (int)ErrorInfoEnum.MVP_SYS_OK && num > 0)
            {
                if (num != 0)
                {
                    distanceMin = MarshalTool.MarshalPtrToStructArray<Double>(pMin, num).ToArray();
                    distanceMax = MarshalTool.MarshalPtrToStructArray<Double>(pMax, num).ToArray();
                    ret = RegionApi.mvpClearRegionTuple(pMin);
                    ret = RegionApi.mvpClearRegionTuple(pMax);
                }
            }
            GC.KeepAlive(regSrc);
            regSrc.isDipose = false;
            return (ErrorInfoEnum)ret;
        }
        #endregion

        #region mvpGenRegionContourXld
        /// <summary>
        /// 生成XLD二维轮廓的区域
        /// </summary>
        /// <param name="contour">输入轮廓对象</param>
        /// <param name="regDst">输出区域</param>
        /// <param name="mode">数据填充的方式(margin,filled)</param>
        /// <returns>状态码，具体状态码查询MvkRegionErrorCode</returns>
        public ErrorInfoEnum mvpGenRegionContourXld(MvpContours contour, ref MvpRegions regDst, ERegionFillType mode)
        {
            MvpRegionStruct stDstTmp = regDst.GetRegionStruct();
            // The contour is converted with GetMvpContourStruct and passed by reference, but it is
            // not written back. Only the destination region is updated.
            MvpContourStruct stContour = contour.GetMvpContourStruct();

            Int32 ret = RegionApi.mvpGenRegionContourXld(ref stContour, ref stDstTmp, (int)mode);

            regDst.Update(stDstTmp);

            ErrorInfoEnum mvpRetVal = (ErrorInfoEnum)ret;

            return mvpRetVal;
        }
        #endregion

        #region mvpSelectShapeProto
        /// <summary>
        /// 根据区域的轮廓相似度筛选区域
        /// </summary>
        /// <param name="regions">待筛选区域，判断合理性</param>
        /// <param name="pattern">作为模板的区域，判断合理性</param>
        /// <param name="selectedRegions">根据轮廓相似度选择出的区域</param>
        /// <param name="feature">区域轮廓相似度类型(返回伪彩图的彩色通道,drg绘制tool识别区域)</param>
        /// <param name="min">相似度的下限值default(0)</param>
        /// <param name="max">相似度的上限值</param>
        /// <returns>状态码，具体状态码查询MvkRegionErrorCode</returns>
        public ErrorInfoEnum mvpSelectShapeProto(MvpRegions regions, MvpRegions pattern, ref MvpRegions selectedRegions, ERegionShapeProto feature, double min, double max)
        {
            MvpRegionStruct regionTmp = regions.GetRegionStruct();
            MvpRegionStruct patternTmp = pattern.GetRegionStruct();
            MvpRegionStruct selectedRegionTmp = selectedRegions.GetRegionStruct();

            // min and max are narrowed from double to float for the native call, so bounds beyond
            // float precision are rounded.
            Int32 ret = RegionApi.mvpSelectShapeProto(ref regionTmp, ref patternTmp, ref selectedRegionTmp, (int)feature, (float)min, (float)max);

            selectedRegions.Update(selectedRegionTmp);

            ErrorInfoEnum mvpRetVal = (ErrorInfoEnum)ret;

            return mvpRetVal;
        }
        #endregion

        #region mvpComplement
        /// <summary>
        /// 区域的补集
        /// </summary>
        /// <param name="regions">待筛选的区域，判断合理性</param>
        /// <param name="regionComplements">区域的补集</param>
        /// <returns>状态码，具体状态码查询MvkRegionErrorCode</returns>
        public ErrorInfoEnum mvpComplement(ref MvpRegions regions, ref MvpRegions regionComplements)
        {
            MvpRegionStruct regionTmp = regions.GetRegionStruct();
            MvpRegionStruct regionComplementTmp = regionComplements.GetRegionStruct();

            // Both regions go by reference, and each has its struct written back afterwards.
            Int32 ret = RegionApi.mvpComplement(ref regionTmp, ref regionComplementTmp);

            // regions is a ref parameter and is refreshed from its struct, so any change the
            // native call made to the input struct reaches the caller.
            regions.Update(regionTmp);
            regionComplements.Update(regionComplementTmp);

            ErrorInfoEnum mvpRetVal = (ErrorInfoEnum)ret;

            return mvpRetVal;
        }
        #endregion

        #region mvpMirrorRegion
        /// <summary>
        /// 区域的镜像
        /// </summary>
        /// <param name="regions">待镜像的区域，判断合理性</param>
        /// <param name="regionMirrors">镜像后的区域</param>
        /// <param name="mode">镜像的方向（水平镜像或垂直镜像）</param>
        /// <param name="widthHeight">指定的图片宽或高，以保证镜像之后的区域仍在指定的范围内</param>
        /// <returns>状态码，具体状态码查询MvkRegionErrorCode</returns>
        public ErrorInfoEnum mvpMirrorRegion(ref MvpRegions regions, ref MvpRegions regionMirrors, ERegionMirrorType mode, int widthHeight)
        {
            MvpRegionStruct regionTmp = regions.GetRegionStruct();
            MvpRegionStruct regionMirrorTmp = regionMirrors.GetRegionStruct();

            // mode is cast to int to choose horizontal or vertical mirroring. widthHeight is the
            // image size the mirror is taken against, and both regions are refreshed afterwards.
            Int32 ret = RegionApi.mvpMirrorRegion(ref regionTmp, ref regionMirrorTmp, (int)mode, widthHeight);

            regions.Update(regionTmp);
            regionMirrors.Update(regionMirrorTmp);

            ErrorInfoEnum mvpRetVal = (ErrorInfoEnum)ret;

            return mvpRetVal;
        }
        #endregion

        #endregion
    }
}
