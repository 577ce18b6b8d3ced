/* Plain stand-in of the native engine: a weak default for every entry point that the C# declares.
   Each answers success (0) and leaves its outputs as the caller seeded them; the files beside this one
   override the entry points that do real work. Generated from the DllImport declarations. */

__attribute__((weak)) int mvpMTStitchAlgActionEx(void * pHandle, int /* Params.MvpStitchRoi by value */ pparam, void * img_input_vec, int inputImgNum, void *out_image, int mobile_num, void * resBoxes, void *resBoxesNum) { return 0; }  /* src/MvpStitch/MvpStitchApi.cs */
__attribute__((weak)) int mvpMTStitchAlgActionInspectBlock(void * pHandle, int /* MvpMTStitchBlockParamT by value */ paramT, void *in_image, void * resBoxes, int resBoxesNum, void * resInspects, void *resInspectsNum) { return 0; }  /* src/MvpStitch/MvpStitchApi.cs */
__attribute__((weak)) int mvpMTStitchAlgActionInspectGetGrayInfo(void * pHandle, void *param) { return 0; }  /* src/MvpStitch/MvpStitchApi.cs */
__attribute__((weak)) int mvpMTStitchCreate(void *pHandle, int /* Params.MvpStitchparam by value */ param) { return 0; }  /* src/MvpStitch/MvpStitchApi.cs */
__attribute__((weak)) int mvpMTStitchRelease(void *pHandle) { return 0; }  /* src/MvpStitch/MvpStitchApi.cs */
