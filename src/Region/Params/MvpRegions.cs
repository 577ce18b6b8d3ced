/*
 * Wraps a set of native image regions: the inherited RawDataPtr points at native region data, and
 * nRegions and reserved mirror its struct. Nearly every method passes this state to the
 * per-instance RegionTool or to RegionApi/ToolInterfaceApi, hands the returned code to
 * MvpAPI.ErrorMessage, and returns a new MvpRegions or plain arrays. Generator methods build into
 * a temporary region and then move its pointer into this instance through updateRegion, which
 * releases the old data first. Dispose or the finalizer frees the native data. Reading the
 * internal isShowMemory property paints the regions onto a shared image and writes its pixels into
 * a named memory-mapped file.
 */
using MelvaRa.Common;
using MelvaRa.Common.Params;
using MelvaRa.MvpContour;
using MelvaRa.MvpContour.Params;
using MelvaRa.ToolInterface;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.IO.MemoryMappedFiles;

namespace MelvaRa.Region.Params
{
    /// <summary>
    /// Owns one native region set at a time through the inherited RawDataPtr. Methods that return
    /// an MvpRegions give the caller a separate native allocation, which the caller releases with
    /// Dispose or leaves to the finalizer, while this instance stays as it was.
    /// </summary>
    public class MvpRegions : MvpCore.MvpObject, IDisposable, ICloneable
    {
        /// <summary>
        /// When true, the finalizer skips the native clear even if RawDataPtr is non-zero; Dispose
        /// does not read this flag. MvpReadRegion sets it on the temporary region whose data it has
        /// just taken over.
        /// </summary>
        public bool isDipose = false;

        /// <summary>
        /// 区域个数
        /// </summary>
        public int nRegions;

        /// <summary>
        /// 预留值
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
        internal int[] reserved;

        /// <summary>
        /// 共享内存显示时各区域使用的颜色
        /// </summary>
        private List<int[]> colors;

        /// <summary>
        /// 原始数据
        /// </summary>
        public IntPtr pRegions
        {
            // Exposes the same native pointer that GetRegionStruct, updateRegion and Dispose work
            // on. It reads zero after a successful Dispose, and on a temporary region once
            // updateRegion has moved its data into another instance.
            get
            {
                return RawDataPtr;
            }
        }

        /// <summary>
        /// 用于共享内存通信状态检查，不可使用
        /// <para>用于共享内存通信状态检查，不可使用</para>
        /// </summary>   
        internal int isShowMemory
        {
            // Reading this property paints the regions and publishes the pixels; the value
            // returned is 0 on every path, including a caught exception, so callers learn nothing
            // from it. The first byte of the mapping named IsShowImage picks between painting each
            // region in its own colour onto a copy of SharedMemoryHelper.currentMvpImage and
            // painting all regions in one colour. Both paths end by copying the pixels into the
            // SharedMemoryRegion mapping.
            get
            {
                try
                {
                    // OpenExisting throws when no mapping of that name exists, and the catch below
                    // turns that into a return of 0, so nothing is painted unless some other code
                    // has created IsShowImage.
                    MemoryMappedFile memoryMappedShowFile = MemoryMappedFile.OpenExisting(@"IsShowImage");
                    if (memoryMappedShowFile == null)
                    {
                        return 0;
                    }
                    byte isShowImage;
                    // Only the first byte of the 500-byte view is read. The view is disposed right
                    // after the read, while the mapping object stays referenced by the local.
                    using (MemoryMappedViewAccessor accessor = memoryMappedShowFile.CreateViewAccessor(0, 500))
                    {
                        isShowImage = accessor.ReadByte(0);
                    }
                    // A first byte of 188 selects the multi-colour path; any other value,
                    // including 0, takes the single-colour path further down.
                    if (isShowImage == 188)
                    {
                        // Buffer size for a packed copy with three bytes per pixel: a 1280x1024
                        // image gives 1280*1024*3 = 3,932,160 bytes.
                        // SharedMemoryHelper.currentMvpImage must be set here, otherwise the
                        // exception ends in the catch.
                        int imgDataLength = SharedMemoryHelper.currentMvpImage.width * SharedMemoryHelper.currentMvpImage.height * 3;
                        // The shared region buffer is allocated on first use and kept in
                        // SharedMemoryHelper, so all regions share it.
                        if (SharedMemoryHelper.regionDataArrayBuff == null)
                        {
                            SharedMemoryHelper.regionDataArrayBuff = new byte[imgDataLength];
                        }
                        else
                        {
                            // The resize test compares the region buffer with the image buffer's
                            // length rather than with imgDataLength, and reallocates to
                            // width*height*3 when the two lengths differ.
                            if (SharedMemoryHelper.regionDataArrayBuff.Length != SharedMemoryHelper.imageDataArrayBuff.Length)
                            {
                                SharedMemoryHelper.regionDataArrayBuff = new byte[SharedMemoryHelper.currentMvpImage.width * SharedMemoryHelper.currentMvpImage.height * 3];
                            }
                        }
                        MvpImage tempMvpImage;
                        List<int[]> regionColors;
                        // The palette is built once per instance and kept in the colors field, so
                        // later reads reuse it.
                        if (colors == null)
                        {
                            // Ten three-value entries are added in order; region i later takes
                            // entry i % 10, so from the eleventh region on the palette repeats.
                            colors = new List<int[]>();
                            int[] item = new int[3] { 0, 0, 255 };
                            colors.Add(item);
                            item = new int[3] { 0, 255, 0 };
                            colors.Add(item);
                            item = new int[3] { 255, 0, 0 };
                            colors.Add(item);
                            item = new int[3] { 0, 255, 255 };
                            colors.Add(item);
                            item = new int[3] { 0, 255, 255 };
                            colors.Add(item);
                            item = new int[3] { 255, 0, 255 };
                            colors.Add(item);
                            item = new int[3] { 255, 255, 0 };
                            colors.Add(item);
                            item = new int[3] { 0, 165, 255 };
                            colors.Add(item);
                            item = new int[3] { 203, 192, 255 };
                            colors.Add(item);
                            item = new int[3] { 0, 100, 0 };
                            colors.Add(item);
                        }
                        // Paints onto a copy made by MvpCopyImage rather than onto currentMvpImage
                        // itself; the painted result then replaces currentMvpImage, so each later
                        // read paints over the previous result.
                        tempMvpImage = SharedMemoryHelper.currentMvpImage.MvpCopyImage();
                        regionColors = new List<int[]>();
                        // One colour triple per region: with nRegions = 12, regions 0 to 9 take
                        // entries 0 to 9, and regions 10 and 11 wrap to entries 0 and 1.
                        for (int i = 0; i < this.nRegions; i++)
                        {
                            // Example: i = 12 gives j = 2, the { 255, 0, 0 } entry.
                            int j = i % 10;
                            regionColors.Add(colors[j]);
                        }
                        // Flattens the per-region triples into one int array in region order: two
                        // regions give six values, r0[0], r0[1], r0[2], r1[0], r1[1], r1[2], the
                        // layout passed to MvpPaintRegion.
                        List<int> colorList = new List<int>();
                        for (int i = 0; i < regionColors.Count; i++)
                        {
                            for (int j = 0; j < regionColors[i].Length; j++)
                            {
                                colorList.Add(regionColors[i][j]);
                            }
                        }
                        // MvpPaintRegion, defined further down, returns a separate result image;
                        // this rebinds tempMvpImage to that result, and the copy made above serves
                        // only as its input.
                        tempMvpImage = tempMvpImage.MvpPaintRegion(
                            this,
                            colorList.ToArray(),
                            ERegionFillType.MVP_REG_FILL);
                        // Storing the result back in the shared helper means the next publish
                        // starts from an image that already carries these colours.
                        SharedMemoryHelper.currentMvpImage = tempMvpImage;
                        // This path writes through the memoryMappedFile field, opened when the
                        // instance was constructed, while the other path opens SharedMemoryRegion
                        // again locally. Both views span 75,000,000 bytes, so imgDataLength must
                        // not exceed that or WriteArray throws.
                        using (MemoryMappedViewAccessor accessor = memoryMappedFile.CreateViewAccessor(0, 75000000))
                        {
                            // Copies imgDataLength bytes from the native pixel data into the
                            // managed buffer; WriteArray then places them at offset 0 of the
                            // mapping. The managed buffer must be at least imgDataLength long or
                            // Marshal.Copy throws.
                            Marshal.Copy(SharedMemoryHelper.currentMvpImage.imageData, SharedMemoryHelper.regionDataArrayBuff, 0, imgDataLength);
                            accessor.WriteArray(0, SharedMemoryHelper.regionDataArrayBuff, 0, imgDataLength);
                            byte dd = accessor.ReadByte(0);
                        }
                    }
                    else
                    {
                        // Single-colour path: every region is painted with the one triple { 0, 0,
                        // 255 }, whatever nRegions is.
                        var tempMvpImage = new MvpImage();
                        int ret = 0;
                        int[] item = new int[3] { 0, 0, 255 };
                        // If the region buffer is not exactly 640*480*3 = 921,600 bytes, it is
                        // resized to that, and the paint target becomes a new blank 640x480,
                        // three-channel, 8-bit packed image; otherwise currentMvpImage is painted.
                        // A null regionDataArrayBuff throws on this test and ends in the catch.
                        if (SharedMemoryHelper.regionDataArrayBuff.Length != 640 * 480 * 3)
                        {
                            int imgDataLength = 921600;
                            SharedMemoryHelper.regionDataArrayBuff = new byte[imgDataLength];
                            tempMvpImage = new MvpImage(640, 480,
                                EMvpImgDataType.MVP_IMGDTP_U8, 3, EMvpImgPixelFormat.MVP_IMGPF_PACKED);
                        }
                        else
                        {
                            // Unlike the multi-colour path, no copy is taken here, so the paint
                            // input is the shared image itself.
                            tempMvpImage = SharedMemoryHelper.currentMvpImage;
                        }
                        // The gray array has three entries here no matter how many regions there
                        // are.
                        tempMvpImage = tempMvpImage.MvpPaintRegion(
                            this, item,
                        ERegionFillType.MVP_REG_FILL);
                        // If the buffer still differs in length from the image buffer, it becomes
                        // a clone of imageDataArrayBuff. That resizes it and also fills it with
                        // the current image bytes before the painted pixels overwrite the first
                        // imgDataLength of them.
                        if (SharedMemoryHelper.regionDataArrayBuff.Length != SharedMemoryHelper.imageDataArrayBuff.Length)
                        {
                            SharedMemoryHelper.regionDataArrayBuff = (byte[])SharedMemoryHelper.imageDataArrayBuff.Clone();
                        }
                        if (ret == 0)
                        {
                            SharedMemoryHelper.currentMvpImage = tempMvpImage;
                            // Here the length uses the painted image's own channel count: 640x480
                            // with 3 channels gives 921,600 bytes.
                            int imgDataLength = tempMvpImage.width * tempMvpImage.height * tempMvpImage.channel;
                            // CreateOrOpen with the same name and size as the field initializer
                            // attaches to the existing mapping when one is already open.
                            var memoryMappedFile = MemoryMappedFile.CreateOrOpen(@"SharedMemoryRegion", 75000000);
                            using (MemoryMappedViewAccessor accessor = memoryMappedFile.CreateViewAccessor(0, 75000000))
                            {
                                // Same copy-then-write sequence as the multi-colour path, starting
                                // at offset 0.
                                Marshal.Copy(tempMvpImage.imageData, SharedMemoryHelper.regionDataArrayBuff, 0, imgDataLength);
                                accessor.WriteArray(0, SharedMemoryHelper.regionDataArrayBuff, 0, imgDataLength);
                                byte dd = accessor.ReadByte(0);
                            }
                        }
                    }
                    return 0;
                }
                catch (Exception e)
                {
                    // Any exception is swallowed, such as a missing mapping, a null shared image
                    // or buffer, or a size mismatch. The result is still 0, and shared state
                    // assigned before the failure, such as currentMvpImage, keeps its new value.
                    return 0;
                }
            }
        }

        /// <summary>
        /// 更新区域原生结构体
        /// </summary>
        /// <param name="regionStruct"></param>
        internal void Update(MvpRegionStruct regionStruct)
        {
            // Mirrors the native struct into the managed fields without freeing what RawDataPtr
            // held before. Callers that replace existing data release it first, as
            // MvpGenRegionPolygonFilled does through ResetRegion.
            this.nRegions = regionStruct.nRegions;
            this.RawDataPtr = regionStruct.pRegions;
            // The struct's reserved array reference is stored as is.
            this.reserved = regionStruct.reserved;
        }

        /// <summary>
        /// MvpRegion面积(单位:Pixel)
        /// </summary>
        public int[] Area
        {
            // Each read runs the full native area-and-centroid computation; Row and Column run the
            // same call, so reading all three costs three computations.
            get
            {
                double[] row = null, column = null;
                return MvpAreaCenter(out row, out column);
            }
        }
        /// <summary>
        /// 质心行坐标(小数表示)
        /// </summary>
        public double[] Row
        {
            get
            {
                double[] row = null, column = null;
                // The area result of this call is discarded; only the row output is returned.
                MvpAreaCenter(out row, out column);
                return row;
            }
        }

        /// <summary>
        /// 质心列坐标(小数表示)
        /// </summary>
        public double[] Column
        {
            get
            {
                double[] row = null, column = null;
                // Area and row outputs are dropped here; only the column output is returned.
                MvpAreaCenter(out row, out column);
                return column;
            }
        }

        private MvpContourTool internalContourTool = new MvpContourTool();

        /// <summary>
        /// Runs for every instance, including each temporary result region the methods below
        /// create, and opens or creates the 75,000,000-byte mapping named SharedMemoryRegion. Only
        /// isShowMemory writes through it.
        /// </summary>
        private MemoryMappedFile memoryMappedFile = MemoryMappedFile.CreateOrOpen(@"SharedMemoryRegion", 75000000);

        /// <summary>
        /// Every wrapper method goes through this per-instance RegionTool, passing this as the
        /// source region and a fresh MvpRegions as the destination.
        /// </summary>
        internal RegionTool tool = new RegionTool(0,0);

        /// <summary>
        /// 创建一个MvpRegions对象 
        /// </summary>
        public MvpRegions()
        {
            // Starts from an empty native region so the object holds a pointer from the outset;
            // every regDst created below relies on this before the native call fills it.
            MvpRegionStruct regionStruct = new MvpRegionStruct();
            // The native call writes the new region into regionStruct, which Update then copies
            // into RawDataPtr, nRegions and reserved.
            int errCode = RegionApi.mvpCreateEmptyRegion(ref regionStruct);
            // errCode is an int here and goes to the same MvpAPI.ErrorMessage that other methods
            // call with ErrorInfoEnum values.
            MvpAPI.ErrorMessage(errCode);
            Update(regionStruct);
        }

        /// <summary>
        /// 以矩形头部构造一个MvpRegions对象 
        /// <para>以矩形的左下角位置和右上角位置参数构造</para>
        /// </summary>
        /// <param name="row1">左下角行坐标</param>
        /// <param name="column1">左下角列坐标</param>
        /// <param name="row2">右上角行坐标</param>
        /// <param name="column2">右上角列坐标</param>
        public MvpRegions(double row1, double column1, double row2, double column2)
        {
            // The scalar corners are truncated toward zero before use: 10.7 becomes 10.0 and -2.5
            // becomes -2.0. MvpGenRectangle1 truncates to int again, so the array overload ends up
            // with the same whole-number corners.
            double[] row_1 = new double[] { (int)row1 };
            double[] column_1 = new double[] { (int)column1 };
            double[] row_2 = new double[] { (int)row2 };
            double[] column_2 =new double[] { (int)column2 } ;
            // This constructor does not chain to the parameterless one; the rectangle is generated
            // into a temporary region and moved into this instance by updateRegion.
            MvpGenRectangle1(row_1, column_1, row_2, column_2);
        }

        /// <summary>
        /// 以矩形头部构造一个MvpRegions对象 
        /// <para>以矩形的左下角位置和右上角位置参数构造</para>
        /// </summary>
        /// <param name="row1">左下角行坐标(多个) </param>
        /// <param name="column1">左下角列坐标(多个) </param>
        /// <param name="row2">右上角行坐标(多个) </param>
        /// <param name="column2">右上角列坐标(多个) </param>
        public MvpRegions(double[] row1, double[] column1, double[] row2, double[] column2)
        {
            // Each array index describes one rectangle, so four arrays of length 3 give three
            // rectangles in one object.
            MvpGenRectangle1(row1, column1, row2, column2);
        }

        /// <summary>
        /// 以圆形头部构造一个MvpRegions对象 
        /// <para>以圆心位置和半径参数构造</para>
        /// </summary>
        /// <param name="row">圆心行坐标 </param>
        /// <param name="column">圆心列坐标 </param>
        /// <param name="radius">半径 </param>
        public MvpRegions(double row, double column, double radius)
        {  
            // Centre and radius are truncated to whole numbers here, so radius 4.9 becomes 4.0,
            // while the array overload passes fractional values to mvpGenCircle unchanged.
            double[] row_1 = new double[] { (int)row };
            double[] column_1 = new double[] { (int)column };
            double[] radius_1 = new double[] { (int)radius };
            MvpGenCircle(row_1, column_1, radius_1);
        }

        /// <summary>
        /// 以圆形头部构造一个MvpRegions对象 
        /// <para>以圆心位置和半径参数构造</para>
        /// </summary>
        /// <param name="row">圆心行坐标(多个) </param>
        /// <param name="column">圆心列坐标(多个) </param>
        /// <param name="radius">半径(多个) </param>
        public MvpRegions(double[] row, double[] column, double[] radius)
        {
            // The arrays go to MvpGenCircle, whose null and length checks apply here.
            MvpGenCircle(row, column, radius);
        }

