/*
 * Wraps a native smart-prediction library behind one managed object that holds a native channel
 * handle and a model handle. It turns managed image and parameter types into unmanaged structures
 * for each call and copies native results back into managed lists and images. The documented order
 * is: construct (which creates the channel at a given or configured size), read a model, set the
 * config (which injects the model handle), then process or extract features. Processing and
 * feature extraction rebuild the channel and reload the model from the remembered path when an
 * image is wider, taller or has more channels than the current size. Helpers also parse the JSON
 * result text into typed arrays and copy images to and from raw byte arrays.
 */
using MelvaRa.Common;
using MelvaRa.Common.Params;
using MelvaRa.SmartPredict.Params;
using MelvaRa.ToolInterface;
using MelvaRa.ToolInterface.Params;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;

namespace MelvaRa.SmartPredict
{
    /**
    * @brief 配置用于智造大脑的细分类"软个数=软外观"功能的方法集合
    */
    public class SmartPredictTool : IDisposable
    {
        /// <summary>
        /// Path of the last model read with a positive return. The resize path in processing and
        /// feature extraction rereads the model from here, so a model must have been read through
        /// mvpSmartPredictReadModel before an image larger than the current channel size arrives.
        /// </summary>
        private string tempModelPath;
        /// <summary>
        /// Native channel handle. Many methods return MVP_SYS_ENOMEM instead of calling the library
        /// while it is zero: config get and set, process, label color, segment image, JSON result,
        /// layer maps, label names and release.
        /// </summary>
        private IntPtr smartPredictHandle = IntPtr.Zero;
        /// <summary>
        /// Native model handle filled by mvpSmartPredictReadModel. mvpSmartPredictSetConfig copies
        /// it into pSmartModel, and a resize replaces it with a freshly read model once the new
        /// channel is configured.
        /// </summary>
        private IntPtr modelHandle = IntPtr.Zero;
        private IntPtr bitPtr = IntPtr.Zero;
        /// <summary>
        /// Unmanaged copy of the image structure marshalled by the most recent process call. It is
        /// freed at the start of the next process call and on release, so at most one such block is
        /// held at a time.
        /// </summary>
        private IntPtr imgPtr = IntPtr.Zero;
        /// <summary>
        /// Lock object that serializes mvpSmartPredictProcess, covering both its handle rebuild and
        /// its reuse of imgPtr.
        /// </summary>
        private object internalObject = new object();
        /// <summary>
        /// Makes release run once per live handle. The resize paths set it back to false after
        /// swapping in a new handle.
        /// </summary>
        private bool _IsDisposed = false;
        /// <summary>
        /// Size the current channel was created for. An image goes to the existing handle only if
        /// its width, height and channel count are all no larger than these three values.
        /// </summary>
        private int _Width = 0;
        private int _Height = 0;
        private int _Channel = 1;

        /// <summary>
        /// 构造函数SmartPredictTool, 用于创建一个实例, 若长宽均不为0则使用给入的参数, 若不然则使用配置文件的参数.
        /// </summary>
        /// <param name="width">专用于外部接口的预配置功能(若width或height不为0);宽度<para>指定的一般规则：width>=1 && width<=最大宽度,其中最大宽度为图像实际最大宽度</para><para>该入参没有默认值,0为无效值</para></param>
        /// <param name="height">专用于外部接口的预配置功能(若width或height不为0);高度<para>指定的一般规则：height >=1 && height <=最大高度,其中最大高度为图像实际最大高度</para><para>该入参没有默认值,0为无效值</para></param>
        /// <param name="channel">专用于外部接口的预配置功能;图像通道数<para>取值范围：(0,4)</para><para>若不填该参数或者填0，则采用工具配置文件参数来创建.推荐该参数要在0~4之间，否则可能初始化会出现问题</para></param>
        public SmartPredictTool( int width = 0, int height = 0, int channel = 1)
        {
            // Deserializes a small fixed JSON string on a background thread, so the first real
            // JSON parse does not pay the serializer's start-up cost. Because it is a background
            // thread, it does not keep the process alive.
            Thread mJsonThread = new Thread(mvpJsonInit)
            {
                IsBackground = true, //把线程设置为后台线程
                Name = "后台线程_初始化Json反序列化"
            };
            mJsonThread.Start();
            


            MvpSmartPredictChannelParam param = new MvpSmartPredictChannelParam();
            // If either dimension is zero, all three values, including channel, come from
            // MvpInitHandle and the channel argument is ignored. For example, (0, 480, 3) uses the
            // configured width, height and channel.
            if (width == 0 || height == 0)
            {
                param.width = MvpInitHandle.Width;
                param.height = MvpInitHandle.Height;
                param.channel = MvpInitHandle.Channel;
            }
            else
            {
                param.width = width;
                param.height = height;
                param.channel = channel;
            }
            // These are stored before the create call, so they record the requested size even if
            // creation fails.
            _Width = param.width;
            _Height = param.height;
            _Channel = param.channel;
            // The constructor does not pass this return code on. A zero return only marks the
            // instance as not disposed.
            int ret = SmartPredictApi.mvpSmartPredictCreate(ref smartPredictHandle, param);
            if (ret == 0)
            {
                _IsDisposed = false;
            }
        }

        /// <summary>
        /// 功能：释放资源
        /// </summary>
        public void Dispose()
        {
            // Releases the native resources and then suppresses the finalizer, so finalization
            // does not attempt the same release again.
            mvpSmartPredictRelease();
            GC.SuppressFinalize(this);
        }

        ~SmartPredictTool()
        {
            // Fallback for callers that never call Dispose. The _IsDisposed flag makes a release
            // after Dispose do nothing.
            mvpSmartPredictRelease();
        }

        /// <summary>
        /// 功能：指针初始化
        /// 
        /// 接口说明： 
        /// (1)参数param中的pSmartModel不生效, 可使用mvpSmartPredictSetConfig进行配置 
        /// (2)使用该接口之前请使用mvpInit接口做初始化 
        /// (3)模型文件路径请使用UTF-8编码 
        /// </summary>
        /// <param name="param">通道参数</param>
        private ErrorInfoEnum mvpSmartPredictCreate(MvpSmartPredictChannelParam param)
        {
            // The handle is cleared first, so the library receives a zero handle to fill.
            smartPredictHandle = IntPtr.Zero;
            int retCode = SmartPredictApi.mvpSmartPredictCreate(ref smartPredictHandle, param);
            return (ErrorInfoEnum)retCode;
        }

        /// <summary>
        /// 功能：获取配置参数
        ///
        /// 接口说明:
        /// (1)使用该接口之前请使用mvpInit接口做初始化
        /// </summary>
        /// <param name="param">配置参数</param>
        public ErrorInfoEnum mvpSmartPredictGetConfig(out MvpSmartPredictConfigParam param)
        {
            // Without a channel handle, the out parameter is a default structure and
            // MVP_SYS_ENOMEM is returned without calling the library.
            if (smartPredictHandle == IntPtr.Zero)
            {
                param = new MvpSmartPredictConfigParam();
                return ErrorInfoEnum.MVP_SYS_ENOMEM;
            }
            int retCode = SmartPredictApi.mvpSmartPredictGetConfig(smartPredictHandle, out param);
            return (ErrorInfoEnum)retCode;
        }

