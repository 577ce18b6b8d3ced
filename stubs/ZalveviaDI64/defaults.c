/* Plain stand-in of the native engine: a weak default for every entry point that the C# declares.
   Each answers success (0) and leaves its outputs as the caller seeded them; the files beside this one
   override the entry points that do real work. Generated from the DllImport declarations. */

__attribute__((weak)) int mvpClearVariationModel(void *handle) { return 0; }  /* src/MvpPatInspect/MvpPatInspectaApi.cs */
__attribute__((weak)) int mvpCompareExtVariationModel(void * handle, void *image, void *resMask, void * mode) { return 0; }  /* src/MvpPatInspect/MvpPatInspectaApi.cs */
__attribute__((weak)) int mvpCompareVariationModel(void * handle, void *image, void *resMask) { return 0; }  /* src/MvpPatInspect/MvpPatInspectaApi.cs */
__attribute__((weak)) int mvpCreateVariationModel(void *handle, void *param) { return 0; }  /* src/MvpPatInspect/MvpPatInspectaApi.cs */
__attribute__((weak)) int mvpGetThreshImagesVariationModel(void * handle, void *minImage, void *maxImage) { return 0; }  /* src/MvpPatInspect/MvpPatInspectaApi.cs */
__attribute__((weak)) int mvpGetVariationModel(void * handle, void *RefImage, void *VarImage) { return 0; }  /* src/MvpPatInspect/MvpPatInspectaApi.cs */
__attribute__((weak)) int mvpOCRCreate(void *handle, void *param) { return 0; }  /* src/OCR/MvpOCRToolXL.cs */
__attribute__((weak)) int mvpOCRFreeModel(void *modelHandle) { return 0; }  /* src/OCR/MvpOCRToolXL.cs */
__attribute__((weak)) int mvpOCRGenerateTrfFile(void * inputInfo, void * labelStr, void * dstTrfFileName) { return 0; }  /* src/OCR/MvpOCRToolXL.cs */
__attribute__((weak)) int mvpOCRGetConfig(void * handle, void *param) { return 0; }  /* src/OCR/MvpOCRToolXL.cs */
__attribute__((weak)) int mvpOCRGetDebug(void * handle, void *param) { return 0; }  /* src/OCR/MvpOCRToolXL.cs */
__attribute__((weak)) int mvpOCRGetDeviceInfo(void * handle, void *device) { return 0; }  /* src/OCR/MvpOCRToolXL.cs */
__attribute__((weak)) int mvpOCRGetModelFileVersion(void * modelPath, void *version) { return 0; }  /* src/OCR/MvpOCRToolXL.cs */
__attribute__((weak)) int mvpOCRGetModelLabels(void * handle, void *labels, int modelType) { return 0; }  /* src/OCR/MvpOCRToolXL.cs */
__attribute__((weak)) int mvpOCRGetModelVersion(void *modelHandle, void *version) { return 0; }  /* src/OCR/MvpOCRToolXL.cs */
__attribute__((weak)) int mvpOCRGetTrfFileInfo(void * trfFileName, void * trfInfo, void * labelString) { return 0; }  /* src/OCR/MvpOCRToolXL.cs */
__attribute__((weak)) int mvpOCRGetVersion(void *version) { return 0; }  /* src/OCR/MvpOCRToolXL.cs */
__attribute__((weak)) int mvpOCRGraph2Vertex(void *graph, void *pts, int isAngle) { return 0; }  /* src/OCR/MvpOCRToolXL.cs */
__attribute__((weak)) int mvpOCRPatMatchTrainCreate(void *handle, int mode, void * trfFileBuf, int trfFileSize) { return 0; }  /* src/OCR/MvpOCRToolXL.cs */
__attribute__((weak)) int mvpOCRPatMatchTrainProcess(void * handle, void * modelName) { return 0; }  /* src/OCR/MvpOCRToolXL.cs */
__attribute__((weak)) int mvpOCRPatMatchTrainProcessMer(void * handle, void * modelName, void * trfFileBuf, int trfFileSize) { return 0; }  /* src/OCR/MvpOCRToolXL.cs */
__attribute__((weak)) int mvpOCRPatMatchTrainRelease(void * handle) { return 0; }  /* src/OCR/MvpOCRToolXL.cs */
__attribute__((weak)) int mvpOCRProcess(void * handle, void *param, void *result) { return 0; }  /* src/OCR/MvpOCRToolXL.cs */
__attribute__((weak)) int mvpOCRReadModel(void *modelHandle, void * fileName) { return 0; }  /* src/OCR/MvpOCRToolXL.cs */
__attribute__((weak)) int mvpOCRRelease(void *handle) { return 0; }  /* src/OCR/MvpOCRToolXL.cs */
__attribute__((weak)) int mvpOCRResetGraphROI(void * mvpGraphROI, int width, int height, void * mvpRestRect) { return 0; }  /* src/OCR/MvpOCRToolXL.cs */
__attribute__((weak)) int mvpOCRResetHandle(void * handle, void *param) { return 0; }  /* src/OCR/MvpOCRToolXL.cs */
__attribute__((weak)) int mvpOCRResult2Json(void * handle, void *result, void *jsonString) { return 0; }  /* src/OCR/MvpOCRToolXL.cs */
__attribute__((weak)) int mvpOCRSetConfig(void * handle, void *param) { return 0; }  /* src/OCR/MvpOCRToolXL.cs */
__attribute__((weak)) int mvpPrepareDirectVariationModel(void *refImage, void *varImage, void * handle, void *AbsThreshold, int AbsThresNum, void *VarThreshold, int VarThresNum) { return 0; }  /* src/MvpPatInspect/MvpPatInspectaApi.cs */
__attribute__((weak)) int mvpPrepareVariationModel(void * handle, void *AbsThreshold, int AbsThresNum, void *VarThreshold, int VarThresNum) { return 0; }  /* src/MvpPatInspect/MvpPatInspectaApi.cs */
__attribute__((weak)) int mvpReadVariationModel(void * handle, int /* String by value */ filePath) { return 0; }  /* src/MvpPatInspect/MvpPatInspectaApi.cs */
__attribute__((weak)) int mvpSmartPredictCreate(void *handle, int /* MvpSmartPredictChannelParam by value */ param) { return 0; }  /* src/SmartPredict/SmartPredictApi.cs */
__attribute__((weak)) int mvpSmartPredictDeployModel(void * srcModelPath, void * dstModelPath) { return 0; }  /* src/SmartPredict/SmartPredictApi.cs */
__attribute__((weak)) int mvpSmartPredictExtractFeature(void * handle, void *param) { return 0; }  /* src/SmartPredict/SmartPredictApi.cs */
__attribute__((weak)) int mvpSmartPredictFreeModel(void *modelHandle) { return 0; }  /* src/SmartPredict/SmartPredictApi.cs */
__attribute__((weak)) int mvpSmartPredictFreeModelInfo(void *modelInfo) { return 0; }  /* src/SmartPredict/SmartPredictApi.cs */
__attribute__((weak)) int mvpSmartPredictGetConfig(void * handle, void *param) { return 0; }  /* src/SmartPredict/SmartPredictApi.cs */
__attribute__((weak)) int mvpSmartPredictGetDeviceInfo(void * handle, void *device) { return 0; }  /* src/SmartPredict/SmartPredictApi.cs */
__attribute__((weak)) int mvpSmartPredictGetExternelResult(void * handle, void *externelParam, void *externelRes) { return 0; }  /* src/SmartPredict/SmartPredictApi.cs */
__attribute__((weak)) int mvpSmartPredictGetLabelColor(void * handle, int num, void *color) { return 0; }  /* src/SmartPredict/SmartPredictApi.cs */
__attribute__((weak)) int mvpSmartPredictGetLabelName(void * handle, void *labelName) { return 0; }  /* src/SmartPredict/SmartPredictApi.cs */
__attribute__((weak)) int mvpSmartPredictGetLayerMaps(void * handle, void * layerName, void *outPutData, void *outshape) { return 0; }  /* src/SmartPredict/SmartPredictApi.cs */
__attribute__((weak)) int mvpSmartPredictGetModelInfo(void * model, void *modelInfo) { return 0; }  /* src/SmartPredict/SmartPredictApi.cs */
__attribute__((weak)) int mvpSmartPredictGetRectangleVertex(void * rect, void *pts) { return 0; }  /* src/SmartPredict/SmartPredictApi.cs */
__attribute__((weak)) int mvpSmartPredictGetSegmentColorImg(void * handle, void *segImage) { return 0; }  /* src/SmartPredict/SmartPredictApi.cs */
__attribute__((weak)) int mvpSmartPredictGetVersion(void *version) { return 0; }  /* src/SmartPredict/SmartPredictApi.cs */
__attribute__((weak)) int mvpSmartPredictProcess(void * handle, void *param, void *result) { return 0; }  /* src/SmartPredict/SmartPredictApi.cs */
__attribute__((weak)) int mvpSmartPredictReadFeatureModel(void * handle, void * featureModelPath) { return 0; }  /* src/SmartPredict/SmartPredictApi.cs */
__attribute__((weak)) int mvpSmartPredictReadModel(void *modelHandle, void * modelPath) { return 0; }  /* src/SmartPredict/SmartPredictApi.cs */
__attribute__((weak)) int mvpSmartPredictRelease(void *handle) { return 0; }  /* src/SmartPredict/SmartPredictApi.cs */
__attribute__((weak)) int mvpSmartPredictResetHandle(void * handle, void *param) { return 0; }  /* src/SmartPredict/SmartPredictApi.cs */
__attribute__((weak)) int mvpSmartPredictResult2Json(void * handle, void *jsonString) { return 0; }  /* src/SmartPredict/SmartPredictApi.cs */
__attribute__((weak)) int mvpSmartPredictSetConfig(void * handle, void *param) { return 0; }  /* src/SmartPredict/SmartPredictApi.cs */
__attribute__((weak)) int mvpSmartPredictTrain(void * handle, void * featureModelPath) { return 0; }  /* src/SmartPredict/SmartPredictApi.cs */
__attribute__((weak)) int mvpSmartPredictWriteFeatureModel(void * handle, void * featureModelPath) { return 0; }  /* src/SmartPredict/SmartPredictApi.cs */
__attribute__((weak)) int mvpTrainVariationModel(void * handle, void * idealImgs, int imgNums) { return 0; }  /* src/MvpPatInspect/MvpPatInspectaApi.cs */
__attribute__((weak)) int mvpWriteVariationModel(void * handle, int /* String by value */ filePath) { return 0; }  /* src/MvpPatInspect/MvpPatInspectaApi.cs */
