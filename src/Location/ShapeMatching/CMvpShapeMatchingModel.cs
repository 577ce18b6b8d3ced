using System;
using MelvaRa.Common;
using MelvaRa.Common.Params;
using MelvaRa.ShapeMatching;
using MelvaRa.ShapeMatching.Params;
using MelvaRa.Location.ShapeMatching.Params;

namespace MelvaRa.Location.ShapeMatching
{
    /// <summary>
    /// Shape model, the counterpart of CMvpNccMatchingModel. Owns two native handles:
    /// trainModelHandle, a training channel sized by width and height that holds the training
    /// config, and the inherited handle, which holds the trained or loaded model. Both are released
    /// by releaseHandle, from Dispose or the finalizer.
    /// </summary>
    public class CMvpShapeMatchingModel : MvpHandle, IDisposable
    {
        internal IntPtr trainModelHandle = new IntPtr();

        private int trainModelHandleWidth = 0;
        private int trainModelHandleHeight = 0;
        private object internalLockObject = new object();

        public CMvpShapeMatchingModel()
        {
            // The training channel starts at 10 by 10; MvpResetHandle enlarges it before training
            // whenever the image domain is wider or taller.
            trainModelHandleWidth = 10;
            trainModelHandleHeight = 10;
            MvpAlignChannelParam channelParam = new MvpAlignChannelParam();
            channelParam.width = trainModelHandleWidth;
            channelParam.height = trainModelHandleHeight;
            int functionValue = ShapeMatchingApi.mvpAlignCreate(ref trainModelHandle, ref channelParam);
            MvpAPI.ErrorMessage(functionValue);
            functionValue = ShapeMatchingApi.mvpAlignCreateModel(ref handle);
            MvpAPI.ErrorMessage(functionValue);
        }

        /// <summary>
        /// Same setup as the default constructor, then the model file is read, so the object is
        /// ready to search.
        /// </summary>
        /// <param name="modelPath">模型文件</param>
        public CMvpShapeMatchingModel(string modelPath) : this()
        {
            int functionValue = ShapeMatchingApi.mvpAlignReadModel(handle, modelPath);
            MvpAPI.ErrorMessage(functionValue);
        }

        /// <summary>
        /// 获取训练配置参数
        /// </summary>
        public CMvpShapeMatchingConfigParam MvpGetConfigParam()
        {
            CMvpShapeMatchingConfigParam config = new CMvpShapeMatchingConfigParam();
            MvpAlignConfigParam param = new MvpAlignConfigParam();
            int functionValue = ShapeMatchingApi.mvpAlignGetConfig(trainModelHandle, ref param);
            MvpAPI.ErrorMessage(functionValue);
            config.setConfigValue(param);
            return config;
        }

        /// <summary>
        /// 设置训练配置参数
        /// </summary>
        /// <param name="config">配置参数</param>
        public void MvpSetConfigParam(CMvpShapeMatchingConfigParam config)
        {
            MvpAlignConfigParam param = config.getConfigValue();
            int functionValue = ShapeMatchingApi.mvpAlignSetConfig(trainModelHandle, ref param);
            MvpAPI.ErrorMessage(functionValue);
        }

        /// <summary>
        /// 训练模型
        /// </summary>
        /// <param name="trainingImage">训练图像（单通道），其有效区域为模板</param>
        public void MvpTrainModel(MvpImage trainingImage)
        {
            if (null == trainingImage || (trainingImage.width <= 0 || trainingImage.height <= 0) || (trainingImage.channel != 1))
            {
                MvpAPI.ErrorMessage(ErrorInfoEnum.MVP_ERR_INPUT_CONTROL_VALUE);
            }

            MvpImageStruct image = trainingImage.GetImageStruct();
            int functionValue;

            // The model handle is recreated so the new training starts from an empty model.
            if (this.handle != IntPtr.Zero)
            {
                functionValue = ShapeMatchingApi.mvpAlignReleaseModel(ref handle);
                MvpAPI.ErrorMessage(functionValue);
                handle = IntPtr.Zero;
            }
            functionValue = ShapeMatchingApi.mvpAlignCreateModel(ref handle);
            MvpAPI.ErrorMessage(functionValue);

            lock (internalLockObject)
            {
                MvpResetHandle(trainingImage);
            }

            functionValue = ShapeMatchingApi.mvpAlignTraining(trainModelHandle, ref image, IntPtr.Zero, this.handle);
            MvpAPI.ErrorMessage(functionValue);
        }

