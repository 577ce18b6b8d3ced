namespace MelvaRa.SmartPredict.Params
{
    /// <summary>
    /// Kind of a prediction result (the same values as EMvpSmartPredictResultType). The code names
    /// no value.
    /// </summary>
    public enum EMvpDlResultType
    {
    }
}
