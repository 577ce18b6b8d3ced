/*
 * Wraps a single native Ncc matcher handle. The constructor creates the handle and reports its
 * status through a ref parameter. Each method then passes that stored handle to the matching
 * MvpNccMatchingApi call and casts the int code to ErrorInfoEnum. The expected order is: construct
 * and check the status, configure, process, and finally call mvpNccRelease.
 */
using System;

using MelvaRa.MvpNccMatching.Params;
using MelvaRa.Common;

namespace MelvaRa.MvpNccMatching
{
    class MvpNccMatchingTool
    {
        /// <summary>
        /// Every method uses this one handle. It is Zero until mvpNccCreate writes to it in the
        /// constructor.
        /// </summary>
        private IntPtr handle;

        /// <summary>
        /// A constructor cannot return a status, so the create code goes out through str. Callers
        /// should check it before calling any other method, because all of them depend on the
        /// handle filled here.
        /// </summary>
        public MvpNccMatchingTool(ref MvpNccChannelParam param, ref ErrorInfoEnum str)
        {
            handle = System.IntPtr.Zero;
            int err = MvpNccMatchingApi.mvpNccCreate(ref handle, ref param);
            // A plain enum cast: a code with no named member still becomes an ErrorInfoEnum that
            // holds that raw number.
            ErrorInfoEnum returnValue = (ErrorInfoEnum)err;
            str = returnValue;
        }

        public ErrorInfoEnum mvpNccSetConfig(ref MvpNccConfigParam param)
        {
            int err = MvpNccMatchingApi.mvpNccSetConfig(handle, ref param);
            ErrorInfoEnum returnValue = (ErrorInfoEnum)err;
            return returnValue;
        }
        public ErrorInfoEnum mvpNccGetConfig(ref MvpNccConfigParam param)
        {
            int err = MvpNccMatchingApi.mvpNccGetConfig(handle, ref param);
            ErrorInfoEnum returnValue = (ErrorInfoEnum)err;
            return returnValue;
        }
        public ErrorInfoEnum mvpNccGetDebug(ref MvpNccDebugParam param)
        {
            int err = MvpNccMatchingApi.mvpNccGetDebug(handle, ref param);
            ErrorInfoEnum returnValue = (ErrorInfoEnum)err;
            return returnValue;
        }
        /// <summary>
        /// The native call fills result through its ref, and the status is returned separately.
        /// </summary>
        public ErrorInfoEnum mvpNccProcess(ref MvpNccProcessParam param, ref MvpNccProcessResult result)
        {
            int err = MvpNccMatchingApi.mvpNccProcess(handle, ref param, ref result);
            ErrorInfoEnum returnValue = (ErrorInfoEnum)err;
            return returnValue;
        }
        /// <summary>
        /// The version text comes back through the ref string.
        /// </summary>
        public ErrorInfoEnum mvpNccGetVersion( ref string version)
        {
            int err = MvpNccMatchingApi.mvpNccGetVersion(handle, ref version);
            ErrorInfoEnum returnValue = (ErrorInfoEnum)err;
            return returnValue;
        }
        /// <summary>
        /// The field itself is passed by ref, so anything the native release writes to the handle
        /// ends up stored in this object.
        /// </summary>
        public ErrorInfoEnum mvpNccRelease()
        {
            int err = MvpNccMatchingApi.mvpNccRelease(ref handle);
            ErrorInfoEnum returnValue = (ErrorInfoEnum)err;
            return returnValue;
        }
        /// <summary>
        /// The pattern parameters are loaded into the native state behind this object's handle, and
        /// mvpWriteNccPatternParam saves them to fileName.
        /// </summary>
        public ErrorInfoEnum mvpReadNccPatternParam(string fileName)
        {
            int err = MvpNccMatchingApi.mvpReadNccPatternParam(handle, fileName);
            ErrorInfoEnum returnValue = (ErrorInfoEnum)err;
            return returnValue;
        }
        public ErrorInfoEnum mvpWriteNccPatternParam(string fileName)
        {
            int err = MvpNccMatchingApi.mvpWriteNccPatternParam(handle, fileName);
            ErrorInfoEnum returnValue = (ErrorInfoEnum)err;
            return returnValue;
        }
    }
}
