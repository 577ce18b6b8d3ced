/*
 * Wraps an NCC template model built on two native handles. trainModelHandle is a training
 * workspace sized in pixels, and the inherited handle holds the trained or loaded model. Both
 * constructors create the workspace at 10 by 10 and an empty model, and the path overload then
 * reads a model file into that model. MvpTrainModel recreates the model, grows the workspace
 * through MvpResetHandle when the image is larger, and trains into the model. Config calls go to
 * the workspace, while file reads and writes go to the model; releaseHandle frees both.
 */
using System;
using MelvaRa.Common.Params;
using MelvaRa.Common;
using MelvaRa.MvpNccMatching.Params;


namespace MelvaRa.MvpNccMatching
{
    public class CMvpNccMatchingModel : MvpHandle, IDisposable
    {
        /// <summary>
        /// Native training workspace. trainModelHandleWidth and trainModelHandleHeight record the
        /// size it was last created with, so MvpResetHandle can tell when a training image needs a
        /// larger one.
        /// </summary>
        internal IntPtr trainModelHandle = new IntPtr();

        private int trainModelHandleWidth = 0;
        private int trainModelHandleHeight = 0;
        /// <summary>
        /// Held by MvpTrainModel so that recreating the model, resizing the workspace and training
        /// run as one step.
        /// </summary>
        private object internalLockObject = new object();
    
        public CMvpNccMatchingModel()
        {
            // Starting workspace size. MvpResetHandle replaces the workspace as soon as a training
            // image is wider or taller than this.
            trainModelHandleWidth = 10;
            trainModelHandleHeight = 10;
            MvpNccChannelParam channelParam = new MvpNccChannelParam();
            channelParam.width = trainModelHandleWidth;
            channelParam.height = trainModelHandleHeight;
            //initial train model handle 声明模板保存Handle
            int functionValue = MvpNccMatchingApi.mvpNccCreate(ref trainModelHandle, ref channelParam);
            MvpAPI.ErrorMessage(functionValue); 
            //initial model handle 声明模板Handle
            functionValue = MvpNccMatchingApi.mvpNccCreateModel(ref handle);  // handle 是继承自MvpHandle
            MvpAPI.ErrorMessage(functionValue);
        }

        // 首先读取模板  然后再做搜索
        public CMvpNccMatchingModel(string modelPath)
        {
            trainModelHandleWidth = 10;
            trainModelHandleHeight = 10;
            MvpNccChannelParam channelParam = new MvpNccChannelParam();
            channelParam.width = trainModelHandleWidth;
            channelParam.height = trainModelHandleHeight;
            //initial train model handle 声明模板保存Handle
            int functionValue = MvpNccMatchingApi.mvpNccCreate(ref trainModelHandle, ref channelParam);
            MvpAPI.ErrorMessage(functionValue);
            //initial model handle 声明模板Handle
            functionValue = MvpNccMatchingApi.mvpNccCreateModel(ref handle);  // handle 是继承自MvpHandle
            MvpAPI.ErrorMessage(functionValue);
            // 获取模板信息
            functionValue = MvpNccMatchingApi.mvpNccReadModel(handle, modelPath);
            MvpAPI.ErrorMessage(functionValue);
        }

        /// <summary>
        /// 获取算法配置参数
        /// </summary>
        public CMvpNccTrainingConfigParam MvpGetConfigParam()
        {
            CMvpNccTrainingConfigParam config = new CMvpNccTrainingConfigParam();
            MvpNccConfigParam param = new MvpNccConfigParam();
            // The config is read from the workspace handle, not from the model handle, and then
            // wrapped through setConfigValue.
            int functionValue = MvpNccMatchingApi.mvpNccGetConfig(trainModelHandle, ref param);
            MvpAPI.ErrorMessage(functionValue);

            config.setConfigValue(param);
            return (config);
        }

        /// <summary>
        /// 设置算法配置模块
        /// </summary>
        /// <param name="mvpCNccConfigParam">配置参数</param>
        public void MvpSetConfigParam(CMvpNccTrainingConfigParam mvpCNccConfigParam)
        {
            MvpNccConfigParam param = new MvpNccConfigParam();
            param = mvpCNccConfigParam.getConfigValue();
            // Applies to the workspace handle. Settings given here survive a later workspace
            // resize, because MvpResetHandle copies the config across.
            int functionValue = MvpNccMatchingApi.mvpNccSetConfig(trainModelHandle, ref param);
            MvpAPI.ErrorMessage(functionValue);

        }

        /// <summary>
        /// 释放内存
        /// </summary>
        internal void releaseHandle()
        {
            // Each handle is set to zero after its release. A second call therefore skips the
            // native release, for example when the finalizer runs after Dispose, since Dispose
            // does not suppress it.
            if (trainModelHandle != IntPtr.Zero)
            {
                int functionValue = MvpNccMatchingApi.mvpNccRelease(ref trainModelHandle);
                MvpAPI.ErrorMessage(functionValue);
                trainModelHandle = IntPtr.Zero;
                trainModelHandleWidth = 0;
                trainModelHandleHeight = 0;
            }

            if (handle != IntPtr.Zero)
            {
                int functionValue = MvpNccMatchingApi.mvpNccReleaseModel(ref handle);
                MvpAPI.ErrorMessage(functionValue);
                handle = IntPtr.Zero;
            }
        }

