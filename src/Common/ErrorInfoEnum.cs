using System;
using System.Linq;

namespace MelvaRa.Common
{
    /// <summary>
    /// An enumeration of return values.
    /// </summary>
    public enum ErrorInfoEnum
    {

        // system error type
        /// <summary>
        /// No error
        /// </summary>
        MVP_SYS_OK			=	0,
		
        /// <summary>
        /// An error occurred while allocating memory.
        /// </summary>
        MVP_SYS_EALLOC		=	-1,
		
        /// <summary>
		/// An error occurred while freeing memory
		/// </summary>
		MVP_SYS_EFREE		=	-2,
        
        /// <summary>
		/// Insufficient memory 
		/// </summary>
		MVP_SYS_ENOMEM		=	-3,
		
        /// <summary>
		/// Invalid address
		/// </summary>
		MVP_SYS_EFAULT		=	-4,
        
        /// <summary>
		/// Input or output exception
		/// </summary>
		MVP_SYS_EIO		    =	-5,
       
        /// <summary>
		/// Device does not exist
		/// </summary>
		MVP_SYS_ENODEV		=	-6,
       
        /// <summary>
		/// Device is busy 
		/// </summary>
		MVP_SYS_EBUSY		=	-7,
		
        /// <summary>
		/// Timeout
		/// </summary>
		MVP_SYS_ETIMEOUT	=	-8,
		
        /// <summary>
		/// Reach the end of the file.
		/// </summary>
		MVP_SYS_EEOF		=	-9,
		
        /// <summary>
		/// No permission
		/// </summary>
		MVP_SYS_EPERM		=	-10,
		
        /// <summary>
		/// Invalid parameter
		/// </summary>
		MVP_SYS_EINVAL		=	-11,
       
        /// <summary>
		/// Try again later.
		/// </summary>
		MVP_SYS_EAGAIN		=	-12,
		
        /// <summary>
		/// For not permission to operation
		/// </summary>
		MVP_SYS_EACCES		=	-13,
		
        /// <summary>
		/// assert
		/// </summary>
		MVP_SYS_EASSERT		=	-14,
        
        // Error type of algorithm basic information 
		MVP_ERR_NORM_START	= -1100,
		
        /// <summary>
        /// error is not specified.
        /// </summary>
        MVP_ERR_NORM = -1101,
        
        /// <summary>
        /// Data type error.
        /// </summary>
        MVP_ERR_IMAGE_TYPE = -1102,
       
        /// <summary>
        /// Invalid data types,if the data format not supported,will generate this error code.
        /// </summary>
        MVP_ERR_IMAGEDATA_TYPE = -1103,
       
        /// <summary>
        /// Image size too small,Image size(with includes line-spacing) cannot less than 4*4 size,
        /// Or,positioning region is too small. 
        /// </summary>
		MVP_ERR_IMAGESIZE   = -1104,
		
        /// <summary>
        /// ROI number error,that is, the ROI is too many
        /// </summary>
		MVP_ERR_ROI_NUM		= -1105,
		
        /// <summary>
        /// ROI area error
        /// </summary>
		MVP_ERR_ROI_REGION	= -1106,
		
        /// <summary>
        /// error in input parameters
        /// </summary>
		MVP_ERR_INPUT_CONTROL_VALUE	= -1107,
		
        /// <summary>
        /// error in the size of a filter 
        /// Include the size of the template image is large,or input template data is null,or size of the template image is bigger than the size of input image
        /// </summary>
		MVP_ERR_FILTER_SIZE	= -1108, // 卷积模版异常
		
        /// <summary>
		/// Configuration parameter error (The function will use global variables, but invalid parameters were used here) 
		/// By checking whether to modify the use of involved in the interface pin setting.
		/// </summary>
		MVP_ERR_CONFIG_CONTROL_VALUE = -1109,
		
        /// <summary>
		/// Watchdog error
		/// </summary>
		MVP_ERR_SOFTDOG_VALUE = -1110,

        /// <summary>
		/// Pointer null error
		/// </summary>
		MVP_ERR_INPUT_NULL_POINTER = -1111,
		
        /// <summary>
		/// Input mode error
		/// </summary>
		MVP_ERR_INPUT_MODE = -1112,
		
