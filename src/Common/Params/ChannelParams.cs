namespace MelvaRa.Common.Params
{
    /// <summary>
    /// The kind of File Type
    /// </summary>
    public enum EMvpFileType
    {
        /// <summary>
        /// input binary file
        /// </summary>
        MVP_INPUT_BINARY = 3,

        /// <summary>
        /// output binary file
        /// </summary>
        MVP_OUTPUT_BINARY,

        /// <summary>
        /// output file with append
        /// </summary>
        MVP_APPEND_BINARY,
    }

    /// <summary>
    /// The Type Of Graphics Region
    /// </summary>
    public enum EMvpGraphType
    {

        /// <summary>
        /// Rectangle
        /// </summary>
        MVP_GRAPH_RECT = 0,

        /// <summary>
        /// Circle
        /// </summary>
        MVP_GRAPH_CIRCLE = 1,

        /// <summary>
        /// Ellipse
        /// </summary>
        MVP_GRAPH_ELLIPSE,

        /// <summary>
        /// Polygon
        /// </summary>
        MVP_GRAPH_POLYGON,

        /// <summary>
        /// Annulus
        /// </summary>
        MVP_GRAPH_ANNULUS,

		/// <summary>
		/// invalid type
		/// </summary>
		MVP_GRAPH_INVALID = 101,
    }

    /// <summary>
    /// convert algorithm
    /// </summary>
    public enum EMvpHommatMethod
    {

        /// <summary>
        /// Normalized DLT
        /// </summary>
		MVP_HOMMAT_METHOD_NORMALIZED_DLT = 0,

        /// <summary>
        /// DLT
        /// </summary>
        MVP_HOMMAT_METHOD_DLT
    }

    /// <summary>
    /// image data type
    /// </summary>
    public enum EMvpImgDataType
    {
        /// <summary>
        /// MVP_IMGTP_SINGLE-type
        /// </summary>
        MVP_IMGDTP_U8 = 0,

        /// <summary>
        /// MVP_IMGTP_SBYTE-type
        /// </summary>
        MVP_IMGDTP_S8,

        /// <summary>
        /// MVP_IMGTP_SLONG-type
        /// </summary>
        MVP_IMGDTP_S32,

        /// <summary>
        /// MVP_IMGTP_ULONG-type
        /// </summary>
        MVP_IMGDTP_U32,

        /// <summary>
        /// MVP_IMGTP_SH-type
        /// </summary>
        MVP_IMGDTP_S16,

        /// <summary>
        /// MVP_IMGTP_UH-type
        /// </summary>
        MVP_IMGDTP_U16,

        /// <summary>
        /// MVP_IMGTP_FLOAT-type
        /// </summary>
        MVP_IMGDTP_F32,

        /// <summary>
        /// MVP_IMGTP_DOUBLE-type
        /// </summary>
        MVP_IMGDTP_F64,

    }

    /// <summary>
    /// image pixel format
    /// </summary>
    public enum EMvpImgPixelFormat
    {
        /// <summary>
        /// Packed
        /// </summary>
        MVP_IMGPF_PACKED,

        /// <summary>
        /// Planar
        /// </summary>
        MVP_IMGPF_PLANAR,

        /// <summary>
        /// Chunky (same as Packed)
        /// </summary>
        MVP_IMGPF_CHUNKY = MVP_IMGPF_PACKED,

        /// <summary>
        /// Mono (one channel)
        /// </summary>
        MVP_IMGPF_MONO = 2,
    }

    /// <summary>
    /// Interpolation type
    /// </summary>
    public enum EMvpInterType
    {
        /// <summary>
        /// Nearest
        /// </summary>
		MVP_INTERPOLATION_NEAREST,

        /// <summary>
        /// BILINEAR
        /// </summary>
		MVP_INTERPOLATION_BILINEAR,

        /// <summary>
        /// BICUBIC
        /// </summary>
		MVP_INTERPOLATION_BICUBIC,

        /// <summary>
        /// Constant
        /// </summary>
		MVP_INTERPOLATION_CONSTANT,

        /// <summary>
        /// BICUBIC_CLIPPED
        /// </summary>
        MVP_INTERPOLATION_BICUBIC_CLIPPED
    }

    /// <summary>
    /// Logic of gauss line type
    /// </summary>
    public enum EMvpLineGaussLogicType
    {
        /// <summary>
        /// False
        /// </summary>
        MVP_FALSE = 0,

        /// <summary>
        /// True 
        /// </summary>
        MVP_TRUE
    }

    /// <summary>
    /// Line model type
    /// </summary>
    public enum EMvpLineModelType
    {
        /// <summary>
        /// Bar-shaped
        /// </summary>
        MVP_CON_LINEMODEL_BARSHAPED = 0,
    }

    /// <summary>
    /// Selects which edge polarity is accepted. ALL accepts both light and dark.
    /// </summary>
    public enum EMvpPolarType
    {
        /// <summary>
        /// 0 is the default of a zeroed field, so LIGHT is what unset parameters select.
        /// </summary>
        MVP_LIGHT = 0,
        MVP_DARK = 1,
        MVP_ALL = 2,
    }

    /// <summary>
    /// Projection change adaptive parameters
    /// </summary>
    public enum EMvpProjectiveTransAdaptSize
    {
        /// <summary>
        /// False
        /// </summary>
        MVP_CALIB_ADAPT_SIZE_FALSE = 0,

        /// <summary>
        /// True
        /// </summary>
        MVP_CALIB_ADAPT_SIZE_TRUE

    }

    /// <summary>
    /// Projection change is in frequency domain or space domain
    /// </summary>
    public enum EMvpProjectiveTransFormDomain
    {
        /// <summary>
        /// Space domain
        /// </summary>
        MVP_TRANSDOMAIN_FALSE = 0,

        /// <summary>
        /// Frequency domain
        /// </summary>
        MVP_TRANSDOMAIN_TRUE
    }

    /// <summary>
    /// Projection change applied to the interpolation type
    /// </summary>
    public enum EMvpProjectiveTransInterpolation
    {
        /// <summary>
        /// Near neighbor interpolation
        /// </summary>
        MVP_INTERPOLATION_NEAREST = 0,

        /// <summary>
        /// Bilinear interpolation
        /// </summary>
        MVP_INTERPOLATION_BILINEAR
    }

    /// <summary>
    /// Type of system variables
    /// </summary>
    public enum EMvpSysParamType
    {
        /// <summary>
        /// Direction of rotation in the polar coordinates 
        /// </summary>
        MVP_SYS_TYPE_CLOCKWISE = 1,

        /// <summary>
        /// Use multithread or not
        /// </summary>
        MVP_SYS_TYPE_PARALLEL = 2,

        /// <summary>
        /// Use angle or arc
        /// </summary>
        MVP_SYS_TYPE_RADIAN = 4,

        /// <summary>
        /// Whether to use the memory
        /// </summary>
        MVP_SYS_TYPE_MEMORYPOOL = 8,

        /// <summary>
        /// Whether to use the log file
        /// </summary>
        MVP_SYS_TYPE_LOGS = 16
    }

    /// <summary>
    /// The system variable of value type
    /// </summary>
    public enum EMvpSysValueType
    {
        /// <summary>
        /// Default
        /// </summary>
        MVP_SYS_DEfAULT = 0,

        /// <summary>
        /// Positive direction
        /// </summary>
        MVP_SYS_TRUE,

        /// <summary>
        /// Invert
        /// </summary>
        MVP_SYS_FALSE
    }

    /// <summary>
    /// Texture type
    /// </summary>
    public enum EMvpTextureLaws
    {
        /// <summary>
        /// L5-Spots
        /// </summary>
        MVP_TEXTURE_LAWS_L = 0,

        /// <summary>
        /// E5-Edges
        /// </summary>
        MVP_TEXTURE_LAWS_E,

        /// <summary>
        /// S5-Valleys
        /// </summary>
        MVP_TEXTURE_LAWS_S,

        /// <summary>
        /// W5-Waves
        /// </summary>
        MVP_TEXTURE_LAWS_W,

        /// <summary>
        /// R5-Ripples
        /// </summary>
        MVP_TEXTURE_LAWS_R,

        /// <summary>
        /// U5-Undulations
        /// </summary>
        MVP_TEXTURE_LAWS_U,

        /// <summary>
        /// 0-
        /// </summary>
        MVP_TEXTURE_LAWS_O
    }

    /// <summary>
    /// tile order type
    /// </summary>
    public enum EMvpTileOrderType
    {
        /// <summary>
        /// Fixes whether tiles are placed row by row or column by column.
        /// </summary>
        MVP_TILEORDER_HORIZONTAL = 0,
        MVP_TILEORDER_VERTICAL = 1,
    }
}
