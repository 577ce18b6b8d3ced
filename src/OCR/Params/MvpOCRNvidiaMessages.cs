using System.Runtime.InteropServices;

namespace MelvaRa.OCR.Params
{
    /// <summary>
    /// The NVIDIA GPUs found. Only the first num entries of NGraphics are filled.
    /// </summary>
    public struct MvpOCRNvidiaMessages
    {
        public int num;                                     // NVIDIA显卡个数
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public MvpOCRNvidiaMessage[] NGraphics;             // 显卡信息
    }
}
