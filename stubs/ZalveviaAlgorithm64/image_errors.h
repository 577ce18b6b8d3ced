/* Plain stand-in of the native engine (ZalveviaAlgorithm64): one static text per error code,
   taken from the descriptions in src/Common/ErrorInfoEnum.cs. Included by image.c. */
static const struct err_text err_texts[] = {
    { 0, "No error" },   /* MVP_SYS_OK */
    { -1, "An error occurred while allocating memory." },   /* MVP_SYS_EALLOC */
    { -2, "An error occurred while freeing memory" },   /* MVP_SYS_EFREE */
    { -3, "Insufficient memory" },   /* MVP_SYS_ENOMEM */
    { -4, "Invalid address" },   /* MVP_SYS_EFAULT */
    { -5, "Input or output exception" },   /* MVP_SYS_EIO */
    { -6, "Device does not exist" },   /* MVP_SYS_ENODEV */
    { -7, "Device is busy" },   /* MVP_SYS_EBUSY */
    { -8, "Timeout" },   /* MVP_SYS_ETIMEOUT */
    { -9, "Reach the end of the file." },   /* MVP_SYS_EEOF */
    { -10, "No permission" },   /* MVP_SYS_EPERM */
    { -11, "Invalid parameter" },   /* MVP_SYS_EINVAL */
    { -12, "Try again later." },   /* MVP_SYS_EAGAIN */
    { -13, "For not permission to operation" },   /* MVP_SYS_EACCES */
    { -14, "assert" },   /* MVP_SYS_EASSERT */
    { -1101, "error is not specified." },   /* MVP_ERR_NORM */
    { -1102, "Data type error." },   /* MVP_ERR_IMAGE_TYPE */
    { -1103, "Invalid data types,if the data format not supported,will generate this error code." },   /* MVP_ERR_IMAGEDATA_TYPE */
    { -1104, "Image size too small,Image size(with includes line-spacing) cannot less than 4*4 size, Or,positioning region is too small." },   /* MVP_ERR_IMAGESIZE */
    { -1105, "ROI number error,that is, the ROI is too many" },   /* MVP_ERR_ROI_NUM */
    { -1106, "ROI area error" },   /* MVP_ERR_ROI_REGION */
    { -1107, "error in input parameters" },   /* MVP_ERR_INPUT_CONTROL_VALUE */
    { -1108, "error in the size of a filter Include the size of the template image is large,or input template data is null,or size of the template image is bigger than the size of input image" },   /* MVP_ERR_FILTER_SIZE */
    { -1109, "Configuration parameter error (The function will use global variables, but invalid parameters were used here) By checking whether to modify the use of involved in the interface pin setting." },   /* MVP_ERR_CONFIG_CONTROL_VALUE */
    { -1110, "Watchdog error" },   /* MVP_ERR_SOFTDOG_VALUE */
    { -1111, "Pointer null error" },   /* MVP_ERR_INPUT_NULL_POINTER */
    { -1112, "Input mode error" },   /* MVP_ERR_INPUT_MODE */
    { -1113, "Input number of points error" },   /* MVP_ERR_POINTS_NUM */
    { -1114, "divisor is zero" },   /* MVP_ERR_DIVISION_BY_ZERO */
    { -1115, "No Image error" },   /* MVP_ERR_READ_IMAGE_FAILED */
    { -1116, "Image format unsupport" },   /* MVP_ERR_IMAGE_FORMAT */
    { -1117, "Unvalid image pixels" },   /* MVP_ERR_NO_VALID_PIXELS */
    { -1201, "Initialization mode error" },   /* MVP_MEM_ERR_INIT_MODE */
    { -1202, "Memory allocation failed" },   /* MVP_MEM_ERR_MALLOC_FAILED */
    { -1203, "Insufficient memory" },   /* MVP_MEM_ERR_MEM_LACK */
    { -1204, "Memory uninitialized" },   /* MVP_MEM_ERR_NOT_INITIALIZED */
    { -1205, "Too many memory blocks" },   /* MVP_MEM_ERR_TOO_MANY_THRESDS */
    { -1206, "Release memory without full release" },   /* MVP_MEM_ERR_NOT_ALL_FREED */
    { -1207, "Memory free" },   /* MVP_MEM_ERR_EMPTY_MEMORY */
    { -1208, "Freed order is not correct" },   /* MVP_MEM_ERR_FREE_ORDER */
    { -1301, "Encryption failed" },   /* MVP_ENC_FAILED */
    { -1302, "Incorrect parameters" },   /* MVP_ENC_INVALID_PARAMETER */
    { -1303, "Wrong device information" },   /* MVP_ENC_DEVICE_INFO_ERROR */
    { -1304, "The license file is wrong" },   /* MVP_ENC_LICENSE_FILE */
    { -1305, "Can not find the encryption of the dog" },   /* MVP_ENC_NO_DONGLE */
    { -1306, "Device does not match the error" },   /* MVP_ENC_CONFIGERR */
    { -1307, "There is no authorization alg" },   /* MVP_ENC_ALG_INVALID */
    { -1308, "Camera encryption authorization is not a number" },   /* MVP_ENC_ALG_CAMERA_ERROR */
    { -1309, "Hard disk encryption number is not permit or unmatch" },   /* MVP_ENC_ALG_HDD_ERROR */
    { -1310, "MAC address is not matching" },   /* MVP_ENC_ALG_MAC_ERROR */
    { -1311, "Cpu encryption authorization is not a number" },   /* MVP_ENC_ALG_CPU_ERROR */
    { -1312, "The driver failed when dynamically loaded DLL" },   /* MVP_ENC_LOAD_DLL_FAILED */
    { -1313, "Exceeded the allowed number of USB dongle" },   /* MVP_ENC_OVER_DOG_NUMBER */
    { -1314, "Version does not match" },   /* MVP_ENC_INFO_ERROR */
    { -1315, "Program is different from the certificate" },   /* MVP_ENC_DIFFER_FROM_DEVICE */
    { -1316, "Time information error" },   /* MVP_ENC_INVALID_TIME_INFO */
    { -1319, "Failed to connect sense server" },   /* MVP_ENC_SENSE_IPC_CONNECT_FAILED */
    { -1320, "fed license does not exist" },   /* MVP_ENC_SENSE_NO_LICENSE_ID */
    { -1321, "The fedLicense function has already been executed" },   /* MVP_ENC_SENSE_LIC_TERMINATED */
    { -1322, "Federal license does not exist" },   /* MVP_ENC_SENSE_LIC_NOT_FOUND */
    { -1323, "log in user error" },   /* MVP_ENC_SENSE_NO_LOGGED_USER */
    { -1401, "Invliad data length" },   /* MVP_TUPLE_ERR_LENGTH */
    { -1402, "Invalid data Type" },   /* MVP_TUPLE_ERR_DATA_TYPE */
    { -1403, "Invalid data" },   /* MVP_TUPLE_ERR_DATA */
    { -1404, "Invalid subscript" },   /* MVP_TUPLE_ERR_INDEX */
    { -2101, "Invalid filter type(invalid filter method)" },   /* MVP_FILTER_ERR_MASK_TYPE */
    { -2102, "Invalid output image address" },   /* MVP_FILTER_ERR_OUTPUT_IMAGE_ADDRESS */
    { -2103, "Unvalid homography matrix" },   /* MVP_HOMMAT_ERR_VALUE */
    { -2104, "Error in config value" },   /* MVP_CONFIG_ERR_MAXVAL */
    { -2200, "Model file doesn't match the algorithm's version" },   /* MVP_MATCHING_MISMATCHED_VERSION */
    { -2201, "Open model file failed" },   /* MVP_MATCHING_OPEN_MODEL_FAILED */
    { -2202, "The size of the template image is beyound the restriction" },   /* MVP_MATCHING_TEMPL_SIZE_TOO_LARGE */
    { -2203, "Input angle range is incorrect" },   /* MVP_MATCHING_WRONG_ANGLE_RANGE */
    { -2204, "Input scale range is incorrect" },   /* MVP_MATCHING_WRONG_SCALE_RANGE */
    { -2205, "Input model data is wrong" },   /* MVP_MATCHING_NOT_LOAD_MODEL */
    { -2206, "Input drawing size is wrong" },   /* MVP_MATCHING_WRONG_DRAWING_SIZE */
    { -2207, "Not enough features" },   /* MVP_MATCHING_FEATURES_NOT_ENOUGH */
    { -2208, "Fail to read features from model" },   /* MVP_MATCHING_READ_FEATURES_FAILED */
    { -2209, "Infvalid search image size" },   /* MVP_MATCHING_WRONG_IMAGE_SIZE */
    { -2210, "Invalid model" },   /* MVP_MATCHING_INVALID_MODEL */
    { -2211, "Invalid template image" },   /* MVP_MATCHING_INVALID_IMAGEDATA */
    { -2212, "Invalid matching ROI" },   /* MVP_MATCHING_INVALID_ROI */
    { -2213, "Invalid search parameters" },   /* MVP_MATCHING_INVALID_PARAM */
    { -2214, "Open xld file failed" },   /* MVP_MATCHING_OPEN_XLD_FAILED */
    { -2215, "Unintialize algorithm parameters" },   /* MVP_MATCHING_PARAM_UNINITIALIZED */
    { -2301, "Excessed maximum number of connected domain marks(for 16 bits is 30000,for 32 bits is 2 billon)" },   /* MVP_BLOB_ERR_OVER_MAX_NUM */
    { -2401, "Grayscale bursting" },   /* MVP_MEASURE_ERR_VALUE_FLOW */
    { -2402, "It can only be positioned to one edge" },   /* MVP_MEASURE_ERR_EDGE_POINTS */
    { -2403, "Invalid fitting data" },   /* MVP_MEASURE_ERR_FIT */
    { -2404, "Wrong fitting data" },   /* MVP_MEASURE_WRONG_FITTING_DATA */
    { -2405, "Wrong Caliper parameters" },   /* MVP_MEASURE_WRONG_CALIPER_PARAM */
    { -2406, "Wrong line parameters" },   /* MVP_MEASURE_WRONG_LINE_PARAM */
    { -2407, "Wrong circle Parameters" },   /* MVP_MEASURE_WRONG_CIRCLE_PARAM */
    { -2408, "Can't find lines" },   /* MVP_MEASURE_CANNOT_FIND_LINE */
    { -2409, "Line parameters fitting are over limited" },   /* MVP_MEASURE_FITTING_NUM_OVERFLOW */
    { -2501, "Invalid calibration board type" },   /* MVP_CALIB_ERR_PLATE */
    { -2502, "No calibration sign is found" },   /* MVP_CALIB_ERR_NO_OBJECT */
    { -2503, "Open file failed" },   /* MVP_CALIB_ERR_OPEN_FILE */
    { -2504, "Insufficient points" },   /* MVP_CALIB_ERR_POINTS_NUM */
    { -2505, "Mix-sign exists while Calibration image generating,try to change the Sign spacing." },   /* MVP_CALIB_ERR_DENSE */
    { -2506, "Read file failed" },   /* MVP_CALIB_ERR_READ_FILE */
    { -2507, "Invalid input points" },   /* MVP_CALIB_ERR_INPUT_POINTS */
    { -2601, "OCR Convolution kernels is greater than maximum ,should adjust the Convolution kernels" },   /* MVP_OCR_ERR_OVER_MODEL_SIZE */
    { -2602, "Invalid mask" },   /* MVP_OCR_ERR_SET_MODEL */
    { -2603, "Parameter structure configuration error" },   /* MVP_OCR_ERR_TRF_MEM_OVERSIZE */
    { -2604, "Invalid class number" },   /* MVP_OCR_INVALID_CLASS_NUM */
    { -2605, "Setting font parameters of train parameter structure failed" },   /* MVP_OCR_ERR_SET_FONT */
    { -2606, "Null Pointer" },   /* MVP_OCR_ERR_TRF_NULL */
    { -2801, "Model file doesn't match the algorithm's version" },   /* MVP_DC_ERR_OPEN_TRAINED_FAILED */
    { -2802, "Invalid model file" },   /* MVP_DC_ERR_INVALID_TRAINED */
    { -2901, "Open file failed" },   /* MVP_IO_ERR_OPEN_FILE */
    { -2902, "Read File error" },   /* MVP_IO_ERR_READ_FILE */
    { -2903, "Write file error" },   /* MVP_IO_ERR_WRITE_FILE */
    { -3001, "Input matrix is not invertible" },   /* MVP_MAT_ERR_NOT_INVERTIBLE */
    { -3002, "Emply matrix input" },   /* MVP_MAT_ERR_EMPTY_MATRIX */
    { -3003, "Input matrix size is wrong" },   /* MVP_MAT_ERR_SIZE */
    { -3004, "Output matrix address error" },   /* MVP_MAT_ERR_OUTPUT_MAT_ADDRESS */
    { -3005, "Input mxtrix is not square" },   /* MVP_MAT_ERR_NOT_SQUARE */
    { -3101, "Mistake of other types" },   /* MVP_3D_ERR_OTHER */
    { -3102, "Input angle range too large" },   /* MVP_3D_ERR_ANGLE */
    { -3103, "Invalid height map filter parameters" },   /* MVP_3D_ERR_FILTER */
    { -3104, "Input image size crossing the boundary" },   /* MVP_3D_ERR_OUT_OF_LENGTH */
    { -3201, "Image and model size unmatch" },   /* MVP_PATINSPECT_ERR_SIZE_NOT_MATCH */
    { -3202, "open model faild" },   /* MVP_PATINSPECT_OPEN_MODEL_FAILED */
    { -3203, "not load model" },   /* MVP_PATINSPECT_NOT_LOAD_MODEL */
    { -3204, "matching info invalid" },   /* MVP_PATINSPECT_MATCHING_INFO_INVALID */
    { -3205, "matchmodel info invalid,please check" },   /* MVP_PATINSPECT_MATCHMODEL_INFO_INVALID */
    { -3206, "matchinfo not enough" },   /* MVP_PATINSPECT_INFO_NOT_ENOUGH */
    { -3301, "invalid model point" },   /* MVP_SMARTDLXPRED_ERR_MODEL_INVALID */
    { -3302, "MVP_SmartdlPred_Set_Model Failed" },   /* MVP_SMARTDLXPRED_ERR_MODEL_SET_FAILED */
    { -3303, "MVP_SmartdlPred_Free_Model Failed" },   /* MVP_SMARTDLXPRED_ERR_MODEL_FREE_FAILED */
    { -3304, "invalid batch_size" },   /* MVP_SMARTDLXPRED_ERR_INVAILAD_BATCH_IMAGES */
    { -3305, "MVP_SmartdlPred_Set_Device failed" },   /* MVP_SMARTDLXPRED_ERR_MODEL_DEVICE */
    { -3306, "open model failed" },   /* MVP_SMARTDLXPRED_OPEN_MODEL_FAILED */
    { -3310, "trainlist.txt cannot open or fails to parse" },   /* MVP_SMARTDLXTRAIN_ERR_TRAINLIST_FAILED */
    { -3311, "labellist.txt cannot open or fails to parse" },   /* MVP_SMARTDLXTRAIN_ERR_LABELLIST_FAILED */
    { -3312, "testlist.txt cannot open or fails to parse" },   /* MVP_SMARTDLXTRAIN_ERR_TESTLIST_FAILED */
    { -3313, "mvp_smartdlx no this project" },   /* MVP_SMARTDLXTRAIN_ERR_PROJECT */
    { -3314, "GPU mem is not enough" },   /* MVP_SMARTDLXTRAIN_ERR_GPUMEM_LOW */
    { -3315, "invalid class numbers" },   /* MVP_SMARTDLXTRAIN_ERR_CLASS_NUM */
    { -3316, "stop train with early stop" },   /* MVP_SMARTDLXTRAIN_ERR_EARLY_STOP */
    { -3317, "device not found" },   /* MVP_SMARTDLXTRAIN_ERR_DEVICE */
    { -3318, "train stop" },   /* MVP_SMARTDLXTRAIN_ERR_TRAIN_STOP */
    { -3319, "train loss nan ,stop training" },   /* MVP_SMARTDLXTRAIN_ERR_LOSS_NAN */
    { -3320, "graphic driver is too low , train param set_device(1) instead" },   /* MVP_SMARTDLXTRAIN_ERR_GRAPHIC_DRIVER_LOW */
    { -3321, "invalid samples , train failed" },   /* MVP_SMARTDLXTRAIN_ERR_INVALID_SAMPLES */
    { -3322, "region invalid , train failed" },   /* MVP_SMARTDLXTRAIN_ERR_CROP */
    { -9901, "Insufficient fitting data (less than half of all data)" },   /* MVP_MEASURE_FITTING_DATA_NOT_ENOUGH */
    { 1100, "Warning:underdetermined" },   /* MVP_WARNING_UNDERDETERMINED */
    { -15, "The requested object does not exist" },   /* MVP_SYS_NOT_EXIST */
    { -1118, "Invalid parameter" },   /* MVP_ERR_INVALID_PARAMETER */
    { -1119, "Invalid image" },   /* MVP_ERR_IMG_INVALID_IMG */
    { -1120, "The number of image channels is not supported" },   /* MVP_ERR_IMG_NOT_SUPPORT_CHANNEL */
    { -1501, "Region input is null or empty" },   /* MVP_REG_INPOINTER */
    { -1502, "Region input has a wrong length" },   /* MVP_REG_INLENTHERR */
};
