/*
 * Wraps one native OCR channel handle in a disposable object that keeps unmanaged memory away from
 * callers. The constructor creates the channel and mvpOCRSetConfig loads models into it.
 * mvpOCRProcess marshals managed inputs into unmanaged buffers, runs recognition, frees the
 * buffers and converts the native result into managed text and character objects. When an image is
 * larger than the sizes the channel was created for, it rebuilds the channel and copies the
 * current configuration onto the new handle. The raw native result stays in a field, so
 * mvpOCRResult2Json formats the output of the latest mvpOCRProcess call, and Dispose or the
 * finalizer releases the handle.
 */
using MelvaRa.OCR.Params;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using MelvaRa.Common.Params;
using MelvaRa.Common;

namespace MelvaRa.OCR
{
    public class OCRToolEx :IDisposable
    {
        /// <summary>
        /// Native channel handle: set by mvpOCRCreate, swapped for a new one when mvpOCRProcess
        /// rebuilds the channel, and zeroed by mvpOCRRelease.
        /// </summary>
        private IntPtr handle;

        /// <summary>
        /// Set by mvpOCRRelease and cleared by a successful create; Dispose and the finalizer
        /// release only while it is false.
        /// </summary>
        private bool _IsDisposed = false;

        /// <summary>
        /// Image size the current channel was created for; mvpOCRProcess compares each input image
        /// against these three values.
        /// </summary>
        private int _Width;
        private int _Height;
        private int _Channel;

        /// <summary>
        /// Guards mvpOCRProcess, so two process calls on one instance do not interleave a channel
        /// rebuild or their use of the result and cacheIntPtrs fields.
        /// </summary>
        private object internalLockObject = new object();
        private int detModellen;
        private int recModellen;
        /// <summary>
        /// Model handles loaded through mvpOCRReadModel, mapped to their file names; a non-empty
        /// dictionary is what makes mvpOCRProcess copy model data when it rebuilds the channel.
        /// </summary>
        private Dictionary<IntPtr, string> _ModelDic = new Dictionary<IntPtr, string>();
        /// <summary>
        /// OCR结果
        /// </summary>
        private MvpOCRProcessResult result = new MvpOCRProcessResult();
        /// <summary>
        /// Unmanaged graph buffers allocated while one process call is prepared; they are freed and
        /// the list cleared right after the native call.
        /// </summary>
        private List<IntPtr> cacheIntPtrs = new List<IntPtr>();

        private string readOcrPatternStr = "";
        /// <summary>
        /// Fallback for an instance that was never disposed: the native channel is released when
        /// the object is finalized.
        /// </summary>
        ~OCRToolEx() 
        {
            if (!_IsDisposed)
            {
                mvpOCRRelease();
            }
        }

        /// <summary>
        /// 构造函数，必须调用
        /// </summary>
        /// <param name="width">图片宽度(不设置或为0，则默认取初始化设置的尺寸)</param>
        /// <param name="height">图片高度(不设置或为0，则默认取初始化设置的尺寸)</param>
        /// <param name="channel">图片通道(不设置默认为1)</param>
        public OCRToolEx(int width = 0, int height = 0, int channel = 1)
        { 
            MvpOCRChannelParam param = new MvpOCRChannelParam(); 
            // A zero width or height takes all three sizes, channel included, from MvpInitHandle,
            // so the channel argument is ignored then; for example OCRToolEx(0, 480, 3) uses the
            // MvpInitHandle width, height and channel.
            if (width == 0 || height == 0)
            {
                param.imgHeight = MvpInitHandle.Height;
                param.imgWidth = MvpInitHandle.Width;
                param.imgChannel = MvpInitHandle.Channel;
            }
            else
            {
                param.imgHeight = height;
                param.imgWidth = width;
                param.imgChannel = channel;
            }
            // These stored sizes are the threshold that decides in mvpOCRProcess whether the
            // channel has to be recreated.
            this._Width = param.imgWidth;
            this._Height = param.imgHeight;
            this._Channel = param.imgChannel;
            this.mvpOCRCreate(ref param); 
        }