        /// <summary>
        /// 功能：设置配置参数
        ///
        /// 接口说明:
        /// (1)使用该接口之前请使用mvpInit接口做初始化
        /// </summary>
        /// <param name="param">配置参数</param>
        public ErrorInfoEnum mvpSmartPredictSetConfig(MvpSmartPredictConfigParam param)
        {
            if (smartPredictHandle == IntPtr.Zero)
            {
                return ErrorInfoEnum.MVP_SYS_ENOMEM;
            }
            // A missing model only prints a console message. The call still goes ahead and sends a
            // zero model pointer.
            if (modelHandle == IntPtr.Zero)
            {
                Console.WriteLine(@"模型数据错误！");
            }
            // Any pSmartModel the caller set is replaced by the model this instance read, so
            // mvpSmartPredictReadModel must run before this call for the model to take effect.
            param.pSmartModel = modelHandle;

            int retCode = SmartPredictApi.mvpSmartPredictSetConfig(smartPredictHandle, ref param);
            return (ErrorInfoEnum)retCode;
        }

        /// <summary>
        /// 功能：智造大脑处理函数
        ///
        /// 接口说明：
        /// (1)使用该接口之前请使用mvpInit、mvpSmartPredictCreate接口做初始化
        ///
        /// 注意事项：
        /// 本接口会操作处理图像的通道类型，处理完成后修改为真实通道类型。
        /// 如原始图像为PF_PLANAR且通道数为3，会修改为PF_PACKED(RGB)。
        /// 用户需要保存图像时，请及时备份。
        /// </summary>
        /// <param name="paramEx">处理参数</param>
        /// <param name="result">返回值</param>
        public ErrorInfoEnum mvpSmartPredictProcess(MvpSmartPredictProcessParamEx paramEx, out MvpSmartPredictProcessResultEx result)
        {
            result = new MvpSmartPredictProcessResultEx();
            // The null image and the missing handle are checked before the lock is taken. Each
            // returns its own error code along with the empty result created above.
            if (paramEx.img == null)
            {
                return ErrorInfoEnum.MVP_ERR_INPUT_NULL_POINTER;
            }
            if (smartPredictHandle == IntPtr.Zero)
            {
                return ErrorInfoEnum.MVP_SYS_ENOMEM;
            }
            lock (internalObject)
            {


                #region 实时更改大小参数
                // Rebuild trigger. Example: current size 1024x768x1 and image 1280x720x1; 1280 >
                // 1024, so the channel is recreated at 1280x720x1. The stored size becomes the
                // image's own size, not the larger of the two, so a later 1024x768 image triggers
                // another rebuild because 768 > 720.
                if (!(_Width >= paramEx.img.Width && _Height >= paramEx.img.Height && _Channel >= paramEx.img.Channel))
                {
                    int ret;
                    MvpSmartPredictConfigParam smartPredictConfigParam;
                    // The old handle's config is read first so that its tuning values (max
                    // objects, thresholds, sliding steps and overlaps, device, sort mode) can be
                    // copied onto the new handle.
                    ret = SmartPredictApi.mvpSmartPredictGetConfig(smartPredictHandle, out smartPredictConfigParam);
                    if (ret != (int)ErrorInfoEnum.MVP_SYS_OK)
                    {
                        return (ErrorInfoEnum)ret;
                    }
                    // Keep the old handle so it can be released only after the new one is fully
                    // configured. Releasing it first would leave no working handle if any later
                    // step fails; on such a failure the new handle is released and the old one
                    // (with its model) is put back.
                    IntPtr oldPtr = smartPredictHandle;
                    this.smartPredictHandle = IntPtr.Zero;
                    MvpSmartPredictChannelParam param = new MvpSmartPredictChannelParam();
                    param.width = paramEx.img.Width;
                    param.height = paramEx.img.Height;
                    param.channel = paramEx.img.Channel;

                    //配置参数
                    ret = SmartPredictApi.mvpSmartPredictCreate(ref smartPredictHandle, param);
                    if (ret != (int)ErrorInfoEnum.MVP_SYS_OK)
                    {
                        // Creation failed. The old handle is put back untouched, so the instance
                        // keeps working at the previous size, and the error is returned.
                        this.smartPredictHandle = oldPtr;
                        return (ErrorInfoEnum)ret;
                    }
                    //布控模型
                    IntPtr oldModel = modelHandle;
                    ret = SmartPredictApi.mvpSmartPredictReadModel(ref modelHandle, tempModelPath);
                    // A positive return is the value later stored as modelLen. Zero or negative
                    // counts as a failure: the new channel is released and the old handle
                    // restored.
                    if (ret <= 0)
                    {
                        SmartPredictApi.mvpSmartPredictRelease(ref smartPredictHandle);
                        this.smartPredictHandle = oldPtr;
                        return (ErrorInfoEnum)ret;
                    }
                    MvpSmartPredictConfigParam cfgParam ;
                    // Starts from the new handle's defaults, then overwrites the model pointer,
                    // the model length and every tuning field saved from the old handle.
                    SmartPredictApi.mvpSmartPredictGetConfig(smartPredictHandle, out cfgParam);
                    cfgParam.pSmartModel = modelHandle;
                    cfgParam.maxObject = smartPredictConfigParam.maxObject;
                    cfgParam.acceptThreshold = smartPredictConfigParam.acceptThreshold;
                    cfgParam.modelLen = ret;
                    cfgParam.nmsThresholdPercent = smartPredictConfigParam.nmsThresholdPercent;
                    cfgParam.xSlidStep = smartPredictConfigParam.xSlidStep;
                    cfgParam.xSlidOverlapPercent = smartPredictConfigParam.xSlidOverlapPercent;
                    cfgParam.ySlidStep = smartPredictConfigParam.ySlidStep;
                    cfgParam.ySlidOverlapPercent = smartPredictConfigParam.ySlidOverlapPercent;
                    cfgParam.deviceId = smartPredictConfigParam.deviceId;
                    cfgParam.sortMode = smartPredictConfigParam.sortMode;
                    ret = SmartPredictApi.mvpSmartPredictSetConfig(smartPredictHandle, ref cfgParam);
                    if (ret != (int)ErrorInfoEnum.MVP_SYS_OK)
                    {
                        SmartPredictApi.mvpSmartPredictRelease(ref smartPredictHandle);
                        SmartPredictApi.mvpSmartPredictFreeModel(ref modelHandle);
                        this.smartPredictHandle = oldPtr;
                        this.modelHandle = oldModel;
                        return (ErrorInfoEnum)ret;
                    }
                    // Only after the new handle is fully configured are the old handle and old
                    // model released and the stored size updated.
                    SmartPredictApi.mvpSmartPredictRelease(ref oldPtr);
                    SmartPredictApi.mvpSmartPredictFreeModel(ref oldModel);
                    _Width = paramEx.img.Width;
                    _Height = paramEx.img.Height;
                    _Channel = paramEx.img.Channel;
                    _IsDisposed = false;
                }
                #endregion

                MvpSmartPredictProcessParam param2 = new MvpSmartPredictProcessParam();
                MvpImageStruct imgInit = new MvpImageStruct();
                 
                ToolInterfaceApi.mvpCreateEmptyImage(ref imgInit);
                MvpImageStruct struc = paramEx.img.GetImageStruct();

                // domainImg is a conversion target cached on the image itself. A channel count of
                // zero means it has not been allocated yet, so an empty image is created once and
                // reused by later calls.
                if (paramEx.img.domainImg.channel == 0)
                {
                    ToolInterfaceApi.mvpCreateEmptyImage(ref paramEx.img.domainImg);
                }
                // Three-channel planar images are converted into the packed domain image before
                // the native call. Every other layout is passed as its own structure.
                if((paramEx.img.PixelFormat == EMvpImgPixelFormat.MVP_IMGPF_PLANAR) && (paramEx.img.channel == 3))
                {
                    ToolInterfaceApi.mvpConvertImagePixelFormat(ref struc, ref paramEx.img.domainImg, 0);
                    imgInit = paramEx.img.domainImg;
                }
                else
                {
                    imgInit = struc;
                }

                // The previous call's block is freed here rather than at the end of this call. The
                // block marshalled now therefore stays allocated until the next process call or
                // release.
                if (imgPtr != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(imgPtr);
                }
                imgPtr = MarshalTool.MarshalStructureToPtr(imgInit);
                param2.img = imgPtr;
                IntPtr tempMaskRoi = IntPtr.Zero;
                IntPtr tempMask = IntPtr.Zero;
                
                // Mask and ROI are marshalled only for 1 to 64 rectangles; a count of 0, or 65 and
                // above, leaves maskRoi as a zero pointer. The rect array always gets 64 slots,
                // and only the first num are copied from the caller.
                if (paramEx.maskRoi.roi.num > 0 && paramEx.maskRoi.roi.num < 65)
                {
                    MvpMaskRoi tempMaskExTemp;
                    tempMaskExTemp = new MvpMaskRoi();
                    tempMaskExTemp.maskRoi.rect = new MvpRect2D32s[64];
                    tempMaskExTemp.maskRoi.num = paramEx.maskRoi.roi.num;
                    for (int i = 0; i < paramEx.maskRoi.roi.num; i++)
                    {
                        if (i < 64)
                        {
                            tempMaskExTemp.maskRoi.rect[i] = paramEx.maskRoi.roi.rect[i];
                        }
                    }
                    // A mask structure is marshalled only if it has a width, a height or a data
                    // pointer. Otherwise the mask field in the ROI block stays zero.
                    if (paramEx.maskRoi.mask.width > 0 ||
                        paramEx.maskRoi.mask.height > 0 ||
                        paramEx.maskRoi.mask.imageData != IntPtr.Zero)
                    {
                        paramEx.maskRoi.mask.reserved = new int[28];
                        tempMask = MarshalTool.MarshalStructureToPtr(paramEx.maskRoi.mask);
                        tempMaskExTemp.mask = tempMask;
                    }
                    tempMaskRoi = MarshalTool.MarshalStructureToPtr(tempMaskExTemp);
                    param2.pGraph = new IntPtr[64];
                }
                param2.maskRoi = tempMaskRoi;
                // The graph pointer array has 64 slots, and each managed graph is marshalled into
                // its own block. paramEx.pGraph can therefore hold at most 64 entries; unused
                // slots stay zero.
                param2.pGraph = new IntPtr[64];
                if (paramEx.pGraph != null)
                {
                    for (int i = 0; i < paramEx.pGraph.Length; i++)
                    {
                        param2.pGraph[i] = MarshalTool.MarshalStructureToPtr(paramEx.pGraph[i]);
                    }
                }
                MvpSmartPredictProcessResult result2;
                int ret2 = SmartPredictApi.mvpSmartPredictProcess(smartPredictHandle, ref param2, out result2);
                // Results are copied only on a zero return. On failure the caller gets the empty
                // result created at entry together with the error code.
                if (ret2 == 0)
                {
                    result.numObject = result2.numObject;
                    result.pIndexImg = new MvpImage();
                    if (result2.pIndexImg != IntPtr.Zero) {
                        // The index image structure is copied out of native memory and wrapped.
                        // Like the other images this class builds from native output, the wrapper
                        // is flagged with isDispose set to true.
                        MvpImageStruct img = (MvpImageStruct)Marshal.PtrToStructure(result2.pIndexImg, typeof(MvpImageStruct));
                        result.pIndexImg.Update(img);
                        result.pIndexImg.isDispose = true;
                    }
                    
                    // numObject property records are read from pObjProp into a managed list, so
                    // the count and the list length match.
                    List<MvpSmartPredictObjProperty> obj = MarshalTool.MarshalPtrToStructArray<MvpSmartPredictObjProperty>(result2.pObjProp, result2.numObject);
                    result.ObjPropertyS = obj;

                    result.resultType = result2.resultType;
                }
                // Cleanup runs whatever the native call returned: first the per-graph blocks, then
                // the mask ROI block and the mask block.
                if (paramEx.pGraph != null)
                {
                    for (int i = 0; i < paramEx.pGraph.Length; i++)
                    {
                        Marshal.FreeHGlobal(param2.pGraph[i]);
                    }
                }
                Marshal.FreeHGlobal(tempMaskRoi);
                Marshal.FreeHGlobal(tempMask);
 

                return (ErrorInfoEnum)ret2;
            }
        }

