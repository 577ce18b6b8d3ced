using System.Runtime.InteropServices;

namespace MelvaRa.Common
{
    /// <summary>
    /// Line fitting method
    /// </summary>
    public enum EFitLineType
    {
        /// <summary>
        /// The native side uses these values directly, so they must keep their numbers.
        /// </summary>
        MVP_FIT_LINE_REGRESSION = 0,
        MVP_FIT_LINE_HUBER = 1,
        MVP_FIT_LINE_TUKEY = 2,
        MVP_FIT_LINE_DROP = 3,
        MVP_FIT_LINE_GAUSS = 4,
    }

    /// <summary>
    /// Contour attribute
    /// </summary>
    public enum EMvpContourAttribXld
    {
        /// <summary>
        /// Only the value the bindings use is declared. The number must match the native constant.
        /// </summary>
        MVP_CON_ATTRIB_DISTANCE = 7,
    }

    /// <summary>
    /// Gaussian derivative component
    /// </summary>
    public enum EMvpDerivateGaussType
    {
        /// <summary>
        /// The values start at 6 and are not contiguous from 0.
        /// </summary>
        MVP_DERIVATEGAUSS_COMPONENT_XX = 6,
        MVP_DERIVATEGAUSS_COMPONENT_YY = 7,
    }

    /// <summary>
    /// Contour distance type
    /// </summary>
    public enum EMvpDistanceContourType
    {
        /// <summary>
        /// The numeric values must match the native enum.
        /// </summary>
        MVP_CON_DISTANCE_POINT_TO_POINT = 0,
        MVP_CON_DISTANCE_POINT_TO_SEGMENT = 1,
    }

    /// <summary>
    /// Gamma encoding
    /// </summary>
    public enum EMvpGammaEncodeType
    {
        MVP_GAMMA_ENCODE_FALSE = 0,
        MVP_GAMMA_ENCODE_TRUE = 1,
    }

    /// <summary>
    /// Logic operation
    /// </summary>
    public enum EMvpLogicType
    {
        MVP_OPERATION_AND = 0,
        MVP_OPERATION_OR = 1,
    }

    /// <summary>
    /// Row or column
    /// </summary>
    public enum EMvpRowOrColType
    {
        MVP_POINT_ROW = 0,
        MVP_POINT_COLUMN = 1,
    }

    /// <summary>
    /// Attribute handling when uniting collinear contours
    /// </summary>
    public enum EMvpUnionCollinearContoursType
    {
        /// <summary>
        /// This is the only mode declared. Its 0 is also the default of a zeroed parameter.
        /// </summary>
        MVP_CON_UNION_ATTR_FORGET = 0,
    }

    /// <summary>
    /// Border handling type
    /// </summary>
    public enum EmvpFuncBorderType
    {
        /// <summary>
        /// The values are sent to native code as is.
        /// </summary>
        MVP_EXT_BORDER_CONSTANT = 0,
        MVP_EXT_BORDER_CYCLIC = 1,
        MVP_EXT_BORDER_ERROR = 2,
        MVP_EXT_BORDER_MIRROR = 3,
        MVP_EXT_BORDER_ZERO = 4,
    }

    /// <summary>
    /// Three 16-bit fields make a 6-byte struct with no padding.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct MvpPoint3D16s
    {
        public short x;
        public short y;
        public short z;
    }
}
