/*
 * Wraps a native datacode handle through the same native entry points as CMvpDatacodeTool, for the
 * vericode result types. The constructor creates the handle and immediately applies a default
 * CMvpVericodeConfigParam. Processing grows the handle when an image is larger than it, decodes
 * under a lock and copies each result into CMvpVericodeInfo. Failures go to MvpAPI.ErrorMessage
 * rather than being returned. Release clears the handle, so a second release does nothing.
 */
using MelvaRa.Recognition.DataCode.Params;
using MelvaRa.Common.Params;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using MelvaRa.Common;

namespace MelvaRa.Recognition.DataCode
{
    public class CMvpVericodeTool
    {
        /** datacode handle */
        private IntPtr handle;
        /// <summary>
        /// Image size the current handle was created for; MvpVericodeProcess compares each image
        /// against it.
        /// </summary>
        private int _height = 0;
        private int _width = 0;
        /// <summary>
        /// Serialises the grow check, handle swap and decode in MvpVericodeProcess; the config
        /// methods do not take it.
        /// </summary>
        private object internalLockObject = new object();
        /// <summary>
        /// 创建datacode 对象
        /// </summary>
        /// <param name="width">宽度</param>
        /// <param name="height">高度</param>
        public CMvpVericodeTool(int width = 0, int height = 0)
        {
            MvpDcChannelParam param = new MvpDcChannelParam();
            // Only a zero width or height falls back to MvpInitHandle's size; a negative value is
            // passed on to the native create as given.
            if (width == 0 || height == 0)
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
            MvpVericodeCreate(ref param);
            // Default vericode settings are written to the fresh handle, so each instance starts
            // from CMvpVericodeConfigParam's defaults.
            CMvpVericodeConfigParam vericodeParam = new CMvpVericodeConfigParam();
            MvpVericodeSetConfig(vericodeParam);

        }

        internal void MvpDcRelease()
        {
            // The handle is set to IntPtr.Zero after release, so Dispose followed by the finalizer
            // releases only once; the size fields are cleared only when a handle existed.
            if (handle != IntPtr.Zero)
            {
                int result = 0;
                result = DataCodeApi.mvpDcRelease(ref handle);
                ErrorInfoEnum errorInfo = (ErrorInfoEnum)result;

                MvpAPI.ErrorMessage(errorInfo);

                _height = 0;
                _width = 0;
                handle = IntPtr.Zero;
            }
        }

        /// <summary>
        /// datacode获取属性
        /// </summary>
        /// <returns></returns>
        public void MvpVericodeGetConfig(out CMvpVericodeConfigParam param)
        {
            param = new CMvpVericodeConfigParam();
            MvpDcConfigParam config = new MvpDcConfigParam();
            // param is filled from the native struct before the status is reported, so it is
            // filled even when the call fails.
            int result = DataCodeApi.mvpDcGetConfig(handle, ref config);
            param.setConfigValue(config);
            ErrorInfoEnum errorInfo = (ErrorInfoEnum)result;
            MvpAPI.ErrorMessage(errorInfo);
        }
        /// <summary>
        /// datacode设置属性
        /// </summary>
        public void MvpVericodeSetConfig(CMvpVericodeConfigParam param)
        {
            MvpDcConfigParam config = new MvpDcConfigParam();
            // getConfigValue builds the native struct; unlike CMvpDatacodeTool, no code-type bit
            // is checked here.
            config = param.getConfigValue();
            int result = DataCodeApi.mvpDcSetConfig(handle, ref config);
            ErrorInfoEnum errorInfo = (ErrorInfoEnum)result;
            MvpAPI.ErrorMessage(errorInfo);
        }


