/* Plain stand-in of the native engine: a weak default for every entry point that the C# declares.
   Each answers success (0) and leaves its outputs as the caller seeded them; the files beside this one
   override the entry points that do real work. Generated from the DllImport declarations. */

__attribute__((weak)) int mvpLCCalibCalcTransMat(void * handle, void *corners, int nImage, int referId, void *result) { return 0; }  /* src/Calibration/CalibrationLc/MvpLcCalibApi.cs */
__attribute__((weak)) int mvpLCCalibCreate(void *handle) { return 0; }  /* src/Calibration/CalibrationLc/MvpLcCalibApi.cs */
__attribute__((weak)) int mvpLCCalibReadTransMat(void * handle, void * fileName) { return 0; }  /* src/Calibration/CalibrationLc/MvpLcCalibApi.cs */
__attribute__((weak)) int mvpLCCalibRelease(void *handle) { return 0; }  /* src/Calibration/CalibrationLc/MvpLcCalibApi.cs */
__attribute__((weak)) int mvpLCCalibTransPoint(void * handle, int nPt, void *ptIn, void *ptOut) { return 0; }  /* src/Calibration/CalibrationLc/MvpLcCalibApi.cs */
__attribute__((weak)) int mvpLCCalibWriteTransMat(void * handle, void * fileName) { return 0; }  /* src/Calibration/CalibrationLc/MvpLcCalibApi.cs */
