namespace MelvaRa.Region.Params
{
    /// <summary>
    /// Method that picks the threshold of a binary threshold. Passed to the native library as int.
    /// </summary>
    public enum ESeparatemethodType
    {
        MVP_THR_MAX_SEPARABILITY = 0,
        MVP_THR_SMOOTH_HISTO = 1,
    }
}
