using System;
using System.Runtime.InteropServices;
using MelvaRa.Common.Params;

namespace MelvaRa.Recognition.DataCode
{
    /// <summary>
    /// One decoded data code as laid out natively.
    /// </summary>
    public struct MvpDcCodeInfo
    {
        /// <summary>
        /// Read dataLen bytes rather than scanning for the terminator.
        /// </summary>
        public IntPtr pData;                //< 码值（dataLen个字节，以0结尾）
        public int dataLen;                 //< 码值长度
        /// <summary>
        /// Exactly 4 points are required for the layout.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public MvpPoint2D32f[] pPointPos;   //< 码四个顶点：左上、右上、右下、左下
        public int quality;                 //< 码质量
        public int type;                    //< 码种类（EMvpDataCodeType）
        public double angle;                //< 码朝向角度
        /// <summary>
        /// The three quality pointers are each IntPtr.Zero when that grading was not done; check
        /// each one before reading.
        /// </summary>
        public IntPtr dpmQE;                //< DPM质量检验项（MvpQeItemsDPM），未评定时为空
        public IntPtr iso15415QE;           //< ISO15415质量检验项（MvpQeItemsISO15415），未评定时为空
        public IntPtr semiQE;               //< SEMI质量检验项（MvpQeItemsSEMI），未评定时为空
        public int signPolarity;            //< 码相对于背景的极性
        public int version;                 //< 码的版本
        public int signMirror;              //< 码是否镜像
        public double edgeContrast;         //< 边界对比度
        public double ppm;                  //< 每模块像素数
        /// <summary>
        /// Exactly 16 ints are required; other lengths fail when marshalled.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public int[] reserved;              //< 保留字段
    }
}
