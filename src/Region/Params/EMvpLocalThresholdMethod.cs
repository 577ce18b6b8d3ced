namespace MelvaRa.Region.Params
{
    /// <summary>
    /// Method of the local threshold. Passed to the native library as int.
    /// </summary>
    public enum EMvpLocalThresholdMethod
    {
        MVP_LOCAL_THR_ADAPTED_STD_DEVIATION = 0,
    }
}
