namespace MelvaRa.WindowsControls.WindowsClasss
{
    /// <summary>
    /// Mouse button of a native mouse event. Stored in MvpMouseEventArgsInfo and
    /// MvpMouseEventArgsInfoWPF, so the values are the ones the native window writes.
    /// </summary>
    public enum EMouseButtons
    {
        Left,
        Right,
        Middle
    }
}
