namespace MelvaRa.SmartPredict.Params
{
    /// <summary>
    /// Kind of a prediction result (native value; the same values as EMvpDlResultType). The code
    /// names no value.
    /// </summary>
    public enum EMvpSmartPredictResultType
    {
    }
}
