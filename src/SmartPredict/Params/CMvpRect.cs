namespace MelvaRa.SmartPredict.Params
{
    /// <summary>
    /// Axis-parallel box by its inclusive corners (x1, y1) and (x2, y2).
    /// </summary>
    public class CMvpRect
    {
        public int x1;
        public int y1;
        public int x2;
        public int y2;
    }
}
