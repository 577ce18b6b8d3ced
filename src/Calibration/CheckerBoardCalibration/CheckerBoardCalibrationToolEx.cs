/*
 * Wraps a native calibration handle from CalibrationApi for checkerboard-style camera calibration:
 * corner extraction, homography, point transforms, image remapping, reading and writing camera
 * parameters, and plate file generation, plus two robot position helpers. The class keeps the
 * handle together with the width and height it was created for, the name of the last camera
 * parameter file read, and the last rectify-map parameters. When an image or map wider or taller
 * than the stored size arrives, ResetHandle creates a new handle at that size and replays the
 * config, the camera parameter file and the rectify map onto it before releasing the old one.
 * Managed data is copied to unmanaged memory for each native call and freed afterwards, and status
 * codes are cast to ErrorInfoEnum.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.Linq;
using System.Runtime.InteropServices;
using MelvaRa.Calibration.CalibrationCommon;
using MelvaRa.Calibration.CalibrationCommon.Params;
using MelvaRa.Common;
using MelvaRa.Common.Params;
using MelvaRa.ToolInterface;

namespace MelvaRa.Calibration.CheckerBoardCalibration
{
    public class CheckerBoardCalibrationToolEx : IDisposable
    {
        /// <summary>
        /// Size of the current handle. Only ResetHandle changes it, and only when either dimension
        /// of an image exceeds it; both values are then set to that image's size, so one of them
        /// can shrink.
        /// </summary>
        int _Width;
        int _Height;
        IntPtr handle;
        /// <summary>
        /// Set by mvpCalibReadCamPar and read again onto each handle that ResetHandle creates.
        /// </summary>
        string _fileName;    //camparam文件名
        /// <summary>
        /// Marks the object disposed and clears the handle only when the native release returns 0.
        /// </summary>
        ~CheckerBoardCalibrationToolEx()
        {
            if (!_IsDisposed)
            {
                int status = CalibrationApi.mvpCalibRelease(ref handle);
                if (status == 0)
                {
                    _IsDisposed = true;
                    handle = IntPtr.Zero;
                }
            }
        }

        private bool _IsDisposed = false;
        /// <summary>
        /// Taken only around the ResetHandle call in mvpCalibExtractCorners.
        /// </summary>
        private Object internalLockObject = new Object();

        /// <summary>
        /// A zero width or height here means no map has been initialised, and ResetHandle then
        /// skips replaying it.
        /// </summary>
        MvpCalibUndistortParam _param= default(MvpCalibUndistortParam);//InitMap参数记录
        /// <summary>
        /// A zero for either argument makes both come from MvpInitHandle; for example, (640, 0)
        /// uses MvpInitHandle.Width and MvpInitHandle.Height, not 640.
        /// </summary>
        public CheckerBoardCalibrationToolEx(int width=0,int height=0)
        {
            MvpCalibChannelParam param = new MvpCalibChannelParam();
            if (width != 0 && height != 0)
            {
                param.width = width;
                param.height = height;
            }
            else
            {
                param.width = MvpInitHandle.Width;
                param.height = MvpInitHandle.Height;
            }
            _Width = param.width;
            _Height = param.height;
            int status = CalibrationApi.mvpCalibCreate(ref handle, ref param);
            if (status == 0)
            {
                _IsDisposed = false;
            }
        }

        private ErrorInfoEnum mvpCalibCreate(ref MvpCalibChannelParam param)
        {
            int status = CalibrationApi.mvpCalibCreate(ref handle, ref param);
            ErrorInfoEnum info = (ErrorInfoEnum)status;
            return info;
        }
        /// <summary>
        /// The handle is cleared and the object marked disposed only on status 0, so a failed
        /// release leaves both unchanged.
        /// </summary>
        internal ErrorInfoEnum mvpCalibRelease()
        {
            int status = 0;
            status = CalibrationApi.mvpCalibRelease(ref handle);
            if (status == 0)
            {
                _IsDisposed = true;
                handle = IntPtr.Zero;
            }
            ErrorInfoEnum info = (ErrorInfoEnum)status;
            return info;
        }

        public ErrorInfoEnum mvpCalibGetConfig(ref MvpCalibConfigParam param)
        {
            // A zero handle is only logged here and in the methods below; the native call still
            // runs with it.
            if (handle == new IntPtr(0))
            {
                Console.WriteLine("handle = 0");
            }

            int status = CalibrationApi.mvpCalibGetConfig(handle, ref param);

            ErrorInfoEnum info = (ErrorInfoEnum)status;
            return info;
        }


        /// <summary>
        /// A config set here carries over when ResetHandle recreates the handle, because it reads
        /// the config back from the old handle first.
        /// </summary>
        public ErrorInfoEnum mvpCalibSetConfig(ref MvpCalibConfigParam param)
        {
            if (handle == new IntPtr(0))
            {
                Console.WriteLine("handle = 0");
            }

            int status = CalibrationApi.mvpCalibSetConfig(handle, ref param);

            ErrorInfoEnum info = (ErrorInfoEnum)status;
            return info;
        }
        public ErrorInfoEnum mvpCalibExtractCorners(ref MvpCalibProcessParamEx paramEx, ref MvpCalibCornersEx cornersEx)
        {
            if (handle == new IntPtr(0))
            {
                Console.WriteLine("handle = 0");
            }
            // Only the image is required; the mask and the ROI rectangles are optional.
            if(paramEx.img == null)
            {
                return ErrorInfoEnum.MVP_ERR_INPUT_NULL_POINTER;
            }
            //若原图尺寸与已打开路径中图像的宽高不一致，则重新Create一个handle,但camparam的路径原则上应该首先指定camparam进去之后再识别棋盘格,故将地址名称传入该类中
            lock (internalLockObject)
            {
                ResetHandle(paramEx.img);
            }
            

            // Collects every unmanaged block allocated for this call so they can all be freed
            // together after extraction.
            List<IntPtr> ptrList = new List<IntPtr>();
            MvpCalibProcessParam param = new MvpCalibProcessParam();

            MvpImageStruct image = new MvpImageStruct();
            ToolInterfaceApi.mvpCreateEmptyImage(ref image);

            MvpImageStruct imageOri = paramEx.img.GetImageStruct();
            int bRes = -1;
            // When mvpJudgeImageInfo sets bRes to 1, the image is sent as is; otherwise a domain
            // image derived from it is built into paramEx.img.domainImg and sent instead.
            ToolInterfaceApi.mvpJudgeImageInfo(ref imageOri, out bRes,0,4, 0);
            if (1 == bRes)
            {
                image = paramEx.img.GetImageStruct();
            }
            else
            {
                ToolInterfaceApi.mvpCreateEmptyImage(ref paramEx.img.domainImg);
                ToolInterfaceApi.mvpGetDomainImage(ref imageOri, ref paramEx.img.domainImg,4,0);
                image = paramEx.img.domainImg;
            }
            param.img = MarshalTool.MarshalStructureToPtr(image);
            ptrList.Add(param.img);

            // A new 20-element reserved array is shared between the caller's struct and the native
            // parameters.
            paramEx.reserved = new int[20];
            param.reserved = paramEx.reserved;

            MvpMaskRoi maskRoi = new MvpMaskRoi();
            // The mask is marshalled only when it has image data; a zero pointer tells the native
            // side there is no mask.
            if (paramEx.maskRoi.mask.imageData != IntPtr.Zero)
            {
                maskRoi.mask = MarshalTool.MarshalStructureToPtr(paramEx.maskRoi.mask);
                ptrList.Add(maskRoi.mask);
            }
            else
            {
                maskRoi.mask = IntPtr.Zero;
            }
            maskRoi.maskRoi = paramEx.maskRoi.roi;
            // With neither ROI rectangles nor mask data, no maskRoi block is sent at all.
            if (maskRoi.maskRoi.num == 0 && paramEx.maskRoi.mask.imageData == IntPtr.Zero)
            {
                param.maskRoi = IntPtr.Zero;
            }
            else
            {
                // The rectangle array is always 64 long for marshalling; rectangles past the 64th
                // are dropped.
                MvpRect2D32s[] arry = new MvpRect2D32s[64];
                for (int i = 0; i < maskRoi.maskRoi.num; i++)
                {
                    if (i < 64)
                    {
                        arry[i] = maskRoi.maskRoi.rect[i];
                    }
                }
                maskRoi.maskRoi.rect = arry;
                param.maskRoi = MarshalTool.MarshalStructureToPtr(maskRoi);
                ptrList.Add(param.maskRoi);
            }

            // The native call fills corners with its own point pointers, which are copied from
            // here but not freed.
            MvpCalibCorners corners = new MvpCalibCorners();
            int status = CalibrationApi.mvpCalibExtractCorners(handle, ref param, ref corners);
            cornersEx.nPts = corners.nPts;
            // Points are copied out only when some were found, so with nPts 0 the caller's point
            // arrays are left as they were.
            if (cornersEx.nPts != 0)
            {
                cornersEx.imagePts = MarshalTool.MarshalPtrToStructArray<MvpPoint2D64f>(corners.imagePts, corners.nPts).ToArray();
                cornersEx.worldPts = MarshalTool.MarshalPtrToStructArray<MvpPoint2D64f>(corners.worldPts, corners.nPts).ToArray();
                cornersEx.reserved = new int[10];
                cornersEx.reserved = corners.reserved;
            }
            // Zero entries are skipped; the image copy, the mask and the ROI blocks are all freed
            // after the native call.
            foreach (IntPtr ptr in ptrList)
            {
                if (ptr != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(ptr);
                }
            }
            ErrorInfoEnum info = (ErrorInfoEnum)status;
            return info;

        }
        /// <summary>
        /// 于原图尺寸与已打开路径中图像的宽高不一致，则重新Create一个handle。Create一个handle会将camparam清除，故需重新设置camparam的参数
        /// </summary>
        /// <param name="mvpImage"></param>
        private void ResetHandle(MvpImage mvpImage)
        {
            // Only an image larger in some dimension triggers a new handle. For example, on a
            // 1024x768 handle an 800x600 image keeps the handle, but a 1280x600 image recreates it
            // at 1280x600 and the stored size becomes 1280x600.
            if (_Width < mvpImage.Width || _Height < mvpImage.Height)
            {
                MvpCalibChannelParam param = new MvpCalibChannelParam();
                param.width = mvpImage.Width;
                param.height = mvpImage.Height;
                _Width = mvpImage.Width;
                _Height = mvpImage.Height;

                MvpCalibConfigParam configParam = new MvpCalibConfigParam();
                MvpCalibConfigParam newConifigParam = new MvpCalibConfigParam();
                // The config is read from the old handle while it still exists, so the new handle
                // starts with the same settings.
                CalibrationApi.mvpCalibGetConfig(handle, ref configParam);
                newConifigParam = configParam;

                //create一个新的，并设置config,并将
                IntPtr newHanlde = IntPtr.Zero;
                int status = CalibrationApi.mvpCalibCreate(ref newHanlde, ref param);
                CalibrationApi.mvpCalibSetConfig(newHanlde, ref newConifigParam);
                // The camera parameters and rectify map recorded earlier are applied again,
                // because a freshly created handle starts without them.
                if (!string.IsNullOrEmpty(_fileName))
                {
                    status = CalibrationApi.mvpCalibReadCamPar(newHanlde, _fileName);
                }

                if (_param.height != 0 && _param.width != 0)
                {
                    CalibrationApi.mvpCalibInitRectifyMap(newHanlde, ref _param);
                }
                

                //释放原来的handle,替换为新的
                CalibrationApi.mvpCalibRelease(ref handle);
                handle = newHanlde;

                // status here comes from the create call, or from the camera parameter read when a
                // file name is set.
                if (status == 0)
                {
                    _IsDisposed = false;
                }
            }
        }


        public ErrorInfoEnum mvpCalibCalcHomography(ref MvpCalibCornersEx cornersEx, ref MvpCalibHomResult result)
        {
            if (handle == new IntPtr(0))
            {
                Console.WriteLine("handle = 0");
            }
            MvpCalibCorners corners = new MvpCalibCorners();
            corners.nPts = cornersEx.nPts;
            // With nPts 0, both point pointers stay zero and the native call gets an empty set.
            if (corners.nPts != 0)
            {
                corners.imagePts = MarshalTool.MarshalStructArrayToPtr(cornersEx.imagePts, cornersEx.nPts);
                corners.worldPts = MarshalTool.MarshalStructArrayToPtr<MvpPoint2D64f>(cornersEx.worldPts, cornersEx.nPts);
                cornersEx.reserved = new int[10];
                corners.reserved = cornersEx.reserved;
            }
            // The native result is copied into the managed MvpCalibHomResult only on success; on
            // failure, result is left as passed in.
            internalMvpCalibHomResult resultIn = new internalMvpCalibHomResult();

            int status = CalibrationApi.mvpCalibCalcHomography(handle, ref corners, ref resultIn);
            if (status == 0)
            {
                result = new MvpCalibHomResult();
                result.H = new MvpHomMat();
                result.H.update(resultIn.H);
                result.rms = resultIn.rms;
                result.kc = resultIn.kc;
                // polyKc is copied out only when the native side reports coefficients; otherwise
                // result.polyKc stays unset.
                if (resultIn.polyKcSize > 0)
                {
                    double[] polyKc = MarshalTool.MarshalPtrToStructArray<double>(resultIn.polyKc, resultIn.polyKcSize).ToArray();
                    result.polyKc = polyKc;
                }
            }
            Marshal.FreeHGlobal(corners.imagePts);
            Marshal.FreeHGlobal(corners.worldPts);
            ErrorInfoEnum info = (ErrorInfoEnum)status;
            return info;
        }
        public ErrorInfoEnum mvpCalibTransPoint(MvpPoint2D64f[] ptIn, ref MvpPoint2D64f[] ptOut, MvpCalibTransType flag)
        {
            // Null or empty input returns an error before anything is allocated.
            if (ptIn == null || ptIn.Length == 0)
            {
                return ErrorInfoEnum.MVP_ERR_CONFIG_CONTROL_VALUE;
            }

            if (handle == new IntPtr(0))
            {
                Console.WriteLine("handle = 0");
            }
            int npt = ptIn.Length;
            if (npt == 0)
            {
                Console.WriteLine("npt = 0");
            }
            if (npt < 1)
            {
                return ErrorInfoEnum.MVP_ERR_INPUT_CONTROL_VALUE;
            }
            // The output buffer holds npt points. It and the input copy are freed whether or not
            // the call succeeds, and ptOut is replaced only on status 0.
            IntPtr ptrOut = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(MvpPoint2D64f)) * npt);

            IntPtr ptrIn = MarshalTool.MarshalStructArrayToPtr(ptIn, npt);
            int status = CalibrationApi.mvpCalibTransPoint(handle, npt, ptrIn, ptrOut, flag, 0d);
            if (status == 0 && npt > 0)
            {
                ptOut = MarshalTool.MarshalPtrToStructArray1<MvpPoint2D64f>(ptrOut, npt);
            }
            Marshal.FreeHGlobal(ptrOut);
            Marshal.FreeHGlobal(ptrIn);
            ErrorInfoEnum info = (ErrorInfoEnum)status;
            return info;
        }
        /// <summary>
        /// Writes the parameters of the current handle, which after a resize are the ones replayed
        /// onto it.
        /// </summary>
        public ErrorInfoEnum mvpCalibWriteCamPar(string fileName)
        {
            if (handle == new IntPtr(0))
            {
                Console.WriteLine("handle = 0");
            }
            int status = CalibrationApi.mvpCalibWriteCamPar(handle, fileName);
            ErrorInfoEnum info = (ErrorInfoEnum)status;
            return info;
        }
        public ErrorInfoEnum mvpCalibReadCamPar(string fileName)
        {
            // The name is recorded before the read, even if the read fails, so ResetHandle later
            // applies it again to any new handle.
            _fileName = fileName;
            if (handle == new IntPtr(0))
            {
                Console.WriteLine("handle = 0");
            }
            int status = CalibrationApi.mvpCalibReadCamPar(handle, fileName);
            ErrorInfoEnum info = (ErrorInfoEnum)status;
            return info;
        }

        public ErrorInfoEnum mvpCalibInitRectifyMap(ref MvpCalibUndistortParam param)
        {
            // Recorded first so that ResetHandle, including the call just below, replays this map
            // onto recreated handles.
            _param = param;
            if (handle == new IntPtr(0))
            {
                Console.WriteLine("handle = 0");
            }
            // A size-only image makes the handle grow to the map's width and height before the map
            // is built on it.
            MvpImage img = new MvpImage();
            img.Width = param.width;
            img.Height = param.height;
            ResetHandle(img);
            int status = CalibrationApi.mvpCalibInitRectifyMap(handle, ref param);
            ErrorInfoEnum info = (ErrorInfoEnum)status;
            return info;

        }

        /// <summary>
        /// 机器人位置计算
        /// </summary>
        /// <param name="inModelPos">模板扣取时对象位置</param>
        /// <param name="inTeachPos">机器人示教位置位置</param>
        /// <param name="inRunPos">机器人抓取位置</param>
        /// <param name="type">机器人标定类型</param>
        /// <param name="outDesPos">机器人对象目标位置</param>
        /// <returns></returns>
        public ErrorInfoEnum MvpRobotPositionCal(MvpPos2D64f inModelPos, MvpPos2D64f inTeachPos, MvpPos2D64f inRunPos, ERobotCalType type, ref MvpPos2D64f outDesPos)
        {
            // The three input poses are copied to unmanaged memory and freed after the call;
            // outDesPos is filled by reference.
            IntPtr ptrInModelPos = MarshalTool.MarshalStructureToPtr(inModelPos);
            IntPtr ptrInTeachPos = MarshalTool.MarshalStructureToPtr(inTeachPos);
            IntPtr ptrInRunDes = MarshalTool.MarshalStructureToPtr(inRunPos);

            // Neither robot method uses the calibration handle.
            int status = CalibrationApi.fnMvpRobotPositionCal(ptrInModelPos, ptrInTeachPos, ptrInRunDes, (int)type, ref outDesPos);

            Marshal.FreeHGlobal(ptrInModelPos);
            Marshal.FreeHGlobal(ptrInTeachPos);
            Marshal.FreeHGlobal(ptrInRunDes);

            ErrorInfoEnum info = (ErrorInfoEnum)status;
            return info;
        }

        /// <summary>
        /// 机器人角度求反
        /// </summary>
        /// <param name="bInvert">是否求反</param>
        /// <returns></returns>
        public ErrorInfoEnum MvpRobotAngleInvert(bool bInvert)
        {
            int status = CalibrationApi.fnMvpRobotAngleInvert(bInvert);
            ErrorInfoEnum info = (ErrorInfoEnum)status;
            return info;
        }

        /// <summary>
        /// 畸变矫正
        /// </summary>
        /// <param name="imgSrc">输入图像</param>
        /// <param name="imgDst">输出图像</param>
        /// <returns></returns>
        public ErrorInfoEnum mvpCalibRemap(ref MvpImage imgSrc, ref MvpImage imgDst)
        {
            // The resize check runs before the handle is used, so a larger source image gets a
            // handle of its own size first.
            ResetHandle(imgSrc);

            if (handle == new IntPtr(0))
            {
                Console.WriteLine("handle = 0");
            }
            MvpImageStruct image = new MvpImageStruct();
            ToolInterfaceApi.mvpCreateEmptyImage(ref image);

            MvpImageStruct imageOri = imgSrc.GetImageStruct();
            int bRes = -1;
            // Uses the same domain-image fallback as corner extraction.
            ToolInterfaceApi.mvpJudgeImageInfo(ref imageOri, out bRes, 0, 4, 0);
            if (1 == bRes)
            {
                image = imgSrc.GetImageStruct();
            }
            else
            {
                ToolInterfaceApi.mvpCreateEmptyImage(ref imgSrc.domainImg);
                ToolInterfaceApi.mvpGetDomainImage(ref imageOri, ref imgSrc.domainImg, 4, 0);
                image = imgSrc.domainImg;
            }
            MvpImageStruct imgSrcStruct = image;

            MvpImageStruct imgDstStruct = imgDst.GetImageStruct();
            // The destination struct goes in by pointer, and the native side may replace that
            // pointer; the original allocation is therefore kept in imgDstAlloc and freed after
            // the result is read back.
            IntPtr imgDstPtr = MarshalTool.MarshalStructureToPtr(imgDstStruct);
            IntPtr imgDstAlloc = imgDstPtr;
            int status = CalibrationApi.mvpCalibRemap(handle, ref imgSrcStruct, ref imgDstPtr);
            imgDstStruct = MarshalTool.MarshalPtrToStruct<MvpImageStruct>(imgDstPtr);
            Marshal.FreeHGlobal(imgDstAlloc);
            imgDst.Update(imgDstStruct);
            // Marks the output image as disposed, so its own disposal does not release the memory
            // the native remap filled in.
            imgDst.isDispose = true;
            // The source is updated with the struct actually sent, which is the domain image when
            // one was built.
            imgSrc.Update(imgSrcStruct);
            ErrorInfoEnum info = (ErrorInfoEnum)status;
            return info;
        }

        /// <summary>
        /// 生成标定板文件
        /// </summary>
        /// <param name="type"></param>
        /// <param name="param"></param>
        /// <param name="filename"></param>
        /// <returns></returns>
        public ErrorInfoEnum mvpCalibGenPlate(MvpCalibPlateType type, ref MvpCalibPlate param,string filename)
        {
            if (handle == new IntPtr(0))
            {
                Console.WriteLine("handle = 0");
            }

            // If no plate type has nonzero key fields, this stays empty and an all-zero buffer is
            // sent.
            byte[] byt = new byte[0];

            // Each plate type whose key fields are nonzero overwrites byt, so when several are
            // set, the last one checked wins: talvodor2, then talvodor1, dot grid, checkerboard.
            if (param.checkerboard.dx != 0 && param.checkerboard.dy != 0)
            {
                IntPtr ptr = MarshalTool.MarshalStructureToPtr(param.checkerboard);
                byt = MarshalTool.MarshalPtrToStructArray1<byte>(ptr, Marshal.SizeOf(typeof(MvpCalibCheckerboard)));
                Marshal.FreeHGlobal(ptr);
            }

            if (param.dotGrid.markDist != 0 && param.dotGrid.diameterRatio != 0)
            {
                IntPtr ptr = MarshalTool.MarshalStructureToPtr(param.dotGrid);
                byt = MarshalTool.MarshalPtrToStructArray1<byte>(ptr, Marshal.SizeOf(typeof(MvpCalibDotGrid)));
                Marshal.FreeHGlobal(ptr);
            }

            if (param.talvodor1.dist != 0 && param.talvodor1.xNum != 0)
            {
                IntPtr ptr = MarshalTool.MarshalStructureToPtr(param.talvodor1);
                byt = MarshalTool.MarshalPtrToStructArray1<byte>(ptr, Marshal.SizeOf(typeof(MvpCalibTalvodor1)));
                Marshal.FreeHGlobal(ptr);
            }

            if (param.talvodor2.markDist != 0 && param.talvodor2.xNum !=0)
            {
                IntPtr ptr = MarshalTool.MarshalStructureToPtr(param.talvodor2);
                byt = MarshalTool.MarshalPtrToStructArray1<byte>(ptr, Marshal.SizeOf(typeof(MvpCalibTalvodor2)));
                Marshal.FreeHGlobal(ptr);
            }

            // The buffer is sized to MvpCalibTalvodor2, which the copy below assumes to be the
            // largest plate struct; smaller structs are zero padded.
            byte[] data = new byte[Marshal.SizeOf(typeof(MvpCalibTalvodor2))];
            for (int i = 0; i < byt.Length; i++)//防止之前创建的结构体数组过大，而后面创建结构体数据较小，导致数组过大（结构体大小根据结构体数组最大的）
            {
                data[i] = byt[i];
            }
            // The padded bytes go to the native side as one block, together with the plate type
            // code.
            IntPtr ptrArry = MarshalTool.MarshalStructArrayToPtr(data, data.Length);

            int status = CalibrationApi.mvpCalibGenPlate((int)type, ptrArry, filename);

            Marshal.FreeHGlobal(ptrArry);

            ErrorInfoEnum info = (ErrorInfoEnum)status;
            return info;

        }

        #region IDisposable Members

        public void Dispose()
        {
            try
            {
                // The release goes through mvpCalibRelease, which marks the object disposed only
                // on status 0; any exception from the release is caught and ignored.
                if (!_IsDisposed)
                {
                    mvpCalibRelease();
                    GC.SuppressFinalize(this);
                }
            }
            catch (Exception)
            {
                
               
            }
        }

        /// <summary>
        /// Passed to the native robot call as its int value: 0 for RobotCal_GrapPalace and 1 for
        /// RobotCal_Correct.
        /// </summary>
        public enum ERobotCalType
        {
            RobotCal_GrapPalace,    //机器人抓取角度计算
            RobotCal_Correct        //机器人运行位置纠正      
        }
        #endregion
    }
}