        /// <summary>
        /// 功能：抽取特征
        ///
        /// 接口说明：
        /// (1)用于特征筛选时对图像抽取特征
        /// (2)用户必须保证图像上分配足够空间存放特征，时空置信度用于存放时空得分
        /// 
        /// 注意事项：
        /// 本接口会操作处理图像的通道类型，处理完成后修改为真实通道类型。
        /// 如原始图像为PF_PLANAR且通道数为3，会修改为PF_PACKED(RGB)。
        /// 用户需要保存图像时，请及时备份。
        /// </summary>
        /// <param name="param">特征筛选参数</param>
        /// <returns></returns>
        public ErrorInfoEnum mvpSmartPredictExtractFeature(ref MvpSmartPredictExtractFeatureParamEx param)
        {
            int ret = 0;
            #region 实时更改大小参数
            // Same rebuild-on-larger-image sequence as in mvpSmartPredictProcess, with the same
            // steps to put the old handle and model back on failure. The same size rule applies,
            // so a shorter image lowers the stored height.
            if (!(_Width >= param.img.Width && _Height >= param.img.Height && _Channel >= param.img.Channel))
            {
                
                MvpSmartPredictConfigParam smartPredictConfigParam;
                ret = SmartPredictApi.mvpSmartPredictGetConfig(smartPredictHandle, out smartPredictConfigParam);
                if (ret != (int)ErrorInfoEnum.MVP_SYS_OK)
                {
                    return (ErrorInfoEnum)ret;
                }
                IntPtr oldPtr = smartPredictHandle;
                this.smartPredictHandle = IntPtr.Zero;
                MvpSmartPredictChannelParam param1 = new MvpSmartPredictChannelParam();
                param1.width = param.img.Width;
                param1.height = param.img.Height;
                param1.channel = param.img.Channel;

                //配置参数
                ret = SmartPredictApi.mvpSmartPredictCreate(ref smartPredictHandle, param1);
                if (ret != (int)ErrorInfoEnum.MVP_SYS_OK)
                {
                    this.smartPredictHandle = oldPtr;
                    return (ErrorInfoEnum)ret;
                }
                //布控模型
                IntPtr oldModel = modelHandle;
                ret = SmartPredictApi.mvpSmartPredictReadModel(ref modelHandle, tempModelPath);
                if (ret <= 0)
                {
                    SmartPredictApi.mvpSmartPredictRelease(ref smartPredictHandle);
                    this.smartPredictHandle = oldPtr;
                    return (ErrorInfoEnum)ret;
                }
                MvpSmartPredictConfigParam cfgParam;
                SmartPredictApi.mvpSmartPredictGetConfig(smartPredictHandle, out cfgParam);
                cfgParam.pSmartModel = modelHandle;
                cfgParam.maxObject = smartPredictConfigParam.maxObject;
                cfgParam.acceptThreshold = smartPredictConfigParam.acceptThreshold;
                cfgParam.modelLen = ret;
                cfgParam.nmsThresholdPercent = smartPredictConfigParam.nmsThresholdPercent;
                cfgParam.xSlidStep = smartPredictConfigParam.xSlidStep;
                cfgParam.xSlidOverlapPercent = smartPredictConfigParam.xSlidOverlapPercent;
                cfgParam.ySlidStep = smartPredictConfigParam.ySlidStep;
                cfgParam.ySlidOverlapPercent = smartPredictConfigParam.ySlidOverlapPercent;
                cfgParam.deviceId = smartPredictConfigParam.deviceId;
                cfgParam.sortMode = smartPredictConfigParam.sortMode;
                ret = SmartPredictApi.mvpSmartPredictSetConfig(smartPredictHandle, ref cfgParam);
                if (ret != (int)ErrorInfoEnum.MVP_SYS_OK)
                {
                    SmartPredictApi.mvpSmartPredictRelease(ref smartPredictHandle);
                    SmartPredictApi.mvpSmartPredictFreeModel(ref modelHandle);
                    this.smartPredictHandle = oldPtr;
                    this.modelHandle = oldModel;
                    return (ErrorInfoEnum)ret;
                }

                SmartPredictApi.mvpSmartPredictRelease(ref oldPtr);
                SmartPredictApi.mvpSmartPredictFreeModel(ref oldModel);
                _Width = param.img.Width;
                _Height = param.img.Height;
                _Channel = param.img.Channel;
                _IsDisposed = false;
            }
            #endregion

            MvpSmartPredictExtractFeatureParam param2 = new MvpSmartPredictExtractFeatureParam();
            MvpImageStruct imgInit = new MvpImageStruct();
            ToolInterfaceApi.mvpCreateEmptyImage(ref imgInit);
            MvpImageStruct struc = param.img.GetImageStruct();
            int isYuv;
            isYuv = -1;
            // mvpJudgeImageInfo writes a flag into isYuv. A value of 1 sends the image structure
            // as is, and 0 builds the domain image from it through mvpGetDomainImage. Any other
            // value, including the preset -1 if it is left unchanged, sends the empty image
            // created above.
            ToolInterfaceApi.mvpJudgeImageInfo(ref struc, out isYuv, 0, 4, 0);
            if ( isYuv == 1)
            {
                imgInit = param.img.GetImageStruct();
            }
            else if(isYuv == 0)
            {
                if (param.img.domainImg.channel == 0)
                {
                    ToolInterfaceApi.mvpCreateEmptyImage(ref param.img.domainImg);
                }
                ToolInterfaceApi.mvpGetDomainImage(ref struc, ref param.img.domainImg, 4, 0);
                imgInit = param.img.domainImg;
            }
            param2.img = MarshalTool.MarshalStructureToPtr(imgInit);
            param2.featureKey = param.featureKey;
            // featureVal is sent as a fixed 256-byte buffer. The string is encoded with the
            // platform default encoding and copied in, and the remaining bytes stay zero. An
            // encoded string longer than 256 bytes makes the copy loop throw.
            param2.featureVal = new byte[256];
            param2.reserve = new int[30];
            byte[] bs = Encoding.Default.GetBytes(param.featureVal);
            for (int i = 0; i < bs.Length; i++)
            {
                param2.featureVal[i] = bs[i];
            }
            param.reserve = param2.reserve;
            // The marshalled image block is freed right after the native call, whatever the
            // result.
            ret = SmartPredictApi.mvpSmartPredictExtractFeature(smartPredictHandle, ref param2);
            Marshal.FreeHGlobal(param2.img);
            return (ErrorInfoEnum)ret;
        }

