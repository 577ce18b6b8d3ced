/*
 * Debug parameter with a single int field.
 */
namespace MelvaRa.MvpNccMatching.Params
{
    public struct MvpNccDebugParam
    {
        public int none;
    }
}