        /// <summary>
        /// 读取模型
        /// </summary>
        /// <param name="modelPath">模型文件</param>
        public void MvpShapeReadModel(string modelPath)
        {
            // The model handle is recreated before reading, so an earlier model never leaks into
            // the newly read one.
            int functionValue;
            if (handle != IntPtr.Zero)
            {
                functionValue = ShapeMatchingApi.mvpAlignReleaseModel(ref handle);
                MvpAPI.ErrorMessage(functionValue);
                handle = IntPtr.Zero;
            }
            functionValue = ShapeMatchingApi.mvpAlignCreateModel(ref handle);
            MvpAPI.ErrorMessage(functionValue);
            functionValue = ShapeMatchingApi.mvpAlignReadModel(handle, modelPath);
            MvpAPI.ErrorMessage(functionValue);
        }

        /// <summary>
        /// 保存模型
        /// </summary>
        /// <param name="modelPath">模型文件</param>
        public void MvpShapeWriteModel(string modelPath)
        {
            int functionValue = ShapeMatchingApi.mvpAlignWriteModel(handle, modelPath);
            MvpAPI.ErrorMessage(functionValue);
        }

        /// <summary>
        /// Grows the training channel when the image domain exceeds the stored size in either
        /// direction, keeping its config. It never shrinks.
        /// </summary>
        internal void MvpResetHandle(MvpImage trainingImage)
        {
            int width = 0;
            int height = 0;
            MvpOperatorSet.MvpGetImageDomainSize(trainingImage, out width, out height);
            if (trainModelHandleWidth < width || trainModelHandleHeight < height)
            {
                MvpAlignChannelParam channelParam = new MvpAlignChannelParam();
                trainModelHandleWidth = width;
                trainModelHandleHeight = height;
                channelParam.width = width;
                channelParam.height = height;

                MvpAlignConfigParam configParam = new MvpAlignConfigParam();
                int functionValue = ShapeMatchingApi.mvpAlignGetConfig(trainModelHandle, ref configParam);
                MvpAPI.ErrorMessage(functionValue);
                IntPtr oldHandle = trainModelHandle;
                functionValue = ShapeMatchingApi.mvpAlignCreate(ref trainModelHandle, ref channelParam);
                MvpAPI.ErrorMessage(functionValue);
                functionValue = ShapeMatchingApi.mvpAlignSetConfig(trainModelHandle, ref configParam);
                MvpAPI.ErrorMessage(functionValue);
                functionValue = ShapeMatchingApi.mvpAlignRelease(ref oldHandle);
                MvpAPI.ErrorMessage(functionValue);
            }
        }

        /// <summary>
        /// 释放内存
        /// </summary>
        internal void releaseHandle()
        {
            if (trainModelHandle != IntPtr.Zero)
            {
                int functionValue = ShapeMatchingApi.mvpAlignRelease(ref trainModelHandle);
                MvpAPI.ErrorMessage(functionValue);
                trainModelHandle = IntPtr.Zero;
                trainModelHandleWidth = 0;
                trainModelHandleHeight = 0;
            }

            if (handle != IntPtr.Zero)
            {
                int functionValue = ShapeMatchingApi.mvpAlignReleaseModel(ref handle);
                MvpAPI.ErrorMessage(functionValue);
                handle = IntPtr.Zero;
            }
        }

        public void Dispose()
        {
            releaseHandle();
        }

        ~CMvpShapeMatchingModel()
        {
            releaseHandle();
        }
    }
}
