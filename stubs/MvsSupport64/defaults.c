/* Plain stand-in of the native engine: a weak default for every entry point that the C# declares.
   Each answers success (0) and leaves its outputs as the caller seeded them; the files beside this one
   override the entry points that do real work. Generated from the DllImport declarations. */

__attribute__((weak)) int mvpRoiCreate(void *handle, void *param) { return 0; }  /* src/ImageRoi/ImageRoiApi.cs */
__attribute__((weak)) int mvpRoiProcess(void * handle, void *param, void *result) { return 0; }  /* src/ImageRoi/ImageRoiApi.cs */
__attribute__((weak)) int mvpRoiProcessExt(void * handle, void *param, void *result) { return 0; }  /* src/ImageRoi/ImageRoiApi.cs */
__attribute__((weak)) int mvpRoiRelease(void *handle) { return 0; }  /* src/ImageRoi/ImageRoiApi.cs */
__attribute__((weak)) int mvpSmallestRectangle(void *imgSrc, void *row1, void *column1, void *row2, void *column2) { return 0; }  /* src/Region/RegionApi.cs */
__attribute__((weak)) int mvsGetSystem(int sysFeature, void *sysParam) { return 0; }  /* src/ToolInterface/ToolInterfaceApi.cs */