        /// <summary>
		/// Input number of points error
		/// </summary>
		MVP_ERR_POINTS_NUM = -1113,
		
        /// <summary>
		/// divisor is zero
		/// </summary>
		MVP_ERR_DIVISION_BY_ZERO = -1114,
		
        /// <summary>
		/// No Image error
		/// </summary>
		MVP_ERR_READ_IMAGE_FAILED = -1115,
		
        /// <summary>
		/// Image format unsupport
		/// </summary>
		MVP_ERR_IMAGE_FORMAT = -1116,
		
        /// <summary>
		/// Unvalid image pixels
		/// </summary>
		MVP_ERR_NO_VALID_PIXELS = -1117,

        // memory error
		MVP_MEM_ERR_START		= -1200,
		
        /// <summary>
		/// Initialization mode error
		/// </summary>
		MVP_MEM_ERR_INIT_MODE	= -1201,
		
        /// <summary>
		/// Memory allocation failed
		/// </summary>
		MVP_MEM_ERR_MALLOC_FAILED	= -1202,
		
        /// <summary>
		/// Insufficient memory
		/// </summary>
		MVP_MEM_ERR_MEM_LACK	= -1203,
		
        /// <summary>
		/// Memory uninitialized
		/// </summary>
		MVP_MEM_ERR_NOT_INITIALIZED	= -1204,
		
        /// <summary>
		/// Too many memory blocks
		/// </summary>
		MVP_MEM_ERR_TOO_MANY_THRESDS	= -1205,
		
        /// <summary>
		/// Release memory without full release
		/// </summary>
		MVP_MEM_ERR_NOT_ALL_FREED = -1206,
		
        /// <summary>
		/// Memory free
		/// </summary>
		MVP_MEM_ERR_EMPTY_MEMORY = -1207,
		
        /// <summary>
		/// Freed order is not correct
		/// </summary>
		MVP_MEM_ERR_FREE_ORDER = -1208,

        // encryption error 
		MVP_ENC_START		= -1300,
		
        /// <summary>
		/// Encryption failed
		/// </summary>
		MVP_ENC_FAILED		= -1301,
		
        /// <summary>
		/// Incorrect parameters
		/// </summary>
		MVP_ENC_INVALID_PARAMETER	= -1302,
		
        /// <summary>
		/// Wrong device information
		/// </summary>
		MVP_ENC_DEVICE_INFO_ERROR	= -1303,
		
        /// <summary>
		/// The license file is wrong
		/// </summary>
		MVP_ENC_LICENSE_FILE	= -1304,
		
        /// <summary>
		/// Can not find the encryption of the dog
		/// </summary>
		MVP_ENC_NO_DONGLE	= -1305,
		
        /// <summary>
		/// Device does not match the error
		/// </summary>
		MVP_ENC_CONFIGERR	= -1306,
		
        /// <summary>
		/// There is no authorization alg
		/// </summary>
		MVP_ENC_ALG_INVALID	= -1307,
		
        /// <summary>
		/// Camera encryption authorization is not a number
		/// </summary>
		MVP_ENC_ALG_CAMERA_ERROR	= -1308,
		
        /// <summary>
		/// Hard disk encryption number is not permit or unmatch
		/// </summary>
		MVP_ENC_ALG_HDD_ERROR	= -1309,
		
        /// <summary>
		/// MAC address is not matching
		/// </summary>
		MVP_ENC_ALG_MAC_ERROR	= -1310,
		
        /// <summary>
		/// Cpu encryption authorization is not a number
		/// </summary>
		MVP_ENC_ALG_CPU_ERROR	= -1311,
		
        /// <summary>
		/// The driver failed when dynamically loaded DLL
		/// </summary>
		MVP_ENC_LOAD_DLL_FAILED	= -1312,
		
        /// <summary>
		/// Exceeded the allowed number of USB dongle 
		/// </summary>
		MVP_ENC_OVER_DOG_NUMBER	= -1313,
		
        /// <summary>
		/// Version does not match
		/// </summary>
		MVP_ENC_INFO_ERROR = -1314,
		
        /// <summary>
		/// Program is different from the certificate
		/// </summary>
		MVP_ENC_DIFFER_FROM_DEVICE	= -1315,
		
        /// <summary>
		/// Time information error
		/// </summary>
		MVP_ENC_INVALID_TIME_INFO	= -1316,
		