        /// <summary>
        /// 创建运行通道
        /// 需要与其他接口配合使用，包括模型载入、设置通道配置、获取通道信息等操作。
        /// </summary>
        /// <param name="param">创建运行通道时的输入参数</param>
        /// <returns>错误码</returns>
        internal ErrorInfoEnum mvpOCRCreate(ref MvpOCRChannelParam param)
        {
            // The field is zeroed before the native call fills it; the previous handle is not
            // released here, which is why mvpOCRProcess keeps and releases the old one itself.
            handle = IntPtr.Zero;
            int returnError = OCRApi.mvpOCRCreate(ref handle, ref param);
            // _IsDisposed is cleared only on success; a failed create leaves it as it was.
            if (returnError == 0)
            {
                this._IsDisposed = false;
            }
            ErrorInfoEnum result = (ErrorInfoEnum)returnError;
            return result;
        }

        /// <summary>
        /// 设置通道配置
        /// 要求在初始化后根据运行的具体环境设置配置，包括模型配置等
        /// </summary>
        /// <param name="param">设置通道配置</param>
        /// <returns></returns>
        public ErrorInfoEnum mvpOCRSetConfig(ref MvpOCRConfigParam param)
        {
            // Model data that is absent while its length is non-zero is rejected before anything
            // reaches the native side.
            if (param.modelTextDetData == IntPtr.Zero && param.modelLenTextDet != 0)
            {
                return ErrorInfoEnum.MVP_OCR_ERR_SET_MODEL;
            }
            if (param.modelTextRecData == IntPtr.Zero && param.modelLenTextRec != 0)
            {
                return ErrorInfoEnum.MVP_OCR_ERR_SET_MODEL;
            }
          
            // gpuId is normalised to a 16-entry array: given ids are copied to the front and the
            // rest stay zero, so {1, 3} becomes 1, 3 and fourteen zeros, and a null or empty array
            // becomes all zeros.
            int[] array = new int[16];
            if (param.gpuId != null && param.gpuId.Length != 0)
            {
                for (int index = 0; index < param.gpuId.Length; index++)
                {
                    array[index] = param.gpuId[index];
                }
            }
            param.gpuId = array;
            this.detModellen = param.modelLenTextDet;
            this.recModellen = param.modelLenTextRec;
            if (param.modelTextDetData == IntPtr.Zero && param.modelLenTextDet > 0 || (param.modelTextRecData == IntPtr.Zero && param.modelLenTextRec > 0))
            {
                return ErrorInfoEnum.MVP_OCR_ERR_SET_MODEL;
            }
            if (param.modelLenTextRec < 0)
            {
                return ErrorInfoEnum.MVP_OCR_ERR_SET_MODEL;
            }
            int returnError = OCRApi.mvpOCRSetConfig(handle, ref param);
            ErrorInfoEnum result = (ErrorInfoEnum)returnError;
            // The native invalid-model code is reported as the same set-model error the argument
            // checks return, so callers see one code for any model problem.
            if (result == ErrorInfoEnum.MVP_SMARTDLXPRED_ERR_MODEL_INVALID)
            {
                result = ErrorInfoEnum.MVP_OCR_ERR_SET_MODEL;
            }
            return result;
        }

        /// <summary>
        /// 获取通道配置
        /// </summary>
        /// <param name="param">获取通道配置</param>
        /// <returns></returns>
        public ErrorInfoEnum mvpOCRGetConfig(ref MvpOCRConfigParam param)
        {
            int returnError = OCRApi.mvpOCRGetConfig(handle,ref param);
            ErrorInfoEnum result = (ErrorInfoEnum)returnError;
            return result;
        }

