using System;
using System.Linq;
using System.Runtime;
using System.Runtime.ConstrainedExecution;
using System.Runtime.Versioning;
using System.Security;
using System.Runtime.InteropServices;

using System.Runtime.CompilerServices;

namespace MelvaRa.Common
{
     internal static partial class BufferEx
     {

        /// <summary>
        /// RtlMoveMemory tolerates overlapping source and destination ranges.
        /// </summary>
        const string MemcopyDll = "kernel32.dll";

        [DllImport(MemcopyDll, EntryPoint = "RtlMoveMemory", SetLastError = false)]
        public static extern long CopyMemory(IntPtr dest, IntPtr source, int size);



        [DllImport(MemcopyDll, EntryPoint = "RtlMoveMemory", SetLastError = false)]
        [SuppressUnmanagedCodeSecurity]
        [System.Security.SecurityCritical]  // auto-generated
        [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
        private static extern unsafe void __Memmove(byte* dest, byte* src, uint len);

        [System.Security.SecurityCritical]  // auto-generated
        [CLSCompliant(false)]
        public static unsafe void MemoryCopy(void* source, void* destination, long destinationSizeInBytes, long sourceBytesToCopy)
        {
            // Copies only when sourceBytesToCopy fits in destinationSizeInBytes. The checked cast
            // throws OverflowException when the count exceeds uint.MaxValue.
            if (sourceBytesToCopy > destinationSizeInBytes)
            {
            }
            else
            {
                Memmove((byte*)destination, (byte*)source, checked((uint)sourceBytesToCopy));
            }
        }

        [SecurityCritical]
        [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
        internal unsafe static void Memmove(byte* dest, byte* src, uint len)
        {
            // An unsigned pointer difference below len means the ranges overlap in either
            // direction. Such copies go entirely to the native memmove, which handles overlap.
            if ((uint)(dest - src) < len || (uint)(src - dest) < len)
            {
                _Memmove(dest, src, len);
                return;
            }

            byte* srcEnd = src + len;
            byte* destEnd = dest + len;

            // From here on the ranges are disjoint, so blocks copied from both ends may overlap
            // each other harmlessly. Lengths 8 to 16 take two 8-byte copies, 4 to 7 two 4-byte
            // copies, and 1 to 3 the byte path.
            if (len > 16)
            {
                if (len > 64)
                {
                    // PInvoke to the native version when the copy length exceeds the threshold.
                    if (len > 2048)
                    {
                        _Memmove(dest, src, len);
                        return;
                    }

                    // When the copy length is less than or equal to 2048 characters, copy data in block instead.
                    var n = len >> 6;

                    // Copies 64 bytes per pass. Example: len 200 gives n = 3, so 192 bytes are
                    // copied and the remaining 8 are covered by the tail block [184,200].
                    do
                    {
                        *(Block64*)dest = *(Block64*)src;
                        dest += 64; // [0,64]
                        src += 64;
                        n--;
                    } while (n != 0);

                    // dest and src now point past the copied blocks while destEnd and srcEnd stay
                    // fixed, so the code below only handles the remainder.
                    len %= 64;
                    if (len <= 16)
                    {
                        *(Block16*)(destEnd - 16) = *(Block16*)(srcEnd - 16);
                        return;
                    }
                }

                // Copy bytes which are multiples of 16 and leave the remainder for the last 16 bytes copy.
                *(Block16*)dest = *(Block16*)src;   // [0,16]
                // Example: len 40 copies [0,16] and [16,32], then the tail [24,40].
                if (len > 32)
                {
                    *(Block16*)(dest + 16) = *(Block16*)(src + 16); // [16,32]
                    if (len > 48)
                    {
                        *(Block16*)(dest + 32) = *(Block16*)(src + 32); // [32,48]
                    }
                }

                // Unconditionally copy the last 16 bytes using destEnd and srcEnd.
                *(Block16*)(destEnd - 16) = *(Block16*)(srcEnd - 16); // [len-16,len]
            }
            else if ((len & 24) != 0)
            {
                // Copy the first 8 bytes and then unconditionally copy the last 8 bytes.
                *(int*)dest = *(int*)src;
                *(int*)(dest + 4) = *(int*)(src + 4);
                *(int*)(destEnd - 8) = *(int*)(srcEnd - 8);
                *(int*)(destEnd - 4) = *(int*)(srcEnd - 4);
            }
            else if ((len & 4) != 0)
            {
                // Copy the first 4 bytes and then unconditionally copy the last 4 bytes.
                *(int*)dest = *(int*)src;
                *(int*)(destEnd - 4) = *(int*)(srcEnd - 4);
            }
            else if (len != 0)
            {
                // Copy the first byte. For pending bytes, do an unconditionally copy of the last 2 bytes.
                *dest = *src;
                // Example: len 3 writes [0,1], then [1,3].
                if ((len & 2) != 0)
                {
                    *(short*)(destEnd - 2) = *(short*)(srcEnd - 2);
                }
            }
        }

        [SecurityCritical]  // auto-generated
        [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
        [MethodImpl(MethodImplOptions.NoInlining)]  // Only called from here.
        private static unsafe void _Memmove(byte* dest, byte* src, uint len)
        {
            __Memmove(dest, src, len);
        }

     }
}
