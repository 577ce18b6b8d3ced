/*
 * Declares the native line-fit and circle-fit entry points in ZalveviaAlgorithm64. Each takes a
 * point buffer, its count and an ignore count, and writes the fit and its RMS error through ref.
 */
using System.Runtime.InteropServices;
using MelvaRa.Common.Params;

namespace MelvaRa.MeasureTool.MvpFitLine
{
    public class MvpFitLineApi
    {
        private const string dllName = "ZalveviaAlgorithm64";

        [DllImport(dllName, EntryPoint = "mvpFitLine")]
        public static extern int mvpFitLine(ref MvpPoint2D32f MvpPoint2D32fpts, int totalNum,
           int ignoreNum, ref MvpLinePA line, ref float rms);

        [DllImport(dllName, EntryPoint = "mvpFitCircle")]
        public static extern int mvpFitCircle(ref MvpPoint2D32f pts, int totalNum,
            int ignoreNum, ref MvpCircle circle, ref float rms);
    }
}