        /// <summary>
		/// Failed to connect sense server
		/// </summary>
		MVP_ENC_SENSE_IPC_CONNECT_FAILED	= -1319,
       
        /// <summary>
		/// fed license does not exist
		/// </summary>
		MVP_ENC_SENSE_NO_LICENSE_ID	= -1320,
		
        /// <summary>
		/// The fedLicense function has already been executed 
		/// </summary>
		MVP_ENC_SENSE_LIC_TERMINATED = -1321,
		
        /// <summary>
		/// Federal license does not exist
		/// </summary>
		MVP_ENC_SENSE_LIC_NOT_FOUND = -1322,

		/// <summary>
		/// log in user error
		/// </summary>
		MVP_ENC_SENSE_NO_LOGGED_USER = -1323,

		
        // data structure error
		MVP_TUPLE_ERR_START = -1400,
		
        /// <summary>
		/// Invliad data length
		/// </summary>
		MVP_TUPLE_ERR_LENGTH = -1401,
		
        /// <summary>
		/// Invalid data Type
		/// </summary>
		MVP_TUPLE_ERR_DATA_TYPE = -1402,
		
        /// <summary>
		/// Invalid data
		/// </summary>
		MVP_TUPLE_ERR_DATA = -1403,
		
        /// <summary>
		/// Invalid subscript
		/// </summary>
		MVP_TUPLE_ERR_INDEX = -1404,

        // filter error type
		MVP_FILTER_ERR_START = -2100,
		
        /// <summary>
		/// Invalid filter type（invalid filter method）
		/// </summary>
		MVP_FILTER_ERR_MASK_TYPE = -2101,
		
        /// <summary>
		/// Invalid output image address
		/// </summary>
		MVP_FILTER_ERR_OUTPUT_IMAGE_ADDRESS = -2102,
		
        /// <summary>
		/// Unvalid homography matrix
		/// </summary>
		MVP_HOMMAT_ERR_VALUE = -2103,

		/// <summary>
		/// Error in config value
		/// </summary>
		MVP_CONFIG_ERR_MAXVAL = -2104,

        // Matching error type

		/// <summary>
		/// Model file doesn't match the algorithm's version
		/// </summary>
		MVP_MATCHING_MISMATCHED_VERSION = -2200,

		/// <summary>
		/// Open model file failed
		/// </summary>
		MVP_MATCHING_OPEN_MODEL_FAILED = -2201,
		
        /// <summary>
		/// The size of the template image is beyound the restriction
		/// </summary>
		MVP_MATCHING_TEMPL_SIZE_TOO_LARGE = -2202,
		
		/// <summary>
        /// Input angle range is incorrect
        /// </summary>
		MVP_MATCHING_WRONG_ANGLE_RANGE = -2203,

		/// <summary>
		/// Input scale range is incorrect
		/// </summary>
        MVP_MATCHING_WRONG_SCALE_RANGE = -2204,
		
        /// <summary>
		/// Input model data is wrong
		/// </summary>
		MVP_MATCHING_NOT_LOAD_MODEL = -2205,
		
        /// <summary>
		/// Input drawing size is wrong
		/// </summary>
		MVP_MATCHING_WRONG_DRAWING_SIZE = -2206,
		
        /// <summary>
		/// Not enough features
		/// </summary>
		MVP_MATCHING_FEATURES_NOT_ENOUGH = -2207,
		
        /// <summary>
		/// Fail to read features from model 
		/// </summary>
		MVP_MATCHING_READ_FEATURES_FAILED = -2208,
		
        /// <summary>
		/// Infvalid search image size
		/// </summary>
		MVP_MATCHING_WRONG_IMAGE_SIZE = -2209,
		
        /// <summary>
		/// Invalid model
		/// </summary>
		MVP_MATCHING_INVALID_MODEL = -2210,
		
        /// <summary>
		/// Invalid template image 
		/// </summary>
		MVP_MATCHING_INVALID_IMAGEDATA = -2211,
		
        /// <summary>
		/// Invalid matching ROI
		/// </summary>
		MVP_MATCHING_INVALID_ROI = -2212,
		
        /// <summary>
		/// Invalid search parameters
		/// </summary>
		MVP_MATCHING_INVALID_PARAM = -2213,
		