        /// <summary>
        /// 功能：获取版本号
        /// 接口说明:
        /// (1)版本号变更规则: 大版本更改代表接口有不兼容变更; 中版本更改代表接口有兼容新增; 小版本号更改代表修改Bug
        /// </summary>
        /// <param name="version">版本号</param>
        public ErrorInfoEnum mvpSmartPredictGetVersion(out string version)
        {
            IntPtr ptr = IntPtr.Zero;
            // The returned pointer is read byte by byte up to the first zero byte, then decoded as
            // UTF-8. For example, the bytes of "1.2.3" followed by a zero give the string "1.2.3".
            int retCode = SmartPredictApi.mvpSmartPredictGetVersion(ref ptr);
            int i = 0;
            List<byte> vs = new List<byte>();
            //Read byte[] From IntPtr
            while (true)
            {
                byte s = Marshal.ReadByte(ptr, i);
                if (s != 0)
                {
                    vs.Add(s);
                    i++;
                }
                else
                {
                    break;
                }
            }
            version = Encoding.UTF8.GetString(vs.ToArray(), 0, vs.Count());
            return (ErrorInfoEnum)retCode;
        }

        /// <summary>
        /// 功能：智能预测释放
        /// </summary>
        private ErrorInfoEnum mvpSmartPredictRelease()
        {
            int ret = 0;
            // Once disposed, this does nothing and returns 0 cast to the enum. A live instance
            // with a zero handle returns MVP_SYS_ENOMEM and stays marked live. Otherwise the image
            // block is freed first, then the handle is released and the flag set.
            if (!_IsDisposed)
            {
                if (smartPredictHandle != IntPtr.Zero)
                {
                    if (this.imgPtr != IntPtr.Zero)
                    {
                        Marshal.FreeHGlobal(imgPtr);
                        imgPtr = IntPtr.Zero;
                    }
                    ret = SmartPredictApi.mvpSmartPredictRelease(ref smartPredictHandle);
                    _IsDisposed = true;
                    smartPredictHandle = IntPtr.Zero;
                }
                else
                {
                    return ErrorInfoEnum.MVP_SYS_ENOMEM;
                }
            }
            return (ErrorInfoEnum)ret;
        }
        #region 文件.