        /// <summary>
        /// 获取调试信息
        /// </summary>
        /// <param name="paramEx">调试信息</param>
        /// <returns></returns>
        public ErrorInfoEnum mvpOCRGetDebug(ref MvpOCRDebugParamEx paramEx)
        {
            // The native debug structure is filled first and converted only on success; on failure
            // paramEx is left unchanged.
            MvpOCRDebugParam param = new MvpOCRDebugParam();
            int returnError = OCRApi.mvpOCRGetDebug(handle, ref param);
            if (returnError == 0)
            {
                paramEx.reserved = param.reserved;
                // imgBin points to a native image structure, which is read into a new MvpImage
                // whose isDispose flag is set.
                var imgStruct = MarshalTool.MarshalPtrToStruct<MvpImageStruct>(param.imgBin);
                paramEx.imgBin = new MvpImage();
                paramEx.imgBin.Update(imgStruct);
                paramEx.imgBin.isDispose = true;
            }
            ErrorInfoEnum result = (ErrorInfoEnum)returnError;
            return result;
        }

        /// <summary>
        /// 执行ocr检测识别处理流程
        /// </summary>
        /// <param name="paramEx">输入参数</param>
        /// <param name="resultEx">输出结果</param>
        public ErrorInfoEnum mvpOCRProcess(ref MvpOCRProcessParamEx paramEx, ref MvpOCRProcessResultEx resultEx)
        {
            // A null image returns at once, before the lock is taken or any memory is allocated.
            if (paramEx.pImg == null)
            {
                return ErrorInfoEnum.MVP_ERR_INPUT_NULL_POINTER;
            }
            lock (this.internalLockObject)
            {
                // Any of width, height or channel above the stored size triggers a rebuild.
                // Example: a channel made for 1024x768x1 meets a 1280x720x1 image and is rebuilt
                // for 1280x720x1; the stored height is then 720, so a later 1024x768 image
                // triggers another rebuild.
                if (this._Width < paramEx.pImg.Width ||
                    this._Height < paramEx.pImg.Height ||
                    this._Channel < paramEx.pImg.Channel)
                {
                    MvpOCRChannelParam chanelParam = new MvpOCRChannelParam()
                    {
                        imgHeight = paramEx.pImg.Height,
                        imgWidth = paramEx.pImg.Width,
                        imgChannel = paramEx.pImg.Channel,
                    };
                    this._Width = chanelParam.imgWidth;
                    this._Height = chanelParam.imgHeight;
                    this._Channel = chanelParam.imgChannel;
                    // The old handle is kept aside so it can be released only after the new
                    // channel exists and has been configured.
                    var localHandle = handle;
                    MvpOCRConfigParam configParam = new MvpOCRConfigParam();
                    // The configuration is read from the old channel so that the new one gets the
                    // same settings.
                    this.mvpOCRGetConfig( ref configParam);
                    IntPtr detPtr = IntPtr.Zero;
                    IntPtr recPtr = IntPtr.Zero;
                    // Model buffers are copied into fresh unmanaged memory only when a model was
                    // read through this instance; the copies hold the model bytes apart from the
                    // old handle, whose release follows.
                    if (_ModelDic.Count > 0)
                    {
                        string recPattr = "";
                        string detPattr = "";
                        if (configParam.modelLenTextRec > 0)
                        {
                            recPtr = Marshal.AllocHGlobal(configParam.modelLenTextRec);
                            BufferEx.CopyMemory(recPtr, configParam.modelTextRecData, configParam.modelLenTextRec);
                            configParam.modelTextRecData = recPtr;
                        }
                        if (configParam.modelLenTextDet > 0)
                        {
                            detPtr = Marshal.AllocHGlobal(configParam.modelLenTextDet);
                            BufferEx.CopyMemory(detPtr, configParam.modelTextDetData, configParam.modelLenTextDet);
                            configParam.modelTextDetData = detPtr;
                        }
                    }
                    // This overwrites the handle field with the new channel, to which the copied
                    // configuration is then applied.
                    this.mvpOCRCreate(ref chanelParam);
                   
                    this.mvpOCRSetConfig(ref configParam);
                    // The temporary model copies are freed after mvpOCRSetConfig has consumed
                    // them, with the allocator that made them.
                    Marshal.FreeHGlobal(recPtr);
                    // FreeHGlobal does nothing for IntPtr.Zero, so a model copy that was never
                    // allocated causes no failure here.
                    Marshal.FreeHGlobal(detPtr);
                    // The old channel is released last, once its replacement is ready.
                    OCRApi.mvpOCRRelease(ref localHandle);
                }
            
                MvpOCRProcessParam param = new MvpOCRProcessParam();

                IntPtr maskPtr = IntPtr.Zero;
                // A mask is marshalled only when it holds rectangles; otherwise param.maskRoi
                // stays IntPtr.Zero.
                if(paramEx.maskRoi.maskRoi.num != 0)
                {
                    MvpMaskRoi maskRoi = new MvpMaskRoi();
                    maskRoi.maskRoi.num = paramEx.maskRoi.maskRoi.num;
                    // The native mask carries a fixed array of 64 rectangles, of which only the
                    // first num are copied.
                    maskRoi.maskRoi.rect = new MvpRect2D32s[64]; 
                    maskRoi.mask = paramEx.maskRoi.mask;
                    for (int i = 0; i < paramEx.maskRoi.maskRoi.num; i++)
                    {
                        maskRoi.maskRoi.rect[i] = paramEx.maskRoi.maskRoi.rect[i];
                    }
                    maskPtr = MarshalTool.MarshalStructureToPtr(maskRoi);
                }
                param.maskRoi = maskPtr;
                param.manualSegmentFlag = paramEx.manualSegmentFlag;
                MvpImageStruct imgStruct = new MvpImageStruct();
                ToolInterface.ToolInterfaceApi.mvpCreateEmptyImage(ref imgStruct);

                MvpImageStruct inputImg = paramEx.pImg.GetImageStruct();
                // An empty domain image is created on the input when its channel count is zero, so
                // it can receive a converted image.
                if (paramEx.pImg.domainImg.channel == 0)
                {
                    ToolInterface.ToolInterfaceApi.mvpCreateEmptyImage(ref paramEx.pImg.domainImg);
                }
                // A three-channel planar image is converted into domainImg and the converted image
                // is what the native call sees; any other image is passed as it is.
                if (paramEx.pImg.PixelFormat == EMvpImgPixelFormat.MVP_IMGPF_PLANAR && paramEx.pImg.channel == 3)
                {
                    ToolInterface.ToolInterfaceApi.mvpConvertImagePixelFormat(ref inputImg, ref paramEx.pImg.domainImg, 0);

                    imgStruct = paramEx.pImg.domainImg;
                }
                else
                {
                    imgStruct = inputImg;
                }
                var imgPtr = MarshalTool.MarshalStructureToPtr(imgStruct);
                param.pImg = imgPtr;

                // The native side takes exactly 16 detection graph slots: only the first 16 graphs
                // are used, and every slot after the used ones is set to zero below.
                IntPtr[] ptrGraphPtr = new IntPtr[16];
                int itemp = 0;
                if (paramEx.pDetectionGraph != null)
                {
                    itemp = paramEx.pDetectionGraph.Length;
                    if(itemp > 16)
                    {
                        itemp = 16;
                    }
                    for (int i = 0; i < itemp; i++)
                    {
                        MvpOCRGraphBaseEx param1 = paramEx.pDetectionGraph[i]; 
                    
                        MvpOCRGraphBase param2 = new MvpOCRGraphBase();

                        IntPtr ptrGraphBasePtr2 = IntPtr.Zero;
                        // A graph with positive lx and ly is marshalled together with its wrapper,
                        // and both buffers are recorded so they are freed after the call.
                        if (paramEx.pDetectionGraph[i].graph.lx > 0 &&
                        paramEx.pDetectionGraph[i].graph.ly > 0)
                        {
                            IntPtr graphBase1 = MarshalTool.MarshalStructureToPtr(paramEx.pDetectionGraph[i].graph);
                            param2.type = (int)param1.type;
                            param2.graph = graphBase1;
                            ptrGraphBasePtr2 = MarshalTool.MarshalStructureToPtr(param2);
                            cacheIntPtrs.Add(graphBase1);
                        }
                        else if (paramEx.pDetectionGraph[i].graph.cx != 0 ||
                            paramEx.pDetectionGraph[i].graph.cy != 0 ||
                            paramEx.pDetectionGraph[i].graph.ra != 0 ||
                            paramEx.pDetectionGraph[i].graph.ska != 0)
                        {
                            // Reached when a graph has no positive lx and ly but a non-zero cx,
                            // cy, ra or ska; an all-zero graph instead leaves its slot as
                            // IntPtr.Zero.
                            return ErrorInfoEnum.MVP_ERR_ROI_REGION;
                        }

                        ptrGraphPtr[i] = ptrGraphBasePtr2;
                        // The slot pointer is recorded even when it is zero, because the free loop
                        // below skips zero entries.
                        cacheIntPtrs.Add(ptrGraphBasePtr2);
                    }
                }
                for (int j = itemp;j< 16; j++)
                {
                    ptrGraphPtr[j] = IntPtr.Zero;
                }
                param.pDetectionGraph = ptrGraphPtr;

                // The native call writes into the result field, not a local, so its pointers stay
                // available to OutResultEx and to a later mvpOCRResult2Json.
                int returnError = OCRApi.mvpOCRProcess(handle, ref param, ref result);

                // The unmanaged image, mask and graph copies are freed right after the call;
                // maskPtr may be IntPtr.Zero, which FreeHGlobal ignores.
                Marshal.FreeHGlobal(imgPtr);
                Marshal.FreeHGlobal(maskPtr);

                foreach (var item in cacheIntPtrs)
                {
                    if (item != IntPtr.Zero)
                    {
                        Marshal.FreeHGlobal(item);
                    }
                }
                cacheIntPtrs.Clear();
            
                // One native error code is translated into another before the cast to
                // ErrorInfoEnum.
                if (returnError == -1204)
                {
                    returnError = -2602;
                }
                ErrorInfoEnum result2 = (ErrorInfoEnum)returnError;

                // The managed result is built whether or not the call succeeded, from whatever the
                // result field then holds.
                OutResultEx(ref resultEx, ref result);

                return result2;
            }
        }

