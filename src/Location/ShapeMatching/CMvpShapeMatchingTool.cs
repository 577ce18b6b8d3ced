/*
 * Wraps one native shape-matching channel handle and uses it to locate a trained model in
 * single-channel images. The constructor creates the handle at a given size. The config methods
 * convert between CMvpShapeMatchingConfigParam and the native struct. MvpShapeMatchingProcess
 * grows the handle when the image domain is larger, runs native matching, and copies every match
 * into managed objects before it frees the native result. The handle and its recorded width and
 * height are shared state that MvpResetHandle can replace, so the config, matching and drawing
 * calls hold internalLockObject around their native work. Each native status code goes to
 * MvpAPI.ErrorMessage.
 */
using System;
using System.Collections.Generic;
using MelvaRa.Common;
using MelvaRa.Common.Params;
using MelvaRa.ShapeMatching;
using MelvaRa.ShapeMatching.Params;
using MelvaRa.Location.ShapeMatching.Params;

namespace MelvaRa.Location.ShapeMatching
{
    public class CMvpShapeMatchingTool : IDisposable
    {
        /// <summary>
        /// Native channel handle; IntPtr.Zero means it was never created or has been released, and
        /// Dispose tests for that value.
        /// </summary>
        private IntPtr matchingHandle = IntPtr.Zero;
        /// <summary>
        /// Width and height the current handle was created for; MvpResetHandle compares the image
        /// domain against these and recreates the handle only when one of them is exceeded.
        /// </summary>
        private int matchingHandleWidth = 0;
        private int matchingHandleHeight = 0;
        /// <summary>
        /// Serializes native calls on matchingHandle, because MvpResetHandle can swap the handle
        /// out during a matching run.
        /// </summary>
        private object internalLockObject = new object();

        public CMvpShapeMatchingTool(int width = 0, int height = 0)
        {
            MvpAlignChannelParam matchingParamStruct = new MvpAlignChannelParam();
            // If either value is non-positive, both are replaced: (640, 0) gives the MvpInitHandle
            // width and height, not 640 paired with a default height.
            if (width <= 0 || height <= 0)
            {
                matchingParamStruct.width = MvpInitHandle.Width;
                matchingParamStruct.height = MvpInitHandle.Height;
            }
            else
            {
                matchingParamStruct.width = width;
                matchingParamStruct.height = height;
            }
            matchingHandleWidth = matchingParamStruct.width;
            matchingHandleHeight = matchingParamStruct.height;
            // mvpAlignCreate writes the new handle into matchingHandle through its ref argument.
            int result = ShapeMatchingApi.mvpAlignCreate(ref matchingHandle, ref matchingParamStruct);
            MvpAPI.ErrorMessage(result);
        }

        /// <summary>
        /// 设置定位配置
        /// </summary>
        /// <param name="matchingConfig">定位配置</param>
        public void MvpSetShapeMatchingConfig(CMvpShapeMatchingConfigParam matchingConfig)
        {
            MvpAlignConfigParam matchingParamStruct = new MvpAlignConfigParam();
            // The conversion reads only managed fields, so it runs before the lock is taken.
            matchingParamStruct = matchingConfig.getConfigValue();
            lock (internalLockObject)
            {
                int result = ShapeMatchingApi.mvpAlignSetConfig(matchingHandle, ref matchingParamStruct);
                MvpAPI.ErrorMessage(result);
            }
        }

        /// <summary>
        /// 获取定位配置信息
        /// </summary>
        /// <returns>定位配置</returns>
        public CMvpShapeMatchingConfigParam MvpGetShapeMatchingConfig()
        {
            // The constructor of the new config object already reads defaults from a shared native
            // handle; setConfigValue below overwrites them with this handle's values.
            CMvpShapeMatchingConfigParam matchingConfig = new CMvpShapeMatchingConfigParam();
            MvpAlignConfigParam matchingParamStruct = new MvpAlignConfigParam();
            lock (internalLockObject)
            {
                int result = ShapeMatchingApi.mvpAlignGetConfig(matchingHandle, ref matchingParamStruct);
                MvpAPI.ErrorMessage(result);
            }
            matchingConfig.setConfigValue(matchingParamStruct);
            return matchingConfig;
        }