        /// <summary>
        /// (新增)功能：读取模型文件
        /// 
        /// 模型文件必须包含__detect__任务的ROI, 否则启动智造大脑失败
        ///
        /// 接口说明:
        /// (1) 占内存较大, 使用完后请使用MVP_SmartPredict_FreeModel及时释放内存
        /// </summary>
        /// <param name="modelPath">//模型文件路径</param>
        public int mvpSmartPredictReadModel(string modelPath)
        {
            // The native call returns a positive value on success, which the resize path stores as
            // modelLen. Only then is the path remembered for later rebuilds; a failed read keeps
            // the previous path.
            int retOK = SmartPredictApi.mvpSmartPredictReadModel(ref modelHandle, modelPath);
            if (retOK > 0)
            {
                tempModelPath = modelPath;
            }
            return retOK;        
        }

        /// <summary>
        /// (新增)功能：读取特征模型文件
        /// </summary>
        /// <param name="featureModelPath">特征模型文件路径</param>
        public int mvpSmartPredictReadFeatureModel(string featureModelPath)
        {
            // Passes the channel handle and the native return code straight through, with no
            // zero-handle check.
            int ret = SmartPredictApi.mvpSmartPredictReadFeatureModel(smartPredictHandle, featureModelPath);
            return ret;
        }

        /// <summary>
        /// 功能：新模型部署
        /// </summary>
        /// <param name="srcModelPath">原始模型存放文件夹</param>
        /// <param name="dstModelPath">目标模型存放文件夹,默认使用配置文件中的路径</param>
        public int mvpSmartPredictDeployModel(string srcModelPath, string dstModelPath)
        {
            // Uses no handle of this instance and only forwards the two folder paths.
            int ret = SmartPredictApi.mvpSmartPredictDeployModel(srcModelPath, dstModelPath);
            return ret;
        }

        /// <summary>
        /// (新增)功能：特征模型训练
        /// </summary>
        /// <param name="featureModelPath">特征模型文件路径</param>
        public int mvpSmartPredictTrain(string featureModelPath)
        {
            // Like the feature-model read and write wrappers, this passes the handle and return
            // code through unchanged.
            int ret = SmartPredictApi.mvpSmartPredictTrain(smartPredictHandle, featureModelPath);
            return ret;
        }

        /// <summary>
        /// (新增)功能：获取设备信息
        /// 
        /// 接口说明：
        /// (1) 该接口支持windows、linux平台序列化
        ///
        /// 注意事项：
        /// (1) 限制最大GPU数为32，若电脑GPU大于32个，本接口只返回用于智造大脑加速的32个信息（可能出现默认的小于32个的情况）
        /// </summary>
        /// <param name="device">设备信息</param>
        public int mvpSmartPredictGetDeviceInfo(out MvpSmartPredictDeviceInfoEx device)
        {
            MvpSmartPredictDeviceInfo deviceActual = new MvpSmartPredictDeviceInfo();
            device = new MvpSmartPredictDeviceInfoEx();
            // The managed GPU list gets 32 slots, and the first num entries are copied, with names
            // decoded from bytes using the platform default encoding. A num above 32 would index
            // past that array.
            int ret = SmartPredictApi.mvpSmartPredictGetDeviceInfo(smartPredictHandle, out deviceActual);
            device.cudaVersion = deviceActual.cudaVersion;
            device.driverVersion = deviceActual.driverVersion;
            device.deviceIntel = deviceActual.deviceIntel;
            device.deviceNvidia.num = deviceActual.deviceNvidia.num;
            device.deviceNvidia.NGraphics = new MvpSmartPredictNvidiaMessageEx[32];
            for (int i = 0; i < device.deviceNvidia.num; i++)
            {
                device.deviceNvidia.NGraphics[i].gpuID = deviceActual.deviceNvidia.NGraphics[i].gpuID;
                device.deviceNvidia.NGraphics[i].name = System.Text.Encoding.Default.GetString(deviceActual.deviceNvidia.NGraphics[i].name);
                device.deviceNvidia.NGraphics[i].memoryUsed = deviceActual.deviceNvidia.NGraphics[i].memoryUsed;
                device.deviceNvidia.NGraphics[i].memoryTotal = deviceActual.deviceNvidia.NGraphics[i].memoryTotal;
                device.deviceNvidia.NGraphics[i].reserved = deviceActual.deviceNvidia.NGraphics[i].reserved;
            }
            device.reserved = deviceActual.reserved;
            return ret;
        }

        /// <summary>
        /// (新增)功能：写入特征模型文件
        /// </summary>
        /// <param name="featureModelPath">特征模型文件路径</param>
        public int mvpSmartPredictWriteFeatureModel(string featureModelPath)
        {
            int ret = SmartPredictApi.mvpSmartPredictWriteFeatureModel(smartPredictHandle, featureModelPath);
            return ret;
        }
        #endregion
        /// <summary>
        /// (新增)功能：释放模型占据的内存
        /// </summary>
        public ErrorInfoEnum mvpSmartPredictFreeModel()
        {
            // With no model loaded, this returns success without calling the library.
            if (modelHandle == IntPtr.Zero)
            {
                return ErrorInfoEnum.MVP_SYS_OK;
            }
            int retOK = SmartPredictApi.mvpSmartPredictFreeModel(ref modelHandle);
            return (ErrorInfoEnum)retOK;
        }

        /// <summary>
        /// (新增)功能：根据四个点获取矩形顶点
        /// </summary>
        /// <param name="rect"></param>
        /// <param name="pts"></param>
        public ErrorInfoEnum mvpSmartPredictGetRectangleVertex(MvpRectangle rect, ref MvpPoint[] pts)
        {
            // rect is marshalled into a temporary block that is freed after the call. pts is
            // passed by reference to its first element, so the library writes the vertices into
            // the caller's array, which must be non-empty.
            IntPtr rectPtr = MarshalTool.MarshalStructureToPtr(rect);
            MarshalTool.MarshalStructArrayToPtr(pts, pts.Length);
            int ret = SmartPredictApi.mvpSmartPredictGetRectangleVertex(rectPtr, ref pts[0]);
            Marshal.FreeHGlobal(rectPtr);
            return (ErrorInfoEnum)ret;
        }

        /// <summary>
        /// (新增)功能：获取标签对应颜色
        /// 
        /// 接口说明：
        /// (1) 使用该接口之前请使用mvpInit、mvpSmartPredictCreate、mvpSmartPredictReadModel接口做初始化
        /// </summary>
        /// <param name="num">索引值</param>
        /// <param name="color">颜色</param>
        public ErrorInfoEnum mvpSmartPredictGetLabelColor(int num, out List<MvpColor> color)
        {
            color = new List<MvpColor>();
            if (smartPredictHandle == IntPtr.Zero)
            {
                return ErrorInfoEnum.MVP_SYS_ENOMEM;
            }
            IntPtr outColor = IntPtr.Zero;
            // On a zero return, num colors are read from the returned pointer; num is both the
            // index argument and the count read, so 3 yields a list of three colors.
            int ret = SmartPredictApi.mvpSmartPredictGetLabelColor(smartPredictHandle, num, ref outColor);
            if (ret == 0)
            {
                List<MvpColor> colorTemp = MarshalTool.MarshalPtrToStructArray<MvpColor>(outColor, num);
                color.AddRange(colorTemp);
            }
            return (ErrorInfoEnum)ret;
        }

