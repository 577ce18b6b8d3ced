/*
 * Drives the native blob analysis through a disposable object that owns one handle and takes
 * managed MvpImage input. Process grows the handle when an image is larger than the stored size
 * and marshals the image and any mask or ROI to unmanaged memory. After the native call it frees
 * that memory and copies each blob and its contour into managed MvpBlobInfoEx objects. Release
 * marks the object disposed only when the native call returns 0, and Dispose and the finalizer
 * skip it once disposed.
 */
using MelvaRa.Common;
using MelvaRa.Common.Params;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace MelvaRa.Location.Blob.Params
{
    public class BlobToolEx : IDisposable
    {
        private IntPtr handle;

        /// <summary>
        /// _Width and _Height record the size passed to the constructor and are updated whenever
        /// Process recreates the handle.
        /// </summary>
        private int _Width;

        private int _Height;

        ~BlobToolEx()
        {
            if (!_IsDisposed)
            {
                mvpBlobRelease();
            }
        }

        public void Dispose()
        {
            if (!_IsDisposed)
            {
                mvpBlobRelease();
            }
            // Suppresses finalization whether or not the release succeeded.
            GC.SuppressFinalize(this);
        }
        private bool _IsDisposed = false;
        public BlobToolEx(int width = 0, int height = 0)
        {
            MvpBlobChannelParam param = new MvpBlobChannelParam();
            // A zero width or height makes the native handle use MvpInitHandle.Width and Height,
            // while _Width and _Height keep the passed values. With the default arguments, the
            // first Process call on any image of positive size therefore recreates the handle at
            // that image's size.
            if (width == 0 || height == 0)
            {
                param.width = MvpInitHandle.Width;
                param.height = MvpInitHandle.Height;
            }
            else
            {
                param.width = width;
                param.height = height;
            }
            BlobApi.mvpBlobCreate(ref this.handle, ref param);
            _IsDisposed = false;
            _Width = width;
            _Height = height;
        }
        private ErrorInfoEnum mvpBlobCreate(ref MvpBlobChannelParam param)
        {
            int iRet = BlobApi.mvpBlobCreate(ref this.handle, ref param);
            ErrorInfoEnum f_mvpErrorEnum = (ErrorInfoEnum)iRet;
            return f_mvpErrorEnum;
        }

        public ErrorInfoEnum mvpBlobGetConfig(ref MvpBlobConfigParam param)
        {
            if (this.handle == new IntPtr(0))
            {
                Console.WriteLine("handle = 0");
            }
            int iRet = BlobApi.mvpBlobGetConfig(this.handle, ref param);
            ErrorInfoEnum f_mvpErrorEnum = (ErrorInfoEnum)iRet;
            return f_mvpErrorEnum;
        }

        public ErrorInfoEnum mvpBlobSetConfig(ref MvpBlobConfigParam param)
        {
            int iRet = BlobApi.mvpBlobSetConfig(this.handle, ref param);
            ErrorInfoEnum f_mvpErrorEnum = (ErrorInfoEnum)iRet;
            return f_mvpErrorEnum;
        }

        public ErrorInfoEnum mvpBlobProcess(ref MvpBlobProcessParamEx paramEx, ref MvpBlobProcessResultEx resultEx)
        {
            // A null image returns MVP_ERR_INPUT_NULL_POINTER before any native call.
            if (paramEx.img == null)
            {
                return ErrorInfoEnum.MVP_ERR_INPUT_NULL_POINTER;
            }
            // When the image is larger in either dimension, the config is read from the old handle
            // and a new handle is created at the image size and given that config; only then is
            // the old handle released. The field is zeroed first so create writes the new handle
            // into it. A tool at 640 x 480 given an 800 x 480 image switches to an 800 x 480
            // handle.
            if (_Width < paramEx.img.Width || _Height < paramEx.img.Height)
            {
                MvpBlobConfigParam param = new MvpBlobConfigParam();
                BlobApi.mvpBlobGetConfig(this.handle, ref param);
                IntPtr handleTemp = this.handle;
                this.handle = (IntPtr)0;

                MvpBlobChannelParam pa = new MvpBlobChannelParam();
                pa.width = paramEx.img.Width;
                pa.height = paramEx.img.Height;
                BlobApi.mvpBlobCreate(ref this.handle, ref pa);
                BlobApi.mvpBlobSetConfig(this.handle, ref param);
                BlobApi.mvpBlobRelease(ref handleTemp);
                _Width = paramEx.img.Width;
                _Height = paramEx.img.Height;
            }
            MvpBlobProcessParam param1 = new MvpBlobProcessParam();
            MvpImageStruct imageStruct = paramEx.img.GetImageStruct();
            param1.img = MarshalTool.MarshalStructureToPtr(imageStruct);

            // paramEx.reserved is replaced with a new 28-element array, and the same array is
            // shared with the native param.
            paramEx.reserved = new Int32[28];
            param1.reserved = paramEx.reserved;

            MvpMaskRoi maskRoi = new MvpMaskRoi();
            // The mask image struct is marshalled only when it has image data; otherwise the mask
            // pointer stays zero.
            if(paramEx.imgRoi.mask.imageData != (IntPtr)0)
            {
                maskRoi.mask = MarshalTool.MarshalStructureToPtr(paramEx.imgRoi.mask);
            }
            else
            {
                maskRoi.mask = (IntPtr)0;
            }
            maskRoi.maskRoi = paramEx.imgRoi.roi;
            // With no ROI shapes and no mask data the native call gets a null imgRoi; otherwise
            // the combined mask and ROI are marshalled.
            if (maskRoi.maskRoi.num == 0 && paramEx.imgRoi.mask.imageData == (IntPtr)0)
            {
                param1.imgRoi = (IntPtr)0;
            }
            else
            {
                param1.imgRoi = MarshalTool.MarshalStructureToPtr(maskRoi);
            }

            MvpBlobProcessResult result = new MvpBlobProcessResult();
            int iRet = BlobApi.mvpBlobProcess(this.handle, ref param1, ref result);
            // The image copy is always freed; the mask and imgRoi copies are freed only when
            // imgRoi was allocated, matching the allocation rules above.
            Marshal.FreeHGlobal(param1.img);
            if (param1.imgRoi != IntPtr.Zero)
            {
                if (maskRoi.mask != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(maskRoi.mask);
                }
                Marshal.FreeHGlobal(param1.imgRoi);
            }
            // With no blobs the status is returned at once and resultEx keeps whatever fields it
            // already had.
            if (result.nBlob == 0)
            {
                return (ErrorInfoEnum)iRet;
            }
            resultEx.nBlob = result.nBlob;
            // Reads nBlob blob structs from the native pointer; for nBlob 3 this gives three
            // entries, and each contour is read as contourSize MvpPoint2D16s points.
            List<MvpBlobInfo> pBlob = MarshalTool.MarshalPtrToStructArray<MvpBlobInfo>(result.pBlob, result.nBlob);
            List<MvpBlobInfoEx> pBlobEx = new List<MvpBlobInfoEx>();
            if (pBlob != null)
            {
                foreach (MvpBlobInfo blobInfo in pBlob)
                {
                    MvpBlobInfoEx blobInfoEx = new MvpBlobInfoEx();

                    blobInfoEx.area = blobInfo.area;
                    blobInfoEx.blobID = blobInfo.blobID;
                    blobInfoEx.ishole = blobInfo.ishole;
                    blobInfoEx.perimeter = blobInfo.perimeter;
                    blobInfoEx.circularity = blobInfo.circularity;
                    blobInfoEx.rectangularity = blobInfo.rectangularity;
                    blobInfoEx.massCenter = blobInfo.massCenter;
                    blobInfoEx.boundRect = blobInfo.boundRect;
                    blobInfoEx.minRect = blobInfo.minRect;
                    List<Common.Params.MvpPoint2D16s> contour = MarshalTool.MarshalPtrToStructArray<Common.Params.MvpPoint2D16s>(blobInfo.contour, blobInfo.contourSize);
                    blobInfoEx.contour = contour;
                    blobInfoEx.contourSize = blobInfo.contourSize;
                    
                    pBlobEx.Add(blobInfoEx);
                }
            }
            resultEx.pBlob = pBlobEx;
            resultEx.reserved = result.reserved;
            ErrorInfoEnum f_mvpErrorEnum = (ErrorInfoEnum)iRet;
            return f_mvpErrorEnum;
        }

        internal ErrorInfoEnum mvpBlobRelease()
        {
            int iRet = BlobApi.mvpBlobRelease(ref this.handle);
            if (iRet == 0)
            { 
                _IsDisposed = true;
                this.handle = IntPtr.Zero;
            }
            ErrorInfoEnum f_mvpErrorEnum = (ErrorInfoEnum)iRet;
            return f_mvpErrorEnum;
        }
    }

    /// <summary>
    /// Managed input for BlobToolEx.mvpBlobProcess: the image, an optional mask and ROI, and a
    /// reserved array that mvpBlobProcess overwrites with a fresh 28-element one.
    /// </summary>
    public class MvpBlobProcessParamEx
    {
        public MelvaRa.Common.Params.MvpImage img;
        public MelvaRa.Common.Params.MvpMaskRoiEx imgRoi;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 28)]
        public Int32[] reserved;
    }
}