        /// <summary>
        /// Copies the native result into managed objects. Text entries sit in a contiguous native
        /// array read by index times struct size, so entry 2 starts at pTextInfo plus twice the
        /// size of MvpOCRTextInfo, and each entry's character array is walked the same way.
        /// </summary>
        private static void OutResultEx(ref MvpOCRProcessResultEx resultEx,ref MvpOCRProcessResult result)
        {
            // resultEx is always replaced; with zero objects its pTextInfo list is never created.
            resultEx = new MvpOCRProcessResultEx();
            resultEx.nObject = result.nObject;
            if (result.nObject == 0)
            {
                return;
            }
            resultEx.pTextInfo = new List<MvpOCRTextInfoEx>();
            for (int i = 0; i < result.nObject; i++)
            {
                MvpOCRTextInfoEx infoEx = new MvpOCRTextInfoEx();
                MvpOCRTextInfo tempInfo = (MvpOCRTextInfo)Marshal.PtrToStructure(
                    result.pTextInfo + (i * Marshal.SizeOf(typeof(MvpOCRTextInfo))), typeof(MvpOCRTextInfo));
                UInt32 charNum = tempInfo.charNum;
                infoEx.charNum = tempInfo.charNum;

                MvpOCRGraphBaseEx grapEx = new MvpOCRGraphBaseEx();
                grapEx.type = (EMvpGraphType)tempInfo.pGraph.type;
                // Each text region's graph pointer is read as an MvpRectangle whatever its type
                // value says.
                MvpRectangle rect = (MvpRectangle)Marshal.PtrToStructure(tempInfo.pGraph.graph, typeof(MvpRectangle));
                grapEx.graph = rect;
                infoEx.pGraph = grapEx;

                infoEx.charNum = tempInfo.charNum;
                // Null characters are dropped from anywhere in the fixed text buffer, while
                // character contents below stop at the first null.
                infoEx.contents = tempInfo.contents.Where(c => c != '\0').ToArray();
                infoEx.status = tempInfo.status;
                infoEx.score = tempInfo.score;
                infoEx.reserved = tempInfo.reserved;

                infoEx.pCharInfo = new MvpOCRCharInfoEx[charNum];

                for (int j = 0; j < charNum; j++)
                {
                    MvpOCRCharInfo temp1 = (MvpOCRCharInfo)Marshal.PtrToStructure(
                        tempInfo.pCharInfo + (j * Marshal.SizeOf(typeof(MvpOCRCharInfo))), typeof(MvpOCRCharInfo));
                    MvpRectangle rect2 = (MvpRectangle)Marshal.PtrToStructure(temp1.charRect.graph, typeof(MvpRectangle));

                    MvpOCRCharInfoEx charInfoEx = new MvpOCRCharInfoEx();
                    charInfoEx.img = new MvpImage();
                    string str = "";
                    // Reading stops at the first null, so a buffer of 'A', '\0', 'B' yields "A".
                    for (int k = 0; k < temp1.contents.Length; k++)
                    {
                        if (temp1.contents[k].ToString() == "\0")
                        {
                            break;
                        }
                        str += temp1.contents[k].ToString();
                    }
                    charInfoEx.contents = str;
                    charInfoEx.score = temp1.score;
                    // The native character image is wrapped in a new MvpImage with isDispose set.
                    charInfoEx.img.Update(temp1.img);
                    charInfoEx.img.isDispose = true;

                    charInfoEx.reserved = temp1.reserved;

                    MvpOCRGraphBaseEx grapEx2 = new MvpOCRGraphBaseEx();
                    grapEx2.type = (EMvpGraphType)temp1.charRect.type;
                    grapEx2.graph = rect2;
                    charInfoEx.charRect = grapEx2;

                    infoEx.pCharInfo[j] = charInfoEx;
                }

                resultEx.pTextInfo.Add(infoEx);
            }
        }

