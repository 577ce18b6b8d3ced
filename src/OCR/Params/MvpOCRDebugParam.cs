/*
 * OCR debug output: a pointer to binary images and 31 reserved ints stored inline.
 */
using System.Runtime.InteropServices;

namespace MelvaRa.OCR.Params
{
    public struct MvpOCRDebugParam
    {
        public System.IntPtr imgBin;                    // 用于debug，如果imgBin是多个，那么返回的是对应segmentNum个的二值图
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 31)]
        public int[] reserved;            // 保留扩展参数 防止模型升级，或者为新模型提供对应的参数，减少不必要的重复工作，保证接口的稳定性
    }
}
