namespace MelvaRa.SmartPredict.Params
{
    /// <summary>
    /// Status of a result object (native value). The code names no value.
    /// </summary>
    public enum EMvpDlBinaryStatus
    {
    }
}
