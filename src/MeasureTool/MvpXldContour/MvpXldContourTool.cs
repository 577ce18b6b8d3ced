/*
 * Wraps each native contour routine in MvpXldContourApi as an instance method that forwards its
 * arguments and casts the returned int status to ErrorInfoEnum. The caller's MvpXldTotalContour is
 * passed by ref, so the native side fills or updates the same struct the caller holds, including
 * its unmanaged contour pointer. Only the polyline method does extra work: it copies the vertex
 * array into unmanaged memory for the call. A contour filled here is later passed to
 * mvpReleaseXldContour, which is also what the Ex wrapper does after copying a native result.
 */
using MelvaRa.Common;
using System;
using MelvaRa.MeasureTool.MvpXldContour.Params;

namespace MelvaRa.MeasureTool.MvpXldContour
{
    class MvpXldContourTool
    {
        public ErrorInfoEnum mvpReadXldContour(string filename, ref MvpXldTotalContour xldContour)
        {
            // The int status is cast without any check, so a code the enum does not define still
            // comes back as an ErrorInfoEnum value.
            int nRet = MvpXldContourApi.mvpReadXldContour(filename, ref xldContour);
            return (ErrorInfoEnum)nRet;

        }

        public ErrorInfoEnum mvpWriteXldContour(string filename, ref MvpXldTotalContour xldContour)
        {
            // The struct is written as it stands, so its contour pointer and nContour must already
            // describe native records, such as the ones the Ex writer builds.
            int nRet = MvpXldContourApi.mvpWriteXldContour(filename, ref xldContour);
            return (ErrorInfoEnum)nRet;

        }

        public ErrorInfoEnum mvpGenLineXldContour(ref MvpXldTotalContour xldContour, float sx, float sy, float ex, float ey)
        {
            // The start point (sx, sy) and end point (ex, ey) go straight to the native generator,
            // which fills xldContour through the ref.
            int nRet = MvpXldContourApi.mvpGenLineXldContour(ref xldContour, sx, sy, ex, ey);
            return (ErrorInfoEnum)nRet;

        }

        /// <summary>
        /// Packs the managed vertex array into unmanaged memory for the native call, as the Ex
        /// version does; a ref to the first element would marshal only that one vertex. An empty
        /// array throws IndexOutOfRangeException before the call is made.
        /// </summary>
        public ErrorInfoEnum mvpGenPloyLineXldContour(ref MvpXldTotalContour xldContour, ref MvpXldContourVertex[] vertex, bool closed = false)
        {
            // All vertex.Length elements are copied into one unmanaged block. The same length is
            // passed as the count, so the native side reads exactly that many vertices.
            IntPtr vertexPtr = MarshalTool.MarshalStructArrayToPtr<MvpXldContourVertex>(vertex, vertex.Length);
            int nRet = MvpXldContourApi.mvpGenPloyLineXldContour(ref xldContour, vertexPtr, vertex.Length, closed);
            // The block is freed as soon as the call returns, so it exists only for the duration
            // of the native call.
            System.Runtime.InteropServices.Marshal.FreeHGlobal(vertexPtr);
            return (ErrorInfoEnum)nRet;

        }

        public ErrorInfoEnum mvpGenCornerXldContour(ref MvpXldTotalContour xldContour, float cx, float cy, float len, float angle)
        {
            // No check is made here on len or angle, so any value reaches the native call
            // unchanged and its status is returned.
            int nRet = MvpXldContourApi.mvpGenCornerXldContour(ref xldContour, cx, cy, len, angle);
            return (ErrorInfoEnum)nRet;

        }

        public ErrorInfoEnum mvpGenCircleXldContour(ref MvpXldTotalContour xldContour, float cx, float cy, float radius)
        {
            int nRet = MvpXldContourApi.mvpGenCircleXldContour(ref xldContour, cx, cy, radius);
            return (ErrorInfoEnum)nRet;

        }

        public ErrorInfoEnum mvpGenCircle2XldContour(ref MvpXldTotalContour xldContour, float cx, float cy, float minRadius, float maxRadius)
        {
            int nRet = MvpXldContourApi.mvpGenCircle2XldContour(ref xldContour, cx, cy, minRadius, maxRadius);
            return (ErrorInfoEnum)nRet;

        }

        public ErrorInfoEnum mvpGenRectangleXldContour(ref MvpXldTotalContour xldContour, float cx, float cy, float lx, float ly, float angle)
        {
            int nRet = MvpXldContourApi.mvpGenRectangleXldContour(ref xldContour, cx, cy, lx, ly, angle);
            return (ErrorInfoEnum)nRet;

        }

        public ErrorInfoEnum mvpGenCrossXldContour(ref MvpXldTotalContour xldContour, float cx, float cy, float len, float angle)
        {
            int nRet = MvpXldContourApi.mvpGenCrossXldContour(ref xldContour, cx, cy, len, angle);
            return (ErrorInfoEnum)nRet;

        }

        public ErrorInfoEnum mvpGenCross2XldContour(ref MvpXldTotalContour xldContour, float cx, float cy, float len, float angle)
        {
            int nRet = MvpXldContourApi.mvpGenCross2XldContour(ref xldContour, cx, cy, len, angle);
            return (ErrorInfoEnum)nRet;

        }

        public ErrorInfoEnum mvpGenTriangleXldContour(ref MvpXldTotalContour xldContour, float cx, float cy, float len, float angle)
        {
            int nRet = MvpXldContourApi.mvpGenTriangleXldContour(ref xldContour, cx, cy, len, angle);
            return (ErrorInfoEnum)nRet;
        }

        public ErrorInfoEnum mvpReleaseXldContour(ref MvpXldTotalContour xldContour)
        {
            // Release goes through the same API that filled the struct rather than through
            // Marshal.
            int nRet = MvpXldContourApi.mvpReleaseXldContour(ref xldContour);
            return (ErrorInfoEnum)nRet;
        }
    }

}
