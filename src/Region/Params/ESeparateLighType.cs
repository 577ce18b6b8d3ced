namespace MelvaRa.Region.Params
{
    /// <summary>
    /// Which pixels a threshold keeps: light, dark, equal or not equal ones. Passed to the native library as int.
    /// </summary>
    public enum ESeparateLighType
    {
        MVP_THR_LIGHT = 0,
        MVP_THR_DARK = 1,
        MVP_THR_EQUAL = 2,
        MVP_THR_NOT_EQUAL = 3,
    }
}
