/*
 * Exposes 2D homogeneous-matrix operations. Each method converts its MvpHomMat arguments to struct
 * form with getHomMatStruct, calls the matching MvpHomMat2dApi function and casts the integer
 * return to ErrorInfoEnum. Results flow back through update on the output matrix, and most methods
 * pass the destination's current contents in as the starting struct. Point-array methods hand
 * native code the first element by reference plus a count, and return MVP_ERR_INPUT_CONTROL_VALUE
 * for empty input. Image, region and contour transforms delegate to their own tool classes, and
 * image and region transforms replace constant interpolation with bilinear.
 */
using System;
using System.Runtime.InteropServices;

using MelvaRa.Common.Params;
using MelvaRa.Common;
using MelvaRa.MvpArithmetic;

namespace MelvaRa.MvpHomMat2d
{
    public class MvpHomMat2dTool
    {
        /// <summary>
        /// Starts from homMat's current struct, and update writes the native result back into
        /// homMat.
        /// </summary>
        public ErrorInfoEnum mvpHomMat2dIdentity(ref MvpHomMat homMat)
        {
            MvpHomMatStruct homMatTem = homMat.getHomMatStruct();
            int result = MvpHomMat2dApi.mvpHomMat2dIdentity(ref homMatTem);
            homMat.update(homMatTem);
            return (ErrorInfoEnum)result;
        }
        /// <summary>
        /// homSrc is only read. homDst is passed in with its current contents and receives the
        /// inverse through update. The other two-matrix methods below follow the same copy-in,
        /// call, update pattern.
        /// </summary>
        public ErrorInfoEnum mvpHomMat2dInvert(MvpHomMat homSrc, ref MvpHomMat homDst)
        {
            MvpHomMatStruct homSrcTem = homSrc.getHomMatStruct();
            MvpHomMatStruct homDstTem = homDst.getHomMatStruct();
            int result = MvpHomMat2dApi.mvpHomMat2dInvert(ref homSrcTem, ref homDstTem);
            homDst.update(homDstTem);
            return (ErrorInfoEnum)result;
        }
        /// <summary>
        /// tRow and tCol are passed to native code as given, with no checks here.
        /// </summary>
        public ErrorInfoEnum mvpHomMat2dTranslate(MvpHomMat homSrc, double tRow, double tCol, ref MvpHomMat homDst)
        {
            MvpHomMatStruct homSrcTem = homSrc.getHomMatStruct();
            MvpHomMatStruct homDstTem = homDst.getHomMatStruct();
            int result = MvpHomMat2dApi.mvpHomMat2dTranslate(ref homSrcTem, tRow, tCol, ref homDstTem);
            homDst.update(homDstTem);
            return (ErrorInfoEnum)result;
        }
        /// <summary>
        /// Both points are marshalled into unmanaged memory so native code receives pointers. That
        /// memory is freed after the call and after homMat has been updated.
        /// </summary>
        public ErrorInfoEnum mvpVectorAngleToRigid(MvpPoint2D64f pt1, double angle1, MvpPoint2D64f pt2, double angle2, ref MvpHomMat homMat)
        {
            IntPtr ptr1 = MarshalTool.MarshalStructureToPtr(pt1);
            IntPtr ptr2 = MarshalTool.MarshalStructureToPtr(pt2);
            MvpHomMatStruct homMatTem = homMat.getHomMatStruct();
            int result = MvpHomMat2dApi.mvpVectorAngleToRigid(ptr1, angle1, ptr2, angle2, ref homMatTem);
            homMat.update(homMatTem);
            System.Runtime.InteropServices.Marshal.FreeHGlobal(ptr1);
            System.Runtime.InteropServices.Marshal.FreeHGlobal(ptr2);
            return (ErrorInfoEnum)result;
        }
        /// <summary>
        /// Empty input returns MVP_ERR_INPUT_CONTROL_VALUE before ptDst is touched. Otherwise ptDst
        /// is replaced by a new array of the source length, whatever the caller passed in.
        /// </summary>
        public ErrorInfoEnum mvpAffineTransPixel(MvpHomMat homMat, MvpPoint2D64f[] ptSrc, ref MvpPoint2D64f[] ptDst)
        {
            if (ptSrc.Length < 1)
                return ErrorInfoEnum.MVP_ERR_INPUT_CONTROL_VALUE;

            ptDst = new MvpPoint2D64f[ptSrc.Length];

            MvpHomMatStruct homMatTem = homMat.getHomMatStruct();
            // Passing ptSrc[0] and ptDst[0] by reference gives native code the start of each
            // array, with ptSrc.Length as the point count. homMat is also written back afterwards
            // through update.
            int result = MvpHomMat2dApi.mvpAffineTransPixel(ref homMatTem, ref ptSrc[0], ptSrc.Length, ref ptDst[0]);
            homMat.update(homMatTem);
            return (ErrorInfoEnum)result;
        }
        public ErrorInfoEnum mvpAffineTransPoint2d(MvpHomMat homMat, MvpPoint2D64f[] ptSrc, ref MvpPoint2D64f[] ptDst)
        {
            if (ptSrc.Length < 1)
                return ErrorInfoEnum.MVP_ERR_INPUT_CONTROL_VALUE;
            // An existing ptDst at least as long as ptSrc is reused, unlike in the pixel variant.
            // For example, 3 source points with a 5-element ptDst keep that array; only a null or
            // shorter array is replaced. homMat is not written back here.
            if (ptDst == null || ptDst.Length < ptSrc.Length)
                ptDst = new MvpPoint2D64f[ptSrc.Length];
            MvpHomMatStruct homMatTem = homMat.getHomMatStruct();
            int result = MvpHomMat2dApi.mvpAffineTransPoint2d(ref homMatTem, ref ptSrc[0], ptSrc.Length, ref ptDst[0]);
            return (ErrorInfoEnum)result;
        }
        public ErrorInfoEnum mvpHomMat2dCompose(MvpHomMat homSrc1, MvpHomMat homSrc2, ref MvpHomMat homDst)
        {
            MvpHomMatStruct homSrcTem1 = homSrc1.getHomMatStruct();
            MvpHomMatStruct homSrcTem2 = homSrc2.getHomMatStruct();
            MvpHomMatStruct homDstTem3 = homDst.getHomMatStruct();
            // homSrc1 and homSrc2 go to native code in that order, and the combined matrix is
            // written into homDst.
            int result = MvpHomMat2dApi.mvpHomMat2dCompose(ref homSrcTem1, ref homSrcTem2, ref homDstTem3);
            homDst.update(homDstTem3);
            return (ErrorInfoEnum)result;
        }
        public ErrorInfoEnum mvpHomMat2dDeterminant(MvpHomMat homMat, ref double determinant)
        {
            MvpHomMatStruct homMatTem = homMat.getHomMatStruct();
            // The determinant comes back through the ref double; the matrix struct is still
            // written back into homMat afterwards.
            int result = MvpHomMat2dApi.mvpHomMat2dDeterminant(ref homMatTem, ref determinant);
            homMat.update(homMatTem);
            return (ErrorInfoEnum)result;
        }

