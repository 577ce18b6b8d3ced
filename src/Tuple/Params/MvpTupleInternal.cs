using System;

namespace MelvaRa.Tuple.Params
{
    /// <summary>
    /// Native tuple handle passed by ref to the MvpTupleApi entry points.
    /// </summary>
    public struct MvpTupleInternal
    {
        /// <summary>
        /// Native tuple object.
        /// </summary>
        public IntPtr handle;
    }
}