        /// <summary>
		/// Open xld file failed
		/// </summary>
		MVP_MATCHING_OPEN_XLD_FAILED = -2214,
		
        /// <summary>
		/// Unintialize algorithm parameters
		/// </summary>
		MVP_MATCHING_PARAM_UNINITIALIZED = -2215,
		
        
		// Blob error type
		MVP_BLOB_ERR_START = -2300,
		
        /// <summary>
		/// Excessed maximum number of connected domain marks（for 16 bits is 30000，for 32 bits is 2 billon）
		/// </summary>
		MVP_BLOB_ERR_OVER_MAX_NUM = -2301,
		
        // Measure error type
		MVP_MEASURE_ERR_START = -2400,
		
        /// <summary>
		/// Grayscale bursting
		/// </summary>
		MVP_MEASURE_ERR_VALUE_FLOW = -2401,
		
        /// <summary>
		/// It can only be positioned to one edge 
		/// </summary>
		MVP_MEASURE_ERR_EDGE_POINTS = -2402,
		
        /// <summary>
		/// Invalid fitting data
		/// </summary>
		MVP_MEASURE_ERR_FIT = -2403,
		
        /// <summary>
		/// Wrong fitting data
		/// </summary>
		MVP_MEASURE_WRONG_FITTING_DATA = -2404,
		
        /// <summary>
		/// Wrong Caliper parameters
		/// </summary>
		MVP_MEASURE_WRONG_CALIPER_PARAM = -2405,
		
        /// <summary>
		/// Wrong line parameters 
		/// </summary>
		MVP_MEASURE_WRONG_LINE_PARAM = -2406,
		
        /// <summary>
		/// Wrong circle Parameters 
		/// </summary>
		MVP_MEASURE_WRONG_CIRCLE_PARAM = -2407,
		
        /// <summary>
		/// Can't find lines
		/// </summary>
		MVP_MEASURE_CANNOT_FIND_LINE = -2408,
       
        /// <summary>
		/// Line parameters fitting are over limited
		/// </summary>
		MVP_MEASURE_FITTING_NUM_OVERFLOW = -2409,
		
        // Calibration error type
		MVP_CALIB_ERR_START	= -2500,
		
        /// <summary>
		/// Invalid calibration board type
		/// </summary>
		MVP_CALIB_ERR_PLATE = -2501,
      
        /// <summary>
		/// No calibration sign is found
		/// </summary>
		MVP_CALIB_ERR_NO_OBJECT	= -2502,
		
        /// <summary>
		/// Open file failed
		/// </summary>
		MVP_CALIB_ERR_OPEN_FILE	= -2503,
		
        /// <summary>
		/// Insufficient points
		/// </summary>
		MVP_CALIB_ERR_POINTS_NUM = -2504,
		
        /// <summary>
		/// Mix-sign exists while Calibration image generating,try to change the Sign spacing.
		/// </summary>
		MVP_CALIB_ERR_DENSE = -2505,
		
        /// <summary>
		/// Read file failed
		/// </summary>
		MVP_CALIB_ERR_READ_FILE	= -2506,
		
        /// <summary>
		/// Invalid input points
		/// </summary>
		MVP_CALIB_ERR_INPUT_POINTS = -2507,
		
        // OCR error type
		MVP_OCR_ERR_START = -2600,
		
        /// <summary>
		/// OCR Convolution kernels is greater than maximum ,should adjust the Convolution kernels
		/// </summary>
        MVP_OCR_ERR_OVER_MODEL_SIZE = -2601,

        /// <summary>
		/// Invalid mask
		/// </summary>
        MVP_OCR_ERR_SET_MODEL = -2602,

        /// <summary>
		/// Parameter structure configuration error
		/// </summary>
		MVP_OCR_ERR_TRF_MEM_OVERSIZE = -2603,		
        
        /// <summary>
		/// Invalid class number
		/// </summary>
		MVP_OCR_INVALID_CLASS_NUM	= -2604,
		
        /// <summary>
		/// Setting font parameters of train parameter structure failed
		/// </summary>
        MVP_OCR_ERR_SET_FONT        = -2605,

        /// <summary>
        /// Null Pointer
        /// </summary>
        MVP_OCR_ERR_TRF_NULL        = -2606,

        // Barcode and two-dimension code error type
		MVP_BC_ERR_START = -2700,
		