        public ErrorInfoEnum mvpHomMat2dRotate(MvpHomMat homSrc, double angle, double pRow, double pCol, ref MvpHomMat homDst)
        {
            MvpHomMatStruct homSrcTem = homSrc.getHomMatStruct();
            MvpHomMatStruct homDstTem = homDst.getHomMatStruct();

            // angle and the pivot pRow, pCol are passed through unchanged; no unit conversion or
            // range check happens here.
            int result = MvpHomMat2dApi.mvpHomMat2dRotate(ref homSrcTem, angle , pRow, pCol, ref homDstTem);
            homDst.update(homDstTem);
            return (ErrorInfoEnum)result;
        }

        public ErrorInfoEnum mvpHomMat2dRotateLocal(MvpHomMat homSrc, double angle, ref MvpHomMat homDst)
        {
            MvpHomMatStruct homSrcTem = homSrc.getHomMatStruct();
            MvpHomMatStruct homDstTem = homDst.getHomMatStruct();
            int result = MvpHomMat2dApi.mvpHomMat2dRotateLocal(ref homSrcTem, angle ,ref homDstTem);
            homDst.update(homDstTem);
            return (ErrorInfoEnum)result;
        }

        /// <summary>
        /// Both scale factors and the pivot are passed through unchanged; this method does not
        /// check for zero factors.
        /// </summary>
        public ErrorInfoEnum mvpHomMat2dScale(MvpHomMat homSrc, double sRow, double sCol, double pRow, double pCol, ref MvpHomMat homDst)
        {
            MvpHomMatStruct homSrcTem = homSrc.getHomMatStruct();
            MvpHomMatStruct homDstTem = homDst.getHomMatStruct();
            int result = MvpHomMat2dApi.mvpHomMat2dScale(ref homSrcTem, sRow, sCol, pRow, pCol, ref homDstTem);
            homDst.update(homDstTem);
            return (ErrorInfoEnum)result;
        }
        public ErrorInfoEnum mvpHomMat2dScaleLocal(MvpHomMat homSrc, double sRow, double sCol, ref MvpHomMat homDst)
        {
            MvpHomMatStruct homSrcTem = homSrc.getHomMatStruct();
            MvpHomMatStruct homDstTem = homDst.getHomMatStruct();
            int result = MvpHomMat2dApi.mvpHomMat2dScaleLocal(ref homSrcTem, sRow, sCol, ref homDstTem);
            homDst.update(homDstTem);
            return (ErrorInfoEnum)result;
        }

