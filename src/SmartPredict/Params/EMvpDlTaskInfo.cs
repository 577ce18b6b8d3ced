namespace MelvaRa.SmartPredict.Params
{
    /// <summary>
    /// Task of a model (native value). The code names no value.
    /// </summary>
    public enum EMvpDlTaskInfo
    {
    }
}
