namespace MelvaRa.WindowsControls.WindowsClasss
{
    /// <summary>
    /// Kind of displayed content to clear; the value is passed to mvpClearContent as the native code.
    /// </summary>
    public enum EMvpShapeType
    {
        /// <summary>
        /// Every shape, region, contour and text shown in the window.
        /// </summary>
        e_ALL = 0
    }
}
