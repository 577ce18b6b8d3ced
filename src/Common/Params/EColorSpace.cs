namespace MelvaRa.Common.Params
{
    /// <summary>
    /// The explicit values must match the native color space codes. RGB and BGR differ only in
    /// channel order, so picking the wrong one swaps the red and blue channels.
    /// </summary>
    public enum EColorSpace
    {
        /// <summary>
        /// H、S、V three channel
        /// </summary>
        MVP_COLOR_SPACE_HSV = 0,

        /// <summary>
        /// H、S、I three channel
        /// </summary>
        MVP_COLOR_SPACE_HSI = 1,

        /// <summary>
        /// Y、U、V three channel
        /// </summary>
        MVP_COLOR_SPACE_YUV = 2,

        /// <summary>
        /// RGB order
        /// </summary>
        MVP_COLOR_SPACE_RGB = 3,

        /// <summary>
        /// BGR Order
        /// </summary>
        MVP_COLOR_SPACE_BGR = 4,

        /// <summary>
        /// RGBX Order
        /// </summary>
        MVP_COLOR_SPACE_RGBX = 5,

        /// <summary>
        /// BGRX Order
        /// </summary>
        MVP_COLOR_SPACE_BGRX = 6,
    }
}
