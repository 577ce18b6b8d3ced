/*
 * Declares the native entry points of the Ncc matcher in ZalveviaAlgorithm64. A matcher handle is
 * created from a channel parameter, then configured, run and released through that handle, and its
 * pattern parameters can be read from or written to a file. Models and results are separate native
 * objects with their own create and release calls. Every call but mvpNccCalcMemSize returns an int
 * status code, which the wrapper classes cast to ErrorInfoEnum.
 */
using System;
using System.Runtime.InteropServices;

using MelvaRa.Common.Params;
using MelvaRa.MvpNccMatching.Params;

namespace MelvaRa.MvpNccMatching
{
    class MvpNccMatchingApi
    {
        /// <summary>
        /// The name has no extension; when it is resolved on Windows the runtime also probes for
        /// the name with ".dll" added.
        /// </summary>
        private const string dllName = @"ZalveviaAlgorithm64";

        /// <summary>
        /// The new handle is written into the ref IntPtr, so callers pass a variable that starts at
        /// IntPtr.Zero.
        /// </summary>
        [DllImport(dllName)]
        public static extern int mvpNccCreate(ref System.IntPtr handle, ref MvpNccChannelParam param);

        /// <summary>
        /// The size comes back through memsize. The return value is a long, not the int status the
        /// other calls return.
        /// </summary>
        [DllImport(dllName)]
        public static extern long mvpNccCalcMemSize(System.IntPtr handle,ref long memsize);
        [DllImport(dllName)]
        public static extern int mvpNccSetConfig(System.IntPtr handle,ref MvpNccConfigParam param);
        [DllImport(dllName)]
        public static extern int mvpNccGetConfig(System.IntPtr handle,ref MvpNccConfigParam param);
        [DllImport(dllName)]
        public static extern int mvpNccGetDebug(System.IntPtr handle,ref MvpNccDebugParam param);
        /// <summary>
        /// The result struct is filled in place through its ref, together with the status code.
        /// </summary>
        [DllImport(dllName)]
        public static extern int mvpNccProcess(System.IntPtr handle,
            ref MvpNccProcessParam param,ref MvpNccProcessResult result);
        [DllImport(dllName)]
        public static extern int mvpNccGetVersion(System.IntPtr handle,ref string version);
        /// <summary>
        /// The handle is passed by reference, so the native call gets the caller's own variable,
        /// not a copy.
        /// </summary>
        [DllImport(dllName)]
        public static extern int mvpNccRelease(ref System.IntPtr handle);
        [DllImport(dllName)]
        public static extern int mvpReadNccPatternParam(System.IntPtr handle,string fileName);
        [DllImport(dllName)]
        public static extern int mvpWriteNccPatternParam(System.IntPtr handle,string fileName);

        #region Model
        #region Pattern Model File
        /// <summary>
        /// These two take only a file name and no handle, so a model file's size can be read
        /// without creating a matcher.
        /// </summary>
        [DllImport(dllName)]
        public static extern int mvpNccGetModelHeight(string fileName);
        [DllImport(dllName)]
        public static extern int mvpNccGetModelWidth(string fileName);
        #endregion Pattern Model File

        #region Model
        /// <summary>
        /// A model is a separate IntPtr from the matcher handle and has its own create and release
        /// pair.
        /// </summary>
        [DllImport(dllName)]
        public static extern int mvpNccCreateModel(ref IntPtr model);
        [DllImport(dllName)]
        public static extern int mvpNccReleaseModel(ref IntPtr model);
        /// <summary>
        /// Training writes into a model made by mvpNccCreateModel. Matching then uses that model
        /// with an ROI pointer and fills the result.
        /// </summary>
        [DllImport(dllName)]
        public static extern int mvpNccTraining(IntPtr handle,ref MvpImageStruct image, IntPtr maskRoi, IntPtr model);
        [DllImport(dllName)]
        public static extern int mvpNccMatching(IntPtr handle,ref MvpImageStruct image, IntPtr roi, IntPtr model, ref MvpNccProcessResult result);
        #endregion Model

        #region Model Read Write
        [DllImport(dllName)]
        public static extern int mvpNccReadModel(IntPtr model, string modelpath);
        [DllImport(dllName)]
        public static extern int mvpNccWriteModel(IntPtr model, string modelpath);
        #endregion Model Read Write
        #endregion Model

        #region Result
        /// <summary>
        /// These create and release calls work on the MvpNccProcessResult struct that is passed by
        /// ref to mvpNccMatching and mvpNccProcess.
        /// </summary>
        [DllImport(dllName)]
        public static extern int mvpNccCreateResult(ref MvpNccProcessResult result);
        [DllImport(dllName)]
        public static extern int mvpNccReleaseResult(ref MvpNccProcessResult result);
        #endregion Result
    }
}