        /// <summary>
        /// 重置区域
        /// </summary>
        /// <param name="region">重置目标对象</param>
        private void ResetRegion(MvpRegions region)
        {
            // Releases native data only when a pointer is held. On a non-zero error code the
            // pointer is left as it was; nRegions is never changed here, because callers overwrite
            // it right after.
            if (region.RawDataPtr != IntPtr.Zero)
            {
                // The struct is taken from the argument, so any instance could be released this
                // way, though both callers in this class pass this.
                MvpRegionStruct region_struct = region.GetRegionStruct();
                int errCode = RegionApi.mvpClearRegion(ref region_struct);
                if (errCode == 0)
                {
                    region.RawDataPtr = IntPtr.Zero;
                }
            }
        }

        /// <summary>
        /// 区域析构(不推荐使用 若使用请确认已知悉后果)
        /// <para>函数重载Dispose 已自动按照仅调用一次的情况调用GC.SuppressFinalize函数 在不调用Dispose情况下析构调用Dispose一样清理资源</para>
        /// <para>若使用Dispose方法 实质在调用GC.SuppressFinalize函数 禁止GC启动清理线程进行析构 调用了也不会执行任何代码</para>
        /// </summary>
        ~MvpRegions()
        {
            // Runs on the finalizer thread only when Dispose has not suppressed finalization. A
            // zero pointer means nothing is owned, and isDipose lets a region whose data was
            // handed off skip the clear.
            if (RawDataPtr != IntPtr.Zero)
            {
                if (!isDipose)
                {
                    MvpRegionStruct region_struct = this.GetRegionStruct();
                    int errCode = RegionApi.mvpClearRegion(ref region_struct);
                    if (errCode == 0)
                    {
                        // Resetting both fields keeps later reads of a finalized object from
                        // reporting regions whose memory is gone.
                        RawDataPtr = IntPtr.Zero;
                        nRegions = 0;//如果不重置为0 删除掉之后后面如果在使用区域中 会引起其它访问区域的接口崩溃
                    }
                    else
                    {
                        // A failed clear leaves -1 in the pointer, a value distinct from
                        // IntPtr.Zero, and nRegions keeps its old value.
                        RawDataPtr = new IntPtr(-1);
                    }
                }
            }
        }

        /// <summary>
        ///区域直接释放内存(不推荐使用 若使用请确认已知悉后果)
        ///<para>函数重载Dispose 已自动按照仅调用一次的情况调用GC.SuppressFinalize函数 在不调用Dispose情况下析构调用Dispose一样清理资源</para>
        ///<para>自定义区域Dispose函数 调用MvpClear函数再将此区域定义的IntPtr指向IntPtr.Zero标志位 可直接执行nRegions属性的赋值</para>
        ///<para>若使用Dispose方法 实质在调用GC.SuppressFinalize函数 禁止GC启动清理线程进行析构 调用了也不会执行任何代码</para>
        /// </summary>
        public override void Dispose()
        {
            // An instance that owns no data does nothing here, so a second call is a no-op;
            // GC.SuppressFinalize is skipped in that case too.
            if (RawDataPtr != IntPtr.Zero)
            {
                
                MvpRegionStruct region_struct = this.GetRegionStruct();
                int errCode = RegionApi.mvpClearRegion(ref region_struct);
                if (errCode == 0)
                {
                    RawDataPtr = IntPtr.Zero;//指针默认值
                    nRegions = 0;//  如果不重置为0 删除掉之后后面如果在使用区域中 会引起其它访问区域的接口崩溃
                }
                // Called whether the clear succeeded or not, so after a failed clear the finalizer
                // does not try again.
                GC.SuppressFinalize(this);
            }
        }

        #region 自动生成区域接口
        /// <summary>
        /// 基于图像的灰度特征对区域进行筛选
        /// </summary>
        /// <param name="image">输入图像 </param>
        /// <param name="features">图像的灰度特征 </param>
        /// <param name="operation">操作类型：and,or </param>
        /// <param name="min">最小值 </param>
        /// <param name="max">最大值 </param>
        /// <returns>输出区域 </returns>
        public MvpRegions MvpSelectGray(MvpImage image, ERegionGrayType[] features, int operation, double[] min, double[] max)
        {
            // A null or empty features, min or max array is reported as MVP_REG_INPOINTER. The
            // check does not return, so control reaches the native call unless ErrorMessage
            // throws.
            if (features == null || features.Length < 1 || min == null || max == null || min.Length < 1 || max.Length < 1)
            {
                MvpAPI.ErrorMessage(ErrorInfoEnum.MVP_REG_INPOINTER);
            }
            // The result is a separate, caller-owned region; this instance is only read.
            MvpRegions regDst = new MvpRegions();
            // features, min and max are matched by index inside the native call, and operation
            // selects how the per-feature tests combine.
            ErrorInfoEnum errCode = tool.mvpSelectGray(this, image, ref regDst, features, operation, min, max);
            MvpAPI.ErrorMessage(errCode);
            return regDst;
        }

        /// <summary>
        /// 基于图像的灰度特征对区域进行筛选
        /// </summary>
        /// <param name="image">输入图像 </param>
        /// <param name="features">图像的灰度特征 </param>
        /// <param name="operation">操作类型：and,or </param>
        /// <param name="min">最小值 </param>
        /// <param name="max">最大值 </param>
        /// <returns>输出区域 </returns>
        public MvpRegions MvpSelectGray(MvpImage image, ERegionGrayType features, int operation, double min, double max)
        {
            // Wraps each scalar in a one-element array and defers to the array overload, whose
            // checks then see non-null arrays of length 1. The region created on this line is
            // replaced by the region the overload returns.
            MvpRegions regDst = new MvpRegions();
            double[] minArray = { min };
            double[] maxArray = { max };
            ERegionGrayType[] featuresArray = { features };
            regDst = MvpSelectGray(image, featuresArray, operation, minArray, maxArray);
            return regDst;
        }

        /// <summary>
        /// 移除指定点
        /// </summary>
        /// <param name="row">行坐标 </param>
        /// <param name="column">列坐标</param>
        /// <returns>输出区域 </returns>
        public MvpRegions MvpRemoveRegionPoint(int row, int column)
        {
            MvpRegions regDst = new MvpRegions();
            // Row and column are narrowed to short for mvpRemoveRegionPoint; values outside -32768
            // to 32767 wrap, so 40000 becomes -25536.
            ErrorInfoEnum errCode = tool.mvpRemoveRegionPoint(this, ref regDst, (short)row, (short)column);
            MvpAPI.ErrorMessage(errCode);
            return regDst;
        }

        /// <summary>
        /// 从输入区域中复制区域
        /// </summary>
        /// <param name="index">区域索引,通过指向输入区域第一个区域的索引 </param>
        /// <param name="numObj">区域数量,指定要复制的区域数量,指定的输入区域之后的输入区域 </param>
        /// <returns>输出区域 </returns>
        public MvpRegions MvpCopyRegion(int index, int numObj)
        {
            MvpRegions regDst = new MvpRegions();
            // index and numObj are passed unchanged; Clone calls the same tool method with 1 and
            // nRegions.
            ErrorInfoEnum errCode = tool.mvpCopyRegion(this, ref regDst, index, numObj);
            MvpAPI.ErrorMessage(errCode);
            return regDst;
        }

        /// <summary>
        /// 基于形状特征对区域进行筛选
        /// </summary>
        /// <param name="features">区域特征 </param>
        /// <param name="operation">操作类型：and,or </param>
        /// <param name="min">最小值 </param>
        /// <param name="max">最大值 </param>
        /// <returns>输出区域 </returns>
        public MvpRegions MvpSelectShape(ERegionType[] features, int operation, double[] min, double[] max)
        {
            // Null arrays are reported as MVP_REG_INPOINTER, and empty ones as MVP_REG_INLENTHERR
            // in the next check.
            if (features == null || min == null || max == null)
            {
                MvpAPI.ErrorMessage(ErrorInfoEnum.MVP_REG_INPOINTER);
            }
            if (features.Length < 1 || min.Length < 1 || max.Length < 1)
            {
                MvpAPI.ErrorMessage(ErrorInfoEnum.MVP_REG_INLENTHERR);
            }
            MvpRegions regDst = new MvpRegions();
            float[] minFloatArray = new float[min.Length];
            float[] maxFloatArray = new float[max.Length];
            // When min and max differ in length, the empty region is returned without calling the
            // native filter and without reporting anything; min of length 2 with max of length 1
            // gives an empty result.
            if (min.Length != max.Length)
                return regDst;
            // Bounds are narrowed to float for the native call, so a bound like 0.1 is passed as
            // the nearest float, about 0.100000001.
            for (int i = 0; i < min.Length; i++)
            {
                minFloatArray[i] = (float)min[i];
                maxFloatArray[i] = (float)max[i];
            }
            ErrorInfoEnum errCode = tool.mvpSelectShape(this, ref regDst, features, operation, minFloatArray, maxFloatArray);
            MvpAPI.ErrorMessage(errCode);
            return regDst;
        }

        /// <summary>
        /// 基于形状特征对区域进行筛选
        /// </summary>
        /// <param name="features">区域特征 </param>
        /// <param name="operation">操作类型：and,or </param>
        /// <param name="min">最小值 </param>
        /// <param name="max">最大值 </param>
        /// <returns>输出区域 </returns>
        public MvpRegions MvpSelectShape(ERegionType features, int operation, double min, double max)
        {
            MvpRegions regDst = new MvpRegions();
            // The scalar overload skips the argument checks and the length test and goes straight
            // to mvpSelectShape with one-element float arrays.
            float[] minArray = { (float)min };
            float[] maxArray = { (float)max };
            ERegionType[] featuresArray = { features };
            ErrorInfoEnum errCode = tool.mvpSelectShape(this, ref regDst, featuresArray, operation, minArray, maxArray);
            MvpAPI.ErrorMessage(errCode);
            return regDst;
        }

        /// <summary>
        /// 选择区域形状与标准相同
        /// </summary>
        /// <param name="shape">形状类型 </param>
        /// <param name="percent">偏差 </param>
        /// <returns>输出区域 </returns>
        public MvpRegions MvpSelectShapeStd(ERegionSelectShapeType shape, double percent)
        {
            MvpRegions regDst = new MvpRegions();
            // percent reaches the tool as an unchanged double.
            ErrorInfoEnum errCode = tool.mvpSelectShapeStd(this, ref regDst, shape, percent);
            MvpAPI.ErrorMessage(errCode);
            return regDst;
        }

        /// <summary>
        /// 包含区域的掩码图
        /// <para>输入区域内的前景灰度值由 foregroundGray 指定 ，输入区域外的背景灰度值由 backgroundGray 指定，同时生成输出图像的宽度和长度由来width和height指定</para>
        /// </summary>
        /// <param name="foregroundGray">区域内的灰度值(前景值) </param>
        /// <param name="backgroundGray">区域之外的灰度值(背景值)</param>
        /// <param name="width">输出的图像的宽度 </param>
        /// <param name="height">输出的图像的高度 </param>
        /// <returns>输出的二值图像 </returns>
        public MvpImage MvpRegionToBin(int foregroundGray, int backgroundGray, int width, int height)
        {
            MvpImage imgDst = new MvpImage();
            // Gray levels are narrowed to byte, so only 0 to 255 pass through unchanged: 300
            // becomes 44 and -1 becomes 255. width and height set the size of the new image.
            ErrorInfoEnum errCode = tool.mvpRegionToBin(this, ref imgDst, (byte)foregroundGray, (byte)backgroundGray, width, height);
            MvpAPI.ErrorMessage(errCode);
            return imgDst;
        }

        /// <summary>
        /// 合并重叠区域 
        /// </summary>
        /// <returns>被重叠的区域合并后的新区域</returns>
        public MvpRegions MvpConnection()
        {
            MvpRegions regDst = new MvpRegions();
            // This instance is left as it was; the native result lands in the fresh regDst.
            ErrorInfoEnum errCode = tool.mvpConnection(this, ref regDst);
            MvpAPI.ErrorMessage(errCode);
            return regDst;
        }

        /// <summary>
        /// 计算轴平行的最小包围矩形坐标
        /// </summary>
        /// <param name="row1">返回值矩形左上角行坐标 </param>
        /// <param name="column1">返回值矩形左上角列坐标 </param>
        /// <param name="row2">返回值矩形右下角行坐标</param>
        /// <param name="column2">返回值矩形右下角列坐标 </param>
        public void MvpSmallestRectangle1(out int[] row1, out int[] column1, out int[] row2, out int[] column2)
        {
            // Out arrays start empty, so callers get zero-length arrays rather than null when the
            // native call fills nothing.
            row1 = new int[0];
            column1 = new int[0];
            row2 = new int[0];
            column2 = new int[0];
            ErrorInfoEnum errCode = tool.mvpSmallestRectangle1(this, ref row1, ref column1,
                ref row2, ref column2);
            MvpAPI.ErrorMessage(errCode);
        }

        /// <summary>
        /// 计算区域的面积和质心
        /// </summary>
        /// <param name="row">质心行坐标(小数表示) </param>
        /// <param name="column">质心列坐标(小数表示) </param>
        /// <returns>返回区域的面积</returns>
        public int[] MvpAreaCenter(out double[] row, out double[] column)
        {
            // This is the call behind the Area, Row and Column properties; the three results come
            // back as parallel arrays.
            int[] area = new int[0];
            row = new double[0];
            column = new double[0];
            ErrorInfoEnum errCode = tool.mvpAreaCenter(this, ref area, ref row, ref column);
            MvpAPI.ErrorMessage(errCode);
            return area;
        }

        /// <summary>
        /// 灰度计算区域的几何质心坐标
        /// </summary>
        /// <param name="image">输入的灰度图像</param>
        /// <param name="row">输出的几何质心的行坐标(小数表示)</param>
        /// <param name="column">输出的几何质心的列坐标(小数表示)</param>
        /// <returns>区域灰度值总和</returns>
        public double[] MvpAreaCenterGray(MvpImage image, out double[] row, out double[] column)
        {
            row = new double[0];
            column = new double[0];
            uint[] area = new uint[0];
            // image is a value parameter passed on by ref, so the tool may rebind this method's
            // copy of the reference but never the caller's variable.
            ErrorInfoEnum errCode = tool.mvpAreaCenterGray(this, ref image, ref area, ref row, ref column);
            MvpAPI.ErrorMessage(errCode);
            double[] dst = new double[0];
            // The native sums arrive as uint and are widened to double one by one; every uint fits
            // exactly, so 4294967295 stays 4294967295.0.
            if (area.Length != 0)
            {
                dst = new double[area.Length];
                for (int i = 0; i < dst.Length; i++)
                {
                    dst[i] = area[i];
                }
            }
            return dst;
        }

        /// <summary>
        /// 计算区域的圆度
        /// </summary>
        /// <returns>圆度null表示无效值:(4*π*S)/(L*L)S表示区域中的像素数，L表示区域周长值越大表示越圆</returns>
        public double[] MvpCircularity()
        {
            float[] circularity = new float[0];
            double[] dst = new double[0];
            ErrorInfoEnum errCode = tool.mvpCircularity(this, ref circularity);
            MvpAPI.ErrorMessage(errCode);
            // Float results are widened to double, which adds no precision: 0.1f shows up as about
            // 0.100000001490116.
            if (circularity.Length != 0)
            {
                dst = new double[circularity.Length];
                for (int i = 0; i < circularity.Length; i++)
                {
                    dst[i] = circularity[i];
                }
            }
            return dst;
        }

        /// <summary>
        /// 将对象实例化的MvpRegions合并为一个整合的区域
        /// </summary>
        /// <returns>取这些区域的并集作为结果区域</returns>
        public MvpRegions MvpUnion1()
        {
            // Merges all regions of this object into the returned region; the local named symmDiff
            // holds that union.
            MvpRegions symmDiff = new MvpRegions();
            ErrorInfoEnum errCode = tool.mvpUnion1(this, ref symmDiff);
            MvpAPI.ErrorMessage(errCode);
            return symmDiff;
        }

        /// <summary>
        /// 区域和区域合并
        /// </summary>
        /// <param name="regSrc2">区域2 </param>
        /// <returns>输出区域</returns>
        public MvpRegions MvpUnion2(MvpRegions regSrc2)
        {
            MvpRegions symmDiff = new MvpRegions();
            // Both inputs stay as they were; the union of this and regSrc2 comes back as a new
            // region.
            ErrorInfoEnum errCode = tool.mvpUnion2(this, regSrc2, ref symmDiff);
            MvpAPI.ErrorMessage(errCode);
            return symmDiff;
        }

        /// <summary>
        /// 寻找输入区域的交集
        /// </summary>
        /// <param name="regSrc2">输入区域相交的输入区域</param>
        /// <returns>从输入区域相交的区域(区域的交集)</returns>
        public MvpRegions MvpIntersection(MvpRegions regSrc2)
        {
            MvpRegions symmDiff = new MvpRegions();
            // Both inputs stay as they were; only the returned region holds the intersection.
            ErrorInfoEnum errCode = tool.mvpIntersection(this, regSrc2, ref symmDiff);
            MvpAPI.ErrorMessage(errCode);
            return symmDiff;
        }

