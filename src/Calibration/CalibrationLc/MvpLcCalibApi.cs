/*
 * Wraps the CameraCalibration64 LC calibration functions in a disposable class. MvpLcCalibApi
 * declares the raw native entry points, and MvpLcCalibTool creates one native handle in its
 * constructor, passes it to every call and releases it in Dispose or the finalizer. Managed corner
 * and point arrays are copied into unmanaged memory for each transform-matrix computation and
 * freed after the native call returns. Every native int status is cast straight to ErrorInfoEnum.
 */
using MelvaRa.Calibration.CalibrationCommon;
using MelvaRa.Calibration.CalibrationCommon.Params;
using MelvaRa.Common;
using MelvaRa.Common.Params;
using System;
using System.Runtime.InteropServices;

namespace MelvaRa.Calibration.CalibrationLc
{
    internal class MvpLcCalibApi
    {
        private const string dllName = "CameraCalibration64";

        [DllImport("CameraCalibration64",EntryPoint = "mvpLCCalibCreate")]
        public static extern int mvpLCCalibCreate(ref IntPtr handle);

        [DllImport("CameraCalibration64", EntryPoint = "mvpLCCalibRelease")]
        public static extern int mvpLCCalibRelease(ref IntPtr handle);

        /// <summary>
        /// Single-image form: one corners struct is marshalled by reference, so nImage is expected
        /// to be 1.
        /// </summary>
        [DllImport("CameraCalibration64", EntryPoint = "mvpLCCalibCalcTransMat")]
        public static extern int mvpLCCalibCalcTransMat(IntPtr handle,
            ref MvpCalibCorners corners,
            int nImage, int referId,
            ref MvpLCCalibResult result);

        /// <summary>
        /// Same entry point, but taking a pointer to an unmanaged block that holds nImage corner
        /// structs back to back.
        /// </summary>
        [DllImport("CameraCalibration64", EntryPoint = "mvpLCCalibCalcTransMat")]
        public static extern int mvpLCCalibCalcTransMat(IntPtr handle,
            IntPtr corners,
            int nImage, int referId,
            ref MvpLCCalibResult result);

        /// <summary>
        /// ptIn and ptOut are passed as references to the first element of arrays that hold nPt
        /// points each.
        /// </summary>
        [DllImport("CameraCalibration64", EntryPoint = "mvpLCCalibTransPoint")]
        public static extern int mvpLCCalibTransPoint(IntPtr handle,
                              int nPt,
                              ref MvpPoint2D64f ptIn,
                              ref MvpPoint2D64f ptOut);

        [DllImport("CameraCalibration64", EntryPoint = "mvpLCCalibWriteTransMat")]
        public static extern int mvpLCCalibWriteTransMat(IntPtr handle, string fileName);

        [DllImport("CameraCalibration64", EntryPoint = "mvpLCCalibReadTransMat")]
        public static extern int mvpLCCalibReadTransMat(IntPtr handle, string fileName);
    }

    public class MvpLcCalibTool : IDisposable
    {
        /// <summary>
        /// Native handle filled in by mvpLCCalibCreate and used by every later call.
        /// </summary>
        IntPtr handle;
        private bool _IsDisposed = false;

        public MvpLcCalibTool()
        {
            int status = MvpLcCalibApi.mvpLCCalibCreate(ref handle);
            _IsDisposed = false;
        }

        /// <summary>
        /// Releases the handle here only if Dispose has not already done so.
        /// </summary>
        ~MvpLcCalibTool()
        {
            if (!_IsDisposed)
            {
                mvpLcCalibRelease();
                _IsDisposed = true;
            }
        }

        private void mvpLcCalibRelease()
        {
            int status = MvpLcCalibApi.mvpLCCalibRelease(ref handle);
        }

