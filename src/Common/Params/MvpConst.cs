namespace MelvaRa.Common.Params
{
    /// <summary>
    /// Sizes shared with the native library.
    /// </summary>
    public static class MvpConst
    {
        /// <summary>
        /// Number of values of a 2D homogeneous matrix (3x3, row-major).
        /// </summary>
        public const int MVP_HOM_MAT_DATA_SIZE = 9;
    }
}
