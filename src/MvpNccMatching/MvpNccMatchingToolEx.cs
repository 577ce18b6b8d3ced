/*
 * Wraps a single native NCC handle, sized in pixels, that serves both training and matching. The
 * constructor creates the handle at the given size or at the MvpInitHandle defaults. mvpNccProcess
 * rebuilds the handle when an image exceeds the stored size, copying the config across and, in
 * matching mode, reloading the last pattern file. It then copies the image and ROI into unmanaged
 * memory and runs the native process. A successful training run writes its pattern to
 * ./train.model so that later rebuilds can reload it. internalLockObject serialises handle swaps
 * and the native process call.
 */
using System;
using System.Linq;
using MelvaRa.Common.Params;
using MelvaRa.Common;
using System.Runtime.InteropServices;
using MelvaRa.MvpNccMatching.Params;

namespace MelvaRa.MvpNccMatching
{
    public class MvpNccMatchingToolEx : IDisposable
    {
        /// <summary>
        /// The native handle. _Width and _Height record the size it was created at, and every
        /// growth check compares against them.
        /// </summary>
        private IntPtr handle;
        private int _Width;
        private int _Height;
        /// <summary>
        /// Taken around handle swaps and the native process call. mvpReadNccPatternParam takes it
        /// again while already inside it, which works because C# lock is re-entrant on the same
        /// thread.
        /// </summary>
        private object internalLockObject = new object();

        #region Destructor   析构函数

        /// <summary>
        /// 释构函数。
        /// </summary>
        ~MvpNccMatchingToolEx()
        {
            if (!_IsDisposed)
            {
                mvpNccRelease();
            }
        }

        /// <summary>
        /// Set to true only after a successful native release. Dispose and the finalizer check it
        /// so that the release is attempted only while it is false.
        /// </summary>
        private bool _IsDisposed = false;

        #endregion

        #region Private Member  私有成员

        #region 单例模式

        IntPtr rois = new IntPtr();
        /// <summary>
        /// Path of the last pattern file that was read, or that was written after training. In
        /// matching mode mvpNccProcess reloads it into a rebuilt handle, and an empty value means
        /// there is nothing to reload.
        /// </summary>
        private string readNccPatternStr = "";

        #endregion
        #endregion

        #region Construcor 构造函数

        /// <summary>
        /// 构造函数
        /// </summary>
        public MvpNccMatchingToolEx(int width = 0, int height = 0)
        {
            handle = new IntPtr();
            MvpNccChannelParam channel = new MvpNccChannelParam();
            // If either dimension is zero, both MvpInitHandle defaults are used. So (0, 480) gets
            // the default width and height, not 480.
            if (width == 0 || height == 0)
            {
                channel.width = MvpInitHandle.Width;
                channel.height = MvpInitHandle.Height;
            }
            else
            {
                channel.width = width;
                channel.height = height;
            }

            _Width = channel.width;
            _Height = channel.height;
            // The native return code is used only to set _IsDisposed. mvpNccCreate writes the new
            // handle through the ref argument.
            int functionValue = MvpNccMatchingApi.mvpNccCreate(ref handle, ref channel);

            if (functionValue == 0)
            {
                _IsDisposed = false;
            }
        }
        #endregion

        #region Function Method  功能函数

        /// <summary>
        /// 设置算法参数
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        public ErrorInfoEnum mvpNccSetConfig(ref MvpNccConfigParam param)
        {
            Int32 functionValue = MvpNccMatchingApi.mvpNccSetConfig(handle, ref param);
            return (ErrorInfoEnum)functionValue;
        }

        /// <summary>
        /// 获取算法参数
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        public ErrorInfoEnum mvpNccGetConfig(ref MvpNccConfigParam param)
        {
            Int32 functionValue = MvpNccMatchingApi.mvpNccGetConfig(handle, ref param);

            return (ErrorInfoEnum)functionValue;
        }


        /// <summary>
        /// 获取中间过程所需时间参数
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        public ErrorInfoEnum mvpNccGetDebug(ref MvpNccDebugParam param)
        {
            Int32 functionValue = MvpNccMatchingApi.mvpNccGetDebug(handle, ref param);

            return (ErrorInfoEnum)functionValue;
        }

