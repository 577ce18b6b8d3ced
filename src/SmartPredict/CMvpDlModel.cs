/*
 * Wraps a native prediction library around two native handles: a model buffer held in the
 * inherited handle and length fields, and a processing handle created with the width, height and
 * channel from MvpInitHandle. The constructor that takes a path and MvpReadModel both load a
 * model, read the processing handle's config, write the model pointer and length into it, and
 * store it back, so the processing handle always refers to the loaded buffer. MvpDlSetConfig puts
 * the same two fields back into any caller config. The model-info and device-info queries copy
 * native structs into managed lists. Dispose frees both handles unless isUsingByDlTool is set, and
 * the finalizer calls Dispose.
 */
using MelvaRa.Common;
using MelvaRa.Common.Params;
using MelvaRa.SmartPredict.Params;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;

namespace MelvaRa.SmartPredict
{
    /// <summary>
    /// The model buffer lives in handle and length from MvpHandle, and the processing handle lives
    /// in processHandle; the two are freed separately.
    /// </summary>
    public class CMvpDlModel : MvpHandle, IDisposable
    {
        /// <summary>
        /// Width, height and channel used when processHandle was created; all three are reset to 0
        /// when that handle is released.
        /// </summary>
        internal int processHandleWidth;
        internal int processHandleHeight;
        internal int processHandleChannel;

        internal IntPtr processHandle;

        /// <summary>
        /// Set to true on every Dispose call, even when isUsingByDlTool stops the release.
        /// </summary>
        internal bool isDisposeOutSide;
        /// <summary>
        /// While true, Dispose keeps both native handles alive.
        /// </summary>
        internal bool isUsingByDlTool;

        /// <summary>
        /// Constructor of basic interface
        /// </summary>
        public CMvpDlModel()
        {
            // No model is loaded here, so Dispose's check on a non-zero handle and a positive
            // length skips freeing a model.
            handle = IntPtr.Zero;
            length = 0;

            MvpSmartPredictChannelParam param = new MvpSmartPredictChannelParam();

            param.width = MvpInitHandle.Width;
            param.height = MvpInitHandle.Height;
            param.channel = MvpInitHandle.Channel;

            processHandleWidth = MvpInitHandle.Width;
            processHandleHeight = MvpInitHandle.Height;
            processHandleChannel = MvpInitHandle.Channel;

            int nRet = SmartPredictApi.mvpSmartPredictCreate(ref processHandle, param);
            MvpAPI.ErrorMessage(nRet);
        }

        /// <summary>
        /// SmartPredict
        /// </summary>
        /// <param name="modelPath">文件路径</param>
        public CMvpDlModel(string modelPath)
        {
            // A return value below 1 counts as failure; a positive value is kept as the model
            // length that the config receives below.
            int ret = SmartPredictApi.mvpSmartPredictReadModel(ref handle, modelPath);
            if (ret < 1)
            {
                // On failure length keeps its prior value, and the config step below still runs
                // with it.
                MvpAPI.ErrorMessage(ErrorInfoEnum.MVP_ERR_INPUT_CONTROL_VALUE);
            }
            else
            {
                length = ret;
            }

            MvpSmartPredictChannelParam param = new MvpSmartPredictChannelParam();

            param.width = MvpInitHandle.Width;
            param.height = MvpInitHandle.Height;
            param.channel = MvpInitHandle.Channel;

            processHandleWidth = MvpInitHandle.Width;
            processHandleHeight = MvpInitHandle.Height;
            processHandleChannel = MvpInitHandle.Channel;

            int nRet = SmartPredictApi.mvpSmartPredictCreate(ref processHandle, param);
            MvpAPI.ErrorMessage(nRet);

            //获取配置参数
            MvpSmartPredictConfigParam configParam = new MvpSmartPredictConfigParam();
            // The current config is read first so that only the model pointer and length change
            // and the other settings keep their values.
            nRet = SmartPredictApi.mvpSmartPredictGetConfig(processHandle, out configParam);
            MvpAPI.ErrorMessage(nRet);

            //设置模型内存
            configParam.modelLen = length;
            configParam.pSmartModel = handle;

            //更新配置参数
            nRet = SmartPredictApi.mvpSmartPredictSetConfig(processHandle, ref configParam);
            MvpAPI.ErrorMessage(nRet);
        }