        /// <summary>
        /// (新增)功能：获取分割类型输出的伪彩色图
        /// 
        /// 接口说明：
        /// (1) 使用该接口之前请使用mvpInit、mvpSmartPredictCreate、mvpSmartPredictReadModel接口做初始化
        /// </summary>
        /// <param name="segImage">伪彩色图</param>
        public ErrorInfoEnum mvpSmartPredictGetSegmentColorImg(out MvpImage segImage)
        {
            segImage = new MvpImage();
            if (smartPredictHandle == IntPtr.Zero)
            {
                return ErrorInfoEnum.MVP_SYS_ENOMEM;
            }
            MvpImageStruct outSegImage;
            // The wrapper is updated from the returned structure whatever the return code.
            int ret = SmartPredictApi.mvpSmartPredictGetSegmentColorImg(smartPredictHandle, out outSegImage);
            segImage.Update(outSegImage);
            segImage.isDispose = true;
            GC.KeepAlive(segImage);
            return (ErrorInfoEnum)ret;
        }

        /// <summary>
        /// (新增)功能：获取上一次智能预测处理的json结果
        /// 
        /// 接口说明：
        /// (1) 使用该接口之前请使用mvpInit、mvpSmartPredictCreate接口做初始化
        /// </summary>
        /// <param name="jsonString">上一次智能预测处理的json结果</param>
        public ErrorInfoEnum mvpSmartPredictResult2Json(out string jsonString)
        {
            jsonString = "";
            if (smartPredictHandle == IntPtr.Zero)
            {
                return ErrorInfoEnum.MVP_SYS_ENOMEM;
            } 
            IntPtr ptrStr = IntPtr.Zero;
            int ret = SmartPredictApi.mvpSmartPredictResult2Json(smartPredictHandle, out ptrStr);
            // The pointer the library returns is read as a UTF-8 string; on a zero handle the out
            // string stays empty.
            jsonString = MarshalTool.PtrToStringUtf8(ptrStr);
            return (ErrorInfoEnum)ret;
        }


        /// <summary>
        /// 功能保存json数据到文件
        /// </summary>
        /// <param name="jsonString">json数据</param>
        /// <param name="path">保存路径</param>
        public void mvpSaveJson(string jsonString, string path)
        {
            // Creates or overwrites the file at path. WriteLine adds a line terminator after the
            // text.
            StreamWriter w = File.CreateText(path);
            w.WriteLine(jsonString);
            w.Close();
        }

        /// <summary>
        /// 功能：拿到json类型的一次样例，避免json二次解析耗时过大
        /// </summary>
        private void mvpJsonInit()
        {
            String jsonStr = "{ \"aa\":\"1\"}";
            MvpJsonInit jsonInit = new MvpJsonInit();
            // The deserialized object is not used; only running the deserializer once matters.
            jsonInit = JsonConvert.DeserializeObject<MvpJsonInit>(jsonStr);
        }

        /// <summary>
        /// 功能：解析json的MvpJsonString
        /// </summary>
        /// <param name="jsonString">json数据</param>
        /// <param name="json">接收参数的MvpJsonString</param>
        public void mvpUntieJsonGetBasicInfo(string jsonString, out MvpJsonString json)
        {
            json = new MvpJsonString();
            // Null or empty input yields a default MvpJsonString instead of null.
            if (jsonString != null && !jsonString.Equals(""))
            {
                json = JsonConvert.DeserializeObject<MvpJsonString>(jsonString);
            }
        }


        /// <summary>
        /// 功能：解析json的MvpJsonSegment
        /// </summary>
        /// <param name="jsonString">json数据</param>
        /// <param name="jsonSegment">接收参数的MvpJsonSegment[]</param>
        public void mvpUntieJsonSegment(string jsonString, out MvpJsonSegment[] jsonSegment)
        {
            jsonSegment = new MvpJsonSegment[0];
            if (jsonString != null && !jsonString.Equals(""))
            {
                // Expected layout: "label number" holds the count, and "labels" holds entries
                // named label0, label1 and so on. With a count of 2, the loop reads label0 and
                // label1, turns each back into text and deserializes it. Null or empty input, or a
                // count of 0, gives an empty array.
                JObject jo = (JObject)JObject.Parse(jsonString);
                int num = int.Parse(jo["label number"].ToString());
                if (num != 0)
                {
                    string[] label = new string[num];
                    jsonSegment = new MvpJsonSegment[num];
                    for (int i = 0; i < num; i++)
                    {
                        label[i] = jo["labels"]["label" + i].ToString();
                        jsonSegment[i] = JsonConvert.DeserializeObject<MvpJsonSegment>(label[i]);
                    }
                }
            }
        }

        /// <summary>
        /// 功能：解析json的MvpJsonDetect
        /// </summary>
        /// <param name="jsonString">json数据</param>
        /// <param name="jsonDetect">接收参数的MvpJsonDetect[]</param>
        public void mvpUntieJsonDetect(string jsonString, out MvpJsonDetect[] jsonDetect)
        {
            jsonDetect = new MvpJsonDetect[0];
            if (jsonString != null && !jsonString.Equals(""))
            {
                // Same layout and loop as mvpUntieJsonSegment, with each labelN entry deserialized
                // as MvpJsonDetect.
                JObject jo = (JObject)JObject.Parse(jsonString);
                int num = int.Parse(jo["label number"].ToString());
                if (num != 0)
                {
                    string[] label = new string[num];
                    jsonDetect = new MvpJsonDetect[num];
                    for (int i = 0; i < num; i++)
                    {
                        label[i] = jo["labels"]["label" + i].ToString();
                        jsonDetect[i] = JsonConvert.DeserializeObject<MvpJsonDetect>(label[i]);
                    }
                }
            }
        }


        /// <summary>
        /// 功能：解析json的MvpJsonClassify
        /// </summary>
        /// <param name="jsonString">json数据</param>
        /// <param name="jsonClassify">接收参数的MvpJsonClassify[]</param>
        public void mvpUntieJsonClassify(string jsonString, out MvpJsonClassify[] jsonClassify)
        {
            jsonClassify = new MvpJsonClassify[0];
            if (jsonString != null && !jsonString.Equals(""))
            {
                // Same layout and loop as mvpUntieJsonSegment, with each labelN entry deserialized
                // as MvpJsonClassify.
                JObject jo = (JObject)JObject.Parse(jsonString);
                int num = int.Parse(jo["label number"].ToString());
                if (num != 0)
                {
                    string[] label = new string[num];
                    jsonClassify = new MvpJsonClassify[num];
                    for (int i = 0; i < num; i++)
                    {
                        label[i] = jo["labels"]["label" + i].ToString();
                        jsonClassify[i] = JsonConvert.DeserializeObject<MvpJsonClassify>(label[i]);
                    }
                }
            }
        }