        /// <summary>
        /// 生成一个由左上点位置和右下点位置矩形构成的区域对象（图像空间）默认架构此方法 不建议进行修改
        /// </summary>
        /// <param name="row1">返回区域左上角行坐标 </param>
        /// <param name="column1">返回区域左上角列坐标 </param>
        /// <param name="row2">返回区域右下角行坐标 </param>
        /// <param name="column2">返回区域右下角列坐标 </param>
        public void MvpGenRectangle1(double[] row1, double[] column1, double[] row2, double[] column2)
        {
            //框数组为0
            if (row1 == null || column1 == null || row2 == null || column2 == null)
            {
                // Null arrays are reported, but the method does not return, so a null array then
                // fails at its Length access below unless ErrorMessage throws.
                MvpAPI.ErrorMessage(ErrorInfoEnum.MVP_REG_INPOINTER);
            }
            //框数组长度0
            if (row1.Length < 1 || column1.Length < 1 || row2.Length < 1 || column2.Length < 1)
            {
                MvpAPI.ErrorMessage(ErrorInfoEnum.MVP_REG_INPOINTER);
            }
            MvpRegions regDst = new MvpRegions();
            //新建数组放入参数
            int[] rowArray1 = new int[row1.Length], columnArray1 = new int[row1.Length];
            int[] rowArray2 = new int[row1.Length], columnArray2 = new int[row1.Length];
            ErrorInfoEnum errCode;
            for (int i = 0; i < row1.Length; i++)
            {
                // Casting to int truncates toward zero: 3.9 becomes 3 and -0.5 becomes 0.
                rowArray1[i] = (int)row1[i];
                columnArray1[i] = (int)column1[i];
                rowArray2[i] = (int)row2[i];
                columnArray2[i] = (int)column2[i];
            }
            errCode = tool.mvpGenRectangle1(ref regDst, rowArray1, columnArray1, rowArray2, columnArray2);
            MvpAPI.ErrorMessage(errCode);
            // The generated rectangles replace whatever this instance held before; updateRegion
            // releases the old data and takes over regDst's pointer.
            updateRegion(regDst);
        }

        /// <summary>
        /// 生成一个给定多边形顶点坐标的多边形区域
        /// </summary>
        /// <param name="rows">总多边形行坐标 </param>
        /// <param name="columns">总多边形列坐标 </param>
        public void MvpGenRegionPolygonFilled(double[] rows, double[] columns)
        {
            // There are no argument checks: rows sets the vertex count, a shorter columns throws
            // in the loop, and empty arrays fail at rowArray[0] further down.
            float[] rowArray = new float[rows.Length], columnArray = new float[rows.Length];
            for (int i = 0; i < rows.Length; i++)
            {
                rowArray[i] = (float)rows[i];
                columnArray[i] = (float)columns[i];
            }
            // Unlike the other generators, this builds straight into a fresh native struct rather
            // than a temporary MvpRegions, so the old data has to be released first here.
            ResetRegion(this);
            MvpRegionStruct regionStruct = new MvpRegionStruct();
            int errCode = RegionApi.mvpCreateEmptyRegion(ref regionStruct);
            MvpAPI.ErrorMessage(errCode);
            // Passing ref to element 0 hands the native code the start of each float array, with
            // rows.Length as the vertex count; three vertices describe a filled triangle.
            errCode = RegionApi.mvpGenRegionPolygonFilled(ref regionStruct, ref rowArray[0],
                ref columnArray[0], rows.Length);
            MvpAPI.ErrorMessage(errCode);
            // Update only copies struct fields, which is why the release above has to come before
            // it.
            Update(regionStruct);
        }

        /// <summary>
        /// 生成一个由左上点位置和右下点位置矩形构成的区域对象（图像空间）默认架构此方法 不建议进行修改
        /// </summary>
        /// <param name="row1">返回区域左上角行坐标 </param>
        /// <param name="column1">返回区域左上角列坐标 </param>
        /// <param name="row2">返回区域右下角行坐标 </param>
        /// <param name="column2">返回区域右下角列坐标 </param>
        public void MvpGenRectangle1(double row1, double column1, double row2, double column2) {
            double[] row_1 = new double[] { row1 };
            double[] column_1 = new double[] { column1 };
            double[] row_2 = new double[] { row2 };
            double[] column_2 = new double[] { column2 };
            MvpGenRectangle1(row_1, column_1, row_2, column_2);
        }
        /// <summary>
        /// 更新区域相关信息 最常用的一个方法
        /// <para>置区域空指针,必要的话释放区域内存空间 ，更新当前输入区域的指针，区域的数量和预留值</para>
        /// </summary>
        /// <param name="regDst">区域 </param>
        private void updateRegion(MvpRegions regDst)
        {
            // Order matters: the old data is released before the pointer is overwritten, or it
            // could no longer be reached. Zeroing regDst's pointer afterwards moves ownership
            // here, so regDst's Dispose or finalizer finds nothing to free and cannot release the
            // data this instance now holds.
            this.ResetRegion(this);
            this.RawDataPtr = regDst.RawDataPtr;
            this.nRegions = regDst.nRegions;
            this.reserved = regDst.reserved;
            regDst.RawDataPtr = IntPtr.Zero;
        }

        /// <summary>
        /// 输入区域边界
        /// </summary>
        /// <param name="rows">输出由输入区域边界的所有矩形边界的MvpRegions</param>
        /// <param name="columns">输出由输入区域边界的所有矩形边界的MvpRegions</param>
        public void MvpGetRegionContour(out int[] rows, out int[] columns)
        {
            // Coordinates come back as short and are widened to int; the loop indexes both arrays
            // with the row count, so columnArray must be at least as long as rowArray.
            rows = new int[0];
            columns = new int[0];
            short[] rowArray = new short[0], columnArray = new short[0];
            ErrorInfoEnum errCode = tool.mvpGetRegionContour(this, ref rowArray, ref columnArray);
            MvpAPI.ErrorMessage(errCode);
            if (rowArray.Length != 0)
            {
                rows = new int[rowArray.Length];
                columns = new int[rowArray.Length];
                for (int i = 0; i < rowArray.Length; i++)
                {
                    rows[i] = rowArray[i];
                    columns[i] = columnArray[i];
                }
            }
        }

        /// <summary>
        /// 生成每行的输入像素区域
        /// <para>从三个元组行，column_begin和column_end中获取多个区域，这些区域由行和列结束限定，</para>
        /// <para>获取多个区域，在两个坐标列中带有起始和结束</para>
        /// </summary>
        /// <param name="row">输入区域行坐标(数组形式)，左上为原点计数 </param>
        /// <param name="columnBegin">输入区域指定行的列开始坐标(数组形式)，左上为原点计数(小数表示) </param>
        /// <param name="columnEnd">输入区域指定行的列结束坐标(数组形式),左上为原点计数</param>
        public void MvpGenRegionRuns(int[] row, int[] columnBegin, int[] columnEnd)
        {
            // The runs are parallel arrays: entry i covers row[i] from columnBegin[i] to
            // columnEnd[i], so (5, 10, 14) is one run on row 5 spanning columns 10 to 14.
            if (row == null || columnBegin == null || columnEnd == null || row.Length < 1 || columnBegin.Length < 1 || columnEnd.Length < 1)
            {
                MvpAPI.ErrorMessage(ErrorInfoEnum.MVP_REG_INPOINTER);
            }
            MvpRegions regDst = new MvpRegions();
            short[] rowArray = null, columnBeginArray = null, columnEndArray = null;
            //数组定义
            if (row != null && row.Length != 0)
            {
                rowArray = new short[row.Length];
                columnBeginArray = new short[row.Length];
                columnEndArray = new short[row.Length];
                for (int i = 0; i < row.Length; i++)
                {
                    // Each value is narrowed to Int16, so coordinates past 32767 wrap negative;
                    // columnBegin and columnEnd must be at least as long as row.
                    rowArray[i] = (Int16)row[i];
                    columnBeginArray[i] = (Int16)columnBegin[i];
                    columnEndArray[i] = (Int16)columnEnd[i];
                }
            }
            ErrorInfoEnum errCode = tool.mvpGenRegionRuns(ref regDst, rowArray, columnBeginArray, columnEndArray);
            MvpAPI.ErrorMessage(errCode);
            //更新区域
            updateRegion(regDst);
        }

        /// <summary>
        /// Single-run form: builds one-element short arrays from the three values and replaces this
        /// instance's data with that one run, without the checks of the array overload.
        /// </summary>
        public void MvpGenRegionRuns(int row, int columnBegin, int columnEnd)
        {
            MvpRegions regDst = new MvpRegions();
            short[] rowArray = new short[0], columnBeginArray = new short[0], columnEndArray = new short[0];
            rowArray = new short[1];
            columnBeginArray = new short[1];
            columnEndArray = new short[1];
            for (int i = 0; i < 1; i++)
            {
                rowArray[i] = (Int16)row;
                columnBeginArray[i] = (Int16)columnBegin;
                columnEndArray[i] = (Int16)columnEnd;
            }
            ErrorInfoEnum errCode = tool.mvpGenRegionRuns(ref regDst, rowArray, columnBeginArray, columnEndArray);
            MvpAPI.ErrorMessage(errCode);
            //更新区域
            updateRegion(regDst);
        }

        /// <summary>
        /// 返回区域的行，列的范围
        /// </summary>
        /// <param name="row">输出区域行坐标，左上为原点计数 </param>
        /// <param name="columnBegin">输出指定行的列开始坐标，左上为原点计数 </param>
        /// <param name="columnEnd">输出指定行的列结束坐标，左上为原点计数</param>
        public void MvpGetRegionRuns(out int[] row, out int[] columnBegin, out int[] columnEnd)
        {
            short[] rowArray = new short[0], columnBeginArray = new short[0], columnEndArray = new short[0];
            row = new int[0];
            columnBegin = new int[0];
            columnEnd = new int[0];
            // Runs come back as short and are widened into three parallel int arrays; a null or
            // empty native result leaves the empty arrays set just above.
            ErrorInfoEnum errCode = tool.mvpGetRegionRuns(this, ref rowArray, ref columnBeginArray, ref columnEndArray);
            MvpAPI.ErrorMessage(errCode);
            //数组赋值
            if (rowArray != null && rowArray.Length != 0)
            {
                row = new int[rowArray.Length];
                columnBegin = new int[rowArray.Length];
                columnEnd = new int[rowArray.Length];
                for (int i = 0; i < rowArray.Length; i++)
                {
                    row[i] = rowArray[i];
                    columnBegin[i] = columnBeginArray[i];
                    columnEnd[i] = columnEndArray[i];
                }
            }
        }

        /// <summary>
        /// 计算完全包含输入对象的最小外接矩形
        /// </summary>
        /// <param name="row">输出区域左上角行坐标(小数表示) </param>
        /// <param name="column">输出区域左上角列坐标(小数表示) </param>
        /// <param name="phi">输出矩形外接角度</param>
        /// <param name="length1">输出矩形长边的一半</param>
        /// <param name="length2">输出矩形短边的一半</param>
        public void MvpSmallestRectangle2(out double[] row, out double[] column, out double[] phi,
            out double[] length1, out double[] length2)
        {
            // Outputs start as empty arrays, so a call that yields nothing leaves no nulls for the
            // caller.
            row = new double[0];
            column = new double[0];
            phi = new double[0];
            length1 = new double[0];
            length2 = new double[0];
            ErrorInfoEnum errCode = tool.mvpSmallestRectangle2(this, ref row, ref column,
                ref phi, ref length1, ref length2);
            MvpAPI.ErrorMessage(errCode);
        }

        /// <summary>
        /// 以矩形头部构造一个MvpRegions对象 
        /// <para>以矩形的中心点位置和长宽角度构造</para>
        /// </summary>
        /// <param name="row">中心行坐标(数组形式) </param>
        /// <param name="column">中心列坐标(数组形式) </param>
        /// <param name="phi">长宽角度(数组形式)</param>
        /// <param name="length1">矩形长边长度 </param>
        /// <param name="length2">矩形短边长度 </param>
        public MvpRegions(double[] row, double[] column, double[] phi, double[] length1, double[] length2)
        {
            // Each index across the five arrays describes one rotated rectangle, and the arrays
            // reach the generator without any checks.
            MvpGenRectangle2(row, column, phi, length1, length2);
        }

        /// <summary>
        /// 以矩形头部构造一个MvpRegions对象 
        /// <para>以矩形的中心点位置和长宽角度构造</para>
        /// </summary>
        /// <param name="row">中心行坐标 </param>
        /// <param name="column">中心列坐标</param>
        /// <param name="phi">长宽角度 </param>
        /// <param name="length1">矩形长边长度 </param>
        /// <param name="length2">矩形短边长度 </param>
        public MvpRegions(double row, double column, double phi, double length1, double length2)
        {
            // The scalars are wrapped without truncation, unlike the corner-based and circle
            // constructors that take single values.
            double[] rowArray = { row };
            double[] columnArray = { column };
            double[] phiArray = { phi };
            double[] length1Array = { length1 };
            double[] length2Array = { length2 };
            MvpGenRectangle2(rowArray, columnArray, phiArray, length1Array, length2Array);
        }

        /// <summary>
        /// 生成区域内包含中心点位置输入框角度长度(修补原方法传参数组)
        /// <para>区域内有多个中心和矩形</para>
        /// <para>新区域仅包含参数的中心位置和长度</para>
        /// </summary>
        /// <param name="row">左上角行坐标(数组形式) </param>
        /// <param name="column">左上角列坐标(数组形式)</param>
        /// <param name="phi">角度(数组形式)</param>
        /// <param name="length1">矩形长边长度 </param>
        /// <param name="length2">矩形短边长度 </param>
        public void MvpGenRectangle2(double[] row, double[] column, double[] phi, double[] length1 ,double[] length2)
        {
            // No null or length checks happen before the native call; the result replaces this
            // instance's data through updateRegion.
            MvpRegions regDst = new MvpRegions();
            ErrorInfoEnum errCode = tool.mvpGenRectangle2(ref regDst, row, column, phi, length1 , length2);
            MvpAPI.ErrorMessage(errCode);
            updateRegion(regDst);
        }

        /// <summary>
        /// 生成区域内包含中心点位置输入框角度长度(修补原方法传参数组)
        /// <para>区域内有多个中心和矩形</para>
        /// <para>新区域仅包含最后一个参数的中心位置和长度</para>
        /// </summary>
        /// <param name="row">左上角行坐标(数组形式) </param>
        /// <param name="column">左上角列坐标(数组形式)</param>
        /// <param name="phi">角度(数组形式)</param>
        /// <param name="length1">矩形长边长度 </param>
        /// <param name="length2">矩形短边长度 </param>
        public void MvpGenRectangle2(double row, double column, double phi, double length1, double length2)
        {
            // Works like the array overload once each scalar sits in a one-element array.
            double[] rowArray = { row };
            double[] columnArray = { column };
            double[] phiArray = { phi };
            double[] length1Array = { length1 };
            double[] length2Array = { length2 };
            MvpRegions regDst = new MvpRegions();
            ErrorInfoEnum errCode = tool.mvpGenRectangle2(ref regDst, rowArray, columnArray, phiArray, length1Array, length2Array);
            MvpAPI.ErrorMessage(errCode);
            updateRegion(regDst);
        }

        /// <summary>
        /// 对两个区域做差集运算 (除去第二区域的区域)
        /// </summary>
        /// <param name="sub">作为输入的相减区域</param>
        /// <returns>剩下区域(主区域-输入区域=剩余区域)</returns>
        public MvpRegions MvpDifference(MvpRegions sub)
        {
            MvpRegions regDst = new MvpRegions();
            // Operand order matters: the result is this minus sub, and both inputs stay as they
            // were.
            ErrorInfoEnum errCode = tool.mvpDifference(this, sub, ref regDst);
            MvpAPI.ErrorMessage(errCode);
            return regDst;
        }

