/*
 * Declares the entry points of one native smart-prediction library, all using the StdCall
 * convention and each returning an int status code. Handle-based functions take a process or model
 * handle created and released through the matching Create/Release and ReadModel/FreeModel pairs.
 * Structs are passed by ref, out or value as the native signature needs, and string paths use the
 * default DllImport marshalling, which is ANSI.
 */
using System;
using MelvaRa.Common.Params;
using MelvaRa.SmartPredict.Params;
using System.Runtime.InteropServices;
using System.Windows;

namespace MelvaRa.SmartPredict
{
    /// <summary>
    /// 接口函数文件
    /// </summary>
    class SmartPredictApi
    {
        /// <summary>
        /// Library name shared by every declaration below. The runtime loader resolves it from its
        /// search paths.
        /// </summary>
        private const string dllName = "ZalveviaDI64";

        [DllImport(dllName, CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpSmartPredictCreate(ref IntPtr handle, MvpSmartPredictChannelParam param);

        [DllImport(dllName, CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpSmartPredictGetConfig(IntPtr handle, out MvpSmartPredictConfigParam param);

        [DllImport(dllName, CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpSmartPredictSetConfig(IntPtr handle, ref MvpSmartPredictConfigParam param);

        [DllImport(dllName, CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpSmartPredictProcess(IntPtr handle, ref MvpSmartPredictProcessParam param, out MvpSmartPredictProcessResult result);

        [DllImport(dllName, CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpSmartPredictExtractFeature(IntPtr handle, ref MvpSmartPredictExtractFeatureParam param);

        [DllImport(dllName, CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpSmartPredictGetVersion(ref IntPtr version);

        /// <summary>
        /// Release and FreeModel take the handle by reference rather than by value.
        /// </summary>
        [DllImport(dllName, CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpSmartPredictRelease(ref IntPtr handle);

        /// <summary>
        /// Fills modelHandle by reference from a model file path.
        /// </summary>
        [DllImport(dllName, CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpSmartPredictReadModel(ref IntPtr modelHandle, string modelPath);

        [DllImport(dllName, CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpSmartPredictFreeModel(ref IntPtr modelHandle);

        [DllImport(dllName, CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpSmartPredictGetRectangleVertex(IntPtr rect, ref MvpPoint pts);

        [DllImport(dllName, CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpSmartPredictGetLabelColor(IntPtr handle, int num, ref IntPtr color);

        [DllImport(dllName, CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpSmartPredictGetSegmentColorImg(IntPtr handle, out MvpImageStruct segImage);

        [DllImport(dllName, CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpSmartPredictGetModelInfo(IntPtr model, ref MvpSmartPredictModelsInfo modelInfo);

        [DllImport(dllName, CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpSmartPredictResult2Json(IntPtr handle, out IntPtr jsonString);

        [DllImport(dllName, CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpSmartPredictGetLayerMaps(IntPtr handle, string layerName, out IntPtr outPutData, out int outshape);

        [DllImport(dllName, CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpSmartPredictGetLabelName(IntPtr handle, out IntPtr labelName);

        [DllImport(dllName, CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpSmartPredictGetExternelResult(IntPtr handle, ref MvpSmartPredictExternelParam externelParam, out MvpSmartPredictExternelResults externelRes);

        [DllImport(dllName, CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpSmartPredictReadFeatureModel(IntPtr handle, string featureModelPath);

        [DllImport(dllName, CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpSmartPredictWriteFeatureModel(IntPtr handle, string featureModelPath);

        [DllImport(dllName, CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpSmartPredictDeployModel(string srcModelPath, string dstModelPath);

        [DllImport(dllName, CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpSmartPredictTrain(IntPtr handle, string featureModelPath);

        [DllImport(dllName, CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpSmartPredictGetDeviceInfo(IntPtr handle, out MvpSmartPredictDeviceInfo device);

        [DllImport(dllName, CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpSmartPredictFreeModelInfo(ref MvpSmartPredictModelsInfo modelInfo);

        [DllImport(dllName, CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpSmartPredictResetHandle(IntPtr handle, ref MvpSmartPredictChannelParam param);
    }
}