        /// <summary>
        ///获取版本号
        ///不用先初始化，直接获取
        /// </summary>
        /// <param name="version"></param>
        /// <returns></returns>
        public ErrorInfoEnum mvpOCRGetVersion(ref IntPtr version)
        {
            // Works without a channel; the handle field is not used.
            int returnError = OCRApi.mvpOCRGetVersion(ref version);
            ErrorInfoEnum result = (ErrorInfoEnum)returnError;
            return result;
        }

        /// <summary>
        /// 释放资源
        /// </summary>
        /// <returns></returns>
        internal ErrorInfoEnum mvpOCRRelease()
        {
            // The handle is zeroed and the instance marked disposed whatever code the native
            // release returns; the model handles are only forgotten, not freed, and stay for the
            // caller to pass to mvpOCRFreeModel.
            int returnError = OCRApi.mvpOCRRelease(ref handle);
            ErrorInfoEnum result = (ErrorInfoEnum)returnError;
            _ModelDic.Clear();
            _IsDisposed = true;
            handle = IntPtr.Zero;
            return result;
        }

        /// <summary>
        /// 对一次OCR操作的结果解析为json格式
        /// 可用于输出log等处置
        /// </summary>
        /// <param name="resultEx">OCR结果</param>
        /// <param name="jsonString">json格式结果字符串</param>
        public ErrorInfoEnum mvpOCRResult2Json(ref MvpOCRProcessResultEx resultEx, ref string jsonString)
        {

            IntPtr jsonPtr = IntPtr.Zero;
            int returnError = 0;
            // The count check ties resultEx to the native result kept from the last mvpOCRProcess;
            // when the counts differ, returnError stays 0 and jsonString is left as given.
            if (resultEx.nObject == result.nObject)
            {
                // An empty result gives an empty string without calling the native side.
                if (resultEx.pTextInfo == null || resultEx.nObject == 0)
                {
                    jsonString = "";
                }
                else
                {
                    returnError = OCRApi.mvpOCRResult2Json(handle, ref result, ref jsonPtr);
                    // The native text pointer is decoded as UTF-8.
                    jsonString = MarshalTool.PtrToStringUtf8(jsonPtr);
                }

            }
            ErrorInfoEnum ErrorInfo = (ErrorInfoEnum)returnError;
            return ErrorInfo;
        }



