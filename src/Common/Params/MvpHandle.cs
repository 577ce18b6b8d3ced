using System;

namespace MelvaRa.Common.Params
{
    /// <summary>
    /// A native handle with the length of the data behind it (e.g. a model buffer).
    /// </summary>
    public class MvpHandle
    {
        /// <summary>
        /// Native handle; zero when nothing is held.
        /// </summary>
        public IntPtr handle;

        /// <summary>
        /// Length of the data behind the handle.
        /// </summary>
        public int length;

        public IntPtr Handle
        {
            get { return handle; }
        }

        public int Length
        {
            get { return length; }
        }
    }
}
