namespace MvpStitch
{
    /// <summary>
    /// Return codes of the stitch entry points; the status they return is compared with these.
    /// </summary>
    public enum EMvpRetCode
    {
        /// <summary>
        /// 成功
        /// </summary>
        MVP_OK = 0,
    }
}