        // Classification error type
		MVP_DC_ERR_START = -2800,
		
        /// <summary>
		/// Model file doesn't match the algorithm's version
		/// </summary>
		MVP_DC_ERR_OPEN_TRAINED_FAILED = -2801,
		
        /// <summary>
		/// Invalid model file
		/// </summary>
		MVP_DC_ERR_INVALID_TRAINED = -2802,
		
        // File IO error type 
		MVP_IO_ERR_START = -2900,
		
        /// <summary>
		/// Open file failed
		/// </summary>
		MVP_IO_ERR_OPEN_FILE = -2901,
		
        /// <summary>
		/// Read File error
		/// </summary>
		MVP_IO_ERR_READ_FILE = -2902,
		
        /// <summary>
		/// Write file error
		/// </summary>
		MVP_IO_ERR_WRITE_FILE = -2903,
		
        // Matrix operation error type
		MVP_MAT_ERR_START = -3000,
		
        /// <summary>
		/// Input matrix is not invertible
		/// </summary>
		MVP_MAT_ERR_NOT_INVERTIBLE = -3001,
		
        /// <summary>
		/// Emply matrix input
		/// </summary>
		MVP_MAT_ERR_EMPTY_MATRIX = -3002,
		
        /// <summary>
		/// Input matrix size is wrong
		/// </summary>
		MVP_MAT_ERR_SIZE  = -3003,
		
        /// <summary>
		/// Output matrix address error
		/// </summary>
		MVP_MAT_ERR_OUTPUT_MAT_ADDRESS = -3004,
		
        /// <summary>
		/// Input mxtrix is not square
		/// </summary>
		MVP_MAT_ERR_NOT_SQUARE = -3005,
		
        // 3D error type
		MVP_3D_ERR_START = -3100,
		
        /// <summary>
		/// Mistake of other types
		/// </summary>
		MVP_3D_ERR_OTHER	= -3101,
		
        /// <summary>
		/// Input angle range too large
		/// </summary>
		MVP_3D_ERR_ANGLE	= -3102,
		
        /// <summary>
		/// Invalid height map filter parameters
		/// </summary>
		MVP_3D_ERR_FILTER = -3103,
		
        /// <summary>
		/// Input image size crossing the boundary
		/// </summary>
		MVP_3D_ERR_OUT_OF_LENGTH = -3104,

        // Template matching error type
		MVP_PATINSPECT_ERR_START	= -3200,

		/// <summary>
		/// Image and model size unmatch
		/// </summary>
		MVP_PATINSPECT_ERR_SIZE_NOT_MATCH		        = -3201,

		/// <summary>
		/// open model faild
		/// </summary>
		MVP_PATINSPECT_OPEN_MODEL_FAILED		        = -3202,

		/// <summary>
		/// not load model
		/// </summary>
		MVP_PATINSPECT_NOT_LOAD_MODEL		            = -3203,

		/// <summary>
		/// matching info invalid
		/// </summary>
		MVP_PATINSPECT_MATCHING_INFO_INVALID		    = -3204,

		/// <summary>
		/// matchmodel info invalid,please check
		/// </summary>
		MVP_PATINSPECT_MATCHMODEL_INFO_INVALID		    = -3205,

		/// <summary>
		/// matchinfo not enough
		/// </summary>
		MVP_PATINSPECT_INFO_NOT_ENOUGH		            = -3206,

        // Deep learning predicted error type
		MVP_SMARTDLXPRED_ERR_START		            = -3300,

		/// <summary>
		/// invalid model point 
		/// </summary>
		MVP_SMARTDLXPRED_ERR_MODEL_INVALID		        = -3301,

		/// <summary>
		/// MVP_SmartdlPred_Set_Model Failed
		/// </summary>
		MVP_SMARTDLXPRED_ERR_MODEL_SET_FAILED		    = -3302,

		/// <summary>
		/// MVP_SmartdlPred_Free_Model Failed
		/// </summary>
		MVP_SMARTDLXPRED_ERR_MODEL_FREE_FAILED		    = -3303,

		/// <summary>
		/// invalid batch_size
		/// </summary>
		MVP_SMARTDLXPRED_ERR_INVAILAD_BATCH_IMAGES		= -3304,