        /// <summary>
        /// axis is passed to native code as a plain int with no range check here.
        /// </summary>
        public ErrorInfoEnum mvpHomMat2dSlant(MvpHomMat homSrc, double angle, int axis, double pRow, double pCol, ref MvpHomMat homDst)
        {
            MvpHomMatStruct homSrcTem = homSrc.getHomMatStruct();
            MvpHomMatStruct homDstTem = homDst.getHomMatStruct();
            int result = MvpHomMat2dApi.mvpHomMat2dSlant(ref homSrcTem, angle, axis, pRow, pCol, ref homDstTem);
            homDst.update(homDstTem);
            return (ErrorInfoEnum)result;
        }
        public ErrorInfoEnum mvpHomMat2dSlantLocal(MvpHomMat homSrc, double angle, int axis, ref MvpHomMat homDst)
        {
            MvpHomMatStruct homSrcTem = homSrc.getHomMatStruct();
            MvpHomMatStruct homDstTem = homDst.getHomMatStruct();
            int result = MvpHomMat2dApi.mvpHomMat2dSlantLocal(ref homSrcTem, angle, axis, ref homDstTem);
            homDst.update(homDstTem);
            return (ErrorInfoEnum)result;
        }
        public ErrorInfoEnum mvpHomMat2dToAffinePar(MvpHomMat homMat, ref double sRow, ref double sCol, ref double phi, ref double theta, ref double tRow, ref double tCol)
        {
            MvpHomMatStruct homMatTem = homMat.getHomMatStruct();
            // Native code fills the six ref parameters; homMat itself is not updated by this
            // method.
            int result = MvpHomMat2dApi.mvpHomMat2dToAffinePar(ref homMatTem, ref sRow, ref sCol, ref phi, ref theta, ref tRow, ref tCol);
            return (ErrorInfoEnum)result;
        }

        public ErrorInfoEnum mvpHomMat2dTranslateLocal(MvpHomMat homSrc, double tRow, double tCol, ref MvpHomMat homDst)
        {
            MvpHomMatStruct homSrcTem = homSrc.getHomMatStruct();
            MvpHomMatStruct homDstTem = homDst.getHomMatStruct();
            int result = MvpHomMat2dApi.mvpHomMat2dTranslateLocal(ref homSrcTem, tRow, tCol, ref homDstTem);
            homDst.update(homDstTem);
            return (ErrorInfoEnum)result;
        }

