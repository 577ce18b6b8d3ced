namespace MelvaRa.Common
{
    /// <summary>
    /// Error codes that the managed code reports itself.
    /// </summary>
    public static class ZalveviaMessageType
    {
        /// <summary>
        /// An option name that no enum value matches (MVP_ERR_INPUT_CONTROL_VALUE).
        /// </summary>
        public const int ERR_INVALID_ENUM_NAME = (int)ErrorInfoEnum.MVP_ERR_INPUT_CONTROL_VALUE;
    }
}
