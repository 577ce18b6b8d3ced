using System;
using System.Runtime.InteropServices;
using MelvaRa.Common.Params;

namespace MelvaRa.Recognition.BarCode.Params
{
    /// <summary>
    /// One decoded barcode as laid out natively.
    /// </summary>
    public struct MvpBcCodeInfo
    {
        /// <summary>
        /// Read exactly len bytes from code; the length is given by len, not by a terminator.
        /// </summary>
        public IntPtr code;                 //< 码值（len个字节）
        public int len;                     //< 码值长度
        public int type;                    //< 码制（MvpBarcodeType）
        /// <summary>
        /// Exactly 4 points are required for the layout.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public MvpPoint2D32f[] pts;         //< 码四个顶点：左上、右上、右下、左下
        public double edgeContrast;         //< 边缘对比度
        public double ppm;                  //< 每模块像素数
        public double symbolIntegrity;      //< 符号完整度
        /// <summary>
        /// Check for IntPtr.Zero before reading the grades.
        /// </summary>
        public IntPtr iso15416QE;           //< ISO15416质量检验项（MvpQeItemsISO15416），未评定时为空
    }
}