        /// <summary>
        /// 选择一个输入区域的区域
        /// </summary>
        /// <param name="index">请求区域数组下标 </param>
        /// <returns>输出区域</returns>
        public MvpRegions MvpSelectRegion(int[] index)
        {
            MvpRegions regDst = new MvpRegions();
            // index.Length is used as the count, so a null index throws NullReferenceException
            // before the native call.
            ErrorInfoEnum errCode = tool.mvpSelectRegion(this, ref regDst, index, index.Length);
            MvpAPI.ErrorMessage(errCode);
            return regDst;
        }
        /// <summary>
        /// 用灰度值对图像区域着色填充（只针对结构体当前实例）
        /// <para>将获得区域的灰度值复制到图像中，图片可以有多个通道。因此，方法添加三种灰度值，对应于输入图像中的通道数</para>
        /// </summary>
        /// <param name="image">图像(用于赋值结果图像信息)  </param>
        /// <param name="grayval">灰度值 </param>
        /// <param name="type">填充模式 </param>
        public void OverpaintRegion(MvpImage image, int grayval, ERegionFillType type)
        {
            // Writes into the given image through its native struct instead of returning a new
            // image, so the caller's image is changed in place.
            MvpRegionStruct regSrc1 = this.GetRegionStruct();
            // A null image, or one without pixel data, is reported as MVP_REG_INLENTHERR. An image
            // object with no pixel data still goes on to the native call, while a null image skips
            // it.
            if (null == image || image.imageData == IntPtr.Zero)
            {
                MvpAPI.ErrorMessage(ErrorInfoEnum.MVP_REG_INLENTHERR);
            }
            if (null != image)
            {
                MvpImageStruct imageSrc = image.GetImageStruct();
                // The single gray value is copied to unmanaged memory for the call, with count 1,
                // and freed right afterwards, so the native side must not keep the pointer.
                IntPtr gray = MarshalTool.MarshalStructureToPtr(grayval);
                int errCode = RegionApi.mvpOverpaintRegion(ref imageSrc, ref regSrc1, gray, 1, (int)type);
                Marshal.FreeHGlobal(gray);
                MvpAPI.ErrorMessage(errCode);
            }
        }
        /// <summary>
        /// 用灰度值对图像区域着色填充（只针对结构体当前实例）
        ///  <para>将获得区域的灰度值复制到图像中，图片可以有多个通道。因此，方法添加三种灰度值，对应于输入图像中的通道数</para>
        /// </summary>
        /// <param name="image">图像(用于赋值结果图像信息) </param>
        /// <param name="grayval">灰度值 </param>
        /// <param name="type">填充模式 </param>
        public void OverpaintRegion(MvpImage image, int[] grayval, ERegionFillType type)
        {
            MvpRegionStruct regSrc1 = this.GetRegionStruct();
            // A null image or a null gray array makes this a no-op, with nothing reported.
            if (null != image && null != grayval)
            {
                MvpImageStruct imageSrc = image.GetImageStruct();
                // All values are marshalled as one block, and grayval.Length tells the native side
                // how many there are, for example { 255, 0, 0 } for a three-channel image.
                IntPtr gray = MarshalTool.MarshalStructArrayToPtr(grayval, grayval.Length);
                int errCode = RegionApi.mvpOverpaintRegion(ref imageSrc, ref regSrc1, gray, grayval.Length, (int)type);
                Marshal.FreeHGlobal(gray);
                MvpAPI.ErrorMessage(errCode);
            }
        }
        /// <summary>
        /// 用灰度值对图像区域着色填充 （老版本的重载 无使用）
        /// </summary>
        /// <param name="image">图像(用于赋值结果图像信息) </param>
        /// <param name="grayval">灰度值 </param>
        /// <param name="type">填充模式 </param>
        public void MvpOverpaintRegion(MvpImage image, int grayval, ERegionFillType type)
        {
            // Same steps as OverpaintRegion with a single gray value, but without the pixel-data
            // check.
            MvpRegionStruct regSrc1 = this.GetRegionStruct();
            if (null != image)
            {
                MvpImageStruct imageSrc = image.GetImageStruct();
                IntPtr gray = MarshalTool.MarshalStructureToPtr(grayval);
                int errCode = RegionApi.mvpOverpaintRegion(ref imageSrc, ref regSrc1, gray, 1, (int)type);
                Marshal.FreeHGlobal(gray);
                MvpAPI.ErrorMessage(errCode);
            }
        }
        /// <summary>
        /// 用灰度值对图像区域着色填充 （老版本的重载 无使用）
        /// </summary>
        /// <param name="image">图像(用于赋值结果图像信息) </param>
        /// <param name="grayval">灰度值 </param>
        /// <param name="type">填充模式 </param>
        public void MvpOverpaintRegion(MvpImage image, int[] grayval, ERegionFillType type)
        {
            MvpRegionStruct regSrc1 = this.GetRegionStruct();
            // Unlike OverpaintRegion, grayval is not checked here, so a null array throws at
            // grayval.Length.
            if (null != image)
            {
                MvpImageStruct imageSrc = image.GetImageStruct();
                IntPtr gray = MarshalTool.MarshalStructArrayToPtr(grayval, grayval.Length);
                int errCode = RegionApi.mvpOverpaintRegion(ref imageSrc, ref regSrc1, gray, grayval.Length, (int)type);
                Marshal.FreeHGlobal(gray);
                MvpAPI.ErrorMessage(errCode);
            }
        }

        /// <summary>
        /// 不推荐调用此方法 可直接将结构体实例赋值给c#区域结构进行使用
        /// <para>选择输入区域的区域(已不建议使用 老版本方法)</para>
        /// </summary>
        /// <returns>输出区域</returns>
        [Obsolete("不推荐使用该接口")]
        public MvpRegions MvpSelectRegion(int[] index, int num)
        {
            // The count comes from num rather than from index.Length.
            MvpRegions regDst = new MvpRegions();
            ErrorInfoEnum errCode = tool.mvpSelectRegion(this, ref regDst, index, num);
            MvpAPI.ErrorMessage(errCode);
            return regDst;
        }

        /// <summary>
        /// 不推荐调用此方法 可直接将结构体实例赋值给c#区域结构进行使用
        /// <para>选择输入区域的区域(已不建议使用 老版本方法)</para>
        /// </summary>
        /// <returns>输出区域</returns>
        public MvpRegions MvpSelectRegion(int index)
        {
            MvpRegions regDst = new MvpRegions();
            // A single index is wrapped in a one-element array with count 1.
            int[] indexArray = { index };
            ErrorInfoEnum errCode = tool.mvpSelectRegion(this, ref regDst, indexArray, 1);
            MvpAPI.ErrorMessage(errCode);
            return regDst;
        }

        /// <summary>
        /// 对区域进行特定的形状转换
        /// </summary>
        /// <param name="type">转换类型 </param>
        /// <returns>输出区域</returns>
        public MvpRegions MvpShapeTrans(ERegionShapeType type)
        {
            MvpRegions regDst = new MvpRegions();
            // type selects the transformation; the result is a new region and this instance is
            // left as it was.
            ErrorInfoEnum errCode = tool.mvpShapeTrans(this, ref regDst, type);
            MvpAPI.ErrorMessage(errCode);
            return regDst;
        }

        /// <summary>
        /// 用最小的对象填充区域的洞
        /// </summary>
        /// <returns>填充后的区域</returns>
        public MvpRegions MvpFillUp()
        {
            MvpRegions regDst = new MvpRegions();
            // The filled result is a separate region; this instance keeps its holes.
            ErrorInfoEnum errCode = tool.mvpFillUp(this, ref regDst);
            MvpAPI.ErrorMessage(errCode);
            return regDst;
        }

        /// <summary>
        /// 用特定属性填充区域的洞
        /// </summary>
        /// <param name="feature">区域特征 </param>
        /// <param name="min">最小值 </param>
        /// <param name="max">最大值 </param>
        /// <returns>填充后的区域</returns>
        public MvpRegions MvpFillUpShape(ERegionType feature, double min, double max)
        {
            MvpRegions regDst = new MvpRegions();
            // feature, min and max decide which holes get filled, and min and max reach the tool
            // as double.
            ErrorInfoEnum errCode = tool.mvpFillUpShape(this, ref regDst, feature, min, max);
            MvpAPI.ErrorMessage(errCode);
            return regDst;
        }

        /// <summary>
        /// 分拣输入区域的输入区域
        /// </summary>
        /// <param name="sortMode">分拣模式 </param>
        /// <param name="isorder">上升、下降 </param>
        /// <param name="isCol">列优先、行优先 </param>
        /// <returns>分拣后的结果</returns>
        public MvpRegions MvpSortRegion(ERegionSortType sortMode, bool isorder, bool isCol)
        {
            MvpRegions regDst = new MvpRegions();
            // isorder and isCol go through as booleans, one for the direction and one for
            // row-first or column-first order.
            ErrorInfoEnum errCode = tool.mvpSortRegion(this, ref regDst, sortMode,
                isorder, isCol);
            MvpAPI.ErrorMessage(errCode);
            return regDst;
        }

        /// <summary>
        /// 划分输入区域到矩形中
        /// </summary>
        /// <param name="width">输出矩形宽度 </param>
        /// <param name="height">输出矩形高度</param>
        /// <returns>划分后的区域</returns>
        public MvpRegions MvpPartitionRectangle(double width, double height)
        {
            MvpRegions regDst = new MvpRegions();
            // width and height reach the tool as double, without narrowing.
            ErrorInfoEnum errCode = tool.mvpPartitionRectangle(this, ref regDst, width, height);
            MvpAPI.ErrorMessage(errCode);
            return regDst;
        }

        /// <summary>
        /// 用两个二维仿射变换矩阵输入区域的输入区域
        /// </summary>
        /// <param name="homMat">仿射矩阵 </param>
        /// <param name="interpolation">插值模式 </param>
        /// <returns>仿射后的结果</returns>
        public MvpRegions MvpAffineTransRegion(MvpHomMat homMat, EMvpInterType interpolation)
        {
            // MVP_INTERPOLATION_CONSTANT is never passed on: it is replaced by bilinear before the
            // call, so a request for it gets bilinear results.
            if (interpolation == EMvpInterType.MVP_INTERPOLATION_CONSTANT)
            {
                interpolation = EMvpInterType.MVP_INTERPOLATION_BILINEAR;
            }
            MvpRegions regDst = new MvpRegions();
            ErrorInfoEnum errCode = tool.mvpAffineTransRegion(this, ref regDst,
                homMat, interpolation);
            MvpAPI.ErrorMessage(errCode);
            return regDst;
        }

        /// <summary>
        /// 放大或缩小区域(可使用小数)
        /// </summary>
        /// <param name="scaleWidth">宽度尺度 </param>
        /// <param name="scaleHeight">高度尺度 </param>
        /// <returns>缩放后的结果</returns>
        public MvpRegions MvpZoomRegion(double scaleWidth, double scaleHeight)
        {
            MvpRegions regDst = new MvpRegions();
            // Scale factors are narrowed to float: 0.5 stays exact, while 1.1 becomes about
            // 1.10000002.
            ErrorInfoEnum errCode = tool.mvpZoomRegion(this, ref regDst, (float)scaleWidth, (float)scaleHeight);
            MvpAPI.ErrorMessage(errCode);
            return regDst;
        }

        /// <summary>
        /// 输入区域边界
        /// </summary>
        /// <param name="rows">凸区域的行坐标 </param>
        /// <param name="columns">凸区域的列坐标 </param>
        public void MvpGetRegionConvex(out int[] rows, out int[] columns)
        {
            rows = new int[0];
            columns = new int[0];
            // Here the native arrays start as null, and numOut rather than any array length
            // decides how many points are copied; numOut = 0 leaves rows and columns empty.
            short[] rowArray = null, columnArray = null;
            int numOut = 0;
            ErrorInfoEnum errCode = tool.mvpGetRegionConvex(this, ref rowArray, ref columnArray, ref numOut);
            MvpAPI.ErrorMessage(errCode);
            if (numOut != 0)
            {
                rows = new int[numOut];
                columns = new int[numOut];
                for (int i = 0; i < rows.Length; i++)
                {
                    rows[i] = rowArray[i];
                    columns[i] = columnArray[i];
                }
            }
        }

        /// <summary>
        /// 获取区域多边形边界
        /// </summary>
        /// <param name="tolerance">公差用于近似多边形的最大距离（以像素为单位） </param>
        /// <param name="rows">输出区域的行坐标 </param>
        /// <param name="columns">输出区域的列坐标</param>
        public void MvpGetRegionPolygon(double tolerance, out int[] rows, out int[] columns)
        {
            rows = new int[0];
            columns = new int[0];
            // tolerance goes through unchanged, and the tool fills the int out arrays directly
            // without a short conversion.
            ErrorInfoEnum errCode = tool.mvpGetRegionPolygon(this, tolerance, ref rows, ref columns);
            MvpAPI.ErrorMessage(errCode);
        }

        /// <summary>
        /// 输入区域的孔的断开连接区域
        /// <para>区域的连通性指区域在内部相连，并且没有将图像分割为多个连接的部分.输入区域由获得孔的错位区域取代，该函数不修改原始输入区域，而是将输入区域复制到</para>
        /// </summary>
        /// <param name="numHoles">区域孔数 </param>
        /// <returns>包含区域中孔位置的结果区域元组</returns>
        public int[] MvpConnectAndHoles(out int[] numHoles)
        {
            int[] regionsConnected = new int[0];
            numHoles = new int[0];
            // The returned array and numHoles are both filled by the same native call.
            ErrorInfoEnum errCode = tool.mvpConnectAndHoles(this, ref regionsConnected, ref numHoles);
            MvpAPI.ErrorMessage(errCode);
            return regionsConnected;
        }

        /// <summary>
        /// 光栅化生成一个区域
        /// <para>光栅化生成一个区域,即矩形区域(标签),图像内不与区域相交的像素值为0，与区域相交的像素值为区域Id+1作为标签</para>
        /// </summary>
        /// <param name="type">输入的标签图像的像素类型</param>
        /// <param name="width">输出的区域的光栅化结果的宽度 </param>
        /// <param name="height">输出的区域的光栅化结果的高度 </param>
        /// <returns>输出的区域光栅化后的结果</returns>
        public MvpImage MvpRegionToLabel(EMvpImgDataType type, int width, int height)
        {
            MvpImage labelImg = new MvpImage();
            // type, width and height define the new label image that is returned.
            ErrorInfoEnum errCode = tool.mvpRegionToLabel(this, ref labelImg, type, width, height);
            MvpAPI.ErrorMessage(errCode);
            return labelImg;
        }

        /// <summary>
        /// 将区域像素数据转换为图像坐标(类似AreaCenters)
        /// </summary>
        /// <param name="rows">输出图像的行坐标 </param>
        /// <param name="columns">输出图像的列坐标 </param>
        public void MvpGetRegionPoints(out int[] rows, out int[] columns)
        {
            rows = new int[0];
            columns = new int[0];
            short[] rowsArray = new short[0];
            short[] columnArray = new short[0];
            ErrorInfoEnum errCode = tool.mvpGetRegionPoints(this, ref rowsArray, ref columnArray);
            MvpAPI.ErrorMessage(errCode);
            // A null native result leaves the empty arrays. Otherwise rows and columns are sized
            // separately but filled in one loop over the row count.
            if (rowsArray != null)
            {
                rows = new int[rowsArray.Length];
                columns = new int[columnArray.Length];
                for (int i = 0; i < rowsArray.Length; i++)
                {
                    rows[i] = rowsArray[i];
                    columns[i] = columnArray[i];
                }
            }
        }

        /// <summary>
        /// 直接创建一个区域，其中包含一系列行和列坐标
        /// <para>rows和columns的元组长度必须相等 新区域只包含参数设置的区域</para>
        /// </summary>
        /// <param name="rows">区域的行坐标 </param>
        /// <param name="columns">区域的列坐标 </param>
        public void MvpGenRegionPoints(int[] rows, int[] columns)
        {
            MvpRegions regDst = new MvpRegions();
            // Empty or null input is reported as MVP_REG_INLENTHERR; the temporary region above is
            // created first in any case.
            if (rows == null || rows.Length < 1 || columns == null || columns.Length < 1)
            {
                MvpAPI.ErrorMessage(ErrorInfoEnum.MVP_REG_INLENTHERR);
            }
            // rows sets the point count, and coordinates narrow to short, so 70000 wraps to 4464.
            short[] rowArray = new short[rows.Length];
            short[] columnArray = new short[rows.Length];
            for (int i = 0; i < rows.Length; i++)
            {
                rowArray[i] = (short)rows[i];
                columnArray[i] = (short)columns[i];
            }
            ErrorInfoEnum errCode = tool.mvpGenRegionPoints(ref regDst, rowArray, columnArray);
            MvpAPI.ErrorMessage(errCode);
            updateRegion(regDst);
        }

        /// <summary>
        /// 检查指定的点是否在此区域中
        /// <para>多个点返回多个结果 结果为大于-1是点在区域内 小于-1点为区域边缘或超出区域</para>
        /// </summary>
        /// <param name="row">检验点的行坐标 </param>
        /// <param name="column">检验点的列坐标 </param>
        /// <returns>检验结果</returns>
        public int MvpTestRegionPoint(int[] row, int[] column)
        {
            // Empty or null input is reported. The first elements are then passed by ref with
            // row.Length as the count, and a single int comes back through errInfo, however many
            // points there are.
            if (row == null || row.Length < 1 || column == null || column.Length < 1)
            {
                MvpAPI.ErrorMessage(ErrorInfoEnum.MVP_REG_INLENTHERR);
            }
            // errInfo starts at -1, which is what the caller sees if the native call does not
            // write it.
            int errInfo = -1;
            MvpRegionStruct regSrc = this.GetRegionStruct();
            int errCode = RegionApi.mvpTestRegionPoint(ref regSrc, ref row[0], ref column[0], row.Length, ref errInfo);
            MvpAPI.ErrorMessage(errCode);
            return errInfo;
        }

        /// <summary>
        /// 检查指定的点是否在此区域中
        /// <para>单个点返回结果 结果为大于-1是点在区域内 小于-1点为区域边缘或超出区域</para>
        /// </summary>
        /// <param name="row">检验点的行坐标 </param>
        /// <param name="column">检验点的列坐标 </param>
        /// <returns>检验结果</returns>
        public int MvpTestRegionPoint(int row, int column)
        {
            int errInfo = -1;
            MvpRegionStruct regSrc = this.GetRegionStruct();
            // row and column are value parameters, so passing them by ref lets the native call
            // read them as one-element arrays without touching the caller's variables.
            int errCode = RegionApi.mvpTestRegionPoint(ref regSrc, ref row, ref column, 1, ref errInfo);
            MvpAPI.ErrorMessage(errCode);
            return errInfo;
        }

        /// <summary>
        /// 计算内包含对象的最大矩形
        /// </summary>
        /// <param name="row1">返回最大包含矩形区域左上角行坐标 </param>
        /// <param name="column1">返回最大包含矩形区域左上角列坐标 </param>
        /// <param name="row2">返回最大包含矩形区域右下角行坐标 </param>
        /// <param name="column2">返回最大包含矩形区域右下角列坐标 </param>
        public void MvpInnerRectangle1(out int[] row1, out int[] column1, out int[] row2, out int[] column2)
        {
            row1 = new int[0];
            column1 = new int[0];
            row2 = new int[0];
            column2 = new int[0];
            // Outputs start empty, so a call that yields nothing returns zero-length arrays.
            ErrorInfoEnum errCode = tool.mvpInnerRectangle1(this, ref row1, ref column1,
                ref row2, ref column2);
            MvpAPI.ErrorMessage(errCode);
        }