        /// <summary>
        /// 检测图像中指定良率的匹配区域
        /// </summary>
        /// <param name="paramEx"></param>
        /// <param name="resultEx"></param>
        /// <returns></returns>
        public ErrorInfoEnum mvpNccProcess(ref MvpNccProcessParamEx paramEx, ref MvpNccProcessResultEx resultEx)
        {
            #region 参数判断部分

            if (paramEx.imgSrc == null)
            {
                return (ErrorInfoEnum.MVP_ERR_INPUT_NULL_POINTER);
            }

            #endregion

            #region 图像和ROI大小设置模块
            int width;
            int height;

            // Takes the size of the image domain, which drives the growth check below.
            MvpOperatorSet.MvpGetImageDomainSize_old(paramEx.imgSrc, out width, out height);
            // The lock serialises the check and swap of handle and size, so two callers cannot
            // both replace and release the same handle. The search after it takes the same lock.
            lock (internalLockObject)
            {
                // Exceeding either stored dimension rebuilds the handle at exactly the image size,
                // so one dimension can shrink. Example: from 640x480, an 800x400 image rebuilds at
                // 800x400, and a following 640x480 image rebuilds again because 480 > 400.
                if (height > _Height || width > _Width)
                {
                    MvpNccChannelParam channel = new MvpNccChannelParam();
                    channel.height = height;
                    channel.width = width;
                    // The old handle is kept so that its config can be copied and so that a failed
                    // create can put it back. mvpNccCreate overwrites the field itself.
                    IntPtr handle_old = handle;
                    MvpNccConfigParam configParam = new MvpNccConfigParam();
                    MvpNccMatchingApi.mvpNccGetConfig(handle, ref configParam);

                    int createValue = MvpNccMatchingApi.mvpNccCreate(ref handle, ref channel);
                    if (createValue != 0)
                    {
                        handle = handle_old;
                        return (ErrorInfoEnum)createValue;
                    }
                    _Width = width;
                    _Height = height;
                    if (paramEx.mode == MvpNccProcessMode.MVP_MATCHING_NCC)  // 这种情况下 handle 里面的数据相当多  ROI 的 size 没有保存 所以不能直接读取 
                    {
                        if (!String.IsNullOrEmpty(this.readNccPatternStr))
                        {
                            // This runs after _Width and _Height already hold the new size, so the
                            // pattern file's own size is checked against the rebuilt handle.
                            this.mvpReadNccPatternParam(readNccPatternStr);
                        }
                    }

                    // Config is applied after the pattern reload and before the old handle is
                    // released.
                    MvpNccMatchingApi.mvpNccSetConfig(handle, ref configParam);  // 将之前的 配置参数 返回给handle 

                    MvpNccMatchingApi.mvpNccRelease(ref handle_old);
                    if (createValue == 0)
                    {
                        _IsDisposed = false;
                    }
                }
            }

            #endregion

            #region caculate internal

            MvpNccProcessParam param = new MvpNccProcessParam();
            param.mode = paramEx.mode;

            MvpImageStruct imgData_Src = paramEx.imgSrc.GetImageStruct();

            // The unmanaged copies made here and for the ROI and mask are freed with
            // Marshal.FreeHGlobal in the success branch below.
            IntPtr imgSrc = MarshalTool.MarshalStructureToPtr(imgData_Src);

            param.imgSrc = imgSrc;
            // A new 32-element reserved array is stored both on the caller's struct, which is
            // passed by ref, and on the native parameter.
            paramEx.reserved = new Int32[32];
            param.reserved = paramEx.reserved;

            MvpMaskRoi maskRoi = new MvpMaskRoi();
            if (paramEx.maskRoi.mask.imageData != IntPtr.Zero)
            {
                maskRoi.mask = MarshalTool.MarshalStructureToPtr(paramEx.maskRoi.mask);
            }
            else
            {
                maskRoi.mask = IntPtr.Zero;
            }

            maskRoi.maskRoi = paramEx.maskRoi.roi;
            // The ROI pointer is null only when there are no ROI rectangles and no mask image. A
            // mask on its own still sends the structure.
            if (maskRoi.maskRoi.num == 0 && paramEx.maskRoi.mask.imageData == IntPtr.Zero)
            {
                param.roi = IntPtr.Zero;
            }
            else
            {
                param.roi = MarshalTool.MarshalStructureToPtr(maskRoi);
            }

            MvpNccProcessResult result = new MvpNccProcessResult();
            int functionValue;
            lock (internalLockObject)
            {
                functionValue = MvpNccMatchingApi.mvpNccProcess(handle, ref param, ref result);
                if (functionValue == 0)
                {
                    // After a successful training run, the pattern is written to ./train.model
                    // relative to the current directory. That path is remembered so that a later
                    // rebuild in matching mode can reload it.
                    if (param.mode == MvpNccProcessMode.MVP_TRAINING_NCC)
                    {
                        readNccPatternStr = "./train.model";
                        MvpNccMatchingApi.mvpWriteNccPatternParam(handle, readNccPatternStr);
                    }
                    resultEx.nMatching = result.nMatching;
                    // With zero matches, resultEx.pMatching is left as it was, so it keeps
                    // whatever the caller passed in.
                    if (result.nMatching != 0)
                    {
                        resultEx.pMatching = (MarshalTool.MarshalPtrToStructArray<MvpNccMatchingInfo>(result.pMatching, result.nMatching)).ToArray();
                    }
                    Marshal.FreeHGlobal(imgSrc);
                    if (param.roi != IntPtr.Zero)
                    {
                        Marshal.FreeHGlobal(param.roi);
                    }
                    if (maskRoi.mask != System.IntPtr.Zero)
                    {
                        Marshal.FreeHGlobal(maskRoi.mask);
                    }
                }
            }
            #endregion



            return (ErrorInfoEnum)functionValue;
        }

