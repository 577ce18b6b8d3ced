namespace MelvaRa.SmartPredict.Params
{
    /// <summary>
    /// Order of the objects in a prediction result.
    /// </summary>
    public enum EMvpSmartPredictSortMode
    {
        MVP_PREDICT_SORT_BY_SCORE = 0,          ///<按分数排序
    }
}