        /// <summary>
        /// 确定输入区域的多个区域的区域(总区域)的周长
        /// </summary>
        /// <returns>区域总长(多个区域结果) </returns>
        public double[] MvpContlength()
        {
            double[] dst = new double[0];
            float[] circularity = new float[0];
            // The native lengths arrive as float in the local named circularity and are widened to
            // double one by one.
            ErrorInfoEnum errCode = tool.mvpContlength(this, ref circularity);
            MvpAPI.ErrorMessage(errCode);
            // This checks for null rather than zero length, unlike MvpCircularity; an empty native
            // result gives an empty array either way.
            if (circularity != null)
            {
                dst = new double[circularity.Length];
                for (int i = 0; i < circularity.Length; i++)
                {
                    dst[i] = circularity[i];
                }
            }
            return dst;
        }

        /// <summary>
        /// 确定输入情报的区域的紧密度
        /// </summary>
        /// <returns>输出区域的紧凑度值</returns>
        public double[] MvpCompactness()
        {
            double[] dst = new double[0];
            float[] compactness = new float[0];
            // Float compactness values are widened to double one entry at a time.
            ErrorInfoEnum errCode = tool.mvpCompactness(this, ref compactness);
            MvpAPI.ErrorMessage(errCode);
            if (compactness != null)
            {
                dst = new double[compactness.Length];
                for (int i = 0; i < compactness.Length; i++)
                {
                    dst[i] = compactness[i];
                }
            }
            return dst;
        }

        /// <summary>
        /// 返回输入区域的凸度并定义为区域与其凸包之间的面积比
        /// <para>函数用于计算区域在输入参数对象区域中的凸度，与其凸包面积最小的面积之比的比值</para>
        /// </summary>
        /// <returns>输出输入对象的凸度</returns>
        public double[] MvpConvexity()
        {
            double[] dst = new double[0];
            float[] convexity = new float[0];
            // Float convexity values are widened to double; a null native result leaves the empty
            // array.
            ErrorInfoEnum errCode = tool.mvpConvexity(this, ref convexity);
            MvpAPI.ErrorMessage(errCode);
            if (convexity != null)
            {
                dst = new double[convexity.Length];
                for (int i = 0; i < convexity.Length; i++)
                {
                    dst[i] = convexity[i];
                }
            }
            return dst;
        }

        /// <summary>
        /// 用2阶矩计算输入区域的轴M20,M02
        /// </summary>
        /// <param name="m20">输出输入区域的二分之一的长度</param>
        /// <param name="m02">输出输入区域的二分之一的宽度</param>
        /// <param name="ia">输出惯性矩I1 一般用于旋转时对M20M02的辅助值</param>
        /// <param name="ib">输出惯性矩I2 一般用于旋转时对M20M02的辅助值</param>
        /// <returns>输出输入区域的区域</returns>
        public double[] MvpMomentsRegion2nd(out double[] m20, out double[] m02, out double[] ia, out double[] ib)
        {
            double[] Area = new double[0];
            m20 = new double[0];
            m02 = new double[0];
            ia = new double[0];
            ib = new double[0];
            // The tool fills five parallel arrays; the one returned is the first, named Area, and
            // the four moments leave through the out parameters.
            ErrorInfoEnum errCode = tool.mvpMomentsRegion2nd(this, ref Area,
                ref m20, ref m02, ref ia, ref ib);
            MvpAPI.ErrorMessage(errCode);
            return Area;
        }

        /// <summary>
        /// 用2阶矩计算区域的轴M20,M02和方位角的长度，相对于不变性到旋转
        /// <para>将具有相同面积的椭圆的方位角，轴和高度计算为输入区域，请注意，使用在Selectshape中计算的绝对标准化为1的轴长会导致不均匀的旋转属性</para>
        /// </summary>
        /// <param name="m20">输出输入区域的半个长轴(不变性特征值)</param>
        /// <param name="m02">输出输入区域的半个短轴(不变性特征值</param>
        /// <returns>输出输入区域的区域(不变性特征值) </returns>
        public double[] MvpMomentsRegion2ndInvar(out double[] m20, out double[] m02)
        {
            double[] Area = new double[0];
            m20 = new double[0];
            m02 = new double[0];
            // Area is returned, and m20 and m02 from the same native call leave through the out
            // parameters.
            ErrorInfoEnum errCode = tool.mvpMomentsRegion2ndInvar(this, ref Area,
                ref m20, ref m02);
            MvpAPI.ErrorMessage(errCode);
            return Area;
        }

        /// <summary>
        /// 用2阶矩计算的区域偏心率相对于不变性旋转
        /// </summary>
        /// <param name="PHI2">输出输入区域的区域的旋转角(不变性特征值) </param>
        /// <returns>输出区域的偏心率值(不变性特征值)</returns>
        public double[] MvpMomentsRegion2ndRelInvar(out double[] PHI2)
        {
            double[] Area = new double[0];
            PHI2 = new double[0];
            // The returned array is the first one the tool fills; PHI2 comes from the same call.
            ErrorInfoEnum errCode = tool.mvpMomentsRegion2ndRelInvar(this, ref Area, ref PHI2);
            MvpAPI.ErrorMessage(errCode);
            return Area;
        }

        /// <summary>
        /// 辅助函数用于计算降低区域的第三阶形心矩
        /// </summary>
        /// <param name="m12,m03,m30">辅助区域值用于计降低区域的第三阶形心矩</param>
        /// <returns>输出输入区域的形心矩 面积</returns>
        public double[] MvpMomentsRegion3rd(out double[] m12, out double[] m03, out double[] m30)
        {
            double[] Area = new double[0];
            m12 = new double[0];
            m03 = new double[0];
            m30 = new double[0];
            // Returns Area, with the three third-order moments from the same call handed out.
            ErrorInfoEnum errCode = tool.mvpMomentsRegion3rd(this, ref Area,
                ref m12, ref m03, ref m30);
            MvpAPI.ErrorMessage(errCode);
            return Area;
        }

        /// <summary>
        /// 用3阶中心矩计算归一化的区域的M12,M03,M30值
        /// </summary>
        /// <param name="m12,m03,m30">辅助区域值用于计算归一化的区域的M12,M03,M30值</param>
        /// <returns>输出输入区域的m12,m03,m30(不变性特征值) </returns>
        public double[] MvpMomentsRegion3rdInvar(out double[] m12, out double[] m03, out double[] m30)
        {
            double[] Area = new double[0];
            m12 = new double[0];
            m03 = new double[0];
            m30 = new double[0];
            // Same layout as MvpMomentsRegion3rd, but filled by the invariant tool method.
            ErrorInfoEnum errCode = tool.mvpMomentsRegion3rdInvar(this, ref Area,
                ref m12, ref m03, ref m30);
            MvpAPI.ErrorMessage(errCode);
            return Area;
        }

        /// <summary>
        /// 用1阶和2阶中心矩计算输入区域PSI的特征值
        /// <para>测量把物体看成是一个通量多元薄壁柔性物体(即面积为零)计算输入区域对应PSI的特征值</para>
        /// </summary>
        /// <param name="PSI2">输出输入区域的角度的余弦 </param>
        /// <param name="PSI3">输出输入区域的角度的正弦 </param>
        /// <param name="PSI4">输出输入区域的角度的和 </param>
        /// <returns>输出输入区域的平均值 </returns>
        public double[] MvpMomentsRegionCentral(out double[] PSI2, out double[] PSI3, out double[] PSI4)
        {
            double[] Mean = new double[0];
            PSI2 = new double[0];
            PSI3 = new double[0];
            PSI4 = new double[0];
            // The returned array is Mean; PSI2 to PSI4 arrive through the out parameters.
            ErrorInfoEnum errCode = tool.mvpMomentsRegionCentral(this, ref Mean, ref PSI2,
                ref PSI3, ref PSI4);
            MvpAPI.ErrorMessage(errCode);
            return Mean;
        }

        /// <summary>
        /// 用中心矩归一化规模,移位和旋转确定一个区域的不变参数值
        /// </summary>
        /// <param name="PSI2">输出输入区域的aux_PSI1中心矩 </param>
        /// <param name="PSI3">输出输入区域的aux_PSI2中心矩 </param>
        /// <param name="PSI4">输出输入区域的aux_PSI3中心矩 </param>
        /// <returns>输出底平面的斜率(标准差)</returns>
        public double[] MvpMomentsRegionCentralInvar(out double[] PSI2, out double[] PSI3, out double[] PSI4)
        {
            double[] Deviation = new double[0];
            PSI2 = new double[0];
            PSI3 = new double[0];
            PSI4 = new double[0];
            // Returns Deviation, the first array the tool fills, with PSI2 to PSI4 handed out.
            ErrorInfoEnum errCode = tool.mvpMomentsRegionCentralInvar(this, ref Deviation, ref PSI2,
                ref PSI3, ref PSI4);
            MvpAPI.ErrorMessage(errCode);
            return Deviation;
        }

        ///<summary>
        ///区域的矩形度(紧凑度) 用面积与最小外接矩形的比值
        ///<para>面积与包围区域的最小矩形面积的比（返回输入对象区域与包围区域的最小矩形矩形之间的比计算方式：区域中的像素数乘以包围区域的最小矩形的面积的乘积）</para>
        ///</summary>
        ///<returns>输出输入区域的矩形值</returns>
        public double[] MvpRectangularity()
        {
            double[] dst = new double[0];
            float[] rectangle = new float[0];
            // Float rectangularity values are widened to double; a null result leaves an empty
            // array.
            ErrorInfoEnum errCode = tool.mvpRectangularity(this, ref rectangle);
            MvpAPI.ErrorMessage(errCode);
            if (rectangle != null)
            {
                dst = new double[rectangle.Length];
                for (int i = 0; i < rectangle.Length; i++)
                {
                    dst[i] = rectangle[i];
                }
            }
            return dst;
        }

        ///<summary>
        ///选择输入高度和宽度对象比值的区域
        ///</summary>
        /// <param name="width">行大小 </param>
        /// <param name="ratio">计算的彼此之间的区域的高度和宽度之间的比值 </param>
        public int[] MvpHeightWidthRatio(out int[] width, out double[] ratio)
        {
            int[] height = new int[0];
            width = new int[0];
            ratio = new double[0];
            // height is returned and width and ratio go out, all three from one native call.
            ErrorInfoEnum errCode = tool.mvpHeightWidthRatio(this, ref height, ref width, ref ratio);
            MvpAPI.ErrorMessage(errCode);
            return height;
        }

        /// <summary>
        /// 创建一个圆形区域
        /// </summary>
        /// <param name="row">中心行坐标(小数)</param>
        /// <param name="column">中心列坐标(列坐标)</param>
        /// <param name="radius">半径长度</param>
        public void MvpGenCircle(double[] row, double[] column, double[] radius)
        {
            // Null and empty arrays are both reported as MVP_REG_INPOINTER; neither check returns
            // early.
            if (row == null || column == null || radius == null)
            {
                MvpAPI.ErrorMessage(ErrorInfoEnum.MVP_REG_INPOINTER);
            }
            if (row.Length < 1 || column.Length < 1 || radius.Length < 1)
            {
                MvpAPI.ErrorMessage(ErrorInfoEnum.MVP_REG_INPOINTER);
            }
            MvpRegions regDst = new MvpRegions();
            // Fractional centres and radii reach the native generator unchanged, and updateRegion
            // then replaces this instance's data.
            ErrorInfoEnum errCode = tool.mvpGenCircle(ref regDst, row, column,
                radius);
            MvpAPI.ErrorMessage(errCode);
            updateRegion(regDst);
        }

        /// <summary>
        /// 创建一个圆形区域
        /// </summary>
        /// <param name="row">中心行坐标 </param>
        /// <param name="column">中心列坐标</param>
        /// <param name="radius">半径长度</param>
        public void MvpGenCircle(double row, double column, double radius)
        {
            // No truncation and no checks here, unlike the constructor taking one row, column and
            // radius, which truncates first.
            MvpRegions regDst = new MvpRegions();
            double[] rowArray = { row };
            double[] columnArray = { column };
            double[] radiusArray = { radius };
            ErrorInfoEnum errCode = tool.mvpGenCircle(ref regDst, rowArray, columnArray,
                radiusArray);
            MvpAPI.ErrorMessage(errCode);
            updateRegion(regDst);
        }

        /// <summary>
        /// 创建一个椭圆形区域
        /// </summary>
        /// <param name="row">中心行坐标(小数)</param>
        /// <param name="column">中心列坐标(列坐标)</param>
        /// <param name="phi">旋转角度</param>
        /// <param name="radius1">长半轴</param>
        /// <param name="radius2">短半轴</param>
        public void MvpGenEllipse(double[] row, double[] column, double[] phi, double[] radius1, double[] radius2)
        {
            // Null and empty arrays are both reported as MVP_REG_INPOINTER, without an early
            // return.
            if (row == null || column == null || phi == null || radius1 == null || radius2 == null)
            {
                MvpAPI.ErrorMessage(ErrorInfoEnum.MVP_REG_INPOINTER);
            }
            if (row.Length < 1 || column.Length < 1 || phi.Length < 1 || radius1.Length < 1 || radius2.Length < 1)
            {
                MvpAPI.ErrorMessage(ErrorInfoEnum.MVP_REG_INPOINTER);
            }
            MvpRegions regDst = new MvpRegions();
            // Each index across the five arrays is one ellipse; the result replaces this
            // instance's data.
            ErrorInfoEnum errCode = tool.mvpGenEllipse(ref regDst, row, column, phi, radius1, radius2);
            MvpAPI.ErrorMessage(errCode);
            updateRegion(regDst);
        }

        /// <summary>
        /// 创建一个椭圆形区域
        /// </summary>
        /// <param name="row">中心行坐标(小数)</param>
        /// <param name="column">中心列坐标(列坐标)</param>
        /// <param name="phi">旋转角度</param>
        /// <param name="radius1">长半轴</param>
        /// <param name="radius2">短半轴</param>
        public void MvpGenEllipse(double row, double column, double phi, double radius1, double radius2)
        {
            // The one-element arrays skip the null and length checks of the array overload.
            MvpRegions regDst = new MvpRegions();
            double[] rowArray = { row };
            double[] columnArray = { column };
            double[] phiArray = { phi };
            double[] radius1Array = { radius1 };
            double[] radius2Array = { radius2 };
            ErrorInfoEnum errCode = tool.mvpGenEllipse(ref regDst, rowArray, columnArray,
                phiArray, radius1Array, radius2Array);
            MvpAPI.ErrorMessage(errCode);
            updateRegion(regDst);
        }

        /// <summary>
        /// 计算完全包含区域的最小圆
        /// </summary>
        /// <param name="row">输出圆中心行坐标(小数表示) </param>
        /// <param name="column">输出圆中心列坐标(小数表示) </param>
        /// <param name="radius">输出圆半径(输出的圆的半径) </param>
        public void MvpSmallestCircle(out double[] row, out double[] column, out double[] radius)
        {
            row = new double[0];
            column = new double[0];
            radius = new double[0];
            // Outputs start empty, so callers never get null arrays back.
            ErrorInfoEnum errCode = tool.mvpSmallestCircle(this, ref row, ref column,
                ref radius);
            MvpAPI.ErrorMessage(errCode);
        }

        /// <summary>
        /// 计算包含区域的最大圆
        /// </summary>
        /// <param name="row">输出包含圆中心行坐标(小数表示) </param>
        /// <param name="column">输出包含圆中心列坐标(小数表示) </param>
        /// <param name="radius">输出圆半径(输出的包含圆半径内最大的一个)</param>
        public void MvpInnerCircle(out double[] row, out double[] column, out double[] radius)
        {
            row = new double[0];
            column = new double[0];
            radius = new double[0];
            // Same shape as MvpSmallestCircle, but a different tool method does the computation.
            ErrorInfoEnum errCode = tool.mvpInnerCircle(this, ref row, ref column,
                ref radius);
            MvpAPI.ErrorMessage(errCode);
        }

        /// <summary>
        /// 计算区域特征
        /// </summary>
        /// <param name="features">区域特征 </param>
        /// <returns>特征值结果</returns>
        public double[] MvpRegionFeatures(ERegionType[] features)
        {
            double[] value = new double[0];
            // Null or empty feature lists are reported as MVP_REG_INLENTHERR; value then holds
            // what the tool writes.
            if (features == null || features.Length < 1)
            {
                MvpAPI.ErrorMessage(ErrorInfoEnum.MVP_REG_INLENTHERR);
            }
            ErrorInfoEnum errCode = tool.mvpRegionFeatures(this, features, ref value);
            MvpAPI.ErrorMessage(errCode);
            return value;
        }

        /// <summary>
        /// 计算区域特征
        /// </summary>
        /// <param name="features">区域特征 </param>
        /// <returns>特征值结果</returns>
        public double[] MvpRegionFeatures(ERegionType features)
        {
            double[] value = new double[0];
            // A single feature goes to a separate tool overload rather than being wrapped in an
            // array.
            ErrorInfoEnum errCode = tool.mvpRegionFeatures(this, features, ref value);
            MvpAPI.ErrorMessage(errCode);
            return value;
        }

