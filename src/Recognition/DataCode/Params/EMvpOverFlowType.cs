namespace MelvaRa.Recognition.DataCode.Params
{
    /// <summary>
    /// What a subtraction does with results outside the data type: clip them, or mark them with
    /// the smallest value of the data type. Passed to the native library as int.
    /// </summary>
    public enum EMvpOverFlowType
    {
        MVP_OVERFLOW_CLIP = 0,
        MVP_OVERFLOW_MARK_MIN = 1,
    }
}