        /// <summary>
        /// 功能：解析json的MvpJsonOCR
        /// </summary>
        /// <param name="jsonString">json数据</param>
        /// <param name="jsonOCR">接收参数的MvpJsonOCR[]</param>
        public void mvpUntieJsonOCR(string jsonString, out MvpJsonOCR[] jsonOCR)
        {
            jsonOCR = new MvpJsonOCR[0];
            if (jsonString != null && !jsonString.Equals(""))
            {
                // Same layout and loop as mvpUntieJsonSegment, with each labelN entry deserialized
                // as MvpJsonOCR.
                JObject jo = (JObject)JObject.Parse(jsonString);
                int num = int.Parse(jo["label number"].ToString());
                if (num != 0)
                {
                    string[] label = new string[num];
                    jsonOCR = new MvpJsonOCR[num];
                    for (int i = 0; i < num; i++)
                    {
                        label[i] = jo["labels"]["label" + i].ToString();
                        jsonOCR[i] = JsonConvert.DeserializeObject<MvpJsonOCR>(label[i]);
                    }
                }
            }
        }

        /// <summary>
        /// (新增)功能：获得指定网络中间层的输出结果
        /// 
        /// 接口说明：
        /// (1) 使用该接口之前请使用mvpInit、mvpSmartPredictCreate、mvpSmartPredictReadModel接口做初始化
        /// (2) 支持的网络中间层请参考配置文档的说明
        /// 接口注意：
        /// (1) 请注意指定的网络层是否存在以及所需要的智造大脑的类型，举例为pTail是tail的前一层。
        /// </summary>
        /// <param name="layerName">网络层的名称</param>
        /// <param name="outPutData">网络层输出的数据</param>
        /// <param name="outshape">网络层数据的长</param>
        private ErrorInfoEnum mvpSmartPredictGetLayerMaps(string layerName, out double[] outPutData,  out int outshape)
        {
            outPutData = new double[0];
            outshape = 0;
            if (smartPredictHandle == IntPtr.Zero)
            {
                return ErrorInfoEnum.MVP_SYS_ENOMEM;
            }
            IntPtr tailData = IntPtr.Zero;
            // On success, outshape is the number of doubles read from the returned pointer into
            // outPutData.
            int ret = SmartPredictApi.mvpSmartPredictGetLayerMaps(smartPredictHandle, layerName, out tailData, out outshape);
            if (ret == 0)
            {
                outPutData = new double[outshape];
                outPutData = MarshalTool.MarshalPtrToStructArray<double>(tailData, outshape).ToArray();
            }
            return (ErrorInfoEnum)ret;
        }

        /// <summary>
        /// (新增)功能：获取智造大脑的外部检测结果
        /// 
        /// 接口说明：
        /// (1) 使用该接口之前请使用mvpInit、mvpSmartPredictCreate、mvpSmartPredictReadModel(需要确认读入的模型是否支持外部检测)接口做初始化
        /// </summary>
        /// <param name="externelParam">智造大脑的外部检测参数</param>
        /// <param name="externelRes">智造大脑的外部检测结果</param>
        public ErrorInfoEnum mvpSmartPredictGetExternelResult(MvpSmartPredictExternelParamEx externelParam, out MvpSmartPredictExternelResultsEx externelRes)
        {
            MvpSmartPredictExternelParam nativeParam;
            nativeParam = new MvpSmartPredictExternelParam();
            nativeParam.reserve = new int[24];
            externelRes = new MvpSmartPredictExternelResultsEx();
            MvpImageStruct srcImgStruct = externelParam.srcImg.GetImageStruct();
            // The source image structure is marshalled into a temporary block that is freed right
            // after the native call, before any results are read.
            nativeParam.srcImg = MarshalTool.MarshalStructureToPtr(srcImgStruct);
            nativeParam.mode = externelParam.mode;
            nativeParam.lrOffset = externelParam.lrOffset;
            nativeParam.tbOffset = externelParam.tbOffset;
            nativeParam.expandRatio = externelParam.expandRatio;
            nativeParam.minArea = externelParam.minArea;
            nativeParam.cropMinHeight = externelParam.cropMinHeight;
            nativeParam.cropMinWidth = externelParam.cropMinWidth;
            MvpSmartPredictExternelResults nativeResults;
            nativeResults = new MvpSmartPredictExternelResults();
            int ret = SmartPredictApi.mvpSmartPredictGetExternelResult(smartPredictHandle, ref nativeParam, out nativeResults);
            Marshal.FreeHGlobal(nativeParam.srcImg);
            externelRes.defectNum = nativeResults.defectNum;
            // Each defect is expanded into managed form: contours holds ptNum points, contourNum
            // and contoursType each hold nContour ints, and the mask is copied from the image
            // structure at its pointer.
            List<MvpSmartPredictExternelResult> defectList = MarshalTool.MarshalPtrToStructArray<MvpSmartPredictExternelResult>(nativeResults.defects, nativeResults.defectNum);
            externelRes.defects = new List<MvpSmartPredictExternelResultEx>();
            for (int i = 0; i < nativeResults.defectNum; i++)
            {
                MvpSmartPredictExternelResultEx defectEx;
                defectEx = new MvpSmartPredictExternelResultEx();
                defectEx.clsIndex = defectList[i].clsIndex;
                defectEx.bbox = defectList[i].bbox;
                defectEx.ptNum = defectList[i].ptNum;
                defectEx.contours = MarshalTool.MarshalPtrToStructArray<MvpPoint2D16s>(defectList[i].contours, defectList[i].ptNum);
                defectEx.area = defectList[i].area;
                defectEx.len = defectList[i].len;
                defectEx.width = defectList[i].width;
                defectEx.minGray = defectList[i].minGray;
                defectEx.maxGray = defectList[i].maxGray;
                defectEx.meanGray = defectList[i].meanGray;
                defectEx.diffGray = defectList[i].diffGray;
                MvpImageStruct maskStruct = MarshalTool.MarshalPtrToStruct<MvpImageStruct>(defectList[i].mask);
                defectEx.mask = new MvpImage();
                defectEx.mask.Update(maskStruct);
                defectEx.mask.isDispose = true;
                defectEx.score = defectList[i].score;
                defectEx.nContour = defectList[i].nContour;
                defectEx.contourNum = MarshalTool.MarshalPtrToStructArray<int>(defectList[i].contourNum, defectList[i].nContour);
                defectEx.contoursType = MarshalTool.MarshalPtrToStructArray<int>(defectList[i].contoursType, defectList[i].nContour);
                externelRes.defects.Add(defectEx);
            }
            return (ErrorInfoEnum)ret;

        }

