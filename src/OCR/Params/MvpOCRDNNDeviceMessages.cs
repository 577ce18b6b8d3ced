/*
 * List of supported devices: up to 32 EMvpOCRDNNDevice values stored inline. All the values are
 * negative, so zero-filled slots match no device.
 */
using System.Runtime.InteropServices;

namespace MelvaRa.OCR.Params
{
    public struct MvpOCRDNNDeviceMessages
    {
        public int num;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public EMvpOCRDNNDevice[] supportedDevice;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public int[] reserved;
    }
}