        /// <summary>
        /// 连接两个区域
        /// </summary>
        /// <param name="objects2">连接到的区域 </param>
        /// <returns>输出区域连接的结果</returns>
        public MvpRegions MvpConcatRegion(MvpRegions objects2)
        {
            MvpRegions regDst = new MvpRegions();
            // Differs from MvpUnion2 only in the tool method it calls; both inputs stay as they
            // were.
            ErrorInfoEnum errCode = tool.mvpConcatRegion(this, objects2, ref regDst);
            MvpAPI.ErrorMessage(errCode);
            return regDst;
        }

        /// <summary>
        /// 使用一个圆作为结构元素来扩展区域
        /// </summary>
        /// <param name="radius">圆形半径</param>
        /// <returns>结果区域(原区域以外的范围为一个区域(膨胀的区域的所有)</returns>
        public MvpRegions MvpDilationCircle(double radius)
        {
            MvpRegions regDst = new MvpRegions();
            // The radius is narrowed to float, so 3.5 stays exact while 0.1 does not.
            ErrorInfoEnum errCode = tool.mvpDilationCircle(this, ref regDst, (float)radius);
            MvpAPI.ErrorMessage(errCode);
            return regDst;
        }

        /// <summary>
        /// 用一个圆作为结构单位来压缩区域
        /// </summary>
        /// <param name="radius">圆形半径</param>
        /// <returns>结果区域(原区域以内的范围为一个区域(腐蚀的区域的所有)</returns>
        public MvpRegions MvpErosionCircle(double radius)
        {
            MvpRegions regDst = new MvpRegions();
            // Same float narrowing of the radius as in MvpDilationCircle.
            ErrorInfoEnum errCode = tool.mvpErosionCircle(this, ref regDst, (float)radius);
            MvpAPI.ErrorMessage(errCode);
            return regDst;
        }

        /// <summary>
        /// 使用一个圆为结构元素来打开区域
        /// </summary>
        /// <param name="radius">圆形半径</param>
        /// <returns>输出区域</returns>
        public MvpRegions MvpOpeningCircle(double radius)
        {
            MvpRegions regDst = new MvpRegions();
            // The radius is narrowed to float before the call, and the opened region is returned
            // as a new object.
            ErrorInfoEnum errCode = tool.mvpOpeningCircle(this, ref regDst, (float)radius);
            MvpAPI.ErrorMessage(errCode);
            return regDst;
        }
        /// <summary>
        /// 使用一个圆作为结构元素来关闭区域
        /// </summary>
        /// <param name="radius">圆形半径</param>
        /// <returns>输出区域</returns>
        public MvpRegions MvpClosingCircle(double radius)
        {
            MvpRegions regDst = new MvpRegions();
            // The radius is narrowed to float before the call, and the closed region is returned
            // as a new object.
            ErrorInfoEnum errCode = tool.mvpClosingCircle(this, ref regDst, (float)radius);
            MvpAPI.ErrorMessage(errCode);
            return regDst;
        }

        /// <summary>
        /// 用一个矩形作为结构元素来扩展区域
        /// </summary>
        /// <param name="width">矩形长</param>
        /// <param name="height">矩形高</param>
        /// <returns>结果区域(原区域以外的范围为一个区域(膨胀的区域的所有)</returns>
        public MvpRegions MvpDilationRectangle1(int width, int height)
        {
            MvpRegions regDst = new MvpRegions();
            // width and height go through as ints, so nothing is narrowed here.
            ErrorInfoEnum errCode = tool.mvpDilationRectangle1(this, ref regDst,
                width, height);
            MvpAPI.ErrorMessage(errCode);
            return regDst;
        }


        /// <summary>
        /// 用一个矩形作为结构单位来压缩区域
        /// </summary>
        /// <param name="width">矩形长</param>
        /// <param name="height">矩形高</param>
        /// <returns>结果区域(原区域以内的范围为一个区域(腐蚀的区域的所有)</returns>
        public MvpRegions MvpErosionRectangle1(int width, int height)
        {
            MvpRegions regDst = new MvpRegions();
            // Same int width and height as in MvpDilationRectangle1, passed to the erosion tool
            // method.
            ErrorInfoEnum errCode = tool.mvpErosionRectangle1(this, ref regDst,
                width, height);
            MvpAPI.ErrorMessage(errCode);
            return regDst;
        }

        /// <summary>
        /// 使用一个矩形为结构元素来打开区域
        /// </summary>
        /// <param name="width">矩形高</param>
        /// <param name="height">矩形宽</param>
        /// <returns>输出区域</returns>
        public MvpRegions MvpOpeningRectangle1(int width, int height)
        {
            MvpRegions regDst = new MvpRegions();
            // width and height reach the tool unchanged, in that order.
            ErrorInfoEnum errCode = tool.mvpOpeningRectangle1(this, ref regDst,
                width, height);
            MvpAPI.ErrorMessage(errCode);
            return regDst;
        }

        /// <summary>
        /// 使用一个矩形作为结构元素来关闭区域
        /// </summary>
        /// <param name="width">矩形高</param>
        /// <param name="height">矩形宽</param>
        /// <returns>输出区域</returns>
        public MvpRegions MvpClosingRectangle1(int width, int height)
        {
            MvpRegions regDst = new MvpRegions();
            // width and height reach the tool unchanged; the result is a new region.
            ErrorInfoEnum errCode = tool.mvpClosingRectangle1(this, ref regDst,
                width, height);
            MvpAPI.ErrorMessage(errCode);
            return regDst;
        }

        /// <summary>
        /// 统计包含多少个区域
        /// </summary>
        /// <returns>输出区域中的区域数</returns>
        public int MvpCountRegion()
        {
            // Returns the cached count without any native call; it follows the last Update or
            // updateRegion and drops to 0 after a successful Dispose.
            return this.nRegions;

        }
        /// <summary>
        /// 计算出的重心坐标(小数表示)行列区域内的标准偏差的重要性半径和输入区域的方位角
        /// </summary>
        /// <param name="rb">输出输入参视的对象的区域的二次矩</param>
        /// <param name="phi">输出输入区域的区域的方位角 </param>
        /// <returns>输入区域的延伸(对应于1个标准差的双轴之间的比率)</returns>
        public double[] MvpEllipticAxis(out double[] rb, out double[] phi)
        {
            double[] ra = new double[0];
            rb = new double[0];
            phi = new double[0];
            // ra is returned, and rb and phi come from the same native call.
            ErrorInfoEnum errCode = tool.mvpEllipticAxis(this, ref ra, ref rb, ref phi);
            MvpAPI.ErrorMessage(errCode);
            return ra;
        }

        /// <summary>
        /// 计算区域的椭偏心率和凹度
        /// </summary>
        /// <param name="bulkiness">输出区域的其他特征值 </param>
        /// <param name="structureFactor">输出区域的其他特征值 </param>
        /// <returns>输出输入区域的离心率</returns>
        public double[] MvpEccentricity(out double[] bulkiness,
            out double[] structureFactor)
        {
            double[] eccentricity = new double[0];
            bulkiness = new double[0];
            structureFactor = new double[0];
            // The tool's argument order is bulkiness, structureFactor, eccentricity, so the
            // returned array is the last one the tool fills, not the first.
            ErrorInfoEnum errCode = tool.mvpEccentricity(this, ref bulkiness,
                ref structureFactor, ref eccentricity);
            MvpAPI.ErrorMessage(errCode);
            return eccentricity;
        }

        /// <summary>
        /// 计算输入区域的是标准偏差与重心之间的距离和高斯曲率
        /// </summary>
        /// <param name="sigma">输出区域的重心与轮廓最远的点之间的圆度(第二个输出) </param>
        /// <param name="roundness">输出形态凸度的特征(结果区域的圆度) </param>
        /// <param name="sides">各轮廓边缘之间的交角 </param>
        /// <returns>输出区域 </returns>
        public double[] MvpRoundness(out double[] sigma, out double[] roundness, out double[] sides)
        {
            double[] Area = new double[0];
            sigma = new double[0];
            roundness = new double[0];
            sides = new double[0];
            // Returns Area, the first array the tool fills; sigma, roundness and sides come out
            // alongside it.
            ErrorInfoEnum errCode = tool.mvpRoundness(this, ref Area,
                 ref sigma, ref roundness, ref sides);
            MvpAPI.ErrorMessage(errCode);
            return Area;
        }

        /// <summary>
        /// 区域面积区域内的个别字体测量单一的孔
        /// </summary>
        /// <returns>输出输入区域中完全包含每个孔的区域领域像素</returns>
        public int[] MvpAreaHoles()
        {
            int[] Area = new int[0];
            // A single native call fills the returned array.
            ErrorInfoEnum errCode = tool.mvpAreaHoles(this, ref Area);
            MvpAPI.ErrorMessage(errCode);
            return Area;
        }

        /// <summary>
        /// 确定每个区域所有的轮廓点之间的最大距离(返回与之相关的点的坐标)
        /// </summary>
        /// <param name="row1">返回最大区域中的第一行索引每一个 </param>
        /// <param name="column1">返回最大区域中的第一列索引每一个 </param>
        /// <param name="row2">返回最大区域中的第二行索引每一个 </param>
        /// <param name="column2">返回最大区域中的第二列索引每一个 </param>
        /// <param name="diameter">返回最大距离对于每一个区域 </param>
        public void MvpDiameterRegion(out int[] row1, out int[] column1, out int[] row2, out int[] column2,
            out double[] diameter)
        {
            row1 = new int[0];
            column1 = new int[0];
            row2 = new int[0];
            column2 = new int[0];
            diameter = new double[0];
            // Five parallel outputs start empty and are filled by one native call.
            ErrorInfoEnum errCode = tool.mvpDiameterRegion(this, ref row1, ref column1,
              ref row2, ref column2, ref diameter);
            MvpAPI.ErrorMessage(errCode);
        }

        /// <summary>
        /// 确定区域与x轴或者y轴之间的角度是或大或小
        /// <para>相应的弧度是在0到pi的范围的一半</para>
        /// </summary>
        /// <returns>返回每一个区域的方向</returns>
        public double[] MvpOrientationRegion()
        {
            double[] dst = new double[0];
            // A single native call fills dst.
            ErrorInfoEnum errCode = tool.mvpOrientationRegion(this, ref dst);
            MvpAPI.ErrorMessage(errCode);
            return dst;
        }

        /// <summary>
        /// 确定每个区域的欧拉数
        /// </summary>
        /// <returns>计算返回的输入区域的欧拉数结果</returns>
        public int[] MvpEulerNumber()
        {
            int[] dst = new int[0];
            // A single native call fills dst with ints.
            ErrorInfoEnum errCode = tool.mvpEulerNumber(this, ref dst);
            MvpAPI.ErrorMessage(errCode);
            return dst;
        }

        /// <summary>
        /// 将输入区域的区域保存到文件
        /// </summary>
        /// <param name="fileName">文件名把区域写进文件</param>
        public void MvpWriteRegion(string fileName)
        {
            // fileName goes straight to the tool, and this instance is left as it was.
            ErrorInfoEnum errCode = tool.mvpWriteRegion(this, fileName);
            MvpAPI.ErrorMessage(errCode);
        }

        /// <summary>
        /// 读取文件里的区域
        /// </summary>
        /// <param name="fileName">读取区域的名字 （路径名称）</param>
        public void MvpReadRegion(string fileName)
        {
            // Reads into a temporary region, then moves its native data into this instance,
            // releasing what this instance held before.
            MvpRegions regSrc = new MvpRegions();
            ErrorInfoEnum errCode = tool.mvpReadRegion(ref regSrc, fileName);
            MvpAPI.ErrorMessage(errCode);
            updateRegion(regSrc);
            regSrc.isDipose = true;    //释放原来区域的内存之后让区域的析构函数不在执行
        }

        /// <summary>
        /// 前后移位输入区域
        /// </summary>
        /// <param name="row">行坐标偏移量 </param>
        /// <param name="column">列坐标偏移量 </param>
        /// <returns>输出移动后的区域结果</returns>
        public MvpRegions MvpMoveRegion(int row, int column)
        {
            MvpRegions regDst = new MvpRegions();
            // Offsets are passed as ints, and the shifted copy comes back as a new region.
            ErrorInfoEnum errCode = tool.mvpMoveRegion(this, ref regDst, row, column);
            MvpAPI.ErrorMessage(errCode);
            return regDst;
        }

        /// <summary>
        /// 获取区域的indexes点的行和列的坐标
        /// <para>区域的每个索引都存储在一个元组，该函数获取行和列的坐标对的索引</para>
        /// </summary>
        /// <param name="row">指定区域当前区域的当前行坐标(限制区域 - 方法检测指定点是否位于区域内) </param>
        /// <param name="column">指定区域当前区域的当前列坐标(限制区域 - 方法检测指定点是否位于区域内) </param>
        /// <returns>输出那些区域的指标，包含指定点的行列坐标</returns>
        public int[] MvpGetRegionIndex(int row, int column)
        {
            int[] ind = new int[0];
            // row and column are passed as int here, without narrowing to short.
            ErrorInfoEnum errCode = tool.mvpGetRegionIndex(this, row, column, ref ind);
            MvpAPI.ErrorMessage(errCode);
            return ind;
        }

        /// <summary>
        /// 创建线段(top行开始数)
        /// <para>接受多个线段的起点位置和终点位置</para>
        /// </summary>
        /// <param name="beginRow">起点的行坐标(左上为（0，0）) </param>
        /// <param name="beginCol">起点的列坐标(左上为（0，0）) </param>
        /// <param name="endRow">终点的行坐标(左上为（0，0）) </param>
        /// <param name="endCol">终点的列坐标(左上为（0，0）) </param>
        public void MvpGenRegionLine(int[] beginRow, int[] beginCol, int[] endRow, int[] endCol)
        {
            // The temporary region is created before the argument checks; each index across the
            // four arrays is one segment.
            MvpRegions regDst = new MvpRegions();
            if (beginRow == null || beginCol == null || endRow == null || endCol == null)
            {
                MvpAPI.ErrorMessage(ErrorInfoEnum.MVP_REG_INPOINTER);
            }
            if (beginRow.Length < 1 || beginCol.Length < 1 || endRow.Length < 1 || endCol.Length < 1)
            {
                MvpAPI.ErrorMessage(ErrorInfoEnum.MVP_REG_INPOINTER);
            }
            ErrorInfoEnum errCode = tool.mvpGenRegionLine(ref regDst, beginRow, beginCol, endRow, endCol);
            MvpAPI.ErrorMessage(errCode);
            updateRegion(regDst);
        }

        /// <summary>
        /// 生成一个由行和列值定义的一个多边形的区域
        /// <para>如果在同一个区域点出现两次，该区域可能有两个点，如果输入区域的点被定义在一行上，</para>
        /// <para>顶点坐标定义，然后，区域包含多边形的填充区域</para>
        /// </summary>
        /// <param name="rows">多边形的坐标 </param>
        /// <param name="columns">多边形的坐标</param>
        public void MvpGenRegionPolygon(int[] rows, int[] columns)
        {
            // Unlike MvpGenRegionPolygonFilled, this passes int coordinates through the tool and
            // replaces this instance's data via updateRegion.
            if (rows == null || columns == null || rows.Length < 1 || columns.Length < 1)
            {
                MvpAPI.ErrorMessage(ErrorInfoEnum.MVP_REG_INPOINTER);
            }
            MvpRegions regDst = new MvpRegions();
            ErrorInfoEnum errCode = tool.mvpGenRegionPolygon(ref regDst, rows, columns);
            MvpAPI.ErrorMessage(errCode);
            updateRegion(regDst);
        }

        /// <summary>
        /// 在图像中创建一个翻译平均灰度值
        /// </summary>
        /// <param name="image">输入图像 </param>
        /// <param name="deviation">灰度值的偏差 </param>
        /// <returns>平均灰度值</returns>
        public double[] MvpIntensity(MvpImage image, out double[] deviation)
        {
            // Same native call as MvpRegionIntensity; the two methods differ only in name.
            double[] mean = new double[0];
            deviation = new double[0];
            if (image == null || image.imageData == IntPtr.Zero)
            {
                MvpAPI.ErrorMessage(ErrorInfoEnum.MVP_REG_INPOINTER);
            }
            ErrorInfoEnum errCode = tool.mvpRegionIntensity(this, image, ref mean, ref deviation);
            MvpAPI.ErrorMessage(errCode);
            return mean;
        }

        /// <summary>
        /// 在图像中创建一个翻译平均灰度值
        /// </summary>
        /// <param name="image">输入图像 </param>
        /// <param name="deviation">灰度值的偏差 </param>
        /// <returns>平均灰度值</returns>
        public double[] MvpRegionIntensity(MvpImage image, out double[] deviation)
        {
            double[] mean = new double[0];
            deviation = new double[0];
            // A null image or one without pixel data is reported, but the call still proceeds.
            if (image == null || image.imageData == IntPtr.Zero)
            {
                MvpAPI.ErrorMessage(ErrorInfoEnum.MVP_REG_INPOINTER);
            }
            ErrorInfoEnum errCode = tool.mvpRegionIntensity(this, image, ref mean, ref deviation);
            MvpAPI.ErrorMessage(errCode);
            return mean;
        }

