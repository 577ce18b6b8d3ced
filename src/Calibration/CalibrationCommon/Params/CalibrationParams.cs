using System.Runtime.InteropServices;
using MelvaRa.Common.Params;

namespace MelvaRa.Calibration.CalibrationCommon.Params
{
    /// <summary>
    /// Whether the output image size adapts
    /// </summary>
    public enum MvpCalibAdaptSize
    {

		/// <summary>
		/// Not change size
		/// </summary>
		MVP_CALIB_ADAPT_SIZE_FALSE = 0,

		/// <summary>
		/// Change size（The default）
		/// </summary>
		MVP_CALIB_ADAPT_SIZE_TRUE = 1,
    }

	/// <summary>
	/// Holds the image width and height passed to mvpCalibCreate when the calibration handle is
	/// created.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
    public struct MvpCalibChannelParam
    {
        public int width;

        public int height;
        /// <summary>
        /// Size must stay 22 so the struct keeps the byte length the native side expects.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 22)]
        public int[] reserved;
    }
	
	/// <summary>
	/// Each plate struct ends in a fixed reserved block, so every reserved array must be allocated
	/// with its SizeConst length before marshalling.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
    public struct MvpCalibCheckerboard
    {

		///<summary>
		///number of signs along the axis
		///</summary>
		public int		xNum;

		///<summary>
		///number of signs along the axis
		///</summary>
		public int		yNum;

		///<summary>
		///Spacing between sign along the axis, 
		///the unit is sign size
		///</summary>
		public double	dx;

