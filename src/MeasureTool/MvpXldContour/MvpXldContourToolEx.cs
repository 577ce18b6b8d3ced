/*
 * Offers the same contour operations as the plain wrapper in a managed form: MvpXldTotalContourEx
 * keeps its contours as a List of XldContour with managed vertex arrays instead of a native
 * pointer. The reader and each generator have MvpXldContourApi fill a temporary
 * MvpXldTotalContour. They then copy its native records and their vertices into the caller's
 * object and release the temporary through the API. The writer runs the other way: it builds
 * native records from the managed lists, calls the API, then frees everything it allocated. Vertex
 * inputs are copied to unmanaged blocks that exist only for the native call.
 */
using MelvaRa.Common;
using MelvaRa.MeasureTool.MvpXldContour.Params;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace MelvaRa.MeasureTool.MvpXldContour
{
    public class MvpXldContourToolEx
    {
        public ErrorInfoEnum mvpReadXldContour(string filename, ref MvpXldTotalContourEx xldContourEx)
        {
            // A fresh native struct is what the API fills, so the caller's Ex object is never
            // handed to native code.
            MvpXldTotalContour xldContour = new MvpXldTotalContour();
            int nRet = MvpXldContourApi.mvpReadXldContour(filename, ref xldContour);
            #region TuBao
            //数据转换
            xldContourEx.nContour = xldContour.nContour;
            xldContourEx.xldAttrib = xldContour.xldAttrib;
            IntPtr xldContourAddress = xldContour.contour;
            // nContour contiguous XldContourEx records are read from the contour pointer, and each
            // still holds its own native pts pointer and nVertex count. For example, nContour 2
            // yields two records, and each is converted in the loop below.
            List<XldContourEx> tempContour = MarshalTool.MarshalPtrToStructArray<XldContourEx>(xldContourAddress, xldContour.nContour);
            // A new list replaces any earlier one, so contours from a previous call on the same
            // object are dropped rather than appended.
            xldContourEx.contour = new List<XldContour>();

            foreach (XldContourEx xldContourVertexEx in tempContour)
            {
                XldContour xldContourVertex = new XldContour();
                xldContourVertex.nVertex = xldContourVertexEx.nVertex;
                // Exactly nVertex elements are copied into a managed array, so the result no
                // longer refers to the native vertex buffer.
                xldContourVertex.pts = MarshalTool.MarshalPtrToStructArray1<MvpXldContourVertex>(xldContourVertexEx.pts, xldContourVertexEx.nVertex);
                xldContourEx.contour.Add(xldContourVertex);
            }
            #endregion
            // Release comes only after every record and vertex has been copied into managed lists.
            // This keeps the returned object from depending on the native buffers after this call.
            MvpXldContourApi.mvpReleaseXldContour(ref xldContour);

            // The status of the read is returned, and the release status is not used.
            return (ErrorInfoEnum)nRet;

        }

        /// <summary>
        /// Copies the managed contours into unmanaged memory for the writer: nContour contiguous
        /// records, each pointing to its vertices. The memory is freed once the call returns.
        /// </summary>
        public ErrorInfoEnum mvpWriteXldContour(string filename, ref MvpXldTotalContourEx xldContourEx)
        {
            MvpXldTotalContour xldContour = new MvpXldTotalContour();
            #region TuBao
            // The count comes from the list's Count, not from xldContourEx.nContour, so every
            // listed contour is written even if the two disagree.
            xldContour.nContour = xldContourEx.contour.Count;
            xldContour.xldAttrib = xldContourEx.xldAttrib;
            // Records sit back to back, and record i starts at contour + recordSize * i. For
            // example, with a 16-byte record, the third one (i = 2) starts 32 bytes in.
            int recordSize = Marshal.SizeOf(typeof(XldContourEx));
            xldContour.contour = Marshal.AllocHGlobal(recordSize * xldContour.nContour);
            // The managed records array keeps every pts pointer, so each one can be freed once the
            // write has finished.
            XldContourEx[] records = new XldContourEx[xldContour.nContour];
            for (int i = 0; i < records.Length; i++)
            {
                MvpXldContourVertex[] pts = xldContourEx.contour[i].pts;
                // nVertex is taken from pts.Length, not from the contour's stored nVertex, so the
                // count always matches the copied block.
                records[i].nVertex = pts.Length;
                // An empty contour gets IntPtr.Zero instead of an allocation, and the later
                // FreeHGlobal on IntPtr.Zero does nothing.
                records[i].pts = pts.Length > 0 ? MarshalTool.MarshalStructArrayToPtr<MvpXldContourVertex>(pts, pts.Length) : IntPtr.Zero;
                // fDeleteOld is false because the block was just allocated and holds no earlier
                // structure to clean up.
                Marshal.StructureToPtr(records[i], xldContour.contour + recordSize * i, false);
            }
            #endregion
            int nRet = MvpXldContourApi.mvpWriteXldContour(filename, ref xldContour);
            // Vertex blocks are freed only after the native write returns, because the records in
            // the contour block point into them. The record block itself is freed last.
            foreach (XldContourEx record in records)
            {
                Marshal.FreeHGlobal(record.pts);
            }
            Marshal.FreeHGlobal(xldContour.contour);
            // The write status is returned only after all unmanaged memory from this method has
            // been freed.
            return (ErrorInfoEnum)nRet; ;

        }

        public ErrorInfoEnum mvpGenLineXldContour(ref MvpXldTotalContourEx xldContourEx, float sx, float sy, float ex, float ey)
        {
            MvpXldTotalContour xldContour = new MvpXldTotalContour();
            // The endpoints go to the native generator, and the result is converted the same way
            // mvpReadXldContour converts a read.
            int nRet = MvpXldContourApi.mvpGenLineXldContour(ref xldContour, sx, sy, ex, ey);
            #region TuBao
           

            //数据转换
            xldContourEx.nContour = xldContour.nContour;
            xldContourEx.xldAttrib = xldContour.xldAttrib;
            IntPtr xldContourAddress = xldContour.contour;
            List<XldContourEx> tempContour = MarshalTool.MarshalPtrToStructArray<XldContourEx>(xldContourAddress, xldContour.nContour);
            xldContourEx.contour = new List<XldContour>();

            foreach (XldContourEx xldContourVertexEx in tempContour)
            {
                XldContour xldContourVertex = new XldContour();
                xldContourVertex.nVertex = xldContourVertexEx.nVertex;
                xldContourVertex.pts = MarshalTool.MarshalPtrToStructArray1<MvpXldContourVertex>(xldContourVertexEx.pts, xldContourVertexEx.nVertex);
                xldContourEx.contour.Add(xldContourVertex);
            }
            #endregion
            // The release runs whatever nRet is, after the copy, so the temporary struct goes back
            // to the API on both success and failure paths.
            MvpXldContourApi.mvpReleaseXldContour(ref xldContour);
            return (ErrorInfoEnum)nRet; ;

        }

        public ErrorInfoEnum mvpGenPloyLineXldContour(ref MvpXldTotalContourEx xldContourEx, MvpXldContourVertex[] vertex, bool closed = false)
        {
            MvpXldTotalContour xldContour = new MvpXldTotalContour();
            // The vertex array is copied into one unmanaged block with its length as the count.
            // The block is freed right after the call, before the native result is converted.
            IntPtr vertexPtr = MarshalTool.MarshalStructArrayToPtr<MvpXldContourVertex>(vertex, vertex.Length);
            int nRet = MvpXldContourApi.mvpGenPloyLineXldContour(ref xldContour, vertexPtr, vertex.Length, closed);
            System.Runtime.InteropServices.Marshal.FreeHGlobal(vertexPtr);
            #region TuBao
           

            //数据转换
            xldContourEx.nContour = xldContour.nContour;
            xldContourEx.xldAttrib = xldContour.xldAttrib;
            IntPtr xldContourAddress = xldContour.contour;
            List<XldContourEx> tempContour = MarshalTool.MarshalPtrToStructArray<XldContourEx>(xldContourAddress, xldContour.nContour);
            xldContourEx.contour = new List<XldContour>();

            foreach (XldContourEx xldContourVertexEx in tempContour)
            {
                XldContour xldContourVertex = new XldContour();
                xldContourVertex.nVertex = xldContourVertexEx.nVertex;
                xldContourVertex.pts = MarshalTool.MarshalPtrToStructArray1<MvpXldContourVertex>(xldContourVertexEx.pts, xldContourVertexEx.nVertex);
                xldContourEx.contour.Add(xldContourVertex);
            }
            #endregion
            MvpXldContourApi.mvpReleaseXldContour(ref xldContour);
            return (ErrorInfoEnum)nRet; ;

        }

        public ErrorInfoEnum mvpGenSegmentsXldContour(ref MvpXldTotalContourEx xldContourEx, MvpXldContourVertex[] vertex)
        {
            MvpXldTotalContour xldContour = new MvpXldTotalContour();
            IntPtr vertexPtr = MarshalTool.MarshalStructArrayToPtr<MvpXldContourVertex>(vertex, vertex.Length);
            // Vertices are handled the same way as in the polyline method, except that no closed
            // flag is passed.
            int nRet = MvpXldContourApi.mvpGenSegmentsXldContour(ref xldContour, vertexPtr, vertex.Length);
            System.Runtime.InteropServices.Marshal.FreeHGlobal(vertexPtr);
            #region TuBao
           

            //数据转换
            xldContourEx.nContour = xldContour.nContour;
            xldContourEx.xldAttrib = xldContour.xldAttrib;
            IntPtr xldContourAddress = xldContour.contour;
            List<XldContourEx> tempContour = MarshalTool.MarshalPtrToStructArray<XldContourEx>(xldContourAddress, xldContour.nContour);
            xldContourEx.contour = new List<XldContour>();

            foreach (XldContourEx xldContourVertexEx in tempContour)
            {
                XldContour xldContourVertex = new XldContour();
                xldContourVertex.nVertex = xldContourVertexEx.nVertex;
                xldContourVertex.pts = MarshalTool.MarshalPtrToStructArray1<MvpXldContourVertex>(xldContourVertexEx.pts, xldContourVertexEx.nVertex);
                xldContourEx.contour.Add(xldContourVertex);
            }
            #endregion
            MvpXldContourApi.mvpReleaseXldContour(ref xldContour);
            return (ErrorInfoEnum)nRet; ;

        }

        public ErrorInfoEnum mvpGenCornerXldContour(ref MvpXldTotalContourEx xldContourEx, float cx, float cy, float len, float angle)
        {
            MvpXldTotalContour xldContour = new MvpXldTotalContour();
            // cx, cy, len and angle are forwarded unchanged, with no range check in this wrapper.
            int nRet = MvpXldContourApi.mvpGenCornerXldContour(ref xldContour, cx, cy, len, angle);
            #region TuBao
            //数据转换
            xldContourEx.nContour = xldContour.nContour;
            xldContourEx.xldAttrib = xldContour.xldAttrib;
            IntPtr xldContourAddress = xldContour.contour;
            List<XldContourEx> tempContour = MarshalTool.MarshalPtrToStructArray<XldContourEx>(xldContourAddress, xldContour.nContour);
            xldContourEx.contour = new List<XldContour>();

            foreach (XldContourEx xldContourVertexEx in tempContour)
            {
                XldContour xldContourVertex = new XldContour();
                xldContourVertex.nVertex = xldContourVertexEx.nVertex;
                xldContourVertex.pts = MarshalTool.MarshalPtrToStructArray1<MvpXldContourVertex>(xldContourVertexEx.pts, xldContourVertexEx.nVertex);
                xldContourEx.contour.Add(xldContourVertex);
            }
            #endregion
            MvpXldContourApi.mvpReleaseXldContour(ref xldContour);
            return (ErrorInfoEnum)nRet; ;

        }

        public ErrorInfoEnum mvpGenCircleXldContour(ref MvpXldTotalContourEx xldContourEx, float cx, float cy, float radius)
        {
            MvpXldTotalContour xldContour = new MvpXldTotalContour();
            // No check is made on radius here, so a zero or negative value reaches the native call
            // unchanged and its status is returned.
            int nRet = MvpXldContourApi.mvpGenCircleXldContour(ref xldContour, cx, cy, radius);
            #region TuBao
           

            //数据转换
            xldContourEx.nContour = xldContour.nContour;
            xldContourEx.xldAttrib = xldContour.xldAttrib;
            IntPtr xldContourAddress = xldContour.contour;
            List<XldContourEx> tempContour = MarshalTool.MarshalPtrToStructArray<XldContourEx>(xldContourAddress, xldContour.nContour);
            xldContourEx.contour = new List<XldContour>();

            foreach (XldContourEx xldContourVertexEx in tempContour)
            {
                XldContour xldContourVertex = new XldContour();
                xldContourVertex.nVertex = xldContourVertexEx.nVertex;
                xldContourVertex.pts = MarshalTool.MarshalPtrToStructArray1<MvpXldContourVertex>(xldContourVertexEx.pts, xldContourVertexEx.nVertex);
                xldContourEx.contour.Add(xldContourVertex);
            }
            #endregion
            MvpXldContourApi.mvpReleaseXldContour(ref xldContour);
            return (ErrorInfoEnum)nRet; ;

        }

        public ErrorInfoEnum mvpGenCircle2XldContour(ref MvpXldTotalContourEx xldContourEx, float cx, float cy, float minRadius, float maxRadius)
        {
            MvpXldTotalContour xldContour = new MvpXldTotalContour();
            // minRadius and maxRadius are not compared here, so they reach the native side in the
            // order given.
            int nRet = MvpXldContourApi.mvpGenCircle2XldContour(ref xldContour, cx, cy, minRadius, maxRadius);
            #region TuBao
            //数据转换
            xldContourEx.contour = new List<XldContour>();
            xldContourEx.nContour = xldContour.nContour;
            xldContourEx.xldAttrib = xldContour.xldAttrib;
            IntPtr xldContourAddress = xldContour.contour;
            List<XldContourEx> tempContour = MarshalTool.MarshalPtrToStructArray<XldContourEx>(xldContourAddress, xldContour.nContour);
            foreach (XldContourEx xldContourVertexEx in tempContour)
            {
                XldContour xldContourVertex = new XldContour();
                xldContourVertex.nVertex = xldContourVertexEx.nVertex;
                xldContourVertex.pts = MarshalTool.MarshalPtrToStructArray1<MvpXldContourVertex>(xldContourVertexEx.pts, xldContourVertexEx.nVertex);
                xldContourEx.contour.Add(xldContourVertex);
            }
            #endregion
            MvpXldContourApi.mvpReleaseXldContour(ref xldContour);
            return (ErrorInfoEnum)nRet; ;

        }

        public ErrorInfoEnum mvpGenRectangleXldContour(ref MvpXldTotalContourEx xldContourEx, float cx, float cy, float lx, float ly, float angle)
        {
            MvpXldTotalContour xldContour = new MvpXldTotalContour();
            // lx, ly and angle are passed unchanged, and no range checks happen in this wrapper.
            int nRet = MvpXldContourApi.mvpGenRectangleXldContour(ref xldContour, cx, cy, lx, ly, angle);
            #region TuBao
            xldContourEx.contour = new List<XldContour>();
            xldContourEx.nContour = xldContour.nContour;
            xldContourEx.xldAttrib = xldContour.xldAttrib;
            IntPtr xldContourAddress = xldContour.contour;
            List<XldContourEx> tempContour = MarshalTool.MarshalPtrToStructArray<XldContourEx>(xldContourAddress, xldContour.nContour);
            foreach (XldContourEx xldContourVertexEx in tempContour)
            {
                XldContour xldContourVertex = new XldContour();
                xldContourVertex.nVertex = xldContourVertexEx.nVertex;
                xldContourVertex.pts = MarshalTool.MarshalPtrToStructArray1<MvpXldContourVertex>(xldContourVertexEx.pts, xldContourVertexEx.nVertex);
                xldContourEx.contour.Add(xldContourVertex);
            }
            #endregion
            MvpXldContourApi.mvpReleaseXldContour(ref xldContour);
            return (ErrorInfoEnum)nRet; ;

        }

        public ErrorInfoEnum mvpGenCrossXldContour(ref MvpXldTotalContourEx xldContourEx, float cx, float cy, float len, float angle)
        {
            MvpXldTotalContour xldContour = new MvpXldTotalContour();
            // The result may hold more than one contour, and the loop converts as many as nContour
            // reports.
            int nRet = MvpXldContourApi.mvpGenCrossXldContour(ref xldContour, cx, cy, len, angle);
            #region TuBao
            xldContourEx.contour = new List<XldContour>();
            xldContourEx.nContour = xldContour.nContour;
            xldContourEx.xldAttrib = xldContour.xldAttrib;
            IntPtr xldContourAddress = xldContour.contour;
            List<XldContourEx> tempContour = MarshalTool.MarshalPtrToStructArray<XldContourEx>(xldContourAddress, xldContour.nContour);
            foreach (XldContourEx xldContourVertexEx in tempContour)
            {
                XldContour xldContourVertex = new XldContour();
                xldContourVertex.nVertex = xldContourVertexEx.nVertex;
                xldContourVertex.pts = MarshalTool.MarshalPtrToStructArray1<MvpXldContourVertex>(xldContourVertexEx.pts, xldContourVertexEx.nVertex);
                xldContourEx.contour.Add(xldContourVertex);
            }
            #endregion
            MvpXldContourApi.mvpReleaseXldContour(ref xldContour);
            return (ErrorInfoEnum)nRet; ;

        }

        public ErrorInfoEnum mvpGenCross2XldContour(ref MvpXldTotalContourEx xldContourEx, float cx, float cy, float len, float angle)
        {
            MvpXldTotalContour xldContour = new MvpXldTotalContour();
            // Conversion and release follow the same order as the other generators: copy
            // everything first, then release.
            int nRet = MvpXldContourApi.mvpGenCross2XldContour(ref xldContour, cx, cy, len, angle);
            #region TuBao
            xldContourEx.contour = new List<XldContour>();
            xldContourEx.nContour = xldContour.nContour;
            xldContourEx.xldAttrib = xldContour.xldAttrib;
            IntPtr xldContourAddress = xldContour.contour;
            List<XldContourEx> tempContour = MarshalTool.MarshalPtrToStructArray<XldContourEx>(xldContourAddress, xldContour.nContour);
            foreach (XldContourEx xldContourVertexEx in tempContour)
            {
                XldContour xldContourVertex = new XldContour();
                xldContourVertex.nVertex = xldContourVertexEx.nVertex;
                xldContourVertex.pts = MarshalTool.MarshalPtrToStructArray1<MvpXldContourVertex>(xldContourVertexEx.pts, xldContourVertexEx.nVertex);
                xldContourEx.contour.Add(xldContourVertex);
            }
            #endregion
            MvpXldContourApi.mvpReleaseXldContour(ref xldContour);
            return (ErrorInfoEnum)nRet; ;

        }

        public ErrorInfoEnum mvpGenTriangleXldContour(ref MvpXldTotalContourEx xldContourEx, float cx, float cy, float len, float angle)
        {
            MvpXldTotalContour xldContour = new MvpXldTotalContour();
            // The triangle parameters are forwarded unchanged, and its status is returned after
            // the copy and release.
            int nRet = MvpXldContourApi.mvpGenTriangleXldContour(ref xldContour, cx, cy, len, angle);
            #region TuBao
            //数据转换
            xldContourEx.nContour = xldContour.nContour;
            xldContourEx.xldAttrib = xldContour.xldAttrib;
            IntPtr xldContourAddress = xldContour.contour;
            List<XldContourEx> tempContour = MarshalTool.MarshalPtrToStructArray<XldContourEx>(xldContourAddress, xldContour.nContour);
            xldContourEx.contour = new List<XldContour>();
            foreach (XldContourEx xldContourVertexEx in tempContour)
            {
                XldContour xldContourVertex = new XldContour();
                xldContourVertex.nVertex = xldContourVertexEx.nVertex;
                xldContourVertex.pts = MarshalTool.MarshalPtrToStructArray1<MvpXldContourVertex>(xldContourVertexEx.pts, xldContourVertexEx.nVertex);
                xldContourEx.contour.Add(xldContourVertex);
            }
            #endregion
            MvpXldContourApi.mvpReleaseXldContour(ref xldContour);
            return (ErrorInfoEnum)nRet;
        }

        public ErrorInfoEnum mvpReleaseXldContour(ref MvpXldTotalContourEx xldContourEx)
        {
            MvpXldTotalContour xldContour = new MvpXldTotalContour();
            // A new empty MvpXldTotalContour is passed rather than anything taken from
            // xldContourEx, and xldContourEx is left unchanged. The other methods here already
            // release their native data after copying, so the Ex object holds only managed lists.
            int nRet = MvpXldContourApi.mvpReleaseXldContour(ref xldContour);
            #region TuBao
            #endregion
            return (ErrorInfoEnum)nRet; ;
        }
    }

}
