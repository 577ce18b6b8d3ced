/*
 * Wraps a native OCR process handle together with a detection model and a recognition model, each
 * read from a file into an MvpHandle. Both constructors create the process handle sized from
 * MvpInitHandle. The path constructor and MvpDlOCRReadModel then load the models and write their
 * handles, lengths and mode flags into the native config with a get-modify-set sequence, and
 * MvpDlOCRSetConfig repeats that step so caller settings never replace the loaded models. Every
 * native return code is handed to MvpAPI.ErrorMessage. Dispose frees the models and the handle
 * unless isUsingByDlTool is set; in that case it only records isDisposeOutSide, and CMvpDlOCRTool
 * finishes the release later.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using MelvaRa.Common;
using MelvaRa.Common.Params;

using MelvaRa.OCR.Params;

namespace MelvaRa.OCR
{
    /// <summary>
    /// The process handle is what the native config and process calls run on. The processHandle
    /// width, height and channel fields record the size the native handle was last created or reset
    /// for, and CMvpDlOCRTool compares each image against them before processing.
    /// </summary>
    public class CMvpDlOCRModel : IDisposable
    {
        /// <summary>
        /// Detection model handle
        /// </summary>
        public MvpHandle detModel;
        /// <summary>
        /// Recognition model handle
        /// </summary>
        public MvpHandle recModel;

        /// <summary>
        /// The width of the image that CMvpDlOCRModel can handle.
        /// 
        /// CMvpDlOCRModel的初始化，可以处理的最大图像的宽。
        /// </summary>
        internal int processHandleWidth;
        /// <summary>
        /// The height of the image that CMvpDlOCRModel can handle.
        /// 
        /// CMvpDlOCRModel的初始化，可以处理的最大图像的高。
        /// </summary>
        internal int processHandleHeight;
        /// <summary>
        /// The type of the image that CMvpDlOCRModel can handle(Gray or RGB).
        /// 
        /// CMvpDlOCRModel的初始化，可以处理的图像的图像通道(灰度或彩色)。
        /// </summary>
        internal int processHandleChannel;
        /// <summary>
        /// OCR processing handle
        /// </summary>
        internal IntPtr processHandle;
        /// <summary>
        ///  This flag is used to determine the destruction relationship between CMvpDlOCRModel and CMvpDlOCRTool when CMvpDlOCRModel is a pointer passed in CMvpDlOCRTool
        /// 
        /// 本模型由CMvpDlOCRTool使用时，用来确定析构关系的标志位
        /// </summary>
        internal bool isDisposeOutSide;
        /// <summary>
        /// 是否被当做一个模型使用
        /// </summary>
        internal bool isUsingByDlTool;
        /// <summary>
        /// OCR class constructor
        /// </summary>
        public CMvpDlOCRModel()
        {
            // A fresh MvpHandle per model is also the state that Dispose and MvpDlOCRReadModel
            // reset to after freeing a model.
            detModel = new MvpHandle();
            recModel = new MvpHandle();

            // The native handle is sized from MvpInitHandle's width, height and channel. The same
            // three values are mirrored into the managed fields, so the tool can tell when an
            // image exceeds them without querying native code.
            MvpOCRChannelParam param = new MvpOCRChannelParam
            {
                imgWidth = MvpInitHandle.Width,    
                imgHeight = MvpInitHandle.Height, 
                imgChannel = MvpInitHandle.Channel
            };

            processHandleWidth = MvpInitHandle.Width;
            processHandleHeight = MvpInitHandle.Height;
            processHandleChannel = MvpInitHandle.Channel;

            // processHandle is filled by reference by the native create call. This constructor
            // loads no model, so a tool given this instance reports an invalid model when
            // processing.
            int ret = OCRApi.mvpOCRCreate(ref processHandle, ref param);
            MvpAPI.ErrorMessage(ret);
        }
        /// <summary>
        ///  重载构造函数，用于文字部分处理
        /// </summary>
        /// <param name="recModelPath">文字识别模型路径</param>
        /// <param name="detModelPath">文字检测模型路径</param>
        public CMvpDlOCRModel(string recModelPath,string detModelPath = "")
        {
            detModel = new MvpHandle();
            recModel = new MvpHandle();

            MvpOCRChannelParam param = new MvpOCRChannelParam
            {
                imgWidth = MvpInitHandle.Width,
                imgHeight = MvpInitHandle.Height,
                imgChannel = MvpInitHandle.Channel
            };

            processHandleWidth = MvpInitHandle.Width;
            processHandleHeight = MvpInitHandle.Height;
            processHandleChannel = MvpInitHandle.Channel;

            int ret = OCRApi.mvpOCRCreate(ref processHandle, ref param);
            MvpAPI.ErrorMessage(ret);

            // mvpOCRReadModel returns the model size on success. A zero or negative value is
            // passed on as an error code, yet it is still stored in length, so the later length >
            // 0 checks do not choose DL mode for it.
            int recModelLength = OCRApi.mvpOCRReadModel(ref recModel.handle, recModelPath);
            if(recModelLength <= 0)
            {
                MvpAPI.ErrorMessage(recModelLength);
            }
            recModel.length = recModelLength;

            int detModelLength = 0;
            // With an empty detModelPath, which is the default, no detection model is read and
            // detModel is left as newly created.
            if(detModelPath!="")
            {
                detModelLength = OCRApi.mvpOCRReadModel(ref detModel.handle, detModelPath);
                if(detModelLength <= 0)
                {
                    MvpAPI.ErrorMessage(detModelLength);
                }
                detModel.length = detModelLength;
            }

            // The current config is read first so that only model data, lengths and flags are
            // overwritten and every other native setting is kept.
            MvpOCRConfigParam configParam = new MvpOCRConfigParam();
            ret = OCRApi.mvpOCRGetConfig(processHandle, ref configParam);
            MvpAPI.ErrorMessage(ret);
            configParam.modelTextRecData = recModel.handle;
            configParam.modelLenTextRec = recModel.length;
            configParam.modelTextDetData = detModel.handle;
            configParam.modelLenTextDet = detModel.length;
            // The mode follows the stored lengths. For example, a recognition length of 2048 and a
            // detection length of 0 give recognition DL mode with detection in input mode.
            if(detModel.length > 0)
            {
                configParam.detFlag = MvpOCRDetModeFlag.MVP_OCR_DET_DL_MODE;
            }
            else
            {
                configParam.detFlag = MvpOCRDetModeFlag.MVP_OCR_DET_INPUT_MODE;
            }

            if(recModel.length > 0)
            {
                configParam.recFlag = MvpOCRRecModeFlag.MVP_OCR_REC_DL_MODE;
            }
            else
            {
                configParam.recFlag = MvpOCRRecModeFlag.MVP_OCR_REC_NORMAL_MODE;
            }
            ret = OCRApi.mvpOCRSetConfig(processHandle, ref configParam);
            MvpAPI.ErrorMessage(ret);
        }

        /// <summary>
        /// Gets the configuration parameter for the OCR instance.
        /// </summary>
        /// <param name="param">CMvpDlOCRConfigParam</param>
        public void MvpDlOCRGetConfig(out CMvpDlOCRConfigParam param)
        {
            // Reads the native config into a new struct and converts it through setConfigValue
            // into the managed parameter object.
            param = new CMvpDlOCRConfigParam();
            MvpOCRConfigParam configParam = new MvpOCRConfigParam();
            int ret = OCRApi.mvpOCRGetConfig(this.processHandle, ref configParam);
            MvpAPI.ErrorMessage(ret);
            param.setConfigValue(configParam);
        }

        /// <summary>
        /// Sets the configuration parameter for the OCR instance.
        /// </summary>
        /// <param name="param">CMvpDlOCRConfigParam</param>
        public void MvpDlOCRSetConfig(CMvpDlOCRConfigParam param)
        {
            // The caller's values are taken as the base, but model pointers, lengths and both mode
            // flags are replaced from this instance's loaded models, so whatever the caller set
            // for these fields is discarded.
            MvpOCRConfigParam configParam = param.getConfigValue();
            configParam.recFlag = MvpOCRRecModeFlag.MVP_OCR_REC_DL_MODE;
            configParam.modelTextRecData = recModel.handle;
            configParam.modelLenTextRec = recModel.length;
            configParam.modelTextDetData = detModel.handle;
            configParam.modelLenTextDet = detModel.length;
            if (detModel.length > 0)
            {
                configParam.detFlag = MvpOCRDetModeFlag.MVP_OCR_DET_DL_MODE;
            }
            else
            {
                configParam.detFlag = MvpOCRDetModeFlag.MVP_OCR_DET_INPUT_MODE;
            }

            if (recModel.length > 0)
            {
                configParam.recFlag = MvpOCRRecModeFlag.MVP_OCR_REC_DL_MODE;
            }
            else
            {
                configParam.recFlag = MvpOCRRecModeFlag.MVP_OCR_REC_NORMAL_MODE;
            }
            int ret = OCRApi.mvpOCRSetConfig(this.processHandle, ref configParam);
            MvpAPI.ErrorMessage(ret);
        }

        /// <summary>
        ///  Read OCR models
        /// </summary>
        /// <param name="recModelPath">Recognition Model Path</param>
        /// <param name="detModelPath">Detect Model Path</param>
        public void MvpDlOCRReadModel(string recModelPath, string detModelPath="")
        {
            // An existing recognition model is freed and replaced by a fresh MvpHandle before
            // reading, so repeated calls release the previous model memory first.
            if (recModel.handle != IntPtr.Zero)
            {
                int ret = OCRApi.mvpOCRFreeModel(ref recModel.handle);
                MvpAPI.ErrorMessage(ret);
                recModel = new MvpHandle();
            }
            int recModelLength = OCRApi.mvpOCRReadModel(ref recModel.handle, recModelPath);
            if (recModelLength <= 0)
            {
                MvpAPI.ErrorMessage(recModelLength);
            }
            recModel.length = recModelLength;

            int detModelLength = 0;
            // The old detection model is freed even when detModelPath is empty. Reloading with
            // only a recognition path therefore switches detection to input mode.
            if (detModel.handle != IntPtr.Zero)
            {
                int ret = OCRApi.mvpOCRFreeModel(ref detModel.handle);
                MvpAPI.ErrorMessage(ret);
                detModel = new MvpHandle();
            }
            if (detModelPath != "")
            {
                detModelLength = OCRApi.mvpOCRReadModel(ref detModel.handle, detModelPath);
                if (detModelLength <= 0)
                {
                    MvpAPI.ErrorMessage(detModelLength);
                }
                detModel.length = detModelLength;
            }

            MvpOCRConfigParam configParam = new MvpOCRConfigParam();
            int ret2 = OCRApi.mvpOCRGetConfig(processHandle, ref configParam);
            MvpAPI.ErrorMessage(ret2);
            // Unlike the constructor, this step sets recFlag to DL mode without checking the
            // recognition length.
            configParam.recFlag = MvpOCRRecModeFlag.MVP_OCR_REC_DL_MODE;
            configParam.modelTextRecData = recModel.handle;
            configParam.modelLenTextRec = recModel.length;
            configParam.modelTextDetData = detModel.handle;
            configParam.modelLenTextDet = detModel.length;
            if (detModel.length > 0)
            {
                configParam.detFlag = MvpOCRDetModeFlag.MVP_OCR_DET_DL_MODE;
            }
            else
            {
                configParam.detFlag = MvpOCRDetModeFlag.MVP_OCR_DET_INPUT_MODE;
            }
            ret2 = OCRApi.mvpOCRSetConfig(processHandle, ref configParam);
            MvpAPI.ErrorMessage(ret2);
        }

        /// <summary>
        /// Obtains the category name information in the OCR model.
        /// </summary>
        /// <param name="modelType">Model type</param>
        /// <param name="labels">Category name information</param>
        public void MvpOCRGetModelLabels(out string[] labels, int modelType)
        {

            // labels starts empty so the out parameter is assigned even when the native call
            // returns no labels.
            labels = new string[0];
            IntPtr labelResult = IntPtr.Zero;
            // The native call returns the label count and a pointer to an array of that many
            // string pointers. A count of 0 or below is passed to ErrorMessage.
            int ret = OCRApi.mvpOCRGetModelLabels(this.processHandle, out labelResult,modelType);
            if(ret <= 0)
                MvpAPI.ErrorMessage(ret);

            // Each entry is read first as a pointer and then as an ANSI string. For example, a
            // return of 3 yields three pointers and three labels.
            IntPtr[] ptrArray = MarshalTool.MarshalPtrToStructArray<IntPtr>(labelResult,ret).ToArray();

            if (ret >= 0)
            {
               labels = new string[ret];
            }

            for (int i = 0; i < ret; i++)
            {
                labels[i] = Marshal.PtrToStringAnsi(ptrArray[i]);
            }
        }

        /// <summary>
        /// Gets the CMvpOCRDeviceInfo parameter for the OCR instance.
        /// </summary>
        /// <param name="deviceInfo">CMvpOCRDeviceInfo</param>
        public void MvpOCRGetDeviceInfo(out CMvpOCRDeviceInfo deviceInfo)
        {
            MvpOCRDeviceInfo device_info;
            int ret = OCRApi.mvpOCRGetDeviceInfo(this.processHandle, out device_info);
            MvpAPI.ErrorMessage(ret);
            deviceInfo = new CMvpOCRDeviceInfo();
            // After the two version fields, one CMvpOCRNvidiaMessage is built per entry up to
            // deviceNvidia.num, and one device value is copied per entry up to deviceIntel.num.
            deviceInfo.cudaVersion = device_info.cudaVersion;
            deviceInfo.driverVersion= device_info.driverVersion;
            deviceInfo.deviceNvidia = new List<CMvpOCRNvidiaMessage>();
            for (int i = 0; i < device_info.deviceNvidia.num; i++)
            {
                CMvpOCRNvidiaMessage cNvidiaMessage = new CMvpOCRNvidiaMessage();
                cNvidiaMessage.gpuID = device_info.deviceNvidia.NGraphics[i].gpuID;
                // GPU names arrive as fixed byte buffers. Each is decoded with the system default
                // encoding and cut at the first NUL so the buffer padding is dropped.
                string str_memory = System.Text.Encoding.Default.GetString(device_info.deviceNvidia.NGraphics[i].name);
                str_memory = str_memory.Substring(0, str_memory.IndexOf('\0'));
                cNvidiaMessage.name = str_memory;
                cNvidiaMessage.memoryUsed = device_info.deviceNvidia.NGraphics[i].memoryUsed;
                cNvidiaMessage.memoryTotal = device_info.deviceNvidia.NGraphics[i].memoryTotal;
                deviceInfo.deviceNvidia.Add(cNvidiaMessage);
            }
            deviceInfo.deviceIntel = new List<EMvpOCRDNNDevice>();
            for (int i = 0; i < device_info.deviceIntel.num; i++)
            {
                deviceInfo.deviceIntel.Add(device_info.deviceIntel.supportedDevice[i]);
            }
        }

        /// <summary>
        /// Get the version number of the model file.
        /// </summary>
        /// <param name="modelPath">Path of the model file.</param>
        /// <param name="version">Version number.</param>
        public void MvpOCRGetModelFileVersion(string modelPath, out string version)
        {
            // The version is read from the file at modelPath and does not depend on the models
            // this instance has loaded.
            version = "";
            int ret = OCRApi.mvpOCRGetModelFileVersion(modelPath,ref version);
            MvpAPI.ErrorMessage(ret);
        }
        /// <summary>
        /// A model loaded by the current instance is used to obtain the version number of the model.
        /// </summary>
        /// <param name="modelType">Model type(Detection model or identification model).</param>
        /// <param name="version">Version number.</param>
        public void MvpOCRGetModelVersion(int modelType, out string version)
        {
            int ret = 0;
            version = "";
            // modelType 0 selects the detection model and 1 the recognition model. Any other value
            // is reported with the fixed code -1107.
            if (modelType == 0)
            {
                ret = OCRApi.mvpOCRGetModelVersion(ref detModel.handle, ref version);
            }
            else if (modelType == 1)
            {
                ret = OCRApi.mvpOCRGetModelVersion(ref recModel.handle, ref version);
            }
            else
            {
                ret = -1107;
            }
            MvpAPI.ErrorMessage(ret);
        }
        /// <summary>
        /// Finalization takes the same Dispose path, so an instance still held by a tool is not
        /// freed there either.
        /// </summary>
        ~CMvpDlOCRModel()
        {
            Dispose();
        }

        /// <summary>
        /// Release processing resources
        /// </summary>
        public void Dispose()
        {
            // The flag is set before the check, so a model currently held by CMvpDlOCRTool only
            // records the request. The tool calls Dispose again once it lets go of the model, and
            // the release happens then.
            this.isDisposeOutSide = true;
            if (!this.isUsingByDlTool)
            {
                // Each handle is freed only when it is non-zero and is then reset. A second
                // Dispose call, such as the finalizer after an explicit call, therefore frees
                // nothing twice.
                if (detModel.handle != IntPtr.Zero)
                {
                    int ret = OCRApi.mvpOCRFreeModel(ref detModel.handle);
                    MvpAPI.ErrorMessage(ret);
                    detModel = new MvpHandle();
                }

                if (recModel.handle != IntPtr.Zero)
                {
                    int ret = OCRApi.mvpOCRFreeModel(ref recModel.handle);
                    MvpAPI.ErrorMessage(ret);
                    recModel = new MvpHandle();
                }

                if (processHandle != IntPtr.Zero)
                {
                    int ret = OCRApi.mvpOCRRelease(ref processHandle);
                    MvpAPI.ErrorMessage(ret);
                    processHandle = IntPtr.Zero;
                    // The size fields are cleared together with the handle so they never describe
                    // a released handle.
                    processHandleWidth = 0;
                    processHandleHeight = 0;
                    processHandleChannel = 0;
                }
            }
        }
    }
}
