/*
 * Wraps one native blob handle in thin methods that call BlobApi and cast the int status to
 * ErrorInfoEnum. mvpBlobCreate must run first to fill the handle. The other methods print "handle
 * = 0" to the console while the handle is still zero but make the native call anyway.
 * mvpBlobRelease passes the handle by ref for the native side to update.
 */
using MelvaRa.Common;
using System;

namespace MelvaRa.Location.Blob.Params
{
    internal class BlobTool
    {
        /// <summary>
        /// Zero until mvpBlobCreate writes the native handle into it.
        /// </summary>
        private IntPtr handle;

        public ErrorInfoEnum mvpBlobCreate(ref MvpBlobChannelParam param)
        {
            int iRet = BlobApi.mvpBlobCreate(ref this.handle, ref param);
            // The raw native status is returned as an ErrorInfoEnum without being checked here.
            ErrorInfoEnum f_mvpErrorEnum = (ErrorInfoEnum)iRet;
            return f_mvpErrorEnum;
        }

        public ErrorInfoEnum mvpBlobGetConfig(ref MvpBlobConfigParam param)
        {
            if (this.handle == new IntPtr(0)) 
            {
                Console.WriteLine("handle = 0");
            }
            int iRet = BlobApi.mvpBlobGetConfig(this.handle, ref param);
            ErrorInfoEnum f_mvpErrorEnum = (ErrorInfoEnum)iRet;
            return f_mvpErrorEnum;
        }

        public ErrorInfoEnum mvpBlobSetConfig(ref MvpBlobConfigParam param)
        {
            if (this.handle == new IntPtr(0))
            {
                Console.WriteLine("handle = 0");
            }
            int iRet = BlobApi.mvpBlobSetConfig(this.handle, ref param);
            ErrorInfoEnum f_mvpErrorEnum = (ErrorInfoEnum)iRet;
            return f_mvpErrorEnum;
        }

        public ErrorInfoEnum mvpBlobProcess(ref MvpBlobProcessParam param, ref MvpBlobProcessResult result)
        {
            if (this.handle == new IntPtr(0))
            {
                Console.WriteLine("handle = 0");
            }
            int iRet = BlobApi.mvpBlobProcess(this.handle, ref param, ref result);
            ErrorInfoEnum f_mvpErrorEnum = (ErrorInfoEnum)iRet;
            return f_mvpErrorEnum;
        }

        public ErrorInfoEnum mvpBlobRelease()
        {
            if (this.handle == new IntPtr(0))
            {
                Console.WriteLine("handle = 0");
            }
            int iRet = BlobApi.mvpBlobRelease(ref this.handle);
            ErrorInfoEnum f_mvpErrorEnum = (ErrorInfoEnum)iRet;
            return f_mvpErrorEnum;
        }
    }
}