        /// <summary>
        /// 计算区域的第二中心矩的灰度图像中的指定区域的特征遗传学
        /// <para>多把区域看做二元薄壁体，便于求矩阵</para>
        /// </summary>
        /// <param name="image">输入图像 </param>
        /// <param name="rb">半短轴之间的比率 </param>
        /// <param name="phi">输入的方向</param>
        /// <returns>两个半主轴之间的角度</returns>
        public double[] MvpEllipticAxisGray(MvpImage image, out double[] rb, out double[] phi)
        {
            // The image check reports but does not return; valueA is returned and rb and phi go
            // out.
            if (image == null || image.imageData == IntPtr.Zero)
            {
                MvpAPI.ErrorMessage(ErrorInfoEnum.MVP_REG_INPOINTER);
            }
            double[] valueA = new double[0];
            rb = new double[0];
            phi = new double[0];
            ErrorInfoEnum errCode = tool.mvpEllipticAxisGray(this, image,
               ref  valueA, ref rb, ref phi);
            MvpAPI.ErrorMessage(errCode);
            return valueA;
        }
        /// <summary>
        /// 计算图像中区域的灰度值直方图(结果灰度值指数可以被解释为从最小的计算出的灰度值开始)
        /// </summary>
        /// <param name="image">输入图像 </param>
        /// <param name="relativeHisto">作为输出的指定区域与相对直方图(出现在离散的灰度值上 每一个值都要将bit数据转为百分比数据】</param>
        /// <returns>返回输入图像中灰度值得直方图</returns>
        public int[] MvpGrayHisto(MvpImage image, out double[] relativeHisto)
        {
            // The absolute histogram is returned, and the relative one goes out from the same
            // call.
            if (image == null || image.imageData == IntPtr.Zero)
            {
                MvpAPI.ErrorMessage(ErrorInfoEnum.MVP_REG_INPOINTER);
            }
            int[] absoluteHisto = new int[0];
            relativeHisto = new double[0];
            ErrorInfoEnum errCode = tool.mvpRegionGrayHisto(this, image, ref absoluteHisto,
                ref relativeHisto);
            MvpAPI.ErrorMessage(errCode);
            return absoluteHisto;
        }

        /// <summary>
        /// 确定区域的灰度值的最小值、最大值和范围
        /// </summary>
        /// <param name="image">输入图像 </param>
        /// <param name="percent">截去预较低/较高部分的灰度值中出现的指定区域的比例 </param>
        /// <param name="min">输出计算得到的最小灰度值 </param>
        /// <param name="max">输出计算得到的最大灰度值 </param>
        /// <param name="range">灰度值的范围，即范围</param>
        public void MvpMinMaxGray(MvpImage image, double percent, out double[] min, out double[] max,
            out double[] range)
        {
            // percent goes through as a double, and min, max and range start empty.
            if (image == null || image.imageData == IntPtr.Zero)
            {
                MvpAPI.ErrorMessage(ErrorInfoEnum.MVP_REG_INPOINTER);
            }
            min = new double[0];
            max = new double[0];
            range = new double[0];
            ErrorInfoEnum errCode = tool.mvpMinMaxGray(this, image, percent, ref min,
               ref  max, ref range);
            MvpAPI.ErrorMessage(errCode);
        }

        /// <summary>
        ///通过嫡计算灰度的区域
        /// <para>为区域内的灰度值，该区域是在输入图像的相对直方图，这与区域的“灰度值”特征值是如何调节的密切相关 灰度值换算太小会导致，选甚至当“熵”为非常小的灰度值无法辨认</para>
        /// </summary>
        /// <param name="image">输入图像 </param>
        /// <param name="anisotropy">各向异性等，整体离散 输出无方向的值</param>
        /// <returns>区域熵等，最小值在灰度值已知熵</returns>
        public double[] MvpEntropyGray(MvpImage image, out double[] anisotropy)
        {
            // Returns entropy_, while anisotropy comes out from the same native call.
            if (image == null || image.imageData == IntPtr.Zero)
            {
                MvpAPI.ErrorMessage(ErrorInfoEnum.MVP_REG_INPOINTER);
            }
            double[] entropy_ = new double[0];
            anisotropy = new double[0];
            ErrorInfoEnum errCode = tool.mvpEntropyGray(this, image, ref entropy_,
                ref anisotropy);
            MvpAPI.ErrorMessage(errCode);
            return entropy_;
        }

        /// <summary>
        /// 利用灰度值做密度，用一阶矩求重心的坐标，用二阶矩求方位角的长度
        /// </summary>
        /// <param name="image">输入图像 </param>
        /// <param name="MRow">区域的行坐标有关的重心 </param>
        /// <param name="MCol">区域的列坐标有关的重心 </param>
        /// <param name="alpha">方向角 </param>
        /// <param name="beta">斜面的另一种方式的长度 </param>
        /// <param name="mean">底板的方差 </param>
        public void MvpMomentsGrayPlane(MvpImage image, out double[] MRow, out double[] MCol, out double[] alpha,
            out double[] beta, out double[] mean)
        {
            // The five outputs start empty and are all filled by one native call.
            if (image == null || image.imageData == IntPtr.Zero)
            {
                MvpAPI.ErrorMessage(ErrorInfoEnum.MVP_REG_INPOINTER);
            }
            MRow = new double[0];
            MCol = new double[0];
            alpha = new double[0];
            beta = new double[0];
            mean = new double[0];
            ErrorInfoEnum errCode = tool.mvpMomentsGrayPlane(this, image, ref MRow, ref MCol,
                ref alpha, ref beta, ref mean);
            MvpAPI.ErrorMessage(errCode);
        }

        /// <summary>
        /// 图像与是指区域正分布拟合的偏差
        /// </summary>
        /// <param name="image">输入图像 </param>
        /// <returns>输出区域方差</returns>
        public double[] MvpPlaneDeviation(MvpImage image)
        {
            // The image check reports but does not return before the native call.
            if (image == null || image.imageData == IntPtr.Zero)
            {
                MvpAPI.ErrorMessage(ErrorInfoEnum.MVP_REG_INPOINTER);
            }
            double[] deviation = new double[0];
            ErrorInfoEnum errCode = tool.mvpPlaneDeviation(this, image, ref deviation);
            MvpAPI.ErrorMessage(errCode);
            return deviation;
        }

        /// <summary>
        ///区域的灰度值基于图像的总厚度和方差
        /// </summary>
        /// <param name="image">输入图像 </param>
        /// <param name="features">图像的灰度特征 </param>
        /// <returns>灰度值特征值</returns>
        public double[] MvpGrayFeatures(MvpImage image, ERegionGrayType features)
        {
            // A single feature goes to a tool overload separate from the array form.
            if (image == null || image.imageData == IntPtr.Zero)
            {
                MvpAPI.ErrorMessage(ErrorInfoEnum.MVP_REG_INPOINTER);
            }
            double[] featureValue = new double[0];
            ErrorInfoEnum errCode = tool.mvpGrayFeatures(this, image, features,
               ref featureValue);
            MvpAPI.ErrorMessage(errCode);
            return featureValue;
        }

        /// <summary>
        ///区域的灰度值基于图像的总厚度和方差
        /// </summary>
        /// <param name="image">输入图像 </param>
        /// <param name="features">图像的灰度特征 </param>
        /// <returns>灰度值特征值</returns>
        public double[] MvpGrayFeatures(MvpImage image, ERegionGrayType[] features)
        {
            // Both the image and the feature list are checked, and each reports MVP_REG_INPOINTER.
            if (image == null || image.imageData == IntPtr.Zero)
            {
                MvpAPI.ErrorMessage(ErrorInfoEnum.MVP_REG_INPOINTER);
            }
            if (features == null || features.Length < 1)
            {
                MvpAPI.ErrorMessage(ErrorInfoEnum.MVP_REG_INPOINTER);
            }
            double[] featureValue = new double[0];
            ErrorInfoEnum errCode = tool.mvpGrayFeatures(this, image, features,
               ref featureValue);
            MvpAPI.ErrorMessage(errCode);
            return featureValue;
        }

        /// <summary>
        ///计算灰度值的预测的指定的图像区域
        ///<para>vertProjection是一样的预测但名字的区域中的列数，水平计算主要是为了做检测区域平行关系合不合格</para>
        /// </summary>
        /// <param name="image">输入图像 </param>
        /// <param name="mode">寻址类型 </param>
        /// <param name="vertProjection">垂直计算(主要是为了做检测区域垂直关系合不合格 参数输入行坐标全合并之后 列坐标合并之后画的线段定位是否正常) </param>
        /// <returns>水平计算(主要是为了做检测区域平行关系是否合格 参数输入行坐标是否与原场景中一样还是横向合并之后 是否在原场景中画的有线段) </returns>
        public double[] MvpGrayProjections(MvpImage image, ERegionModeProjType mode, out double[] vertProjection)
        {
            // The horizontal projection is returned and the vertical one goes out.
            if (image == null || image.imageData == IntPtr.Zero)
            {
                MvpAPI.ErrorMessage(ErrorInfoEnum.MVP_REG_INPOINTER);
            }
            double[] horzProjection = new double[0];
            vertProjection = new double[0];
            ErrorInfoEnum errCode = tool.mvpGrayProjections(this, image, mode,
                ref horzProjection, ref vertProjection);
            MvpAPI.ErrorMessage(errCode);
            return horzProjection;
        }

        /// <summary>
        /// 区域填充图像指定的操作颜色
        /// </summary>
        /// <param name="image">原始图 </param>
        /// <param name="grayValue"> 灰度值的图像中指定的区域和(灰度值) </param>
        /// <param name="type"> 用灰度值对图像着色填充的模型 </param>
        /// <returns>输出图像</returns>
        public MvpImage MvpPaintRegion(MvpImage image, int[] grayValue, ERegionFillType type)
        {
            // Checks image.meta instead of imageData, unlike the measurement methods above.
            if (image == null || image.meta == IntPtr.Zero)
            {
                MvpAPI.ErrorMessage(ErrorInfoEnum.MVP_REG_INPOINTER);
            }
            // The result goes into a new image; isShowMemory relies on this when it rebinds its
            // local to the returned image.
            var imgDst = new MvpImage();
            ErrorInfoEnum errCode = tool.mvpPaintRegion(this, image, ref imgDst, grayValue, type);
            MvpAPI.ErrorMessage(errCode);
            return imgDst;
        }

        /// <summary>
        /// 以指定线宽绘制区域边界
        /// </summary>
        /// <param name="image">原始图 </param>
        /// <param name="grayValue"> 灰度值的图像中指定的区域和(灰度值) </param>
        /// <param name="lineWidth"> 边界线宽 </param>
        /// <returns>输出图像</returns>
        public MvpImage MvpDrawRegionBoundary(MvpImage image, int[] grayValue, int lineWidth)
        {
            if (image == null || image.meta == IntPtr.Zero)
            {
                MvpAPI.ErrorMessage(ErrorInfoEnum.MVP_REG_INPOINTER);
            }
            var imgDst = new MvpImage();
            // The outline is built in steps: merge all regions into one, take its contour points,
            // turn those points into a region, thicken it with a lineWidth-by-lineWidth rectangle,
            // then fill that into a new image. With lineWidth 3, every contour point is dilated by
            // a 3x3 rectangle.
            MvpRegions irregularRegion = new MvpRegions();
            irregularRegion = this.MvpUnion1();
            int[] rowArray, columnArray;
            irregularRegion.MvpGetRegionContour(out rowArray, out columnArray);
            MvpRegions regionOut = new MvpRegions();
            regionOut.MvpGenRegionPoints(rowArray, columnArray);
            regionOut = regionOut.MvpDilationRectangle1(lineWidth, lineWidth);
            // The fill always uses MVP_REG_FILL, because the thickened outline itself is what gets
            // painted.
            ErrorInfoEnum errCode = tool.mvpPaintRegion(regionOut, image, ref imgDst, grayValue, ERegionFillType.MVP_REG_FILL);
            MvpAPI.ErrorMessage(errCode);
            // The union and the dilated region are disposed before returning; imgDst belongs to
            // the caller.
            irregularRegion.Dispose();
            regionOut.Dispose();
            return imgDst;
        }
        /// <summary>
        /// 计算点到区域的距离
        /// </summary>
        /// <param name="row">点的行坐标 </param>
        /// <param name="column">点的列坐标 </param>
        /// <param name="distanceMin">距离的轮廓点的最小距离半径的行列坐标 </param>
        /// <param name="distanceMax">距离的轮廓积分最大距离的中心行列坐标</param>
        public void MvpDistancePr(double[] row, double[] column, out double[] distanceMin,
            out double[] distanceMax)
        {
            // Null or empty coordinate arrays are reported as MVP_REG_INPOINTER without returning
            // early.
            if (row == null || column == null || row.Length < 1 || column.Length < 1)
            {
                MvpAPI.ErrorMessage(ErrorInfoEnum.MVP_REG_INPOINTER);
            }
            distanceMin = new double[0];
            distanceMax = new double[0];
            ErrorInfoEnum errCode = tool.mvpDistancePr(this, row, column, ref distanceMin,
               ref distanceMax);
            MvpAPI.ErrorMessage(errCode);
        }

        /// <summary>
        /// 返回复制区域实现的拷贝的区域 无参数Clone方法(返回object类型)
        /// <para>将当前区域深拷贝</para>
        /// </summary>
        /// <returns>返回一个MvpRegions对象</returns>
        object ICloneable.Clone()
        {
            // Forwards to the typed Clone, so both routes produce the same copy.
            return this.Clone();
        }


        /// <summary>
        /// 返回复制区域实现的拷贝的区域(返回MvpRegion)
        /// <para>将当前区域深拷贝</para>
        /// </summary>
        /// <returns>返回一个MvpRegions对象</returns>
        public MvpRegions Clone()
        {
            MvpRegions regDst = new MvpRegions();
            // Copies through mvpCopyRegion with start index 1 and count nRegions, so 4 regions ask
            // for 4 starting at 1; MvpCopyRegion exposes the same call with values the caller
            // chooses.
            var errInfo = tool.mvpCopyRegion(this, ref regDst, 1, this.nRegions);
            MvpAPI.ErrorMessage(errInfo);
            return regDst;
        }

        /// <summary>
        /// 选择一个区域区域互动的原型的特点和指定的值
        /// </summary>
        /// <param name="pattern">区域 模板</param>
        /// <param name="feature">特征点 </param>
        /// <param name="min">最小值 </param>
        /// <param name="max">最大值 </param>
        /// <returns>返回一个区域</returns>
        public MvpRegions MvpSelectShapeProto(MvpRegions pattern, ERegionShapeProto feature, double min, double max)
        {
            // pattern and this both stay as they were; feature, min and max go through unchanged.
            MvpRegions regDst = new MvpRegions();
            ErrorInfoEnum errCode = tool.mvpSelectShapeProto(this, pattern, ref regDst, feature, min, max);
            MvpAPI.ErrorMessage(errCode);
            return regDst;
        }

        /// <summary>
        /// 返回输入区域的补充输入区域
        /// </summary>
        /// <returns>返回指定区域中的区域的补充</returns>
        public MvpRegions MvpComplement()
        {
            MvpRegions regDst = new MvpRegions();
            // this cannot be passed by ref in a class, so it goes through a local; any
            // reassignment the tool makes lands in regSrc1, not in this.
            MvpRegions regSrc1 = this;
            ErrorInfoEnum errCode = tool.mvpComplement(ref regSrc1, ref regDst);
            MvpAPI.ErrorMessage(errCode);
            return regDst;
        }

        /// <summary>
        /// 水平镜像或垂直镜像合同输入区域的区域
        /// </summary>
        /// <param name="mode">控制输入区域的镜像 (垂直，水平，two_axis) </param>
        /// <param name="widthHeight">镜像参考投 方向由MIRROR模型来定</param>
        /// <returns>镜像输出区域</returns>
        public MvpRegions MvpMirrorRegion(ERegionMirrorType mode, int widthHeight)
        {
            MvpRegions regDst = new MvpRegions();
            // Same local-copy step as MvpComplement, because the tool takes the source by ref.
            MvpRegions regSrc1 = this;
            ErrorInfoEnum errCode = tool.mvpMirrorRegion(ref regSrc1, ref regDst, mode, widthHeight);
            MvpAPI.ErrorMessage(errCode);
            return regDst;
        }
        /// <summary>
        /// 生成由平行线组成的网格区域
        /// (不建议使用 会影响当前区域--只存留最后生成网格的区域 建议新建一个新区域并对其赋值生成网格区域)
        /// </summary>
        /// <param name="rowSteps">行步增量 </param>
        /// <param name="columnSteps">列步增量 </param>
        /// <param name="type">不同类型的外观填充模型的网格 </param>
        /// <param name="width">图像内生成的网格 </param>
        /// <param name="height">图像内生成以像素为单位的网格像素高度 </param>
        public void MvpGenGridRegion(double rowSteps, double columnSteps, ERegionGridType type, int width, int height)
        {
            // Works on this instance's own struct: the native call rewrites it, and Update stores
            // the result without releasing anything first.
            MvpRegionStruct regSrc = this.GetRegionStruct();
            int errCode = RegionApi.mvpGenGridRegion(ref regSrc, (float)rowSteps,
            (float)columnSteps, (int)type, width, height);
            MvpAPI.ErrorMessage(errCode);
            Update(regSrc);
        }

