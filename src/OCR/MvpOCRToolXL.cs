/*
 * Wraps a native OCR engine in a managed class. MvpOCRToolXL owns one engine handle sized for a
 * fixed image, and each public method forwards to an OCRApi P/Invoke entry point and casts the
 * integer status to ErrorInfoEnum. A caller creates the tool, loads models with mvpOCRReadModel,
 * configures the engine with mvpOCRSetConfig and then calls mvpOCRProcess. That method copies the
 * image, mask and detection regions to unmanaged memory, frees them after the native call and
 * copies the result into managed objects. If a mask region is larger than the handle was sized
 * for, the handle is rebuilt with its current configuration first.
 */
using MelvaRa.Common;
using MelvaRa.Common.Params;
using MelvaRa.OCR.Params;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace MelvaRa.OCR
{
    /// <summary>
    /// Holds a single native handle at a time. RestHandle swaps that handle during processing, so
    /// an instance should not be shared across concurrent mvpOCRProcess calls.
    /// </summary>
    public class MvpOCRToolXL : IDisposable
    {
        /// <summary>
        /// Runs only when Dispose was not called, because Dispose suppresses finalization. It still
        /// releases the native handle if the caller forgot to.
        /// </summary>
        ~MvpOCRToolXL()
        {
            if (!_IsDisposed)
            {
                mvpOCRRelease();
            }
        }

        /// <summary>
        /// OCR handle
        /// </summary>
        private IntPtr handle;
        /// <summary>
        /// False after a successful create and true after mvpOCRRelease. Both Dispose and the
        /// finalizer check it so the handle is released at most once per create.
        /// </summary>
        private bool _IsDisposed = false;
        /// <summary>
        /// Maps each model handle loaded through mvpOCRReadModel to its file name. RestHandle only
        /// checks whether the map is empty, to decide if model buffers must be copied before the
        /// old handle goes.
        /// </summary>
        private Dictionary<IntPtr, string> _ModelDic = new Dictionary<IntPtr, string>();
        /// <summary>
        /// The size the current handle was created for. mvpOCRProcess compares its area with the
        /// largest mask region to decide whether to rebuild the handle.
        /// </summary>
        private int _roiWidth = 0;
        private int _roiHeight = 0;
        private int _roiChannel = 1;
        /// <summary>
        /// Native result of the latest mvpOCRProcess, reused across calls. mvpOCRResult2Json reads
        /// it later, so it must outlive each process call.
        /// </summary>
        private MvpOCRProcessResult result = new MvpOCRProcessResult();
       
        /// <summary>
        /// Record the model byte lengths passed to the last mvpOCRSetConfig.
        /// </summary>
        private int detModellen = 0;
        private int recModellen = 0;
        /// <summary>
        /// Collects unmanaged blocks allocated for detection graphs during one mvpOCRProcess call.
        /// They are freed and the list cleared right after the native call.
        /// </summary>
        private List<IntPtr> cacheIntPtrs = new List<IntPtr>();
        /// <summary>
        /// Keeps the file name of the last mvpOCRReadModel call.
        /// </summary>
        private string readOcrPatternStr = "";

        /// <summary>
        /// If either width or height is 0, all three dimensions, channel included, come from
        /// MvpInitHandle, so an explicit channel is ignored in that case. For example, (640, 0, 3)
        /// uses the MvpInitHandle width, height and channel.
        /// </summary>
        public MvpOCRToolXL(int width = 0, int height = 0, int channel = 1)
        {
            MvpOCRChannelParam Param = new MvpOCRChannelParam();
            if (width == 0 || height == 0)
            {
                Param.imgHeight = MelvaRa.Common.MvpInitHandle.Height;
                Param.imgWidth = MelvaRa.Common.MvpInitHandle.Width;
                Param.imgChannel = MelvaRa.Common.MvpInitHandle.Channel;
            }
            else
            {
                Param.imgHeight = height;
                Param.imgWidth = width;
                Param.imgChannel = channel;
            }
            // Stored before the native create so that the later size check in mvpOCRProcess
            // reflects this request even if creation fails.
            _roiWidth = Param.imgWidth;
            _roiHeight = Param.imgHeight;
            _roiChannel = Param.imgChannel;
            mvpOCRCreate(ref Param);
        }

        /// <summary>
        /// Overwrites the handle field without releasing the previous one. RestHandle saves the old
        /// handle first and releases it itself after the new one is configured.
        /// </summary>
        internal ErrorInfoEnum mvpOCRCreate(ref MvpOCRChannelParam param)
        {
            handle = IntPtr.Zero;
             int mvp_ret= OCRApi.mvpOCRCreate(ref handle, ref param);
            if (mvp_ret == 0)
            {
                _IsDisposed = false;
            }
            var ret = (ErrorInfoEnum)mvp_ret;
            return ret;
        }

        /// <summary>
        /// Copies gpuId into a fresh 16-slot array, so unused slots are 0 and a null or empty gpuId
        /// becomes all zeros. The caller's struct is changed through ref to hold that array.
        /// </summary>
        public ErrorInfoEnum mvpOCRSetConfig(ref MvpOCRConfigParam param)
        { 
            int[] ids = new int[16];
            if(param.gpuId != null &&param.gpuId.Length > 0)
            {
                for(int i = 0; i < param.gpuId.Length; i++)
                {
                    ids[i] = param.gpuId[i];
                }
            }
            param.gpuId = ids;
            detModellen = param.modelLenTextDet;
            recModellen = param.modelLenTextRec;
            int mvp_ret = OCRApi.mvpOCRSetConfig(handle, ref param);
            var ret = (ErrorInfoEnum)mvp_ret;
            return ret;
        }

        public ErrorInfoEnum mvpOCRGetConfig(ref MvpOCRConfigParam param)
        {
            int mvp_ret = OCRApi.mvpOCRGetConfig(handle, ref param);
            var ret = (ErrorInfoEnum)mvp_ret;
            return ret;
        }

        /// <summary>
        /// On success it copies reserved and turns the native image pointer into a new MvpImage
        /// marked isDispose. On failure paramEx is left as it was.
        /// </summary>
        public ErrorInfoEnum mvpOCRGetDebug(ref MvpOCRDebugParamEx paramEx)
        {
            MvpOCRDebugParam param = new MvpOCRDebugParam();
            int mvp_ret = OCRApi.mvpOCRGetDebug(handle, ref param);
           
             if(mvp_ret==0)
            {
                paramEx.reserved = param.reserved;
                MvpImageStruct structParam = MarshalTool.MarshalPtrToStruct<MvpImageStruct>(param.imgBin);
                paramEx.imgBin = new MvpImage();
                paramEx.imgBin.Update(structParam);
                paramEx.imgBin.isDispose = true;
            }
             var ret = (ErrorInfoEnum)mvp_ret;
            return ret;
        }

        /// <summary>
        /// Returns the index of the rectangle with the largest area and raises needHandleSize to
        /// that area. Because the test is strict, ties keep the earlier index. With areas 200, 300
        /// and 300 the result is index 1 with size 300. With no rectangles, or with all areas at
        /// most the starting value, index 0 is returned.
        /// </summary>
        private int GetMaxRoiIndex(MvpRoi roi, ref int needHandleSize)
        {
            int index = 0;
            for (int j = 0; j < roi.num; j++)
            {
                if (roi.rect[j].width * roi.rect[j].height > needHandleSize)
                {
                    needHandleSize = roi.rect[j].width * roi.rect[j].height;
                    index = j;
                }
            }
            return index;
        }

        /// <summary>
        /// Rebuilds the engine for a new image size while keeping its configuration. The steps are:
        /// read the config from the old handle, create a new handle, apply the config to it, and
        /// only then release the old handle.
        /// </summary>
        private void RestHandle(MvpOCRChannelParam Param)
        {
            _roiWidth = Param.imgWidth;
            _roiHeight = Param.imgHeight;
            _roiChannel = Param.imgChannel;
            // Saved here because mvpOCRCreate overwrites the handle field.
            IntPtr old = handle;
            MvpOCRConfigParam config = new MvpOCRConfigParam();
            mvpOCRGetConfig(ref config);
            IntPtr ptr1 = IntPtr.Zero;
            IntPtr ptr2 = IntPtr.Zero;
            // When models are loaded, the config holds model buffers that belong to the old
            // handle. Copying them into our own memory keeps them readable for mvpOCRSetConfig on
            // the new handle.
            if (_ModelDic.Count != 0)
            {
                if (config.modelLenTextRec > 0)
                {
                    ptr1 = Marshal.AllocHGlobal(config.modelLenTextRec);
                    BufferEx.CopyMemory(ptr1, config.modelTextRecData, config.modelLenTextRec);
                    config.modelTextRecData = ptr1;
                }
                if (config.modelLenTextDet > 0)
                {
                    ptr2 = Marshal.AllocHGlobal(config.modelLenTextDet);
                    BufferEx.CopyMemory(ptr2, config.modelTextDetData, config.modelLenTextDet);
                    config.modelTextDetData = ptr2;
                }
            }
            // The handle's status codes are ignored here. If either call fails, processing
            // continues on whatever handle results.
            mvpOCRCreate(ref Param);
            mvpOCRSetConfig(ref config);
            // The temporary copies are freed once the new handle has been configured, with the
            // allocator that made them. When no model was copied, the pointers are still IntPtr.Zero.
            Marshal.FreeHGlobal(ptr1);
            Marshal.FreeHGlobal(ptr2);
            OCRApi.mvpOCRRelease(ref old);
        }
        /// <summary>
        /// Returns MVP_ERR_INPUT_NULL_POINTER before touching native code when no image is given.
        /// Otherwise the returned status is the native process code, and resultEx is filled from
        /// the result either way.
        /// </summary>
        public ErrorInfoEnum mvpOCRProcess(ref MvpOCRProcessParamEx paramEx, ref MvpOCRProcessResultEx resultEx)
        {
            if (paramEx.pImg == null)
            {
                return ErrorInfoEnum.MVP_ERR_INPUT_NULL_POINTER;
            }
            int needHandleSize = 0;
            int maxRoiIndex = GetMaxRoiIndex(paramEx.maskRoi.maskRoi, ref needHandleSize);
            // Example: a handle made for 640x480 (307200) facing a 800x600 mask region (480000) is
            // recreated at 800x600, with the channel count taken from the input image.
            if (_roiHeight * _roiWidth < needHandleSize)
            {
                MvpOCRChannelParam param = new MvpOCRChannelParam();
                param.imgHeight = paramEx.maskRoi.maskRoi.rect[maxRoiIndex].height;
                param.imgWidth = paramEx.maskRoi.maskRoi.rect[maxRoiIndex].width;
                param.imgChannel = paramEx.pImg.channel;
                RestHandle(param);
            } 

            MvpOCRProcessParam param1 = new MvpOCRProcessParam();
            IntPtr maskRoi = IntPtr.Zero;
            // With no mask regions the native side receives a null mask pointer. Otherwise the
            // struct is copied into COM task memory, which is why it is freed later with
            // FreeCoTaskMem.
            if (paramEx.maskRoi.maskRoi.num != 0)
            {
                MvpMaskRoi maskRoiStruct = new MvpMaskRoi { maskRoi = paramEx.maskRoi.maskRoi };
                maskRoi = Marshal.AllocCoTaskMem(Marshal.SizeOf(maskRoiStruct));
                Marshal.StructureToPtr(maskRoiStruct, maskRoi, false);
            }
            param1.maskRoi = maskRoi;
            
            param1.manualSegmentFlag = paramEx.manualSegmentFlag;

            MvpImageStruct imgStruct = paramEx.pImg.GetImageStruct();
            IntPtr pImgPtr = MarshalTool.MarshalStructureToPtr(imgStruct);
            param1.pImg = pImgPtr;

            // The native struct expects exactly 16 graph slots. Any regions beyond 16 are dropped.
            IntPtr[] pDetectionGraph = new IntPtr[16];
            int marshalSize1 = 0;
            if (paramEx.pDetectionGraph != null)
            {
                marshalSize1 = paramEx.pDetectionGraph.Length;
                if (marshalSize1 > 16)
                {
                    marshalSize1 = 16;
                }

                for (int i = 0; i < marshalSize1; i++)
                {
                    MvpOCRGraphBaseEx graphBaseEx = paramEx.pDetectionGraph[i];
                    MvpOCRGraphBase graphBase = new MvpOCRGraphBase();

                    IntPtr pDetectionGraphPtr = IntPtr.Zero;
                    // A region with zero lx or ly is passed as a null slot. For the others, both
                    // the inner rectangle block and the wrapping graph block are tracked in
                    // cacheIntPtrs so they can be freed after the call.
                    if (paramEx.pDetectionGraph[i].graph.lx != 0 &&
                        paramEx.pDetectionGraph[i].graph.ly != 0)
                    {
                        IntPtr pDetectionGraphIntPtr = MarshalTool.MarshalStructureToPtr(paramEx.pDetectionGraph[i].graph);
                        graphBase.type = (int)graphBaseEx.type;
                        graphBase.graph = pDetectionGraphIntPtr;
                        pDetectionGraphPtr = MarshalTool.MarshalStructureToPtr(graphBase);
                        cacheIntPtrs.Add(pDetectionGraphIntPtr);
                    }

                    pDetectionGraph[i] = pDetectionGraphPtr;
                    cacheIntPtrs.Add(pDetectionGraphPtr);
                }
            }
            // Slots past the supplied regions are set to null so the native side sees where the
            // list ends.
            for (int j = marshalSize1; j < 16; j++)
            {
                pDetectionGraph[j] = IntPtr.Zero;
            }
            param1.pDetectionGraph = pDetectionGraph;

            int mvp_ret = OCRApi.mvpOCRProcess(handle, ref param1, ref result);

            // All temporaries are released immediately after the native call returns. Anything the
            // native result points into is assumed to belong to the engine and not to these
            // blocks.
            Marshal.FreeHGlobal(pImgPtr);
            Marshal.FreeCoTaskMem(maskRoi);
            foreach(var item in cacheIntPtrs)
            {
                if (item != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(item);
                }
            }
            cacheIntPtrs.Clear();
            var ret = (ErrorInfoEnum)mvp_ret;
            // Conversion runs even if the status is an error, so a failed call can still overwrite
            // resultEx.nObject.
            OutResultEx(ref resultEx, ref result);
            return ret;
        }
        /// <summary>
        /// Walks the native array of text records by stepping Marshal.SizeOf(MvpOCRTextInfo) bytes
        /// per item, and each record's character array the same way. Each graph pointer is read as
        /// an MvpRectangle whatever its type value. When nObject is 0, only nObject is set and any
        /// earlier pTextInfo list stays in resultEx.
        /// </summary>
        private static void OutResultEx(ref MvpOCRProcessResultEx resultEx, ref MvpOCRProcessResult result)
        {
            resultEx.nObject = result.nObject;
            if (result.nObject == 0)
            {
                return;
            }
            resultEx.pTextInfo = new List<MvpOCRTextInfoEx>();
            for (int i = 0; i < result.nObject; i++)
            {
                MvpOCRTextInfoEx pTextInfoEx = new MvpOCRTextInfoEx();

                MvpOCRTextInfo pTextInfox = (MvpOCRTextInfo)Marshal.PtrToStructure(result.pTextInfo + (i * Marshal.SizeOf(typeof(MvpOCRTextInfo))), typeof(MvpOCRTextInfo));

                uint nCharInfo = pTextInfox.charNum;

                pTextInfoEx.charNum = pTextInfox.charNum;

                MvpOCRGraphBaseEx pGraph = new MvpOCRGraphBaseEx();
                pGraph.type = (EMvpGraphType)pTextInfox.pGraph.type;
                MvpRectangle graph = (MvpRectangle)Marshal.PtrToStructure(pTextInfox.pGraph.graph, typeof(MvpRectangle));
                pGraph.graph = graph;

                pTextInfoEx.pGraph = pGraph;
                pTextInfoEx.charNum = pTextInfox.charNum;
                pTextInfoEx.contents = pTextInfox.contents;
                pTextInfoEx.status = pTextInfox.status;
                pTextInfoEx.score = pTextInfox.score;
                pTextInfoEx.reserved = pTextInfox.reserved;
                pTextInfoEx.pCharInfo = new MvpOCRCharInfoEx[nCharInfo]; ;
                
                for (int j = 0; j < nCharInfo; j++)
                {
                    MvpOCRCharInfo pCharInfo = (MvpOCRCharInfo)Marshal.PtrToStructure(pTextInfox.pCharInfo + (j * Marshal.SizeOf(typeof(MvpOCRCharInfo))), typeof(MvpOCRCharInfo));
                    MvpRectangle charRect1 = (MvpRectangle)Marshal.PtrToStructure(pCharInfo.charRect.graph, 
                        typeof(MvpRectangle));
                    MvpOCRCharInfoEx charInfoEx = new MvpOCRCharInfoEx();

                    charInfoEx.img = new MvpImage();
                    string str1 = "";
                    // Character contents end at the first NUL. For example, {'A','B','\0','x'}
                    // yields "AB", and an array without NUL is taken whole.
                    for (int k = 0; k < pCharInfo.contents.Length; k++)
                    {
                        if (pCharInfo.contents[k].ToString() == "\0")
                        {
                            break;
                        }
                        str1 += pCharInfo.contents[k].ToString();
                    }
                    charInfoEx.contents = str1;
                    charInfoEx.score = pCharInfo.score;
                    charInfoEx.img.Update(pCharInfo.img);
                    charInfoEx.img.isDispose = true;
                    charInfoEx.reserved = pCharInfo.reserved;
                    MvpOCRGraphBaseEx charRect = new MvpOCRGraphBaseEx();
                    charRect.type = (EMvpGraphType)pCharInfo.charRect.type;
                    charRect.graph = charRect1;
                    
                    charInfoEx.charRect = charRect;

                    pTextInfoEx.pCharInfo[j] = charInfoEx;
                }


                resultEx.pTextInfo.Add(pTextInfoEx);
            }
        }

        public ErrorInfoEnum mvpOCRGetVersion(ref IntPtr version)
        {
            int mvp_ret = OCRApi.mvpOCRGetVersion(ref version);
            var ret = (ErrorInfoEnum)mvp_ret;
            return ret;
        }

        /// <summary>
        /// Frees the native handle and resets local state: models are forgotten, the handle becomes
        /// IntPtr.Zero and the tool counts as disposed until a new create succeeds.
        /// </summary>
        internal ErrorInfoEnum mvpOCRRelease()
        {
            int mvp_ret = OCRApi.mvpOCRRelease(ref handle);
            var ret = (ErrorInfoEnum)mvp_ret;
            _ModelDic.Clear();
            _IsDisposed = true;
            handle = IntPtr.Zero;
            return ret;
        }


        /// <summary>
        /// Converts the stored native result rather than resultEx, so it must follow mvpOCRProcess.
        /// It runs only when the counts match. If they differ, it returns 0 and leaves jsonString
        /// unchanged.
        /// </summary>
        public ErrorInfoEnum mvpOCRResult2Json(ref MvpOCRProcessResultEx resultEx, ref String jsonString)
        {
            IntPtr ptrString = IntPtr.Zero;
            int mvp_ret = 0;
            if (resultEx.nObject == result.nObject)
            {
                mvp_ret = OCRApi.mvpOCRResult2Json(handle, ref result, ref ptrString);
                jsonString = MarshalTool.PtrToStringUtf8(ptrString);
            }
            var ret = (ErrorInfoEnum)mvp_ret;
            return ret;
        }

        /// <summary>
        /// The model handle is registered in _ModelDic only when native code returned a non-zero
        /// handle, and only once per handle value. Its file name is the one stored.
        /// </summary>
        public ErrorInfoEnum mvpOCRReadModel(ref IntPtr modelHandle, string fileName)
        {
            readOcrPatternStr = fileName;
            int mvp_ret = OCRApi.mvpOCRReadModel(ref modelHandle, fileName);
            if (modelHandle != IntPtr.Zero)
            {
                if (!_ModelDic.ContainsKey(modelHandle))
                {
                    _ModelDic.Add(modelHandle, fileName);
                }
            }
            var ret = (ErrorInfoEnum)mvp_ret;
            return ret;
        }

        /// <summary>
        /// Clears the caller's handle after the native free. The entry in _ModelDic is left in
        /// place.
        /// </summary>
        public ErrorInfoEnum mvpOCRFreeModel(ref IntPtr modelHandle)
        {
            int mvp_ret = OCRApi.mvpOCRFreeModel(ref modelHandle);
            modelHandle = IntPtr.Zero;
            var ret = (ErrorInfoEnum)mvp_ret;
            return ret;
        }

        /// <summary>
        /// The graph rectangle is copied to unmanaged memory so the native side can read it through
        /// a pointer. pts is filled in by the native call.
        /// </summary>
        public ErrorInfoEnum mvpOCRGraph2Vertex(ref MvpOCRGraphBaseEx graphEx, ref MvpPoint pts, int isAngle)
        {
            MvpOCRGraphBase graph = new MvpOCRGraphBase();
            graph.graph = MarshalTool.MarshalStructureToPtr(graphEx.graph);
            graph.type = (int)graphEx.type;

            int mvp_ret = OCRApi.mvpOCRGraph2Vertex(ref graph, ref pts, isAngle);
            var ret = (ErrorInfoEnum)mvp_ret;
            return ret;
        }

        public ErrorInfoEnum mvpOCRGetModelFileVersion(string graphEx, ref String version)
        {
            int mvp_ret = OCRApi.mvpOCRGetModelFileVersion(graphEx, ref version);
            var ret = (ErrorInfoEnum)mvp_ret;
            return ret;
        }

        public ErrorInfoEnum mvpOCRGetModelVersion(IntPtr modelHandle, ref String version)
        {
            int mvp_ret = OCRApi.mvpOCRGetModelVersion(ref modelHandle, ref version);
            var ret = (ErrorInfoEnum)mvp_ret;
            return ret;
        }

        /// <summary>
        /// The returned status is that of the last native call only. With no valid regions it
        /// returns 0 and an empty mvpRestRect.
        /// </summary>
        public ErrorInfoEnum mvpOCRResetGraphROI(MvpOCRGraphBaseEx[] mvpGraphROI, int width, int height, ref MvpOCRGraphBaseEx[] mvpRestRect)
        {
            // This local list shadows the cacheIntPtrs field, so these blocks are tracked apart
            // from any pending in mvpOCRProcess.
            List<IntPtr> cacheIntPtrs = new List<IntPtr>();
            // A region with zero lx or ly is skipped; the valid ones are packed in order.
            MvpOCRGraphBase[] mvpGraphROI1 = new MvpOCRGraphBase[mvpGraphROI.Length];
            int count = 0;
            for (int i = 0; i < mvpGraphROI.Length; ++i)
            {
                MvpOCRGraphBase mvpGraphROI2 = new MvpOCRGraphBase();
                mvpGraphROI2.type = (int)mvpGraphROI[i].type;
                mvpGraphROI2.graph = MarshalTool.MarshalStructureToPtr(mvpGraphROI[i].graph); ;
                if (mvpGraphROI[i].graph.lx != 0 && mvpGraphROI[i].graph.ly != 0)
                {
                    mvpGraphROI1[count] = mvpGraphROI2;
                    cacheIntPtrs.Add(mvpGraphROI2.graph);
                    count++;
                }
            }

            // Example: three regions where the second has ly 0 give count 2. The output then has
            // two entries matching the first and third inputs in order.
            mvpRestRect = new MvpOCRGraphBaseEx[count];
            int mvp_ret = 0;
            for (int i = 0; i < count; ++i)
            {
                IntPtr mvpGraphROIPtr = MarshalTool.MarshalStructureToPtr(mvpGraphROI1[i]);
                MvpOCRGraphBase mvpRestRectOut = new MvpOCRGraphBase();
                mvpRestRectOut.type = 0;
                // The native call writes the adjusted rectangle into this pre-allocated buffer. It
                // is read back into managed memory before being freed.
                mvpRestRectOut.graph = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(MvpRectangle)));
                IntPtr mvpRestRect1 = MarshalTool.MarshalStructureToPtr(mvpRestRectOut);

                mvp_ret = OCRApi.mvpOCRResetGraphROI(mvpGraphROIPtr, width, height, mvpRestRect1);
                MvpOCRGraphBase mvpRestRect3 = (MvpOCRGraphBase)Marshal.PtrToStructure(mvpRestRect1, typeof(MvpOCRGraphBase));
                mvpRestRect[i].type = (EMvpGraphType)mvpRestRect3.type;
                mvpRestRect[i].graph = MarshalTool.MarshalPtrToStruct<MvpRectangle>(mvpRestRect3.graph);

                Marshal.FreeHGlobal(mvpGraphROIPtr);
                Marshal.FreeHGlobal(mvpRestRectOut.graph);
            }
            foreach (var item in cacheIntPtrs)
            {
                if (item != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(item);
                }
            }
            var ret = (ErrorInfoEnum)mvp_ret;
            return ret;
        }

        /// <summary>
        /// Releases the handle once and suppresses the finalizer. A second call does nothing
        /// because _IsDisposed is already true.
        /// </summary>
        public void Dispose()
        {
            if (!_IsDisposed)
            {
                mvpOCRRelease();
                GC.SuppressFinalize(this);
            }
        }
    }
    /// <summary>
    /// P/Invoke declarations for the native OCR library named by dllName. They use the default
    /// calling convention and default string marshalling, so string parameters go out as ANSI.
    /// </summary>
    internal class OCRApi
    {
        /// <summary>
        /// Resolved by the runtime's native library search when the first entry point is called. A
        /// missing library surfaces then as DllNotFoundException, not at load time.
        /// </summary>
        private const string dllName = "ZalveviaDI64";
        [DllImport(dllName)]
        public static extern int mvpOCRCreate(ref IntPtr handle, ref MvpOCRChannelParam param);
        [DllImport(dllName)]
        public static extern int mvpOCRSetConfig(IntPtr handle, ref MvpOCRConfigParam param);
        [DllImport(dllName)]
        public static extern int mvpOCRGetConfig(IntPtr handle, ref MvpOCRConfigParam param);
        [DllImport(dllName)]
        public static extern int mvpOCRGetDebug(IntPtr handle, ref MvpOCRDebugParam param);
        [DllImport(dllName)]
        public static extern int mvpOCRProcess(IntPtr handle, ref MvpOCRProcessParam param, ref MvpOCRProcessResult result);
        [DllImport(dllName)]
        public static extern int mvpOCRGetVersion(ref IntPtr version);
        [DllImport(dllName)]
        public static extern int mvpOCRRelease(ref IntPtr handle);
        [DllImport(dllName)]
        public static extern int mvpOCRResult2Json(IntPtr handle, ref MvpOCRProcessResult result, ref IntPtr jsonString);
        [DllImport(dllName)]
        public static extern int mvpOCRReadModel(ref IntPtr modelHandle, string fileName);
        [DllImport(dllName)]
        public static extern int mvpOCRFreeModel(ref IntPtr modelHandle);
        [DllImport(dllName)]
        public static extern int mvpOCRGraph2Vertex(ref MvpOCRGraphBase graph, ref MvpPoint pts, int isAngle);
        [DllImport(dllName)]
        public static extern int mvpOCRGetModelFileVersion(string modelPath, ref String version);
        [DllImport(dllName)]
        public static extern int mvpOCRGetModelVersion(ref IntPtr modelHandle, ref String version);
        [DllImport(dllName)]
        public static extern int mvpOCRResetGraphROI(IntPtr mvpGraphROI, int width, int height, IntPtr mvpRestRect);
        [DllImport(dllName)]
        public static extern int mvpOCRGenerateTrfFile(IntPtr inputInfo, IntPtr labelStr, IntPtr dstTrfFileName);
        [DllImport(dllName)]
        public static extern int mvpOCRPatMatchTrainCreate(ref IntPtr handle, int mode, IntPtr trfFileBuf, int trfFileSize);
        [DllImport(dllName)]
        public static extern int mvpOCRPatMatchTrainProcess(IntPtr handle, IntPtr modelName);
        [DllImport(dllName)]
        public static extern int mvpOCRPatMatchTrainProcessMer(IntPtr handle, IntPtr modelName, IntPtr trfFileBuf, int trfFileSize);
        [DllImport(dllName)]
        public static extern int mvpOCRPatMatchTrainRelease(IntPtr handle);
        [DllImport(dllName)]
        public static extern int mvpOCRGetTrfFileInfo(IntPtr trfFileName, IntPtr trfInfo, IntPtr labelString);
        [DllImport(dllName)]
        public static extern int mvpOCRGetModelLabels(IntPtr handle, out IntPtr labels, int modelType);
        [DllImport(dllName)]
        public static extern int mvpOCRGetDeviceInfo(IntPtr handle, out MvpOCRDeviceInfo device);

        /// <summary>
        /// 重设handle
        /// </summary>
        [DllImport(dllName)]
        public static extern int mvpOCRResetHandle(IntPtr handle, ref MvpOCRChannelParam param);
    }
}
