/* Plain stand-in of the native engine: a weak default for every entry point that the C# declares.
   Each answers success (0) and leaves its outputs as the caller seeded them; the files beside this one
   override the entry points that do real work. Generated from the DllImport declarations. */

__attribute__((weak)) void acceptMouseEvent(long long windowHandle, int accept) { }  /* src/WindowsControls/WindowsClasss/MvpWindowsApi.cs */
__attribute__((weak)) int bcCalGlobMemSize(void *param) { return 0; }  /* src/Recognition/BarCode/BarCodeApi.cs */
__attribute__((weak)) int bcCalMemSize(void *param) { return 0; }  /* src/Recognition/BarCode/BarCodeApi.cs */
__attribute__((weak)) int dcCalcMemSize(void *param) { return 0; }  /* src/Recognition/DataCode/DataCodeApi.cs */
__attribute__((weak)) int fnMvpRobotAngleInvert(int bInvert) { return 0; }  /* src/Calibration/CalibrationCommon/CalibrationApi.cs */
__attribute__((weak)) int fnMvpRobotPositionCal(void * inModelPos, void * inTeachPos, void * inRunPos, int type, void *outDesPos) { return 0; }  /* src/Calibration/CalibrationCommon/CalibrationApi.cs */
__attribute__((weak)) int mvpAbsDiffImage(void *imgSrc1, void *imgSrc2, void *imgDst, float mult) { return 0; }  /* src/MvpArithmetic/MvpArithmeticApi.cs */
__attribute__((weak)) int mvpAbsImage(void *imgSrc, void *imgDst) { return 0; }  /* src/MvpArithmetic/MvpArithmeticApi.cs */
__attribute__((weak)) int mvpAccessChannel(void *imgSrc, void *imgDst, int channel) { return 0; }  /* src/ToolInterface/ToolInterfaceApi.cs */
__attribute__((weak)) int mvpAddImage(void *imgSrc1, void *imgSrc2, void *imgDst, float mult, float add) { return 0; }  /* src/MvpArithmetic/MvpArithmeticApi.cs */
__attribute__((weak)) int mvpAddMetrologyObjectCircleMeasure(void * MetrologyHandle, void * Row, void * Column, void * Radius, int CircleObjNum, float MeasureLength1, float MeasureLength2, int FilterHalfSize, float MeasureThreshold, void * GenParamName, void * GenParamValue, int ParamNum, void *index) { return 0; }  /* src/MeasureTool/MvpMetrology/MvpMetrology.cs */
__attribute__((weak)) int mvpAddMetrologyObjectLineMeasure(void * MetrologyHandle, void * RowBegin, void * ColumnBegin, void * RowEnd, void * ColumnEnd, int LineObjNum, float MeasureLength1, float MeasureLength2, int FilterHalfSize, float MeasureThreshold, void * GenParamName, void * GenParamValue, int ParamNum, void *index) { return 0; }  /* src/MeasureTool/MvpMetrology/MvpMetrology.cs */
__attribute__((weak)) int mvpAffineTransContourXld(void *contour, void *contourAffineTrans, void *homMat) { return 0; }  /* src/MvpContour/MvpContourApi.cs */
__attribute__((weak)) int mvpAffineTransImage(void *imgSrc, void *imgDst, void *homMat, int interpolation, int adaptImageSize) { return 0; }  /* src/MvpArithmetic/MvpArithmeticApi.cs */
__attribute__((weak)) int mvpAffineTransImageSize(void *imgSrc, void *imgDst, void *homMat, int height, int width, int interpolation) { return 0; }  /* src/MvpArithmetic/MvpArithmeticApi.cs */
__attribute__((weak)) int mvpAffineTransPixel(void *homMat, void *ptSrc, int ptNum, void *ptDst) { return 0; }  /* src/MvpHomMat2d/MvpHomMat2dApi.cs */
__attribute__((weak)) int mvpAffineTransPoint2d(void *homMat, void *ptSrc, int ptNum, void *ptDst) { return 0; }  /* src/MvpHomMat2d/MvpHomMat2dApi.cs */
__attribute__((weak)) int mvpAffineTransRegion(void *regSrc, void *regAffineTrans, void *homMat, int interpolation) { return 0; }  /* src/Region/RegionApi.cs */
__attribute__((weak)) int mvpAlignCalcMemSize(void *param) { return 0; }  /* src/ShapeMatching/ShapeMatchingApi.cs */
__attribute__((weak)) int mvpAlignCreate(void *handle, void *param) { return 0; }  /* src/ShapeMatching/ShapeMatchingApi.cs */
__attribute__((weak)) int mvpAlignCreateModel(void *model) { return 0; }  /* src/ShapeMatching/ShapeMatchingApi.cs */
__attribute__((weak)) int mvpAlignCreateResult(void *result) { return 0; }  /* src/ShapeMatching/ShapeMatchingApi.cs */
__attribute__((weak)) int mvpAlignGetConfig(void * handle, void *param) { return 0; }  /* src/ShapeMatching/ShapeMatchingApi.cs */
__attribute__((weak)) int mvpAlignGetModelHeight(void * fileName) { return 0; }  /* src/ShapeMatching/ShapeMatchingApi.cs */
__attribute__((weak)) int mvpAlignGetModelWidth(void * fileName) { return 0; }  /* src/ShapeMatching/ShapeMatchingApi.cs */
__attribute__((weak)) int mvpAlignGetTrainingCenter(void * fileName, void *originX, void *originY) { return 0; }  /* src/ShapeMatching/ShapeMatchingApi.cs */
__attribute__((weak)) int mvpAlignGetVersion(void *version) { return 0; }  /* src/ShapeMatching/ShapeMatchingApi.cs */
__attribute__((weak)) int mvpAlignMatching(void * handle, void *image, void * roi, void * model, void *result) { return 0; }  /* src/ShapeMatching/ShapeMatchingApi.cs */
__attribute__((weak)) int mvpAlignProcess(void * handle, void *param, void *result) { return 0; }  /* src/ShapeMatching/ShapeMatchingApi.cs */
__attribute__((weak)) int mvpAlignReadModel(void * model, void * fileName) { return 0; }  /* src/ShapeMatching/ShapeMatchingApi.cs */
__attribute__((weak)) int mvpAlignRelease(void *handle) { return 0; }  /* src/ShapeMatching/ShapeMatchingApi.cs */
__attribute__((weak)) int mvpAlignReleaseModel(void *model) { return 0; }  /* src/ShapeMatching/ShapeMatchingApi.cs */
__attribute__((weak)) int mvpAlignReleaseResult(void *result) { return 0; }  /* src/ShapeMatching/ShapeMatchingApi.cs */
__attribute__((weak)) int mvpAlignSetConfig(void * handle, void *param) { return 0; }  /* src/ShapeMatching/ShapeMatchingApi.cs */
__attribute__((weak)) int mvpAlignTraining(void * handle, void *image, void * maskRoi, void * model) { return 0; }  /* src/ShapeMatching/ShapeMatchingApi.cs */
__attribute__((weak)) int mvpAlignWriteModel(void * model, void * fileName) { return 0; }  /* src/ShapeMatching/ShapeMatchingApi.cs */
__attribute__((weak)) int mvpAngleLineLine(int /* MvpLinePA64f by value */ lineA, int /* MvpLinePA64f by value */ lineB, void *angle) { return 0; }  /* src/MeasureTool/H_MvpMeasureApi.cs */
__attribute__((weak)) int mvpAngleLlInner(double rowBegin1, double colBegin1, double rowEnd1, double colEnd1, double rowBegin2, double colBegin2, double rowEnd2, double colEnd2, void *angle) { return 0; }  /* src/MeasureTool/H_MvpMeasureApi.cs */
__attribute__((weak)) int mvpAnglePointPoint(int /* MvpPoint2D64f by value */ pointA, int /* MvpPoint2D64f by value */ pointB, void *angle) { return 0; }  /* src/MeasureTool/H_MvpMeasureApi.cs */
__attribute__((weak)) int mvpAppendChannel(void *multiChannelImage, void *image, void *imageExtended) { return 0; }  /* src/ToolInterface/ToolInterfaceApi.cs */
__attribute__((weak)) int mvpApplyColorTransLut(void *imgSrc1, void *imgSrc2, void *imgSrc3, void *imgDst1, void *imgDst2, void *imgDst3, void * colorTransLUTHandle) { return 0; }  /* src/ToolInterface/ToolInterfaceApi.cs */
__attribute__((weak)) int mvpApplyMetrologyModel(void *Image, void * MetrologyHandle) { return 0; }  /* src/MeasureTool/MvpMetrology/MvpMetrology.cs */
__attribute__((weak)) int mvpAreaCenter(void *regSrc, void *area, void *row, void *column, void *nRegs) { return 0; }  /* src/Region/RegionApi.cs */
__attribute__((weak)) int mvpAreaCenterContourXld(void *contourSrc, void *area, void *row, void *column, void *pointOrder, void *nContours) { return 0; }  /* src/MvpContour/MvpContourApi.cs */
__attribute__((weak)) int mvpAreaCenterGray(void *regSrc, void *imgSrc, void *area, void *row, void *column, void *nRegs) { return 0; }  /* src/Region/RegionApi.cs */
__attribute__((weak)) int mvpAreaCenterPointsContourXld(void *contourDst, void *area, void *row, void *column, void *nContours) { return 0; }  /* src/MvpContour/MvpContourApi.cs */
__attribute__((weak)) int mvpAreaHoles(void *regSrc, void *area, void *nRegs) { return 0; }  /* src/Region/RegionApi.cs */
__attribute__((weak)) void mvpAttachMouseCallback(long long windowHandle, int /* MouseCALLBACK by value */ callBack) { }  /* src/WindowsControls/WindowsClasss/MvpWindowsApi.cs */
__attribute__((weak)) void mvpAttachMouseCallbackWPF(long long windowHandle, int /* MouseCALLBACKWPF by value */ callBack) { }  /* src/WindowsControls/WindowsClasss/MvpWindowsApi.cs */
__attribute__((weak)) int mvpAutoFRectCreate(void *handle, void *param) { return 0; }  /* src/Location/AutoFindRectangle/AutoFindRectangleAPI.cs */
__attribute__((weak)) int mvpAutoFRectGetConfig(void * handle, void *param) { return 0; }  /* src/Location/AutoFindRectangle/AutoFindRectangleAPI.cs */
__attribute__((weak)) int mvpAutoFRectProcess(void * handle, void *param, void *result) { return 0; }  /* src/Location/AutoFindRectangle/AutoFindRectangleAPI.cs */
__attribute__((weak)) int mvpAutoFRectRelease(void *handle) { return 0; }  /* src/Location/AutoFindRectangle/AutoFindRectangleAPI.cs */
__attribute__((weak)) int mvpAutoFRectSetConfig(void * handle, void *param) { return 0; }  /* src/Location/AutoFindRectangle/AutoFindRectangleAPI.cs */
__attribute__((weak)) int mvpAutoFRectSetReference(void * handle, void *image, int /* Common.Params.MvpRectangle by value */ roi) { return 0; }  /* src/Location/AutoFindRectangle/AutoFindRectangleAPI.cs */
__attribute__((weak)) int mvpAutoFlCreate(void *handle, void *param) { return 0; }  /* src/Location/AutoFindLine/AutoFindLineAPI.cs */
__attribute__((weak)) int mvpAutoFlGetConfig(void * handle, void *param) { return 0; }  /* src/Location/AutoFindLine/AutoFindLineAPI.cs */
__attribute__((weak)) int mvpAutoFlProcess(void * handle, void *param, void *result) { return 0; }  /* src/Location/AutoFindLine/AutoFindLineAPI.cs */
__attribute__((weak)) int mvpAutoFlRelease(void *handle) { return 0; }  /* src/Location/AutoFindLine/AutoFindLineAPI.cs */
__attribute__((weak)) int mvpAutoFlSetConfig(void * handle, void *param) { return 0; }  /* src/Location/AutoFindLine/AutoFindLineAPI.cs */
__attribute__((weak)) int mvpAutoFlSetReference(void * handle, void *image, int /* MvpRectangle by value */ roi) { return 0; }  /* src/Location/AutoFindLine/AutoFindLineAPI.cs */
__attribute__((weak)) int mvpAutoThreshold(void *image, void *regDst, double sigma) { return 0; }  /* src/Region/RegionApi.cs */
__attribute__((weak)) int mvpAutofcCreate(void *handle, void *param) { return 0; }  /* src/Location/AutoFindCircle/AutoFindCircleApi.cs */
__attribute__((weak)) int mvpAutofcGetConfig(void * handle, void *param) { return 0; }  /* src/Location/AutoFindCircle/AutoFindCircleApi.cs */
__attribute__((weak)) int mvpAutofcProcess(void * handle, void *param, void *result) { return 0; }  /* src/Location/AutoFindCircle/AutoFindCircleApi.cs */
__attribute__((weak)) int mvpAutofcRelease(void *handle) { return 0; }  /* src/Location/AutoFindCircle/AutoFindCircleApi.cs */
__attribute__((weak)) int mvpAutofcSetConfig(void * handle, void *param) { return 0; }  /* src/Location/AutoFindCircle/AutoFindCircleApi.cs */
__attribute__((weak)) int mvpAutofcSetReference(void * handle, void *image, int /* MvpRectangle by value */ roi) { return 0; }  /* src/Location/AutoFindCircle/AutoFindCircleApi.cs */
__attribute__((weak)) int mvpBcCreate(void *handle, void *param) { return 0; }  /* src/Recognition/BarCode/BarCodeApi.cs */
__attribute__((weak)) int mvpBcGetConfig(void * handle, void *param) { return 0; }  /* src/Recognition/BarCode/BarCodeApi.cs */
__attribute__((weak)) int mvpBcGetVersion(void * handle, void *version) { return 0; }  /* src/Recognition/BarCode/BarCodeApi.cs */
__attribute__((weak)) int mvpBcProcess(void * handle, void *param, void *result) { return 0; }  /* src/Recognition/BarCode/BarCodeApi.cs */
__attribute__((weak)) int mvpBcRelease(void *handle) { return 0; }  /* src/Recognition/BarCode/BarCodeApi.cs */
__attribute__((weak)) int mvpBcSetConfig(void * handle, void *param) { return 0; }  /* src/Recognition/BarCode/BarCodeApi.cs */
__attribute__((weak)) int mvpBgrToGray(void *imgSrc, void *imgDst) { return 0; }  /* src/ToolInterface/ToolInterfaceApi.cs */
__attribute__((weak)) int mvpBgrToHsv(void *imgSrc, void *imgH, void *imgS, void *imgV) { return 0; }  /* src/ToolInterface/ToolInterfaceApi.cs */
__attribute__((weak)) int mvpBgrToRgb(void *imgSrc, void *imgDst) { return 0; }  /* src/ToolInterface/ToolInterfaceApi.cs */
__attribute__((weak)) int mvpBinThresholdDomain(void *image, void * domain, void *regDst) { return 0; }  /* src/Region/RegionApi.cs */
__attribute__((weak)) int mvpBinThresholdDomainEx(void *image, void *regDst) { return 0; }  /* src/Region/RegionApi.cs */
__attribute__((weak)) int mvpBinaryThresholdDomain(void *image, void * domain, void *regDst, int method, int lightOrDark, void *usedThreshold) { return 0; }  /* src/Region/RegionApi.cs */
__attribute__((weak)) int mvpBinaryThresholdDomainEx(void *image, void *regDst, int method, int lightOrDark, void *usedThreshold) { return 0; }  /* src/Region/RegionApi.cs */
__attribute__((weak)) int mvpBinaryToRegion(void *imgBin, void *regDst) { return 0; }  /* src/Region/RegionApi.cs */
__attribute__((weak)) int mvpBinomialFilter(void *imgSrc, void *imgDst, int maskHeight, int maskWidth) { return 0; }  /* src/MvpArithmetic/MvpArithmeticApi.cs */
__attribute__((weak)) int mvpBlobCreate(void *handle, void *param) { return 0; }  /* src/Location/Blob/Params/BlobApi.cs */
__attribute__((weak)) int mvpBlobGetConfig(void * handle, void *param) { return 0; }  /* src/Location/Blob/Params/BlobApi.cs */
__attribute__((weak)) int mvpBlobProcess(void * handle, void *param, void *result) { return 0; }  /* src/Location/Blob/Params/BlobApi.cs */
__attribute__((weak)) int mvpBlobRelease(void *handle) { return 0; }  /* src/Location/Blob/Params/BlobApi.cs */
__attribute__((weak)) int mvpBlobSetConfig(void * handle, void *param) { return 0; }  /* src/Location/Blob/Params/BlobApi.cs */
__attribute__((weak)) int mvpBoundary(void *region, void *skeleton, int boundaryType) { return 0; }  /* src/Region/RegionApi.cs */
__attribute__((weak)) int mvpCalibCalcHomography(void * handle, void *corners, void *result) { return 0; }  /* src/Calibration/CalibrationCommon/CalibrationApi.cs */
__attribute__((weak)) int mvpCalibCreate(void *handle, void *param) { return 0; }  /* src/Calibration/CalibrationCommon/CalibrationApi.cs */
__attribute__((weak)) int mvpCalibExtractCorners(void * handle, void *param, void *corners) { return 0; }  /* src/Calibration/CalibrationCommon/CalibrationApi.cs */
__attribute__((weak)) int mvpCalibGenPlate(int type, void * param, void * filename) { return 0; }  /* src/Calibration/CalibrationCommon/CalibrationApi.cs */
__attribute__((weak)) int mvpCalibGetConfig(void * handle, void *param) { return 0; }  /* src/Calibration/CalibrationCommon/CalibrationApi.cs */
__attribute__((weak)) int mvpCalibInitRectifyMap(void * handle, void *param) { return 0; }  /* src/Calibration/CalibrationCommon/CalibrationApi.cs */
__attribute__((weak)) int mvpCalibReadCamPar(void * handle, void * fileName) { return 0; }  /* src/Calibration/CalibrationCommon/CalibrationApi.cs */
__attribute__((weak)) int mvpCalibRelease(void *handle) { return 0; }  /* src/Calibration/CalibrationCommon/CalibrationApi.cs */
__attribute__((weak)) int mvpCalibRemap(void * handle, void *imgSrc, void *imgDst) { return 0; }  /* src/Calibration/CalibrationCommon/CalibrationApi.cs */
__attribute__((weak)) int mvpCalibSetConfig(void * handle, void *param) { return 0; }  /* src/Calibration/CalibrationCommon/CalibrationApi.cs */
__attribute__((weak)) int mvpCalibTransPoint(void * handle, int npt, void * ptIn, void * ptOut, int /* MvpCalibTransType by value */ flag, double worldZ) { return 0; }  /* src/Calibration/CalibrationCommon/CalibrationApi.cs */
__attribute__((weak)) int mvpCalibWriteCamPar(void * handle, void * fileName) { return 0; }  /* src/Calibration/CalibrationCommon/CalibrationApi.cs */
__attribute__((weak)) int mvpCannyAmp(void *imgSrc, void *imgDst, double lowThreshold, double highThreshold, int L2graient) { return 0; }  /* src/MvpArithmetic/MvpArithmeticApi.cs */
__attribute__((weak)) int mvpChangeDomain(void *imgSrc, void *regSrc, void *imgDst) { return 0; }  /* src/Region/RegionApi.cs */
__attribute__((weak)) int mvpCircularity(void *regSrc, void *circular, void *nRegs) { return 0; }  /* src/Region/RegionApi.cs */
__attribute__((weak)) int mvpCircularityContourXld(void *contour, void *circularity, void *nContours) { return 0; }  /* src/MvpContour/MvpContourApi.cs */
__attribute__((weak)) int mvpClearAllWindow(void) { return 0; }  /* src/ToolInterface/ToolInterfaceApi.cs */
__attribute__((weak)) int mvpClearColorTransLut(void *colorTransLUTHandle) { return 0; }  /* src/ToolInterface/ToolInterfaceApi.cs */
__attribute__((weak)) int mvpClearContent(long long windowHandle, int type) { return 0; }  /* src/WindowsControls/WindowsClasss/MvpWindowsApi.cs */
__attribute__((weak)) int mvpClearContourXld(void *contourObj) { return 0; }  /* src/MvpContour/MvpContourApi.cs */
__attribute__((weak)) int mvpClearContourXldTuple(void * tuple) { return 0; }  /* src/MvpContour/MvpContourApi.cs */
__attribute__((weak)) int mvpClearMetrologyModel(void *MetrologyHandle) { return 0; }  /* src/MeasureTool/MvpMetrology/MvpMetrology.cs */
__attribute__((weak)) int mvpClearRegion(void *regObj) { return 0; }  /* src/Region/RegionApi.cs */
__attribute__((weak)) int mvpClearRegionTuple(void * buff) { return 0; }  /* src/Region/RegionApi.cs */
__attribute__((weak)) int mvpClearTuple(void * tuple) { return 0; }  /* src/ToolInterface/ToolInterfaceApi.cs */
__attribute__((weak)) int mvpClearWindow(void * name) { return 0; }  /* src/ToolInterface/ToolInterfaceApi.cs */
__attribute__((weak)) int mvpClearWindowEx(long long windowHandle) { return 0; }  /* src/WindowsControls/WindowsClasss/MvpWindowsApi.cs */
__attribute__((weak)) int mvpCloseMeasure(void *MeasureHandle) { return 0; }  /* src/MeasureTool/H_MvpMeasureApi.cs */
__attribute__((weak)) int mvpCloseWindow(long long windowHandle) { return 0; }  /* src/WindowsControls/WindowsClasss/MvpWindowsApi.cs */
__attribute__((weak)) int mvpClosingCircle(void *regSrc, void *regDst, float radius) { return 0; }  /* src/Region/RegionApi.cs */
__attribute__((weak)) int mvpClosingRectangle1(void *regSrc, void *regDst, int sWidth, int sHeight) { return 0; }  /* src/Region/RegionApi.cs */
__attribute__((weak)) int mvpCodeCreate(void *handle, void *param) { return 0; }  /* src/MvpDlCode/MvpCodeReaderDlApi.cs */
__attribute__((weak)) int mvpCodeGetConfig(void * handle, int /* Byte by value */ name, int /* Byte by value */ value) { return 0; }  /* src/MvpDlCode/MvpCodeReaderDlApi.cs */
__attribute__((weak)) int mvpCodeProcess(void * handle, void *param, void *result) { return 0; }  /* src/MvpDlCode/MvpCodeReaderDlApi.cs */
__attribute__((weak)) int mvpCodeRelease(void *handle) { return 0; }  /* src/MvpDlCode/MvpCodeReaderDlApi.cs */
__attribute__((weak)) int mvpCodeSetConfig(void * handle, int /* Byte by value */ name, int /* Byte by value */ value) { return 0; }  /* src/MvpDlCode/MvpCodeReaderDlApi.cs */
__attribute__((weak)) int mvpCodeShowConfigHelp(void * handle, void *vlaue) { return 0; }  /* src/MvpDlCode/MvpCodeReaderDlApi.cs */
__attribute__((weak)) int mvpCompactness(void *regSrc, void *compact, void *nRegs) { return 0; }  /* src/Region/RegionApi.cs */
__attribute__((weak)) int mvpCompactnessContourXld(void *contour, void *compactness, void *nContours) { return 0; }  /* src/MvpContour/MvpContourApi.cs */
__attribute__((weak)) int mvpCompareGradDirectionContourXld(void *contourModel, void *contourTodo, float distThr, int tupleSize, int smoothSize, int iterations, void *contourDst) { return 0; }  /* src/MvpContour/MvpContourApi.cs */
__attribute__((weak)) int mvpComplement(void *regions, void *regionComplements) { return 0; }  /* src/Region/RegionApi.cs */
__attribute__((weak)) int mvpCompose3(void *img1, void *img2, void *img3, void *imgDst) { return 0; }  /* src/ToolInterface/ToolInterfaceApi.cs */
__attribute__((weak)) int mvpCompose3Planar(void *img1, void *img2, void *img3, void *imgDst) { return 0; }  /* src/ToolInterface/ToolInterfaceApi.cs */
__attribute__((weak)) int mvpConcatContourXld(void *contourSrc1, void *contourSrc2, void *contourConcat) { return 0; }  /* src/MvpContour/MvpContourApi.cs */
__attribute__((weak)) int mvpConcatRegion(void *regSrc1, void *regSrc2, void *regConcat) { return 0; }  /* src/Region/RegionApi.cs */
__attribute__((weak)) int mvpConcentricity(int /* MvpCircle64f by value */ circleA, int /* MvpCircle64f by value */ circleB, void *distance) { return 0; }  /* src/MeasureTool/H_MvpMeasureApi.cs */
__attribute__((weak)) int mvpConnectAndHoles(void *regSrc, void *numConnected, void *numHoles, void *nRegs) { return 0; }  /* src/Region/RegionApi.cs */
__attribute__((weak)) int mvpConnection(void *regSrc, void *regDst) { return 0; }  /* src/Region/RegionApi.cs */
__attribute__((weak)) int mvpContlength(void *regSrc, void *contLength, void *nRegs) { return 0; }  /* src/Region/RegionApi.cs */
__attribute__((weak)) int mvpContourPointNumContourXld(void *contour, void *length, void *nContours) { return 0; }  /* src/MvpContour/MvpContourApi.cs */
__attribute__((weak)) int mvpContourXldToImage(void *contourSrc, void *imgDst, int channel, void * color, int width, int height) { return 0; }  /* src/MvpContour/MvpContourApi.cs */
__attribute__((weak)) int mvpConvertImageDataType(void *imgSrc, void *imgDst, int dataType) { return 0; }  /* src/ToolInterface/ToolInterfaceApi.cs */
__attribute__((weak)) int mvpConvertImagePixelFormat(void *imgSrc, void *imgDst, int pixelFormat) { return 0; }  /* src/ToolInterface/ToolInterfaceApi.cs */
__attribute__((weak)) int mvpConvexity(void *regSrc, void *convexityy, void *nRegs) { return 0; }  /* src/Region/RegionApi.cs */
__attribute__((weak)) int mvpConvexityContourXld(void *contour, void *convexity, void *nContours) { return 0; }  /* src/MvpContour/MvpContourApi.cs */
__attribute__((weak)) int mvpCoocFeatureImage(void *imgSrc, void *mvpRegion, int ldGray, int deviationVal, void *energy, void *correlation, void *homogeneity, void *contrast) { return 0; }  /* src/ToolInterface/ToolInterfaceApi.cs */
__attribute__((weak)) int mvpCoocFeatureMatrix(void *imgSrc, void *energy, void *correlation, void *homogeneity, void *contrast) { return 0; }  /* src/ToolInterface/ToolInterfaceApi.cs */
__attribute__((weak)) int mvpCopyContourXld(void *contourSrc, void *contourDst, int index, int numObj) { return 0; }  /* src/MvpContour/MvpContourApi.cs */
__attribute__((weak)) int mvpCopyImage(void *imgSrc, void *imgDst) { return 0; }  /* src/ToolInterface/ToolInterfaceApi.cs */
__attribute__((weak)) int mvpCopyRegion(void *regSrc, void *regDst, int index, int numObj) { return 0; }  /* src/Region/RegionApi.cs */
__attribute__((weak)) int mvpCountChannels(void *imgSrc, void *channels) { return 0; }  /* src/ToolInterface/ToolInterfaceApi.cs */
__attribute__((weak)) int mvpCountRegion(void *regObj, void *number) { return 0; }  /* src/Region/RegionApi.cs */
__attribute__((weak)) int mvpCountSeconds(void *milliSeconds) { return 0; }  /* src/ToolInterface/ToolInterfaceApi.cs */
__attribute__((weak)) int mvpCoverImageInternal(void *imgSrc, void *imgSrc2, void *imgDst) { return 0; }  /* src/ToolInterface/ToolInterfaceApi.cs */
__attribute__((weak)) int mvpCpCreate(void *handle, void *param) { return 0; }  /* src/MeasureTool/CaliperTool/CaliperToolApi.cs */
__attribute__((weak)) int mvpCpGetConfig(void * handle, void *param) { return 0; }  /* src/MeasureTool/CaliperTool/CaliperToolApi.cs */
__attribute__((weak)) int mvpCpGetVersion(void * handle, void *version) { return 0; }  /* src/MeasureTool/CaliperTool/CaliperToolApi.cs */
__attribute__((weak)) int mvpCpProcess(void * handle, void *param, void *result) { return 0; }  /* src/MeasureTool/CaliperTool/CaliperToolApi.cs */
__attribute__((weak)) int mvpCpRelease(void *handle) { return 0; }  /* src/MeasureTool/CaliperTool/CaliperToolApi.cs */
__attribute__((weak)) int mvpCpSetConfig(void * handle, void *param) { return 0; }  /* src/MeasureTool/CaliperTool/CaliperToolApi.cs */
__attribute__((weak)) int mvpCreateCircle(int /* MvpPoint2D64f by value */ centerPoint, double radius, void *circle) { return 0; }  /* src/MeasureTool/H_MvpMeasureApi.cs */
__attribute__((weak)) int mvpCreateColorTransLut(int colorSpace, int transDirection, int numBits, void *colorTransLUTHandle) { return 0; }  /* src/ToolInterface/ToolInterfaceApi.cs */
__attribute__((weak)) int mvpCreateEmptyContourXld(void *mvpContours) { return 0; }  /* src/MvpContour/MvpContourApi.cs */
__attribute__((weak)) int mvpCreateEmptyImage(void *img) { return 0; }  /* src/ToolInterface/ToolInterfaceApi.cs */
__attribute__((weak)) int mvpCreateEmptyMaskRoi(void *maskRoi) { return 0; }  /* src/Region/RegionApi.cs */
__attribute__((weak)) int mvpCreateEmptyRegion(void *regObj) { return 0; }  /* src/Region/RegionApi.cs */
__attribute__((weak)) int mvpCreateEmptyTuple(void *tuple) { return 0; }  /* src/Tuple/MvpTupleApi.cs */
__attribute__((weak)) int mvpCreateImage(void *img, int height, int width, int imgDataType, int imgChannel) { return 0; }  /* src/ToolInterface/ToolInterfaceApi.cs */
__attribute__((weak)) int mvpCreateImageEx(void *img, int height, int width, int imgDataType, int imgChannel, int pixelFormat) { return 0; }  /* src/ToolInterface/ToolInterfaceApi.cs */
__attribute__((weak)) int mvpCreateImagePlanar(void *img, int height, int width, int imgDataType, int imgChannel) { return 0; }  /* src/ToolInterface/ToolInterfaceApi.cs */
__attribute__((weak)) int mvpCreateLine(int /* MvpPoint2D64f by value */ point, float angle, void *line) { return 0; }  /* src/MeasureTool/H_MvpMeasureApi.cs */
__attribute__((weak)) int mvpCreateMetrologyModel(void *MetrologyHandle) { return 0; }  /* src/MeasureTool/MvpMetrology/MvpMetrology.cs */
__attribute__((weak)) int mvpCreateMidperpendicular(int /* MvpPoint2D64f by value */ startPoint, int /* MvpPoint2D64f by value */ endPoint, void *line) { return 0; }  /* src/MeasureTool/H_MvpMeasureApi.cs */
__attribute__((weak)) int mvpCreateParallelLineDistance(double distance, int /* MvpLinePA64f by value */ srcLine, void *dstLine) { return 0; }  /* src/MeasureTool/H_MvpMeasureApi.cs */
__attribute__((weak)) int mvpCreateParallelLinePoint(int /* MvpPoint2D64f by value */ point, int /* MvpLinePA64f by value */ srcLine, void *dstLine) { return 0; }  /* src/MeasureTool/H_MvpMeasureApi.cs */
__attribute__((weak)) int mvpCreatePerpendicularLine(int /* MvpPoint2D64f by value */ point, int /* MvpLinePA64f by value */ srcLine, void *dstLine) { return 0; }  /* src/MeasureTool/H_MvpMeasureApi.cs */
__attribute__((weak)) void * mvpCreateRegionHandle(int imgHeight, int imgWidth) { return 0; }  /* src/Region/RegionApi.cs */
__attribute__((weak)) int mvpCreateSegment(int /* MvpPoint2D64f by value */ startPoint, int /* MvpPoint2D64f by value */ endPoint, void *lineSegment) { return 0; }  /* src/MeasureTool/H_MvpMeasureApi.cs */
__attribute__((weak)) int mvpCreateSegmentAvgSegment(int /* MvpLineSegTwoPt64f by value */ lineSegmentA, int /* MvpLineSegTwoPt64f by value */ lineSegmentB, void *lineSegment) { return 0; }  /* src/MeasureTool/H_MvpMeasureApi.cs */
__attribute__((weak)) int mvpCreateWindow(void * name, int flags) { return 0; }  /* src/ToolInterface/ToolInterfaceApi.cs */
__attribute__((weak)) int mvpCropDomain(void *imgSrc, void *region, void *imgDst) { return 0; }  /* src/ToolInterface/ToolInterfaceApi.cs */
__attribute__((weak)) int mvpCropDomainEx(void *imgSrc, void *imgDst) { return 0; }  /* src/ToolInterface/ToolInterfaceApi.cs */
__attribute__((weak)) int mvpCropPart(void *imgSrc, int row, int col, int height, int width, void *imgDst) { return 0; }  /* src/ToolInterface/ToolInterfaceApi.cs */
__attribute__((weak)) int mvpDcCreate(void *handle, void *param) { return 0; }  /* src/Recognition/DataCode/DataCodeApi.cs */
__attribute__((weak)) int mvpDcGetConfig(void * handle, void *param) { return 0; }  /* src/Recognition/DataCode/DataCodeApi.cs */
__attribute__((weak)) int mvpDcGetVersion(void * handle, void *version) { return 0; }  /* src/Recognition/DataCode/DataCodeApi.cs */
__attribute__((weak)) int mvpDcProcess(void * handle, void *param, void *result) { return 0; }  /* src/Recognition/DataCode/DataCodeApi.cs */
__attribute__((weak)) int mvpDcRelease(void *handle) { return 0; }  /* src/Recognition/DataCode/DataCodeApi.cs */
__attribute__((weak)) int mvpDcSetConfig(void * handle, void *param) { return 0; }  /* src/Recognition/DataCode/DataCodeApi.cs */
__attribute__((weak)) int mvpDecompose3(void *imgSrc, void *img1, void *img2, void *img3) { return 0; }  /* src/ToolInterface/ToolInterfaceApi.cs */
__attribute__((weak)) int mvpDerivateGauss(void *imgSrc, void *imgDst, int sigmaNum, void *sigma, int component) { return 0; }  /* src/ToolInterface/ToolInterfaceApi.cs */
__attribute__((weak)) int mvpDiameterContourXld(void *contour, void *row1, void *column1, void *row2, void *column2, void *diameter, void *nContours) { return 0; }  /* src/MvpContour/MvpContourApi.cs */
__attribute__((weak)) int mvpDiameterRegion(void *regSrc, void *row1, void *column1, void *row2, void *column2, void *diameter, void *nRegs) { return 0; }  /* src/Region/RegionApi.cs */
__attribute__((weak)) int mvpDifference(void *regSrc1, void *regSrc2, void *regDst) { return 0; }  /* src/Region/RegionApi.cs */
__attribute__((weak)) int mvpDilationCircle(void *regSrc, void *regDst, float radius) { return 0; }  /* src/Region/RegionApi.cs */
__attribute__((weak)) int mvpDilationRectangle1(void *regSrc, void *regDst, int sWidth, int sHeight) { return 0; }  /* src/Region/RegionApi.cs */
__attribute__((weak)) int mvpDispArrow(long long windowHandle, double row1, double column1, double row2, double column2, double size) { return 0; }  /* src/WindowsControls/WindowsClasss/MvpWindowsApi.cs */
__attribute__((weak)) int mvpDispCircle(long long windowHandle, double row, double column, double radius) { return 0; }  /* src/WindowsControls/WindowsClasss/MvpWindowsApi.cs */
__attribute__((weak)) int mvpDispCross(long long windowHandle, double row, double column, double size, double angle) { return 0; }  /* src/WindowsControls/WindowsClasss/MvpWindowsApi.cs */
__attribute__((weak)) int mvpDispEllipse(long long windowHandle, double row, double column, double phi, double radius1, double radius2) { return 0; }  /* src/WindowsControls/WindowsClasss/MvpWindowsApi.cs */
__attribute__((weak)) int mvpDispImage(void * name, void *imgSrc) { return 0; }  /* src/ToolInterface/ToolInterfaceApi.cs */
__attribute__((weak)) void mvpDispImageEx(void *image, long long windowHandle) { }  /* src/WindowsControls/WindowsClasss/MvpWindowsApi.cs */
__attribute__((weak)) int mvpDispLine(long long windowHandle, double row1, double column1, double row2, double column2) { return 0; }  /* src/WindowsControls/WindowsClasss/MvpWindowsApi.cs */
__attribute__((weak)) int mvpDispPolygon(long long windowHandle, void * rows, void * columns, int n) { return 0; }  /* src/WindowsControls/WindowsClasss/MvpWindowsApi.cs */
__attribute__((weak)) int mvpDispRectangle1(long long windowHandle, double row1, double column1, double row2, double column2) { return 0; }  /* src/WindowsControls/WindowsClasss/MvpWindowsApi.cs */
__attribute__((weak)) int mvpDispRectangle2(long long windowHandle, double row, double column, double phi, double length1, double length2) { return 0; }  /* src/WindowsControls/WindowsClasss/MvpWindowsApi.cs */
__attribute__((weak)) int mvpDispRegion(void * region, long long windowHandle) { return 0; }  /* src/WindowsControls/WindowsClasss/MvpWindowsApi.cs */
__attribute__((weak)) int mvpDispXld(void * contour, long long windowHandle) { return 0; }  /* src/WindowsControls/WindowsClasss/MvpWindowsApi.cs */
__attribute__((weak)) int mvpDistanceCircleCircle(int /* MvpCircle64f by value */ circleA, int /* MvpCircle64f by value */ circleB, void *distance, void *pointA, void *pointB) { return 0; }  /* src/MeasureTool/H_MvpMeasureApi.cs */
__attribute__((weak)) int mvpDistanceContoursXld(void *contourFrom, void *contourTo, void *contourOut, int mode) { return 0; }  /* src/MvpContour/MvpContourApi.cs */
__attribute__((weak)) int mvpDistanceLineCircle(int /* MvpLinePA64f by value */ line, int /* MvpCircle64f by value */ circle, void *distance, void *linePoint, void *circlePoint) { return 0; }  /* src/MeasureTool/H_MvpMeasureApi.cs */
__attribute__((weak)) int mvpDistanceLr(void *region, void *row1, void *column1, void *row2, void *column2, int nLine, void *distanceMin, void *distanceMax) { return 0; }  /* src/Region/RegionApi.cs */
__attribute__((weak)) int mvpDistancePointCircle(int /* MvpPoint2D64f by value */ point, int /* MvpCircle64f by value */ circle, void *distance, void *circlePoint) { return 0; }  /* src/MeasureTool/H_MvpMeasureApi.cs */
__attribute__((weak)) int mvpDistancePointLine(int /* MvpPoint2D64f by value */ point, int /* MvpLinePA64f by value */ line, void *distance, void *linePoint) { return 0; }  /* src/MeasureTool/H_MvpMeasureApi.cs */
__attribute__((weak)) int mvpDistancePointPoint(int /* MvpPoint2D64f by value */ pointA, int /* MvpPoint2D64f by value */ pointB, void *distance, void *angle) { return 0; }  /* src/MeasureTool/H_MvpMeasureApi.cs */
__attribute__((weak)) int mvpDistancePointSegment(int /* MvpPoint2D64f by value */ point, int /* MvpLineSeg by value */ lineSeg, void *distance, void *segPoint) { return 0; }  /* src/MeasureTool/H_MvpMeasureApi.cs */
__attribute__((weak)) int mvpDistancePr(void *region, void *row, void *column, int nPts, void *distanceMin, void *distanceMax) { return 0; }  /* src/Region/RegionApi.cs */
__attribute__((weak)) int mvpDistanceRrMin(void *region1, void *region2, void *minDistance, void *row1, void *column1, void *row2, void *column2, void *length) { return 0; }  /* src/Region/RegionApi.cs */
__attribute__((weak)) int mvpDistanceSegmentCircle(int /* MvpLineSeg by value */ lineSeg, int /* MvpCircle64f by value */ circle, void *distance, void *segPoint, void *circlePoint) { return 0; }  /* src/MeasureTool/H_MvpMeasureApi.cs */
__attribute__((weak)) int mvpDistanceSegmentLine(int /* MvpLineSeg by value */ segA, int /* MvpLinePA64f by value */ lineB, void *distance, void *segPointA, void *linePointB, int flag) { return 0; }  /* src/MeasureTool/H_MvpMeasureApi.cs */
__attribute__((weak)) int mvpDistanceSegmentSegment(int /* MvpLineSeg by value */ segA, int /* MvpLineSeg by value */ segB, void *distance, void *segPointA, void *segPointB, int flag) { return 0; }  /* src/MeasureTool/H_MvpMeasureApi.cs */
__attribute__((weak)) int mvpDivImage(void *imgSrc1, void *imgSrc2, void *imgDst, float mult, float add) { return 0; }  /* src/MvpArithmetic/MvpArithmeticApi.cs */
__attribute__((weak)) int mvpDrawArrow(void *imgSrc, void *pt1, void *pt2, int /* Params.MvpColor by value */ color, int thickness, int lineType, int shift, double tipLength) { return 0; }  /* src/ToolInterface/ToolInterfaceApi.cs */
__attribute__((weak)) int mvpDrawCircle(void *imgSrc, void *center, int radius, int /* Params.MvpColor by value */ color, int thickness, int lineType, int shift) { return 0; }  /* src/ToolInterface/ToolInterfaceApi.cs */
__attribute__((weak)) int mvpDrawCircleEx(long long windowHandle, void *row, void *column, void *radius) { return 0; }  /* src/WindowsControls/WindowsClasss/MvpWindowsApi.cs */
__attribute__((weak)) int mvpDrawCircleMod(long long windowHandle, double rowIn, double columnIn, double radiusIn, void *row, void *column, void *radius) { return 0; }  /* src/WindowsControls/WindowsClasss/MvpWindowsApi.cs */
__attribute__((weak)) int mvpDrawContourXld(void *contourSrc, void *imgSrc, void *imgDst, int channel, void * color) { return 0; }  /* src/MvpContour/MvpContourApi.cs */
__attribute__((weak)) int mvpDrawEllipse(long long windowHandle, void *row, void *column, void *phi, void *radius1, void *radius2) { return 0; }  /* src/WindowsControls/WindowsClasss/MvpWindowsApi.cs */
__attribute__((weak)) int mvpDrawEllipseMod(long long windowHandle, double rowIn, double columnIn, double phiIn, double radius1In, double radius2In, void *row, void *column, void *phi, void *radius1, void *radius2) { return 0; }  /* src/WindowsControls/WindowsClasss/MvpWindowsApi.cs */
__attribute__((weak)) int mvpDrawLine(void *imgSrc, void *pt1, void *pt2, int /* Params.MvpColor by value */ color, int thickness, int lineType, int shift) { return 0; }  /* src/ToolInterface/ToolInterfaceApi.cs */
__attribute__((weak)) int mvpDrawLineEx(long long windowHandle, void *row1, void *column1, void *row2, void *column2) { return 0; }  /* src/WindowsControls/WindowsClasss/MvpWindowsApi.cs */
__attribute__((weak)) int mvpDrawLineMod(long long windowHandle, double row1In, double column1In, double row2In, double column2In, void *row1, void *column1, void *row2, void *column2) { return 0; }  /* src/WindowsControls/WindowsClasss/MvpWindowsApi.cs */
__attribute__((weak)) int mvpDrawPatternPyramidEdge(void * handle, void *mvpimage) { return 0; }  /* src/ShapeMatching/ShapeMatchingApi.cs */
__attribute__((weak)) int mvpDrawPoint(long long windowHandle, void *row, void *column) { return 0; }  /* src/WindowsControls/WindowsClasss/MvpWindowsApi.cs */
__attribute__((weak)) int mvpDrawPointMod(long long windowHandle, double rowIn, double columnIn, void *row, void *column) { return 0; }  /* src/WindowsControls/WindowsClasss/MvpWindowsApi.cs */
__attribute__((weak)) int mvpDrawPolygon(void *region, long long windowHandle) { return 0; }  /* src/WindowsControls/WindowsClasss/MvpWindowsApi.cs */
__attribute__((weak)) int mvpDrawRectangle(void *imgSrc, void *rect, int /* Params.MvpColor by value */ color, int thickness, int lineType, int shift) { return 0; }  /* src/ToolInterface/ToolInterfaceApi.cs */
__attribute__((weak)) int mvpDrawRectangle1(long long windowHandle, void *row1, void *column1, void *row2, void *column2) { return 0; }  /* src/WindowsControls/WindowsClasss/MvpWindowsApi.cs */
__attribute__((weak)) int mvpDrawRectangle1Mod(long long windowHandle, double row1In, double column1In, double row2In, double column2In, void *row1, void *column1, void *row2, void *column2) { return 0; }  /* src/WindowsControls/WindowsClasss/MvpWindowsApi.cs */
__attribute__((weak)) int mvpDrawRectangle2(long long windowHandle, void *row, void *column, void *phi, void *length1, void *length2) { return 0; }  /* src/WindowsControls/WindowsClasss/MvpWindowsApi.cs */
__attribute__((weak)) int mvpDrawRectangle2Mod(long long windowHandle, double rowIn, double columnIn, double phiIn, double length1In, double length2In, void *row, void *column, void *phi, void *length1, void *length2) { return 0; }  /* src/WindowsControls/WindowsClasss/MvpWindowsApi.cs */
__attribute__((weak)) int mvpDrawShapeModel(void * handle, void *drawImage) { return 0; }  /* src/ShapeMatching/ShapeMatchingApi.cs */
__attribute__((weak)) int mvpDrawText(void *imgSrc, void * text, void *origin, int fontFace, double fontScale, int /* Params.MvpColor by value */ color, int thickness, int lineType, int bottomLeftOrigin) { return 0; }  /* src/ToolInterface/ToolInterfaceApi.cs */
__attribute__((weak)) int mvpDrawTextAlpha(void *imgSrc, void * text, void *origin, int fontFace, double fontSize, int /* Params.MvpColor by value */ color) { return 0; }  /* src/ToolInterface/ToolInterfaceApi.cs */
__attribute__((weak)) int mvpDrawTrainingEdge(void * handle, void *image, void *mask, int /* Common.Params.MvpRect by value */ roi, void *drawImage) { return 0; }  /* src/ShapeMatching/ShapeMatchingApi.cs */
__attribute__((weak)) int mvpDumpWindowImage(long long windowHandle, void *image) { return 0; }  /* src/WindowsControls/WindowsClasss/MvpWindowsApi.cs */
__attribute__((weak)) int mvpDynThresholdDomain(void *imgOrig, void *imgThreshold, void * domain, void *regDst, int offset, int lightOrDark) { return 0; }  /* src/Region/RegionApi.cs */
__attribute__((weak)) int mvpDynThresholdDomainEx(void *imgOrig, void *imgThreshold, void *regDst, int offset, int lightOrDark) { return 0; }  /* src/Region/RegionApi.cs */
__attribute__((weak)) int mvpEccentricity(void *regSrc, void *anisometry, void *bulkiness, void *structureFactor, void *nRegs) { return 0; }  /* src/Region/RegionApi.cs */
__attribute__((weak)) int mvpEccentricityContourXld(void *contour, void *anisometry, void *bulkiness, void *structureFactor, void *nContours) { return 0; }  /* src/MvpContour/MvpContourApi.cs */
__attribute__((weak)) int mvpEccentricityPointsContourXld(void *contour, void *anisometry, void *nContours) { return 0; }  /* src/MvpContour/MvpContourApi.cs */
__attribute__((weak)) int mvpEllipticAxis(void *regSrc, void *ra, void *rb, void *phi, void *nRegs) { return 0; }  /* src/Region/RegionApi.cs */
__attribute__((weak)) int mvpEllipticAxisContourXld(void *contour, void *ra, void *rb, void *phi, void *nContours) { return 0; }  /* src/MvpContour/MvpContourApi.cs */
__attribute__((weak)) int mvpEllipticAxisGray(void *regions, void *image, void *ra, void *rb, void *phi, void *nRegs) { return 0; }  /* src/Region/RegionApi.cs */
__attribute__((weak)) int mvpEllipticAxisPointsContourXld(void *contour, void *ra, void *rb, void *phi, void *nContours) { return 0; }  /* src/MvpContour/MvpContourApi.cs */
__attribute__((weak)) int mvpEmphasize(void *imgSrc, void *imgDst, int maskWidth, int maskHeight, float factor) { return 0; }  /* src/MvpArithmetic/MvpArithmeticApi.cs */
__attribute__((weak)) int mvpEntropyGray(void *regions, void *image, void *entropy, void *anisotropy, void *nRegs) { return 0; }  /* src/Region/RegionApi.cs */
__attribute__((weak)) int mvpEntropyImage(void *imgSrc, void *imgDst, int width, int height) { return 0; }  /* src/ToolInterface/ToolInterfaceApi.cs */
__attribute__((weak)) int mvpEquHistoImage(void *imgSrc, void *imgDst) { return 0; }  /* src/MvpArithmetic/MvpArithmeticApi.cs */
__attribute__((weak)) int mvpErosionCircle(void *regSrc, void *regDst, float radius) { return 0; }  /* src/Region/RegionApi.cs */
__attribute__((weak)) int mvpErosionRectangle1(void *regSrc, void *regDst, int sWidth, int sHeight) { return 0; }  /* src/Region/RegionApi.cs */
__attribute__((weak)) int mvpEulerNumber(void *regSrc, void *eulerNumber, void *nRegs) { return 0; }  /* src/Region/RegionApi.cs */
__attribute__((weak)) int mvpExpImage(void *img, void *image, double baseVal) { return 0; }  /* src/ToolInterface/ToolInterfaceApi.cs */
__attribute__((weak)) int mvpFillUp(void *regSrc, void *regDst) { return 0; }  /* src/Region/RegionApi.cs */
__attribute__((weak)) int mvpFillUpShape(void *regSrc, void *regDst, int feature, double min, double max) { return 0; }  /* src/Region/RegionApi.cs */
__attribute__((weak)) int mvpFitCircle(void *pts, int totalNum, int ignoreNum, void *circle, void *rms) { return 0; }  /* src/MeasureTool/MvpFitLine/MvpFitLineApi.cs */
__attribute__((weak)) int mvpFitLine(void *MvpPoint2D32fpts, int totalNum, int ignoreNum, void *line, void *rms) { return 0; }  /* src/MeasureTool/MvpFitLine/MvpFitLineApi.cs */
__attribute__((weak)) int mvpFitLineContourXld(void *contourSrc, int algorithm, int maxNumPoints, int clippingPoints, int iterations, float clippingFactor, void *rowBegin, void *colBegin, void *rowEnd, void *colEnd, void *nr, void *nc, void *dist, void *nContours) { return 0; }  /* src/MvpContour/MvpContourApi.cs */
__attribute__((weak)) int mvpFullDomain(void *imgSrc, void *imgDst) { return 0; }  /* src/Region/RegionApi.cs */
__attribute__((weak)) int mvpFuzzyEntropy(void *region, void *image, int Apar, int Cpar, void *entropy) { return 0; }  /* src/ToolInterface/ToolInterfaceApi.cs */
__attribute__((weak)) int mvpGammaImage(void *imgSrc, void *imgDst, double gamma, double offset, double threshold, double maxGray, int encode) { return 0; }  /* src/ToolInterface/ToolInterfaceApi.cs */
__attribute__((weak)) int mvpGaussImage(void *imgSrc, void *imgDst, int maskHeight, int maskWidth, float sigma1, float sigma2) { return 0; }  /* src/MvpArithmetic/MvpArithmeticApi.cs */
__attribute__((weak)) int mvpGenCircle(void *regDst, void *row, void *column, void *radius, int nCircles) { return 0; }  /* src/Region/RegionApi.cs */
__attribute__((weak)) int mvpGenCircle2XldContour(void *xldContour, float cx, float cy, float minRadius, float maxRadius) { return 0; }  /* src/MeasureTool/MvpXldContour/MvpXldContourApi.cs */
__attribute__((weak)) int mvpGenCircleContourXld(void *contCircle, void * row, void * column, void * radius, void * startPhi, void * endPhi, void * pointOrder, float resolution, int nContours) { return 0; }  /* src/MvpContour/MvpContourApi.cs */
__attribute__((weak)) int mvpGenCircleXldContour(void *xldContour, float cx, float cy, float radius) { return 0; }  /* src/MeasureTool/MvpXldContour/MvpXldContourApi.cs */
__attribute__((weak)) int mvpGenContourAlignPatternEdgeXld(void *edge, void *contourStruct) { return 0; }  /* src/ToolInterface/ToolInterfaceApi.cs */
__attribute__((weak)) int mvpGenContourPolygonXld(void *contourSrc, void * row, void * column, int nPts) { return 0; }  /* src/MvpContour/MvpContourApi.cs */
__attribute__((weak)) int mvpGenContourRegionXld(void *regSrc, void *mvpContours, int model) { return 0; }  /* src/MvpContour/MvpContourApi.cs */
__attribute__((weak)) int mvpGenCoocMatrix(void *imgSrc, void *mvpRegion, void *matrix, int ldGray, int deviationVal) { return 0; }  /* src/ToolInterface/ToolInterfaceApi.cs */
__attribute__((weak)) int mvpGenCornerXldContour(void *xldContour, float cx, float cy, float len, float angle) { return 0; }  /* src/MeasureTool/MvpXldContour/MvpXldContourApi.cs */
__attribute__((weak)) int mvpGenCross2XldContour(void *xldContour, float cx, float cy, float len, float angle) { return 0; }  /* src/MeasureTool/MvpXldContour/MvpXldContourApi.cs */
__attribute__((weak)) int mvpGenCrossContourXld(void *cross, void *row, void *col, int nPts, float size, float angle) { return 0; }  /* src/MvpContour/MvpContourApi.cs */
__attribute__((weak)) int mvpGenCrossXldContour(void *xldContour, float cx, float cy, float len, float angle) { return 0; }  /* src/MeasureTool/MvpXldContour/MvpXldContourApi.cs */
__attribute__((weak)) int mvpGenEllipse(void *regDst, void *row, void *column, void *phi, void *radius1, void *radius2, int nEllipses) { return 0; }  /* src/Region/RegionApi.cs */
__attribute__((weak)) int mvpGenGridRegion(void *regionGrid, float rowSteps, float columnSteps, int type, int width, int height) { return 0; }  /* src/Region/RegionApi.cs */
__attribute__((weak)) int mvpGenImage1(void *imgSrc, int imgDataType, int height, int width, void * pixelPointer) { return 0; }  /* src/ToolInterface/ToolInterfaceApi.cs */
__attribute__((weak)) int mvpGenImage3(void *imgDst, int imgDataType, int height, int width, void * pixelPointerRed, void * pixelPointerGreen, void * pixelPointerBlue) { return 0; }  /* src/ToolInterface/ToolInterfaceApi.cs */
__attribute__((weak)) int mvpGenImage3Planar(void *imgDst, int imgDataType, int height, int width, void * pixelPointerRed, void * pixelPointerGreen, void * pixelPointerBlue) { return 0; }  /* src/ToolInterface/ToolInterfaceApi.cs */
__attribute__((weak)) int mvpGenImageInterleaved(void *imgDst, void * pixelPointer, int srcType, int srcDataType, int srcWidth, int srcHeight, int alignment, int dstDataType, int dstWidth, int dstHeight, int startRow, int startColumn, int bitsPerChannel, int bitShift) { return 0; }  /* src/ToolInterface/ToolInterfaceApi.cs */
__attribute__((weak)) int mvpGenImageInterleavedPlanar(void *imgDst, void * pixelPointer, int srcType, int srcDataType, int srcWidth, int srcHeight, int alignment, int dstDataType, int dstWidth, int dstHeight, int startRow, int startColumn, int bitsPerChannel, int bitShift) { return 0; }  /* src/ToolInterface/ToolInterfaceApi.cs */
__attribute__((weak)) int mvpGenLineXldContour(void *xldContour, float sx, float sy, float ex, float ey) { return 0; }  /* src/MeasureTool/MvpXldContour/MvpXldContourApi.cs */
__attribute__((weak)) int mvpGenMeasureRectangle2(float Row, float Column, float Phi, float Length1, float Length2, float Width, float Height, void *MeasureHandle) { return 0; }  /* src/MeasureTool/H_MvpMeasureApi.cs */
__attribute__((weak)) int mvpGenParallelContourXld(void *contours, void *parallelContours, int mode, float distance) { return 0; }  /* src/MvpContour/MvpContourApi.cs */
__attribute__((weak)) int mvpGenPloyLineXldContour(void *xldContour, void *vertex, int num, int closed) { return 0; }  /* src/MeasureTool/MvpXldContour/MvpXldContourApi.cs */
__attribute__((weak)) int mvpGenRGBImageInterleaved(void *imgR, void *imgG, void *imgB, void * pixelPointer, int srcType, int srcDataType, int srcWidth, int srcHeight, int alignment, int dstDataType, int dstWidth, int dstHeight, int startRow, int startColumn, int bitsPerChannel, int bitShift) { return 0; }  /* src/ToolInterface/ToolInterfaceApi.cs */
__attribute__((weak)) int mvpGenRectangle1(void *regDst, void * row1, void * column1, void * row2, void * column2, int nRects) { return 0; }  /* src/Region/RegionApi.cs */
__attribute__((weak)) int mvpGenRectangle2(void *regDst, void * row, void * column, void * phi, void * length1, void * length2, int nRects) { return 0; }  /* src/Region/RegionApi.cs */
__attribute__((weak)) int mvpGenRectangle2ContourXld(void *contourDst, void *row, void *column, void *phi, void *length1, void *length2, int nRect) { return 0; }  /* src/MvpContour/MvpContourApi.cs */
__attribute__((weak)) int mvpGenRectangleXldContour(void *xldContour, float cx, float cy, float lx, float ly, float angle) { return 0; }  /* src/MeasureTool/MvpXldContour/MvpXldContourApi.cs */
__attribute__((weak)) int mvpGenRegionContourXld(void *contour, void *region, int mode) { return 0; }  /* src/Region/RegionApi.cs */
__attribute__((weak)) int mvpGenRegionLine(void *regDst, void *beginRow, void *beginCol, void *endRow, void *endCol, int nLines) { return 0; }  /* src/Region/RegionApi.cs */
__attribute__((weak)) int mvpGenRegionPoints(void *regDst, void *rows, void *columns, int nPts) { return 0; }  /* src/Region/RegionApi.cs */
__attribute__((weak)) int mvpGenRegionPolygon(void *regDst, void *rows, void *columns, int nPts) { return 0; }  /* src/Region/RegionApi.cs */
__attribute__((weak)) int mvpGenRegionPolygonFilled(void *region, void *rows, void *column, int nPts) { return 0; }  /* src/Region/RegionApi.cs */
__attribute__((weak)) int mvpGenRegionRuns(void *regDst, void * row, void * columnBegin, void * columnEnd, int nRuns) { return 0; }  /* src/Region/RegionApi.cs */
__attribute__((weak)) int mvpGenSegmentsXldContour(void *xldContour, void * vertex, int num) { return 0; }  /* src/MeasureTool/MvpXldContour/MvpXldContourApi.cs */
__attribute__((weak)) int mvpGenTriangleXldContour(void *xldContour, float cx, float cy, float len, float angle) { return 0; }  /* src/MeasureTool/MvpXldContour/MvpXldContourApi.cs */
__attribute__((weak)) int mvpGetContourAttribXld(void *contour, int name, void *attrib, void *attribNum) { return 0; }  /* src/MvpContour/MvpContourApi.cs */
__attribute__((weak)) int mvpGetContourXld(void *mvpContours, void *rows, void *cols, void *nPts) { return 0; }  /* src/MvpContour/MvpContourApi.cs */
__attribute__((weak)) int mvpGetDomain(void *imgSrc, void *domain) { return 0; }  /* src/Region/RegionApi.cs */
__attribute__((weak)) int mvpGetDomainImage(void *imgSrc, void *imgDst, int type, int pixelFormat) { return 0; }  /* src/ToolInterface/ToolInterfaceApi.cs */
__attribute__((weak)) int mvpGetErrorInfo(int errCode, void *errInfo) { return 0; }  /* src/ToolInterface/ToolInterfaceApi.cs */
__attribute__((weak)) int mvpGetGrayVal(void *imgSrc, int row, int column, void *grayval) { return 0; }  /* src/ToolInterface/ToolInterfaceApi.cs */
__attribute__((weak)) int mvpGetGrayValN(void *imgSrc, void * row, void * column, int nPts, void *grayval) { return 0; }  /* src/ToolInterface/ToolInterfaceApi.cs */
__attribute__((weak)) int mvpGetGrayvalContourXld(void *image, void *contour, int interpolation, void *grayval, void *grayvalNum) { return 0; }  /* src/MvpContour/MvpContourApi.cs */
__attribute__((weak)) int mvpGetHandleRegionsNumber(void *number) { return 0; }  /* src/Region/RegionApi.cs */
__attribute__((weak)) int mvpGetImagePixelFormat(void *imgSrc, void *pixelFormat) { return 0; }  /* src/ToolInterface/ToolInterfaceApi.cs */
__attribute__((weak)) int mvpGetImagePointer1(void *imgSrc, void *imgPointer, void *dataType, void *width, void *height) { return 0; }  /* src/ToolInterface/ToolInterfaceApi.cs */
__attribute__((weak)) int mvpGetImagePointer3(void *imgSrc, void *imgPointerRed, void *imgPointerGreen, void *imgPointerBlue, void *dataType, void *width, void *height) { return 0; }  /* src/ToolInterface/ToolInterfaceApi.cs */
__attribute__((weak)) int mvpGetImageSize(void *img, void *height, void *width) { return 0; }  /* src/ToolInterface/ToolInterfaceApi.cs */
__attribute__((weak)) int mvpGetImageTypeInternal(void *imgSrc, void *type) { return 0; }  /* src/ToolInterface/ToolInterfaceApi.cs */
__attribute__((weak)) int mvpGetMetrologyObjectMeasures(void *Contour, void * MetrologyHandle, void *Index, int IndexNum, int Transition, void *Row, void *Column, void *length) { return 0; }  /* src/MeasureTool/MvpMetrology/MvpMetrology.cs */
__attribute__((weak)) int mvpGetMetrologyObjectParam(void * MetrologyHandle, void *Index, int IndexNum, void *GenParamName, int InParamNum, void *GenParamValue, void *OutParamNum) { return 0; }  /* src/MeasureTool/MvpMetrology/MvpMetrology.cs */
__attribute__((weak)) int mvpGetMetrologyObjectResult(void * MetrologyHandle, void *Index, int IndexNum, void *GenParamName, int InParamNum1, void *GenParamValue, int InParamNum2, void *Parameter, void *OutParamNum) { return 0; }  /* src/MeasureTool/MvpMetrology/MvpMetrology.cs */
__attribute__((weak)) int mvpGetMetrologyObjectResultContour(void *Contour, void * MetrologyHandle, void *Index, int IndexNum, float Resolution) { return 0; }  /* src/MeasureTool/MvpMetrology/MvpMetrology.cs */
__attribute__((weak)) int mvpGetMpositionSubPix(long long windowHandle, void *row, void *column, void *button) { return 0; }  /* src/WindowsControls/WindowsClasss/MvpWindowsApi.cs */
__attribute__((weak)) int mvpGetPatternExpertParams(void * handle, void * param, int index) { return 0; }  /* src/ShapeMatching/ShapeMatchingApi.cs */
__attribute__((weak)) int mvpGetPatternMatchingEdge(void * handle, void *edge) { return 0; }  /* src/ShapeMatching/ShapeMatchingApi.cs */
__attribute__((weak)) int mvpGetPatternModelEdge(void * handle, void *edge) { return 0; }  /* src/ShapeMatching/ShapeMatchingApi.cs */
__attribute__((weak)) int mvpGetPatternTrainingEdge(void * handle, void *image, void *mask, int /* Common.Params.MvpRect by value */ roi, void *edge, int subpixel) { return 0; }  /* src/ShapeMatching/ShapeMatchingApi.cs */
__attribute__((weak)) int mvpGetPixelInfo(long long windowHandle, double row, double column, void * pixelInfo) { return 0; }  /* src/WindowsControls/WindowsClasss/MvpWindowsApi.cs */
__attribute__((weak)) int mvpGetRegionContour(void *regSrc, void *rows, void *columns, void *nPoints) { return 0; }  /* src/Region/RegionApi.cs */
__attribute__((weak)) int mvpGetRegionConvex(void *regSrc, void *rows, void *columns, void *nConvex) { return 0; }  /* src/Region/RegionApi.cs */
__attribute__((weak)) int mvpGetRegionIndex(void *regSrc, int row, int column, void *index, void *indexNum) { return 0; }  /* src/Region/RegionApi.cs */
__attribute__((weak)) int mvpGetRegionMemSize(void *size) { return 0; }  /* src/Region/RegionApi.cs */
__attribute__((weak)) int mvpGetRegionPoints(void *regSrc, void *rows, void *columns, void *nPts) { return 0; }  /* src/Region/RegionApi.cs */
__attribute__((weak)) int mvpGetRegionPolygon(void *regSrc, double tolerance, void *rows, void *columns, void *nPts) { return 0; }  /* src/Region/RegionApi.cs */
__attribute__((weak)) int mvpGetRegionRuns(void *regSrc, void *row, void *columnBegin, void *columnEnd, void *nRuns) { return 0; }  /* src/Region/RegionApi.cs */
__attribute__((weak)) int mvpGetStringExtents(long long windowHandle, void * text, void *ascent, void *descent, void *width, void *height) { return 0; }  /* src/WindowsControls/WindowsClasss/MvpWindowsApi.cs */
__attribute__((weak)) int mvpGetTextRectSize(void * text, int fontFace, double fontScale, int thickness, void *_baseLine, void *size) { return 0; }  /* src/ToolInterface/ToolInterfaceApi.cs */
__attribute__((weak)) int mvpGetTrainingThresh(void * handle, void *image, void *mask, int /* Common.Params.MvpRect by value */ roi, void *edgeThresh, void *compThresh) { return 0; }  /* src/ShapeMatching/ShapeMatchingApi.cs */
__attribute__((weak)) int mvpGetYValueFunct1d(void *pts, int ptsNum, double equidistance, double xStart, void *X, int coordNum, int border, void *yPtr) { return 0; }  /* src/ToolInterface/ToolInterfaceApi.cs */
__attribute__((weak)) int mvpGrayClosingRect(void *imgSrc, void *imgDst, int maskHeight, int maskWidth) { return 0; }  /* src/MvpArithmetic/MvpArithmeticApi.cs */
__attribute__((weak)) int mvpGrayClosingShape(void *imgSrc, void *imgDst, int maskHeight, int maskWidth, int maskShape) { return 0; }  /* src/MvpArithmetic/MvpArithmeticApi.cs */
__attribute__((weak)) int mvpGrayDilationRect(void *imgSrc, void *imgDst, int maskHeight, int maskWidth) { return 0; }  /* src/MvpArithmetic/MvpArithmeticApi.cs */
__attribute__((weak)) int mvpGrayDilationShape(void *imgSrc, void *imgDst, int maskHeight, int maskWidth, int maskShape) { return 0; }  /* src/MvpArithmetic/MvpArithmeticApi.cs */
__attribute__((weak)) int mvpGrayErosionRect(void *imgSrc, void *imgDst, int maskHeight, int maskWidth) { return 0; }  /* src/MvpArithmetic/MvpArithmeticApi.cs */
__attribute__((weak)) int mvpGrayErosionShape(void *imgSrc, void *imgDst, int maskHeight, int maskWidth, int maskShape) { return 0; }  /* src/MvpArithmetic/MvpArithmeticApi.cs */
__attribute__((weak)) int mvpGrayFeatures(void *regions, void *image, void * features, int featuresNum, void *value, void *nRegs) { return 0; }  /* src/Region/RegionApi.cs */
__attribute__((weak)) int mvpGrayOpeningRect(void *imgSrc, void *imgDst, int maskHeight, int maskWidth) { return 0; }  /* src/MvpArithmetic/MvpArithmeticApi.cs */
__attribute__((weak)) int mvpGrayOpeningShape(void *imgSrc, void *imgDst, int maskHeight, int maskWidth, int maskShape) { return 0; }  /* src/MvpArithmetic/MvpArithmeticApi.cs */
__attribute__((weak)) int mvpGrayProjections(void *regions, void *image, int mode, void *horProjection, void *vertProjection, void *nHors, void *nVers) { return 0; }  /* src/Region/RegionApi.cs */
__attribute__((weak)) int mvpGrayToBgr(void *imgSrc, void *imgDst) { return 0; }  /* src/ToolInterface/ToolInterfaceApi.cs */
__attribute__((weak)) int mvpGrayToBgrPlanar(void *imgSrc, void *imgDst) { return 0; }  /* src/ToolInterface/ToolInterfaceApi.cs */
__attribute__((weak)) int mvpHeightWidthRatio(void *regSrc, void *height, void *width, void *ratio, void *nRegs) { return 0; }  /* src/Region/RegionApi.cs */
__attribute__((weak)) int mvpHeightWidthRatioContourXld(void *contour, void *height, void *width, void *ratio, void *nContours) { return 0; }  /* src/MvpContour/MvpContourApi.cs */
__attribute__((weak)) int mvpHistStretch(void *imgSrc, void *imgDst, float leftRatio, float rightRatio) { return 0; }  /* src/MvpArithmetic/MvpArithmeticApi.cs */
__attribute__((weak)) int mvpHomMat2dCompose(void *homSrc1, void *homSrc2, void *homDst) { return 0; }  /* src/MvpHomMat2d/MvpHomMat2dApi.cs */
__attribute__((weak)) int mvpHomMat2dDeterminant(void *homMat, void *determinant) { return 0; }  /* src/MvpHomMat2d/MvpHomMat2dApi.cs */
__attribute__((weak)) int mvpHomMat2dIdentity(void *homMat) { return 0; }  /* src/MvpArithmetic/MvpArithmeticApi.cs */
__attribute__((weak)) int mvpHomMat2dInvert(int /* MvpHomMatStruct by value */ homSrc, void *homDst) { return 0; }  /* src/MvpArithmetic/MvpArithmeticApi.cs */
__attribute__((weak)) int mvpHomMat2dRotate(void *homSrc, double angle, double pRow, double pCol, void *homDst) { return 0; }  /* src/MvpHomMat2d/MvpHomMat2dApi.cs */
__attribute__((weak)) int mvpHomMat2dRotateLocal(void *homSrc, double angle, void *homDst) { return 0; }  /* src/MvpHomMat2d/MvpHomMat2dApi.cs */
__attribute__((weak)) int mvpHomMat2dScale(void *homSrc, double sRow, double sCol, double pRow, double pCol, void *homDst) { return 0; }  /* src/MvpHomMat2d/MvpHomMat2dApi.cs */
__attribute__((weak)) int mvpHomMat2dScaleLocal(void *homSrc, double sRow, double sCol, void *homDst) { return 0; }  /* src/MvpHomMat2d/MvpHomMat2dApi.cs */
__attribute__((weak)) int mvpHomMat2dSlant(void *homSrc, double angle, int axis, double pRow, double pCol, void *homDst) { return 0; }  /* src/MvpHomMat2d/MvpHomMat2dApi.cs */
__attribute__((weak)) int mvpHomMat2dSlantLocal(void *homSrc, double angle, int axis, void *homDst) { return 0; }  /* src/MvpHomMat2d/MvpHomMat2dApi.cs */
__attribute__((weak)) int mvpHomMat2dToAffinePar(void *homMat, void *sRow, void *sCol, void *phi, void *theta, void *tRow, void *tCol) { return 0; }  /* src/MvpHomMat2d/MvpHomMat2dApi.cs */
__attribute__((weak)) int mvpHomMat2dTranslate(int /* MvpHomMatStruct by value */ homSrc, double tRow, double tCol, void *homDst) { return 0; }  /* src/MvpArithmetic/MvpArithmeticApi.cs */
__attribute__((weak)) int mvpHomMat2dTranslateLocal(void *homSrc, double tRow, double tCol, void *homDst) { return 0; }  /* src/MvpHomMat2d/MvpHomMat2dApi.cs */
__attribute__((weak)) int mvpHomMat2dTranspose(void *homSrc, void *homDst) { return 0; }  /* src/MvpHomMat2d/MvpHomMat2dApi.cs */
__attribute__((weak)) int mvpHomVectorToProjHomMat2d(void *pt1, void *pt2, int ptNum, int method, void *homDst) { return 0; }  /* src/MvpArithmetic/MvpArithmeticApi.cs */
__attribute__((weak)) int mvpIlluminate(void *imgSrc, void *imgDst, int maskWidth, int maskHeight, float factor) { return 0; }  /* src/ToolInterface/ToolInterfaceApi.cs */
__attribute__((weak)) int mvpImageToLabel(void *imgBin, void *imgLabel) { return 0; }  /* src/Region/RegionApi.cs */
__attribute__((weak)) int mvpInnerCircle(void *regSrc, void *row, void *column, void *radius, void *nRegs) { return 0; }  /* src/Region/RegionApi.cs */
__attribute__((weak)) int mvpInnerRectangle1(void *regSrc, void *row1, void *column1, void *row2, void *column2, void *nRegs) { return 0; }  /* src/Region/RegionApi.cs */
__attribute__((weak)) int mvpIntensity(void *imgSrc, void *meanVal, void *deviationVal) { return 0; }  /* src/ToolInterface/ToolInterfaceApi.cs */
__attribute__((weak)) int mvpIntersectCircleCircle(int /* MvpCircle64f by value */ pA, int /* MvpCircle64f by value */ pB, void *npt, void *pts) { return 0; }  /* src/MeasureTool/H_MvpMeasureApi.cs */
__attribute__((weak)) int mvpIntersectLineCircle(int /* MvpLinePA64f by value */ pA, int /* MvpCircle64f by value */ pB, void *npt, void *pts) { return 0; }  /* src/MeasureTool/H_MvpMeasureApi.cs */
__attribute__((weak)) int mvpIntersectLineLine(int /* MvpLinePA64f by value */ pA, int /* MvpLinePA64f by value */ pB, void *angle, void *npt, void *pts) { return 0; }  /* src/MeasureTool/H_MvpMeasureApi.cs */
__attribute__((weak)) int mvpIntersectSegmentCircle(int /* MvpLineSeg by value */ pA, int /* MvpCircle64f by value */ pB, void *npt, void *pts) { return 0; }  /* src/MeasureTool/H_MvpMeasureApi.cs */
__attribute__((weak)) int mvpIntersectSegmentLine(int /* MvpLineSeg by value */ pA, int /* MvpLinePA64f by value */ pB, void *npt, void *pts) { return 0; }  /* src/MeasureTool/H_MvpMeasureApi.cs */
__attribute__((weak)) int mvpIntersectSegmentSegment(int /* MvpLineSeg by value */ pA, int /* MvpLineSeg by value */ pB, void *npt, void *pts) { return 0; }  /* src/MeasureTool/H_MvpMeasureApi.cs */
__attribute__((weak)) int mvpIntersection(void *regSrc1, void *regSrc2, void *regDst) { return 0; }  /* src/Region/RegionApi.cs */
__attribute__((weak)) int mvpIntersectionLineCircle(double lineRow1, double lineColumn1, double lineRow2, double lineColumn2, double circleRow, double circleColumn, double circleRadius, double circleStartPhi, double circleEndPhi, int circlePointOrder, void *row, void *column, void *npt) { return 0; }  /* src/MeasureTool/H_MvpMeasureApi.cs */
__attribute__((weak)) int mvpInvertImage(void *imgSrc, void *imgDst) { return 0; }  /* src/MvpArithmetic/MvpArithmeticApi.cs */
__attribute__((weak)) int mvpJudgeImageInfo(void *imgSrc, void *flag, int domain, int type, int pixelFormat) { return 0; }  /* src/ToolInterface/ToolInterfaceApi.cs */
__attribute__((weak)) int mvpLabelToRegion(void *imgLabel, void *regDst) { return 0; }  /* src/Region/RegionApi.cs */
__attribute__((weak)) int mvpLaplaceOfGauss(void *imgSrc, void *imageLaplace, double sigma) { return 0; }  /* src/ToolInterface/ToolInterfaceApi.cs */
__attribute__((weak)) int mvpLengthContourXld(void *contourSrc, void *length, void *nContours) { return 0; }  /* src/MvpContour/MvpContourApi.cs */
__attribute__((weak)) int mvpLinesGauss(void *imgSrc, void *lins, double sigma, double low, double high, int lightDark, int extractWidth, int lineModel, int completeJunctions) { return 0; }  /* src/ToolInterface/ToolInterfaceApi.cs */
__attribute__((weak)) int mvpLocalThreshold(void *imgSrc, void *regDst, int method, int lightOrDark, void *genParamName, void *genParamValue, int genParamLength) { return 0; }  /* src/ToolInterface/ToolInterfaceApi.cs */
__attribute__((weak)) int mvpLocalThresholdDomain(void *image, void * domain, void *regDst, int maskWidth, int maskHeight, double stdDevScale, int lightOrDark) { return 0; }  /* src/Region/RegionApi.cs */
__attribute__((weak)) int mvpLocalThresholdDomainEx(void *image, void *regDst, int maskWidth, int maskHeight, double stdDevScale, int lightOrDark) { return 0; }  /* src/Region/RegionApi.cs */
__attribute__((weak)) int mvpLutTrans(void *imgSrc, void *imageResult, int lutNum, void *lut) { return 0; }  /* src/ToolInterface/ToolInterfaceApi.cs */
__attribute__((weak)) int mvpMappingRegion(void *regSrc, void *regDst) { return 0; }  /* src/Region/RegionApi.cs */
__attribute__((weak)) int mvpMaxImage(void *imgSrc1, void *imgSrc2, void *imgDst) { return 0; }  /* src/MvpArithmetic/MvpArithmeticApi.cs */
__attribute__((weak)) int mvpMeanImage(void *imgSrc, void *imgDst, int maskHeight, int maskWidth) { return 0; }  /* src/MvpArithmetic/MvpArithmeticApi.cs */
__attribute__((weak)) int mvpMeanSp(void *imgSrc, void *imgDst, int maskHeight, int maskWidth, int minThresh, int maxThresh) { return 0; }  /* src/MvpArithmetic/MvpArithmeticApi.cs */
__attribute__((weak)) int mvpMeasurePairs(void *Image, void * MeasureHandle, int filterHalfSize, char Threshold, char Transition, char Select, void *RowEdgeFirst, void *ColumnEdgeFirst, void *AmplitudeFirst, void *RowEdgeSecond, void *ColumnEdgeSecond, void *AmplitudeSecond, void *IntraDistance, void *InterDistance, void *EdgePairsNum) { return 0; }  /* src/MeasureTool/H_MvpMeasureApi.cs */
__attribute__((weak)) int mvpMeasurePos(void *Image, void * MeasureHandle, int filterHalfSize, char Threshold, char Transition, char Select, void *RowEdge, void *ColumnEdgePtr, void *Amplitude, void *Distance, void *EdgeNum) { return 0; }  /* src/MeasureTool/H_MvpMeasureApi.cs */
__attribute__((weak)) int mvpMedianImage(void *imgSrc, void *imgDst, int maskType, int radius) { return 0; }  /* src/MvpArithmetic/MvpArithmeticApi.cs */
__attribute__((weak)) int mvpMedianRect(void *imgSrc, void *imgDst, int maskHeight, int maskWidth) { return 0; }  /* src/MvpArithmetic/MvpArithmeticApi.cs */
__attribute__((weak)) int mvpMinImage(void *imgSrc1, void *imgSrc2, void *imgDst) { return 0; }  /* src/MvpArithmetic/MvpArithmeticApi.cs */
__attribute__((weak)) int mvpMinMaxGary(void *imgSrc, int percent, void *minVal, void *maxVal, void *range) { return 0; }  /* src/ToolInterface/ToolInterfaceApi.cs */
__attribute__((weak)) int mvpMinMaxGray(void *regions, void *image, double percent, void *minv, void *maxv, void *range, void *nRegs) { return 0; }  /* src/Region/RegionApi.cs */
__attribute__((weak)) int mvpMirrorImage(void *imgSrc, void *imgDst, int direction) { return 0; }  /* src/MvpArithmetic/MvpArithmeticApi.cs */
__attribute__((weak)) int mvpMirrorRegion(void *regions, void *regionMirrors, int mode, int widthHeight) { return 0; }  /* src/Region/RegionApi.cs */
__attribute__((weak)) int mvpMomentsContourXld(void *contour, void *m11, void *m20, void *m02, void *nContours) { return 0; }  /* src/MvpContour/MvpContourApi.cs */
__attribute__((weak)) int mvpMomentsGrayPlane(void *regions, void *image, void *mRow, void *mCol, void *alpha, void *beta, void *mean, void *nRegs) { return 0; }  /* src/Region/RegionApi.cs */
__attribute__((weak)) int mvpMomentsPointsContourXld(void *contour, void *m11, void *m20, void *m02, void *nContours) { return 0; }  /* src/MvpContour/MvpContourApi.cs */
__attribute__((weak)) int mvpMomentsRegion2nd(void *regSrc, void *m11, void *m20, void *m02, void *ia, void *ib, void *nRegs) { return 0; }  /* src/Region/RegionApi.cs */
__attribute__((weak)) int mvpMomentsRegion2ndInvar(void *regSrc, void *m11, void *m20, void *m02, void *nRegs) { return 0; }  /* src/Region/RegionApi.cs */
__attribute__((weak)) int mvpMomentsRegion2ndRelInvar(void *regSrc, void *phi1, void *phi2, void *nRegs) { return 0; }  /* src/Region/RegionApi.cs */
__attribute__((weak)) int mvpMomentsRegion3rd(void *regSrc, void *m21, void *m12, void *m03, void *m30, void *nRegs) { return 0; }  /* src/Region/RegionApi.cs */
__attribute__((weak)) int mvpMomentsRegion3rdInvar(void *regSrc, void *m21, void *m12, void *m03, void *m30, void *nRegs) { return 0; }  /* src/Region/RegionApi.cs */
__attribute__((weak)) int mvpMomentsRegionCentral(void *regSrc, void *i1, void *i2, void *i3, void *i4, void *nRegs) { return 0; }  /* src/Region/RegionApi.cs */
__attribute__((weak)) int mvpMomentsRegionCentralInvar(void *regSrc, void *psi1, void *psi2, void *psi3, void *psi4, void *nRegs) { return 0; }  /* src/Region/RegionApi.cs */
__attribute__((weak)) int mvpMoveRegion(void *regSrc, void *regMoved, int row, int column) { return 0; }  /* src/Region/RegionApi.cs */
__attribute__((weak)) int mvpMultImage(void *imgSrc1, void *imgSrc2, void *imgDst, float mult, float add) { return 0; }  /* src/MvpArithmetic/MvpArithmeticApi.cs */
__attribute__((weak)) long long mvpNccCalcMemSize(int /* System.IntPtr by value */ handle, void *memsize) { return 0; }  /* src/MvpNccMatching/MvpNccMatchingApi.cs */
__attribute__((weak)) int mvpNccCreate(void *handle, void *param) { return 0; }  /* src/MvpNccMatching/MvpNccMatchingApi.cs */
__attribute__((weak)) int mvpNccCreateModel(void *model) { return 0; }  /* src/MvpNccMatching/MvpNccMatchingApi.cs */
__attribute__((weak)) int mvpNccCreateResult(void *result) { return 0; }  /* src/MvpNccMatching/MvpNccMatchingApi.cs */
__attribute__((weak)) int mvpNccGetConfig(int /* System.IntPtr by value */ handle, void *param) { return 0; }  /* src/MvpNccMatching/MvpNccMatchingApi.cs */
__attribute__((weak)) int mvpNccGetDebug(int /* System.IntPtr by value */ handle, void *param) { return 0; }  /* src/MvpNccMatching/MvpNccMatchingApi.cs */
__attribute__((weak)) int mvpNccGetModelHeight(void * fileName) { return 0; }  /* src/MvpNccMatching/MvpNccMatchingApi.cs */
__attribute__((weak)) int mvpNccGetModelWidth(void * fileName) { return 0; }  /* src/MvpNccMatching/MvpNccMatchingApi.cs */
__attribute__((weak)) int mvpNccGetVersion(int /* System.IntPtr by value */ handle, void *version) { return 0; }  /* src/MvpNccMatching/MvpNccMatchingApi.cs */
__attribute__((weak)) int mvpNccMatching(void * handle, void *image, void * roi, void * model, void *result) { return 0; }  /* src/MvpNccMatching/MvpNccMatchingApi.cs */
__attribute__((weak)) int mvpNccProcess(int /* System.IntPtr by value */ handle, void *param, void *result) { return 0; }  /* src/MvpNccMatching/MvpNccMatchingApi.cs */
__attribute__((weak)) int mvpNccReadModel(void * model, void * modelpath) { return 0; }  /* src/MvpNccMatching/MvpNccMatchingApi.cs */
__attribute__((weak)) int mvpNccRelease(void *handle) { return 0; }  /* src/MvpNccMatching/MvpNccMatchingApi.cs */
__attribute__((weak)) int mvpNccReleaseModel(void *model) { return 0; }  /* src/MvpNccMatching/MvpNccMatchingApi.cs */
__attribute__((weak)) int mvpNccReleaseResult(void *result) { return 0; }  /* src/MvpNccMatching/MvpNccMatchingApi.cs */
__attribute__((weak)) int mvpNccSetConfig(int /* System.IntPtr by value */ handle, void *param) { return 0; }  /* src/MvpNccMatching/MvpNccMatchingApi.cs */
__attribute__((weak)) int mvpNccTraining(void * handle, void *image, void * maskRoi, void * model) { return 0; }  /* src/MvpNccMatching/MvpNccMatchingApi.cs */
__attribute__((weak)) int mvpNccWriteModel(void * model, void * modelpath) { return 0; }  /* src/MvpNccMatching/MvpNccMatchingApi.cs */
__attribute__((weak)) int mvpNonmaxSuppressionDir(void *imgAmp, void *imgDir, void *imgResult, int mode) { return 0; }  /* src/MvpArithmetic/MvpArithmeticApi.cs */
__attribute__((weak)) int mvpOpeningCircle(void *regSrc, void *regDst, float radius) { return 0; }  /* src/Region/RegionApi.cs */
__attribute__((weak)) int mvpOpeningRectangle1(void *regSrc, void *regDst, int sWidth, int sHeight) { return 0; }  /* src/Region/RegionApi.cs */
__attribute__((weak)) int mvpOrientationContourXld(void *contour, void *phi, void *nContours) { return 0; }  /* src/MvpContour/MvpContourApi.cs */
__attribute__((weak)) int mvpOrientationPointsContourXld(void *contour, void *phi, void *nContours) { return 0; }  /* src/MvpContour/MvpContourApi.cs */
__attribute__((weak)) int mvpOrientationRegion(void *regSrc, void *phi, void *nRegs) { return 0; }  /* src/Region/RegionApi.cs */
__attribute__((weak)) int mvpOverpaintRegion(void *region, void *regions, void * grayValue, int grayValueNum, int type) { return 0; }  /* src/Region/RegionApi.cs */
__attribute__((weak)) int mvpPaintRegion(void *regions, void *image, void *imageResult, int grayValue, int grayValueNum, int type) { return 0; }  /* src/Region/RegionApi.cs */
__attribute__((weak)) int mvpPartitionRectangle(void *regSrc, void *regPartitioned, double width, double height) { return 0; }  /* src/Region/RegionApi.cs */
__attribute__((weak)) int mvpPlaneDeviation(void *regions, void *image, void *deviation, void *nRegs) { return 0; }  /* src/Region/RegionApi.cs */
__attribute__((weak)) int mvpPolarTransImageExt(void *imgSrc, void *imgDst, int row, int col, float angleStart, float angleEnd, int radiusStart, int radiusEnd, int height, int width, int interpolation) { return 0; }  /* src/MvpArithmetic/MvpArithmeticApi.cs */
__attribute__((weak)) int mvpPolarTransImageInv(void *imgSrc, void *imgDst, int row, int col, float angleStart, float angleEnd, int radiusStart, int radiusEnd, int width, int height, int interpolation) { return 0; }  /* src/MvpArithmetic/MvpArithmeticApi.cs */
__attribute__((weak)) int mvpPowImage(void *imgSrc1, void *imgDst, double exponent) { return 0; }  /* src/MvpArithmetic/MvpArithmeticApi.cs */
__attribute__((weak)) int mvpPrewittAmp(void *imgSrc, void *imgDst) { return 0; }  /* src/MvpArithmetic/MvpArithmeticApi.cs */
__attribute__((weak)) int mvpProjectionPl(void *row, void *column, int npt, void *row1, void *column1, void *row2, void *column2, int nline, void *rowProj, void *colProj) { return 0; }  /* src/MeasureTool/H_MvpMeasureApi.cs */
__attribute__((weak)) int mvpProjectionPlInner(double row, double column, double row1, double column1, double row2, double column2, void *rowProj, void *colProj) { return 0; }  /* src/MeasureTool/H_MvpMeasureApi.cs */
__attribute__((weak)) int mvpProjectiveTransImage(void *imgSrc, void *imgDst, void *homMat, int interpolation, int adaptImageSize, int transFormDomain) { return 0; }  /* src/MvpArithmetic/MvpArithmeticApi.cs */
__attribute__((weak)) int mvpProjectiveTransPixel(void *homMat, void *ptSrc, int ptNum, void *ptDst) { return 0; }  /* src/MvpHomMat2d/MvpHomMat2dApi.cs */
__attribute__((weak)) int mvpProjectiveTransPoint2d(void *homMat, void *ptSrc, int ptNum, void *ptDst) { return 0; }  /* src/MvpHomMat2d/MvpHomMat2dApi.cs */
__attribute__((weak)) int mvpReadContourXld(void *contourSrc, void * fileName) { return 0; }  /* src/MvpContour/MvpContourApi.cs */
__attribute__((weak)) int mvpReadImage(void * fileName, void *img) { return 0; }  /* src/ToolInterface/ToolInterfaceApi.cs */
__attribute__((weak)) int mvpReadImageArr(void * fileName, void *img) { return 0; }  /* src/ToolInterface/ToolInterfaceApi.cs */
__attribute__((weak)) int mvpReadImageArrPlanar(void * fileName, void *img) { return 0; }  /* src/ToolInterface/ToolInterfaceApi.cs */
__attribute__((weak)) int mvpReadImagePlanar(void * fileName, void *img) { return 0; }  /* src/ToolInterface/ToolInterfaceApi.cs */
__attribute__((weak)) int mvpReadMultiPatternParam(void * handle, void * fileNames, int nModel) { return 0; }  /* src/ShapeMatching/ShapeMatchingApi.cs */
__attribute__((weak)) int mvpReadNccPatternParam(int /* System.IntPtr by value */ handle, void * fileName) { return 0; }  /* src/MvpNccMatching/MvpNccMatchingApi.cs */
__attribute__((weak)) int mvpReadPatternParam(void * handle, void * fileName) { return 0; }  /* src/ShapeMatching/ShapeMatchingApi.cs */
__attribute__((weak)) int mvpReadRegion(void *regObj, void * fileName) { return 0; }  /* src/Region/RegionApi.cs */
__attribute__((weak)) int mvpReadTuple(void * fileName, void *tuple) { return 0; }  /* src/Tuple/MvpTupleApi.cs */
__attribute__((weak)) int mvpRectangle1Domain(void *imgSrc, void *imgDst, int row1, int column1, int row2, int column2) { return 0; }  /* src/Region/RegionApi.cs */
__attribute__((weak)) int mvpRectangularity(void *regSrc, void *rectangularityy, void *nRegs) { return 0; }  /* src/Region/RegionApi.cs */
__attribute__((weak)) int mvpRectangularityContourXld(void *contour, void *rectangularity, void *nContours) { return 0; }  /* src/MvpContour/MvpContourApi.cs */
__attribute__((weak)) int mvpReduceDomain(void *imgSrc, void *regSrc, void *imgDst) { return 0; }  /* src/Region/RegionApi.cs */
__attribute__((weak)) int mvpRegionFeatures(void *regSrc, void * features, int featuresNum, void *value, void *nRegs) { return 0; }  /* src/Region/RegionApi.cs */
__attribute__((weak)) int mvpRegionGrayHisto(void *regions, void *image, void *absoluteHisto, void *relativeHisto, void *nVals) { return 0; }  /* src/Region/RegionApi.cs */
__attribute__((weak)) int mvpRegionIntensity(void *regions, void *image, void *mean, void *deviation, void *nRegs) { return 0; }  /* src/Region/RegionApi.cs */
__attribute__((weak)) int mvpRegionToBin(void *regSrc, void *imgBin, char foregroundGray, char backgroundGray, int width, int height) { return 0; }  /* src/Region/RegionApi.cs */
__attribute__((weak)) int mvpRegionToBinary(void *regSrc, void *imgBin) { return 0; }  /* src/Region/RegionApi.cs */
__attribute__((weak)) int mvpRegionToLabel(void *regSrc, void *imgLabel) { return 0; }  /* src/Region/RegionApi.cs */
__attribute__((weak)) int mvpRegionToMaskRoi(void *region, int height, int width, void *mvpMaskRoi) { return 0; }  /* src/Region/RegionApi.cs */
__attribute__((weak)) int mvpReleaseImage(void *img) { return 0; }  /* src/ToolInterface/ToolInterfaceApi.cs */
__attribute__((weak)) int mvpReleaseMaskRoi(void *maskRoi) { return 0; }  /* src/Region/RegionApi.cs */
__attribute__((weak)) int mvpReleaseRegionHandle(void *handle) { return 0; }  /* src/Region/RegionApi.cs */
__attribute__((weak)) int mvpReleaseTuple(void *tuple) { return 0; }  /* src/Tuple/MvpTupleApi.cs */
__attribute__((weak)) int mvpReleaseXldContour(void *xldContour) { return 0; }  /* src/MeasureTool/MvpXldContour/MvpXldContourApi.cs */
__attribute__((weak)) int mvpRemoveRegionPoint(void *regSrc, void *regDst, short row, short column) { return 0; }  /* src/Region/RegionApi.cs */
__attribute__((weak)) int mvpResetRegionHandle(void * handle) { return 0; }  /* src/Region/RegionApi.cs */
__attribute__((weak)) int mvpResizeWindow(long long windowHandle, int row, int column, int width, int height) { return 0; }  /* src/WindowsControls/WindowsClasss/MvpWindowsApi.cs */
__attribute__((weak)) int mvpRoberts(void *imgSrc, void *imgDst, int filterType) { return 0; }  /* src/MvpArithmetic/MvpArithmeticApi.cs */
__attribute__((weak)) int mvpRobinsonAmp(void *imgSrc, void *imgDst) { return 0; }  /* src/MvpArithmetic/MvpArithmeticApi.cs */
__attribute__((weak)) int mvpRotateImage(void *imgSrc, void *imgDst, float angle, int interpolation) { return 0; }  /* src/MvpArithmetic/MvpArithmeticApi.cs */
__attribute__((weak)) int mvpRoundness(void *regSrc, void *distance, void *sigma, void *roundnesss, void *sides, void *nRegs) { return 0; }  /* src/Region/RegionApi.cs */
__attribute__((weak)) int mvpScaleImage(void *imgSrc, void *imgDst, float mult, float add) { return 0; }  /* src/MvpArithmetic/MvpArithmeticApi.cs */
__attribute__((weak)) int mvpScaleImageMax(void *imgSrc, void *imgDst) { return 0; }  /* src/MvpArithmetic/MvpArithmeticApi.cs */
__attribute__((weak)) int mvpScaleImageRange(void *imgSrc, void *imgDst, int minGray, int maxGray) { return 0; }  /* src/MvpArithmetic/MvpArithmeticApi.cs */
__attribute__((weak)) int mvpSegmentContoursXld(void *contours, void *contoursSplit, int mode, int smoothCont, float maxLineDist1, float maxLineDist2) { return 0; }  /* src/MvpContour/MvpContourApi.cs */
__attribute__((weak)) int mvpSelectContourXld(void *contourSrc, void *contourDst, void *index, int indexNum) { return 0; }  /* src/MvpContour/MvpContourApi.cs */
__attribute__((weak)) int mvpSelectContoursXldEx(void *contours, void *selectedContours, int feature, float min1, float max1, float min2, float max2) { return 0; }  /* src/MvpContour/MvpContourApi.cs */
__attribute__((weak)) int mvpSelectGray(void *regSrc, void *imgSrc, void *regDst, void *features, int featuresNum, int operation, void *min, int minNum, void *max, int maxNum) { return 0; }  /* src/Region/RegionApi.cs */
__attribute__((weak)) int mvpSelectGraySfea(void *regSrc, void *imgSrc, void *regDst, int features, double min, double max) { return 0; }  /* src/Region/RegionApi.cs */
__attribute__((weak)) int mvpSelectRegion(void *regSrc, void *regDst, void *index, int indexNum) { return 0; }  /* src/Region/RegionApi.cs */
__attribute__((weak)) int mvpSelectShape(void *regSrc, void *regDst, void *features, int featuresNum, int operation, void *min, int minNum, void *max, int maxNum) { return 0; }  /* src/Region/RegionApi.cs */
__attribute__((weak)) int mvpSelectShapeContoursXld(void *contourSrc, void *contourDst, void *features, int featuresNum, int operation, void *min, int minNum, void *max, int maxNum) { return 0; }  /* src/MvpContour/MvpContourApi.cs */
__attribute__((weak)) int mvpSelectShapeProto(void *regions, void *pattern, void *selectedRegions, int feature, float min, float max) { return 0; }  /* src/Region/RegionApi.cs */
__attribute__((weak)) int mvpSelectShapeSfea(void *regSrc, void *regDst, int features, float min, float max) { return 0; }  /* src/Region/RegionApi.cs */
__attribute__((weak)) int mvpSelectShapeStd(void *regSrc, void *regDst, int shape, double percent) { return 0; }  /* src/Region/RegionApi.cs */
__attribute__((weak)) int mvpSetClockWiseDircetion(long long windowHandle, int direction) { return 0; }  /* src/WindowsControls/WindowsClasss/MvpWindowsApi.cs */
__attribute__((weak)) int mvpSetColor(long long windowHandle, void * color) { return 0; }  /* src/WindowsControls/WindowsClasss/MvpWindowsApi.cs */
__attribute__((weak)) int mvpSetDraw(long long windowHandle, void * mode) { return 0; }  /* src/WindowsControls/WindowsClasss/MvpWindowsApi.cs */
__attribute__((weak)) int mvpSetDrawPolygonFillRgba(long long windowHandle, int r, int g, int b, int a) { return 0; }  /* src/WindowsControls/WindowsClasss/MvpWindowsApi.cs */
__attribute__((weak)) int mvpSetFont(long long windowHandle, void * font) { return 0; }  /* src/WindowsControls/WindowsClasss/MvpWindowsApi.cs */
__attribute__((weak)) void mvpSetFontBold(long long windowHandle, int bold) { }  /* src/WindowsControls/WindowsClasss/MvpWindowsApi.cs */
__attribute__((weak)) int mvpSetGrayval(void *imgSrc, void * row, void * column, int intnPts, void * grayval, int grayvalNum) { return 0; }  /* src/ToolInterface/ToolInterfaceApi.cs */
__attribute__((weak)) int mvpSetLineWidth(long long windowHandle, double width) { return 0; }  /* src/WindowsControls/WindowsClasss/MvpWindowsApi.cs */
__attribute__((weak)) int mvpSetMetrologyModelImageSize(void * MetrologyHandle, int Width, int Height) { return 0; }  /* src/MeasureTool/MvpMetrology/MvpMetrology.cs */
__attribute__((weak)) int mvpSetMetrologyObjectParam(void * MetrologyHandle, void *Index, int IndexNum, void *GenParamName, int InParamNum, void *GenParamValue) { return 0; }  /* src/MeasureTool/MvpMetrology/MvpMetrology.cs */
__attribute__((weak)) int mvpSetOriginalPose(long long windowHandle) { return 0; }  /* src/WindowsControls/WindowsClasss/MvpWindowsApi.cs */
__attribute__((weak)) int mvpSetPart(long long windowHandle, double row1, double column1, double row2, double column2) { return 0; }  /* src/WindowsControls/WindowsClasss/MvpWindowsApi.cs */
__attribute__((weak)) int mvpSetRgba(long long windowHandle, int r, int g, int b, int a) { return 0; }  /* src/WindowsControls/WindowsClasss/MvpWindowsApi.cs */
__attribute__((weak)) int mvpSetSystem(int sysFeature, int sysParam) { return 0; }  /* src/ToolInterface/ToolInterfaceApi.cs */
__attribute__((weak)) int mvpSetTposition(long long windowHandle, double row, double column) { return 0; }  /* src/WindowsControls/WindowsClasss/MvpWindowsApi.cs */
__attribute__((weak)) void mvpSetWheelDisable(long long windowHandle, int disable) { }  /* src/WindowsControls/WindowsClasss/MvpWindowsApi.cs */
__attribute__((weak)) int mvpShapeTrans(void *regSrc, void *regDst, int type) { return 0; }  /* src/Region/RegionApi.cs */
__attribute__((weak)) int mvpShapeTransXld(void *contourSrc, void *contourDst, int type) { return 0; }  /* src/MvpContour/MvpContourApi.cs */
__attribute__((weak)) int mvpSharpnessRect(void *imgSrc, void *roi, void *score) { return 0; }  /* src/ToolInterface/ToolInterfaceApi.cs */
__attribute__((weak)) int mvpShockFilter(void *imgSrc, void *imgDst, float theta, int iterations, int mode, float sigma) { return 0; }  /* src/MvpArithmetic/MvpArithmeticApi.cs */
__attribute__((weak)) int mvpSkeleton(void *region, void *skeleton) { return 0; }  /* src/Region/RegionApi.cs */
__attribute__((weak)) int mvpSmallestCircle(void *regSrc, void *row, void *column, void *radius, void *nRegs) { return 0; }  /* src/Region/RegionApi.cs */
__attribute__((weak)) int mvpSmallestCircleContourXld(void *contour, void *row, void *column, void *radius, void *nContours) { return 0; }  /* src/MvpContour/MvpContourApi.cs */
__attribute__((weak)) int mvpSmallestRectangle1(void *regSrc, void *row1, void *column1, void *row2, void *column2, void *nRegs) { return 0; }  /* src/Region/RegionApi.cs */
__attribute__((weak)) int mvpSmallestRectangle1ContourXld(void *contourSrc, void *row1, void *column1, void *row2, void *column2, void *nContours) { return 0; }  /* src/MvpContour/MvpContourApi.cs */
__attribute__((weak)) int mvpSmallestRectangle2(void *regSrc, void *row, void *column, void *phi, void *length1, void *length2, void *nRegs) { return 0; }  /* src/Region/RegionApi.cs */
__attribute__((weak)) int mvpSmallestRectangle2ContourXld(void *contourSrc, void *row, void *column, void *phi, void *length1, void *length2, void *nContours) { return 0; }  /* src/MvpContour/MvpContourApi.cs */
__attribute__((weak)) int mvpSmooth1dGauss(void *pts, int ptsNum, double sigma, void *smoothPts) { return 0; }  /* src/ToolInterface/ToolInterfaceApi.cs */
__attribute__((weak)) int mvpSobelAmp(void *imgSrc, void *imgDst, int filterType, int size) { return 0; }  /* src/MvpArithmetic/MvpArithmeticApi.cs */
__attribute__((weak)) int mvpSobelDir(void *imgSrc, void *imgAmp, void *imgDir, int filterType, int size) { return 0; }  /* src/MvpArithmetic/MvpArithmeticApi.cs */
__attribute__((weak)) int mvpSortContourXld(void *contour, void *sortedContour, int sortMode, int order, int rowOrCol) { return 0; }  /* src/MvpContour/MvpContourApi.cs */
__attribute__((weak)) int mvpSortRegion(void *regSrc, void *regDst, int sortMode, int order, int rowOrCol) { return 0; }  /* src/Region/RegionApi.cs */
__attribute__((weak)) int mvpSqrtImage(void *imgSrc, void *imgDst) { return 0; }  /* src/MvpArithmetic/MvpArithmeticApi.cs */
__attribute__((weak)) int mvpSubImage(void *imgSrc1, void *imgSrc2, void *imgDst, float mult, float add) { return 0; }  /* src/MvpArithmetic/MvpArithmeticApi.cs */
__attribute__((weak)) int mvpSubImageModel(void *imgSrc1, void *imgSrc2, void *imgDst, int overFlowModel) { return 0; }  /* src/MvpArithmetic/MvpArithmeticApi.cs */
__attribute__((weak)) int mvpTestClosedContourXld(void *contour, void *isClosed, void *nContours) { return 0; }  /* src/MvpContour/MvpContourApi.cs */
__attribute__((weak)) int mvpTestEqualContourXld(void *contour1, void *contour2, void *isEqual, void *length) { return 0; }  /* src/MvpContour/MvpContourApi.cs */
__attribute__((weak)) int mvpTestEqualImage(void *imgSrc1, void *imgSrc2, void *isEqual) { return 0; }  /* src/ToolInterface/ToolInterfaceApi.cs */
__attribute__((weak)) int mvpTestEqualRegion(void *region1, void *region2, void *isEqual, void *length) { return 0; }  /* src/Region/RegionApi.cs */
__attribute__((weak)) int mvpTestRegionPoint(void *regSrc, void *row, void *column, int nPts, void *isInside) { return 0; }  /* src/Region/RegionApi.cs */
__attribute__((weak)) int mvpTestSelfIntersectionContourXld(void *contour, int closeXLD, void *doesIntersect, void *nContours) { return 0; }  /* src/MvpContour/MvpContourApi.cs */
__attribute__((weak)) int mvpTextureLaws(void *img, void *image, int filterTypesC, int filterTypesR, int shift, int filterSize) { return 0; }  /* src/ToolInterface/ToolInterfaceApi.cs */
__attribute__((weak)) int mvpThinning(void *imgSrc, void *imgDst) { return 0; }  /* src/MvpArithmetic/MvpArithmeticApi.cs */
__attribute__((weak)) int mvpThreshOtsu(void *imgSrc, void *imgDst, int maxval) { return 0; }  /* src/MvpArithmetic/MvpArithmeticApi.cs */
__attribute__((weak)) int mvpThreshold(void *imgSrc, void *imgDst, int threshold1, int threshold2, int maxval) { return 0; }  /* src/MvpArithmetic/MvpArithmeticApi.cs */
__attribute__((weak)) int mvpThresholdDomain(void *image, void * domain, void *regDst, int minGray, int maxGray) { return 0; }  /* src/Region/RegionApi.cs */
__attribute__((weak)) int mvpThresholdDomainEx(void *imgSrc, void *regDst, int minGray, int maxGray) { return 0; }  /* src/Region/RegionApi.cs */
__attribute__((weak)) int mvpTileImageOffset(void * imgSrcArrayPtr, int num, void *imgDst, void *offsetRow, void *offsetCol, void *row1, void *col1, void *row2, void *col2, int width, int height) { return 0; }  /* src/ToolInterface/ToolInterfaceApi.cs */
__attribute__((weak)) int mvpTileImages(void * imgSrcsPtr, int picNum, void *imgDst, int numColumns, int tileOrder) { return 0; }  /* src/ToolInterface/ToolInterfaceApi.cs */
__attribute__((weak)) int mvpTraceSkeleton(void *image, int samplingStep, void *nLineNum, void *nPointNum, void *polyLines) { return 0; }  /* src/MvpArithmetic/MvpArithmeticApi.cs */
__attribute__((weak)) int mvpTransFromRgb(void *imgR, void *imgG, void *imgB, void *imgDst1, void *imgDst2, void *imgDst3, int colorSpace) { return 0; }  /* src/ToolInterface/ToolInterfaceApi.cs */
__attribute__((weak)) int mvpTransToRgb(void *imgSrc1, void *imgSrc2, void *imgSrc3, void *imgR, void *imgG, void *imgB, int colorSpace) { return 0; }  /* src/ToolInterface/ToolInterfaceApi.cs */
__attribute__((weak)) int mvpTransferPt2Slope(void *twoPt, void *ptSlope) { return 0; }  /* src/MeasureTool/H_MvpMeasureApi.cs */
__attribute__((weak)) int mvpTransferSlope2Pt(void *ptSlope, void *twoPt) { return 0; }  /* src/MeasureTool/H_MvpMeasureApi.cs */
__attribute__((weak)) int mvpTranslateMeasure(int /* System.IntPtr by value */ MeasureHandle, float Row, float Column) { return 0; }  /* src/MeasureTool/H_MvpMeasureApi.cs */
__attribute__((weak)) int mvpTupleAbs(void *intuple, void *outtuple) { return 0; }  /* src/Tuple/MvpTupleApi.cs */
__attribute__((weak)) int mvpTupleAdd(void *tupleSrc1, void *tupleSrc2, void *tupleSum) { return 0; }  /* src/Tuple/MvpTupleApi.cs */
__attribute__((weak)) int mvpTupleAnd(void *tuple1, void *tuple2, void *tupleAnd) { return 0; }  /* src/Tuple/MvpTupleApi.cs */
__attribute__((weak)) int mvpTupleConcat(void *tuple1, void *tuple2, void *concat) { return 0; }  /* src/Tuple/MvpTupleApi.cs */
__attribute__((weak)) int mvpTupleCos(void *tuple, void *tCos) { return 0; }  /* src/Tuple/MvpTupleApi.cs */
__attribute__((weak)) int mvpTupleDeg(void *tuple, void *deg) { return 0; }  /* src/Tuple/MvpTupleApi.cs */
__attribute__((weak)) int mvpTupleDouble(void *tuple, void *tDouble) { return 0; }  /* src/Tuple/MvpTupleApi.cs */
__attribute__((weak)) int mvpTupleFind(void *tuple, void *toFind, void *idx) { return 0; }  /* src/Tuple/MvpTupleApi.cs */
__attribute__((weak)) int mvpTupleFloat(void *tuple, void *tFloat) { return 0; }  /* src/Tuple/MvpTupleApi.cs */
__attribute__((weak)) int mvpTupleGenConstF32(int length, float constant, void *tuple) { return 0; }  /* src/Tuple/MvpTupleApi.cs */
__attribute__((weak)) int mvpTupleGenConstF64(int length, double constant, void *tuple) { return 0; }  /* src/Tuple/MvpTupleApi.cs */
__attribute__((weak)) int mvpTupleGenConstS32(int length, int constant, void *tuple) { return 0; }  /* src/Tuple/MvpTupleApi.cs */
__attribute__((weak)) int mvpTupleGenConstString(int length, void * constant, void *tuple) { return 0; }  /* src/Tuple/MvpTupleApi.cs */
__attribute__((weak)) int mvpTupleGenFromArrayF32(int length, void * pData, void *tuple) { return 0; }  /* src/Tuple/MvpTupleApi.cs */
__attribute__((weak)) int mvpTupleGenFromArrayF64(int length, void * pData, void *tuple) { return 0; }  /* src/Tuple/MvpTupleApi.cs */
__attribute__((weak)) int mvpTupleGenFromArrayS32(int length, void * pData, void *tuple) { return 0; }  /* src/Tuple/MvpTupleApi.cs */
__attribute__((weak)) int mvpTupleGenFromArrayString(int length, void *pStr, void *tuple) { return 0; }  /* src/Tuple/MvpTupleApi.cs */
__attribute__((weak)) int mvpTupleGenSequenceF32(float start, float end, float step, void *tuple) { return 0; }  /* src/Tuple/MvpTupleApi.cs */
__attribute__((weak)) int mvpTupleGenSequenceF64(double start, double end, double step, void *tuple) { return 0; }  /* src/Tuple/MvpTupleApi.cs */
__attribute__((weak)) int mvpTupleGenSequenceS32(int start, int end, int step, void *tuple) { return 0; }  /* src/Tuple/MvpTupleApi.cs */
__attribute__((weak)) int mvpTupleGreaterElem(void *tuple1, void *tuple2, void *greater) { return 0; }  /* src/Tuple/MvpTupleApi.cs */
__attribute__((weak)) int mvpTupleGreaterEqualElem(void *tuple1, void *tuple2, void *greaterEq) { return 0; }  /* src/Tuple/MvpTupleApi.cs */
__attribute__((weak)) int mvpTupleLength(void *tuple, void *length) { return 0; }  /* src/Tuple/MvpTupleApi.cs */
__attribute__((weak)) int mvpTupleLessElem(void *tuple1, void *tuple2, void *less) { return 0; }  /* src/Tuple/MvpTupleApi.cs */
__attribute__((weak)) int mvpTupleLessEqualElem(void *tuple1, void *tuple2, void *lessEq) { return 0; }  /* src/Tuple/MvpTupleApi.cs */
__attribute__((weak)) int mvpTupleLog(void *tuple, void *tupleLog) { return 0; }  /* src/Tuple/MvpTupleApi.cs */
__attribute__((weak)) int mvpTupleMax(void *tupleSrc, void *maxTuple) { return 0; }  /* src/Tuple/MvpTupleApi.cs */
__attribute__((weak)) int mvpTupleMean(void *tupleSrc, void *meanTuple) { return 0; }  /* src/Tuple/MvpTupleApi.cs */
__attribute__((weak)) int mvpTupleMedian(void *tuple, void *tMedian) { return 0; }  /* src/Tuple/MvpTupleApi.cs */
__attribute__((weak)) int mvpTupleMin(void *tupleSrc, void *minTuple) { return 0; }  /* src/Tuple/MvpTupleApi.cs */
__attribute__((weak)) int mvpTupleMult(void *tuple1, void *tuple2, void *tupleMult) { return 0; }  /* src/Tuple/MvpTupleApi.cs */
__attribute__((weak)) int mvpTupleNot(void *tuple, void *tNot) { return 0; }  /* src/Tuple/MvpTupleApi.cs */
__attribute__((weak)) int mvpTupleOr(void *tuple1, void *tuple2, void *tOr) { return 0; }  /* src/Tuple/MvpTupleApi.cs */
__attribute__((weak)) int mvpTupleRad(void *tuple, void *rad) { return 0; }  /* src/Tuple/MvpTupleApi.cs */
__attribute__((weak)) int mvpTupleRemove(void *tupleSrc, void *idx, void *tupleDst) { return 0; }  /* src/Tuple/MvpTupleApi.cs */
__attribute__((weak)) int mvpTupleReplace(void *tupleSrc, void *idx, void *tupleReplace, void *tupleDst) { return 0; }  /* src/Tuple/MvpTupleApi.cs */
__attribute__((weak)) int mvpTupleSelect(void *tupleSrc, void *idx, void *tupleDst) { return 0; }  /* src/Tuple/MvpTupleApi.cs */
__attribute__((weak)) int mvpTupleSelectMask(void *tupleSrc, void *mask, void *tupleDst) { return 0; }  /* src/Tuple/MvpTupleApi.cs */
__attribute__((weak)) int mvpTupleSelectRange(void *tuple, int leftIdx, int rightIdx, void *tSelected) { return 0; }  /* src/Tuple/MvpTupleApi.cs */
__attribute__((weak)) int mvpTupleSelectRank(void *tuple, int idx, void *tSelected) { return 0; }  /* src/Tuple/MvpTupleApi.cs */
__attribute__((weak)) int mvpTupleSelectString(void *tuple, int idx, void * str) { return 0; }  /* src/Tuple/MvpTupleApi.cs */
__attribute__((weak)) int mvpTupleSin(void *tuple, void *tSin) { return 0; }  /* src/Tuple/MvpTupleApi.cs */
__attribute__((weak)) int mvpTupleSort(void *tupleSrc, void *tupleDst) { return 0; }  /* src/Tuple/MvpTupleApi.cs */
__attribute__((weak)) int mvpTupleSortIndex(void *tuple, void *tIdx) { return 0; }  /* src/Tuple/MvpTupleApi.cs */
__attribute__((weak)) int mvpTupleSqrt(void *tuple, void *sqrt) { return 0; }  /* src/Tuple/MvpTupleApi.cs */
__attribute__((weak)) int mvpTupleString(void *tuple, void * format, void *tString) { return 0; }  /* src/Tuple/MvpTupleApi.cs */
__attribute__((weak)) int mvpTupleSub(void *tuple1, void *tuple2, void *tupleSub) { return 0; }  /* src/Tuple/MvpTupleApi.cs */
__attribute__((weak)) int mvpTupleSum(void *tupleSrc, void *sumTuple) { return 0; }  /* src/Tuple/MvpTupleApi.cs */
__attribute__((weak)) int mvpTupleXor(void *tuple1, void *tuple2, void *tXor) { return 0; }  /* src/Tuple/MvpTupleApi.cs */
__attribute__((weak)) int mvpUnion1(void *regSrc, void *regDst) { return 0; }  /* src/Region/RegionApi.cs */
__attribute__((weak)) int mvpUnion1ContourXld(void *contourSrc, void *contourDst) { return 0; }  /* src/MvpContour/MvpContourApi.cs */
__attribute__((weak)) int mvpUnion2(void *regSrc1, void *regSrc2, void *regDst) { return 0; }  /* src/Region/RegionApi.cs */
__attribute__((weak)) int mvpUnionAdjacentContoursXld(void *contourSrc, void *contourUnion, float maxDistAbs, float maxDistRel, int mode) { return 0; }  /* src/MvpContour/MvpContourApi.cs */
__attribute__((weak)) int mvpUnionCollinearContoursXld(void *contourSrc, void *contourUnion, float maxDistAbs, float maxDistRel, float maxShift, float maxAngle, int mode) { return 0; }  /* src/MvpContour/MvpContourApi.cs */
__attribute__((weak)) int mvpVarThresholdDomain(void *image, void * domain, void *regDst, int maskWidth, int maskHeight, double stdDevScale, int absThreshold, int lightOrDark) { return 0; }  /* src/Region/RegionApi.cs */
__attribute__((weak)) int mvpVarThresholdDomainEx(void *image, void *regDst, int maskWidth, int maskHeight, double stdDevScale, int absThreshold, int lightOrDark) { return 0; }  /* src/Region/RegionApi.cs */
__attribute__((weak)) int mvpVectorAngleToRigid(int /* MvpPoint2D64f by value */ pt1, double angle1, int /* MvpPoint2D64f by value */ pt2, double angle2, void *homMat) { return 0; }  /* src/MvpArithmetic/MvpArithmeticApi.cs */
__attribute__((weak)) int mvpVectorToHomMat2d(void *pt1, void *pt2, int ptNum, void *homMat) { return 0; }  /* src/MvpHomMat2d/MvpHomMat2dApi.cs */
__attribute__((weak)) int mvpVectorToProjHomMat2d(void *pt1, void *pt2, int ptNum, void *homMat) { return 0; }  /* src/MvpHomMat2d/MvpHomMat2dApi.cs */
__attribute__((weak)) int mvpVectorToRigid(void *pt1, void *pt2, int ptNum, void *homMa) { return 0; }  /* src/MvpHomMat2d/MvpHomMat2dApi.cs */
__attribute__((weak)) int mvpVectorToSimilarity(void *pt1, void *pt2, int ptNum, void *homMat) { return 0; }  /* src/MvpHomMat2d/MvpHomMat2dApi.cs */
__attribute__((weak)) int mvpWaitSeconds(int delay) { return 0; }  /* src/ToolInterface/ToolInterfaceApi.cs */
__attribute__((weak)) int mvpWriteContourXld(void *contourSrc, void * fileName) { return 0; }  /* src/MvpContour/MvpContourApi.cs */
__attribute__((weak)) int mvpWriteImage(void * fileName, void *img) { return 0; }  /* src/ToolInterface/ToolInterfaceApi.cs */
__attribute__((weak)) int mvpWriteImageArr(void * fileName, void *img) { return 0; }  /* src/ToolInterface/ToolInterfaceApi.cs */
__attribute__((weak)) int mvpWriteMultiPatternParam(void * handle, void * fileNames, int modelID) { return 0; }  /* src/ShapeMatching/ShapeMatchingApi.cs */
__attribute__((weak)) int mvpWriteNccPatternParam(int /* System.IntPtr by value */ handle, void * fileName) { return 0; }  /* src/MvpNccMatching/MvpNccMatchingApi.cs */
__attribute__((weak)) int mvpWritePatternParam(void * handle, void * fileName) { return 0; }  /* src/ShapeMatching/ShapeMatchingApi.cs */
__attribute__((weak)) int mvpWriteRegion(void *regSrc, void * fileName) { return 0; }  /* src/Region/RegionApi.cs */
__attribute__((weak)) void mvpWriteString(long long windowHandle, void * text) { }  /* src/WindowsControls/WindowsClasss/MvpWindowsApi.cs */
__attribute__((weak)) int mvpWriteTuple(void *tuple, void * fileName) { return 0; }  /* src/Tuple/MvpTupleApi.cs */
__attribute__((weak)) int mvpZoomImageFactor(void *imgSrc, void *imgDst, float scaleHeight, float scaleWidth, int interpolation) { return 0; }  /* src/MvpArithmetic/MvpArithmeticApi.cs */
__attribute__((weak)) int mvpZoomImageSize(void *imgSrc, void *imgDst, int height, int width, int interpolation) { return 0; }  /* src/MvpArithmetic/MvpArithmeticApi.cs */
__attribute__((weak)) int mvpZoomRegion(void *regSrc, void *regZoom, float scaleWidth, float scaleHeight) { return 0; }  /* src/Region/RegionApi.cs */
__attribute__((weak)) int open_window(void *rect, long long fatherWindow, void * hdev, void * machine, void *windowHandle) { return 0; }  /* src/WindowsControls/WindowsClasss/MvpWindowsApi.cs */
__attribute__((weak)) int stop_paint(long long windowHandle) { return 0; }  /* src/WindowsControls/WindowsClasss/MvpWindowsApi.cs */
