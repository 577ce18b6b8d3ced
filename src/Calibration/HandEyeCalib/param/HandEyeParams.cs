using MelvaRa.Common.Params;
using System.Runtime.InteropServices;

namespace MelvaRa.Calibration.HandEyeCalib.param
{
    /// <summary>
    /// Base point
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct MvpHECBaseParam
    {
        /// <summary>
        /// Base point X and Y for hand-eye calibration.
        /// </summary>
        public double baseX;
        public double baseY;

        /// <summary>
        /// The unit of the angle (degrees or radians) follows the MVP_SYS_TYPE_RADIAN system
        /// setting where the native side uses it.
        /// </summary>
        public double baseAngle;

        /// <summary>
        /// Twenty-six reserved ints pad this block and must be allocated at that length.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 26)]
        public int[] reserved;
    }

    /// <summary>
    /// Configure parameters
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct MvpHECConfigParam
    {
        /// <summary>
        /// Calibration file path
        /// </summary>
        public string  calibFilePath;
        /// <summary>
        /// Nested structs are embedded by value, so their reserved arrays must also be allocated
        /// before marshalling.
        /// </summary>
        public MvpHECBaseParam mvpHECBase;
        public MvpHECOffsetParam mvpHECOffset;
        /// <summary>
        /// Number of times the board moves
        /// </summary>
        public int mvpHECMoveNum;
        public MvpHECRotateNumParam mvpHECRotateNum;
        /// <summary>
        /// Calibrate based on corners (false) and centers (true)
        /// </summary>
        public int mvpHECCalibOrigin;
        /// <summary>
        /// The enums marshal as 4-byte ints, in the order the native struct expects.
        /// </summary>
        public MvpHECMoveTypeParam mvpHECMoveType;
        public MvpHECWalkTypeParam mvpHECWalkType;
        public MvpHECFixedTypeParam mvpHECFixedType;
        /// <summary>
        /// Write the external parameter file or not
        /// </summary>
        public bool isWriteCalibFile;
        /// <summary>
        /// Retention
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 12)]
        public int[] reserved;
    }

    /// <summary>
    /// The path is stored as a fixed 1024-byte buffer instead of a string, so the struct can be
    /// marshalled inline. Longer paths do not fit.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct MvpHECConfigParamEx
    {
        /// <summary>
        /// Calibration file path
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1024)]
        public byte[]  calibFilePath;
        /// <summary>
        /// The fields after the path must mirror MvpHECConfigParam exactly.
        /// </summary>
        public MvpHECBaseParam mvpHECBase;
        public MvpHECOffsetParam mvpHECOffset;
        /// <summary>
        /// Number of times the board moves
        /// </summary>
        public int mvpHECMoveNum;
        /// <summary>
        /// The enum values are the rotation counts themselves (0, 3 or 5).
        /// </summary>
        public MvpHECRotateNumParam mvpHECRotateNum;
        /// <summary>
        /// Calibrate based on corners (false) and centers (true)
        /// </summary>
        public int mvpHECCalibOrigin;
        /// <summary>
        /// The bool marshals as a 4-byte Win32 BOOL by default.
        /// </summary>
        public MvpHECMoveTypeParam mvpHECMoveType;
        public MvpHECWalkTypeParam mvpHECWalkType;
        public MvpHECFixedTypeParam mvpHECFixedType;
        /// <summary>
        /// Write the external parameter file or not
        /// </summary>
        public bool isWriteCalibFile;
        /// <summary>
        /// Retention
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 12)]
        public int[] reserved;
    }

    /// <summary>
    /// Type of camera
    /// </summary>
    public enum MvpHECFixedTypeParam : int
    {
        /// <summary>
        /// Don't Know
        /// </summary>
        MVP_HEC_FIXEDTYPE_UNKNOW = -1,
        /// <summary>
        /// Camera moves with robot cylinder
        /// </summary>
        MVP_HEC_FIXEDTYPE_MOVE = 0,
        /// <summary>
        /// Camera is fixed
        /// </summary>
        MVP_HEC_FIXEDTYPE_FIXED = 1
    }

    /// <summary>
    /// Type of move
    /// </summary>
    public enum MvpHECMoveTypeParam : int
    {
        /// <summary>
        /// Move along the X-axis
        /// </summary>
        MVP_HEC_MOVETYPE_X = 0,
        /// <summary>
        /// Move along the Y-axis
        /// </summary>
        MVP_HEC_MOVETYPE_Y = 1,
    }

    /// <summary>
    /// The same layout as MvpHECBaseParam, with three doubles and 26 reserved ints.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct MvpHECOffsetParam
    {
        public double offsetX;
        public double offsetY;
        public double offsetAngle;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 26)]
        public int[] reserved;
    }

    /// <summary>
    /// Both point arrays are raw pointers. Their counts must match the allocated element numbers.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct MvpHECProcessParamEx
    {
        /// <summary>
        /// Input image
        /// </summary>
        public System.IntPtr mvpImg;
        /// <summary>
        /// Offset point
        /// </summary>
        public System.IntPtr movePoints;
        /// <summary>
        /// Quantity of move points
        /// </summary>
        public int movePointsNum;
        /// <summary>
        /// Rotate point
        /// </summary>
        public System.IntPtr rotatePoints;
        /// <summary>
        /// Quantity of rotate points
        /// </summary>
        public int rotatePointsNum;
        /// <summary>
        /// Retention
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 22)]
        public int[] reserved;
    }

    /// <summary>
    /// Number of times the camera is calibrated at a point
    /// </summary>
    public enum MvpHECRotateNumParam : int
    {
        /// <summary>
        /// No camera rotation
        /// </summary>
        MVP_HEC_ROTATENUM_ZERO = 0,
        /// <summary>
        /// Rotate the calibration camera three times at each location
        /// </summary>
        MVP_HEC_ROTATENUM_THREE = 3,
        /// <summary>
        /// Rotate the calibration camera five times at each location
        /// </summary>
        MVP_HEC_ROTATENUM_FIVE = 5,
    }

    /// <summary>
    /// Moving track
    /// </summary>
    public enum MvpHECWalkTypeParam
    {
        /// <summary>
        /// Z and S name the order in which grid positions are visited.
        /// </summary>
        MVP_HEC_WALKTYPE_Z = 0,
        MVP_HEC_WALKTYPE_S = 1
    }

    /// <summary>
    /// Passed as the int type argument of fnMvpRobotPositionCal.
    /// </summary>
    public enum MvpRobotCalType
    {
        MVP_ROBOT_CAL_GRAB_PALACE = 0,
        MVP_ROBOT_CAL_CORRECT = 1
    };

    /// <summary>
    /// There is no StructLayout attribute, but the struct default is sequential, so this is a point
    /// followed by an angle.
    /// </summary>
    public struct MvpRobotPos2D64f
    {
        public MvpPoint2D64f pos;
        public double angle;
    }
}
