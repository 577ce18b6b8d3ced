/*
 * Wraps one native stitch handle and the unmanaged buffers that go with it. The constructor copies
 * the managed settings into the native parameter struct and creates the handle.
 * mvpMTStitchAlgActionEx stitches the camera images into one BGR image and stores the found boxes
 * in a per-instance buffer, keeping their count. Block inspection and gray-info retrieval reuse
 * that buffer and count, so a stitch call must come first. Dispose or the finalizer releases the
 * handle and frees the buffers; this happens only once, after the native release succeeds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelvaRa.Common;
using MelvaRa.Common.Params;
using System.Runtime.InteropServices;
using System.Security.Principal;
using MvpStitch.Params;
using MelvaRa.ToolInterface;
using MelvaRa.MvpStitch.Params;

namespace MvpStitch
{
    public class MvpStitchTool : IDisposable
    {
        /// <summary>
        /// Stays false until a native release succeeds. This guards against releasing the handle a
        /// second time from Dispose and the finalizer.
        /// </summary>
        private bool _isPosed = false;
        IntPtr _handPtr = IntPtr.Zero;
        Params.MvpStitchparam param = new MvpStitchparam();

        /// <summary>
        /// Holds room for 32 boxes and is filled by each stitch call. resBoxesIndex holds the
        /// count, which later block and gray-info calls read.
        /// </summary>
        IntPtr resBoxesPtr = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(MvpStitchResBox)) * 32);
        int resBoxesIndex;
        /// <summary>
        /// Holds room for 512 inspection results written by the block inspection.
        /// </summary>
        IntPtr _inspectPtr = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(MelvaRa.MvpStitch.Params.MvpMTStitchResInspect)) * 512);

        public MvpStitchTool(MvpStitchParamEx stitchparam)
        {
            param = new MvpStitchparam();
            // The native struct holds 100 entries per array. Input arrays longer than 100 make the
            // copy loops throw IndexOutOfRangeException.
            param.x1 = new int[100];
            param.y1 = new int[100];
            param.x2 = new int[100];
            param.y2 = new int[100];
            // Copying is skipped only when all four arrays are null. If some are null but not
            // others, the loop over a null one throws NullReferenceException.
            if (!(stitchparam.x1 == null && stitchparam.y1 == null && stitchparam.x2 == null && stitchparam.y2 == null))
            {
                for (int i = 0; i < stitchparam.x1.Length; i++)
                {
                    param.x1[i] = stitchparam.x1[i];
                }
                for (int i = 0; i < stitchparam.y1.Length; i++)
                {
                    param.y1[i] = stitchparam.y1[i];
                }
                for (int i = 0; i < stitchparam.x2.Length; i++)
                {
                    param.x2[i] = stitchparam.x2[i];
                }
                for (int i = 0; i < stitchparam.y2.Length; i++)
                {
                    param.y2[i] = stitchparam.y2[i];
                }

            }

            param.num_rectandle = stitchparam.num_rectandle;
            param.num_camrea = stitchparam.num_camrea;
            param.scale = stitchparam.scale;
            param.type_board = stitchparam.type_board;
            param.img_width = stitchparam.img_width;
            param.img_height = stitchparam.img_height;
            param.img_single_width = stitchparam.img_single_width;
            param.img_single_height = stitchparam.img_single_height;
            param.img_space = stitchparam.img_space;
            param.img_space_y = stitchparam.img_space_y;
            param.middle_space = stitchparam.middle_space;
            param.seam_space = stitchparam.seam_space;
            param.seam_space_y = stitchparam.seam_space_y;
            param.x_space = stitchparam.x_space;
            param.y_space = stitchparam.y_space;
            param.wire_space = stitchparam.wire_space;
            param.threshold = stitchparam.threshold;

            param.x_space = stitchparam.x_space;
            param.y_space = stitchparam.y_space;

            // Allocates unmanaged ANSI copies of both paths and stores the pointers in the struct;
            // a null path gives IntPtr.Zero.
            param.xml_file = Marshal.StringToHGlobalAnsi(stitchparam.xml_file);
            param.bin_file = Marshal.StringToHGlobalAnsi(stitchparam.bin_file);
            param.thresh = stitchparam.thresh;
            param.iouthresh = stitchparam.iouthresh;
            param.use_mean = stitchparam.use_mean;
            param.save_label = stitchparam.save_label;

            // On success _handPtr holds the native handle used by every later call.
            int err = MvpStitchApi.mvpMTStitchCreate(ref _handPtr, param);
            if (err == (int)EMvpRetCode.MVP_OK)
            {
                _isPosed = false;
            }
        }

        /// <summary>
        /// Stitches the images into one picture and returns the boxes found. Non-BGR inputs are
        /// converted in place, so the caller's array elements are replaced.
        /// </summary>
        public ErrorInfoEnum mvpMTStitchAlgActionEx(MvpImage[] images, MvpStitchRoiEx roi, ref MvpImage Outimage, ref List<MvpStitchResBox> boxs)
        {
            ToolInterfaceTool ctool = new ToolInterfaceTool();
            MvpImageStruct[] imagess = new MvpImageStruct[images.Length];
            for (int k = 0; k < images.Length; k++)
            {
                // Any image that is not three-channel is converted to packed BGR, so every input
                // sent to native code has three channels.
                if (images[k].Channel != 3)
                {
                    ctool.mvpGrayToBgr(ref images[k], ref images[k], EMvpImgPixelFormat.MVP_IMGPF_PACKED);
                }
                imagess[k] = images[k].GetImageStruct();
            }

            // Outimage is replaced before the call, so on failure the caller gets an empty image;
            // boxs is left as it was.
            Outimage = new MvpImage();
            MvpImage outputmain = new MvpImage();
            int Nobource = 0;
            // The output buffer takes its size from the configured full-image height and width and
            // has three packed channels.
            ctool.mvpCreateImage(ref outputmain, param.img_height, param.img_width, Nobource, 3, EMvpImgPixelFormat.MVP_IMGPF_PACKED);
            MvpStitchRoi roi2 = new MvpStitchRoi();
            roi2.x1 = new int[100];
            roi2.x2 = new int[100];
            roi2.y1 = new int[100];
            roi2.y2 = new int[100];
            // A null roi leaves all 100 entries at zero. Otherwise x2, y1 and y2 must each be at
            // least as long as x1, and x1 may have at most 100 entries.
            if (roi != null)
            {
                for (int i = 0; i < roi.x1.Length; i++)
                {

                    roi2.x1[i] = roi.x1[i];
                    roi2.x2[i] = roi.x2[i];
                    roi2.y1[i] = roi.y1[i];
                    roi2.y2[i] = roi.y2[i];
                }
            }
            int iMobileNum = 0;

            // The struct array is copied to unmanaged memory for the call and freed right after
            // it, whatever the result.
            IntPtr imgPtr = MarshalTool.MarshalStructArrayToPtr<MvpImageStruct>(imagess, imagess.Length);
            MvpImageStruct outputmainptr = outputmain.GetImageStruct();
            int err = MvpStitchApi.mvpMTStitchAlgActionEx(_handPtr, roi2, imgPtr, imagess.Length, ref outputmainptr, iMobileNum, resBoxesPtr, ref resBoxesIndex);
            // On success the output struct is copied back into Outimage, and the boxes are read
            // from the shared buffer using the count the native call returned.
            if ((int)ErrorInfoEnum.MVP_OK == err)
            {
                Outimage.Update(outputmainptr);
                boxs= MarshalTool.MarshalPtrToStructArray<MvpStitchResBox>(resBoxesPtr, resBoxesIndex);

            }
            Marshal.FreeHGlobal(imgPtr);
            return (ErrorInfoEnum)err;
        }


        /// <summary>
        /// Inspects blocks of InImage, using the boxes from the last stitch call, and returns the
        /// inspection results.
        /// </summary>
        public ErrorInfoEnum mvpMTStitchAlgActionInspectBlock(MvpMTStitchBlockParamTEx blockparam, MvpImage InImage, ref MvpMTStitchResInspect[] mvpMTStitchResInspectInfo)
        {
            int resInspectsNum = 0;
            MvpMTStitchBlockParamT tblockparam = new MvpMTStitchBlockParamT();
            tblockparam.graydiffWithPanelTh = blockparam.graydiffWithPanelTh;
            tblockparam.graydiffWithRowTh = blockparam.graydiffWithRowTh;
            tblockparam.nx = blockparam.nx;
            tblockparam.ny = blockparam.ny;
            // The four percentage arrays are marshaled only when all are non-null and non-empty.
            // Otherwise their pointer fields stay zero, and the FreeHGlobal calls below do nothing
            // for them.
            if (blockparam.ybPercents != null && blockparam.ybPercente != null && blockparam.xbPercents != null && blockparam.xbPercente != null)
            {
                if (blockparam.ybPercents.Length != 0 && blockparam.ybPercente.Length != 0 && blockparam.xbPercents.Length != 0 && blockparam.xbPercente.Length != 0)
                {
                    tblockparam.ybPercents = MarshalTool.MarshalStructArrayToPtr(blockparam.ybPercents, blockparam.ybPercents.Length);
                    tblockparam.ybPercente = MarshalTool.MarshalStructArrayToPtr(blockparam.ybPercente, blockparam.ybPercente.Length);
                    tblockparam.xbPercents = MarshalTool.MarshalStructArrayToPtr(blockparam.xbPercents, blockparam.xbPercents.Length);
                    tblockparam.xbPercente = MarshalTool.MarshalStructArrayToPtr(blockparam.xbPercente, blockparam.xbPercente.Length);
                }
            }
                

            MvpImageStruct imageStruct = InImage.GetImageStruct();
            // Passes the box buffer and count kept from the last stitch call; before any stitch
            // the count is 0.
            int err = MvpStitchApi.mvpMTStitchAlgActionInspectBlock(_handPtr, tblockparam, ref imageStruct, resBoxesPtr, resBoxesIndex, _inspectPtr, ref resInspectsNum);
            // Copies the struct back into InImage after the call.
            InImage.Update(imageStruct);
            // The marshaled percentage arrays are freed before the result is checked, so they
            // never outlive this call.
            Marshal.FreeHGlobal(tblockparam.ybPercents);
            Marshal.FreeHGlobal(tblockparam.ybPercente);
            Marshal.FreeHGlobal(tblockparam.xbPercents);
            Marshal.FreeHGlobal(tblockparam.xbPercente);
            if ((int)ErrorInfoEnum.MVP_OK == err)
            {
                // The result array is replaced only on success with at least one inspection;
                // otherwise the caller's array is left unchanged.
                if (resInspectsNum != 0)
                {
                    mvpMTStitchResInspectInfo = MarshalTool.MarshalPtrToStructArray1<MvpMTStitchResInspect>(_inspectPtr, resInspectsNum);
                }
            }
            return (ErrorInfoEnum)err;
        }



        /// <summary>
        /// Fetches per-box gray statistics from the native handle; the number of entries equals the
        /// box count from the last stitch call.
        /// </summary>
        public ErrorInfoEnum mvpMTStitchAlgActionInspectGetGrayInfo( ref MvpStitchGrayInfoEx[] infos)
        {
            IntPtr param = IntPtr.Zero;
            int err = MvpStitchApi.mvpMTStitchAlgActionInspectGetGrayInfo(_handPtr, ref param);
            if ((int)ErrorInfoEnum.MVP_OK == err)
            {
                // The native call returns only a pointer, so resBoxesIndex supplies the length of
                // the array to read.
                MvpStitchGrayInfo[] temptinfo = MarshalTool.MarshalPtrToStructArray<MvpStitchGrayInfo>(param, resBoxesIndex).ToArray();
                infos = new MvpStitchGrayInfoEx[resBoxesIndex];
                for (int k = 0; k < temptinfo.Length; k++)
                {
                    MvpStitchGrayInfoEx tinfo = new MvpStitchGrayInfoEx();
                    tinfo.col = temptinfo[k].col;
                    tinfo.row = temptinfo[k].row;
                    tinfo.idx = temptinfo[k].idx;
                    tinfo.rowmeandata = MarshalTool.MarshalPtrToStructArray<byte>(temptinfo[k].rowmeandata, temptinfo[k].row).ToArray();
                    // Each entry has row bytes of row means and row times col bytes of means; for
                    // example, row 4 and col 5 give 4 and 20 bytes.
                    tinfo.meandata = MarshalTool.MarshalPtrToStructArray<byte>(temptinfo[k].meandata, temptinfo[k].row * temptinfo[k].col).ToArray();
                    tinfo.meanval = temptinfo[k].meanval;
                    infos[k] = tinfo;
                }
            }
            return (ErrorInfoEnum)err;
        }
        /// <summary>
        /// Takes the same release path as Dispose. The buffers are freed only when the native
        /// release returns MVP_OK.
        /// </summary>
        ~MvpStitchTool()
        {
            if (_isPosed == false)
            {
                int err = MvpStitchApi.mvpMTStitchRelease(ref _handPtr);
                if (err == (int)EMvpRetCode.MVP_OK)
                {
                    _handPtr = IntPtr.Zero;
                    Marshal.FreeHGlobal(resBoxesPtr);
                    resBoxesPtr = IntPtr.Zero;
                    Marshal.FreeHGlobal(_inspectPtr);
                    _inspectPtr = IntPtr.Zero;
                    _isPosed = true;
                }
            }
        }

        public void Dispose()
        {
            if (_isPosed == false)
            {
                int err = MvpStitchApi.mvpMTStitchRelease(ref _handPtr);
                if (err == (int)EMvpRetCode.MVP_OK)
                {
                    _handPtr = IntPtr.Zero;
                    Marshal.FreeHGlobal(resBoxesPtr);
                    resBoxesPtr = IntPtr.Zero;
                    Marshal.FreeHGlobal(_inspectPtr);
                    _inspectPtr = IntPtr.Zero;
                    _isPosed = true;
                }
            }
            // Prevents the finalizer from running the release path again after Dispose.
            GC.SuppressFinalize(this);
        }
    }
}
