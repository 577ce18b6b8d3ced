/*
 * Wraps one native barcode handle. The constructor creates it from explicit dimensions or from the
 * MvpInitHandle defaults, and config moves between CMvpBarcodeConfigParam and the native struct.
 * MvpBarCodeProcess marshals the image, swaps in a larger handle when the image domain exceeds the
 * tracked size, and converts each native code record into a CMvpBarcodeInfo. Dispose and the
 * finalizer both go through MvpBarcodeRelease, which zeroes the handle so a repeated release does
 * nothing. Every native status is passed to MvpAPI.ErrorMessage.
 */
namespace MelvaRa.Recognition.BarCode {
    using System;
    using System.Collections.Generic;
    using System.Runtime.InteropServices;
    using MelvaRa.Recognition.BarCode.Params;
    using MelvaRa.Recognition;
    using global::MelvaRa.Common.Params;
    using global::MelvaRa.Common;

    public class CMvpBarcodeTool : IDisposable
    {
        /// <summary>
        /// Native handle written by mvpBcCreate. It is IntPtr.Zero after MvpBarcodeRelease.
        /// </summary>
        private IntPtr handle;
        /// <summary>
        /// _width and _height hold the size the current handle was sized for, as tracked here.
        /// MvpBarCodeProcess compares them against each image's domain size.
        /// </summary>
        private int _width = 0;
        private int _height = 0;
        /// <summary>
        /// Guards the handle swap and the process call, so two calls on one instance never use a
        /// handle that is being replaced.
        /// </summary>
        private object internalLockObject = new object();

        public CMvpBarcodeTool(int width = 0, int height = 0)
        {
            MvpBcChannelParam bcChannelParam = new MvpBcChannelParam();

            if(width>0&&height>0)
            {
                bcChannelParam.imgWidth = width;
                bcChannelParam.imgHeight = height;
            }
            else
            {
                bcChannelParam.imgWidth = MvpInitHandle.Width;
                bcChannelParam.imgHeight = MvpInitHandle.Height;
            }
            // Stores the arguments, not the MvpInitHandle fallback. So new CMvpBarcodeTool() keeps
            // 0x0, and the first 640x480 image (480 > 0) recreates the handle at 640x480.
            _width = width;
            _height = height;
            MvpBarcodeCreate(ref bcChannelParam);
        }

        public void MvpBarCodeGetConfig(out CMvpBarcodeConfigParam cfgParam)
        {
            MvpBcConfigParam param = new MvpBcConfigParam();
            cfgParam = new CMvpBarcodeConfigParam();
            int res = BarCodeApi.mvpBcGetConfig(handle, ref param);
            // cfgParam is filled from whatever the native call wrote, before the status is
            // reported.
            cfgParam.setConfigValue(param);
            MvpAPI.ErrorMessage(res);
        }