        /// <summary>
        /// datacode识别
        /// </summary>
        public void MvpVericodeProcess(MvpImage inputImage, out CMvpVericodeProcessResult result)
        {
            // Every input problem, including a channel count other than one, reports the same
            // invalid-parameter code.
            if (null == inputImage || inputImage.width <= 0 || inputImage.height <= 0 || inputImage.channel != 1)
            {
                MvpAPI.ErrorMessage(ErrorInfoEnum.MVP_ERR_INVALID_PARAMETER);
            }
            result = new CMvpVericodeProcessResult();

            int height = 0;
            int width = 0;
            MvpOperatorSet.MvpGetImageDomainSize(inputImage, out width, out height);

            lock (internalLockObject)
            {
                // Either dimension larger than the handle gives a new handle sized to this image.
                // Settings are read from the old handle before the create, written to the new one,
                // and the old handle is released last.
                if (height > _height || width > _width)
                {
                    MvpDcChannelParam param = new MvpDcChannelParam();
                    param.imgHeight = height;
                    param.imgWidth = width;

                    MvpDcConfigParam config = new MvpDcConfigParam();
                    int ret = DataCodeApi.mvpDcGetConfig(handle, ref config);
                    MvpAPI.ErrorMessage(ret);

                    IntPtr oldHandle = handle;
                    MvpVericodeCreate(ref param);

                    ret = DataCodeApi.mvpDcSetConfig(handle, ref config);
                    MvpAPI.ErrorMessage(ret);

                    ret = DataCodeApi.mvpDcRelease(ref oldHandle);
                    MvpAPI.ErrorMessage(ret);

                    _height = height;
                    _width = width;
                }


                MvpDcProcessParam param1 = new MvpDcProcessParam();
                // Unmanaged copy of the image, freed at the end of the lock block after the
                // results are copied.
                IntPtr img1 = MarshalTool.MarshalStructureToPtr(inputImage.GetImageStruct());
                param1.image = img1;
                param1.reserved = new int[28];

                MvpDcProcessResult result1 = new MvpDcProcessResult();
                int ret1 = DataCodeApi.mvpDcProcess(handle, ref param1, ref result1);
                MvpAPI.ErrorMessage(ret1);
                if (result1.nDataCode > 0)
                {
                    List<MvpDcCodeInfo> listDcCodeInfo = MarshalTool.MarshalPtrToStructArray<MvpDcCodeInfo>(result1.pDataCode, result1.nDataCode);
                    List<CMvpVericodeInfo> listResult = new List<CMvpVericodeInfo>();
                    foreach (var item in listDcCodeInfo)
                    {
                        CMvpVericodeInfo info = new CMvpVericodeInfo();
                        // Text is always decoded as UTF-8 with length dataLen; there is no ANSI
                        // fallback, and the type and quality-evaluation fields are not copied.
                        string str = MarshalTool.PtrToStringUtf8(item.pData, item.dataLen);
                        info.data = str;
                        // Four corners are read from pPointPos, so the native array must hold at
                        // least four points.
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
                        info.angle = item.angle;
                        info.signPolarity = item.signPolarity;
                        info.version = item.version;
                        info.signMirror = item.signMirror;
                        info.edgeContrast = item.edgeContrast;
                        info.ppm = item.ppm;
                        listResult.Add(info);
                    }
                    result.veriCodeInfos = listResult;
                }
                Marshal.FreeHGlobal(img1);
            }
        }

        /// <summary>
        /// Writes the new handle into the field and reports a failure; a caller that still needs
        /// the previous handle must save it first.
        /// </summary>
        internal void MvpVericodeCreate(ref MvpDcChannelParam param)
        {
            int result = DataCodeApi.mvpDcCreate(ref handle, ref param);
            ErrorInfoEnum errorInfo = (ErrorInfoEnum)result;
            MvpAPI.ErrorMessage(errorInfo);
        }

        public void Dispose()
        {
            MvpDcRelease();
        }

        /// <summary>
        /// The finalizer shares MvpDcRelease with Dispose; the zeroed handle makes a repeat call a
        /// no-op.
        /// </summary>
        ~CMvpVericodeTool()
        {
            MvpDcRelease();
        }
    }
}
