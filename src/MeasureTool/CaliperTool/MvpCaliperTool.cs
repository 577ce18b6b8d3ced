/*
 * Wraps a native edge-measurement handle from CaliperToolApi. The handle is sized by a width and
 * height, gets or sets a config struct, and processes an image inside roiRect into edge and
 * edge-pair results. CaliperTool is a thin pass-through that turns each native int return into
 * ErrorInfoEnum. CaliperToolEx owns its handle for its whole life. Before each process call it
 * rebuilds the handle at the image's size when the image exceeds the last size, copying the config
 * across. It copies the image into unmanaged memory for each call and derives distances between
 * consecutive edges. Release happens through Dispose or the finalizer.
 */
using MelvaRa.MeasureTool.CaliperTool.Params;
using MelvaRa.MvpContour.Params;
using MelvaRa.Common;
using MelvaRa.Common.Params;
using System.Runtime.InteropServices;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MelvaRa.MeasureTool.CaliperTool
{

    /// <summary>
    /// Stateless apart from handle, which stays zero until mvpCpCreate fills it, so mvpCpCreate
    /// must run before the other calls.
    /// </summary>
    class CaliperTool
    {
        /// <summary>
        /// 卡尺工具句柄
        /// </summary>
        IntPtr handle;
        /// <summary>
        /// The native call writes the new handle into the field by reference; the returned code is
        /// only cast, never checked here.
        /// </summary>
        public ErrorInfoEnum mvpCpCreate(ref MvpCpChannelParam param)
        {
            int hr = CaliperToolApi.mvpCpCreate(ref handle, ref param);
            ErrorInfoEnum result = (ErrorInfoEnum)hr;
            return result;
        }
        public ErrorInfoEnum mvpCpSetConfig(ref MvpCpConfigParam param)
        {
            // A zero handle only produces a console message; the native call still runs with that
            // zero handle.
            if (handle == new IntPtr(0))
                System.Console.WriteLine("handle = 0");
            int hr = CaliperToolApi.mvpCpSetConfig(handle, ref param);
            ErrorInfoEnum result = (ErrorInfoEnum)hr;
            return result;
        }
        public ErrorInfoEnum mvpCpGetConfig(ref MvpCpConfigParam param)
        {
            if (handle == new IntPtr(0))
                System.Console.WriteLine("handle = 0");
            int hr = CaliperToolApi.mvpCpGetConfig(handle, ref param);
            ErrorInfoEnum result = (ErrorInfoEnum)hr;
            return result;
        }
        public ErrorInfoEnum mvpCpProcess(ref MvpCpProcessParam param, ref MvpCpProcessResult result)
        {
            if (handle == new IntPtr(0))
                System.Console.WriteLine("handle = 0");
            int hr = CaliperToolApi.mvpCpProcess(handle, ref param, ref result);
            ErrorInfoEnum Result = (ErrorInfoEnum)hr;
            return Result;
        }
        public ErrorInfoEnum mvpCpGetVersion(ref IntPtr version)
        {
            if (handle == new IntPtr(0))
                System.Console.WriteLine("handle = 0");
            int hr = CaliperToolApi.mvpCpGetVersion(handle, ref version);
            ErrorInfoEnum result = (ErrorInfoEnum)hr;
            return result;
        }
        /// <summary>
        /// The parameter is also named handle and hides the field, so this releases whatever
        /// pointer the caller passes in and leaves the field unchanged.
        /// </summary>
        public ErrorInfoEnum mvpCpRelease(ref IntPtr handle)
        {
            if (handle == new IntPtr(0))
                System.Console.WriteLine("handle = 0");
            int hr = CaliperToolApi.mvpCpRelease(ref handle);
            ErrorInfoEnum result = (ErrorInfoEnum)hr;
            return result;
        }
    }
    /// <summary>
    /// 卡尺工具扩展
    /// </summary>
    public class CaliperToolEx : IDisposable
    {
        /// <summary>
        /// Runs only if Dispose was never called, because Dispose suppresses finalization; it
        /// releases the native handle and any still-cached image buffers.
        /// </summary>
        ~CaliperToolEx()
        {
            if (!_IsDisposed)
            {
                mvpCpRelease();
            }
        }
        /// <summary>
        /// Becomes true only when the native release returns MVP_SYS_OK, so a failed release leaves
        /// it false.
        /// </summary>
        bool _IsDisposed = false;
        /// <summary>
        /// 卡尺工具句柄
        /// </summary>
        IntPtr handle;
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="width">图像宽度</param>
        /// <param name="height">图像高度</param>
        public CaliperToolEx(int width = 0, int height = 0)
        {
            handle = IntPtr.Zero;
            MvpCpChannelParam param = new MvpCpChannelParam();
            // A zero in either dimension makes both fall back to the MvpInitHandle defaults; for
            // example, (0, 480) uses the default height too, not 480.
            if (width == 0 || height == 0)
            {
                param.caliperHeight = MvpInitHandle.Height;
                param.caliperWidth = MvpInitHandle.Width;
            }
            else
            {
                param.caliperHeight = height;
                param.caliperWidth = width;
            }
            // The size the current handle was created for; mvpCpProcess compares each incoming
            // image against these to decide whether to rebuild the handle.
            _width = param.caliperWidth;
            _height = param.caliperHeight;
            // A failed create is not thrown; _IsDisposed keeps its initial false and handle may
            // stay zero.
            ErrorInfoEnum hr = mvpCpCreate(ref param);
            if (hr == ErrorInfoEnum.MVP_SYS_OK)
            {
                _IsDisposed = false;
            }
        }
        internal ErrorInfoEnum mvpCpCreate(ref MvpCpChannelParam param)
        {
            int hr = CaliperToolApi.mvpCpCreate(ref handle, ref param);
            ErrorInfoEnum result = (ErrorInfoEnum)hr;
            return result;
        }

        private int _width = 0;
        private int _height = 0;

       /// <summary>
       /// Serialises handle replacement, the native process call and changes to cachedImagePtrs, so
       /// one thread cannot release the handle while another is processing with it.
       /// </summary>
       object internalLockObject = new object();
        /// <summary>
        /// The config belongs to the current handle; when mvpCpProcess rebuilds the handle for a
        /// larger image, it reads this config back and applies it to the new one.
        /// </summary>
        public ErrorInfoEnum mvpCpSetConfig(ref MvpCpConfigParam param)
        {
            if (handle == new IntPtr(0))
                System.Console.WriteLine("handle = 0");
            int hr = CaliperToolApi.mvpCpSetConfig(handle, ref param);
            ErrorInfoEnum result = (ErrorInfoEnum)hr;
            return result;
        }
        public ErrorInfoEnum mvpCpGetConfig(ref MvpCpConfigParam param)
        {
            if (handle == new IntPtr(0))
                System.Console.WriteLine("handle = 0");
            int hr = CaliperToolApi.mvpCpGetConfig(handle, ref param);
            ErrorInfoEnum result = (ErrorInfoEnum)hr;
            return result;
        }
        /// <summary>
        /// Holds unmanaged image structs created by each process call. Each is freed once its
        /// process call returns; any still held are freed in mvpCpRelease.
        /// </summary>
        List<IntPtr> cachedImagePtrs = new List<IntPtr>();
        /// <summary>
        /// 卡尺测量
        /// </summary>
        /// <param name="paramEx">参数</param>
        /// <param name="resultEx">输出结果</param>
        /// <returns>小于0失败</returns>
        public ErrorInfoEnum mvpCpProcess(ref MvpCpProcessParamEx paramEx, ref MvpCpProcessResultEx resultEx)
        {
            lock (internalLockObject)
            {
                // Either dimension being larger triggers a rebuild sized exactly to the image, so
                // the other dimension can shrink: with a 640x480 handle, an 800x400 image yields
                // an 800x400 handle and _height becomes 400.
                if ((paramEx.image.Height > _height) || (paramEx.image.Width > _width))
                {

                    MvpCpChannelParam param = new MvpCpChannelParam();
                    param.caliperWidth = paramEx.image.Width;
                    param.caliperHeight = paramEx.image.Height;
                    _width = paramEx.image.Width;
                    _height = paramEx.image.Height;
                    var oldconfigParam = new MvpCpConfigParam();
                    var configParam = new MvpCpConfigParam();
                    // The config is read from the old handle before that handle is released, so
                    // user settings carry over to the replacement.
                    CaliperToolApi.mvpCpGetConfig(handle, ref oldconfigParam);
                    configParam = oldconfigParam;
                    var tmpHandle = new IntPtr();
                    // The new handle is created and configured before the old one is released, so
                    // handle never refers to a released instance; only the create result is looked
                    // at.
                    int hr = CaliperToolApi.mvpCpCreate(ref tmpHandle, ref param);
                    CaliperToolApi.mvpCpSetConfig(tmpHandle, ref configParam);
                    CaliperToolApi.mvpCpRelease(ref handle);
                    handle = tmpHandle;
                    if (hr == 0)
                    {
                        _IsDisposed = false;
                    }
                }
            }
            //类型转换
            MvpCpProcessParam param1 = new MvpCpProcessParam();
            //重新定义图像结构体
            MvpImageStruct newImage = paramEx.image.GetImageStruct();
            //将结构体转换成IntPtr
            IntPtr structIntptr = MarshalTool.MarshalStructureToPtr(newImage);
            // Recording the pointer lets mvpCpRelease free it if the process call never reaches
            // its own FreeHGlobal.
            lock (internalLockObject) cachedImagePtrs.Add(structIntptr);
            param1.image = structIntptr;
            // The caller's reserved array is replaced with a fresh zeroed 32-element array before
            // it is passed to the native side.
            paramEx.reserved = new int[32];
            param1.reserved = paramEx.reserved;
            param1.roiRect = paramEx.roiRect;
            //结果
            MvpCpProcessResult result = new MvpCpProcessResult();
            // This call runs under the lock, so the handle cannot be replaced while it is in use.
            int hr1;
            lock (internalLockObject)
            {
                hr1 = CaliperToolApi.mvpCpProcess(handle, ref param1, ref result);
                cachedImagePtrs.Remove(structIntptr);
                // The image buffer is freed as soon as the native call returns, so the native side
                // must not keep the pointer beyond this call.
                Marshal.FreeHGlobal(structIntptr);
            }
            resultEx.nEdge = result.nEdge;
            // The helper is called twice: once to test for null and once to take the copy that is
            // kept.
            if(MarshalTool.MarshalPtrToStructArray<MvpCpEdgeInfo>(result.edgeInfo,(int)result.nEdge)!=null)
            {
                resultEx.edgeInfo = MarshalTool.MarshalPtrToStructArray<MvpCpEdgeInfo>(result.edgeInfo, (int)result.nEdge).ToArray();
                // Edges are ordered by edgeID before pairing neighbours, so n edges give n-1
                // distances. For example, ids 2,0,1 sort to 0,1,2, distances[0] spans edges 0→1
                // and distances[1] spans 1→2; with fewer than two edges, distances is not
                // assigned.
                MvpCpEdgeInfo[] edgeArray = resultEx.edgeInfo.OrderBy(i => i.edgeID).ToArray();
                if (edgeArray.Length > 1)
                {
                    resultEx.distances = new double[edgeArray.Length - 1];
                    for (int i = 0; i < edgeArray.Length - 1; i++)
                    {
                        MvpPoint2D64f pointStart = new MvpPoint2D64f();
                        pointStart.x = edgeArray[i].positionX;
                        pointStart.y = edgeArray[i].positionY;
                        MvpPoint2D64f pointEnd = new MvpPoint2D64f();
                        pointEnd.x = edgeArray[i + 1].positionX;
                        pointEnd.y = edgeArray[i + 1].positionY;
                        double distance = 0;
                        float rad = 0;
                        // The native helper also returns an angle in rad, which is discarded; only
                        // the point-to-point distance is stored.
                        MvpMeasureApi.mvpDistancePointPoint(pointStart, pointEnd, ref distance, ref rad);
                        resultEx.distances[i] = distance;
                    }
                }
            }
            // The edge-pair array is read using nEdge as its element count as well.
            if(MarshalTool.MarshalPtrToStructArray<MvpCpEdgePairInfo>(result.pairInfo,(int)result.nEdge)!=null)
            {
                resultEx.pairInfo = MarshalTool.MarshalPtrToStructArray<MvpCpEdgePairInfo>(result.pairInfo, (int)result.nEdge).ToArray();
            }
            resultEx.reserved = new int[32];
            // resultEx.reserved ends up referring to the native result's reserved array, replacing
            // the array allocated just above.
            resultEx.reserved = result.reserved;
            // The native process code is returned only after all result marshalling, which runs
            // whatever that code is.
            ErrorInfoEnum result2 = (ErrorInfoEnum)hr1;
            return result2;
        }
        public ErrorInfoEnum mvpCpGetVersion(ref IntPtr version)
        {
            if (handle == new IntPtr(0))
                System.Console.WriteLine("handle = 0");
            int hr = CaliperToolApi.mvpCpGetVersion(handle, ref version);
            ErrorInfoEnum result = (ErrorInfoEnum)hr;
            return result;
        }
        /// <summary>
        /// Releases the native handle and frees every image buffer still held in cachedImagePtrs;
        /// it is called from Dispose and the finalizer and does not take internalLockObject.
        /// </summary>
        internal ErrorInfoEnum mvpCpRelease()
        {
            int hr = CaliperToolApi.mvpCpRelease(ref handle);
            foreach (var item in cachedImagePtrs)
            {
                if (item != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(item);
                }
            }
            cachedImagePtrs.Clear();
            ErrorInfoEnum result = (ErrorInfoEnum)hr;
            if (result == ErrorInfoEnum.MVP_SYS_OK)
            {
                _IsDisposed = true;
            }
            return result;
        }
        /// <summary>
        /// Releases only when not already marked disposed, and always suppresses finalization, even
        /// when the release failed.
        /// </summary>
        public void Dispose()
        {
            if (!_IsDisposed)
            {
                mvpCpRelease();
            }
            GC.SuppressFinalize(this);
        }
    }
}