        /// <summary>
        /// 形状定位
        /// </summary>
        /// <param name="image">被搜索图像</param>
        /// <param name="model">匹配模型</param>
        /// <returns></returns>
        public void MvpShapeMatchingProcess(MvpImage image, CMvpShapeMatchingModel model, out CMvpShapeMatchingProcessResult result)
        {

            // Accepts only a non-null image with positive width and height and exactly one
            // channel; anything else is reported as MVP_ERR_INPUT_CONTROL_VALUE.
            if (image == null || image.width <= 0 || image.height <= 0 || image.channel != 1)
            {
                MvpAPI.ErrorMessage(ErrorInfoEnum.MVP_ERR_INPUT_CONTROL_VALUE);
            }

            lock (internalLockObject)
            {
                // Runs before matching so that the handle is at least as large as the image
                // domain.
                MvpResetHandle(image);
                MvpImageStruct imageStruct = image.GetImageStruct();
                MvpAlignProcessResult matchingResult = new MvpAlignProcessResult();
                // The native result is created before matching and released at the end of this
                // block, after its matches have been copied out.
                int retValue = ShapeMatchingApi.mvpAlignCreateResult(ref matchingResult);
                MvpAPI.ErrorMessage(retValue);
                // IntPtr.Zero is passed as the region pointer, and the model supplies its own
                // native handle.
                retValue = ShapeMatchingApi.mvpAlignMatching(matchingHandle, ref imageStruct, IntPtr.Zero, model.Handle, ref matchingResult);
                MvpAPI.ErrorMessage(retValue);
                MvpAlignProcessResultEx resultEx = new MvpAlignProcessResultEx();
                // The list is always created, so a run with no matches returns an empty list
                // rather than null.
                result = new CMvpShapeMatchingProcessResult();
                result.matchingInfos = new List<CMvpEdgeMatchingInfo>();
                // pMatching is marshalled only when there are matches; with nMatching 0 the loop
                // below does not run, so the unset array is never read.
                if (matchingResult.nMatching != 0)
                {
                    // Copies nMatching native structs into a managed array so the values survive
                    // mvpAlignReleaseResult.
                    resultEx.pMatching = MarshalTool.MarshalPtrToStructArray<MvpEdgeMatchingInfo>(matchingResult.pMatching, matchingResult.nMatching).ToArray();
                }
                for (int i = 0; i < matchingResult.nMatching; i++)
                {
                    CMvpEdgeMatchingInfo edgeInfo = new CMvpEdgeMatchingInfo();
                    edgeInfo.score = resultEx.pMatching[i].score;
                    // The four corners are copied index for index, pt[0] to pt[3]; modelID is not
                    // set here and keeps its default of 0.
                    edgeInfo.vertexPoints = new CMvpPoint[] {new CMvpPoint(), new CMvpPoint(), new CMvpPoint(), new CMvpPoint()};
                    edgeInfo.vertexPoints[0].x = resultEx.pMatching[i].pt[0].x;
                    edgeInfo.vertexPoints[0].y = resultEx.pMatching[i].pt[0].y;
                    edgeInfo.vertexPoints[1].x = resultEx.pMatching[i].pt[1].x;
                    edgeInfo.vertexPoints[1].y = resultEx.pMatching[i].pt[1].y;
                    edgeInfo.vertexPoints[2].x = resultEx.pMatching[i].pt[2].x;
                    edgeInfo.vertexPoints[2].y = resultEx.pMatching[i].pt[2].y;
                    edgeInfo.vertexPoints[3].x = resultEx.pMatching[i].pt[3].x;
                    edgeInfo.vertexPoints[3].y = resultEx.pMatching[i].pt[3].y;
                    edgeInfo.centroidPoint = new CMvpPoint();
                    edgeInfo.centroidPoint.x = resultEx.pMatching[i].pos.x;
                    edgeInfo.centroidPoint.y = resultEx.pMatching[i].pos.y;
                    edgeInfo.angle = resultEx.pMatching[i].angle;
                    edgeInfo.scale = resultEx.pMatching[i].scale;
                    result.matchingInfos.Add(edgeInfo);
                }
                retValue = ShapeMatchingApi.mvpAlignReleaseResult(ref matchingResult);
                MvpAPI.ErrorMessage(retValue);
            }
        }