		///<summary>
		///Spacing between sign along the axis, 
		///the unit is sign size
		///</summary>
		public double	dy;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 22)]
        public int[] reserved;
    }
	

    /// <summary>
    /// Calibration parameters configuration
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct MvpCalibConfigParam
    {
        /// <summary>
        /// Calibration board type
        /// </summary>
		public MvpCalibPlateType calibBoardType;

        /// <summary>
        /// Calibration algorithm model
        /// </summary>
		public MvpCalibDistortModel distortModel;

        /// <summary>
        /// Sign distance along the X axis direction(mm)
        /// </summary>
        public double dx;

        /// <summary>
        /// Sign distance along the Y axis direction (mm)
        /// </summary>
        public double dy;

        /// <summary>
        /// These four fields sit between dy and reserved, so adding or moving a field shifts every
        /// later offset.
        /// </summary>
        public int handednessFlag;
        public double originOffsetX;
        public double originOffsetY;
        public double coordinateRotation;
        /// <summary>
        /// Twenty ints of padding follow the origin fields, and this array must not be null when
        /// passed by ref.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 20)]
        public int[] reserved;
    }
	
	/// <summary>
	/// The native side writes nPts points through imagePts and worldPts, so the caller owns and
	/// sizes both buffers.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
    internal struct MvpCalibCorners
    {
		///<summary>
		///Number of corner points
		///</summary>
		public int nPts;

		///<summary>
		///Sub-pixel image Coordinates
		///</summary>
		public System.IntPtr imagePts;

		///<summary>
		///Coordinates points of World in mechanical coordinates
		///That unit is mm
		///</summary>
		public System.IntPtr worldPts;

        ///<summary>
        ///Retention
        ///</summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
        public int[] reserved;
    }

    /// <summary>
    /// A managed view of MvpCalibCorners with arrays in place of pointers. It is not blittable, so
    /// the values have to be copied to unmanaged buffers before any native call.
    /// </summary>
    public struct MvpCalibCornersEx
    {
        ///<summary>
        ///Number of corner points
        ///</summary>
        public int nPts;

        ///<summary>
        ///Sub-pixel image Coordinates
        ///</summary>
        public MvpPoint2D64f[] imagePts;

        ///<summary>
        ///Coordinates points of World in mechanical coordinates
        ///That unit is mm
        ///</summary>
        public MvpPoint2D64f[] worldPts;

		///<summary>
		///Retention
		///</summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
        public int[] reserved;
    }
	
	/// <summary>
	/// The numeric values are passed straight to native code and must not be renumbered.
	/// </summary>
	public enum MvpCalibDistortModel
	{
		MVP_CALIB_DISTORT_LINEAR = 0,
        /// <summary>
        /// Numbering skips no values, so LINEAR at 0 is also the default of a zeroed config.
        /// </summary>
        MVP_CALIB_AREA_SCAN_DIVISION = 1,
        MVP_CALIB_LINE_SCAN_DIVISION = 2,
        MVP_CALIB_AREA_SCAN_POLYNOMIAL = 3,
	}

    /// <summary>
    /// There is no StructLayout attribute, but struct default is sequential, which matches the
    /// layout the other plates declare explicitly.
    /// </summary>
    public struct MvpCalibDotGrid
    {

		///<summary>
		///The number of points in the x-axis direction
		///</summary>
		public int xNum;

		///<summary>
		///The number of points in the y-axis direction
		///</summary>
		public int yNum;

		///<summary>
		///Calibration spot spacing (mm)
		///</summary>
		public double markDist;

		///<summary>
		/// Ratio of dots to markDist
		///</summary>
		public double diameterRatio;

		///<summary>
		/// Reserved
		///</summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 22)]
        public int[] reserved;
    }

    ///<summary>
    /// Results of the homography matrix calculation
    ///</summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct MvpCalibHomResult
    {

		///<summary>
		///Homography matrix
		///</summary>
		public MvpHomMat H;

		///<summary>
		///RMS error (Root Mean Square Error), that is, the average error of all validation points, the unit is mm
		///</summary>
		public double rms;

		///<summary>
		///Correction factors when the camera model is linearized（kc）
		///</summary>
		public double kc;

		///<summary>
		/// Polynomial correction factors when camera distortion models
		///</summary>
        public double[] polyKc;
    }
	
	/// <summary>
	/// dist is an int in pixels here, while the dot-grid and second variant use a double markDist.
	/// </summary>
	public struct MvpCalibTalvodor1
	{
		///<summary>
		/// The number of markers in the x-axis direction
		///</summary>
		public int xNum;

		///<summary>
		/// The number of markers in the y-axis direction
		///</summary>
		public int yNum;

		///<summary>
		///Mark spot spacing (pixels)
		///</summary>
		public int dist;

		///<summary>
		///Leftmost square decoding value as well as reference point x
		///</summary>
		public int codeX;

		///<summary>
		///Topmost square decoding value as well as reference point y
		///</summary>
		public int codeY;

		///<summary>
		///x axis step for decoding every two squares
		///</summary>
		public int codeStepX;

		///<summary>
		///y axis step for decoding every two squares
		///</summary>
		public int codeStepY;

		///<summary>
		///Reserved
		///</summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 22)]
        public int[] reserved;
    }

    /// <summary>
    /// Combines the dot-grid spacing fields with the decoding fields of the first variant, in that
    /// order.
    /// </summary>
    public struct MvpCalibTalvodor2
    {
        public int xNum;
        public int yNum;
        
        public double markDist;
        
        public double diameterRatio;

        public int codeX;
        public int codeY;
        public int codeStepX;
        public int codeStepY;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 22)]
        public int[] reserved;
    }

    /// <summary>
    /// All four plate descriptions are laid out back to back, not overlapped, so the size is their
    /// sum.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct MvpCalibPlate
    {
        public MvpCalibCheckerboard checkerboard;
        public MvpCalibDotGrid dotGrid;
        public MvpCalibTalvodor1 talvodor1;
        public MvpCalibTalvodor2 talvodor2;
    }

    /// <summary>
    /// The values match the plate index in MvpCalibPlateType order and are also used as the int
    /// type of mvpCalibGenPlate.
    /// </summary>
    public enum MvpCalibPlateType
    {
		MVP_CALIB_PLATE_CHECKERBOARD = 0,
        MVP_CALIB_PLATE_DOT_GRID = 1,
        MVP_CALIB_PLATE_TALVODOR_1 = 2,
        MVP_CALIB_PLATE_TALVODOR_2 = 3,
    }
	
	/// <summary>
	/// Both fields are raw pointers, so the image and mask memory must stay pinned or allocated
	/// until the native call returns.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
    internal struct MvpCalibProcessParam
    {
		///<summary>
		///Calibration image input
		///</summary>
		public System.IntPtr img;

		///<summary>
		///ROI features of calibration images
		///Do not support graphical ROI，Choose first valid ROI, see mvpMaskRoi.
		///Support 12 ROI，Merge to a mask for calibration
		///Support point, rect, rotated rect, pological，Do not support circle, circle ring, ellipse
		///It's important to point out that only the convex polygons are supported
		///</summary>
		public System.IntPtr maskRoi;

        /// <summary>
        /// Twenty reserved ints keep the native struct size. The array must be allocated with
        /// exactly this length.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 20)]
        public int[] reserved;
    }
	
	/// <summary>
	/// Numbering starts at 1, so a default (0) value is not a valid transform direction.
	/// </summary>
	public enum MvpCalibTransType
	{

		///<summary>
		///Image coordinates transform to world coordinates
		///</summary>
		MVP_CALIB_TRANS_IMAGE2WORLD = 1,

		///<summary>
		///World Coordinates Transform to Image Coordinates
		///</summary>
		MVP_CALIB_TRANS_WORLD2IMAGE = 2,

		///<summary>
		///Image coordinates to undistort coordinates
		///</summary>
		MVP_CALIB_TRANS_IMAGE2UNDISTORT = 3,

		///<summary>
		///Undistort coordinates to image coordinates
		///</summary>
		MVP_CALIB_TRANS_UNDISTORT2IMAGE = 4,
	}

	/// <summary>
	/// The width and height order is height first, unlike MvpCalibChannelParam, and must not be
	/// swapped.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
    public struct MvpCalibUndistortParam
    {
		///<summary>
		///Height of the source (or destination) image.
		///</summary>
		public int	height;

		///<summary>
		///Width of the source (or destination) image.
		///</summary>
		public int	width;

		///<summary>
		///Calibration removal type
		///</summary>
		public MvpCalibUndistortType		undistortType;

		///<summary>
		///Whether the size of the output image change in undistortTyp is MVP_CALIB_UNDISTORT_LENS_AND_PERSPECTIVE or MVP_CALIB_UNDISTORT_PERSPECTIVE
		///</summary>
		public MvpCalibAdaptSize	adaptSizeEn;

        /// <summary>
        /// The 28 reserved ints, not 20, keep this struct at the size the native rectify call
        /// expects.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 28)]
        public int[] reserved;
    }

	/// <summary>
	/// Numbering starts at 1, and a zeroed struct carries no valid undistort type.
	/// </summary>
	public enum MvpCalibUndistortType
	{
		
		///<summary>
		///Stripping lens distortion only
		///</summary>
		MVP_CALIB_UNDISTORT_LENS = 1,

		///<summary>
		/// Stripping only perspectives
		///</summary>
		MVP_CALIB_UNDISTORT_PERSPECTIVE = 2,

		///<summary>
		/// Stripping lens distortion and perspective at the same time
		///</summary>
		MVP_CALIB_UNDISTORT_LENS_AND_PERSPECTIVE = 3,

	}

    /// <summary>
    /// The native form of MvpCalibHomResult. polyKc is a pointer to polyKcSize doubles, which are
    /// copied into the managed array after the call.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct internalMvpCalibHomResult
    {
		///<summary>
		///Homography matrix
		///</summary>
		public MvpHomMatStruct H;

		///<summary>
		///RMS error (Root Mean Square Error), that is, the average error of all validation points, the unit is mm
		///</summary>
		public double rms;

		///<summary>
		///Correction factors when the camera model is linearized（kc）
		///</summary>
		public double kc;

		///<summary>
		/// Polynomial correction factors when camera distortion models
		///</summary>
		public int polyKcSize; // for calc ptr size

		/// <summary>
		/// The memory is filled by the native side, and polyKcSize gives the element count to copy.
		/// </summary>
		public System.IntPtr polyKc;

        ///<summary>
        /// Reserved
        ///</summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 14)]
        public int[] reserved;
    }
}