        /// <summary>
        /// 测试两个地区区域是否相等
        /// </summary>
        /// <param name="testRegion">要求相同位置的区域</param>
        /// <returns>比较结果</returns>
        public int MvpTestEqualRegion(MvpRegions testRegion)
        {
            // ret starts at -1 and keeps that value unless errInfo comes back as 1, in which case
            // the int behind equRegPtr is read.
            int ret = -1;
            MvpRegionStruct regSrc1 = this.GetRegionStruct();
            MvpRegionStruct regSrc2 = testRegion.GetRegionStruct();
            IntPtr equRegPtr = IntPtr.Zero;
            int errInfo = -1;
            int errCode = RegionApi.mvpTestEqualRegion(ref regSrc1, ref regSrc2, ref equRegPtr, ref errInfo);
            if (errInfo == 1)
            {
                ret = MarshalTool.MarshalPtrToStruct<int>(equRegPtr);
            }
            else
            {
                // Any other errInfo is reported as MVP_REG_INLENTHERR before errCode itself is
                // reported.
                MvpAPI.ErrorMessage(ErrorInfoEnum.MVP_REG_INLENTHERR);
            }
            MvpAPI.ErrorMessage(errCode);
            // The native tuple is cleared after the int is read from it, and also when nothing was
            // read.
            RegionApi.mvpClearRegionTuple(equRegPtr);
            return ret;
        }
        /// <summary>
        /// 可以计算出两个区域中的最小距离
        /// </summary>
        /// <param name="regions2">区域 </param>
        /// <param name="row1">第一个区域中最近点的行坐标 </param>
        /// <param name="column1">第一个区域中最近点的列坐标 </param>
        /// <param name="row2">第二个匹配区域的区域的行坐标 </param>
        /// <param name="column2">第二个匹配区域的区域的列坐标 </param>
        /// <returns>两个区域之间的最小距离 </returns>
        public double MvpDistanceRrMin(MvpRegions regions2, out int row1, out int column1,
          out int row2, out int column2)
        {
            // Works like the array overload below, but only the first point pair and distance are
            // handed back.
            MvpRegionStruct regSrc1 = this.GetRegionStruct();
            MvpRegionStruct regSrc2 = regions2.GetRegionStruct();
            IntPtr distMin = IntPtr.Zero, row1_ = IntPtr.Zero, column1_ = IntPtr.Zero, row2_ = IntPtr.Zero, column2_ = IntPtr.Zero;
            int num = 0;
            int errCode = RegionApi.mvpDistanceRrMin(ref regSrc1, ref regSrc2, ref distMin,
                 ref row1_, ref column1_, ref row2_, ref column2_, ref num);
            MvpAPI.ErrorMessage(errCode);
            // All five tuples are copied into managed arrays before they are cleared further down.
            double[] distMin_ = MarshalTool.MarshalPtrToStructArray<double>(distMin, num).ToArray();
            short[] row1Array = MarshalTool.MarshalPtrToStructArray<short>(row1_, num).ToArray();
            short[] column1Array = MarshalTool.MarshalPtrToStructArray<short>(column1_, num).ToArray();
            short[] row2Array = MarshalTool.MarshalPtrToStructArray<short>(row2_, num).ToArray();
            short[] column2Array = MarshalTool.MarshalPtrToStructArray<short>(column2_, num).ToArray();
            // Only the first entry is used; when num is 0, these [0] reads throw
            // IndexOutOfRangeException.
            row1 = row1Array[0];
            column1 = column1Array[0];
            row2 = row2Array[0];
            column2 = column2Array[0];
            errCode = RegionApi.mvpClearRegionTuple(distMin);
            MvpAPI.ErrorMessage(errCode);
            errCode = RegionApi.mvpClearRegionTuple(row1_);
            MvpAPI.ErrorMessage(errCode);
            errCode = RegionApi.mvpClearRegionTuple(column1_);
            MvpAPI.ErrorMessage(errCode);
            errCode = RegionApi.mvpClearRegionTuple(row2_);
            MvpAPI.ErrorMessage(errCode);
            errCode = RegionApi.mvpClearRegionTuple(column2_);
            MvpAPI.ErrorMessage(errCode);
            return distMin_[0];
        }

        /// <summary>
        /// 可以计算出两个区域中的最小距离(对应的多个行列距离最近的点的坐标)
        /// </summary>
        /// <param name="regions2">区域 </param>
        /// <param name="row1">第一个区域中最近点的行坐标数组 </param>
        /// <param name="column1">第一个区域中最近点的列坐标数组 </param>
        /// <param name="row2">第二个匹配区域的区域的行坐标数组 </param>
        /// <param name="column2">第二个匹配区域的区域的列坐标数组 </param>
        /// <returns>两个区域之间的最小距离 </returns>
        public double[] MvpDistanceRrMin(MvpRegions regions2, out int[] row1, out int[] column1,
          out int[] row2, out int[] column2)
        {
            MvpRegionStruct regSrc1 = this.GetRegionStruct();
            MvpRegionStruct regSrc2 = regions2.GetRegionStruct();
            IntPtr distMin = IntPtr.Zero, row1_ = IntPtr.Zero, column1_ = IntPtr.Zero, row2_ = IntPtr.Zero, column2_ = IntPtr.Zero;
            int num = 0;
            int errCode = RegionApi.mvpDistanceRrMin(ref regSrc1, ref regSrc2, ref distMin,
                 ref row1_, ref column1_, ref row2_, ref column2_, ref num);
            MvpAPI.ErrorMessage(errCode);
            double[] distMin_ = MarshalTool.MarshalPtrToStructArray<double>(distMin, num).ToArray();
            short[] row1Array = MarshalTool.MarshalPtrToStructArray<short>(row1_, num).ToArray();
            short[] column1Array = MarshalTool.MarshalPtrToStructArray<short>(column1_, num).ToArray();
            short[] row2Array = MarshalTool.MarshalPtrToStructArray<short>(row2_, num).ToArray();
            short[] column2Array = MarshalTool.MarshalPtrToStructArray<short>(column2_, num).ToArray();
            // The output arrays are sized from num, the count the native call reports.
            row1 = new int[num];
            column1 = new int[num];
            row2 = new int[num];
            column2 = new int[num];
            for (int i = 0; i < num; i++)
            {
                row1[i] = row1Array[i];
                column1[i] = column1Array[i];
                row2[i] = row2Array[i];
                column2[i] = column2Array[i];
            }
            errCode = RegionApi.mvpClearRegionTuple(distMin);
            MvpAPI.ErrorMessage(errCode);
            errCode = RegionApi.mvpClearRegionTuple(row1_);
            MvpAPI.ErrorMessage(errCode);
            errCode = RegionApi.mvpClearRegionTuple(column1_);
            MvpAPI.ErrorMessage(errCode);
            errCode = RegionApi.mvpClearRegionTuple(row2_);
            MvpAPI.ErrorMessage(errCode);
            errCode = RegionApi.mvpClearRegionTuple(column2_);
            MvpAPI.ErrorMessage(errCode);
            return distMin_;
        }

        /// <summary>
        /// 计算共生矩阵
        /// <para>方向的定义是顺时针的，像一个时钟，0为从左到右，1是右上到左下，2是从下到上，3是左上到右下，第一个参数像素是类型的局部直方图和其cggm，图像内区域所在的位置，然后落不进图片内的，各为各存值</para>
        /// </summary>
        /// <param name="image">存放图片的对象</param> 
        /// <param name="ldGray">计算点坐标(用区域计算领域可以用0)</param>
        /// <param name="direction">扫描方向：0,1,2,3</param>
        /// <returns>共生矩阵图像</returns>
        private MvpImage MvpGenCoocMatrix(MvpImage image, int ldGray, int direction)
        {
            // The empty image's struct is passed by ref so the native call can fill it, and
            // dst.Update then copies it back into the managed image.
            MvpImageStruct imgBase = image.GetImageStruct();
            MvpRegionStruct regSrc = this.GetRegionStruct();
            MvpImage dst = new MvpImage();
            MvpImageStruct imgDst = dst.GetImageStruct();
            int errCode = ToolInterfaceApi.mvpGenCoocMatrix(ref imgBase, ref regSrc, ref imgDst, ldGray, direction);
            MvpAPI.ErrorMessage(errCode);
            dst.Update(imgDst);
            return dst;
        }

        /// <summary>
        ///  测试两个地区区域是否相等
        ///  <para>相同参数的替代方法有区域相等</para>
        /// </summary>
        /// <param name="testRegion">要求相同位置的区域</param>
        /// <returns>比较结果</returns>
        public int mvpTestEqualRegion(MvpRegions testRegion)
        {
            // Same body as MvpTestEqualRegion: -1 unless errInfo is 1, and the tuple is cleared
            // afterwards.
            int ret = -1;
            MvpRegionStruct regSrc1 = this.GetRegionStruct();
            MvpRegionStruct regSrc2 = testRegion.GetRegionStruct();
            IntPtr equRegPtr = IntPtr.Zero;
            int errInfo = -1;
            int errCode = RegionApi.mvpTestEqualRegion(ref regSrc1, ref regSrc2, ref equRegPtr, ref errInfo);
            if (errInfo == 1)
            {
                ret = MarshalTool.MarshalPtrToStruct<int>(equRegPtr);
            }
            else
            {
                MvpAPI.ErrorMessage(ErrorInfoEnum.MVP_REG_INLENTHERR);
            }
            MvpAPI.ErrorMessage(errCode);
            RegionApi.mvpClearRegionTuple(equRegPtr);
            return ret;
        }

        /// <summary>
        /// 计算共生矩阵特征值
        /// </summary>
        /// <param name="image">图片对象</param> 
        /// <param name="ldGray">计算点坐标</param>
        /// <param name="direction">扫描方向：0,1,2,3</param>
        /// <param name="correlation">输出相关性</param>
        /// <param name="homogeneity">输出均匀度</param>
        /// <param name="contrast">输出对比度</param>
        /// <returns>返回输入图像的能量</returns>
        public double MvpCoocFeatureImage(MvpImage image, int ldGray, int direction, out double correlation,
            out double homogeneity, out double contrast)
        {
            // The four float outputs are widened to double; energy is returned and the other three
            // go out.
            MvpImageStruct imgBase = image.GetImageStruct();
            MvpRegionStruct regSrc = this.GetRegionStruct();
            float energy, corr, homo, contrs;
            int errCode = ToolInterfaceApi.mvpCoocFeatureImage(ref imgBase, ref regSrc, ldGray, direction,
                          out  energy, out  corr, out homo, out  contrs);
            MvpAPI.ErrorMessage(errCode);
            double value = energy;
            correlation = corr;
            homogeneity = homo;
            contrast = contrs;
            return value;
        }

        /// <summary>
        /// 将区域细化为骨架线 
        /// </summary>
        public MvpRegions MvpSkeleton()
        {
            // Uses the result region's own struct as the destination, and Update then copies the
            // filled struct into regDst.
            MvpRegions regDst = new MvpRegions();
            MvpRegionStruct regSrc = this.GetRegionStruct();
            MvpRegionStruct regionDst = regDst.GetRegionStruct();
            int errCode = RegionApi.mvpSkeleton(ref regSrc, ref regionDst);
            MvpAPI.ErrorMessage(errCode);
            regDst.Update(regionDst);
            return regDst;
        }

        /// <summary>
        /// 针对每一条线段区域和区域的任意对象之间的距离(输出最小距离和最大距离数组)
        /// <para>参数通过行列数组区域的两点坐标传入，后会计算出区域和任意点的距离</para>
        /// </summary>
        /// <param name="row1">角的行坐标区域 </param>
        /// <param name="column1">区域的角列坐标 </param>
        /// <param name="row2">角的行坐标区域 </param>
        /// <param name="column2">区域的角列坐标 </param>
        /// <param name="distanceMin">输出计算，输入的一行部分区域之间的距离和，距离图像部分的区域的最小距离 </param>
        /// <param name="diatanceMax">计算距离输入区域的部分线的行和列之间计算输入区域的部分之间的距离和最大最大的距离</param>
        public void MvpDistanceLr(double[] row1, double[] column1, double[] row2, double[] column2,
          out double[] distanceMin, out double[] diatanceMax)
        {
            // All four arrays must share one length. A mismatch is reported but not returned on,
            // and row1.Length is used both as the segment count and as the number of distances
            // read back.
            if (row1.Length != column1.Length || column1.Length != row2.Length || row2.Length != column2.Length)
            {
                MvpAPI.ErrorMessage(ErrorInfoEnum.MVP_REG_INLENTHERR);
            }
            MvpRegionStruct regSrc = this.GetRegionStruct();
            IntPtr distanceMin_ = IntPtr.Zero;
            IntPtr distanceMax_ = IntPtr.Zero;
            // Passing ref to element 0 hands the native code the start of each coordinate array.
            int errCode = RegionApi.mvpDistanceLr(ref regSrc, ref row1[0], ref column1[0],
                  ref row2[0], ref column2[0], row1.Length, ref distanceMin_, ref distanceMax_);
            MvpAPI.ErrorMessage(errCode);
            distanceMin = MarshalTool.MarshalPtrToStructArray<double>(distanceMin_, row1.Length).ToArray();
            diatanceMax = MarshalTool.MarshalPtrToStructArray<double>(distanceMax_, row1.Length).ToArray();
            errCode = RegionApi.mvpClearRegionTuple(distanceMin_);
            MvpAPI.ErrorMessage(errCode);
            errCode = RegionApi.mvpClearRegionTuple(distanceMax_);
            MvpAPI.ErrorMessage(errCode);
        }

        /// <summary>
        /// 针对每一条线段区域和区域的任意对象之间的距离(输出最小距离和最大距离)
        /// <para>参数通过行列数组区域的两点坐标传入，后会计算出区域和任意点的距离</para>
        /// </summary>
        /// <param name="row1">角的行坐标区域 </param>
        /// <param name="column1">区域的角列坐标 </param>
        /// <param name="row2">角的行坐标区域 </param>
        /// <param name="column2">区域的角列坐标 </param>
        /// <param name="distanceMin">输出计算，输入的一行部分区域之间的距离和，距离图像部分的区域的最小距离 </param>
        /// <param name="diatanceMax">计算距离输入区域的部分线的行和列之间计算输入区域的部分之间的距离和最大最大的距离</param>
        public void MvpDistanceLr(double row1, double column1, double row2, double column2,
         out double distanceMin, out double diatanceMax)
        {
            // The four value parameters are passed by ref as one-element arrays with count 1.
            MvpRegionStruct regSrc = this.GetRegionStruct();
            IntPtr distanceMin_ = IntPtr.Zero;
            IntPtr distanceMax_ = IntPtr.Zero;
            int errCode = RegionApi.mvpDistanceLr(ref regSrc, ref row1, ref column1,
                  ref row2, ref column2, 1, ref distanceMin_, ref distanceMax_);
            MvpAPI.ErrorMessage(errCode);
            // One double is read from each tuple, and both tuples are cleared after that.
            distanceMin = MarshalTool.MarshalPtrToStruct<double>(distanceMin_);
            diatanceMax = MarshalTool.MarshalPtrToStruct<double>(distanceMax_);
            errCode = RegionApi.mvpClearRegionTuple(distanceMin_);
            MvpAPI.ErrorMessage(errCode);
            errCode = RegionApi.mvpClearRegionTuple(distanceMax_);
            MvpAPI.ErrorMessage(errCode);
        }

        /// <summary>
        /// 计算每个区域的模糊熵
        /// </summary>
        /// <param name="image">图像 </param>
        /// <param name="apar">a参数值必须为负 </param>
        /// <param name="cpar">c参数值 </param>
        /// <returns>特征值</returns>
        public double[] MvpFuzzyEntropy(MvpImage image, int apar, int cpar)
        {
            // regSrc is passed by ref, and its nRegions as it stands after the call decides how
            // many floats are read from ptr; zero regions gives an empty array.
            IntPtr ptr = IntPtr.Zero;
            MvpRegionStruct regSrc = this.GetRegionStruct();
            MvpImageStruct imge = image.GetImageStruct();
            int errCode = ToolInterfaceApi.mvpFuzzyEntropy(ref regSrc, ref imge, apar, cpar, ref ptr);
            MvpAPI.ErrorMessage(errCode);
            double[] dst = new double[0];
            if (regSrc.nRegions > 0)
            {
                float[] pointerArray = MarshalTool.MarshalPtrToStructArray1<float>(ptr, regSrc.nRegions);
                dst = new double[regSrc.nRegions];
                for (int i = 0; i < regSrc.nRegions; i++)
                {
                    dst[i] = pointerArray[i];
                }
            }
            return dst;
        }

        /// <summary>
        /// 确定一个片段(细线)所包围的区域
        /// </summary>
        /// <param name="mode">轮廓的计算方法 </param>
        /// <returns>用对象元组函数返回输入区域的轮廓 </returns>
        public MvpContours MvpGenContourRegionXld(EContoursModelType mode)
        {
            // The MvpContours constructor does the conversion; this method only forwards the
            // region and mode.
            MvpContours contour = new MvpContours(this, mode);
            return contour;
        }

        /// <summary>
        /// 取出输入区域周边所有点做出的区域
        /// <para>取出一个区域识别的点中取 出区域框框住的范围的和作出一个mvpregion区域做出区域的外层为区域 内层为背景且背景与get_region_points返回的坐标值相同</para>
        /// </summary>
        /// <param name="mvpRegBoundaryType">区域泛化类型</param>
        /// <returns>输出区域</returns>
        public MvpRegions MvpBoundary(EMvpRegBoundaryType mvpRegBoundaryType)
        {
            // Same destination pattern as MvpSkeleton, with the boundary type passed as an int.
            MvpRegions regDst = new MvpRegions();
            MvpRegionStruct regSrc = this.GetRegionStruct();
            MvpRegionStruct regionDst = regDst.GetRegionStruct();
            int errCode = RegionApi.mvpBoundary(ref regSrc, ref regionDst, (int)mvpRegBoundaryType);
            MvpAPI.ErrorMessage(errCode);
            regDst.Update(regionDst);
            return regDst;

        }
        #endregion
    }
}