        /// <summary>
        /// 读取OCR模型
        /// 可提前载入多个模型
        /// </summary>
        /// <param name="modelHandle">模型句柄</param>
        /// <param name="fileName">ocr模型文件名称</param>
        public ErrorInfoEnum mvpOCRReadModel(ref IntPtr modelHandle, string fileName)
        {
            // The file name is recorded even when loading fails.
            this.readOcrPatternStr = fileName;
            int returnError = OCRApi.mvpOCRReadModel(ref modelHandle, fileName);
            // Only a non-zero handle is recorded, and a handle already present keeps the file name
            // it was first stored with.
            if (modelHandle != IntPtr.Zero)
            {
                if (!_ModelDic.ContainsKey(modelHandle))
                {
                    _ModelDic.Add(modelHandle, fileName);
                }
            }
            ErrorInfoEnum result = (ErrorInfoEnum)returnError;
            return result;
        }

        /// <summary>
        /// 释放模型
        /// </summary>
        /// <param name="modelHandle">模型句柄</param>
        public ErrorInfoEnum mvpOCRFreeModel(ref IntPtr modelHandle)
        {
            int returnError = OCRApi.mvpOCRFreeModel(ref modelHandle);
            // The caller's handle is zeroed whatever the native call returns.
            modelHandle = IntPtr.Zero;
            ErrorInfoEnum result = (ErrorInfoEnum)returnError;
            return result;
        }

