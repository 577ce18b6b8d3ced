using MelvaRa.Common.Params;
using System.Runtime.InteropServices;

namespace MelvaRa.OCR.Params
{
    /// <summary>
    /// OCR算子DEBUG信息
    /// </summary>
    public class MvpOCRDebugParamEx
    {
        /// <summary>
        /// 二值化图
        /// </summary>
        public MvpImage imgBin;
        /// <summary>
        /// 预留
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 31)]
        public int[] reserved;
    }

    /// <summary>
    /// OCR算子DEBUG信息
    /// </summary>
    public class CMvpOCRDebugParam
    {
        /// <summary>
        /// 二值化图
        /// </summary>
        public MvpImage imgBin;
    }
}
