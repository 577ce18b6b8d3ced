/*
 * Moves data between unmanaged memory and managed values: reading structures or structure arrays
 * from a pointer, decoding UTF-8 byte runs into strings, and copying managed arrays or a single
 * structure into newly allocated global memory. The reading methods walk the pointer forward by
 * the marshaled size of the element type. The writing methods return memory from
 * Marshal.AllocHGlobal that the caller owns and must release with Marshal.FreeHGlobal. The methods
 * share no state and need no call order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Runtime.InteropServices;
namespace MelvaRa.Common
{
    public static class MarshalTool
    {
        /// <summary>
        /// Returns null rather than an empty list for a zero pointer; otherwise reads count
        /// elements laid out back to back, so a count of zero or less gives an empty list.
        /// </summary>
        public static List<T> MarshalPtrToStructArray<T>(IntPtr p, int count)
        {
            if (p == IntPtr.Zero)
            {
                return null;
            }


            List<T> list = new List<T>();  // m 为封送的原始结构类型
            // Each step moves p by the marshaled size of T, so for double, with 8 bytes, element i
            // is read from the start address plus 8 * i.
            for (int i = 0; i < count; i++, p = (IntPtr)(p.ToInt64() + Marshal.SizeOf(typeof(T))))
            {
                T m = (T)Marshal.PtrToStructure(p, typeof(T));

                // For double and float elements a NaN is replaced by zero: the slot is re-read as
                // the primitive to test it, and Convert.ChangeType turns the int 0 into 0.0 of
                // that type.
                if (typeof(T) == typeof(Double))
                {
                    var normal = (Double)Marshal.PtrToStructure(p, typeof(Double));
                    if (Double.IsNaN(normal))
                    {
                        m = (T)Convert.ChangeType(0, typeof(T));
                    }
                }

                if (typeof(T) == typeof(float))
                {
                    var normal = (float)Marshal.PtrToStructure(p, typeof(float));
                    if (float.IsNaN(normal))
                    {
                        m = (T)Convert.ChangeType(0, typeof(T));
                    }
                }

                list.Add(m);
            }

            return list;
        }

        /// <summary>
        /// Reads byte by byte until the first zero byte; the terminator is not part of the decoded
        /// bytes.
        /// </summary>
        public static string PtrToStringUtf8(IntPtr ptr)  // aPtr is nul-terminated
        {

            int len = 0;

            var list = new List<Byte>();
            while (true)
            {
                byte b = Marshal.ReadByte(ptr, len);
                if (b == 0)
                {
                    break;
                }

                list.Add(b); 
                len++;
            }

            var str = Encoding.UTF8.GetString(list.ToArray(), 0, list.Count());

            return str;



        }

        /// <summary>
        /// Collects the bytes at offsets 0 to len - 1 and decodes them as UTF-8 without looking for
        /// a terminator, so zero bytes inside the range are kept; a len of 0 gives an empty string.
        /// </summary>
        public static string PtrToStringUtf8(IntPtr ptr, int len)
        {

            int offset = 0;


            var list = new List<Byte>();
            while (true)
            {
                byte b = Marshal.ReadByte(ptr, offset);
                if (offset == len)
                {
                    break;
                }

                list.Add(b);
                offset++;
            }

            return Encoding.UTF8.GetString(list.ToArray(), 0, list.Count());
        }

        /// <summary>
        /// c语言指针转c#结构体数组
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="p"></param>
        /// <param name="count"></param>
        /// <returns></returns>
        public static T[] MarshalPtrToStructArray1<T>(IntPtr p, int count)
        {
            if (p == IntPtr.Zero)
            {
                return null;
            }
      

            // Same walk as MarshalPtrToStructArray, but into a fixed-size array and without the
            // NaN-to-zero replacement.
            T[] _list = new T[count];  // m 为封送的原始结构类型
            for (int i = 0; i < count; i++, p = (IntPtr)(p.ToInt64() + Marshal.SizeOf(typeof(T))))
            {
                T m = (T)Marshal.PtrToStructure(p, typeof(T));
                _list[i] = m;
            }

            return _list;
        }

        /// <summary>
        /// A zero pointer gives default(T): null for reference types, a zeroed value for structs.
        /// </summary>
        public static T MarshalPtrToStruct<T>(IntPtr p)
        {
            if (p == IntPtr.Zero)
            {
                return default(T);
            }
            T m = (T)Marshal.PtrToStructure(p, typeof(T));
            return m;
        }

        /// <summary>
        /// The block size comes from element 0, so an empty array throws IndexOutOfRangeException,
        /// and a count larger than the array throws while copying.
        /// </summary>
        public static IntPtr MarshalStructArrayToPtr<T>(T[] _struct, int count)
        {
            IntPtr ptr = Marshal.AllocHGlobal(Marshal.SizeOf(_struct[0]) * count);

            for (int i = 0; i < count; i++)
            {
                IntPtr p = ptr + Marshal.SizeOf(_struct[0]) * i;
                // fDeleteOld is false because the block is freshly allocated and holds no earlier
                // structure whose fields would need releasing.
                Marshal.StructureToPtr(_struct[i], p, false);
            }

            return ptr;
        }

        public static IntPtr MarshalStructArrayToPtr<T>(T[] _struct)
        {
            IntPtr ptr = Marshal.AllocHGlobal(Marshal.SizeOf(_struct[0]) * _struct.Length);

            for (int i = 0; i < _struct.Length; i++)
            {
                IntPtr p = ptr + Marshal.SizeOf(_struct[0]) * i;
                Marshal.StructureToPtr(_struct[i], p, false);
            }

            return ptr;
        }

        /// <summary>
        /// The primitive-array overloads copy the whole run with one Marshal.Copy instead of one
        /// StructureToPtr per element.
        /// </summary>
        public static IntPtr MarshalStructArrayToPtr(double[] _struct, int count)
        {
            IntPtr ptr = Marshal.AllocHGlobal(Marshal.SizeOf(_struct[0]) * count);

            Marshal.Copy(_struct, 0, ptr, count);

            return ptr;
        }

        public static IntPtr MarshalStructArrayToPtr(int[] _struct, int count)
        {
            IntPtr ptr = Marshal.AllocHGlobal(Marshal.SizeOf(_struct[0]) * count);

            Marshal.Copy(_struct, 0, ptr, count);

            return ptr;
        }

        public static IntPtr MarshalStructArrayToPtr(float[] _struct, int count)
        {
            IntPtr ptr = Marshal.AllocHGlobal(Marshal.SizeOf(_struct[0]) * count);

            Marshal.Copy(_struct, 0, ptr, count);

            return ptr;
        }

        public static IntPtr MarshalStructArrayToPtr(byte[] _struct, int count)
        {
            IntPtr ptr = Marshal.AllocHGlobal(Marshal.SizeOf(_struct[0]) * count);

            Marshal.Copy(_struct, 0, ptr, count);

            return ptr;
        }

        public static IntPtr MarshalStructArrayToPtr(char[] _struct, int count)
        {
            // A char is two bytes here, so 5 chars allocate 10 bytes, which matches what
            // Marshal.Copy writes for a char array.
            IntPtr ptr = Marshal.AllocHGlobal(sizeof(char) * count);

            Marshal.Copy(_struct, 0, ptr, count);

            return ptr;
        }

        /// <summary>
        /// Allocates exactly the marshaled size of the object's layout and copies the object into
        /// it; the caller frees the result.
        /// </summary>
        public static IntPtr MarshalStructureToPtr(object maskRoi)
        {
           IntPtr roiptr = Marshal.AllocHGlobal(Marshal.SizeOf(maskRoi));

            Marshal.StructureToPtr(maskRoi, roiptr, false); ;

            return roiptr;
        }

        /// <summary>
        /// Returns true only when decoding the nul-terminated bytes as UTF-8 and encoding them
        /// again gives back the same bytes.
        /// </summary>
        public static bool isUtf8(IntPtr ptr)  // aPtr is nul-terminated
        {
            // Find out the length of the string
            int len = 0;
            while (true)
            {
                byte b = Marshal.ReadByte(ptr, len);
                if (b == 0)
                    break;
                len++;
            }

            // Allocate a buffer and copy the unmanaged string into it.
            byte[] buffer = new byte[len];
            Marshal.Copy(ptr, buffer, 0, len);

            // Compare the original string with the encoded/decoded string
            try
            {
                // Encoding.UTF8 puts U+FFFD in place of invalid sequences instead of throwing, so
                // a lone 0xFF decodes to U+FFFD, re-encodes as the three bytes EF BF BD, fails the
                // length check and gives false; an empty string round-trips and gives true.
                var str = Encoding.UTF8.GetString(buffer);
                var buffer2 = Encoding.UTF8.GetBytes(str);
                if (buffer2.Length == buffer.Length && buffer2.SequenceEqual(buffer))
                {
                    return true;
                }
            }
            catch (DecoderFallbackException)
            {
                return false;
            }

            return false;

        }
    }
}
