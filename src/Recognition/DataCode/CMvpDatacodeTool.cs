/*
 * Wraps a native datacode reader handle for single-channel images and sends every native status
 * code to MvpAPI.ErrorMessage instead of returning it. The constructor creates a handle sized to
 * the given size or to the size held by MvpInitHandle. The getter and setter move settings between
 * CMvpDatacodeConfigParam and the native config struct. Processing may swap in a larger handle
 * before decoding, then copies each found code into a managed CMvpDatacodeInfo. Dispose and the
 * finalizer both release through MvpDcRelease.
 */
using MelvaRa.Recognition.DataCode.Params;
using MelvaRa.Common.Params;
using MelvaRa.Common;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace MelvaRa.Recognition.DataCode
{
    public class CMvpDatacodeTool:IDisposable
    {
        /** datacode handle */
        private IntPtr handle;
        /// <summary>
        /// Image size the current handle was created for; MvpDatacodeProcess compares each incoming
        /// image against it to decide whether a new handle is needed.
        /// </summary>
        private int _height = 0;
        private int _width = 0;

        /// <summary>
        /// Serialises the size check, handle swap and decode in MvpDatacodeProcess; the config
        /// getter and setter do not take this lock.
        /// </summary>
        private object internalLockObject = new object();
        /// <summary>
        /// 创建datacode 对象
        /// </summary>
        /// <param name="width">宽度</param>
        /// <param name="height">高度</param>
        public CMvpDatacodeTool(int width = 0, int height = 0)
        {
            MvpDcChannelParam param = new MvpDcChannelParam();
            // A non-positive width or height makes both fall back to MvpInitHandle's size, e.g.
            // (0, 480) uses the global width and the global height, not 480.
            if (width <= 0 || height <= 0)
            {
                param.imgWidth = MvpInitHandle.Width;
                param.imgHeight = MvpInitHandle.Height;
            }
            else
            {
                param.imgWidth = width;
                param.imgHeight = height;
            }
            this._height = param.imgHeight;
            this._width = param.imgWidth;
            // The new handle lands in the handle field; a failed create is reported through
            // ErrorMessage, not returned.
            MvpDatacodeCreate(ref param);
        }

        /// <summary>
        /// 释放CMvpDatacodeTool
        /// </summary>
        internal void MvpDcRelease()
        {
            int result = 0;
            // With no handle the status stays 0 and is still passed to ErrorMessage; the size
            // fields are cleared in both cases.
            if (handle != IntPtr.Zero)
            {
                result = DataCodeApi.mvpDcRelease(ref handle);
            }
            ErrorInfoEnum errorInfo = (ErrorInfoEnum)result;
            MvpAPI.ErrorMessage(errorInfo);
            _height = 0;
            _width = 0;
        }
        public void Dispose()
        {
            MvpDcRelease();
        }



        /// <summary>
        /// datacode获取属性
        /// </summary>
        /// <returns></returns>
        public void MvpDatacodeGetConfig(out CMvpDatacodeConfigParam param)
        {
            param = new CMvpDatacodeConfigParam();
            MvpDcConfigParam config = new MvpDcConfigParam();
            // The native config is copied into param before the status is reported, so param is
            // filled even when the call fails.
            int result = DataCodeApi.mvpDcGetConfig(handle, ref config);
            param.setConfigValue(config);
            ErrorInfoEnum errorInfo = (ErrorInfoEnum)result;
            MvpAPI.ErrorMessage(errorInfo);
        }


        /// <summary>
        /// datacode设置属性
        /// </summary>
        public void MvpDatacodeSetConfig(CMvpDatacodeConfigParam param)
        {
            int DC_VERICODE = 4;
            // A code type with the DC_VERICODE bit (value 4) set is reported as an invalid
            // parameter before the config is built.
            if ((param.codeType & DC_VERICODE) != 0)
            {
                MvpAPI.ErrorMessage(ErrorInfoEnum.MVP_ERR_INVALID_PARAMETER);
            }
            MvpDcConfigParam config = new MvpDcConfigParam();
            config = param.getConfigValue();
            int result = DataCodeApi.mvpDcSetConfig(handle, ref config);
            ErrorInfoEnum errorInfo = (ErrorInfoEnum)result;
            MvpAPI.ErrorMessage(errorInfo);
        }


        /// <summary>
        /// datacode识别
        /// </summary>
        public void MvpDatacodeProcess(MvpImage inputImage, out CMvpDatacodeProcessResult result)
        {
            // Input must be non-null, have a positive width and height, and have exactly one
            // channel; the size check and the channel check report different error codes.
            if (null == inputImage || inputImage.width <= 0 || inputImage.height <= 0)
            {
                MvpAPI.ErrorMessage(ErrorInfoEnum.MVP_ERR_INVALID_PARAMETER);
            }
            if (inputImage.channel != 1)
            {
                MvpAPI.ErrorMessage(ErrorInfoEnum.MVP_ERR_UNSUPPORTED_IMAGE_FMT);
            }

            result = new CMvpDatacodeProcessResult();


            int height = 0;
            int width = 0;

            // The width and height from MvpGetImageDomainSize, not the image's own fields, are
            // what get compared against the handle size below.
            MvpOperatorSet.MvpGetImageDomainSize(inputImage, out width, out height);


            lock (internalLockObject)
            {
                // Either dimension exceeding the handle triggers a new handle sized to this image
                // in both, e.g. a 640x480 handle meeting an 800x400 image is replaced by an
                // 800x400 one.
                if (height > _height || width > _width)
                {
                    MvpDcChannelParam param = new MvpDcChannelParam();
                    param.imgHeight = height;
                    param.imgWidth = width;

                    MvpDcConfigParam config = new MvpDcConfigParam();
                    // Settings are read from the old handle before MvpDatacodeCreate overwrites
                    // the field, written to the new handle, and only then is the old handle
                    // released, so the new handle keeps the same configuration.
                    int ret = DataCodeApi.mvpDcGetConfig(handle, ref config);
                    MvpAPI.ErrorMessage(ret);

                    IntPtr oldHandle = handle;
                    MvpDatacodeCreate(ref param);

                    ret = DataCodeApi.mvpDcSetConfig(handle, ref config);
                    MvpAPI.ErrorMessage(ret);

                    ret = DataCodeApi.mvpDcRelease(ref oldHandle);
                    MvpAPI.ErrorMessage(ret);

                    _height = height;
                    _width = width;
                }

                MvpDcProcessParam param1 = new MvpDcProcessParam();
                // The image struct is copied into unmanaged memory, which is freed at the end of
                // the lock block after the results are copied.
                IntPtr img1 = MarshalTool.MarshalStructureToPtr(inputImage.GetImageStruct());
                param1.image = img1;
                param1.reserved = new int[28];

                MvpDcProcessResult result1 = new MvpDcProcessResult();
                int ret1 = DataCodeApi.mvpDcProcess(handle, ref param1, ref result1);
                MvpAPI.ErrorMessage(ret1);
                // When no code is found, result.dataCodeInfos stays as the new result object left
                // it.
                if (result1.nDataCode > 0)
                {
                    List<MvpDcCodeInfo> listDcCodeInfo = MarshalTool.MarshalPtrToStructArray<MvpDcCodeInfo>(result1.pDataCode, result1.nDataCode);
                    List<CMvpDatacodeInfo> listResult = new List<CMvpDatacodeInfo>();
                    foreach (var item in listDcCodeInfo)
                    {
                        CMvpDatacodeInfo info = new CMvpDatacodeInfo();
                        string str = "";
                        // Code text is decoded as UTF-8 when the bytes pass isUtf8 and as ANSI
                        // otherwise, using dataLen as the length in both cases.
                        if (MarshalTool.isUtf8(item.pData))
                        {
                            str = MarshalTool.PtrToStringUtf8(item.pData, item.dataLen);
                        }
                        else
                        {
                            str = Marshal.PtrToStringAnsi(item.pData, item.dataLen);
                        }
                        info.data = str;
                        // Four corner points are copied from pPointPos, so the native array must
                        // hold at least four entries.
                        info.vertexPoints = new CMvpPoint[] { new CMvpPoint(), new CMvpPoint(), new CMvpPoint(), new CMvpPoint() };
                        info.vertexPoints[0].x = item.pPointPos[0].x;
                        info.vertexPoints[0].y = item.pPointPos[0].y;
                        info.vertexPoints[1].x = item.pPointPos[1].x;
                        info.vertexPoints[1].y = item.pPointPos[1].y;
                        info.vertexPoints[2].x = item.pPointPos[2].x;
                        info.vertexPoints[2].y = item.pPointPos[2].y;
                        info.vertexPoints[3].x = item.pPointPos[3].x;
                        info.vertexPoints[3].y = item.pPointPos[3].y;
                        info.quality = item.quality;
                        info.type = (EMvpDataCodeType)item.type;
                        info.angle = item.angle;
                        // The three quality-evaluation blocks are marshalled from their native
                        // pointers into managed structs.
                        info.dpmQE = MarshalTool.MarshalPtrToStruct<MvpQeItemsDPM>(item.dpmQE);
                        info.iso15415QE = MarshalTool.MarshalPtrToStruct<MvpQeItemsISO15415>(item.iso15415QE);
                        info.semiQE = MarshalTool.MarshalPtrToStruct<MvpQeItemsSEMI>(item.semiQE);
                        info.signPolarity = item.signPolarity;
                        info.version = item.version;
                        info.signMirror = item.signMirror;
                        info.edgeContrast = item.edgeContrast;
                        info.ppm = item.ppm;
                        listResult.Add(info);
                    }
                    result.dataCodeInfos = listResult;
                }
                Marshal.FreeHGlobal(img1);
            }
        }


        /// <summary>
        /// Writes a new handle into the handle field without releasing the previous one;
        /// MvpDatacodeProcess saves the old value itself and releases it afterwards.
        /// </summary>
        internal void MvpDatacodeCreate(ref MvpDcChannelParam param)
        {
            int result = DataCodeApi.mvpDcCreate(ref handle, ref param);
            MvpAPI.ErrorMessage(result);
        }
        /// <summary>
        /// The finalizer runs the same release path as Dispose.
        /// </summary>
        ~CMvpDatacodeTool()
        {
            MvpDcRelease();
        }
    }
}
