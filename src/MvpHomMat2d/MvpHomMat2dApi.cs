using System;
using System.Runtime.InteropServices;
using MelvaRa.Common.Params;

namespace MelvaRa.MvpHomMat2d
{
    /// <summary>
    /// Static bindings for building, composing and applying 2D homogeneous matrices. Every call
    /// returns an int status code. The matrix builders read homSrc and write the result to homDst,
    /// so a chain of steps must feed each homDst into the next homSrc. The identity matrix is the
    /// starting point, and its doc gives the layout: Matrix[0]=1, Matrix[3]=1, every other entry 0.
    /// Angles are in radians. Row means the Y direction and grows downward; col means the X
    /// direction and grows to the right. For example, translating the identity by tRow=5 and tCol=3
    /// maps point (row 0, col 0) to (row 5, col 3). The point functions take "ref MvpPoint2D64f"
    /// plus ptNum, which passes only the address of the first element, so the caller must pass the
    /// first item of a contiguous array holding at least ptNum points. The same holds for the
    /// output buffer. The pair-fitting calls read ptNum entries from both pt1 and pt2, so the two
    /// arrays must be the same length and in matching order.
    /// </summary>
    class MvpHomMat2dApi
    {
        /// <summary>
        /// Same library as the matching bindings, named with its extension. Both spellings resolve
        /// to one file on Windows, so the two classes share one loaded module.
        /// </summary>
        private const string dllName = "ZalveviaAlgorithm64.dll";

        #region 创建齐次变换矩阵
        /// <summary>
        /// 创建齐次变换矩阵,反射矩阵:Matrix[0]=1,Matrix[1]=0,Matrix[2]=0,Matrix[3]=1,Matrix[4]=0,Matrix[5]=0
        /// </summary>
        /// <param name="homMat"></param>
        /// <returns></returns>
        [DllImport(dllName)]
        public static extern int mvpHomMat2dIdentity(ref MvpHomMatStruct homMat);
        /// <summary>
        /// 计算齐次矩阵的逆矩阵
        /// </summary>
        /// <param name="homSrc"></param>
        /// <param name="homDst"></param>
        /// <returns></returns>
        [DllImport(dllName)]
        public static extern int mvpHomMat2dInvert(ref MvpHomMatStruct homSrc, ref MvpHomMatStruct homDst);
        /// <summary>
        /// 根据输入的齐次变换矩阵生成沿两坐标轴平移的变换矩阵
        /// </summary>
        /// <param name="homSrc"></param>
        /// <param name="tRow">往Y轴方向平移,向上为负,向下为正</param>
        /// <param name="tCol">往X轴方向平移,向左为负,向右为正</param>
        /// <param name="homDst"></param>
        /// <returns></returns>
        [DllImport(dllName)]
        public static extern int mvpHomMat2dTranslate(ref MvpHomMatStruct homSrc, double tRow, double tCol, ref MvpHomMatStruct homDst);
        /// <summary>
        /// 求两点之间的匹配变换关系
        /// </summary>
        /// <param name="pt1"></param>
        /// <param name="angle1"></param>
        /// <param name="pt2"></param>
        /// <param name="angle2"></param>
        /// <param name="homMat"></param>
        /// <returns></returns>
        [DllImport(dllName)]
        public static extern int mvpVectorAngleToRigid(
                            IntPtr pt1, double angle1, IntPtr pt2, double angle2, ref MvpHomMatStruct homMat);
        #endregion 创建齐次变换矩阵