        public void MvpBarCodeSetConfig(CMvpBarcodeConfigParam cfgParam)
        {
            MvpBcConfigParam param = new MvpBcConfigParam();
            param = cfgParam.getConfigValue();
            int res = BarCodeApi.mvpBcSetConfig(handle, ref param);
            MvpAPI.ErrorMessage(res);
        }
        public void MvpBarCodeProcess(MvpImage inputImage, out CMvpBarcodeProcessResult result)
        {
            result = new CMvpBarcodeProcessResult();

            if (inputImage == null || inputImage.width <= 0 || inputImage.height <= 0)
            {
                MvpAPI.ErrorMessage(ErrorInfoEnum.MVP_ERR_IMG_INVALID_IMG);
            }

            if (inputImage.channel != 1)
            {
                MvpAPI.ErrorMessage(ErrorInfoEnum.MVP_ERR_IMG_NOT_SUPPORT_CHANNEL);
            }

            int height = 0;
            int width = 0;
            // The domain size, not inputImage.width/height, decides whether the handle must grow.
            MelvaRa.Common.MvpOperatorSet.MvpGetImageDomainSize(inputImage, out width, out height);

            MvpBcProcessParam InputParam = new MvpBcProcessParam();
            // Unmanaged copy of the image struct. It is freed with FreeHGlobal on both return
            // paths inside the lock.
            IntPtr tehstruc = MarshalTool.MarshalStructureToPtr(inputImage.GetImageStruct());
            InputParam.img = tehstruc;
            InputParam.reserved = new int[34];

            MvpBcProcessResult Result = new MvpBcProcessResult();

            lock (internalLockObject) {
                /// 图片宽高大于handle宽高时，重新创建handle。
                if(height > _height || width > _width)
                {
                    MvpBcChannelParam bcChannelParam = new MvpBcChannelParam();
                    _height = height;
                    _width = width;
                    bcChannelParam.imgHeight = height;
                    bcChannelParam.imgWidth = width;
                    /// 存储旧的配置，建立新句柄后释放旧句柄
                    MvpBcConfigParam tempBcConfigParam = new MvpBcConfigParam();
                    // The config is read from the old handle before the new one exists and applied
                    // to it afterwards, so user settings survive the swap.
                    int ret = BarCodeApi.mvpBcGetConfig(handle, ref tempBcConfigParam);
                    MvpAPI.ErrorMessage(ret);

                    // MvpBarcodeCreate overwrites the handle field, so the old pointer must be
                    // saved first to release it.
                    IntPtr oldHandle = handle;

                    MvpBarcodeCreate(ref bcChannelParam);

                    ret = BarCodeApi.mvpBcSetConfig(handle, ref tempBcConfigParam);
                    MvpAPI.ErrorMessage(ret);

                    ret = BarCodeApi.mvpBcRelease(ref oldHandle);
                    MvpAPI.ErrorMessage(ret);
                }
                int ret1 = BarCodeApi.mvpBcProcess(handle, ref InputParam, ref Result);
                MvpAPI.ErrorMessage(ret1);

                // With no codes found, result.barcodeInfos is never assigned.
                if (Result.nBarCode == 0)
                {
                    if (tehstruc != IntPtr.Zero)
                    {
                        Marshal.FreeHGlobal(tehstruc);
                    }
                    return;
                }

                // Reads nBarCode consecutive MvpBcCodeInfo records starting at pBarCode.
                List<MvpBcCodeInfo> BarCodeInfo = MarshalTool.MarshalPtrToStructArray<MvpBcCodeInfo>(Result.pBarCode, Result.nBarCode);
                List<CMvpBarcodeInfo> CBarCodeInfo = new List<CMvpBarcodeInfo>();

                foreach (MvpBcCodeInfo iter in BarCodeInfo)
                {
                    CMvpBarcodeInfo temp = new CMvpBarcodeInfo();
                    // Decodes iter.len bytes at iter.code as UTF-8.
                    temp.code = MarshalTool.PtrToStringUtf8(iter.code, iter.len);
                    temp.edgeContrast = iter.edgeContrast;
                    temp.iso15416QE = MarshalTool.MarshalPtrToStruct<MvpQeItemsISO15416>(iter.iso15416QE);
                    temp.ppm = iter.ppm;
                    temp.symbolIntegrity = iter.symbolIntegrity;
                    temp.edgeContrast = iter.edgeContrast;

                    temp.vertexPoints = new CMvpPoint[]
                    {
                        new CMvpPoint(),new CMvpPoint(),new CMvpPoint(),new CMvpPoint(),
                    };
                    // Copies the four native corner points in the same order, 0 to 3.
                    temp.vertexPoints[0].x = iter.pts[0].x;
                    temp.vertexPoints[0].y = iter.pts[0].y;
                    temp.vertexPoints[1].x = iter.pts[1].x;
                    temp.vertexPoints[1].y = iter.pts[1].y;
                    temp.vertexPoints[2].x = iter.pts[2].x;
                    temp.vertexPoints[2].y = iter.pts[2].y;
                    temp.vertexPoints[3].x = iter.pts[3].x;
                    temp.vertexPoints[3].y = iter.pts[3].y;
                    temp.type = (MvpBarcodeType)(iter.type);

                    CBarCodeInfo.Add(temp);
                }

                result.barcodeInfos = CBarCodeInfo;

                if (tehstruc != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(tehstruc);
                }
            }
        }

        internal void MvpBarcodeCreate(ref MvpBcChannelParam param)
        {
            // The handle field goes by ref, so the native call stores the new handle directly in
            // it.
            int res = BarCodeApi.mvpBcCreate(ref handle, ref param);
            ErrorInfoEnum result = (ErrorInfoEnum)res;
            MvpAPI.ErrorMessage(result);
        }

        internal void MvpBarcodeRelease()
        {
            // The zero check lets Dispose and the finalizer both call this. Only the first call
            // releases.
            if (handle != IntPtr.Zero)
            {
                int Result = 0;
                Result = BarCodeApi.mvpBcRelease(ref handle);
                MvpAPI.ErrorMessage(Result);
                // The size resets to 0, so any later process call would take the recreation path.
                _width = 0;
                _height = 0;
                handle = IntPtr.Zero;
            }
        }

        public void Dispose()
        {
            MvpBarcodeRelease();
        }

        ~CMvpBarcodeTool()
        {
            MvpBarcodeRelease();
        }
    }
}