        /// <summary>
        /// 获取图上矩形区域的端点，左上角为第一个端点，顺时针排列
        /// </summary>
        /// <param name="graphEx">矩形区域</param>
        /// <param name="pts">端点坐标列表</param>
        /// <param name="isAngle">为1直接返回角度；为0时，返回弧度值</param>
        /// <returns>错误码</returns>
        /// <remarks>
        /// 对在OCR识别结果中的charRect，使用该函数可获取端点的真实坐标值
        /// </remarks>
        public ErrorInfoEnum mvpOCRGraph2Vertex(ref MvpOCRGraphBaseEx graphEx, ref MvpPoint pts, int isAngle)
        {
            MvpOCRGraphBase graph = new MvpOCRGraphBase();

            // The managed rectangle is copied to unmanaged memory for the call and freed after it.
            graph.graph = MarshalTool.MarshalStructureToPtr(graphEx.graph);
            graph.type = (int)graphEx.type;
            int returnError = OCRApi.mvpOCRGraph2Vertex(ref graph, ref pts, isAngle);
            ErrorInfoEnum result = (ErrorInfoEnum)returnError;

            Marshal.FreeHGlobal(graph.graph);
            return result;
        }

        public ErrorInfoEnum mvpOCRGetModelFileVersion(string graphEx, ref string version)
        {
            // Forwards the file string and receives the version text through the ref parameter.
            int returnError = OCRApi.mvpOCRGetModelFileVersion(graphEx, ref version);
            ErrorInfoEnum result = (ErrorInfoEnum)returnError;
            return result;

        }

        /// <summary>
        /// 获取文件版本，包括了模型文件版本
        /// </summary>
        /// <param name="modelHandle">模型文件句柄</param>
        /// <param name="version">算法库与模型的版本</param>
        /// <returns>错误码</returns>
        public ErrorInfoEnum mvpOCRGetModelVersion(IntPtr modelHandle, ref string version)
        {
            // modelHandle goes to the native call by reference, but as a value parameter here the
            // caller's variable does not change.
            int returnError = OCRApi.mvpOCRGetModelVersion(ref modelHandle, ref version);
            ErrorInfoEnum result = (ErrorInfoEnum)returnError;
            return result;
        }

