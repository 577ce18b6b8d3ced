namespace MelvaRa.Region.Params
{
    /// <summary>
    /// Names of the generic parameters of the local threshold. Passed to the native library as int.
    /// </summary>
    public enum EMvpGenParamName
    {
        MVP_GEN_PARAM_MASK_SIZE = 0,
        MVP_GEN_PARAM_SCALE = 1,
        MVP_GEN_PARAM_RANGE = 2,
    }
}
