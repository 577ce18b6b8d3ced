using System.Runtime.InteropServices;

namespace MelvaRa.Common
{
    internal static partial class BufferEx
    {
        /// <summary>
        /// 16 raw bytes, copied as one block by Memmove.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Size = 16)]
        private struct Block16 { }

        /// <summary>
        /// 64 raw bytes, copied as one block by Memmove.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Size = 64)]
        private struct Block64 { }
    }
}
