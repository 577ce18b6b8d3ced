/*
 * Declares the native entry points that read, write, generate and release XLD contours held in an
 * MvpXldTotalContour. Every entry point takes that struct by ref, so the native side works
 * directly on the caller's value. Generators take their shape parameters as floats. The class has
 * no access modifier, so it is internal to its assembly.
 */
using System;
using System.Runtime.InteropServices;
using MelvaRa.MeasureTool.MvpXldContour.Params;
using MelvaRa.Common.Params;

namespace MelvaRa.MeasureTool.MvpXldContour
{
    class MvpXldContourApi
    {
        /// <summary>
        /// The same library name is used by MvpFitLineApi, so both classes bind to one native
        /// module.
        /// </summary>
        private const string dllName = "ZalveviaAlgorithm64";

        /// <summary>
        /// The file name is marshaled as an ANSI (LPStr) string, so characters outside the system
        /// code page are not preserved.
        /// </summary>
        [DllImport(dllName, EntryPoint = "mvpReadXldContour")]
        public static extern int mvpReadXldContour([MarshalAs(UnmanagedType.LPStr)]string filename, ref MvpXldTotalContour xldContour);

        [DllImport(dllName, EntryPoint = "mvpWriteXldContour")]
        public static extern int mvpWriteXldContour([MarshalAs(UnmanagedType.LPStr)]string filename, ref MvpXldTotalContour xldContour);

        [DllImport(dllName, EntryPoint = "mvpGenLineXldContour")]
        public static extern int mvpGenLineXldContour(ref MvpXldTotalContour xldContour, float sx, float sy, float ex, float ey);

        /// <summary>
        /// Two overloads share the mvpGenPloyLineXldContour entry point. This one passes the first
        /// vertex struct by ref; the next passes a raw pointer such as an unmanaged buffer, with
        /// num alongside.
        /// </summary>
        [DllImport(dllName, EntryPoint = "mvpGenPloyLineXldContour")]
        public static extern int mvpGenPloyLineXldContour(ref MvpXldTotalContour xldContour, ref MvpXldContourVertex vertex, int num, bool closed = false);

        /// <summary>
        /// The C# compiler inserts the default for closed at the call site. Without MarshalAs, the
        /// bool is marshaled as a four-byte Win32 BOOL.
        /// </summary>
        [DllImport(dllName, EntryPoint = "mvpGenPloyLineXldContour")]
        public static extern int mvpGenPloyLineXldContour(ref MvpXldTotalContour xldContour, IntPtr vertex, int num, bool closed = false);

        [DllImport(dllName, EntryPoint = "mvpGenSegmentsXldContour")]
        public static extern int mvpGenSegmentsXldContour(ref MvpXldTotalContour xldContour, IntPtr vertex, int num);

        [DllImport(dllName, EntryPoint = "mvpGenCornerXldContour")]
        public static extern int mvpGenCornerXldContour(ref MvpXldTotalContour xldContour, float cx, float cy, float len, float angle);

        [DllImport(dllName, EntryPoint = "mvpGenCircleXldContour")]
        public static extern int mvpGenCircleXldContour(ref MvpXldTotalContour xldContour, float cx, float cy, float radius);

        [DllImport(dllName, EntryPoint = "mvpGenCircle2XldContour")]
        public static extern int mvpGenCircle2XldContour(ref MvpXldTotalContour xldContour, float cx, float cy, float minRadius, float maxRadius);

        [DllImport(dllName, EntryPoint = "mvpGenRectangleXldContour")]
        public static extern int mvpGenRectangleXldContour(ref MvpXldTotalContour xldContour, float cx, float cy, float lx, float ly, float angle);

        [DllImport(dllName, EntryPoint = "mvpGenCrossXldContour")]
        public static extern int mvpGenCrossXldContour(ref MvpXldTotalContour xldContour, float cx, float cy, float len, float angle);

        [DllImport(dllName, EntryPoint = "mvpGenCross2XldContour")]
        public static extern int mvpGenCross2XldContour(ref MvpXldTotalContour xldContour, float cx, float cy, float len, float angle);

        [DllImport(dllName, EntryPoint = "mvpGenTriangleXldContour")]
        public static extern int mvpGenTriangleXldContour(ref MvpXldTotalContour xldContour, float cx, float cy, float len, float angle);

        /// <summary>
        /// Takes the same struct by ref as the reader and the generators.
        /// </summary>
        [DllImport(dllName, EntryPoint = "mvpReleaseXldContour")]
        public static extern int mvpReleaseXldContour(ref MvpXldTotalContour xldContour);
    }
}