        public ErrorInfoEnum mvpLCCalibCalcTransMat(MvpCalibCornersEx[]cornersEx, int referId, out MvpLCCalibResult result)
        {
            result = default(MvpLCCalibResult);
            if (cornersEx == null)
            {
                return ErrorInfoEnum.MVP_ERR_INPUT_NULL_POINTER;
            }
          
            ErrorInfoEnum info;
            // A single image goes through the by-reference overload, so no outer array block is
            // built.
            if (cornersEx.Length == 1)
            {
                info = mvpLCCalibCalcTransMat(cornersEx[0], referId, out result);
            }
            else
            {
                // Each image becomes a native corners struct whose point fields point to fresh
                // unmanaged copies; these copies must outlive the native call and are freed below.
                MvpCalibCorners[] cornersArray = new MvpCalibCorners[cornersEx.Length];
                for (int i = 0; i < cornersEx.Length; i++)
                {
                    MvpCalibCorners corners = new MvpCalibCorners();
                    corners.imagePts = MarshalTool.MarshalStructArrayToPtr(cornersEx[i].imagePts, cornersEx[i].imagePts.Length);
                    corners.worldPts = MarshalTool.MarshalStructArrayToPtr(cornersEx[i].worldPts, cornersEx[i].worldPts.Length);
                    // The point count comes from imagePts, while worldPts is copied at its own
                    // length.
                    corners.nPts = cornersEx[i].imagePts.Length;
                    // A new 10-element reserved array is stored in the caller's element and shared
                    // with the native struct.
                    cornersEx[i].reserved = new int[10];
                    corners.reserved = cornersEx[i].reserved;
                    cornersArray[i] = corners;
                }
                // The structs, which now hold only pointers and counts, are copied into one
                // unmanaged block that is passed along with its length as nImage.
                IntPtr ptr = MarshalTool.MarshalStructArrayToPtr(cornersArray, cornersArray.Length);

                info = (ErrorInfoEnum)MvpLcCalibApi.mvpLCCalibCalcTransMat(handle, ptr, cornersArray.Length, referId, ref result);

                // The point blocks are freed only after the native call, because that call reads
                // them through the pointers in the outer block.
                for (int i = 0; i < cornersArray.Length; i++)
                {
                    Marshal.FreeHGlobal(cornersArray[i].imagePts);
                    Marshal.FreeHGlobal(cornersArray[i].worldPts);
                }
                Marshal.FreeHGlobal(ptr);
            }
            return info;
        }
        public ErrorInfoEnum mvpLCCalibCalcTransMat(MvpCalibCornersEx cornersEx, int referId, out MvpLCCalibResult result)
        {
            result = default(MvpLCCalibResult);
            MvpCalibCorners corners = new MvpCalibCorners();
            // With no image points, both pointers stay zero and nPts stays 0, yet the native call
            // still gets nImage 1.
            if (cornersEx.imagePts.Length != 0)
            {
                corners.imagePts = MarshalTool.MarshalStructArrayToPtr(cornersEx.imagePts, cornersEx.imagePts.Length);
                corners.worldPts = MarshalTool.MarshalStructArrayToPtr(cornersEx.worldPts, cornersEx.worldPts.Length);
                corners.nPts = cornersEx.imagePts.Length;
                cornersEx.reserved = new int[10];
                corners.reserved = cornersEx.reserved;
            }
            ErrorInfoEnum info = (ErrorInfoEnum)MvpLcCalibApi.mvpLCCalibCalcTransMat(handle, ref corners, 1, referId, ref result);
            Marshal.FreeHGlobal(corners.imagePts);
            Marshal.FreeHGlobal(corners.worldPts);
            return info;
        }

        /// <summary>
        /// The output array is allocated at the same length as the input and filled in place by the
        /// native side; for example, 3 points in give 3 points out.
        /// </summary>
        public ErrorInfoEnum mvpLCCalibTransPoint(MvpPoint2D64f[] inPoints, out MvpPoint2D64f[] outPoints)
        {
            outPoints = null;
            if (inPoints == null)
            {
                return ErrorInfoEnum.MVP_ERR_INPUT_NULL_POINTER;
            }
            outPoints = new MvpPoint2D64f[inPoints.Length];
            int status = MvpLcCalibApi.mvpLCCalibTransPoint(handle, inPoints.Length, ref inPoints[0], ref outPoints[0]);
            return (ErrorInfoEnum)status; ;
        }
        public ErrorInfoEnum mvpLCCalibWriteTransMat(string fileName)
        {
            ErrorInfoEnum info = (ErrorInfoEnum)MvpLcCalibApi.mvpLCCalibWriteTransMat(handle, fileName);
            return info;
        }

        public ErrorInfoEnum mvpLCCalibReadTransMat(string fileName)
        {
            ErrorInfoEnum info = (ErrorInfoEnum)MvpLcCalibApi.mvpLCCalibReadTransMat(handle, fileName);
            return info;
        }

        #region IDisposable Members

        /// <summary>
        /// Releases the handle at most once and only when it is nonzero; SuppressFinalize then
        /// stops the finalizer from releasing it a second time.
        /// </summary>
        public void Dispose()
        {
            if (!_IsDisposed && handle != IntPtr.Zero)
            {
                mvpLcCalibRelease();
                GC.SuppressFinalize(this);
                _IsDisposed = true;
            }
        }

        #endregion
    }
}