        /// <summary>
        /// 获取配置参数
        /// </summary>
        /// <param name="param">返回实际的配置参数</param>
        public void MvpDlGetConfig(out CMvpDlConfigParam param)
        {
            param = new CMvpDlConfigParam();

            MvpSmartPredictConfigParam configParam = new MvpSmartPredictConfigParam();

            int nRet = SmartPredictApi.mvpSmartPredictGetConfig(processHandle, out configParam);
            MvpAPI.ErrorMessage(nRet);

            // The native struct is copied into the managed config object.
            param.setConfigValue(configParam);
        }

        /// <summary>
        /// 设置配置参数
        /// </summary>
        /// <param name="param">赋值的配置参数</param>
        public void MvpDlSetConfig(CMvpDlConfigParam param)
        {
            MvpSmartPredictConfigParam configParam = param.getConfigValue();

            // Whatever the caller's config holds, the model fields are replaced with the loaded
            // buffer so the processing handle stays bound to it.
            configParam.modelLen = length;
            configParam.pSmartModel = handle;

            int nRet = SmartPredictApi.mvpSmartPredictSetConfig(processHandle, ref configParam);
            MvpAPI.ErrorMessage(nRet);
        }

        /// <summary>
        /// 读取模型
        /// </summary>
        /// <param name="modelPath">文件路径</param>
        public void MvpReadModel(string modelPath)
        {
            // An earlier model is freed and zeroed before the new read, so a failed read leaves
            // length 0 rather than a freed pointer.
            if (handle != IntPtr.Zero && length > 0)
            {
                int nRel = SmartPredictApi.mvpSmartPredictFreeModel(ref handle);
                handle = IntPtr.Zero;
                length = 0;
                MvpAPI.ErrorMessage(nRel);
            }

            int ret = SmartPredictApi.mvpSmartPredictReadModel(ref handle, modelPath);
            if (ret < 1)
            {
                MvpAPI.ErrorMessage(ErrorInfoEnum.MVP_ERR_INPUT_CONTROL_VALUE);
            }
            else
            {
                length = ret;
            }

            //获取配置参数
            MvpSmartPredictConfigParam configParam = new MvpSmartPredictConfigParam();
            // Needs the processHandle made by a constructor; the new model is then attached the
            // same way the path constructor does it.
            int nRet = SmartPredictApi.mvpSmartPredictGetConfig(processHandle, out configParam);
            MvpAPI.ErrorMessage(nRet);

            //设置模型内存
            configParam.modelLen = length;
            configParam.pSmartModel = handle;

            //更新配置参数
            nRet = SmartPredictApi.mvpSmartPredictSetConfig(processHandle, ref configParam);
            MvpAPI.ErrorMessage(nRet);
        }

        /// <summary>
        /// 获取模型信息
        /// </summary>
        /// <param name="modelInfo">返回实际的模型信息</param>
        public void MvpDlGetModelInfo(out CMvpDlModelsInfo modelInfo)
        {
            modelInfo = new CMvpDlModelsInfo();

            MvpSmartPredictModelsInfo model = new MvpSmartPredictModelsInfo();
            // Room for 16 model entries is allocated for the native call to fill; the loop below
            // reads model.num of them.
            model.modelsInfo = new MvpSmartPredictModelInfo[16];
            model.isNeedCalMem = 1;

            int nRet = SmartPredictApi.mvpSmartPredictGetModelInfo(handle, ref model);
            MvpAPI.ErrorMessage(nRet);

            modelInfo.modelsInfo = new List<CMvpDlModelInfo>();
            for (int i = 0; i < model.num; i++)
            {
                CMvpDlModelInfo oneModel = new CMvpDlModelInfo();
                oneModel.tasktype = (EMvpDlTaskInfo)model.modelsInfo[i].tasktype;
                oneModel.xSlidStep = model.modelsInfo[i].xSlidStep;
                oneModel.ySlidStep = model.modelsInfo[i].ySlidStep;
                oneModel.xSlidOverlapPercent = model.modelsInfo[i].xSlidOverlapPercent;
                oneModel.ySlidOverlapPercent = model.modelsInfo[i].ySlidOverlapPercent;

                oneModel.labelName = new List<string>();

                // labelName points to an array of labelNum string pointers; they are copied out
                // first, then each one is read as a NUL-terminated ANSI string.
                var intPtr = MarshalTool.MarshalPtrToStructArray<IntPtr>(model.modelsInfo[i].labelName, model.modelsInfo[i].labelNum).ToArray();

                for (int j = 0; j < model.modelsInfo[i].labelNum; ++j)
                {
                    var label = Marshal.PtrToStringAnsi(intPtr[j]);

                    oneModel.labelName.Add(label);
                }

                modelInfo.modelsInfo.Add(oneModel);
            }

            // Runs only after the loop because the label strings are read straight from native
            // memory held by model.
            nRet = SmartPredictApi.mvpSmartPredictFreeModelInfo(ref model);
            MvpAPI.ErrorMessage(nRet);
        }