        public void Dispose()
        {
            releaseHandle();
        }

        /// <summary>
        /// 读取模板到模型
        /// </summary>
        /// <param name="modelPath"></param>
        public void MvpNccReadModel(string modelPath)
        {
            // When a model already exists it is released and recreated before reading, so the file
            // replaces the old model instead of being read into it. Without a handle, one is
            // created first, and both branches end with the same read.
            if (handle != IntPtr.Zero)
            {
                int functionValue = MvpNccMatchingApi.mvpNccReleaseModel(ref handle);
                MvpAPI.ErrorMessage(functionValue);
                handle = IntPtr.Zero;

                functionValue = MvpNccMatchingApi.mvpNccCreateModel(ref handle);
                MvpAPI.ErrorMessage(functionValue);
                
                functionValue = MvpNccMatchingApi.mvpNccReadModel(this.handle, modelPath);
                MvpAPI.ErrorMessage(functionValue);

            }
            else  // 存储模板对象Handle 生成不成功  或者 出错时  
            {
                int functionValue = MvpNccMatchingApi.mvpNccCreateModel(ref handle);
                MvpAPI.ErrorMessage(functionValue);
                functionValue = MvpNccMatchingApi.mvpNccReadModel(this.handle, modelPath);
                MvpAPI.ErrorMessage(functionValue);
            }

        }

        public void MvpNccWriteModel(string modelPath)
        {
            int functionValue = MvpNccMatchingApi.mvpNccWriteModel(this.handle, modelPath);
            MvpAPI.ErrorMessage(functionValue);
        }

        public void MvpTrainModel(MvpImage trainingImage)
        {
            //Determine whether the input training image is valid
            if (null == trainingImage || (trainingImage.width <= 0 || trainingImage.height <= 0) || (trainingImage.channel != 1))
            {
                MvpAPI.ErrorMessage(ErrorInfoEnum.MVP_ERR_INPUT_CONTROL_VALUE);
            }

            MvpImageStruct image = trainingImage.GetImageStruct();

            // The lock covers model recreation, the buffer resize and training together.
            lock (internalLockObject)
            {
                int functionValue;

                // Releasing and recreating the model gives training an empty model to fill.
                if (this.handle != IntPtr.Zero)
                {
                    functionValue = MvpNccMatchingApi.mvpNccReleaseModel(ref handle);
                    MvpAPI.ErrorMessage(functionValue);
                    handle = IntPtr.Zero;
                    functionValue = MvpNccMatchingApi.mvpNccCreateModel(ref handle);
                    MvpAPI.ErrorMessage(functionValue);
                }

                // Must run before mvpNccTraining, so that the workspace is at least as large as
                // the image being trained.
                MvpResetHandle(trainingImage);

                // Tell system to process the paramater
                functionValue = MvpNccMatchingApi.mvpNccTraining(trainModelHandle, ref image, IntPtr.Zero, this.handle);
                MvpAPI.ErrorMessage(functionValue);
            }
        }

        internal void MvpResetHandle(MvpImage trainingImage)
        {
            int height = 0;
            int width = 0;
            MvpOperatorSet.MvpGetImageDomainSize(trainingImage, out width, out height);
            // The non-short-circuit | evaluates both comparisons, and a rebuild happens when
            // either dimension is exceeded. Example: a 10x10 workspace with a 640x480 image is
            // rebuilt at 640x480, while a later 320x240 image keeps it.
            if (trainModelHandleWidth < width | trainModelHandleHeight < height)
            {
                MvpNccChannelParam channelParam = new MvpNccChannelParam();
                trainModelHandleWidth = width;
                trainModelHandleHeight = height;
                channelParam.height = height;
                channelParam.width = width;

                // The current config is read before the new workspace is created and is applied to
                // it afterwards, so training settings carry over. The old workspace is released
                // last, through the local handle copy, which shadows the inherited field.
                MvpNccConfigParam configParam = new MvpNccConfigParam();
                int functionValue = MvpNccMatchingApi.mvpNccGetConfig(trainModelHandle, ref configParam);
                MvpAPI.ErrorMessage(functionValue);
                IntPtr handle = trainModelHandle;

                functionValue = MvpNccMatchingApi.mvpNccCreate(ref trainModelHandle, ref channelParam);
                MvpAPI.ErrorMessage(functionValue);

                functionValue = MvpNccMatchingApi.mvpNccSetConfig(trainModelHandle, ref configParam);
                MvpAPI.ErrorMessage(functionValue);
                functionValue = MvpNccMatchingApi.mvpNccRelease(ref handle);
                MvpAPI.ErrorMessage(functionValue);

            }

        }

        ~CMvpNccMatchingModel()
        {
            releaseHandle();
        }
    }
}