        public ErrorInfoEnum mvpHomMat2dTranspose(MvpHomMat homSrc, ref MvpHomMat homDst)
        {
            MvpHomMatStruct homSrcTem = homSrc.getHomMatStruct();
            MvpHomMatStruct homDstTem = homDst.getHomMatStruct();
            int result = MvpHomMat2dApi.mvpHomMat2dTranspose(ref homSrcTem, ref homDstTem);
            homDst.update(homDstTem);
            return (ErrorInfoEnum)result;
        }
        public ErrorInfoEnum mvpProjectiveTransPixel(MvpHomMat homMat, MvpPoint2D64f[] ptSrc, ref MvpPoint2D64f[] ptDst)
        {
            // ptDst is allocated before the empty check. An empty ptSrc therefore returns
            // MVP_ERR_INPUT_CONTROL_VALUE with ptDst set to a new empty array. homMat is not
            // written back.
            ptDst = new MvpPoint2D64f[ptSrc.Length];
            if (ptSrc.Length == 0)
                return ErrorInfoEnum.MVP_ERR_INPUT_CONTROL_VALUE;
            MvpHomMatStruct homMatTem = homMat.getHomMatStruct();
            int result = MvpHomMat2dApi.mvpProjectiveTransPixel(ref homMatTem, ref ptSrc[0], ptSrc.Length, ref ptDst[0]);
            return (ErrorInfoEnum)result;
        }

        public ErrorInfoEnum mvpProjectiveTransPoint2d(MvpHomMat homMat, MvpPoint3D64f[] ptSrc, ref MvpPoint3D64f[] ptDst)
        {
            // Same order as mvpProjectiveTransPixel: an empty ptSrc leaves ptDst as an empty
            // array. Here both arrays hold three-component points.
            ptDst = new MvpPoint3D64f[ptSrc.Length];
            if (ptSrc.Length == 0)
                return ErrorInfoEnum.MVP_ERR_INPUT_CONTROL_VALUE;

            MvpHomMatStruct homMatTem = homMat.getHomMatStruct();
            int result = MvpHomMat2dApi.mvpProjectiveTransPoint2d(ref homMatTem, ref ptSrc[0], ptSrc.Length, ref ptDst[0]);
            return (ErrorInfoEnum)result;
        }

        public ErrorInfoEnum mvpVectorToHomMat2d(MvpPoint2D64f[] pt1, MvpPoint2D64f[] pt2, ref MvpHomMat homMat)
        {
            // Both arrays are tested for emptiness, and the smaller length is the count passed to
            // the native fit.
            if (pt1.Length == 0 || pt2.Length == 0)
                return ErrorInfoEnum.MVP_ERR_INPUT_CONTROL_VALUE;
            MvpHomMatStruct homMatTem = homMat.getHomMatStruct();
            int result = MvpHomMat2dApi.mvpVectorToHomMat2d(ref pt1[0], ref pt2[0], Math.Min(pt1.Length, pt2.Length), ref homMatTem);
            homMat.update(homMatTem);
            return (ErrorInfoEnum)result;
        }
        /// <summary>
        /// The count passed to native code is the smaller of the two lengths. For example, 4 source
        /// points and 6 target points give numPoints = 4.
        /// </summary>
        public ErrorInfoEnum mvpVectorToProjHomMat2d(MvpPoint2D64f[] pt1, MvpPoint2D64f[] pt2, ref MvpHomMat homMat)
        {
            if (pt1.Length == 0 || pt2.Length == 0)
                return ErrorInfoEnum.MVP_ERR_INPUT_CONTROL_VALUE;
            int numPoints = 0;
            if (pt1.Length > pt2.Length)
            {
                numPoints = pt2.Length;
            }
            else
            {
                numPoints = pt1.Length;
            }
            MvpHomMatStruct homMatTem = homMat.getHomMatStruct();
            int result = MvpHomMat2dApi.mvpVectorToProjHomMat2d(ref pt1[0], ref pt2[0], numPoints, ref homMatTem);
            homMat.update(homMatTem);
            return (ErrorInfoEnum)result;
        }

        /// <summary>
        /// Uses the same smaller-length rule as mvpVectorToProjHomMat2d. For example, 3 points in
        /// pt1 and 2 in pt2 give numPoints = 2, so pt1[2] is not passed on.
        /// </summary>
        public ErrorInfoEnum mvpVectorToRigid(MvpPoint2D64f[] pt1, MvpPoint2D64f[] pt2, ref MvpHomMat homMat)
        {
            if (pt1.Length == 0 || pt2.Length == 0)
                return ErrorInfoEnum.MVP_ERR_INPUT_CONTROL_VALUE;
            int numPoints = 0;
            if (pt1.Length > pt2.Length)
            {
                numPoints = pt2.Length;
            }
            else
            {
                numPoints = pt1.Length;
            }
            MvpHomMatStruct homMatTem = homMat.getHomMatStruct();
            int result = MvpHomMat2dApi.mvpVectorToRigid(ref pt1[0], ref pt2[0], numPoints, ref homMatTem);
            homMat.update(homMatTem);
            return (ErrorInfoEnum)result;
        }

