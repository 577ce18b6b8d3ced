/*
 * Wraps a native NCC matching handle that is sized to an image area. The constructor creates the
 * handle, and the config methods copy settings through CMvpNccMatchingConfigParam.
 * MvpNccMatchingProcess runs one match and turns the native results into managed
 * CMvpNccMatchingInfo objects. Before each match, MvpResetHandle recreates the handle if the image
 * domain is larger than the stored width or height, and it carries the current config over to the
 * new handle. The constructor, MvpResetHandle and Dispose share the stored width and height;
 * Dispose releases the handle and the finalizer calls the same Dispose.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelvaRa.Common;
using MelvaRa.Common.Params;
using MelvaRa.MvpNccMatching.Params;
using MelvaRa.Region.Params;

namespace MelvaRa.MvpNccMatching
{
    /// <summary>
    /// NCC匹配算子
    /// </summary>
    public class CMvpNccMatchingTool : IDisposable
    {
        /// <summary>
        /// Native handle owned by this instance; MvpResetHandle may replace it with a larger one,
        /// and Dispose sets it to zero.
        /// </summary>
        private IntPtr nccMatchingHandle;          // 匹配句柄
        /// <summary>
        /// Size the current handle was created with; MvpResetHandle compares each image's domain
        /// size against these two values to decide whether to recreate the handle.
        /// </summary>
        private int nccMatchingHandleWidth;        // 匹配句柄宽度
        private int nccMatchingHandleHeight;       // 匹配句柄高度
        /// <summary>
        /// Guards matching and the handle swap in MvpResetHandle; MvpSetNccMatchingConfig and
        /// MvpGetNccMatchingConfig do not take this lock.
        /// </summary>
        private object internalLockObject = new object();           // 内部锁定对象

        /// <summary>
        /// NccMatchingTool构造函数
        /// </summary>
        /// <param name="width">图像宽度</param>
        /// <param name="height">图像高度</param>
        public CMvpNccMatchingTool(int width = 0, int height = 0)
        {
            MvpNccChannelParam nccMatchingChannelParam = new MvpNccChannelParam();

            // Both sizes must be positive to be used; if either is zero or negative, both come
            // from MvpInitHandle, so (640, 0) falls back to the defaults for width and height.
            if (width > 0 && height > 0)
            {
                nccMatchingChannelParam.width = width;
                nccMatchingChannelParam.height = height;
            }
            else
            {
                nccMatchingChannelParam.width = MvpInitHandle.Width;
                nccMatchingChannelParam.height = MvpInitHandle.Height;
            }

            // Recorded so that MvpResetHandle knows the size this handle was built for.
            nccMatchingHandleWidth = nccMatchingChannelParam.width;
            nccMatchingHandleHeight = nccMatchingChannelParam.height;
            int res = MvpNccMatchingApi.mvpNccCreate(ref nccMatchingHandle, ref nccMatchingChannelParam);
            MvpAPI.ErrorMessage(res);
        }

        /// <summary>
        /// 设置匹配配置参数
        /// </summary>
        /// <param name="matchingConfig">配置参数</param>
        public void MvpSetNccMatchingConfig(CMvpNccMatchingConfigParam matchingConfig)
        {
            MvpNccConfigParam configParamstruct = new MvpNccConfigParam();
            // getConfigValue builds the native struct itself, so the empty struct from the
            // previous line is replaced.
            configParamstruct = matchingConfig.getConfigValue();
            int res = MvpNccMatchingApi.mvpNccSetConfig(nccMatchingHandle, ref configParamstruct);
            MvpAPI.ErrorMessage(res);

        }

        /// <summary>
        /// 获取匹配配置参数
        /// </summary>
        public CMvpNccMatchingConfigParam MvpGetNccMatchingConfig()
        {
            CMvpNccMatchingConfigParam matchingConfig = new CMvpNccMatchingConfigParam();
            MvpNccConfigParam configParamstruct = new MvpNccConfigParam();
            // Reads the handle's current settings into a blank struct, then copies them into a new
            // managed config object.
            int res = MvpNccMatchingApi.mvpNccGetConfig(nccMatchingHandle, ref configParamstruct);
            MvpAPI.ErrorMessage(res);
            matchingConfig.setConfigValue(configParamstruct);
            return matchingConfig;
        }

        /// <summary>
        /// NCC处理
        /// </summary>
        /// <param name="image">图像结构</param>
        /// <param name="model">模板结构</param>
        /// <param name="result">匹配结果</param>
        public void MvpNccMatchingProcess(MvpImage image, CMvpNccMatchingModel model, out CMvpNccMatchingProcessResult result)
        {
            // Accepts only single-channel images with a positive width and height; a null image
            // also lands in this branch.
            if (image == null || image.width <= 0 || image.height <= 0 || image.channel != 1)
            {
                MvpAPI.ErrorMessage(ErrorInfoEnum.MVP_ERR_INPUT_CONTROL_VALUE);
            }

            lock (internalLockObject)// 加锁
            {
                int res;
                // Runs inside the lock, so no other match on this instance can use the handle
                // while it is being replaced.
                MvpResetHandle(image);
                MvpImageStruct imageStruct = image.GetImageStruct();
                MvpNccProcessResult processResult = new MvpNccProcessResult();
                // The native result must exist before matching, and its pMatching pointer is read
                // below, before the result is released at the end.
                res = MvpNccMatchingApi.mvpNccCreateResult(ref processResult);
                MvpAPI.ErrorMessage(res);
                res = MvpNccMatchingApi.mvpNccMatching(nccMatchingHandle, ref imageStruct, IntPtr.Zero, model.Handle, ref processResult);
                MvpAPI.ErrorMessage(res);
                MvpNccProcessResultEx processResultEx = new MvpNccProcessResultEx();
                result = new CMvpNccMatchingProcessResult();
                result.matchingInfos = new List<CMvpNccMatchingInfo>();
                // With no matches the copy is skipped and the loop below runs zero times, so the
                // caller gets an empty matchingInfos list.
                if (processResult.nMatching != 0)
                {
                    // Copies nMatching native match records into a managed array, so the values
                    // stay readable after the native result is released.
                    processResultEx.pMatching = MarshalTool.MarshalPtrToStructArray<MvpNccMatchingInfo>(processResult.pMatching, processResult.nMatching).ToArray();
                }

                for (int i = 0; i < processResult.nMatching; i++)
                {
                    CMvpNccMatchingInfo matchingInfoTmp = new CMvpNccMatchingInfo();

                    matchingInfoTmp.score = processResultEx.pMatching[i].score;
                    // The four corner points of the matched template, copied from pt[0] to pt[3]
                    // in the same order.
                    matchingInfoTmp.vertexPoints = new CMvpPoint[] { new CMvpPoint(), new CMvpPoint(), new CMvpPoint(), new CMvpPoint() };
                    matchingInfoTmp.vertexPoints[0].x = processResultEx.pMatching[i].pt[0].x;
                    matchingInfoTmp.vertexPoints[0].y = processResultEx.pMatching[i].pt[0].y;
                    matchingInfoTmp.vertexPoints[1].x = processResultEx.pMatching[i].pt[1].x;
                    matchingInfoTmp.vertexPoints[1].y = processResultEx.pMatching[i].pt[1].y;
                    matchingInfoTmp.vertexPoints[2].x = processResultEx.pMatching[i].pt[2].x;
                    matchingInfoTmp.vertexPoints[2].y = processResultEx.pMatching[i].pt[2].y;
                    matchingInfoTmp.vertexPoints[3].x = processResultEx.pMatching[i].pt[3].x;
                    matchingInfoTmp.vertexPoints[3].y = processResultEx.pMatching[i].pt[3].y;


                    // The native match position pos becomes the centroid point.
                    matchingInfoTmp.centroidPoint = new CMvpPoint();
                    matchingInfoTmp.centroidPoint.x = processResultEx.pMatching[i].pos.x;
                    matchingInfoTmp.centroidPoint.y = processResultEx.pMatching[i].pos.y;

                    matchingInfoTmp.angle = processResultEx.pMatching[i].angle;

                    result.matchingInfos.Add(matchingInfoTmp);
                }
                // Released only after every record has been copied into managed objects.
                res = MvpNccMatchingApi.mvpNccReleaseResult(ref processResult);
                MvpAPI.ErrorMessage(res);
            }
        }

        /// <summary>
        /// 模型句柄复位
        /// </summary>
        /// <param name="matchingImage">图像</param>
        internal void MvpResetHandle(MvpImage matchingImage)
        {
            int height = 0;
            int width = 0;
            MvpRegionStruct mvpRegionStruct = new MvpRegionStruct();
            MvpOperatorSet.MvpGetImageDomainSize(matchingImage, out width, out height);
            // Recreates the handle when either image dimension exceeds the stored one. Example:
            // for a 1024x768 handle and a 1280x720 image, the width is larger, so a new 1280x720
            // handle is made and the stored height drops to 720.
            if ((nccMatchingHandleWidth < width) | (nccMatchingHandleHeight < height))
            {
                MvpNccChannelParam nccMatchingChannelParam = new MvpNccChannelParam();
                nccMatchingHandleWidth = width;
                nccMatchingHandleHeight = height;
                nccMatchingChannelParam.height = height;
                nccMatchingChannelParam.width = width;

                MvpNccConfigParam configParamstruct = new MvpNccConfigParam();
                int res = 0;
                // Reads the old handle's settings first, so the new handle gets the same config.
                res = MvpNccMatchingApi.mvpNccGetConfig(nccMatchingHandle, ref configParamstruct);
                MvpAPI.ErrorMessage(res);

                // Keeps the old handle so that it is released only after the new one has been
                // created and configured.
                IntPtr nccMatchingHandleTmp = nccMatchingHandle;
                res = MvpNccMatchingApi.mvpNccCreate(ref nccMatchingHandle, ref nccMatchingChannelParam);
                MvpAPI.ErrorMessage(res);


                res = MvpNccMatchingApi.mvpNccSetConfig(nccMatchingHandle, ref configParamstruct);
                MvpAPI.ErrorMessage(res);

                res = MvpNccMatchingApi.mvpNccRelease(ref nccMatchingHandleTmp);
                MvpAPI.ErrorMessage(res);

            }

        }

        /// <summary>
        /// 释放句柄
        /// </summary>
        public void Dispose()
        {
            // Checks for a non-zero handle, so a second Dispose, or the finalizer after Dispose,
            // does nothing.
            if (nccMatchingHandle != IntPtr.Zero)
            {
                int res = MvpNccMatchingApi.mvpNccRelease(ref nccMatchingHandle);
                // Set to zero right after the release and before the result code is reported, so
                // this handle value is not released again.
                nccMatchingHandle = IntPtr.Zero;
                MvpAPI.ErrorMessage(res);
                nccMatchingHandleWidth = 0;
                nccMatchingHandleHeight = 0;
            }
        }

        /// <summary>
        /// 析构函数
        /// </summary>
        ~CMvpNccMatchingTool()
        {
            Dispose();
        }
    }
}