        /// <summary>
        /// 进行ROI区域设置
        /// </summary>
        /// <param name="mvpGraphROI">ROI区域设置</param>
        /// <param name="width">图像宽</param>
        /// <param name="height">图像高</param>
        /// <param name="mvpRestRect">剩余ROI区域设置</param>
        /// <returns>错误码</returns>
        public ErrorInfoEnum mvpOCRResetGraphROI(MvpOCRGraphBaseEx[] mvpGraphROI, int width, int height, ref MvpOCRGraphBaseEx[] mvpRestRect)
        {
            // A local list, apart from the cacheIntPtrs field, holding the unmanaged copies of the
            // accepted regions until the end of the method.
            List<IntPtr> cacheIntPtrs = new List<IntPtr>();
            MvpOCRGraphBase[] tempBig = new MvpOCRGraphBase[mvpGraphROI.Length];
            int fullCount = 0;

            // Regions with zero width or height are skipped; the valid ones are packed in order.
            for (int i = 0; i < mvpGraphROI.Length; i++)
            {
                MvpOCRGraphBase tempOne = new MvpOCRGraphBase();
                tempOne.type = (int)mvpGraphROI[i].type;
                tempOne.graph = MarshalTool.MarshalStructureToPtr(mvpGraphROI[i].graph);
                // Example: three regions whose second has lx 0 give fullCount 2 and a two-element
                // mvpRestRect.
                if (mvpGraphROI[i].graph.lx != 0 && mvpGraphROI[i].graph.ly != 0)
                {
                    tempBig[fullCount] = tempOne;
                    cacheIntPtrs.Add(tempOne.graph);
                    fullCount++;
                }
            }
            mvpRestRect = new MvpOCRGraphBaseEx[fullCount];
            int nRect = 0;
            for (int i = 0; i < fullCount; i++)
            {
                IntPtr pTempOneGraph = MarshalTool.MarshalStructureToPtr(tempBig[i]);

                MvpOCRGraphBase notUseBase = new MvpOCRGraphBase();
                notUseBase.type = 0;
                // An output graph with room for one MvpRectangle is prepared for the native side
                // to fill.
                notUseBase.graph = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(MvpRectangle)));

                IntPtr pRetMvpOutRect = MarshalTool.MarshalStructureToPtr(notUseBase);
                // The native return value serves as the error code; only the value from the last
                // region is returned, and zero when no region qualified.
                nRect = OCRApi.mvpOCRResetGraphROI(pTempOneGraph, width, height, pRetMvpOutRect);

                MvpOCRGraphBaseEx[] tempBaseNot = new MvpOCRGraphBaseEx[1];
                // The filled output is read back from its marshalled copy, and its graph pointer
                // is read as an MvpRectangle.
                MvpOCRGraphBase r = (MvpOCRGraphBase)Marshal.PtrToStructure(pRetMvpOutRect, typeof(MvpOCRGraphBase));
                mvpRestRect[i].type = (EMvpGraphType)r.type;
                mvpRestRect[i].graph = MarshalTool.MarshalPtrToStruct<MvpRectangle>(r.graph);

                Marshal.FreeHGlobal(pTempOneGraph);
                Marshal.FreeHGlobal(notUseBase.graph);
            }
            foreach (var item in cacheIntPtrs)
            {
                if (item != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(item);
                }
            }
            ErrorInfoEnum result = (ErrorInfoEnum)nRect;
            return result;
        }

        /// <summary>
        /// 清理资源
        /// 调用后，其他api就不能调用了。
        /// </summary>
        public void Dispose()
        {
            // Only the first call releases the channel; later calls do nothing.
            if (!this._IsDisposed)
            {
                this.mvpOCRRelease();
                GC.SuppressFinalize(this); //不调用析构函数
            }
        }  
    }
}