        /// <summary>
        /// Recreates the handle when the image domain is wider or taller than the recorded size,
        /// and keeps the current config. Example: a 640x480 handle and an 800x400 domain give a new
        /// 800x400 handle, because both dimensions take the domain size. It takes no lock itself
        /// and is called here only while internalLockObject is held.
        /// </summary>
        internal void MvpResetHandle(MvpImage matchingImage)
        {
            int owidth = 0;
            int oheight = 0;
            //获取有效图像的宽和高
            MvpOperatorSet.MvpGetImageDomainSize(matchingImage, out owidth, out oheight);
            if (matchingHandleWidth < owidth || matchingHandleHeight < oheight)
            {
                //获取定位句柄配置参数
                //初始化定位句柄
                MvpAlignChannelParam matchingParamStruct = new MvpAlignChannelParam();
                matchingHandleWidth = owidth;
                matchingHandleHeight = oheight;
                matchingParamStruct.height = oheight;
                matchingParamStruct.width = owidth;
                MvpAlignConfigParam matchingConfigParamStruct = new MvpAlignConfigParam();
                // The config is read from the old handle first, so the new handle starts with the
                // same settings.
                int result = ShapeMatchingApi.mvpAlignGetConfig(matchingHandle, ref matchingConfigParamStruct);
                MvpAPI.ErrorMessage(result);
                // Kept because mvpAlignCreate overwrites matchingHandle through its ref argument.
                IntPtr oldHandle = matchingHandle;
                result = ShapeMatchingApi.mvpAlignCreate(ref matchingHandle, ref matchingParamStruct);
                MvpAPI.ErrorMessage(result);
                result = ShapeMatchingApi.mvpAlignSetConfig(matchingHandle, ref matchingConfigParamStruct);
                MvpAPI.ErrorMessage(result);
                // The old handle is released only after the new one exists and has received the
                // config.
                result = ShapeMatchingApi.mvpAlignRelease(ref oldHandle);
                MvpAPI.ErrorMessage(result);
            }
        }

        /// <summary>
        /// 获取实时图形化待匹配模型
        /// </summary>
        /// <param name="drawImage"></param>
        /// <returns></returns>
        public void MvpDrawShapeModel(ref MvpImage drawImage)
        {
            // The native call draws into this struct, and Update copies the struct back into
            // drawImage afterwards.
            MvpImageStruct drawImagestruct = drawImage.GetImageStruct();
            lock (internalLockObject)
            {
                int retValue = ShapeMatchingApi.mvpDrawShapeModel(matchingHandle, ref drawImagestruct);
                MvpAPI.ErrorMessage(retValue);
            }
            drawImage.Update(drawImagestruct);
        }

        /// <summary>
        /// Zeroing the handle makes any later call, including the one from the finalizer, skip the
        /// release.
        /// </summary>
        public void Dispose()
        {
            if (matchingHandle != IntPtr.Zero)
            {
                int result = ShapeMatchingApi.mvpAlignRelease(ref matchingHandle);
                MvpAPI.ErrorMessage(result);
                matchingHandle = IntPtr.Zero;
                matchingHandleWidth = 0;
                matchingHandleHeight = 0;
            }
        }

        /// <summary>
        /// Releases the native handle if Dispose was never called. Dispose does not suppress
        /// finalization, so this also runs after Dispose and then finds the handle already zero.
        /// </summary>
        ~CMvpShapeMatchingTool()
        {
            Dispose();
        }
    }
}