        /// <summary>
        /// Same empty check and smaller-length count as mvpVectorToRigid; only the native fit that
        /// is called differs.
        /// </summary>
        public ErrorInfoEnum mvpVectorToSimilarity(MvpPoint2D64f[] pt1, MvpPoint2D64f[] pt2, ref MvpHomMat homMat)
        {
            if (pt1.Length == 0 || pt2.Length == 0)
                return ErrorInfoEnum.MVP_ERR_INPUT_CONTROL_VALUE;
            int numPoints = 0;
            if (pt1.Length > pt2.Length)
            {
                numPoints = pt2.Length;
            }
            else
            {
                numPoints = pt1.Length;
            }
            MvpHomMatStruct homMatTem = homMat.getHomMatStruct();
            int result = MvpHomMat2dApi.mvpVectorToSimilarity(ref pt1[0], ref pt2[0], numPoints, ref homMatTem);
            homMat.update(homMatTem);
            return (ErrorInfoEnum)result;
        }

        /// <summary>
        /// MVP_INTERPOLATION_CONSTANT is replaced by bilinear before delegating to a new
        /// MvpArithmeticTool; any other mode passes through unchanged.
        /// </summary>
        public ErrorInfoEnum mvpAffineTransImage(MvpImage image, ref MvpImage imageAffineTrans, MvpHomMat homMat, EMvpInterType interpolation, bool IsAutoSize)
        {
            if (interpolation == EMvpInterType.MVP_INTERPOLATION_CONSTANT)
                interpolation = EMvpInterType.MVP_INTERPOLATION_BILINEAR;
            MvpArithmeticTool arithmeticTool = new MvpArithmeticTool();
            ErrorInfoEnum result = arithmeticTool.mvpAffineTransImage(image, ref imageAffineTrans, homMat, interpolation, IsAutoSize);
            return result;
        }
        /// <summary>
        /// Applies the same interpolation substitution. The delegate takes width and height before
        /// the interpolation argument, an order different from this method's parameters.
        /// </summary>
        public ErrorInfoEnum mvpAffineTransImageSize(MvpImage image, ref MvpImage imageAffineTrans, MvpHomMat homMat, EMvpInterType interpolation,int width, int height)
        {
            if (interpolation == EMvpInterType.MVP_INTERPOLATION_CONSTANT)
                interpolation = EMvpInterType.MVP_INTERPOLATION_BILINEAR;
            MvpArithmeticTool arithmeticTool = new MvpArithmeticTool();
            ErrorInfoEnum result = arithmeticTool.mvpAffineTransImageSize(image, ref imageAffineTrans, homMat, width, height, interpolation);
            return result;
        }
        /// <summary>
        /// Follows the same constant-to-bilinear substitution and delegates to a new RegionTool
        /// created for each call.
        /// </summary>
        public ErrorInfoEnum mvpAffineTransRegion(Region.Params.MvpRegions regions, ref Region.Params.MvpRegions regionAffineTrans, MvpHomMat homMat, EMvpInterType interpolation)
        {
            Region.RegionTool regionTool = new Region.RegionTool();
            if (interpolation == EMvpInterType.MVP_INTERPOLATION_CONSTANT)
                interpolation = EMvpInterType.MVP_INTERPOLATION_BILINEAR;
            ErrorInfoEnum result = regionTool.mvpAffineTransRegion(regions, ref regionAffineTrans, homMat, interpolation);
            return result;
        }

        /// <summary>
        /// Contours take no interpolation argument and are passed straight to a new MvpContourTool.
        /// </summary>
        public ErrorInfoEnum mvpAffineTransContourXld(MvpContour.Params.MvpContours contours, ref MvpContour.Params.MvpContours contoursAffineTrans, MvpHomMat homMat)
        {
            MvpContour.MvpContourTool mvpContourTool = new MvpContour.MvpContourTool();
            ErrorInfoEnum result = mvpContourTool.mvpAffineTransContourXld(contours, ref contoursAffineTrans, homMat);
            return result;
        }
    }
}