        /// <summary>
        /// (新增)功能：获取智造大脑的标签
        /// 
        /// 接口说明：
        /// (1) 使用该接口之前请使用mvpInit、mvpSmartPredictCreate、mvpSmartPredictReadModel接口做初始化
        /// (2) 使用之后请使用mvpSmartPredictFreeModel接口，否则会导致内存泄漏
        /// </summary>
        /// <param name="labelName">智造大脑的标签数组，为索引类标签，无意义</param>
        public ErrorInfoEnum mvpSmartPredictGetLabelName(out string[] labelName)
        {
            labelName = new string[0];
            if (smartPredictHandle == IntPtr.Zero)
            {
                return ErrorInfoEnum.MVP_SYS_ENOMEM;
            }
            IntPtr ptr = IntPtr.Zero;
            int ret = SmartPredictApi.mvpSmartPredictGetLabelName(smartPredictHandle, out ptr);
            // The return value is the label count, so it is used as the array length. A negative
            // value is an error code and yields no names; a count is reported as success.
            IntPtr[] namePtrs = MarshalTool.MarshalPtrToStructArray<IntPtr>(ptr, ret).ToArray();
            if (ret >= 0)
            {
                labelName = new string[ret];
                for (int i = 0; i < ret; i++)
                {
                    // Each label pointer is read as an ANSI string, in the order the library
                    // returned them.
                    labelName[i] = Marshal.PtrToStringAnsi(namePtrs[i]);
                }
                return ErrorInfoEnum.MVP_SYS_OK;
            }
            return (ErrorInfoEnum)ret;


        }

        /// <summary>
        /// (新增)功能：获取智造大脑的模型信息
        /// 
        /// 接口说明：
        /// (1) 使用该接口之前请使用mvpInit、mvpSmartPredictCreate、mvpSmartPredictReadModel接口做初始化 
        /// </summary>
        /// <param name="modelInfo">智造大脑的模型信息</param>
        public ErrorInfoEnum mvpSmartPredictGetModelInfo(out MvpSmartPredictModelsInfoEx modelInfo)
        {
            modelInfo = new MvpSmartPredictModelsInfoEx();
            MvpSmartPredictModelsInfo nativeInfo;
            nativeInfo = new MvpSmartPredictModelsInfo();
            // The native info gets 16 model slots, and only the first num are copied. Each model's
            // label names come from its own pointer array of labelNum ANSI strings.
            nativeInfo.modelsInfo = new MvpSmartPredictModelInfo[16];
            nativeInfo.isNeedCalMem = 1;
            int ret = SmartPredictApi.mvpSmartPredictGetModelInfo(modelHandle, ref nativeInfo);
            modelInfo.modelsInfo = new MvpSmartPredictModelInfoEx[nativeInfo.num];
            for (int i = 0; i < nativeInfo.num; i++)
            {
                modelInfo.modelsInfo[i].tasktype = nativeInfo.modelsInfo[i].tasktype;
                modelInfo.modelsInfo[i].xSlidStep = nativeInfo.modelsInfo[i].xSlidStep;
                modelInfo.modelsInfo[i].ySlidStep = nativeInfo.modelsInfo[i].ySlidStep;
                modelInfo.modelsInfo[i].xSlidOverlapPercent = nativeInfo.modelsInfo[i].xSlidOverlapPercent;
                modelInfo.modelsInfo[i].ySlidOverlapPercent = nativeInfo.modelsInfo[i].ySlidOverlapPercent;
                modelInfo.modelsInfo[i].labelNum = nativeInfo.modelsInfo[i].labelNum;
                modelInfo.modelsInfo[i].reserved = nativeInfo.modelsInfo[i].reserved;
                modelInfo.modelsInfo[i].labelName = new List<string>();
                IntPtr[] namePtrs = MarshalTool.MarshalPtrToStructArray<IntPtr>(nativeInfo.modelsInfo[i].labelName, nativeInfo.modelsInfo[i].labelNum).ToArray();
                for (int j = 0; j < nativeInfo.modelsInfo[i].labelNum; j++)
                {
                    string s = Marshal.PtrToStringAnsi(namePtrs[j]);
                    modelInfo.modelsInfo[i].labelName.Add(s);
                }
            }
            // Label strings are copied into managed lists before the native model info is freed.
            // Reading them after this call would touch released memory. A failed read keeps its
            // own error code.
            int freeRet = SmartPredictApi.mvpSmartPredictFreeModelInfo(ref nativeInfo);
            return (ErrorInfoEnum)(ret != 0 ? ret : freeRet);

        }

        /// <summary>
        /// (新增)功能：将pythonNet python端传输的二进制图像数据转化为MvpImage类
        /// 接口注意：
        /// (1) width代表宽度 height代表高度 channel代表通道 
        /// </summary>
        /// <param name="bitImg">pythonNet python端传输的二进制图像数据</param>
        /// <param name="img">转化后的MvpImage类</param>
        public void mvpBitArrayToPtrImgDate(MvpByteImage bitImg, out MvpImage img)
        {
            // Builds an 8-bit packed image of the given size and copies width*height*channel bytes
            // into it. For example, 4x3 with 3 channels copies 36 bytes, so imgDate must hold at
            // least that many. An empty array leaves the image data uncopied.
            img = new MvpImage(bitImg.width, bitImg.height, EMvpImgDataType.MVP_IMGDTP_U8, bitImg.channel, EMvpImgPixelFormat.MVP_IMGPF_PACKED);
            if (bitImg.imgDate.Length != 0)
            {
                Marshal.Copy(bitImg.imgDate, 0, img.imageData, bitImg.width * bitImg.height * bitImg.channel);
            }
            img.isDispose = false;
        }

        /// <summary>
        /// (新增)功能：释放mvpBitArrayToPtrImgDate申请的二进制图像类指针
        /// 接口注意：
        /// (1) 无需使用，回收python端传到c#的指针。
        /// </summary>
        [Obsolete("不推荐使用")]
        public void freeIntp()
        {
            if (bitPtr != IntPtr.Zero)
            {
                Marshal.FreeHGlobal(bitPtr);
            }
        }


        /// <summary>
        /// （新增）功能：处理需要在python端输出的MvpImage类
        /// </summary>
        /// <param name="mvpimg">需要转化成python下可以直接使用的二进制图像类ByteImage类</param>
        /// <param name="byteImg">python下可以直接使用的二进制图像类ByteImage类</param>
        private MvpByteImage ptrImgToByteImg(MvpImage mvpimg, ref MvpByteImage byteImg)
        {
            // A zero data pointer returns byteImg unchanged. Otherwise width*height*channel bytes
            // are copied whatever the data type, so 640x480 with one channel copies 307200 bytes.
            if (mvpimg.RawDataPtr == IntPtr.Zero)
            {
                return byteImg;
            }
            byteImg.channel = mvpimg.Channel;
            byteImg.dataType = mvpimg.DataType;
            byteImg.width = mvpimg.Width;
            byteImg.height = mvpimg.Height;
            byteImg.imgDate = new byte[byteImg.width * byteImg.height * byteImg.channel];
            Marshal.Copy(mvpimg.RawDataPtr, byteImg.imgDate, 0, byteImg.width * byteImg.height * byteImg.channel);
            return byteImg;
        }
    }
}