        /// <summary>
        /// 计算算法所需内存
        /// </summary>
        /// <returns>成功返回正值，错误返回负值，正值为所用内存（单位是Byte），负值会返回相关错误码，可以通过管函数获得相应的错误码</returns>
        public long mvpNccCalcMemSize()
        {
            Int64 ret = 0;

            // The native status code is not returned. The caller gets the value written into ret,
            // which starts at 0.
            Int64 functionValue = MvpNccMatchingApi.mvpNccCalcMemSize(handle, ref ret);

            return ret;
        }

        /// <summary>
        /// 获取算法版本号
        /// </summary>
        /// <returns></returns>
        public ErrorInfoEnum mvpNccGetVersion(ref string version)
        {
            Int32 functionValue = MvpNccMatchingApi.mvpNccGetVersion(handle, ref version);
            return (ErrorInfoEnum)functionValue;
        }

        /// <summary>
        /// 释放句柄函数
        /// </summary>
        /// <returns></returns>
        internal ErrorInfoEnum mvpNccRelease()
        {
            // A zero handle returns MVP_ERR_INPUT_NULL_POINTER without calling the native release.
            if (handle == new IntPtr(0))
            {
                Console.WriteLine("handle = 0");
                return (ErrorInfoEnum.MVP_ERR_INPUT_NULL_POINTER);
            }
            Int32 functionValue = MvpNccMatchingApi.mvpNccRelease(ref handle);

            if (functionValue == 0)
            {
                _IsDisposed = true;
            }
            return (ErrorInfoEnum)functionValue;
        }

        public ErrorInfoEnum mvpReadNccPatternParam(string fileName)
        {
            // The path is remembered before reading so that mvpNccProcess can reload it after a
            // rebuild.
            readNccPatternStr = fileName;
            int width = MvpNccMatchingApi.mvpNccGetModelWidth(fileName);

            int height = MvpNccMatchingApi.mvpNccGetModelHeight(fileName);
            lock (internalLockObject)
            {
                // The pattern file's width and height are compared against the stored size. If
                // either is larger, the handle is recreated at the file's size, and the old config
                // is moved to the new handle before the old one is released.
                if (height > _Height || width > _Width)
                {
                    MvpNccConfigParam configParam = new MvpNccConfigParam();
                    MvpNccMatchingApi.mvpNccGetConfig(handle, ref configParam);
                    IntPtr handle_new = IntPtr.Zero;
                    MvpNccChannelParam channel = new MvpNccChannelParam();
                    channel.width = width;
                    channel.height = height;
                    MvpNccMatchingApi.mvpNccCreate(ref handle_new, ref channel);
                    MvpNccMatchingApi.mvpNccSetConfig(handle_new, ref configParam);
                    MvpNccMatchingApi.mvpNccRelease(ref handle);
                    handle = handle_new;
                    _Height = height;
                    _Width = width;
                }

                // The read always targets the current handle, whether or not it was just rebuilt.
                int functionValue = MvpNccMatchingApi.mvpReadNccPatternParam(handle, fileName);
                return (ErrorInfoEnum)functionValue;
            }
        }

        public ErrorInfoEnum mvpWriteNccPatternParam(string fileName)
        {
            Int32 functionValue = MvpNccMatchingApi.mvpWriteNccPatternParam(handle, fileName);
            return (ErrorInfoEnum)functionValue;
        }
        #endregion
        #region IDisposable 成员

        public void Dispose()
        {
            if (!_IsDisposed)
            {
                mvpNccRelease();
            }
            // Stops the finalizer from running a second release after Dispose.
            GC.SuppressFinalize(this);
        }

        #endregion
    }
}
