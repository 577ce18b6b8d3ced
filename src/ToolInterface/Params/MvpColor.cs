namespace MelvaRa.ToolInterface.Params
{
    /// <summary>
    /// Colour shared with the native library (drawing, label colours).
    /// </summary>
    public struct MvpColor
    {
        public byte r;
        public byte g;
        public byte b;
        public byte a;
    }
}