        #region 三维投影
        /// <summary>
        /// 基于齐次变换矩阵点之间的几何变换映射在图像操作上的点集
        /// </summary>
        /// <param name="homMat"></param>
        /// <param name="ptSrc"></param>
        /// <param name="ptNum"></param>
        /// <param name="ptDst"></param>
        /// <returns></returns>
        [DllImport(dllName)]
        public static extern int mvpAffineTransPixel(ref MvpHomMatStruct homMat, ref MvpPoint2D64f ptSrc, int ptNum, ref MvpPoint2D64f ptDst);
        /// <summary>
        /// 基于仿射变换矩阵点之间的几何变换映射在图像操作上的点集
        /// </summary>
        /// <param name="homMat"></param>
        /// <param name="ptSrc"></param>
        /// <param name="ptNum"></param>
        /// <param name="ptDst"></param>
        /// <returns></returns>
        [DllImport(dllName)]
        public static extern int mvpAffineTransPoint2d(ref MvpHomMatStruct homMat, ref MvpPoint2D64f ptSrc, int ptNum, ref MvpPoint2D64f ptDst);
        /// <summary>
        /// 合并两个仿射变换矩阵,将两个齐次变换矩阵merge后只写到homMat3里面
        /// </summary>
        /// <param name="homSrc1"></param>
        /// <param name="homSrc2"></param>
        /// <param name="homDst"></param>
        /// <returns></returns>
        [DllImport(dllName)]
        public static extern int mvpHomMat2dCompose(ref MvpHomMatStruct homSrc1, ref MvpHomMatStruct homSrc2, ref MvpHomMatStruct homDst);
        /// <summary>
        /// 计算齐次变换矩阵的行列式
        /// 来源:
        /// 1、Ma Yi, Weiwei Q, An invitation to 3-D Vision from Images to Geometric Models. Springer,New York,2003, pp120-124.
        /// 2、MVTec
        /// </summary>
        /// <param name="homMat"></param>
        /// <param name="determinant"></param>
        /// <returns></returns>
        [DllImport(dllName)]
        public static extern int mvpHomMat2dDeterminant(ref MvpHomMatStruct homMat, ref double determinant);
        /// <summary>
        /// 齐次变换矩阵在全局空间的旋转,绕坐标点(pRow,pCol)
        /// </summary>
        /// <param name="homSrc"></param>
        /// <param name="angle">弧度</param>
        /// <param name="pRow"></param>
        /// <param name="pCol"></param>
        /// <param name="homDst"></param>
        /// <returns></returns>
        [DllImport(dllName)]
        public static extern int mvpHomMat2dRotate(ref MvpHomMatStruct homSrc, double angle, double pRow, double pCol, ref MvpHomMatStruct homDst);
        /// <summary>
        /// 齐次变换矩阵在局部空间的旋转
        /// </summary>
        /// <param name="homSrc"></param>
        /// <param name="angle">弧度</param>
        /// <param name="homDst"></param>
        /// <returns></returns>
        [DllImport(dllName)]
        public static extern int mvpHomMat2dRotateLocal(ref MvpHomMatStruct homSrc, double angle, ref MvpHomMatStruct homDst);
        /// <summary>
        /// 齐次变换矩阵在全局空间的缩放
        /// </summary>
        /// <param name="homSrc"></param>
        /// <param name="sRow">Y方向的缩放比例</param>
        /// <param name="sCol">X方向的缩放比例</param>
        /// <param name="pRow"></param>
        /// <param name="pCol"></param>
        /// <param name="homDst"></param>
        /// <returns></returns>
        [DllImport(dllName)]
        public static extern int mvpHomMat2dScale(ref MvpHomMatStruct homSrc, double sRow, double sCol, double pRow, double pCol, ref MvpHomMatStruct homDst);
        /// <summary>
        /// 齐次变换矩阵在局部空间的缩放
        /// </summary>
        /// <param name="homSrc"></param>
        /// <param name="sRow">Y方向的缩放比例</param>
        /// <param name="sCol">X方向的缩放比例</param>
        /// <param name="homDst"></param>
        /// <returns></returns>
        [DllImport(dllName)]
        public static extern int mvpHomMat2dScaleLocal(ref MvpHomMatStruct homSrc, double sRow, double sCol, ref MvpHomMatStruct homDst);
        /// <summary>
        /// 齐次变换矩阵在全局空间的倾斜
        /// </summary>
        /// <param name="homSrc"></param>
        /// <param name="angle">弧度</param>
        /// <param name="axis">0代表绕X轴做错切,1代表绕Y轴做错切</param>
        /// <param name="pRow"></param>
        /// <param name="pCol"></param>
        /// <param name="homDst"></param>
        /// <returns></returns>
        [DllImport(dllName)]
        public static extern int mvpHomMat2dSlant(ref MvpHomMatStruct homSrc, double angle, int axis, double pRow, double pCol, ref MvpHomMatStruct homDst);
        /// <summary>
        /// 齐次变换矩阵在局部空间的倾斜
        /// </summary>
        /// <param name="homSrc"></param>
        /// <param name="angle">弧度</param>
        /// <param name="axis">0代表绕X轴做错切,1代表绕Y轴做错切</param>
        /// <param name="homDst"></param>
        /// <returns></returns>
        [DllImport(dllName)]
        public static extern int mvpHomMat2dSlantLocal(ref MvpHomMatStruct homSrc, double angle, int axis, ref MvpHomMatStruct homDst);
        /// <summary>
        /// 齐次变换矩阵到仿射矩阵的分解,齐次矩阵可以分解为三个矩阵的乘积:[Hom] = [MT]x[R]x[MS].
        /// </summary>
        /// <param name="homMat"></param>
        /// <param name="sRow">缩放量参数</param>
        /// <param name="sCol">缩放量参数</param>
        /// <param name="phi">旋转量参数</param>
        /// <param name="theta">斜切量参数</param>
        /// <param name="tRow">平移量参数</param>
        /// <param name="tCol">平移量参数</param>
        /// <returns></returns>
        [DllImport(dllName)]
        public static extern int mvpHomMat2dToAffinePar(ref MvpHomMatStruct homMat, ref double sRow, ref double sCol, ref double phi,
                                                                      ref double theta, ref double tRow, ref double tCol);
        /// <summary>
        /// 齐次变换矩阵的平移，在局部空间的平移
        /// </summary>
        /// <param name="homSrc"></param>
        /// <param name="tRow">Y轴方向的平移量,同时向上为负,向下为正</param>
        /// <param name="tCol">X轴方向的平移量,同时向左为负,向右为正</param>
        /// <param name="homDst"></param>
        /// <returns></returns>
        [DllImport(dllName)]
        public static extern int mvpHomMat2dTranslateLocal(ref MvpHomMatStruct homSrc, double tRow, double tCol, ref MvpHomMatStruct homDst);
        /// <summary>
        /// 齐次变换矩阵的转置
        /// </summary>
        /// <param name="homSrc"></param>
        /// <param name="homDst"></param>
        /// <returns></returns>
        [DllImport(dllName)]
        public static extern int mvpHomMat2dTranspose(ref MvpHomMatStruct homSrc, ref MvpHomMatStruct homDst);
        /// <summary>
        /// 基于投影变换矩阵点之间的几何变换映射在图像操作上的点集
        /// </summary>
        /// <param name="homMat"></param>
        /// <param name="ptSrc"></param>
        /// <param name="ptNum"></param>
        /// <param name="ptDst"></param>
        /// <returns></returns>
        [DllImport(dllName)]
        public static extern int mvpProjectiveTransPixel(ref MvpHomMatStruct homMat, ref MvpPoint2D64f ptSrc, int ptNum, ref MvpPoint2D64f ptDst);
        /// <summary>
        /// 基于齐次变换矩阵求点集的齐次坐标
        /// </summary>
        /// <param name="homMat"></param>
        /// <param name="ptSrc"></param>
        /// <param name="ptNum"></param>
        /// <param name="ptDst"></param>
        /// <returns></returns>
        [DllImport(dllName)]
        public static extern int mvpProjectiveTransPoint2d(ref MvpHomMatStruct homMat, ref MvpPoint3D64f ptSrc, int ptNum, ref MvpPoint3D64f ptDst);
        /// <summary>
        /// 基于任意图像同名点求解齐次变换矩阵:最小二乘法基于单应矩阵求解同名点之间的几何变换,没有最佳拟合误差
        /// </summary>
        /// <param name="pt1">待求变换矩阵基准图像的特征点集,[N1,2]</param>
        /// <param name="pt2">待求变换矩阵模板图像的特征点集,[N2,2]</param>
        /// <param name="ptNum">要求匹配特征点对的的个数</param>
        /// <param name="homMat">输出齐次变换变换矩阵</param>
        /// <returns></returns>
        [DllImport(dllName)]
        public static extern int mvpVectorToHomMat2d(ref MvpPoint2D64f pt1, ref MvpPoint2D64f pt2, int ptNum, ref MvpHomMatStruct homMat);
        /// <summary>
        /// 基于任意图像同名点求解三维透射投影齐次变换矩阵:
        /// 最小二乘法基于单应矩阵求解同名点之间的几何变换,没有最佳拟合误差
        /// </summary>
        /// <param name="pt1">待求变换矩阵基准图像的特征点集,[N1,2]</param>
        /// <param name="pt2">待求变换矩阵模板图像的特征点集,[N2,2]</param>
        /// <param name="ptNum">要求匹配特征点对的的个数</param>
        /// <param name="homMat">输出齐次变换变换矩阵</param>
        /// <returns></returns>
        [DllImport(dllName)]
        public static extern int mvpVectorToProjHomMat2d(ref MvpPoint2D64f pt1, ref MvpPoint2D64f pt2, int ptNum, ref MvpHomMatStruct homMat);
        /// <summary>
        /// 输出从第一个输入点集到第二个输入点集的刚性变换矩阵的参数
        /// </summary>
        /// <param name="pt1"></param>
        /// <param name="pt2"></param>
        /// <param name="ptNum"></param>
        /// <param name="homMa">输出刚性变换矩阵的参数:angle,TCol,Trow</param>
        /// <returns></returns>
        [DllImport(dllName)]
        public static extern int mvpVectorToRigid(ref MvpPoint2D64f pt1, ref MvpPoint2D64f pt2, int ptNum, ref MvpHomMatStruct homMa);
        /// <summary>
        /// 利用奇异值分解,输出从第一个条件点集到第二个条件点集相似变换矩阵(匹配变换矩阵)的参数
        /// </summary>
        /// <param name="pt1"></param>
        /// <param name="pt2"></param>
        /// <param name="ptNum">pt1和pt2数组大小,输出数组homMat的长度是2 * ptNum</param>
        /// <param name="homMat">依次是sRow,sCol,phi,theta,tRow,tCol</param>
        /// <returns></returns>
        [DllImport(dllName)]
        public static extern int mvpVectorToSimilarity(ref MvpPoint2D64f pt1, ref MvpPoint2D64f pt2, int ptNum, ref MvpHomMatStruct homMat);
        #endregion 三维投影
    }
}
