/*
 * Wraps a 2D homogeneous transformation matrix, stored as nine doubles in mat plus eighteen
 * reserved ints, and links it to native matrix, image, region and contour routines. Some methods
 * turn the object into an MvpHomMatStruct with getHomMatStruct, call a native API, and copy the
 * result back with update. Most methods instead call the shared internalMvpHomMat2dTool, which
 * writes matrix results into a newly constructed identity MvpHomMat and returns it. Every point
 * method except MvpHomVectorToProjHomMat2d converts row/column arguments into point structs whose
 * x is the column and y is the row, and swaps them back on output. Persistence uses
 * BinaryFormatter with the keys "mat" and "reserved", and reading uses a binder that admits only
 * this class.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.ComponentModel;
using MelvaRa;
using MelvaRa.Region.Params;
using MelvaRa.MvpContour.Params;
using MelvaRa.MvpArithmetic;
using MelvaRa.ImageRoi.Params;
using MelvaRa.MvpHomMat2d;

namespace MelvaRa.Common.Params
{
    /// <summary>
    /// 仿射变换矩阵数据结构
    /// </summary>
    [Serializable]
    public class MvpHomMat : ISerializable
    {
        /// <summary>
        /// 仿射变换矩阵
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 9)]
        public double[] mat;

        /// <summary>
        /// 保留
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 18)]
        public int[] reserved;

        /// <summary>
        /// NonSerialized keeps the tool out of the stream. Because the field has an initializer, C#
        /// runs it in every constructor that does not chain to this(), including the
        /// deserialization constructor, so objects read back from a stream still have a tool for
        /// the methods below.
        /// </summary>
        [NonSerialized]
        internal MvpHomMat2dTool internalMvpHomMat2dTool = new MvpHomMat2dTool();

        /// <summary>
        /// 仿射变换矩阵构造函数，矩阵初始化为单位矩阵
        /// </summary>
        public MvpHomMat()
        {
            // Starts from an empty struct and lets the native identity routine fill it, so a new
            // matrix holds identity values. The error code is reported before update copies mat
            // and reserved into this object.
            MvpHomMatStruct mvpHomMat;
            mvpHomMat = new MvpHomMatStruct();
            int errorCode = MvpHomMat2dApi.mvpHomMat2dIdentity(ref mvpHomMat);
                           MvpAPI.ErrorMessage(errorCode);

            update(mvpHomMat);
        }

        /// <summary>
        /// 反序列化MvpHomMat对象
        /// </summary>
        /// <param name="info">反序列化的信息数据流</param>
        /// <param name="context">反序列化的上下文</param>
        protected MvpHomMat(SerializationInfo info, StreamingContext context)
        {
            // Reads the same keys that GetObjectData writes. Renaming "mat" or "reserved" on only
            // one side makes GetValue fail for data that was already written.
            mat = (double[])info.GetValue("mat", typeof(double[]));

            reserved = (int[])info.GetValue("reserved", typeof(int[]));
        }

        /// <summary>
        /// 序列化MvpHomMat对象
        /// </summary>
        /// <param name="info">序列化的输出流</param>
        /// <param name="context">序列化的上下文</param>
        [EditorBrowsable(EditorBrowsableState.Never)]
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // These two keys are all the state that is persisted. internalMvpHomMat2dTool is not
            // stored; its initializer rebuilds it on load.
            info.AddValue("mat", mat);
            info.AddValue("reserved", reserved);
        }

        /// <summary>
        /// 反序列化MvpHomMat对象
        /// </summary>
        /// <param name="stream">反序列化MvpHomMat对象的数据流</param>
        public void Deserialize(Stream stream)
        {
            // Reads a complete MvpHomMat from the stream into a temporary object. The binder
            // throws SerializationException for any type name it is asked to bind other than
            // MvpHomMat's full name.
            BinaryFormatter deserializer = new BinaryFormatter();
            deserializer.Binder = new MvpHomMatSerializationBinder();

            MvpHomMat homMat = (MvpHomMat)deserializer.Deserialize(stream);
            // Copies the loaded arrays into this instance instead of returning the temporary
            // object, so code that holds a reference to this object sees the new matrix.
            mat = homMat.mat;
            reserved = homMat.reserved;
        }

        /// <summary>
        /// 将MvpHomMat对象序列化
        /// </summary>
        /// <param name="stream">序列化MvpHomMat对象的数据流</param>
        public void Serialize(Stream stream)
        {
            // The formatter writes this object through ISerializable.GetObjectData, so only mat
            // and reserved reach the stream.
            BinaryFormatter serializer = new BinaryFormatter();

            serializer.Serialize(stream, this);
        }

        /// <summary>
        /// 将当前MvpHomMat对象序列化后的数据流写入到文件中
        /// </summary>
        /// <param name="filePath">序列化MvpHomMat对象的文件路径</param>
        public void MvpSerializeWriteFile(string filePath)
        {
            // FileMode.Create replaces any existing file with the same name. The using block
            // closes the file even if serialization throws.
            using (FileStream fileStream = new FileStream(filePath, FileMode.Create))
            {
                this.Serialize(fileStream);
            }
        }

        /// <summary>
        /// 将当前MvpHomMat对象反序列化
        /// </summary>
        /// <param name="filePath">反序列化MvpHomMat对象的文件路径</param>
        public void MvpDeserializeReadFile(string filePath)
        {
            // FileMode.Open requires the file to exist and throws otherwise. On success, this
            // object's mat and reserved are replaced by the file's contents.
            using (FileStream fileStream = new FileStream(filePath, FileMode.Open))
            {
                this.Deserialize(fileStream);
            }
        }

        /// <summary>
        /// Copies the native struct's arrays into this object. It is paired with getHomMatStruct
        /// around native calls so that results written into the struct become visible here.
        /// </summary>
        internal void update(MvpHomMatStruct homMatStruct)
        {
            this.mat = homMatStruct.mat;
            this.reserved = homMatStruct.reserved;
        }

        /// <summary>
        /// Builds the struct passed to native calls from the current mat and reserved. Callers that
        /// pass it by ref must call update afterwards to keep the result.
        /// </summary>
        internal MvpHomMatStruct getHomMatStruct()
        {
            MvpHomMatStruct homMatStruct = new MvpHomMatStruct();
            homMatStruct.mat = this.mat;
            homMatStruct.reserved = this.reserved;
            return homMatStruct;
        }

        /// <summary>
        /// 创建MvpCore.MvpTuple的隐式类型转换实例
        /// </summary>
        /// <param name="t">原MvpHomMat实例</param>
        /// <returns>转换后的MvpCore.MvpTuple实例</returns>
        public static implicit operator MvpCore.MvpTuple(MvpHomMat t)
        {
            // Only mat is converted; reserved is not carried over. A null t raises
            // NullReferenceException when mat is read.
            return t.mat;
        }

        /// <summary>
        /// 使用2D变换矩阵对输入的图像进行仿射变换(先旋转, 再平移)
        /// </summary>
        /// <param name="image">输入的待变换图像</param>
        /// <param name="interpolation">指定使用的插值算法</param>
        /// <param name="adaptImageSize">原有图像范围内该函数返回图像范围的插值方法</param>
        /// <returns>返回变换后的输出图像</returns>
        public MvpImage MvpAffineTransImage(MvpImage image, EMvpInterType interpolation, bool adaptImageSize)
        {
            // A request for MVP_INTERPOLATION_CONSTANT is replaced by bilinear before delegating,
            // so callers who pass constant get bilinear output. Every other mode passes through
            // unchanged.
            if (interpolation == EMvpInterType.MVP_INTERPOLATION_CONSTANT)
                interpolation = EMvpInterType.MVP_INTERPOLATION_BILINEAR;

            // The image's own MvpAffineTransImage does the work with this matrix; this method adds
            // only the interpolation substitution above.
            MvpImage newImage = image.MvpAffineTransImage(this, interpolation, adaptImageSize);
            return newImage;
        }

        /// <summary>
        /// 将投影变换矩阵应用于输入图像
        /// </summary>
        /// <param name="image">输入图像</param>
        /// <param name="interpolation">指定要使用的插值算法</param>
        /// <param name="adaptImageSize">调整框架</param>
        /// <param name="transFormDomain">拓展仿射变换领域</param>
        /// <returns>返回投影后的输出图像对象</returns>
        public MvpImage MvpProjectiveTransImage(MvpImage image, EMvpProjectiveTransInterpolation interpolation, EMvpProjectiveTransAdaptSize adaptImageSize, EMvpProjectiveTransFormDomain transFormDomain)
        {
            // Creates a fresh output image whose struct the native routine fills. Both the output
            // struct and the input struct go by ref, so both wrappers are refreshed from them
            // afterwards.
            MvpHomMatStruct homMat = getHomMatStruct();
            MvpImage toImg = new MvpImage();
            MvpImageStruct toImage = toImg.GetImageStruct();

            MvpImageStruct transImage = image.GetImageStruct();
            // The three enum arguments are passed as their integer values, so those values must
            // match what the native routine expects.
            int errorCode = MvpArithmeticApi.mvpProjectiveTransImage(ref transImage, ref toImage, ref homMat, (int)interpolation, (int)adaptImageSize, (int)transFormDomain);
            MvpAPI.ErrorMessage(errorCode);

            // The input image is also updated from transImage, because it was passed by ref and
            // the native call could have rewritten it.
            image.Update(transImage);
            toImg.Update(toImage);
            return toImg;
        }

        /// <summary>
        /// 计算将点集(px,py)映射到具有Hommat2D矩阵的点集(qx,qy)的投影变换矩阵
        /// </summary>
        /// <param name="px">原始点的一组行坐标</param>
        /// <param name="py">原始点的一组列坐标</param>
        /// <param name="pw">原始点的一组比例系数</param>
        /// <param name="qx">变换后点的一组行坐标</param>
        /// <param name="qy">变换后点的一组列坐标</param>
        /// <param name="qw">变换后点的一组比例系数</param>
        /// <param name="method">矩阵计算方法</param>
        public void MvpHomVectorToProjHomMat2d(double[] px, double[] py, double[] pw, double[] qx, double[] qy, double[] qw, EMvpHommatMethod method)
        {
            // Starts from the current matrix, and at the end overwrites this object with the
            // computed projective matrix.
            MvpHomMatStruct homMat_t = getHomMatStruct();

            // Both point arrays are sized from px. py, pw, qx, qy and qw must each hold at least
            // px.Length values, or the loop throws IndexOutOfRangeException.
            MvpPoint3D64f[] point_t = new MvpPoint3D64f[px.Length];
            MvpPoint3D64f[] aftpoint_t = new MvpPoint3D64f[px.Length];

            for (int i = 0; i < px.Length; i++)
            {
                // Unlike the other point methods here, px goes to x and py goes to y with no
                // row/column swap, and pw and qw become z. For example, (2, 4, 1) becomes x=2,
                // y=4, z=1.
                point_t[i].x = px[i];
                point_t[i].y = py[i];
                point_t[i].z = pw[i];

                aftpoint_t[i].x = qx[i];
                aftpoint_t[i].y = qy[i];
                aftpoint_t[i].z = qw[i];
            }

            // Passing ref to element 0 gives the native routine the start of each contiguous
            // array, together with the count px.Length. An empty px makes point_t[0] throw
            // IndexOutOfRangeException before any native call.
            int errorCode = MvpArithmeticApi.mvpHomVectorToProjHomMat2d(ref point_t[0], ref aftpoint_t[0], px.Length, (int)method, ref homMat_t);
                           MvpAPI.ErrorMessage(errorCode);

            // The result replaces this matrix in place; nothing is returned.
            update(homMat_t);
        }

        /// <summary>
        /// 使用2D变换矩阵对输入的图像进行仿射变换(先旋转, 再平移, 返回指定大小的图像)
        /// </summary>
        /// <param name="image">输入的待变换图像</param>
        /// <param name="interpolation">指定使用的插值算法</param>
        /// <param name="width">返回图像的宽</param>
        /// <param name="height">返回图像的高</param>
        /// <returns>返回变换后的输出图像</returns>
        public MvpImage MvpAffineTransImageSize(MvpImage image, EMvpInterType interpolation, int width, int height)
        {
            // Applies the same constant-to-bilinear substitution as MvpAffineTransImage. width and
            // height are forwarded unchanged to the image's own MvpAffineTransImageSize.
            if (interpolation == EMvpInterType.MVP_INTERPOLATION_CONSTANT)
                interpolation = EMvpInterType.MVP_INTERPOLATION_BILINEAR;

            MvpImage newImage = image.MvpAffineTransImageSize(this, interpolation, width, height);
            return newImage;
        }

        /// <summary>
        /// 使用2D变换矩阵对输入Regions进行仿射变换(先旋转, 再平移)
        /// </summary>
        /// <param name="region">输入的待变换Regions</param>
        /// <param name="interpolate">指定使用的插值算法</param>
        /// <returns>返回变换后的Regions</returns>
        public MvpRegions MvpAffineTransRegion(MvpRegions region, EMvpInterType interpolate)
        {
            // Regions get the same substitution: MVP_INTERPOLATION_CONSTANT becomes bilinear
            // before the region's own MvpAffineTransRegion runs.
            if (interpolate == EMvpInterType.MVP_INTERPOLATION_CONSTANT)
                interpolate = EMvpInterType.MVP_INTERPOLATION_BILINEAR;

            MvpRegions regionNew = region.MvpAffineTransRegion(this, interpolate);
            return regionNew;
        }

        /// <summary>
        /// 对2D变换矩阵输入的XLDContours对象进行仿射变换(先旋转, 再平移)
        /// </summary>
        /// <param name="contours">输入的待变换XLDContours对象</param>
        /// <returns>返回变换后的XLDContours对象</returns>
        public MvpContours MvpAffineTransContourXld(MvpContours contours)
        {
            // There is no interpolation choice here; the contours object applies this matrix
            // itself and returns the new contours.
            MvpContours contoursTrans = contours.MvpAffineTransContourXld(this);
            return contoursTrans;
        }

        /// <summary>
        /// 计算2D仿射变换矩阵(返回的矩阵主对角线元素为1.0)
        /// </summary>
        public void MvpHomMat2dIdentity()
        {
            // Passes the current struct only as a buffer for the native identity routine, then
            // overwrites this object, which discards any earlier transformation.
            MvpHomMatStruct homMat = getHomMatStruct();

            int errorCode = MvpHomMat2dApi.mvpHomMat2dIdentity(ref homMat);
                           MvpAPI.ErrorMessage(errorCode);

            update(homMat);
        }

        /// <summary>
        ///  计算当前2D仿射变换矩阵的逆矩阵
        /// </summary>
        /// <returns>返回逆矩阵</returns>
        public MvpHomMat MvpHomMat2dInvert()
        {
            // The result object is constructed as identity and then filled by the tool, so the
            // inverse is returned as a separate matrix.
            MvpHomMat homMatInvert = new MvpHomMat();
            ErrorInfoEnum errorCode = internalMvpHomMat2dTool.mvpHomMat2dInvert(this, ref homMatInvert);
                                      MvpAPI.ErrorMessage(errorCode);
            return homMatInvert;
        }

        /// <summary>
        /// 在已有2D仿射变换矩阵的基础上加上平移操作
        /// </summary>
        /// <param name="tx">沿X轴平移的平移量,单位:像素</param>
        /// <param name="ty">沿Y轴平移的平移量,单位:像素</param>
        /// <returns>返回平移后2D仿射变换矩阵</returns>
        public MvpHomMat MvpHomMat2dTranslate(double tx, double ty)
        {
            // The tool writes the translated matrix into a fresh MvpHomMat, which is returned.
            // Because each call returns a matrix, calls such as
            // m.MvpHomMat2dTranslate(...).MvpHomMat2dRotate(...) can be chained to build up a
            // transformation.
            MvpHomMat homMat = new MvpHomMat();
            ErrorInfoEnum errorCode = internalMvpHomMat2dTool.mvpHomMat2dTranslate(this, tx, ty, ref homMat);
                                      MvpAPI.ErrorMessage(errorCode);
            return homMat;
        }

        /// <summary>
        /// 根据两个点的坐标和角度值计算2D刚体变换矩阵
        /// </summary>
        /// <param name="row1">源点的行坐标</param>
        /// <param name="column1">源点的列坐标</param>
        /// <param name="angle1">源点处坐标系的角度,单位孤度</param>
        /// <param name="row2">目标点的行坐标</param>
        /// <param name="column2">目标点的列坐标</param>
        /// <param name="angle2">目标点处坐标系的角度,单位孤度</param>
        public void MvpVectorAngleToRigid(double row1, double column1, double angle1, double row2, double column2, double angle2)
        {
            // Both points are built with x as the column and y as the row, matching the swap used
            // in this class. The angles are passed through as given, in radians.
            MvpPoint2D64f from = new MvpPoint2D64f { x = column1, y = row1 };

            MvpPoint2D64f to = new MvpPoint2D64f { x = column2, y = row2 };

            // The point structs are copied into unmanaged memory because the native routine takes
            // pointers. The buffers are released with Marshal.FreeHGlobal below.
            IntPtr ptr1 = MarshalTool.MarshalStructureToPtr(from);
            IntPtr ptr2 = MarshalTool.MarshalStructureToPtr(to);

            MvpHomMatStruct homMat = getHomMatStruct();

            int errorCode = MvpHomMat2dApi.mvpVectorAngleToRigid(ptr1, angle1, ptr2, angle2, ref homMat);
            // Both buffers are freed right after the native call and before the error is reported,
            // so they are released even if the report raises an exception.
            Marshal.FreeHGlobal(ptr1);
            Marshal.FreeHGlobal(ptr2);
            MvpAPI.ErrorMessage(errorCode);

            // The rigid matrix replaces this object's matrix in place.
            update(homMat);
        }

        /// <summary>
        /// 使用2D变换矩阵对像素坐标进行仿射变换,适用于手眼标定
        /// </summary>
        /// <param name="row">输入的原始点的行坐标</param>
        /// <param name="col">输入的原始点的列坐标</param>
        /// <param name="rowTrans">变换后匹配点的行坐标</param>
        /// <param name="colTrans">变换后匹配点的列坐标</param>
        public void MvpAffineTransPixel(double row, double col, out double rowTrans, out double colTrans)
        {
            // Single-element arrays let this one-point overload use the tool's array-based
            // mvpAffineTransPixel.
            MvpPoint2D64f[] point = new MvpPoint2D64f[1];

            MvpPoint2D64f[] transPoint = new MvpPoint2D64f[1];

            // x takes the column and y the row, and the result is read back the same way. So row
            // 10, col 20 goes in as x=20, y=10, and rowTrans comes from transPoint[0].y.
            point[0].x = col;
            point[0].y = row;
            ErrorInfoEnum errorCode = internalMvpHomMat2dTool.mvpAffineTransPixel(this, point, ref transPoint);
                                      MvpAPI.ErrorMessage(errorCode);

            rowTrans = transPoint[0].y;
            colTrans = transPoint[0].x;
        }

        /// <summary>
        /// 使用2D变换矩阵对像素坐标进行仿射变换,适用于手眼标定
        /// </summary>
        /// <param name="row">输入的原始点的行坐标集</param>
        /// <param name="col">输入的原始点的列坐标集</param>
        /// <param name="rowTrans">变换后匹配点的行坐标集</param>
        /// <param name="colTrans">变换后匹配点的列坐标集</param>
        public void MvpAffineTransPixel(double[] row, double[] col, out double[] rowTrans, out double[] colTrans)
        {
            // Both point arrays are sized from row, so col must hold at least row.Length values.
            MvpPoint2D64f[] point = new MvpPoint2D64f[row.Length];

            MvpPoint2D64f[] transPoint = new MvpPoint2D64f[row.Length];

            for (int i = 0; i < row.Length; i++)
            {
                point[i].x = col[i];
                point[i].y = row[i];
            }

            ErrorInfoEnum errorCode = internalMvpHomMat2dTool.mvpAffineTransPixel(this, point, ref transPoint);
            MvpAPI.ErrorMessage(errorCode);

            rowTrans = new double[row.Length];
            colTrans = new double[row.Length];

            // Swaps back: y of each transformed point becomes rowTrans, and x becomes colTrans.
            for (int i = 0; i < row.Length; i++)
            {
                rowTrans[i] = transPoint[i].y;
                colTrans[i] = transPoint[i].x;
            }
        }

        /// <summary>
        /// 使用2D变换矩阵对单个点进行仿射变换
        /// </summary>
        /// <param name="px">原始点的行坐标</param>
        /// <param name="py">原始点的列坐标</param>
        /// <param name="qy">变换之后点的列坐标</param>
        /// <returns>返回变换后点的行坐标</returns>
        public double MvpAffineTransPoint2d(double px, double py, out double qy)
        {
            // Per the parameter docs, px is the row and py the column, so py goes to x and px goes
            // to y.
            MvpPoint2D64f[] point = new MvpPoint2D64f[1];

            MvpPoint2D64f[] transPoint = new MvpPoint2D64f[1];

            point[0].x = py;
            point[0].y = px;

            ErrorInfoEnum errorCode = internalMvpHomMat2dTool.mvpAffineTransPoint2d(this, point, ref transPoint);
                                      MvpAPI.ErrorMessage(errorCode);

            // qy receives the transformed column (x), and the transformed row (y) is the return
            // value. For px=10, py=20 the tool sees x=20, y=10, and the new y is returned.
            qy = transPoint[0].x;

            double qx = transPoint[0].y;

            return qx;
        }

        /// <summary>
        /// 使用2D变换矩阵对点集进行仿射变换
        /// </summary>
        /// <param name="px">原始点的一组行坐标</param>
        /// <param name="py">原始点的一组列坐标</param>
        /// <param name="qy">变换之后点的列坐标数组</param>
        /// <returns>返回变换后点的行坐标数组</returns>
        public double[] MvpAffineTransPoint2d(double[] px, double[] py, out double[] qy)
        {
            // point is sized by px and transPoint by py. The loop reads py up to px's length, so
            // py needs at least px.Length entries.
            MvpPoint2D64f[] point = new MvpPoint2D64f[px.Length];

            MvpPoint2D64f[] transPoint = new MvpPoint2D64f[py.Length];

            for (int i = 0; i < px.Length; i++)
            {
                point[i].x = py[i];
                point[i].y = px[i];
            }

            // Output arrays are sized by px.Length, and the copy-back loop reads that many
            // transformed points.
            double[] qx = new double[px.Length];

            qy = new double[px.Length];

            ErrorInfoEnum errorCode = internalMvpHomMat2dTool.mvpAffineTransPoint2d(this, point, ref transPoint);
            MvpAPI.ErrorMessage(errorCode);

            // Each result splits back into qx, taken from y (the row), and qy, taken from x (the
            // column).
            for (int i = 0; i < px.Length; i++)
            {
                qx[i] = transPoint[i].y;
                qy[i] = transPoint[i].x;
            }

            return qx;
        }

        /// <summary>
        /// 计算两个2D仿射变换矩阵的乘积
        /// </summary>
        /// <param name="homMat2DRight">右矩阵操作数</param>
        /// <returns>返回两个矩阵的乘积</returns>
        public MvpHomMat MvpHomMat2dCompose(MvpHomMat homMat2DRight)
        {
            // this is the left operand and homMat2DRight the right one; the product is written
            // into a new matrix.
            MvpHomMat homMat2dThis = new MvpHomMat();
            ErrorInfoEnum errorCode = internalMvpHomMat2dTool.mvpHomMat2dCompose(this, homMat2DRight, ref homMat2dThis);
                                      MvpAPI.ErrorMessage(errorCode);
            return homMat2dThis;
        }

        /// <summary>
        /// 计算2D仿射变换矩阵的标量
        /// </summary>
        /// <returns>返回2D仿射变换矩阵的标量</returns>
        public double MvpHomMat2dDeterminant()
        {
            // det is initialised because C# requires ref arguments to be definitely assigned.
            double det = 0.0;

            ErrorInfoEnum errorCode = internalMvpHomMat2dTool.mvpHomMat2dDeterminant(this, ref det);
                                      MvpAPI.ErrorMessage(errorCode);

            return det;
        }

        /// <summary>
        /// 在当前2D仿射变换矩阵右侧加上旋转操作
        /// </summary>
        /// <param name="angle">绕点(px, py)旋转的角度值,单位:弧度</param>
        /// <param name="px">旋转中心行坐标</param>
        /// <param name="py">旋转中心列坐标</param>
        /// <returns>返回旋转后的2D仿射变换矩阵</returns>
        public MvpHomMat MvpHomMat2dRotate(double angle, double px, double py)
        {
            // Per the summary, rotation about (px, py) by angle radians is composed on the right
            // of this matrix. The result is a new object.
            MvpHomMat homMat2dRotate = new MvpHomMat();
            ErrorInfoEnum errorCode = internalMvpHomMat2dTool.mvpHomMat2dRotate(this, angle, px, py, ref homMat2dRotate);
                                      MvpAPI.ErrorMessage(errorCode);
            return homMat2dRotate;
        }

        /// <summary>
        /// 在当前2D仿射变换矩阵左侧加上绕原点(0,0)旋转操作
        /// </summary>
        /// <param name="angle">绕原点(0,0)旋转的角度,单位弧度</param>
        /// <returns>返回绕原点变换后的2D仿射变换矩阵</returns>
        public MvpHomMat MvpHomMat2dRotateLocal(double angle)
        {
            // Local variant with no centre argument: rotation is about (0,0) and, per the summary,
            // is applied on the left.
            MvpHomMat homMat2dRotateLocal = new MvpHomMat();
            ErrorInfoEnum errorCode = internalMvpHomMat2dTool.mvpHomMat2dRotateLocal(this, angle, ref homMat2dRotateLocal);
                                      MvpAPI.ErrorMessage(errorCode);
            return homMat2dRotateLocal;
        }

        /// <summary>
        /// 在当前2D仿射变换矩阵右侧加上缩放操作
        /// </summary>
        /// <param name="sx">沿X轴缩放的比例值</param>
        /// <param name="sy">沿Y轴缩放的比例值</param>
        /// <param name="px">见图</param>
        /// <param name="py">见图</param>
        /// <returns>返回缩放后的2D仿射变换矩阵</returns>
        public MvpHomMat MvpHomMat2dScale(double sx, double sy, double px, double py)
        {
            // Scales by sx and sy about the fixed point (px, py). A factor of 1 leaves that axis
            // unscaled.
            MvpHomMat homMat2dScale = new MvpHomMat();
            ErrorInfoEnum errorCode = internalMvpHomMat2dTool.mvpHomMat2dScale(this, sx, sy, px, py, ref homMat2dScale);
                                      MvpAPI.ErrorMessage(errorCode);
            return homMat2dScale;
        }

        /// <summary>
        /// 在当前2D仿射变换矩阵左侧加上绕原点(0,0)缩放操作
        /// </summary>
        /// <param name="sx">沿X轴缩放的比例值</param>
        /// <param name="sy">沿Y轴缩放的比例值</param>
        /// <returns>返回绕原点缩放后的2D仿射变换矩阵</returns>
        public MvpHomMat MvpHomMat2dScaleLocal(double sx, double sy)
        {
            // Local scaling about the origin, composed on the left per the summary; the result is
            // a new matrix.
            MvpHomMat homMat2dScaleLocal = new MvpHomMat();
            ErrorInfoEnum errorCode = internalMvpHomMat2dTool.mvpHomMat2dScaleLocal(this, sx, sy, ref homMat2dScaleLocal);
                                      MvpAPI.ErrorMessage(errorCode);
            return homMat2dScaleLocal;
        }

        /// <summary>
        /// 在当前2D仿射变换矩阵右侧加上相对于矩形某一边的倾斜操作
        /// </summary>
        /// <param name="angle">倾斜的角度值,单位:弧度</param>
        /// <param name="axis">倾斜的轴,可从枚举类型MvpAxis枚举值选择一个输入</param>
        /// <param name="px">矩形的一个角点行坐标</param>
        /// <param name="py">矩形的一个角点列坐标</param>
        /// <returns>返回倾斜后的2D仿射变换矩阵</returns>
        public MvpHomMat MvpHomMat2dSlant(double angle, MvpAxis axis, double px, double py)
        {
            // The axis enum is cast to int for the tool, so the axis choice travels as its numeric
            // value.
            MvpHomMat homMat2dSlant = new MvpHomMat();
            ErrorInfoEnum errorCode = internalMvpHomMat2dTool.mvpHomMat2dSlant(this, angle, (int)axis, px, py, ref homMat2dSlant);
                                      MvpAPI.ErrorMessage(errorCode);
            return homMat2dSlant;
        }

        /// <summary>
        /// 在当前2D仿射变换矩阵左侧加上倾斜操作
        /// </summary>
        /// <param name="angle">倾斜的角度值,单位:弧度</param>
        /// <param name="axis">倾斜的轴,可从枚举类型MvpAxis枚举值选择一个输入</param>
        /// <returns>返回加上倾斜操作后的2D仿射变换矩阵</returns>
        public MvpHomMat MvpHomMat2dSlantLocal(double angle, MvpAxis axis)
        {
            // Same as MvpHomMat2dSlant but without a reference corner; axis is passed as its
            // integer value.
            MvpHomMat homMat2dSlantLocal = new MvpHomMat();
            ErrorInfoEnum errorCode = internalMvpHomMat2dTool.mvpHomMat2dSlantLocal(this, angle, (int)axis, ref homMat2dSlantLocal);
                                      MvpAPI.ErrorMessage(errorCode);
            return homMat2dSlantLocal;
        }

        /// <summary>
        /// 将当前2D仿射变换矩阵转换参数形式的2D仿射变换矩阵
        /// </summary>
        /// <param name="sy">Y轴方向上的比例系数</param>
        /// <param name="angle">旋转的角度,单位弧度</param>
        /// <param name="theta">倾斜的角度,单位弧度</param>
        /// <param name="tx">X轴平移量,单位：像素</param>
        /// <param name="ty">Y轴平移量,单位：像素</param>
        /// <returns>返回X轴方向上的比例系数</returns>
        public double MvpHomMat2dToAffinePar(out double sy, out double angle, out double theta, out double tx, out double ty)
        {
            // Each out parameter is zeroed first because it is then passed by ref, which C# allows
            // only for definitely assigned variables.
            double sx = 0;
            sy = 0;
            angle = 0;
            theta = 0;
            tx = 0;
            ty = 0;

            // The tool splits this matrix into scale, rotation, slant and translation. sx comes
            // back as the return value, and the other five values arrive through the out
            // parameters.
            ErrorInfoEnum errorCode = internalMvpHomMat2dTool.mvpHomMat2dToAffinePar(this, ref sx, ref sy, ref angle,
                                                    ref theta, ref tx, ref ty);
                                      MvpAPI.ErrorMessage(errorCode);

            return sx;
        }

        /// <summary>
        /// 在当前2D仿射变换矩阵左侧加上平移操作
        /// </summary>
        /// <param name="tx">沿X轴平移的量,单位像素</param>
        /// <param name="ty">沿Y轴平移的量,单位像素</param>
        /// <returns>返回平移后的2D仿射变换矩阵</returns>
        public MvpHomMat MvpHomMat2dTranslateLocal(double tx, double ty)
        {
            // Per the summary, this translation is applied on the left, unlike
            // MvpHomMat2dTranslate; the result is a new matrix.
            MvpHomMat homMat2dTranslateLocal = new MvpHomMat();
            ErrorInfoEnum errorCode = internalMvpHomMat2dTool.mvpHomMat2dTranslateLocal(this, tx, ty, ref homMat2dTranslateLocal);
                                      MvpAPI.ErrorMessage(errorCode);
            return homMat2dTranslateLocal;
        }

        /// <summary>
        /// 获取当前2D仿射变换矩阵的转置矩阵
        /// </summary>
        /// <returns>返回当前2D仿射变换矩阵的转置矩阵</returns>
        public MvpHomMat MvpHomMat2dTranspose()
        {
            // The transpose is written into a fresh identity-initialised matrix and returned.
            MvpHomMat homMat2dTransose = new MvpHomMat();

            ErrorInfoEnum errorCode = internalMvpHomMat2dTool.mvpHomMat2dTranspose(this, ref homMat2dTransose);
                                      MvpAPI.ErrorMessage(errorCode);

            return homMat2dTransose;
        }

        /// <summary>
        /// 使用投影变换对单个点进行变换
        /// </summary>
        /// <param name="px">原始点坐标的行坐标</param>
        /// <param name="py">原始点坐标的列坐标</param>
        /// <param name="pw">原始点坐标的比例系数</param>
        /// <param name="qy">变换后点坐标的列坐标</param>
        /// <param name="qw">变换后点坐标的比例系数</param>
        /// <returns>返回变换后坐标的行坐标</returns>
        public double MvpProjectiveTransPoint2d(double px, double py, double pw, out double qy, out double qw)
        {
            // Builds a homogeneous point with x as the column, y as the row and z as the weight
            // pw. For px=5, py=7, pw=1 the tool sees (7, 5, 1).
            MvpPoint3D64f[] point = new MvpPoint3D64f[1];

            MvpPoint3D64f[] transPoint = new MvpPoint3D64f[1];

            point[0].x = py;
            point[0].y = px;
            point[0].z = pw;

            ErrorInfoEnum errorCode = internalMvpHomMat2dTool.mvpProjectiveTransPoint2d(this, point, ref transPoint);
            MvpAPI.ErrorMessage(errorCode);

            // Outputs are unswapped the same way: qy comes from x, qw from z, and the returned row
            // from y.
            qy = transPoint[0].x;

            qw = transPoint[0].z;

            return transPoint[0].y;
        }

        /// <summary>
        /// 使用投影变换对多个点进行变换
        /// </summary>
        /// <param name="px">原始点坐标的行坐标集</param>
        /// <param name="py">原始点坐标的列坐标集</param>
        /// <param name="pw">原始点坐标的比例系数集</param>
        /// <param name="qy">变换后点坐标的列坐标集</param>
        /// <param name="qw">变换后点坐标的比例系数集</param>
        /// <returns>返回变换后坐标的行坐标集</returns>
        public double[] MvpProjectiveTransPoint2d(double[] px, double[] py, double[] pw, out double[] qy, out double[] qw)
        {
            // Both point arrays are sized by px, so py and pw must hold at least px.Length values.
            MvpPoint3D64f[] point = new MvpPoint3D64f[px.Length];

            MvpPoint3D64f[] transPoint = new MvpPoint3D64f[px.Length];

            for (int i = 0; i < px.Length; i++)
            {
                point[i].x = py[i];
                point[i].y = px[i];
                point[i].z = pw[i];
            }

            ErrorInfoEnum errorCode = internalMvpHomMat2dTool.mvpProjectiveTransPoint2d(this, point, ref transPoint);
            MvpAPI.ErrorMessage(errorCode);

            double[] qx = new double[px.Length];

            qy = new double[px.Length];

            qw = new double[px.Length];

            // Each result is split back into row (y), column (x) and weight (z) arrays of length
            // px.Length.
            for (int i = 0; i < px.Length; i++)
            {
                qx[i] = transPoint[i].y;
                qy[i] = transPoint[i].x;
                qw[i] = transPoint[i].z;
            }

            return qx;
        }

        /// <summary>
        /// 使用投影变换对像素坐标进行变换
        /// </summary>
        /// <param name="row">原始像素点的行坐标</param>
        /// <param name="col">原始像素点的列坐标</param>
        /// <param name="rowTrans">变换后像素点的行坐标</param>
        /// <param name="colTrans">变换后像素点的列坐标</param>
        public void MvpProjectiveTransPixel(double row, double col, out double rowTrans, out double colTrans)
        {
            // This one-point pixel variant wraps the coordinates in single-element arrays, with x
            // as the column and y as the row.
            MvpPoint2D64f[] point = new MvpPoint2D64f[1];

            MvpPoint2D64f[] transPoint = new MvpPoint2D64f[1];

            point[0].x = col;
            point[0].y = row;
            ErrorInfoEnum errorCode = internalMvpHomMat2dTool.mvpProjectiveTransPixel(this, point, ref transPoint);
            MvpAPI.ErrorMessage(errorCode);

            // The row is read from y and the column from x, which undoes the swap above.
            rowTrans = transPoint[0].y;
            colTrans = transPoint[0].x;
        }

        /// <summary>
        /// 使用投影变换对像素坐标集数组进行变换
        /// </summary>
        /// <param name="row">原始像素点坐标的行坐标数组</param>
        /// <param name="col">原始像素点坐标的列坐标数组</param>
        /// <param name="rowTrans">变换后像素点坐标的行坐标数组</param>
        /// <param name="colTrans">变换后像素点坐标的列坐标数组</param>
        public void MvpProjectiveTransPixel(double[] row, double[] col, out double[] rowTrans, out double[] colTrans)
        {
            // point is sized by row and transPoint by col. The loop reads col up to row's length,
            // so col needs at least row.Length entries.
            MvpPoint2D64f[] point = new MvpPoint2D64f[row.Length];

            MvpPoint2D64f[] transPoint = new MvpPoint2D64f[col.Length];

            for (int i = 0; i < row.Length; i++)
            {
                point[i].x = col[i];
                point[i].y = row[i];
            }

            ErrorInfoEnum errorCode = internalMvpHomMat2dTool.mvpProjectiveTransPixel(this, point, ref transPoint);
            MvpAPI.ErrorMessage(errorCode);

            // Output arrays have row.Length entries, filled from y (row) and x (column) of each
            // transformed point.
            rowTrans = new double[row.Length];
            colTrans = new double[row.Length];

            for (int i = 0; i < row.Length; i++)
            {
                rowTrans[i] = transPoint[i].y;
                colTrans[i] = transPoint[i].x;
            }
        }

        /// <summary>
        /// 计算点(px,py)映射到点(qx,qy)的2D仿射变换矩阵
        /// </summary>
        /// <param name="px">原始点的行坐标</param>
        /// <param name="py">原始点的列坐标</param>
        /// <param name="qx">变换后点的行坐标</param>
        /// <param name="qy">变换后点的列坐标</param>
        /// <returns>返回由两个点计算的2D仿射变换矩阵</returns>
        public MvpHomMat MvpVectorToHomMat2d(double px, double py, double qx, double qy)
        {
            // One-element arrays let this single-point overload use the same array-based tool call
            // as the point-set overload.
            MvpPoint2D64f[] point = new MvpPoint2D64f[1];

            MvpPoint2D64f[] aftpoint = new MvpPoint2D64f[1];

            // This single-point overload passes rows as y and columns as x, the same row and
            // column swap used by the array overload.
            point[0].x = py;
            point[0].y = px;
            aftpoint[0].x = qy;
            aftpoint[0].y = qx;

            // The computed matrix is written into a new identity-initialised MvpHomMat and
            // returned. This object's own matrix is not passed to the tool.
            MvpHomMat homMat2dTAffine = new MvpHomMat();
            ErrorInfoEnum errorCode = internalMvpHomMat2dTool.mvpVectorToHomMat2d(point, aftpoint, ref homMat2dTAffine);
                                      MvpAPI.ErrorMessage(errorCode);

            return homMat2dTAffine;
        }

        /// <summary>
        /// 计算点集(px,py)映射到点集(qx,qy)的2D仿射变换矩阵
        /// </summary>
        /// <param name="px">原始点集的一组行坐标</param>
        /// <param name="py">原始点集的一组列坐标</param>
        /// <param name="qx">变换后点集的一组行坐标</param>
        /// <param name="qy">变换后点集的一组列坐标</param>
        /// <returns>返回由点集计算的2D仿射变换矩阵</returns>
        public MvpHomMat MvpVectorToHomMat2d(double[] px, double[] py, double[] qx, double[] qy)
        {
            // Both arrays are sized by px, so py, qx and qy must hold at least px.Length values.
            MvpPoint2D64f[] point = new MvpPoint2D64f[px.Length];

            MvpPoint2D64f[] aftpoint = new MvpPoint2D64f[px.Length];

            for (int i = 0; i < px.Length; i++)
            {
                // Here rows go to y and columns to x, as in the single-point overload.
                point[i].x = py[i];
                point[i].y = px[i];
                aftpoint[i].x = qy[i];
                aftpoint[i].y = qx[i];
            }

            // As in the single-point overload, this object's matrix is not passed, and the fitted
            // matrix is placed in a new MvpHomMat.
            MvpHomMat homMat2dTAffine = new MvpHomMat();
            ErrorInfoEnum errorCode = internalMvpHomMat2dTool.mvpVectorToHomMat2d(point, aftpoint, ref homMat2dTAffine);
                                      MvpAPI.ErrorMessage(errorCode);

            return homMat2dTAffine;
        }

        /// <summary>
        /// 根据两个点坐标计算2D刚体变换矩阵
        /// </summary>
        /// <param name="px">原始点的行坐标</param>
        /// <param name="py">原始点的列坐标</param>
        /// <param name="qx">变换后点的行坐标</param>
        /// <param name="qy">变换后点的列坐标</param>
        /// <returns>返回由两个点计算的2D刚体变换矩阵</returns>
        public MvpHomMat MvpVectorToRigid(double px, double py, double qx, double qy)
        {
            // Single-point rigid variant: the one pair of points is wrapped in one-element arrays
            // for the tool.
            MvpPoint2D64f[] point = new MvpPoint2D64f[1];

            MvpPoint2D64f[] aftpoint = new MvpPoint2D64f[1];

            // Rows go to y and columns to x, as in the affine overloads.
            point[0].x = py;
            point[0].y = px;
            aftpoint[0].x = qy;
            aftpoint[0].y = qx;

            // The result is a new matrix; this object's own matrix is not passed to
            // mvpVectorToRigid.
            MvpHomMat homMat2dRigid = new MvpHomMat();

            ErrorInfoEnum errorCode = internalMvpHomMat2dTool.mvpVectorToRigid(point, aftpoint, ref homMat2dRigid);
                                      MvpAPI.ErrorMessage(errorCode);

            return homMat2dRigid;
        }

        /// <summary>
        /// 根据点集计算2D刚体变换矩阵
        /// </summary>
        /// <param name="px">原始点的一组行坐标</param>
        /// <param name="py">原始点的一组列坐标</param>
        /// <param name="qx">变换后点的一组行坐标</param>
        /// <param name="qy">变换后点的一组列坐标</param>
        /// <returns>返回由点集计算的2D刚体变换矩阵</returns>
        public MvpHomMat MvpVectorToRigid(double[] px, double[] py, double[] qx, double[] qy)
        {
            // All four inputs are read up to px.Length, so py, qx and qy need at least that many
            // entries.
            MvpPoint2D64f[] point = new MvpPoint2D64f[px.Length];

            MvpPoint2D64f[] aftpoint = new MvpPoint2D64f[px.Length];

            for (int i = 0; i < px.Length; i++)
            {
                // Rows go to y and columns to x, as in MvpVectorToHomMat2d(double[]...).
                point[i].x = py[i];
                point[i].y = px[i];
                aftpoint[i].x = qy[i];
                aftpoint[i].y = qx[i];
            }

            // The fitted rigid matrix is placed in a new object and returned to the caller.
            MvpHomMat homMat2dRigid = new MvpHomMat();

            ErrorInfoEnum errorCode = internalMvpHomMat2dTool.mvpVectorToRigid(point, aftpoint, ref homMat2dRigid);
            MvpAPI.ErrorMessage(errorCode);

            return homMat2dRigid;
        }

        /// <summary>
        /// 根据点坐标计算2D相似变换矩阵
        /// </summary>
        /// <param name="px">原始点的行坐标</param>
        /// <param name="py">原始点的列坐标</param>
        /// <param name="qx">变换后点的行坐标</param>
        /// <param name="qy">变换后点的列坐标</param>
        /// <returns>返回由两个点计算的2D相似变换矩阵</returns>
        public MvpHomMat MvpVectorToSimilarity(double px, double py, double qx, double qy)
        {
            // Uses the same row/column swap as the other vector overloads: py goes to x and px to
            // y, and likewise qy and qx.
            MvpPoint2D64f[] point = new MvpPoint2D64f[1];

            MvpPoint2D64f[] aftpoint = new MvpPoint2D64f[1];

            point[0].x = py;
            point[0].y = px;
            aftpoint[0].x = qy;
            aftpoint[0].y = qx;

            // The similarity matrix is written into a new MvpHomMat; this object's matrix is not
            // passed to the tool.
            MvpHomMat homMat2dSim = new MvpHomMat();
            ErrorInfoEnum errorCode = internalMvpHomMat2dTool.mvpVectorToSimilarity(point, aftpoint, ref homMat2dSim);
                                      MvpAPI.ErrorMessage(errorCode);

            return homMat2dSim;
        }

        /// <summary>
        /// 根据点集计算2D相似变换矩阵
        /// </summary>
        /// <param name="px">原始点的一组行坐标</param>
        /// <param name="py">原始点的一组列坐标</param>
        /// <param name="qx">变换后点的一组行坐标</param>
        /// <param name="qy">变换后点的一组列坐标</param>
        /// <returns>返回由点集计算的2D相似变换矩阵</returns>
        public MvpHomMat MvpVectorToSimilarity(double[] px, double[] py, double[] qx, double[] qy)
        {
            // Arrays are sized by px, so py, qx and qy must hold at least px.Length values.
            MvpPoint2D64f[] point = new MvpPoint2D64f[px.Length];

            MvpPoint2D64f[] aftpoint = new MvpPoint2D64f[px.Length];

            for (int i = 0; i < px.Length; i++)
            {
                point[i].x = py[i];
                point[i].y = px[i];
                aftpoint[i].x = qy[i];
                aftpoint[i].y = qx[i];
            }

            // The fitted similarity matrix is returned as a new object; this object is not passed
            // to the tool.
            MvpHomMat homMat2dSim = new MvpHomMat();
            ErrorInfoEnum errorCode = internalMvpHomMat2dTool.mvpVectorToSimilarity(point, aftpoint, ref homMat2dSim);
                                      MvpAPI.ErrorMessage(errorCode);

            return homMat2dSim;
        }

        /// <summary>
        /// Serialize an analytic object array
        /// </summary>
        /// <returns>返回序列化的MvpSerializedItem对象</returns>
        public MvpSerializedItem MvpSerializeHomMat2d()
        {
            // The returned item owns a new MemoryStream, and the caller should Dispose the item
            // when done.
            MvpSerializedItem serializedItem = new MvpSerializedItem();
            using (MemoryStream stream = new MemoryStream())
            {
                BinaryFormatter serializer = new BinaryFormatter();
                serializedItem.serializedStream = new MemoryStream();
                // The formatter writes this object through GetObjectData, so only mat and reserved
                // are stored.
                serializer.Serialize(serializedItem.serializedStream, this);
                // Rewinds the stream so that a reader of serializedStream starts at the first
                // byte.
                serializedItem.serializedStream.Position = 0;

                return serializedItem;
            }
        }
    }

    /// <summary>
    /// 仅允许反序列化MvpHomMat类型的绑定器
    /// </summary>
    internal sealed class MvpHomMatSerializationBinder : SerializationBinder
    {
        /// <summary>
        /// Only the type name is compared and assemblyName is ignored, so MvpHomMat data written
        /// under another assembly name still binds here.
        /// </summary>
        public override Type BindToType(string assemblyName, string typeName)
        {
            if (typeName == typeof(MvpHomMat).FullName)
            {
                return typeof(MvpHomMat);
            }
            // Any other type name ends deserialization with this exception.
            throw new SerializationException("Unexpected type: " + typeName);
        }
    }
}