        /// <summary>
        /// 获取模型支持设备信息
        /// </summary>
        /// <param name="device">返回实际的设备支持信息</param>
        public void MvpDlGetDeviceInfo(out CMvpDlDeviceInfo device)
        {
            MvpSmartPredictDeviceInfo param = new MvpSmartPredictDeviceInfo();
            device = new CMvpDlDeviceInfo();

            // Device support is queried through processHandle, not the model handle, so it works
            // even when no model is loaded.
            int nRet = SmartPredictApi.mvpSmartPredictGetDeviceInfo(processHandle, out param);
            MvpAPI.ErrorMessage(nRet);

            device.cudaVersion = param.cudaVersion;
            device.driverVersion = param.driverVersion;

            //---Intel Graphics---
            device.deviceIntel = new CMvpDlDNNDeviceMessages();
            device.deviceIntel.supportedDevice = new List<MvpDlDNNDevice>();

            for (int i = 0; i < param.deviceIntel.num; i++)
            {
                device.deviceIntel.supportedDevice.Add(param.deviceIntel.supportedDevice[i]);
            }

            //---NVIDIA Graphics---
            device.deviceNvidia = new CMvpDltNvidiaMessages();
            device.deviceNvidia.NGraphics = new List<CMvpDlNvidiaMessage>();

            for (int i = 0; i < param.deviceNvidia.num; i++)
            {
                CMvpDlNvidiaMessage oneNVGraph = new CMvpDlNvidiaMessage();
                oneNVGraph.gpuID = param.deviceNvidia.NGraphics[i].gpuID;
                // name is a fixed byte buffer decoded with the system default encoding; the next
                // line cuts the text at the first NUL so trailing padding is dropped.
                oneNVGraph.name = Encoding.Default.GetString(param.deviceNvidia.NGraphics[i].name);
                //处理数组越界的问题
                oneNVGraph.name = oneNVGraph.name.Substring(0, oneNVGraph.name.IndexOf('\0'));
                oneNVGraph.memoryUsed = param.deviceNvidia.NGraphics[i].memoryUsed;
                oneNVGraph.memoryTotal = param.deviceNvidia.NGraphics[i].memoryTotal;
                device.deviceNvidia.NGraphics.Add(oneNVGraph);
            }
        }

        /// <summary>
        /// 释放资源
        /// </summary>
        public void Dispose()
        {
            // Set before the check, so it records a dispose call even when nothing is released.
            isDisposeOutSide = true;

            if (!isUsingByDlTool)
            {
                // Both fields are zeroed after freeing, so a second Dispose, such as the
                // finalizer's, skips this block.
                if (handle != IntPtr.Zero && length > 0)
                {
                    int nRel = SmartPredictApi.mvpSmartPredictFreeModel(ref handle);
                    handle = IntPtr.Zero;
                    length = 0;
                    MvpAPI.ErrorMessage(nRel);
                }

                if (processHandle != IntPtr.Zero)
                {
                    // The handle and its recorded dimensions are cleared after release so a
                    // repeated call skips this block.
                    int nRet = SmartPredictApi.mvpSmartPredictRelease(ref processHandle);
                    MvpAPI.ErrorMessage(nRet);
                    processHandle = IntPtr.Zero;
                    processHandleWidth = 0;
                    processHandleHeight = 0;
                    processHandleChannel = 0;
                }
            }
        }

        /// <summary>
        /// Runs Dispose at collection; after an explicit Dispose the zeroed handles make this call
        /// release nothing.
        /// </summary>
        ~CMvpDlModel()
        {
            Dispose();
        }
    }
}