		/// <summary>
		/// MVP_SmartdlPred_Set_Device failed
		/// </summary>
		MVP_SMARTDLXPRED_ERR_MODEL_DEVICE		        = -3305,

		/// <summary>
		/// open model failed 
		/// </summary>
		MVP_SMARTDLXPRED_OPEN_MODEL_FAILED		        = -3306,

		// Deep learning train error type
		/// <summary>
		/// trainlist.txt cannot open or fails to parse
		/// </summary>
		MVP_SMARTDLXTRAIN_ERR_TRAINLIST_FAILED		    = -3310,

		/// <summary>
		/// labellist.txt cannot open or fails to parse
		/// </summary>
		MVP_SMARTDLXTRAIN_ERR_LABELLIST_FAILED		    = -3311,
		
        /// <summary>
		/// testlist.txt cannot open or fails to parse
		/// </summary>
		MVP_SMARTDLXTRAIN_ERR_TESTLIST_FAILED		    = -3312,

		/// <summary>
		/// mvp_smartdlx no this project
		/// </summary>
		MVP_SMARTDLXTRAIN_ERR_PROJECT		            = -3313,

		/// <summary>
		/// GPU mem is not enough
		/// </summary>
		MVP_SMARTDLXTRAIN_ERR_GPUMEM_LOW		        = -3314,

		/// <summary>
		/// invalid class numbers
		/// </summary>
		MVP_SMARTDLXTRAIN_ERR_CLASS_NUM		            = -3315,

		/// <summary>
		/// stop train with early stop
		/// </summary>
		MVP_SMARTDLXTRAIN_ERR_EARLY_STOP		        = -3316,		
		
        /// <summary>
		/// device not found
		/// </summary>
		MVP_SMARTDLXTRAIN_ERR_DEVICE		            = -3317,		

		/// <summary>
		/// train stop
		/// </summary>
		MVP_SMARTDLXTRAIN_ERR_TRAIN_STOP		        = -3318,

		/// <summary>
		/// train loss nan ,stop training
		/// </summary>
		MVP_SMARTDLXTRAIN_ERR_LOSS_NAN		            = -3319,

		/// <summary>
		/// graphic driver is too low , train param set_device(1) instead
		/// </summary>
		MVP_SMARTDLXTRAIN_ERR_GRAPHIC_DRIVER_LOW		= -3320,

		/// <summary>
		/// invalid samples , train failed
		/// </summary>
		MVP_SMARTDLXTRAIN_ERR_INVALID_SAMPLES		    = -3321,

		/// <summary>
		/// region invalid , train failed
		/// </summary>
		MVP_SMARTDLXTRAIN_ERR_CROP		                = -3322,
        /// <summary>
        /// Insufficient fitting data (less than half of all data)
        /// </summary>
		MVP_MEASURE_FITTING_DATA_NOT_ENOUGH = -9901,
                
        /// <summary>
        /// Warning:underdetermined
        /// </summary>
		MVP_WARNING_UNDERDETERMINED = 1100,

        /// <summary>
        /// No error (same as MVP_SYS_OK)
        /// </summary>
        MVP_OK = MVP_SYS_OK,

        /// <summary>
        /// No error (same as MVP_SYS_OK)
        /// </summary>
        OK = MVP_SYS_OK,

        /// <summary>
        /// The requested object does not exist
        /// </summary>
        MVP_SYS_NOT_EXIST = -15,

        /// <summary>
        /// Invalid parameter
        /// </summary>
        MVP_ERR_INVALID_PARAMETER = -1118,

        /// <summary>
        /// Unsupported image format (same as MVP_ERR_IMAGE_FORMAT)
        /// </summary>
        MVP_ERR_UNSUPPORTED_IMAGE_FMT = MVP_ERR_IMAGE_FORMAT,

        /// <summary>
        /// Invalid image
        /// </summary>
        MVP_ERR_IMG_INVALID_IMG = -1119,

        /// <summary>
        /// The number of image channels is not supported
        /// </summary>
        MVP_ERR_IMG_NOT_SUPPORT_CHANNEL = -1120,

        /// <summary>
        /// Region input is null or empty
        /// </summary>
        MVP_REG_INPOINTER = -1501,

        /// <summary>
        /// Region input has a wrong length
        /// </summary>
        MVP_REG_INLENTHERR = -1502,
  
    }
}
