/*
 * Wraps one native image in a managed object and forwards image-processing calls to native
 * libraries. Most operations follow one shape: take a struct snapshot with GetImageStruct, or pass
 * this to a tool object. Native code fills a freshly created destination image, the status goes to
 * MvpAPI.ErrorMessage, and the destination is returned. Update copies a native struct back into
 * the fields, while updateImage and UsingDomainImage move native buffers between objects and
 * release the old ones first. Native memory is freed through Dispose or the finalizer, guarded by
 * a non-zero meta. Reading isShowMemory also publishes the current image as packed BGR bytes into
 * a named memory-mapped file, through static state on SharedMemoryHelper.
 */
using System;
using System.IO.MemoryMappedFiles;
using System.Runtime.InteropServices;
using MelvaRa.Region.Params;

namespace MelvaRa.Common.Params
{
    /// <summary>
    /// Holds one native image as plain fields: width, height, channel count, data type, a pixel
    /// pointer and a meta handle that the native release call consumes. An instance owns that
    /// native memory, and Dispose or the finalizer frees it. Clone goes through MvpCopyImage, so a
    /// clone is always a separate destination object rather than this one.
    /// </summary>
    public class MvpImage : MvpCore.MvpObject, IDisposable, ICloneable
    {
        /// <summary>
        /// Marshaled by value as exactly 24 ints. The class never reads it; it only passes it
        /// between this object and MvpImageStruct in GetImageStruct, Update, updateImage,
        /// UsingDomainImage and the byte[] constructor.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 24)] internal int[] reserved;
        /// <summary>
        /// Native handle of the image. IntPtr.Zero means nothing is owned: Dispose, the finalizer,
        /// ResetImage and UsingDomainImage all skip releasing when it is zero. updateImage zeroes
        /// it on the image it takes over from, so that image no longer releases the handle it
        /// handed on.
        /// </summary>
        internal IntPtr meta;
        /// <summary>
        /// Checked by Dispose and the finalizer before any release; a release happens only while it
        /// is false. Constructors that build a native image explicitly set it to false.
        /// </summary>
        internal bool isDispose;
        /// <summary>
        /// Each lowercase getter exposes an internal auto-property read-only, so only this assembly
        /// can change size and type, normally through Update.
        /// </summary>
        public int channel => Channel;
        /// <summary>
        /// Channel count taken from the native struct. The byte[] constructor sets 1 or 3, Dispose
        /// resets it to 0 after a successful release, and the finalizer sets it to 1.
        /// </summary>
        internal int Channel { get; set; }

        /// <summary>
        /// Numeric data-type code from the native struct. MvpGetImageType turns it into a name, and
        /// the byte[] constructor always stores 0.
        /// </summary>
        public int dataType => DataType;
        internal int DataType { get; set; }


        /// <summary>
        /// Pixel width. Every byte count in this class multiplies it by height; for example, 640 x
        /// 480 gives 307,200 pixels.
        /// </summary>
        public int width => Width;
        internal int Width { get; set; }

        /// <summary>
        /// Reading this property does work rather than report a value. It leaves a three-channel
        /// copy of this image in SharedMemoryHelper.currentMvpImage and writes that copy's bytes to
        /// offset 0 of the named map. It returns 0 on every path, including after a caught
        /// exception.
        /// </summary>
        internal int isShowMemory
        {
            get
            {
                // Everything runs inside one try. Any exception from the native calls, the channel
                // check, the map or the copy ends in the catch, which also returns 0.
                try
                {
                    // Opens the named map if it already exists, otherwise creates it with a
                    // 75,000,000-byte capacity. The view below spans the same size.
                    var mmf = MemoryMappedFile.CreateOrOpen("SharedMemoryImage", 75000000L);
                    // Counts one byte per channel; for example, 640 x 480 x 1 = 307,200. A zero
                    // count, meaning an empty image, returns before any conversion or write.
                    int imageDataLength = width * height * channel;
                    if (imageDataLength == 0)
                        return 0;

                    // A snapshot of this image for the native check. It is passed by ref, so
                    // native code can change only the copy, never this object's fields.
                    MvpImageStruct tempMvpImage = this.GetImageStruct();
                    int isOk = -1;
                    // The native check writes its verdict into isOk. Only 0 takes the domain path.
                    // Any other value, including the initial -1 if nothing is written, takes the
                    // plain copy path.
                    ToolInterface.ToolInterfaceApi.mvpJudgeImageInfo(ref tempMvpImage, out isOk, 0, 4, 0);
                    if (isOk == 0)
                    {
                        // The domain image is written into the helper's own domainImg struct. The
                        // next line then releases the helper's current image and adopts that
                        // native buffer in its place.
                        ToolInterface.ToolInterfaceApi.mvpGetDomainImage(ref tempMvpImage,
                            ref SharedMemoryHelper.currentMvpImage.domainImg, 4, 0);

                        SharedMemoryHelper.currentMvpImage.UsingDomainImage();
                        // This branch tests this image's channel count, not that of the adopted
                        // domain image. One channel is expanded to BGR. Three channels keep the
                        // adopted domain image as it is. Any other count throws, and the catch
                        // turns that into 0.
                        if (channel == 1)
                        {
                            // Replaces the helper's reference with a new packed BGR conversion of
                            // the domain image it just adopted.
                            SharedMemoryHelper.currentMvpImage =
                                SharedMemoryHelper.currentMvpImage.MvpGrayToBgr(EMvpImgPixelFormat.MVP_IMGPF_PACKED);
                        }
                        else if (channel == 3)
                        {
                           
                        }
                        else
                        {
                            throw new Exception("不支持的图像格式");
                        }
                    }
                    else
                    {
                        // Without the domain path, this image itself is the source. Gray is
                        // converted to packed BGR and three channels are copied with MvpCopyImage,
                        // so the helper always holds a separate MvpImage object, never this one.
                        if (channel == 1)
                        {
                            SharedMemoryHelper.currentMvpImage =
                                MvpGrayToBgr(EMvpImgPixelFormat.MVP_IMGPF_PACKED);
                        }
                        else if (channel == 3)
                        {
                            SharedMemoryHelper.currentMvpImage = MvpCopyImage();
                        }
                        else
                        {
                            throw new Exception("不支持的图像格式");
                        }
                    }

                    // The accessor is disposed at the end of this block, so the view exists only
                    // for this one write.
                    using (MemoryMappedViewAccessor accessor = mmf.CreateViewAccessor(0, 75000000L))
                    {
                        // The managed staging buffer is static and reused across reads. It is
                        // created on first use, replaced when a frame needs more bytes, and never
                        // shrunk. After a 1920 x 1080 frame (6,220,800 bytes), a later 640 x 480
                        // frame reuses the larger array.
                        if (SharedMemoryHelper.imageDataArrayBuff == null)
                        {
                            SharedMemoryHelper.imageDataArrayBuff = new byte[height * width * 3];
                        }
                        else
                        {
                            if (height * width * 3 > SharedMemoryHelper.imageDataArrayBuff.Length)
                            {
                                SharedMemoryHelper.imageDataArrayBuff = new byte[height * width * 3];
                            }
                        }

                        // Copies height x width x 3 bytes from the helper image's pixel pointer,
                        // for example 640 x 480 x 3 = 921,600. The count is computed from this
                        // image's dimensions, not from the helper image's fields.
                        Marshal.Copy(SharedMemoryHelper.currentMvpImage.imageData, SharedMemoryHelper.imageDataArrayBuff, 0,
                            height * width * 3);
                        // Places the frame at offset 0. A frame larger than the 75,000,000-byte
                        // view, about 25,000,000 pixels at three bytes each, makes WriteArray
                        // throw, and the catch absorbs it.
                        accessor.WriteArray(0, SharedMemoryHelper.imageDataArrayBuff, 0, height * width * 3);
                        byte isOKFlag = accessor.ReadByte(5);
                    }

                    return 0;
                }
                catch (Exception e)
                {
                    return 0;
                }
            }
            
        }
        /// <summary>
        /// Receives a domain image written into it by native code, as isShowMemory does on the
        /// helper's image. UsingDomainImage moves it into the main fields and resets it. Dispose
        /// and the finalizer release it while its meta is still non-zero.
        /// </summary>
        internal MvpImageStruct domainImg = new MvpImageStruct();
        /// <summary>
        /// Pixel height, multiplied with width for every byte count in this class.
        /// </summary>
        public int height => Height;
        internal int Height { get; set; }


        /// <summary>
        /// The raw pixel pointer is exposed as it is. Anything reading through it has to finish
        /// before Dispose or the finalizer calls the native release on this image.
        /// </summary>
        public IntPtr imageData => RawDataPtr;


        /// <summary>
        /// Computed on every read by asking native code; the value is never cached.
        /// </summary>
        public EMvpImgPixelFormat PixelFormat => MvpGetImagePixelFormat();


        /// <summary>
        /// Also computed on every read. See MvpGetImageColorSpace for how images that are not
        /// three-channel are answered.
        /// </summary>
        public EColorSpace ColorSpace => MvpGetImageColorSpace();

        /// <summary>
        /// 通过当前图像中的domain部分减少图像
        /// </summary>
        /// <param name="region">输入的域</param>
        /// <returns></returns>
        public MvpImage MvpReduceDomain(Region.Params.MvpRegions region)
        {
            // The result wrapper. Its fields are replaced through Update with the struct that the
            // native reduce fills.
            MvpImage imageDst = new MvpImage();
            MvpImageStruct imageSrc = GetImageStruct();
            MvpImageStruct imageResult = new MvpImageStruct();
            // The output struct starts as an empty native image. This status is then overwritten
            // by the reduce call, so only the reduce call's status is reported.
            Int32 result = ToolInterface.ToolInterfaceApi.mvpCreateEmptyImage(ref imageResult);
            Region.Params.MvpRegionStruct region1 = region.GetRegionStruct();
            result = Region.RegionApi.mvpReduceDomain(ref imageSrc, ref region1, ref imageResult);
            // The source struct went to native code by ref, so Update writes back whatever native
            // code left in it. Both this object and the result can change.
            Update(imageSrc);
            imageDst.Update(imageResult);
            // Status is reported only after both objects were updated, so their fields already
            // hold what native code wrote, even for an error code.
            MvpAPI.ErrorMessage(result);
            return imageDst;

        }

        /// <summary>
        /// 计算在对应图像域中的模糊熵
        /// </summary>
        /// <param name="regions"></param>
        /// <param name="apar">模式为模糊熵的过渡区域宽度，整数类型，范围[1,10]，默认值为1</param>
        /// <param name="cpar">模糊熵的函数类型，整数类型，支持范围[1,2]，默认为2</param>
        /// <returns></returns>
        public double[] MvpFuzzyEntropy(Region.Params.MvpRegions regions, int apar, int cpar)
        {
            // Receives a native pointer to one float per region. It stays zero if native code
            // writes nothing.
            IntPtr tempOut_Ptr = IntPtr.Zero;
            Region.Params.MvpRegionStruct region = regions.GetRegionStruct();
            MvpImageStruct image = GetImageStruct();
            int result = ToolInterface.ToolInterfaceApi.mvpFuzzyEntropy(ref region, ref image, apar, cpar, ref tempOut_Ptr);
            MvpAPI.ErrorMessage(result);

            double[] tempOutResult = new double[0];

            // The region count from the snapshot decides how many floats are read. With 0 regions
            // the pointer is never dereferenced and an empty array is returned.
            if (region.nRegions > 0)
            {
                // Reads nRegions floats from the pointer and widens each to double; 3 regions give
                // three values.
                var tempOut = MarshalTool.MarshalPtrToStructArray1<float>(tempOut_Ptr,
                    region.nRegions);
                tempOutResult = new double[region.nRegions];
                for (var i = 0; i < region.nRegions; i++)
                {
                    tempOutResult[i] = tempOut[i];
                }
            }
            return tempOutResult;

        }

        /// <summary>
        /// 完整的默认区域
        /// </summary>
        /// <returns></returns>
        public MvpImage MvpFullDomain()
        {
            // Same shape as MvpReduceDomain without a region: an empty output struct, the native
            // call with the source by ref, a write-back to both objects, then the status.
            MvpImage imageDst = new MvpImage();
            MvpImageStruct imageSrc = GetImageStruct();
            MvpImageStruct imageResult = new MvpImageStruct();
            Int32 result = ToolInterface.ToolInterfaceApi.mvpCreateEmptyImage(ref imageResult);
            result = Region.RegionApi.mvpFullDomain(ref imageSrc, ref imageResult);
            Update(imageSrc);
            imageDst.Update(imageResult);
            MvpAPI.ErrorMessage(result);
            return imageDst;
        }

        /// <summary>
        /// 获取域的二进制图图像
        /// </summary>
        /// <returns></returns>
        public Region.Params.MvpRegions MvpGetDomain()
        {
            // Starts from a new region set's struct so native code can fill it. This image's
            // struct is passed by ref and written back afterwards.
            Region.Params.MvpRegions Regions = new Region.Params.MvpRegions();
            Region.Params.MvpRegionStruct RegionsStruct = Regions.GetRegionStruct();
            MvpImageStruct imageStruct = GetImageStruct();
            Int32 result = Region.RegionApi.mvpGetDomain(ref imageStruct, ref RegionsStruct);
            Update(imageStruct);
            Regions.Update(RegionsStruct);
            MvpAPI.ErrorMessage(result);
            return Regions;
        }

        /// <summary>
        /// 创建矩形的感兴趣度
        /// </summary>
        /// <param name="row1">矩形左上界行坐标</param>
        /// <param name="column1">矩形左上界列坐标</param>
        /// <param name="row2">矩形右下界行坐标</param>
        /// <param name="column2">矩形右下界列坐标</param>
        /// <returns></returns>
        public MvpImage MvpRectangle1Domain(Int32 row1, Int32 column1, Int32 row2, Int32 column2)
        {
            // The result is a new image filled by native code for the given corners. The corner
            // values pass through unchanged, row before column, with no range check here.
            MvpImage imageDst = new MvpImage();
            MvpImageStruct imageSrc = GetImageStruct();
            MvpImageStruct imageResult = new MvpImageStruct();
            Int32 result = ToolInterface.ToolInterfaceApi.mvpCreateEmptyImage(ref imageResult);
            result = Region.RegionApi.mvpRectangle1Domain(ref imageSrc, ref imageResult, row1, column1, row2, column2);
            Update(imageSrc);
            imageDst.Update(imageResult);
            MvpAPI.ErrorMessage(result);
            return imageDst;
        }
        /// <summary>
        /// 计算单通道图像的灰度边界
        /// </summary>
        /// <param name="minGray">最小灰度值</param>
        /// <param name="maxGray">最大灰度值</param>
        /// <returns></returns>
        public Region.Params.MvpRegions MvpThreshold(double minGray, double maxGray)
        {

            Region.Params.MvpRegions Regions = new Region.Params.MvpRegions();
            Region.Params.MvpRegionStruct region1 = new Region.Params.MvpRegionStruct();
            MvpImageStruct image = GetImageStruct();
            // Both gray bounds are truncated toward zero, so 127.9 becomes 127 and -0.5 becomes 0.
            // Unlike the domain methods, this image's struct is not written back.
            Int32 result = Region.RegionApi.mvpThresholdDomainEx(ref image, ref region1, (int)minGray, (int)maxGray);
            Regions.Update(region1);
            MvpAPI.ErrorMessage(result);
            return Regions;

        }

        /// <summary>
        /// 方差阈值
        /// </summary>
        /// <param name="maskWidth">滤波横坐标</param>
        /// <param name="maskHeight"> 滤波纵坐标</param> 
        /// <param name="stdDevScale"> 方差缩放值</param> 
        /// <param name="absThreshold">  方差绝对阈值</param> 
        /// <param name="lightOrDark">  方差明暗</param> 
        /// <returns></returns>
        public Region.Params.MvpRegions MvpVarThreshold(
            Int32 maskWidth,
            Int32 maskHeight,
            double stdDevScale,
            Int32 absThreshold,
            Region.Params.ESeparateLighType lightOrDark)
        {
            Region.Params.MvpRegions Regions = new Region.Params.MvpRegions();
            Region.Params.MvpRegionStruct region1 = new Region.Params.MvpRegionStruct();
            MvpImageStruct image = GetImageStruct();
            // Mask sizes and the absolute threshold pass unchanged, stdDevScale stays double, and
            // lightOrDark goes as its enum's int value.
            Int32 result = Region.RegionApi.mvpVarThresholdDomainEx(ref image, ref region1, maskWidth, maskHeight, stdDevScale, absThreshold, (Int32)lightOrDark);
            Regions.Update(region1);
            MvpAPI.ErrorMessage(result);
            return Regions;
        }

        /// <summary>
        /// 动态阈值分割
        /// </summary>
        /// <param name="thresholdImage">阈值图像</param>
        /// <param name="offset">灰度偏移值</param>
        /// <param name="lightOrDark">明暗调节</param>
        /// <returns>分割得到的域</returns>
        /// <remarks>
        /// 动态阈值分割（Dynamic Thresholding Segmentation）根据每个像素灰度值及相应的灰度阈值进行比较，从而分割出目标像素。
        /// 动态阈值分割的过程实际上是将图像的灰度值与一个变化的阈值进行比较运算的结果，这里的动态阈值的含义就是阈值是通过计算得到的与像素值处于不同位置的灰度值。
        /// 动态阈值分割之前，需要调用MvpMeanImage函数、MvpEmphasize函数来获得模板图像，通过输入参数阈值偏移量offset进行微调阈值的大小。
        /// </remarks>
        public Region.Params.MvpRegions MvpDynThreshold(MvpImage thresholdImage, Int32 offset, Region.Params.ESeparateLighType lightOrDark)
        {
            Region.Params.MvpRegions Regions = new Region.Params.MvpRegions();
            Region.Params.MvpRegionStruct region1 = new Region.Params.MvpRegionStruct();
            MvpImageStruct image = GetImageStruct();
            // thresholdImage is only snapshotted and never updated. Both image structs go by ref,
            // but only the region result is copied back into an object.
            MvpImageStruct refImage = thresholdImage.GetImageStruct();
            Int32 result = Region.RegionApi.mvpDynThresholdDomainEx(ref image, ref refImage, ref region1, offset, (Int32)lightOrDark);
            Regions.Update(region1);
            MvpAPI.ErrorMessage(result);
            return Regions;
        }
        /// <summary>
        /// 按照已选择的阈值方法计算单通道图像的灰度边界
        /// </summary>
        /// <param name="method">阈值方法</param>
        /// <param name="lightDark">明暗模式</param>
        /// <param name="usedThreshold">阈值计算结果</param>
        /// <returns></returns>
        public Region.Params.MvpRegions MvpBinaryThreshold(Region.Params.ESeparatemethodType method, Region.Params.ESeparateLighType lightDark, out Int32 usedThreshold)
        {
            // usedThreshold must be assigned before it can be passed by ref. It stays 0 unless
            // native code writes the threshold it chose.
            usedThreshold = 0;
            Region.Params.MvpRegions Regions = new Region.Params.MvpRegions();
            Region.Params.MvpRegionStruct region1 = new Region.Params.MvpRegionStruct();
            MvpImageStruct image = GetImageStruct();
            Int32 result = Region.RegionApi.mvpBinaryThresholdDomainEx(ref image, ref region1, (Int32)method, (Int32)lightDark, ref usedThreshold);
            Regions.Update(region1);
            MvpAPI.ErrorMessage(result);
            return Regions;
        }
        /// <summary>
        /// 根据已选的阈值方法计算单通道图像的二值阈值边界
        /// </summary>
        /// <returns></returns>
        public Region.Params.MvpRegions MvpBinThreshold()
        {
            Region.Params.MvpRegions Regions = new Region.Params.MvpRegions();
            Region.Params.MvpRegionStruct region1 = new Region.Params.MvpRegionStruct();
            MvpImageStruct image = GetImageStruct();
            // Same steps as MvpBinaryThreshold, but the method and polarity are left to native
            // code and no threshold comes back.
            Int32 result = Region.RegionApi.mvpBinThresholdDomainEx(ref image, ref region1);
            Regions.Update(region1);
            MvpAPI.ErrorMessage(result);
            return Regions;
        }
        #region Variable definition

        /// <summary>
        /// Helper objects created for each image. The interface tool backs channel, conversion,
        /// size and file calls, the arithmetic tool backs filters and pixel math, and
        /// internalRegionTool backs most region statistics.
        /// </summary>
        internal ToolInterface.ToolInterfaceTool internalInterfaceTool = new ToolInterface.ToolInterfaceTool();
        internal MelvaRa.MvpArithmetic.MvpArithmeticTool internalArithmeticTool = new MvpArithmetic.MvpArithmeticTool();
        internal Region.RegionTool internalRegionTool = new Region.RegionTool(0, 0);
        /// <summary>
        /// A second RegionTool built with the same arguments. Only the region histogram and region
        /// intensity overloads use this one.
        /// </summary>
        internal Region.RegionTool tool = new Region.RegionTool(0, 0);


        #endregion

        #region Constructor

        /// <summary>
        /// 新建图像
        /// </summary>
        /// <param name="width">输出图像宽</param>
        /// <param name="height">输出图像高</param>
        /// <param name="imageData">图像数据</param>
        /// <remarks>
        /// 长度与宽度成绩必须是图像的数据长度，需要调用一次MvpFree函数，清除图像数据所占用的内存。
        /// </remarks>
        public MvpImage(int width, int height, byte[] imageData)
        {

            // Builds an image of the given size with data type 0 and copies the managed bytes into
            // the new native pixel buffer. The channel count is inferred from the array length.
            Common.Params.MvpImageStruct image = new Common.Params.MvpImageStruct();
            ToolInterface.ToolInterfaceApi.mvpCreateEmptyImage(ref image);
            int channel = 0;
            // The array length decides the channel count. At 640 x 480, 307,200 bytes mean one
            // channel and 921,600 mean three. Any other length keeps channel 0 and reports an
            // input-value error.
            if (imageData.Length == width * height)
            {
                channel = 1;
            }
            else if (imageData.Length == width * height * 3)
            {
                channel = 3;
            }
            else
            {
                MvpAPI.ErrorMessage(ErrorInfoEnum.MVP_ERR_INPUT_CONTROL_VALUE);
            }
            // Creates the pixel buffer with data type 0 and format 0. Height is passed before
            // width in this call.
            var result = ToolInterface.ToolInterfaceApi.mvpCreateImageEx(ref
                image, height, width, 0, channel, 0);
            // Copies imageData.Length bytes. For a length that matched a case above, that equals
            // width x height x channel.
            Marshal.Copy(imageData, 0, image.imageData, imageData.Length);
            Width = width;
            Height = height;
            DataType = 0;
            // Fields are set directly here instead of through Update, taking the pixel and meta
            // pointers from the struct that native code filled.
            RawDataPtr = image.imageData;
            Channel = channel;
            this.meta = image.meta;
            this.reserved = image.reserved;
        }
        #endregion


        #region public functions

        /// <summary>
        /// 将二值图像转换为区域
        /// </summary>
        /// <returns></returns>
        public Region.Params.MvpRegions MvpBinaryToRegion()
        {
            // Delegates to the region tool with this image by ref, and the tool fills the new
            // region set.
            Region.Params.MvpRegions regions = new Region.Params.MvpRegions();
            MvpImage inImage = this;
            ErrorInfoEnum result = this.internalRegionTool.mvpBinaryToRegion(ref
                inImage, ref regions);
            MvpAPI.ErrorMessage(result);
            return regions;
        }


        /// <summary>
        /// 计算两图像差值的绝对值
        /// </summary>
        /// <param name="imgSrc2">需要计算绝对值的图像2</param>
        /// <param name="mult">增益系数</param>
        /// <returns></returns>
        public MvpImage MvpAbsDiffImage(MvpImage imgSrc2, double mult
            )
        {
            MvpImage imgDst = new MvpImage();
            MvpImage imgSrc1 = this;

            // mult is narrowed to float, so digits beyond float precision are lost; for example,
            // 0.1 arrives as about 0.100000001490116.
            ErrorInfoEnum result = this.internalArithmeticTool.mvpAbsDiffImage
                (ref imgSrc1, ref imgSrc2, ref imgDst, (float)mult);
            MvpAPI.ErrorMessage(result);
            return imgDst;


        }
        /// <summary>
        /// 获取图片的绝对值
        /// </summary>
        /// <returns></returns>
        public MvpImage MvpAbsImage()
        {
            // Arithmetic-tool pattern: the tool fills a fresh destination and this image stays the
            // source. Most pixel methods below follow it.
            MvpImage imgDst = new MvpImage();
            MvpImage imgSrc = this;
            ErrorInfoEnum result = this.internalArithmeticTool.mvpAbsImage
                (ref imgSrc, ref imgDst);
            MvpAPI.ErrorMessage(result);
            return imgDst;
        }
        /// <summary>
        /// 两图片求和
        /// </summary>
        /// <param name="imgSrc2">与之相加的图像 </param>
        /// <param name="mult">增益系数</param>
        /// <param name="add">调整系数，取值范围无限制</param>
        /// <returns></returns>
        public MvpImage MvpAddImage(MvpImage imgSrc2, double mult, double add)
        {
            MvpImage imgDst = new MvpImage();
            MvpImage imgSrc1 = this;
            // mult and add go as floats. imgSrc2 is passed by ref, but only this method's copy of
            // the parameter is ref, so the caller's variable cannot be reassigned.
            ErrorInfoEnum result = this.internalArithmeticTool.mvpAddImage(ref imgSrc1, ref imgSrc2,
                ref imgDst, (float)mult, (float)add);
            MvpAPI.ErrorMessage(result);
            return imgDst;
        }


        /// <summary>
        /// 以像素为单位的图像相除
        /// </summary>
        /// <param name="imgSrc2">除数</param>
        /// <param name="mult">增益系数</param>
        /// <param name="add">调整系数，取值范围无限制</param>
        /// <returns></returns>
        public MvpImage MvpDivImage(MvpImage imgSrc2, double mult, double add)
        {
            MvpImage imgDst = new MvpImage();
            MvpImage imgSrc1 = this;
            // imgSrc2 is the divisor. The gain and offset are narrowed to float, as in the other
            // binary operations.
            ErrorInfoEnum result = this.internalArithmeticTool.mvpDivImage(ref
                imgSrc1, ref imgSrc2, ref imgDst, (float)mult, (float)add);
            MvpAPI.ErrorMessage(result);
            return imgDst;
        }
        /// <summary>
        /// 两图像像素点相乘
        /// </summary>
        /// <param name="imgSrc2">与之相乘的图像</param>
        /// <param name="mult">增益系数</param>
        /// <param name="add">调整系数，取值范围无限制</param>
        /// <returns></returns>
        public MvpImage MvpMultImage(MvpImage imgSrc2, double mult, double add
            )
        {
            MvpImage imgDst = new MvpImage();
            MvpImage imgSrc1 = this;
            // Same argument order as addition and division: this image, the second image, the
            // destination, the gain, then the offset.
            ErrorInfoEnum result = this.internalArithmeticTool.mvpMultImage(ref
                imgSrc1, ref imgSrc2, ref imgDst, (float)mult, (float)add);
            MvpAPI.ErrorMessage(result);
            return imgDst;
        }

        /// <summary>
        /// 两图像相减
        /// </summary>
        /// <param name="imgSrc2">被减数图像</param>
        /// <param name="mult">增益系数</param>
        /// <param name="add">调整系数，取值范围无限制</param>
        /// <returns></returns>
        public MvpImage MvpSubImage(MvpImage imgSrc2, double mult, double add
            )
        {
            MvpImage imgDst = new MvpImage();
            MvpImage imgSrc1 = this;
            // This image is the first operand and imgSrc2 the second, and the tool receives them
            // in that order.
            ErrorInfoEnum result = this.internalArithmeticTool.mvpSubImage(ref
                imgSrc1, ref imgSrc2, ref imgDst, (float)mult, (float)add);
            MvpAPI.ErrorMessage(result);
            return imgDst;
        }


        /// <summary>
        /// 两图像相减溢出调整
        /// </summary>
        /// <param name="imgSrc2">被减数图像</param>
        /// <param name="overFlowModel">溢出掩码的选择（裁剪，标识数据类型最小值）</param>
        /// <returns></returns>
        public MvpImage MvpSubImageModel(MvpImage imgSrc2, Recognition.DataCode.Params.EMvpOverFlowType overFlowModel
            )
        {
            MvpImage imgDst = new MvpImage();
            MvpImage imgSrc1 = this;
            // The overflow mode travels as its enum's int value, in place of a gain and an offset.
            ErrorInfoEnum result = this.internalArithmeticTool.mvpSubImageModel(ref
                imgSrc1, ref imgSrc2, ref imgDst, (int)overFlowModel);
            MvpAPI.ErrorMessage(result);
            return imgDst;
        }

        /// <summary>
        /// CannyAMP算子
        /// </summary>
        /// <param name="lowThreshold">低阈值</param>
        /// <param name="highThreshold">高阈值</param>
        /// <param name="L2graient">梯度模型</param>
        /// <returns></returns>
        public MvpImage MvpCannyAmp(double lowThreshold, double highThreshold, bool L2graient)
        {
            MvpImage imgDst = new MvpImage();
            MvpImage imgSrc = this;
            // Convert.ToInt32 turns the flag into 1 for true and 0 for false. Both thresholds stay
            // double.
            ErrorInfoEnum errinfo = this.internalArithmeticTool.mvpCannyAmp
                (ref imgSrc, ref imgDst, lowThreshold, highThreshold, Convert.ToInt32(L2graient));
            MvpAPI.ErrorMessage(errinfo);
            return imgDst;
        }
        /// <summary>
        /// Sobel幅度图
        /// </summary>
        /// <param name="filterType">边缘强度计算类型</param>
        /// <param name="size">掩模大小</param>
        /// <returns></returns>
        public MvpImage MvpSobelAmp(MvpEdgeType filterType, int size)
        {
            MvpImage imgDst = new MvpImage();
            MvpImage imgSrc = this;
            // filterType is passed as the enum itself, while MvpRoberts casts its filter type to
            // int.
            ErrorInfoEnum result = this.internalArithmeticTool.mvpSobelAmp
                (ref imgSrc, ref imgDst, filterType, size);
            MvpAPI.ErrorMessage(result);
            return imgDst;
        }
        /// <summary>
        /// 二值图像通过细化算子后得到的图像
        /// </summary>
        /// <returns></returns>
        public MvpImage MvpThinning()
        {
            MvpImage imgDst = new MvpImage();
            MvpImage imgSrc = this;
            // One input and one output; no parameters reach the tool.
            ErrorInfoEnum result = this.internalArithmeticTool.mvpThinning(ref imgSrc,
                ref imgDst);
            MvpAPI.ErrorMessage(result);
            return imgDst;
        }
        /// <summary>
        /// Prewitt算子
        /// </summary>
        /// <returns></returns>
        public MvpImage MvpPrewittAmp()
        {
            MvpImage imgDst = new MvpImage();
            MvpImage imgSrc = this;
            // Same one-in, one-out call as MvpThinning, with no parameters.
            ErrorInfoEnum result = this.internalArithmeticTool.mvpPrewittAmp(ref
                imgSrc, ref imgDst);
            MvpAPI.ErrorMessage(result);
            return imgDst;
        }

        /// <summary>
        /// 像素阈值
        /// </summary>
        /// <param name="threshold1">低阈值宽度</param>
        /// <param name="threshold2">高阈值宽度</param>
        /// <param name="maxval">最大灰度值</param>
        /// <returns></returns>
        public MvpImage MvpThreshold(int threshold1, int threshold2, int maxval)
        {
            MvpImage imgDst = new MvpImage();
            MvpImage imgSrc = this;
            // This image-to-image overload returns a new image built from the two bounds and
            // maxval, while the double overload returns regions.
            ErrorInfoEnum result = this.internalArithmeticTool.mvpThreshold(ref
                imgSrc, ref imgDst, threshold1, threshold2, maxval);
            MvpAPI.ErrorMessage(result);
            return imgDst;
        }

        /// <summary>
        /// 设定所有的灰度为最大值
        /// </summary>
        /// <param name="maxval">最大值</param>
        /// <returns></returns>
        public MvpImage MvpThreshOtsu(int maxval)
        {
            MvpImage imgDst = new MvpImage();
            MvpImage imgSrc = this;
            // Only maxval is supplied; choosing the threshold itself is left to the tool.
            ErrorInfoEnum result = this.internalArithmeticTool.mvpThreshOtsu
                (ref imgSrc, ref imgDst, maxval);
            MvpAPI.ErrorMessage(result);
            return imgDst;
        }


        /// <summary>
        /// 图像线性调整
        /// </summary>
        /// <param name="leftRatio">输出图像左边界比例</param>
        /// <param name="rightRatio">输出图像右边界比例</param>
        /// <returns></returns>
        public MvpImage MvpHistStretch(double leftRatio, double rightRatio)
        {

            MvpImage imgDst = new MvpImage();
            MvpImage imgSrc = this;
            // Both ratios are narrowed to float before the call.
            ErrorInfoEnum result = this.internalArithmeticTool.mvpHistStretch(ref
                imgSrc, ref imgDst, (float)leftRatio, (float)rightRatio);
            MvpAPI.ErrorMessage(result);
            return imgDst;
        }

        /// <summary>
        /// Robinson方法边缘检测
        /// </summary>
        /// <returns></returns>
        public MvpImage MvpRobinsonAmp()
        {
            MvpImage imgDst = new MvpImage();
            MvpImage imgSrc = this;
            // No parameters; the tool fills a fresh destination from this image.
            ErrorInfoEnum result = this.internalArithmeticTool.mvpRobinsonAmp(ref
                imgSrc, ref imgDst);
            MvpAPI.ErrorMessage(result);
            return imgDst;
        }
        /// <summary>
        /// Roberts算法计算幅度图
        /// </summary>
        /// <param name="filterType">边缘幅度计算类型</param>
        /// <returns></returns>
        public MvpImage MvpRoberts(MvpEdgeType filterType)
        {
            MvpImage imgDst = new MvpImage();
            MvpImage imgSrc = this;
            // filterType is cast to int here, unlike MvpSobelAmp, which passes the enum.
            ErrorInfoEnum result = this.internalArithmeticTool.mvpRoberts
                (ref imgSrc, ref imgDst, (int)filterType);
            MvpAPI.ErrorMessage(result);
            return imgDst;

        }

        /// <summary>
        /// 基于sobel算子提取图像边缘
        /// </summary>
        /// <param name="imgDir">边缘方向图像</param>
        /// <param name="filterType">边缘强度计算类型</param>
        /// <param name="size">掩模大小</param>
        /// <returns></returns>
        public MvpImage MvpSobelDir(out MvpImage imgDir, MvpEdgeType filterType, int size)
        {
            // Two outputs: the direction image comes back through imgDir and the amplitude image
            // is returned. This image goes by value, not by ref.
            imgDir = new MvpImage();
            MvpImage imgAmp = new MvpImage();
            ErrorInfoEnum result = this.internalArithmeticTool.mvpSobelDir(this,
                ref imgAmp, ref imgDir, filterType, size);
            MvpAPI.ErrorMessage(result);
            return imgAmp;
        }

        /// <summary>
        /// 非极大值抑制算法
        /// </summary>
        /// <param name="imgDir">边缘方向图像</param>
        /// <param name="mode">边缘细化的反向类型</param>
        /// <returns></returns>
        public MvpImage MvpNonmaxSuppressionDir(MvpImage imgDir, MvpArithmetic.EMvpEdgeCurbType mode)
        {
            MvpImage imgAmp = new MvpImage();
            // This image supplies the amplitude and imgDir the direction image. mode is passed as
            // the enum.
            ErrorInfoEnum result = this.internalArithmeticTool.mvpNonmaxSuppressionDir
                (this, imgDir, ref imgAmp, mode);
            MvpAPI.ErrorMessage(result);
            return imgAmp;
        }

        /// <summary>
        /// 增强图像中的高频率分量
        /// </summary>
        /// <param name="maskWidth">均值滤波长度</param>
        /// <param name="maskHeight">均值滤波高度</param>
        /// <param name="factor">增强系数</param>
        /// <returns></returns>
        public MvpImage MvpEmphasize(int maskWidth, int maskHeight, double factor
            )
        {
            MvpImage imgSrc = this;
            MvpImage imgDst = new MvpImage();
            // Mask sizes keep width-then-height order here, unlike most filters below, which pass
            // height first. factor is narrowed to float.
            ErrorInfoEnum result = this.internalArithmeticTool.mvpEmphasize(ref
                imgSrc, ref imgDst, maskWidth, maskHeight, (float)factor);
            MvpAPI.ErrorMessage(result);
            return imgDst;

        }

        /// <summary>
        /// 单通道图像直方图均衡化
        /// </summary>
        /// <returns></returns>
        public MvpImage MvpEquHistoImage()
        {
            MvpImage imgSrc = this;
            MvpImage imgDst = new MvpImage();
            // No parameters; the tool works on this image and fills the new destination.
            ErrorInfoEnum result = this.internalArithmeticTool.mvpEquHistoImage
                (ref imgSrc, ref imgDst);
            MvpAPI.ErrorMessage(result);
            return imgDst;
        }


        /// <summary>
        /// 线性调整图像灰度值
        /// </summary>
        /// <returns></returns>
        public MvpImage MvpScaleImageMax()
        {
            MvpImage imgSrc = this;
            MvpImage imgDst = new MvpImage();
            // No parameters; the tool fills the new destination from this image.
            ErrorInfoEnum result = this.internalArithmeticTool.mvpScaleImageMax
                (ref imgSrc, ref imgDst);
            MvpAPI.ErrorMessage(result);
            return imgDst;
        }
        /// <summary>
        /// 调整图像灰度值范围
        /// </summary>
        /// <param name="minGray">灰度值最小值</param>
        /// <param name="maxGray">灰度值最大值</param>
        /// <returns></returns>
        public MvpImage MvpScaleImageRange(int minGray, int maxGray)
        {
            MvpImage imgSrc = this;
            MvpImage imgDst = new MvpImage();
            // minGray and maxGray pass unchanged as ints.
            ErrorInfoEnum result = this.internalArithmeticTool.mvpScaleImageRange
                (ref imgSrc, ref imgDst, minGray, maxGray);
            MvpAPI.ErrorMessage(result);
            return imgDst;
        }
        /// <summary>
        /// 基于仿射矩阵对图像进行变换
        /// </summary>
        /// <param name="homMat">仿射矩阵</param>
        /// <param name="interpolation">插值方式0() 1(MVP_INTERPOLATION_BILINEAR) 2(MVP_INTERPOLATION_BICUBIC)</param>
        /// <param name="IsAutoSize">图像是否自动调整大小</param>
        /// <returns></returns>
        public MvpImage MvpAffineTransImage(MvpHomMat homMat, EMvpInterType interpolation, bool IsAutoSize)
        {
            // Constant interpolation is never passed on: every method in this class that takes
            // EMvpInterType swaps it for bilinear before the native call.
            if (interpolation == EMvpInterType.MVP_INTERPOLATION_CONSTANT)
            {
                interpolation = EMvpInterType.MVP_INTERPOLATION_BILINEAR;
            }
            MvpImage imgDst = new MvpImage();
            MvpImage imgSrc = this;
            // This image is passed by value here, and IsAutoSize goes as a bool.
            ErrorInfoEnum result = this.internalArithmeticTool.mvpAffineTransImage(imgSrc,
                ref imgDst, homMat, interpolation, IsAutoSize);
            MvpAPI.ErrorMessage(result);
            return imgDst;
        }
        /// <summary>
        /// 基于仿射矩阵对图像进行变换
        /// </summary>
        /// <param name="homMat">仿射矩阵</param>
        /// <param name="interpolation">插值方式</param>
        /// <param name="width">输出图像宽</param>
        /// <param name="height">输出图像高</param>
        /// <returns></returns>
        public MvpImage MvpAffineTransImageSize(MvpHomMat homMat, EMvpInterType interpolation, int width, int height)
        {
            if (interpolation == EMvpInterType.MVP_INTERPOLATION_CONSTANT)
            {
                interpolation = EMvpInterType.MVP_INTERPOLATION_BILINEAR;
            }
            MvpImage imgDst = new MvpImage();
            MvpImage imgSrc = this;
            // The output width and height are given explicitly and passed width first to this tool
            // method.
            ErrorInfoEnum result = this.internalArithmeticTool.mvpAffineTransImageSize(imgSrc,
                ref imgDst, homMat, width, height, interpolation);
            MvpAPI.ErrorMessage(result);
            return imgDst;
        }
        /// <summary>
        /// 镜像处理
        /// </summary>
        /// <param name="mode">镜像方向</param>
        /// <returns></returns>
        public MvpImage MvpMirrorImage(MvpMirrorDirection mode)
        {
            MvpImage imgSrc = this;
            MvpImage imgDst = new MvpImage();
            // mode goes as its enum's int value.
            ErrorInfoEnum result = this.internalArithmeticTool.mvpMirrorImage
                (ref imgSrc, ref imgDst, (int)mode);
            MvpAPI.ErrorMessage(result);
            return imgDst;
        }
        /// <summary>
        /// 旋转图像
        /// </summary>
        /// <param name="angle">旋转角度（弧度为单位）</param>
        /// <param name="interpolation">彩色图颜色</param>
        /// <returns></returns>
        public MvpImage MvpRotateImage(double angle, EMvpInterType interpolation
            )
        {
            if (interpolation == EMvpInterType.MVP_INTERPOLATION_CONSTANT)
            {
                interpolation = EMvpInterType.MVP_INTERPOLATION_BILINEAR;
            }
            MvpImage imgSrc = this;
            MvpImage imgDst = new MvpImage();
            // The angle is narrowed to float and interpolation cast to int, after the
            // constant-to-bilinear swap.
            ErrorInfoEnum result = this.internalArithmeticTool.mvpRotateImage(ref
                imgSrc, ref imgDst, (float)angle, (int)interpolation);
            MvpAPI.ErrorMessage(result);
            return imgDst;
        }
        /// <summary>
        /// 极坐标变换（圆形变扇形）
        /// </summary>
        /// <param name="row">转换中心行坐标</param>
        /// <param name="col">转换中心列坐标坐标</param>
        /// <param name="angleStart">扇形弧长开始处起点角度</param>
        /// <param name="angleEnd">扇形弧长结束处终点角度</param>
        /// <param name="radiusStart">圆环开始处半径大小</param>
        /// <param name="radiusEnd">圆环结束处半径大小</param>
        /// <param name="width">目标图像宽度</param>
        /// <param name="height">目标图像高度</param>
        /// <param name="interpolation">像素插值继续与灰度插值算法0（MVP_INTERPOLATION_NEAREST） 1（MVP_INTERPOLATION_BILINEAR）2A（MVP_INTERPOLATION_BICUBIC）</param>
        /// <returns></returns>
        public MvpImage MvpPolarTransImageInv(double row, double col, double angleStart, double angleEnd,
            double radiusStart, double radiusEnd, int width, int height, EMvpInterType interpolation)
        {
            if (interpolation == EMvpInterType.MVP_INTERPOLATION_CONSTANT)
            {
                interpolation = EMvpInterType.MVP_INTERPOLATION_BILINEAR;
            }
            MvpImage imgSrc = this;
            MvpImage imgDst = new MvpImage();
            // Center and radii are truncated to int, so row 120.7 becomes 120 and radiusEnd 80.9
            // becomes 80. Angles stay fractional as floats, and the output size goes height before
            // width.
            ErrorInfoEnum result = this.internalArithmeticTool.mvpPolarTransImageInv(ref imgSrc,
                ref imgDst, (int)row, (int)col, (float)angleStart, (float)angleEnd, (int)radiusStart,
                (int)radiusEnd, height, width, (int)interpolation);
            MvpAPI.ErrorMessage(result);
            return imgDst;

        }
        /// <summary>
        /// 极坐标变换（扇形变长方形）
        /// </summary>
        /// <param name="row">转换中心行坐标</param>
        /// <param name="col">转换中心列坐标坐标</param>
        /// <param name="angleStart">扇形弧长开始处起点角度</param>
        /// <param name="angleEnd">扇形弧长结束处终点角度</param>
        /// <param name="radiusStart">圆环开始处半径大小</param>
        /// <param name="radiusEnd">圆环结束处半径大小</param>
        /// <param name="width">目标图像宽度</param>
        /// <param name="height">目标图像高度</param>
        /// <param name="interpolation">像素插值继续与灰度插值算法</param>
        /// <returns></returns>
        public MvpImage MvpPolarTransImageExt(double row, double col, double angleStart, double angleEnd,
            double radiusStart, double radiusEnd, int width, int height, EMvpInterType interpolation)
        {
            if (interpolation == EMvpInterType.MVP_INTERPOLATION_CONSTANT)
            {
                interpolation = EMvpInterType.MVP_INTERPOLATION_BILINEAR;
            }
            MvpImage imgSrc = this;
            MvpImage imgDst = new MvpImage();
            // Same conversions as MvpPolarTransImageInv: integer center and radii, float angles,
            // and height before width.
            ErrorInfoEnum result = this.internalArithmeticTool.mvpPolarTransImageExt
                (ref imgSrc, ref imgDst, (int)row, (int)col, (float)angleStart, (float)angleEnd, (int)radiusStart,
                (int)radiusEnd, height, width, (int)interpolation);
            MvpAPI.ErrorMessage(result);
            return imgDst;
        }
        /// <summary>
        /// 图像比例缩放
        /// </summary>
        /// <param name="scaleWidth">横比例（宽）</param>
        /// <param name="scaleHeight">纵比例（高）</param>
        /// <param name="interpolation">像素插值继续与灰度插值算法</param>
        /// <returns></returns>
        public MvpImage MvpZoomImageFactor(double scaleWidth, double scaleHeight, EMvpInterType interpolation)
        {
            if (interpolation == EMvpInterType.MVP_INTERPOLATION_CONSTANT)
            {
                interpolation = EMvpInterType.MVP_INTERPOLATION_BILINEAR;
            }
            MvpImage imgSrc = this;
            MvpImage imgDst = new MvpImage();
            // Scale factors go height first, both as floats. scaleWidth 0.5 with scaleHeight 2 is
            // sent as (2, 0.5).
            ErrorInfoEnum result = this.internalArithmeticTool.mvpZoomImageFactor(ref imgSrc, ref imgDst,
                (float)scaleHeight, (float)scaleWidth, interpolation);
            MvpAPI.ErrorMessage(result);
            return imgDst;
        }
        /// <summary>
        /// 图像缩放
        /// </summary>
        /// <param name="width">输出图像宽</param>
        /// <param name="height">输出图像高</param>
        /// <param name="interpolation">像素插值继续与灰度插值算法</param>
        /// <returns></returns>
        public MvpImage MvpZoomImageSize(int width, int height, EMvpInterType interpolation)
        {
            MvpImage imgSrc = this;
            MvpImage imgDst = new MvpImage();
            // Here the constant-to-bilinear swap comes after the images are created, with the same
            // effect. The output size goes height first.
            if (interpolation == EMvpInterType.MVP_INTERPOLATION_CONSTANT)
            {
                interpolation = EMvpInterType.MVP_INTERPOLATION_BILINEAR;
            }
            ErrorInfoEnum result = this.internalArithmeticTool.mvpZoomImageSize(ref imgSrc,
                ref imgDst, height, width, interpolation);
            MvpAPI.ErrorMessage(result);
            return imgDst;
        }
        /// <summary>
        /// 形态学灰度值闭运算
        /// </summary>
        /// <param name="maskWidth">结构元素宽度</param>
        /// <param name="maskHeight">结构元素高度</param>
        /// <returns></returns>
        public MvpImage MvpGrayClosingRect(int maskWidth, int maskHeight)
        {
            MvpImage imgSrc = this;
            MvpImage imgDst = new MvpImage();
            // Mask size goes height first.
            ErrorInfoEnum result = this.internalArithmeticTool.mvpGrayClosingRect(ref imgSrc, ref imgDst,
                maskHeight, maskWidth);
            MvpAPI.ErrorMessage(result);
            return imgDst;
        }
        /// <summary>
        /// 形态学灰度值闭运算
        /// </summary>
        /// <param name="maskWidth">			结构元素宽度</param>
        /// <param name="maskHeight">			结构元素高度</param>
        /// <param name="maskShape">				结构元素形状（0：矩形；1：十字形；2：椭圆形；3：菱形）</param>
        /// <returns></returns>
        public MvpImage MvpGrayClosingShape(double maskWidth, double maskHeight, int maskShape)
        {
            MvpImage imgSrc = this;
            MvpImage imgDst = new MvpImage();
            // Mask sizes are doubles truncated to int, so 5.9 becomes 5, and sent height first.
            // maskShape passes as a raw int.
            ErrorInfoEnum result = this.internalArithmeticTool.mvpGrayClosingShape(ref imgSrc,
                ref imgDst, (int)maskHeight, (int)maskWidth, maskShape);
            MvpAPI.ErrorMessage(result);
            return imgDst;
        }
        /// <summary>
        /// 形态学灰度值闭运算
        /// </summary>
        /// <param name="maskWidth">			结构元素宽度</param>
        /// <param name="maskHeight">			结构元素高度</param>
        /// <param name="maskShape">				结构元素形状（0：矩形；1：十字形；2：椭圆形；3：菱形）</param>
        /// <returns></returns>
        public MvpImage MvpGrayClosingShape(double maskWidth, double maskHeight, MvpArithmetic.Params.EMvpMaskShape maskShape)
        {
            MvpImage imgSrc = this;
            MvpImage imgDst = new MvpImage();
            // Same call with the enum cast to int, so both overloads reach the same tool method.
            ErrorInfoEnum result = this.internalArithmeticTool.mvpGrayClosingShape(ref imgSrc,
                ref imgDst, (int)maskHeight, (int)maskWidth, (int)maskShape);
            MvpAPI.ErrorMessage(result);
            return imgDst;
        }
        /// <summary>
        /// 面积的灰度值均值中心
        /// </summary>
        /// <param name="regSrc">输入的区域</param>
        /// <param name="row">面积的中心点的行坐标  返回double[]</param>
        /// <param name="column">面积的中心点的列坐标  返回double[]</param>
        /// <returns>描述区域面积的点的集合 返回uint[]</returns>
        public uint[] MvpAreaCenterGray(Region.Params.MvpRegions regSrc, out double[] row,
            out double[] column)
        {
            // The three result arrays start empty and are handed to the tool by ref, which lets it
            // replace them with arrays of any length. regSrc goes by value.
            MvpImage imgSrc = this;
            uint[] area = new uint[0];
            row = new double[0];
            column = new double[0];
            ErrorInfoEnum result = this.internalRegionTool.mvpAreaCenterGray(regSrc,
                ref imgSrc, ref area, ref row, ref column);
            MvpAPI.ErrorMessage(result);
            return area;
        }
        /// <summary>
        /// 将标签转换为区域
        /// </summary>
        /// <returns></returns>
        public Region.Params.MvpRegions MvpLabelToRegion()
        {
            Region.Params.MvpRegions regions = new Region.Params.MvpRegions();
            // This image goes by value, and the tool fills the new region set.
            ErrorInfoEnum result = this.internalRegionTool.mvpLabelToRegion(this,
                ref regions);
            MvpAPI.ErrorMessage(result);
            return regions;
        }
        /// <summary>
        /// 形态学灰度值开运算
        /// </summary>
        /// <param name="maskWidth">结构元素宽度</param>
        /// <param name="maskHeight">结构元素高度</param>
        /// <param name="maskShape">结构元素形状（0：矩形；1：十字形；2：椭圆形；3：菱形）</param>
        /// <returns></returns>
        public MvpImage MvpGrayOpeningShape(double maskWidth, double maskHeight, int maskShape)
        {
            MvpImage imgSrc = this;
            MvpImage imgDst = new MvpImage();
            // Mask sizes are truncated to int and sent height first. The shape passes as a raw
            // int.
            ErrorInfoEnum result = this.internalArithmeticTool.mvpGrayOpeningShape(ref
                imgSrc, ref imgDst, (int)maskHeight, (int)maskWidth, maskShape);
            MvpAPI.ErrorMessage(result);
            return imgDst;
        }
        /// <summary>
        /// 形态学灰度值开运算
        /// </summary>
        /// <param name="maskWidth">结构元素宽度</param>
        /// <param name="maskHeight">结构元素高度</param>
        /// <param name="maskShape">结构元素形状（0：矩形；1：十字形；2：椭圆形；3：菱形）</param>
        /// <returns></returns>
        public MvpImage MvpGrayOpeningShape(double maskWidth, double maskHeight, MvpArithmetic.Params.EMvpMaskShape maskShape)
        {
            MvpImage imgSrc = this;
            MvpImage imgDst = new MvpImage();
            // Enum overload of the opening call; the shape is cast to int, so both overloads reach
            // the same tool method.
            ErrorInfoEnum result = this.internalArithmeticTool.mvpGrayOpeningShape(ref
                imgSrc, ref imgDst, (int)maskHeight, (int)maskWidth, (int)maskShape);
            MvpAPI.ErrorMessage(result);
            return imgDst;
        }
        /// <summary>
        ///计算灰度值分布的椭圆轴
        /// </summary>
        /// <param name="regions">输入域</param>
        /// <param name="rb">小半轴  返回double[] </param>
        /// <param name="phi">大坐标轴</param>
        /// <returns>大半轴 返回double[]</returns>
        public double[] MvpEllipticAxisGray(Region.Params.MvpRegions regions, out double[] rb, out double[] phi)
        {
            // ra is returned, while rb and phi come back through the outs. All three start as
            // empty arrays that the tool may replace by ref.
            double[] ra = new double[0];
            rb = new double[0];
            phi = new double[0];
            ErrorInfoEnum result = this.internalRegionTool.mvpEllipticAxisGray(regions,
                this, ref ra, ref rb, ref phi);
            MvpAPI.ErrorMessage(result);
            return ra;
        }
        /// <summary>
        /// 计算区域中的灰度值分布
        /// </summary>
        /// <param name="regions">输入区域</param>
        /// <param name="percent">在分布的下部和上部丢弃的灰度值的百分比</param>
        /// <param name="minv">最小灰度值 返回double[]</param>
        /// <param name="maxv">最大灰度值 返回double[]</param>
        /// <param name="range">灰度值的范围 返回double[]</param>
        public void MvpMinMaxGray(Region.Params.MvpRegions regions, double percent, out double[] minv,
            out double[] maxv, out double[] range)
        {
            // Results arrive only through the three outs, each starting empty. percent goes to the
            // tool as a double.
            minv = new double[0];
            maxv = new double[0];
            range = new double[0];
            ErrorInfoEnum result = this.internalRegionTool.mvpMinMaxGray(regions, this, percent,
                ref minv, ref maxv, ref range);
            MvpAPI.ErrorMessage(result);
        }
        /// <summary>
        /// 计算区域中的灰度值分布熵
        /// </summary>
        /// <param name="regions">输入区域</param>
        /// <param name="anisotropy">分布的不对称性 返回double[]</param>
        /// <returns>分布的混乱性 返回double[]</returns>
        public double[] MvpEntropyGray(Region.Params.MvpRegions regions, out double[] anisotropy)
        {
            // Entropy is returned and anisotropy comes through the out. Both start empty and take
            // whatever length the tool assigns.
            double[] entropy = new double[0];
            anisotropy = new double[0];
            ErrorInfoEnum result = this.internalRegionTool.mvpEntropyGray(regions, this
                , ref entropy, ref anisotropy);
            MvpAPI.ErrorMessage(result);
            return entropy;
        }
        /// <summary>
        /// 从区域中灰度值分布的平面表达式的系数矩阵、拟合平面到区域中的灰色值分布并计算分布
        /// </summary>
        /// <param name="regions">输入区域</param>
        /// <param name="mRow">拟合平面的行坐标 返回double[]</param>
        /// <param name="mCol">拟合平面的列坐标 返回double[]</param>
        /// <param name="alpha">系数矩阵一阶比例值 返回double[]</param>
        /// <param name="beta">系数矩阵二阶比例值 返回double[]</param>
        /// <param name="mean">系数矩阵</param>
        public void MvpMomentsGrayPlane(Region.Params.MvpRegions regions, out double[] mRow, out double[] mCol,
            out double[] alpha, out double[] beta, out double[] mean)
        {
            // Five outputs, all set to empty arrays first, because out parameters must be assigned
            // before they can be passed on by ref.
            mRow = new double[0];
            mCol = new double[0];
            alpha = new double[0];
            beta = new double[0];
            mean = new double[0];
            ErrorInfoEnum result = this.internalRegionTool.mvpMomentsGrayPlane(regions, this,
                ref mRow, ref mCol, ref alpha, ref beta, ref mean);
            MvpAPI.ErrorMessage(result);
        }


        /// <summary>
        ///确定区域中灰度值分布的标准偏差
        /// </summary>
        /// <param name="regions">输入区域</param>
        /// <returns>输入区域的标准偏差</returns>
        /// <remarks>
        /// 入参区域为空域则会停止计算，regions默认来源图像 画灰色扫描域得到结果
        /// </remarks>
        public double[] MvpPlaneDeviation(Region.Params.MvpRegions regions)
        {
            // Returns the array the tool assigns; it stays empty if the tool leaves it untouched.
            double[] planeDeviation = new double[0];
            ErrorInfoEnum result = this.internalRegionTool.mvpPlaneDeviation(regions, this,
                ref planeDeviation);
            MvpAPI.ErrorMessage(result);
            return planeDeviation;
        }
        /// <summary>
        /// 计算区域的灰度投影
        /// </summary>
        /// <param name="regions">输入区域</param>
        /// <param name="mode">选择模型</param>
        /// <param name="vertProjection">输出</param>
        /// <returns>输出</returns>
        public double[] MvpGrayProjections(Region.Params.MvpRegions regions, Region.Params.ERegionModeProjType mode,
            out double[] vertProjection)
        {
            // The horizontal projection is returned and the vertical one comes out through
            // vertProjection. mode is passed as the enum.
            double[] horzProjection = new double[0];
            vertProjection = new double[0];
            ErrorInfoEnum result = this.internalRegionTool.mvpGrayProjections(regions, this,
                mode, ref horzProjection, ref vertProjection);
            MvpAPI.ErrorMessage(result);
            return horzProjection;
        }

        /// <summary>
        /// 黑白填充区域
        /// </summary>
        /// <param name="regions">输入区域</param>
        /// <param name="grayValue">灰度值数组</param>
        /// <param name="type">填充类型</param>
        /// <returns></returns>
        public MvpImage MvpPaintRegion(Region.Params.MvpRegions regions, int[] grayValue,
            Region.Params.ERegionFillType type)
        {
            // The painted result is a new image. This image goes by value, and grayValue is passed
            // as the caller's own array.
            MvpImage imageResult = new MvpImage();
            ErrorInfoEnum result = this.internalRegionTool.mvpPaintRegion(regions, this, ref
                imageResult, grayValue, type);
            MvpAPI.ErrorMessage(result);
            return imageResult;
        }

        /// <summary>
        /// 形态学灰度值腐蚀运算
        /// </summary>
        /// <param name="maskWidth">长方形半宽</param>
        /// <param name="maskHeight">长方形半高</param>
        /// <param name="maskShape">结构元素形状（0：矩形；1：十字形；2：椭圆形；3：菱形）</param>
        /// <returns></returns>
        public MvpImage MvpGrayErosionShape(double maskWidth, double maskHeight, int maskShape)
        {
            MvpImage imgSrc = this;
            MvpImage imgDst = new MvpImage();
            // Mask sizes are truncated to int and sent height first, with the shape as a raw int.
            ErrorInfoEnum result = this.internalArithmeticTool.mvpGrayErosionShape(ref imgSrc,
                ref imgDst, (int)maskHeight, (int)maskWidth, maskShape);
            MvpAPI.ErrorMessage(result);
            return imgDst;
        }
        /// <summary>
        /// 形态学灰度值腐蚀运算
        /// </summary>
        /// <param name="maskWidth">长方形半宽</param>
        /// <param name="maskHeight">长方形半高</param>
        /// <param name="maskShape">结构元素形状（0：矩形；1：十字形；2：椭圆形；3：菱形）</param>
        /// <returns></returns>
        public MvpImage MvpGrayErosionShape(double maskWidth, double maskHeight, MvpArithmetic.Params.EMvpMaskShape maskShape)
        {
            MvpImage imgSrc = this;
            MvpImage imgDst = new MvpImage();
            // Enum overload of the erosion call; the shape is cast to int before the same tool
            // method.
            ErrorInfoEnum result = this.internalArithmeticTool.mvpGrayErosionShape(ref imgSrc,
                ref imgDst, (int)maskHeight, (int)maskWidth, (int)maskShape);
            MvpAPI.ErrorMessage(result);
            return imgDst;
        }
        /// <summary>
        /// 形态学灰度值膨胀运算
        /// </summary>
        /// <param name="maskWidth">长方形半宽</param>
        /// <param name="maskHeight">长方形半高</param>
        /// <param name="maskShape">结构元素形状（0：矩形；1：十字形；2：椭圆形；3：菱形）</param>
        /// <returns></returns>
        public MvpImage MvpGrayDilationShape(double maskWidth, double maskHeight, int maskShape)
        {
            MvpImage imgSrc = this;
            MvpImage imgDst = new MvpImage();
            // Mask sizes are truncated to int and sent height first, with the shape as a raw int.
            ErrorInfoEnum result = this.internalArithmeticTool.mvpGrayDilationShape
                (ref imgSrc, ref imgDst, (int)maskHeight, (int)maskWidth, maskShape);
            MvpAPI.ErrorMessage(result);
            return imgDst;
        }
        /// <summary>
        /// 形态学灰度值膨胀运算
        /// </summary>
        /// <param name="maskWidth">长方形半宽</param>
        /// <param name="maskHeight">长方形半高</param>
        /// <param name="maskShape">结构元素形状（0：矩形；1：十字形；2：椭圆形；3：菱形）</param>
        /// <returns></returns>
        public MvpImage MvpGrayDilationShape(double maskWidth, double maskHeight, MvpArithmetic.Params.EMvpMaskShape maskShape)
        {
            MvpImage imgSrc = this;
            MvpImage imgDst = new MvpImage();
            // Enum overload of the dilation call; the shape is cast to int before the same tool
            // method.
            ErrorInfoEnum result = this.internalArithmeticTool.mvpGrayDilationShape
                (ref imgSrc, ref imgDst, (int)maskHeight, (int)maskWidth, (int)maskShape);
            MvpAPI.ErrorMessage(result);
            return imgDst;
        }
        /// <summary>
        /// 对单通道图像进行形态学处理
        /// </summary>
        /// <param name="theta">控制参数，取值必须大于0</param>
        /// <param name="iterations">迭代次数，取值必须大于0</param>
        /// <param name="mode">形态学处理模式：0 U_U式  1 U_D式</param>
        /// <param name="sigma">高斯滤波掩模大小，取值必须大于0</param>
        /// <returns></returns>
        public MvpImage MvpShockFilter(double theta, int iterations, MvpArithmetic.Params.EMvpShockFilterMode mode, double sigma)
        {
            // Calls the arithmetic API directly with structs instead of the tool. image1's empty
            // struct is the output, theta and sigma are narrowed to float, and mode is cast to
            // int.
            Common.Params.MvpImage image1 = new Common.Params.MvpImage();
            Common.Params.MvpImageStruct structImage1 = image1.GetImageStruct();
            MvpImage image = this;
            MvpImageStruct structImage = image.GetImageStruct();
            var result = MvpArithmetic.MvpArithmeticApi.mvpShockFilter(ref structImage,
                ref structImage1, (float)theta, iterations, (int)mode, (float)sigma);
            // Status is reported before image1 is updated, the reverse of the struct-based methods
            // above, and this image's struct is not written back.
            MvpAPI.ErrorMessage(result);
            image1.Update(structImage1);
            return image1;
        }

        /// <summary>
        /// 膨胀运算
        /// </summary>
        /// <param name="maskWidth"></param>
        /// <param name="maskHeight"></param>
        /// <returns></returns>
        public MvpImage MvpGrayDilationRect(int maskWidth, int maskHeight)
        {
            MvpImage imgSrc = this;
            MvpImage imgDst = new MvpImage();
            // Mask size goes height first to the tool.
            ErrorInfoEnum result = this.internalArithmeticTool.mvpGrayDilationRect
                (ref imgSrc, ref imgDst, maskHeight, maskWidth);
            MvpAPI.ErrorMessage(result);
            return imgDst;
        }
        /// <summary>
        /// 腐蚀运算
        /// </summary>
        /// <param name="maskWidth">结构元素掩模</param>
        /// <param name="maskHeight">结构元素掩模</param>
        /// <returns></returns>
        public MvpImage MvpGrayErosionRect(int maskWidth, int maskHeight)
        {
            MvpImage imgSrc = this;
            MvpImage imgDst = new MvpImage();
            // Mask size goes height first to the tool.
            ErrorInfoEnum result = this.internalArithmeticTool.mvpGrayErosionRect(ref
                imgSrc, ref imgDst, maskHeight, maskWidth);
            MvpAPI.ErrorMessage(result);
            return imgDst;
        }
        /// <summary>
        /// 开运算
        /// </summary>
        /// <param name="maskWidth">掩模高度</param>
        /// <param name="maskHeight">掩模宽度</param>
        /// <returns></returns>
        public MvpImage MvpGrayOpeningRect(int maskWidth, int maskHeight)
        {
            MvpImage imgSrc = this;
            MvpImage imgDst = new MvpImage();
            // Mask size goes height first to the tool.
            ErrorInfoEnum result = this.internalArithmeticTool.mvpGrayOpeningRect(ref
                imgSrc, ref imgDst, maskHeight, maskWidth);
            MvpAPI.ErrorMessage(result);
            return imgDst;
        }
        /// <summary>
        /// 高斯滤波
        /// </summary>
        /// <param name="maskWidth">滤波掩模大小</param>
        /// <param name="maskHeight">滤波掩模大小</param>
        /// <param name="sigma1"></param>
        /// <param name="sigma2"></param>
        /// <returns></returns>
        public MvpImage MvpGaussImage(int maskWidth, int maskHeight, double sigma1, double sigma2)
        {
            MvpImage imgSrc = this;
            MvpImage imgDst = new MvpImage();
            // Mask size goes height first, and both sigmas are narrowed to float.
            ErrorInfoEnum result = this.internalArithmeticTool.mvpGaussImage(ref imgSrc, ref imgDst,
                maskHeight, maskWidth, (float)sigma1, (float)sigma2);
            MvpAPI.ErrorMessage(result);
            return imgDst;
        }
        /// <summary>
        /// 单色图像均值滤波
        /// </summary>
        /// <param name="maskWidth">水平滤波大小</param>
        /// <param name="maskHeight">垂直滤波大小</param>
        /// <param name="minThresh">梯度阈值的最小值 </param>
        /// <param name="maxThresh">梯度阈值的最大值 </param>
        /// <returns></returns>
        public MvpImage MvpMeanSp(int maskWidth, int maskHeight, int minThresh, int maxThresh)
        {
            MvpImage imgSrc = this;
            MvpImage imgDst = new MvpImage();
            // Arguments go height, width, then the two gradient bounds unchanged.
            ErrorInfoEnum result = this.internalArithmeticTool.mvpMeanSp(ref imgSrc,
                ref imgDst, maskHeight, maskWidth, minThresh, maxThresh);
            MvpAPI.ErrorMessage(result);
            return imgDst;

        }
        /// <summary>
        /// 二项式滤波
        /// </summary>
        /// <param name="maskWidth">行滤波掩模大小</param>
        /// <param name="maskHeight">列滤波掩模大小</param>
        /// <returns></returns>
        public MvpImage MvpBinomialFilter(int maskWidth, int maskHeight)
        {
            MvpImage imgSrc = this;
            MvpImage imgDst = new MvpImage();
            // Mask size goes height first.
            ErrorInfoEnum result = this.internalArithmeticTool.mvpBinomialFilter(ref
                imgSrc, ref imgDst, maskHeight, maskWidth);
            MvpAPI.ErrorMessage(result);
            return imgDst;
        }
        /// <summary>
        /// 图像均值滤波
        /// </summary>
        /// <param name="maskWidth">行滤波掩模大小</param>
        /// <param name="maskHeight">列滤波掩模大小</param>
        /// <returns></returns>
        public MvpImage MvpMeanImage(int maskWidth, int maskHeight)
        {
            MvpImage imgSrc = this;
            MvpImage imgDst = new MvpImage();
            // Mask size goes height first.
            ErrorInfoEnum result = this.internalArithmeticTool.mvpMeanImage(ref imgSrc,
                ref imgDst, maskHeight, maskWidth);
            MvpAPI.ErrorMessage(result);
            return imgDst;
        }
        /// <summary>
        /// 中值滤波
        /// </summary>
        /// <param name="maskWidth">矩形滤波掩模宽度</param>
        /// <param name="maskHeight">矩形滤波掩模高度</param>
        /// <returns></returns>
        public MvpImage MvpMedianRect(int maskWidth, int maskHeight)
        {
            MvpImage imgSrc = this;
            MvpImage imgDst = new MvpImage();
            // Mask size goes height first.
            ErrorInfoEnum result = this.internalArithmeticTool.mvpMedianRect(ref imgSrc,
                ref imgDst, maskHeight, maskWidth);
            MvpAPI.ErrorMessage(result);
            return imgDst;
        }

        /// <summary>
        /// 图像灰度值变换
        /// </summary>
        /// <param name="mult">增益系数</param>
        /// <param name="add">调整系数，取值范围无限制</param>
        /// <returns></returns>
        public MvpImage MvpScaleImage(double mult, double add)
        {
            MvpImage imgDst = new MvpImage();
            MvpImage imgSrc = this;
            // This image goes by value here, and mult and add go as floats.
            ErrorInfoEnum result = this.internalArithmeticTool.mvpScaleImage(imgSrc,
                ref imgDst, (float)mult, (float)add);
            MvpAPI.ErrorMessage(result);
            return imgDst;
        }

        /// <summary>
        /// 基于Steger算法从输入图像中提取交叉轮廓线
        /// </summary>
        /// <param name="sigma">高斯滤波系数</param>
        /// <param name="low">边缘强度的低限值</param>
        /// <param name="high">边缘强度的高限值</param>
        /// <param name="lightDark">检测边缘的明暗度</param>
        /// <param name="extractWidth">宽度提取逻辑值</param>
        /// <param name="lineModel">线模型</param>
        /// <param name="completeJunctions">连接交叉线上的轮廓线</param>
        /// <returns></returns>
        /// <remarks>
        /// 传进的MvpContours的参数只有output的contour是有效的，完成后会得到完整线条的轮廓图像
        /// </remarks>
        public MvpContour.Params.MvpContours MvpLinesGauss(double sigma, double low, double high,
            EMvpPolarType lightDark, EMvpLineGaussLogicType extractWidth, EMvpLineModelType lineModel, EMvpLineGaussLogicType completeJunctions)
        {
            MvpContour.Params.MvpContours mvpContours = new MvpContour.Params.MvpContours();
            // Starts from an empty contour set's struct. sigma and both bounds stay double, while
            // the four enum options go as ints.
            var tempMvpContours = mvpContours.GetMvpContourStruct();
            var tempSrc = GetImageStruct();
            var result = ToolInterface.ToolInterfaceApi.mvpLinesGauss(ref tempSrc, ref tempMvpContours,
                sigma, low, high, (int)lightDark, (int)extractWidth, (int)lineModel, (int)completeJunctions);
            MvpAPI.ErrorMessage(result);
            // The contours are updated after the status report, and this image's struct is not
            // written back.
            mvpContours.Update(tempMvpContours);
            return mvpContours;
        }

        /// <summary>
        /// 单通道图像颠倒
        /// </summary>
        /// <returns></returns>
        public MvpImage MvpInvertImage()
        {
            MvpImage imgSrc = this;
            MvpImage imgDst = new MvpImage();
            // No parameters; the tool fills the new destination.
            ErrorInfoEnum result = this.internalArithmeticTool.mvpInvertImage(ref imgSrc, ref
                imgDst);
            MvpAPI.ErrorMessage(result);
            return imgDst;

        }
        /// <summary>
        /// 图像开平方
        /// </summary>
        /// <returns></returns>
        public MvpImage MvpSqrtImage()
        {
            MvpImage imgSrc = this;
            MvpImage imgDst = new MvpImage();
            // No parameters; the tool fills the new destination.
            ErrorInfoEnum result = this.internalArithmeticTool.mvpSqrtImage(ref imgSrc,
                ref imgDst);
            MvpAPI.ErrorMessage(result);
            return imgDst;
        }
        /// <summary>
        /// 图像求大
        /// </summary>
        /// <param name="imgSrc2">对比图像</param>
        /// <returns></returns>
        public MvpImage MvpMaxImage(MvpImage imgSrc2)
        {
            MvpImage imgDst = new MvpImage();
            MvpImage imgSrc1 = this;
            // This image and imgSrc2 are both passed by ref, and the result is a new image.
            ErrorInfoEnum result = this.internalArithmeticTool.mvpMaxImage(ref imgSrc1,
                ref imgSrc2, ref imgDst);
            MvpAPI.ErrorMessage(result);
            return imgDst;
        }

        /// <summary>
        /// 图像求小
        /// </summary>
        /// <param name="imgSrc2">对比图像</param>
        /// <returns></returns>
        public MvpImage MvpMinImage(MvpImage imgSrc2)
        {
            MvpImage imgDst = new MvpImage();
            MvpImage imgSrc1 = this;
            // Same call shape as MvpMaxImage with the minimum operation.
            ErrorInfoEnum result = this.internalArithmeticTool.mvpMinImage(ref imgSrc1,
                ref imgSrc2, ref imgDst);
            MvpAPI.ErrorMessage(result);
            return imgDst;

        }

        /// <summary>
        /// 返回图像结构体描述
        /// </summary>
        /// <returns></returns>
        public Common.Params.MvpImageStruct GetImageStruct()
        {
            // Snapshot for native calls. It copies the size fields and both pointers and shares
            // the same reserved array reference. Native code that receives it by ref changes only
            // the copy, which is why many callers follow with Update.
            return new Common.Params.MvpImageStruct()
            {
                channel = this.Channel,
                dataType = this.DataType,
                width = this.Width,
                height = this.Height,
                imageData = this.imageData,
                meta = this.meta,
                reserved = this.reserved,
            };
        }
        /// <summary>
        /// 新建图像
        /// </summary>
        public MvpImage() : base()
        {
            // Each new MvpImage starts with whatever mvpCreateEmptyImage puts in a fresh struct,
            // so even result placeholders hold native fields before a tool fills them.
            Common.Params.MvpImageStruct image = new Common.Params.MvpImageStruct();

            var isok = ToolInterface.ToolInterfaceApi.mvpCreateEmptyImage(ref image);
            MvpAPI.ErrorMessage(isok);
            Update(image);
            isDispose = false;

        }

        /// <summary>
        /// 复制mvpImage
        /// </summary>
        /// <param name="mvpObject"></param>
        /// <remarks>
        /// mvpObject转换为对应的图像格式---MvpImage
        /// </remarks>
        public MvpImage(MvpCore.MvpObject mvpObject) : base()
        {
            // Only another MvpImage can be copied: its snapshot goes through mvpCopyImage into a
            // freshly created empty image. Any other MvpObject reports an input-value error and
            // leaves this object's fields at their defaults.
            if (mvpObject is MvpImage)
            {
                Common.Params.MvpImageStruct image = new Common.Params.MvpImageStruct();
                Common.Params.MvpImageStruct src = (mvpObject as MvpImage).GetImageStruct();
                var isok = ToolInterface.ToolInterfaceApi.mvpCreateEmptyImage(ref image);
                MvpAPI.ErrorMessage(isok);
                isok = ToolInterface.ToolInterfaceApi.mvpCopyImage(ref src, ref image);
                MvpAPI.ErrorMessage(isok);
                Update(image);
                isDispose = false;
            }
            else
            {
                MvpAPI.ErrorMessage(ErrorInfoEnum.MVP_ERR_INPUT_CONTROL_VALUE);
            }
        }
        /// <summary>
        /// 从存储数据中创建图像
        /// </summary>
        /// <param name="imagePath">图像存储路径</param>
        /// <param name="type">图像像素格式类型</param>
        public MvpImage(string imagePath, EMvpImgPixelFormat type = EMvpImgPixelFormat.MVP_IMGPF_PACKED) : base()
        {
            Common.Params.MvpImageStruct image = new Common.Params.MvpImageStruct();

            var isok = ToolInterface.ToolInterfaceApi.mvpCreateEmptyImage(ref image);
            // Packed is the default. Any other format value reads the file through the planar
            // call, and the empty-image status is overwritten by the read status.
            if (type == EMvpImgPixelFormat.MVP_IMGPF_PACKED)
            { isok = ToolInterface.ToolInterfaceApi.mvpReadImage(imagePath, ref image); }
            else
            { isok = ToolInterface.ToolInterfaceApi.mvpReadImagePlanar(imagePath, ref image); }
            MvpAPI.ErrorMessage(isok);
            Update(image);
            isDispose = false;
        }

        /// <summary>
        /// 从存储数据中创建图像
        /// </summary>
        /// <param name="width">图像像素宽度</param>
        /// <param name="height">图像像素高度</param>
        /// <param name="imgDataType">图像数据类型</param> 
        /// <param name="imgChannel">图像的通道数</param>
        /// <param name="type">图像像素格式类型</param>
        public MvpImage(int width, int height, EMvpImgDataType imgDataType, int imgChannel, EMvpImgPixelFormat type = EMvpImgPixelFormat.MVP_IMGPF_PACKED) : base()
        {
            Common.Params.MvpImageStruct image = new Common.Params.MvpImageStruct();

            ToolInterface.ToolInterfaceApi.mvpCreateEmptyImage(ref image);
            int isok = 0;

            // Height is passed before width, and data type, channel count and pixel format go as
            // ints.
            isok = ToolInterface.ToolInterfaceApi.mvpCreateImageEx(ref image, height, width, (int)imgDataType, imgChannel, (int)type);
            MvpAPI.ErrorMessage(isok);
            Update(image);
            isDispose = false;
        }

        /// <summary>
        /// 从存储数据中创建图像
        /// </summary>
        /// <param name="width">图像像素宽度</param>
        /// <param name="height">图像像素高度</param>
        /// <param name="imgDataType">图像数据类型</param> 
        /// <param name="imgChannel">图像的通道数</param>
        /// <param name="type">图像像素格式类型</param>
        public MvpImage(int width, int height, int imgDataType, int imgChannel, EMvpImgPixelFormat type = EMvpImgPixelFormat.MVP_IMGPF_PACKED) : base()
        {
            Common.Params.MvpImageStruct image = new Common.Params.MvpImageStruct();

            int isok = 0;
            // Unlike the enum overload, no empty image is created first: mvpCreateImageEx receives
            // a default struct directly.
            isok = ToolInterface.ToolInterfaceApi.mvpCreateImageEx(ref image, height, width, imgDataType, imgChannel, (int)type);
            MvpAPI.ErrorMessage(isok);
            Update(image);
            isDispose = false;
        }

        #endregion

        #region  封装mvpHDevelopDll功能

        /// <summary>
        /// 分解通道为3个独立的图像（可对多通道图像进行分解）
        /// </summary>
        /// <param name="img2">1通道图像</param>
        /// <param name="img3">2通道图像</param>
        /// <returns>3通道图像</returns>
        public MvpImage MvpDecompose3(out MvpImage img2, out MvpImage img3)
        {
            // Three outputs: the first channel image is returned, and the second and third come
            // through img2 and img3. All three are created first so the tool can fill them.
            MvpImage srcImg = new MvpImage();
            img2 = new MvpImage();
            img3 = new MvpImage();
            ErrorInfoEnum nResult = this.internalInterfaceTool.mvpDecompose3(this, ref
                srcImg, ref img2, ref img3);
            MvpAPI.ErrorMessage(nResult);
            return srcImg;
        }
        /// <summary>
        /// 一个图像3个通道合并为一个多通道图像
        /// </summary>
        /// <param name="image2">第二通道图像</param>
        /// <param name="image3">第三通道图像</param>
        /// <param name="type">图像的存储方式是否为连续存储(MVP_IMGPF_PACKED：连续存储；MVP_IMGPF_PLANAR：分平面存储)</param>
        /// <returns>多通道图像</returns>
        public MvpImage MvpCompose3(MvpImage image2, MvpImage image3,
            EMvpImgPixelFormat type = EMvpImgPixelFormat.MVP_IMGPF_PACKED)
        {

            MvpImage Outimage1 = new MvpImage();
            MvpImageStruct outimage1 = Outimage1.GetImageStruct();
            MvpImageStruct inimage1 = GetImageStruct();
            MvpImageStruct inimage2 = image2.GetImageStruct();
            MvpImageStruct inimage3 = image3.GetImageStruct();
            // The packed path passes this image, image2 and image3 in that order. The planar path
            // passes them to its native call in reverse order, image3 first.
            if (type == EMvpImgPixelFormat.MVP_IMGPF_PACKED)
            {
                Int32 result = ToolInterface.ToolInterfaceApi.mvpCompose3(ref
                    inimage1, ref inimage2, ref inimage3, ref outimage1);
                MvpAPI.ErrorMessage(result);
            }
            else
            {
                Int32 result = ToolInterface.ToolInterfaceApi.mvpCompose3Planar(ref
                    inimage3, ref inimage2, ref inimage1, ref outimage1);
                MvpAPI.ErrorMessage(result);
            }
            Outimage1.Update(outimage1);
            return Outimage1;

        }

        /// <summary>
        /// 从通道数据中创建单通道图像
        /// </summary>
        /// <param name="imgDataType">图像数据类型</param>
        /// <param name="width">图像像素宽度</param>
        /// <param name="height">图像像素高度</param>
        /// <param name="pixelPointer">创建图像通道数据指针</param>
        public void MvpGenImage1(int imgDataType, int width, int height, IntPtr pixelPointer)
        {
            // Builds a new image from pixelPointer. updateImage then moves its native buffers into
            // this object, releasing this object's previous image first when the handles differ.
            MvpImage image = new MvpImage();
            ErrorInfoEnum errInfo = this.internalInterfaceTool.mvpGenImage1(ref image, imgDataType, width, height, pixelPointer);
            MvpAPI.ErrorMessage(errInfo);
            updateImage(image);
        }

        /// <summary>
        /// 从存储数据中创建图像
        /// </summary>
        /// <param name="fileName">图像存储名称</param>
        /// <param name="type">图像存储路径</param>
        public void MvpReadImage(string fileName, EMvpImgPixelFormat type = EMvpImgPixelFormat.MVP_IMGPF_PACKED)
        {
            // Loads through the path constructor and moves the result into this object. The
            // temporary keeps zeroed pointers afterwards, so its own Dispose or finalizer releases
            // nothing.
            MvpImage image = new MvpImage(fileName, type);
            updateImage(image);
        }

        /// <summary>
        /// 从恒值中创建灰度图
        /// </summary>
        /// <param name="type">创建图像类型</param>
        /// <param name="width">图像像素宽度</param>
        /// <param name="height">图像像素高度</param>
        public void MvpGenImageConst(MvpImgDataType type, int width, int height)
        {
            MvpImage image = new MvpImage();
            // Always one channel and packed. Height is passed before width.
            ErrorInfoEnum errInfo = this.internalInterfaceTool.mvpCreateImage(ref image, height,
                width, (int)type, 1, EMvpImgPixelFormat.MVP_IMGPF_PACKED);
            MvpAPI.ErrorMessage(errInfo);
            updateImage(image);
        }

        /// <summary>
        /// 从恒值中创建灰度图
        /// </summary>
        /// <param name="imgDataType">创建图像类型</param>
        /// <param name="width">图像像素宽度</param>
        /// <param name="height">图像像素高度</param>
        /// <param name="pixelPointer">创建图像通道数据指针</param>
        public void MvpGenImage1(MvpImgDataType imgDataType, int width, int height, IntPtr pixelPointer)
        {
            MvpImage image = new MvpImage();
            // Same as the int overload, with the enum cast to int.
            ErrorInfoEnum errInfo = this.internalInterfaceTool.mvpGenImage1(ref image, (int)
                imgDataType, width, height, pixelPointer);
            MvpAPI.ErrorMessage(errInfo);
            updateImage(image);
        }
        /// <summary>
        /// 从恒值中创建灰度图
        /// </summary>
        /// <param name="imgDataType">创建图像类型</param>
        /// <param name="width">图像像素宽度</param>
        /// <param name="height">图像像素高度</param>
        /// <param name="pixelPointer">创建图像通道数据指针</param>
        public MvpImage(MvpImgDataType imgDataType, int width, int height, IntPtr pixelPointer)
        {
            // This constructor builds a temporary image and adopts it. This object's meta is still
            // zero here, so the release step inside updateImage finds nothing to free.
            MvpImage image = new MvpImage();
            ErrorInfoEnum errInfo = this.internalInterfaceTool.mvpGenImage1(ref image, (int)
                imgDataType, width, height, pixelPointer);
            MvpAPI.ErrorMessage(errInfo);
            updateImage(image);
        }
        /// <summary>
        /// 从通道数据中创建3通道图像
        /// </summary>
        /// <param name="imgDataType">图像数据类型</param>
        /// <param name="width">图像像素宽度</param>
        /// <param name="height">图像像素高度</param>
        /// <param name="pixelPointerRed">红色数据</param>
        /// <param name="pixelPointerGreen">绿色数据</param>
        /// <param name="pixelPointerBlue">蓝色数据</param>
        /// <param name="type">通道创建类型</param>
        public void MvpGenImage3(int imgDataType, int width, int height, IntPtr pixelPointerRed,
            IntPtr pixelPointerGreen, IntPtr pixelPointerBlue,
            EMvpImgPixelFormat type = EMvpImgPixelFormat.MVP_IMGPF_PACKED)
        {
            MvpImage image = new MvpImage();
            // Height precedes width in this call, opposite to the parameter order. The three
            // channel pointers go red, green, blue.
            ErrorInfoEnum errInfo = this.internalInterfaceTool.mvpGenImage3(ref image, imgDataType,
                height, width, pixelPointerRed, pixelPointerGreen, pixelPointerBlue, type);
            MvpAPI.ErrorMessage(errInfo);
            updateImage(image);
        }
        /// <summary>
        /// 从通道数据中创建2通道图像
        /// </summary>
        /// <param name="imgDataType">图像数据类型</param>
        /// <param name="width">图像像素宽度</param>
        /// <param name="height">图像像素高度</param>
        /// <param name="pixelPointerRed">红色数据</param>
        /// <param name="pixelPointerGreen">绿色数据</param>
        /// <param name="pixelPointerBlue">蓝色数据</param>
        /// <param name="type">通道创建类型</param>
        public void MvpGenImage3(MvpImgDataType imgDataType, int width, int height, IntPtr pixelPointerRed,
            IntPtr pixelPointerGreen, IntPtr pixelPointerBlue,
            EMvpImgPixelFormat type = EMvpImgPixelFormat.MVP_IMGPF_PACKED)
        {
            MvpImage image = new MvpImage();
            // Same as the int overload, with the data-type enum cast to int.
            ErrorInfoEnum errInfo = this.internalInterfaceTool.mvpGenImage3(ref image, (int)
                imgDataType, height, width, pixelPointerRed, pixelPointerGreen, pixelPointerBlue,
                type);
            MvpAPI.ErrorMessage(errInfo);
            updateImage(image);
        }
        /// <summary>
        /// 将区域转换为label
        /// </summary>
        /// <returns></returns>
        public MvpImage MvpImageToLabel()
        {
            MvpImage inImage = new MvpImage();
            // This image goes by value, and the tool fills the new image.
            ErrorInfoEnum result = this.internalRegionTool.mvpImageToLabel(this, ref
                inImage);
            MvpAPI.ErrorMessage(result);
            return inImage;

        }
        /// <summary>
        /// 利用内存中数据将灰度和彩色数据合成为一张图像
        /// </summary>
        /// <param name="pixelPointer">数据指针</param>
        /// <param name="srcColorType">输入数据颜色空间类型</param>
        /// <param name="srcWidth">输入数据的宽度</param>
        /// <param name="srcHeight">输入数据的高度</param>
        /// <param name="alignment">每行的对齐方式</param>
        /// <param name="DataType">数据在内存中的数据类型</param>
        /// <param name="dstWidth">输出图像的宽度</param>
        /// <param name="dstHeight">输出图像的高度</param>
        /// <param name="startRow">摘取输入数据的行坐标</param>
        /// <param name="startColumn">摘取输入数据的列坐标</param>
        /// <param name="bitsPerChannel">每个像素有效位数</param>
        /// <param name="bitShift">数据高低位移动位数（目前只支持12bits数据）</param>
        /// <param name="type">图像的存储方式是否为连续存储(MVP_IMGPF_PACKED：连续存储；MVP_IMGPF_PLANAR：分平面存储)</param>
        public void MvpGenImageInterleaved(IntPtr pixelPointer, int srcColorType, int srcWidth,
            int srcHeight, int alignment, int DataType, int dstWidth, int dstHeight, int startRow,
            int startColumn, int bitsPerChannel, int bitShift,
            EMvpImgPixelFormat type = EMvpImgPixelFormat.MVP_IMGPF_PACKED)
        {
            // Writes into this object's own struct: native code fills it by ref, and Update adopts
            // the result before the status is reported. The same DataType value is passed in two
            // argument positions.
            MvpImageStruct image = this.GetImageStruct();
            int errInfo = 0;
            // Packed uses the interleaved call, and any other format uses the planar one with
            // identical arguments.
            if (type == EMvpImgPixelFormat.MVP_IMGPF_PACKED)
            {
                errInfo = ToolInterface.ToolInterfaceApi.mvpGenImageInterleaved(ref image,
                    pixelPointer, srcColorType, DataType, srcWidth, srcHeight, alignment, DataType,
                    dstWidth, dstHeight, startRow, startColumn, bitsPerChannel, bitShift);
            }
            else
            {
                errInfo = ToolInterface.ToolInterfaceApi.mvpGenImageInterleavedPlanar
                    (ref image, pixelPointer, srcColorType, DataType, srcWidth, srcHeight,
                    alignment, DataType, dstWidth, dstHeight, startRow, startColumn, bitsPerChannel, bitShift);
            }
            Update(image);
            ErrorInfoEnum temp = (ErrorInfoEnum)errInfo;
            MvpAPI.ErrorMessage(temp);
        }
        /// <summary>
        /// 利用内存中数据将灰度和彩色数据合成为一张图像
        /// </summary>
        /// <param name="pixelPointer">数据指针</param>
        /// <param name="srcColorType">输入数据颜色空间类型</param>
        /// <param name="srcWidth">输入数据的宽度</param>
        /// <param name="srcHeight">输入数据的高度</param>
        /// <param name="alignment">每行的对齐方式</param>
        /// <param name="DataType">数据在内存中的数据类型</param>
        /// <param name="dstWidth">输出图像的宽度</param>
        /// <param name="dstHeight">输出图像的高度</param>
        /// <param name="startRow">摘取输入数据的行坐标</param>
        /// <param name="startColumn">摘取输入数据的列坐标</param>
        /// <param name="bitsPerChannel">每个像素有效位数</param>
        /// <param name="bitShift">数据高低位移动位数（目前只支持12bits数据）</param>
        /// <param name="type">图像的存储方式是否为连续存储(MVP_IMGPF_PACKED：连续存储；MVP_IMGPF_PLANAR：分平面存储)</param>
        public void MvpGenImageInterleaved(IntPtr pixelPointer, EColorSpace srcColorType, int srcWidth,
            int srcHeight, int alignment, MvpImgDataType DataType, int dstWidth, int dstHeight, int startRow,
            int startColumn, int bitsPerChannel, int bitShift,
            EMvpImgPixelFormat type = EMvpImgPixelFormat.MVP_IMGPF_PACKED)
        {
            // Same as the int overload, with the color space and data type cast to int.
            MvpImageStruct image = this.GetImageStruct();
            int errInfo = 0;
            if (type == EMvpImgPixelFormat.MVP_IMGPF_PACKED)
            {
                errInfo = ToolInterface.ToolInterfaceApi.mvpGenImageInterleaved(ref image,
                    pixelPointer, (int)srcColorType, (int)DataType, srcWidth, srcHeight, alignment, (int)DataType,
                    dstWidth, dstHeight, startRow, startColumn, bitsPerChannel, bitShift);
            }
            else
            {
                errInfo = ToolInterface.ToolInterfaceApi.mvpGenImageInterleavedPlanar
                    (ref image, pixelPointer, (int)srcColorType, (int)DataType, srcWidth, srcHeight,
                    alignment, (int)DataType, dstWidth, dstHeight, startRow, startColumn, bitsPerChannel, bitShift);
            }
            Update(image);
            ErrorInfoEnum temp = (ErrorInfoEnum)errInfo;
            MvpAPI.ErrorMessage(temp);
        }
        /// <summary>
        /// 获取红色分量和绿色分量，蓝色分量的图像数据的指针
        /// </summary>
        /// <param name="pointerRed">红色数据</param>
        /// <param name="pointerGreen">绿色数据</param>
        /// <param name="pointerBlue">蓝色数据</param>
        /// <param name="type">数据类型</param>
        /// <param name="width">数据宽度</param>
        /// <param name="height">数据高度</param>
        public void MvpGetImagePointer3(out IntPtr pointerRed, out IntPtr pointerGreen, out
            IntPtr pointerBlue, out MvpImgDataType type, out int width, out int height)
        {
            MvpImage image = this;
            // All outs except type are preset to zero so they have defined values even if the tool
            // writes nothing. type is assigned by the tool as an out.
            pointerRed = IntPtr.Zero;
            pointerGreen = IntPtr.Zero;
            pointerBlue = IntPtr.Zero;
            width = 0;
            height = 0;
            ErrorInfoEnum result = this.internalInterfaceTool.mvpGetImagePointer3(
                ref image, ref pointerRed, ref pointerGreen, ref pointerBlue, out type,
                ref width, ref height);
            MvpAPI.ErrorMessage(result);
        }

        /// <summary>
        /// 基于仿射矩阵对图像进行变换
        /// </summary>
        /// <param name="homMat2D">仿射矩阵</param>
        /// <param name="interpolation">插值方式</param>
        /// <param name="adaptImageSize">图像自适应</param>
        /// <param name="transFormDomain">域形变换</param>
        /// <returns></returns>
        /// <remarks>
        /// 对图像进行空间自适应变换，输出变换后图像。
        /// </remarks>
        public MvpImage MvpProjectiveTransImage(MvpHomMat homMat2D,
            EMvpProjectiveTransInterpolation interpolation,
            EMvpProjectiveTransAdaptSize adaptImageSize,
            EMvpProjectiveTransFormDomain transFormDomain)
        {
            // The homography struct comes from MvpHomMat. Interpolation, size adaptation and
            // domain handling each go as their enum's int value.
            var mat = homMat2D.getHomMatStruct();
            MvpImage dstimage = new MvpImage();
            MvpImageStruct dstImage = dstimage.GetImageStruct();
            var srcimage = GetImageStruct();
            var tempResult = MvpArithmetic.MvpArithmeticApi.mvpProjectiveTransImage(ref srcimage,
                ref dstImage, ref mat, (int)interpolation, (int)adaptImageSize, (int)transFormDomain);
            MvpAPI.ErrorMessage(tempResult);
            // The source and output structs are both copied back after the status report.
            Update(srcimage);
            dstimage.Update(dstImage);
            return dstimage;
        }

        /// <summary>
        /// 图像的宽和高
        /// </summary>
        /// <param name="width">图像宽度</param>
        /// <param name="height">图像高度</param>
        public void MvpGetImageSize(out int width, out int height)
        {
            // Height is requested before width in the tool call, while the outs are declared width
            // first.
            width = 0;
            height = 0;
            ErrorInfoEnum result = this.internalInterfaceTool.mvpGetImageSize(this,
                ref height, ref width);
            MvpAPI.ErrorMessage(result);
        }
        /// <summary>
        /// 析构
        /// </summary>
        ~MvpImage()
        {
            // Follows the same release steps as Dispose: the domain image first, then the main
            // image. It runs only while meta is non-zero and isDispose is false.
            if (meta != IntPtr.Zero)
            {
                if (!isDispose)
                {
                    //释放domain域
                    if (domainImg.meta != IntPtr.Zero)
                    {
                        // Releasing the domain struct by ref and then zeroing both its pointers
                        // keeps any later release step from seeing it again.
                        ToolInterface.ToolInterfaceApi.mvpReleaseImage(ref domainImg);
                        domainImg.imageData = IntPtr.Zero;
                        domainImg.meta = IntPtr.Zero;
                    }
                    MvpImageStruct tempMvpImage = GetImageStruct();
                    var temp = ToolInterface.ToolInterfaceApi.mvpReleaseImage(ref tempMvpImage);

                    // Status 0 clears the pointers and sizes. Here Channel is set to 1, whereas
                    // Dispose sets it to 0.
                    if (temp == 0)
                    {
                        RawDataPtr = IntPtr.Zero;
                        meta = IntPtr.Zero;
                        Width = 0;
                        Height = 0;
                        Channel = 1;
                    }
                    else
                    {
                        // A non-zero status leaves both pointers at -1 rather than zero.
                        RawDataPtr = new IntPtr(-1);
                        meta = new IntPtr(-1);

                    }
                    System.GC.SuppressFinalize(this);
                }

            }
        }

        /// <summary>
        /// 把灰度图转换成BGR图，其中R，G，B，三个分量相同，等于原灰度图的灰度值
        /// </summary>
        /// <param name="type">图像存储方式,MVP_IMGPF_PACKED(像素交叉存储)，MVP_IMGPF_PLANAR(分离存储)</param>
        /// <returns></returns>
        public MvpImage MvpGrayToBgr(EMvpImgPixelFormat type = EMvpImgPixelFormat.MVP_IMGPF_PACKED)
        {
            // isShowMemory uses this with the packed format for single-channel frames. type
            // selects packed or planar storage for the result.
            MvpImage imgSrc = this;
            MvpImage imgDst = new MvpImage();
            int errNum = 0;
            // The tool's enum status is cast to int before it is reported.
            errNum = (int)this.internalInterfaceTool.mvpGrayToBgr(ref imgSrc,
                ref imgDst, type);
            MvpAPI.ErrorMessage(errNum);
            return imgDst;
        }
        /// <summary>
        /// 剪切部分
        /// </summary>
        /// <param name="row">截取开始行坐标</param>
        /// <param name="col">截取开始列坐标</param>
        /// <param name="width">截取的宽度</param>
        /// <param name="height">截取的高度</param>
        /// <returns></returns>
        public MvpImage MvpCropPart(int row, int col, int width, int height)
        {
            MvpImage inImage = this;
            MvpImage outImage = new MvpImage();
            // Height precedes width in the tool call, opposite to the parameter list.
            ErrorInfoEnum result = this.internalInterfaceTool.mvpCropPart(inImage, row,
                col, height, width, ref outImage);
            MvpAPI.ErrorMessage(result);
            return outImage;

        }
        /// <summary>
        /// 域裁剪（只裁剪域部分，域外部分补零）
        /// </summary>
        /// <returns></returns>
        public MvpImage MvpCropDomain()
        {
            MvpImage outImage = new MvpImage();
            // This image goes by value, and the tool fills the new image.
            ErrorInfoEnum result = this.internalInterfaceTool.mvpCropDomain
                (this, ref outImage);
            MvpAPI.ErrorMessage(result);
            return outImage;

        }
        /// <summary>
        /// 获取图像的某个通道图像
        /// </summary>
        /// <param name="channel">需要获取的通道序号</param>
        /// <returns></returns>
        public MvpImage MvpAccessChannel(int channel)
        {
            // The output struct is created empty here and adopted by outImage through Update after
            // the status report. The channel index goes to native code unchanged, and this image's
            // struct is not written back.
            MvpImage outImage = new MvpImage();
            MvpImageStruct outimage = new MvpImageStruct();
            var result = ToolInterface.ToolInterfaceApi.mvpCreateEmptyImage(ref outimage);
            var srcImage = GetImageStruct();
            result = ToolInterface.ToolInterfaceApi.mvpAccessChannel(ref srcImage, ref outimage, channel);
            MvpAPI.ErrorMessage(result);
            outImage.Update(outimage);
            return outImage;
        }
        /// <summary>
        /// 图像数据类型转换
        /// </summary>
        /// <param name="dataType">目标数据类型</param>
        /// <returns></returns>
        public MvpImage MvpConvertImageDataType(MvpImgDataType dataType)
        {
            MvpImage imageResult = new MvpImage();
            // The target type is passed as the enum, and this image goes by value.
            ErrorInfoEnum result = this.internalInterfaceTool.mvpConvertImageDataType(this,
                ref imageResult, dataType);
            MvpAPI.ErrorMessage(result);
            return imageResult;

        }
        /// <summary>
        /// 复制图像数据
        /// </summary>
        /// <returns></returns>
        public MvpImage MvpCopyImage()
        {
            // Clone and the three-channel path of isShowMemory both rely on this method.
            MvpImage imgDst = new MvpImage();
            MvpImage imgSrc = this;
            ErrorInfoEnum result = this.internalInterfaceTool.mvpCopyImage(ref imgSrc,
                ref imgDst);
            MvpAPI.ErrorMessage(result);
            return imgDst;
        }
        /// <summary>
        /// 把带R,G,B分量的BRG图像转换成灰度图(BRG图像中R,G,B,三个分量相同，等于原灰度图的灰度值)带入字节检测确认
        /// </summary>
        /// <returns></returns>
        public MvpImage MvpBgrToGray()
        {
            MvpImage imgSrc = this;
            MvpImage imgDst = new MvpImage();
            // No parameters; the tool fills the new image.
            ErrorInfoEnum result = this.internalInterfaceTool.mvpBgrToGray(ref imgSrc,
                ref imgDst);
            MvpAPI.ErrorMessage(result);
            return imgDst;
        }

        /// <summary>
        /// 获取无效图像区域指针
        /// </summary>
        /// <param name="dataType">图像数据类型</param>
        /// <param name="width">图像宽度</param>
        /// <param name="height">图像高度</param>
        /// <returns>图像指针</returns>
        public IntPtr MvpGetImagePointer1(out MvpImgDataType dataType, out int width, out int height)
        {
            IntPtr tempOut = IntPtr.Zero;
            // dataType defaults to 8-bit unsigned and the sizes to 0 until the tool writes them.
            // The returned pointer is whatever the tool stores in tempOut.
            dataType = MvpImgDataType.MVP_IMGDTP_U8;
            width = 0;
            height = 0;
            ErrorInfoEnum result = this.internalInterfaceTool.mvpGetImagePointer1(this,
                ref tempOut, ref dataType, ref width, ref height);
            MvpAPI.ErrorMessage(result);
            return tempOut;
        }
        /// <summary>
        /// 统计单通道图像直方图
        /// </summary>
        /// <param name="relativeHisto">作为返回参数，返回直方图像</param>
        /// <returns>直方图</returns>
        public int[] MvpGrayHisto(out double[] relativeHisto)
        {
            // Fixed at 256 bins. The tool fills the int counts and a float relative histogram that
            // is then widened to double.
            int[] histo = new int[256];
            float[] tempHisto = new float[256];
            relativeHisto = new double[256];
            MvpImage imgSrc = this;
            ErrorInfoEnum result = this.internalInterfaceTool.mvpGrayHisto(ref imgSrc,
                histo, tempHisto);
            // Bin i of relativeHisto takes bin i of the float histogram, so 0.25f stays 0.25. The
            // copy happens before the status is reported.
            for (int i = 0; i < 256; i++)
            {
                relativeHisto[i] = tempHisto[i];
            }
            MvpAPI.ErrorMessage(result);
            return histo;
        }

        /// <summary>
        /// 区域灰度直方图
        /// </summary>
        /// <param name="regions">输入域</param>
        /// <param name="relativeHisto">灰度直方图</param>
        public int[] MvpGrayHisto(Region.Params.MvpRegions regions, out double[] relativeHisto)
        {
            // Uses the tool field rather than internalRegionTool. Both outputs start empty and
            // take whatever length the tool assigns.
            int[] histo = new int[0];
            relativeHisto = new double[0];
            ErrorInfoEnum result = this.tool.mvpRegionGrayHisto(regions, this,
                ref histo, ref relativeHisto);
            MvpAPI.ErrorMessage(result);
            return histo;
        }
        /// <summary>
        /// 图像中某位置(第几行，第几列)的灰度值
        /// </summary>
        /// <param name="row">图像行</param>
        /// <param name="column">图像列</param>
        /// <returns>返回图像灰度值</returns>
        public int[] MvpGetGrayVal(int row, int column)
        {
            MvpImage imgSrc = this;
            // One int per channel, so a three-channel image yields three values for the single
            // pixel.
            int[] Result = new int[this.channel];
            ErrorInfoEnum tempResult = this.internalInterfaceTool.mvpGetGrayVal(ref imgSrc,
                row, column, ref Result);
            MvpAPI.ErrorMessage(tempResult);
            return Result;

        }
        /// <summary>
        /// 图像中某位置(第几行，第几列)的灰度值
        /// </summary>
        /// <param name="row">图像行</param>
        /// <param name="column">图像列</param>
        /// <returns>返回图像灰度值</returns>
        public int[] MvpGetGrayVal(int[] row, int[] column)
        {

            MvpImage imgSrc = this;
            // Builds a flat result of channel values per point, in point order. With 3 channels,
            // point i channel j lands at j + 3*i, so point 1 channel 2 is at index 5. column needs
            // at least row.Length entries because it is indexed by the same i.
            int[] Result = new int[this.channel * row.Length];
            for (int i = 0; i < row.Length; i++)
            {
                int[] tempResult = new int[this.channel];
                ErrorInfoEnum temp = this.internalInterfaceTool.mvpGetGrayVal(ref imgSrc,
                   row[i], column[i], ref tempResult);
                // Each point's status is reported on its own, before any later point is read.
                MvpAPI.ErrorMessage(temp);
                for (int j = 0; j < this.channel; j++)
                {
                    Result[j + this.channel * i] = tempResult[j];
                }

            }
            return Result;

        }
        /// <summary>
        /// 图像灰度值平均值和平均偏差值
        /// </summary>
        /// <param name="deviationVal">平均偏差值,返回的double[] 注意是单通道</param>
        /// <returns>图像灰度值</returns>
        public double MvpIntensity(out double deviationVal)
        {
            MvpImage imgSrc = this;
            // The native call fills its first float slot into dev, which is returned, and its
            // second into avgGray, which goes out through deviationVal. Both are widened from
            // float.
            float avgGray = 0;
            float dev = 0;
            ErrorInfoEnum result = this.internalInterfaceTool.mvpIntensity(ref imgSrc,
                ref dev, ref avgGray);
            deviationVal = avgGray;
            MvpAPI.ErrorMessage(result);
            return dev;

        }
        /// <summary>
        /// 单通道图像区域灰度平均值和平均偏差值
        /// </summary>
        /// <param name="regions">区域</param>
        /// <param name="deviation">平均偏差值 返回的double[]</param>
        /// <returns>平均灰度值</returns>
        public double[] MvpIntensity(Region.Params.MvpRegions regions, out double[] deviation)
        {
            // Uses the tool field. Both arrays start empty and take the length the tool assigns.
            double[] averageGray = new double[0];
            deviation = new double[0];
            ErrorInfoEnum result = this.tool.mvpRegionIntensity(regions, this,
                ref averageGray, ref deviation);
            MvpAPI.ErrorMessage(result);
            return averageGray;
        }
        /// <summary>
        /// 三通道图像转换为HSV（色调/饱和度/明度）模型
        /// </summary>
        /// <param name="imgS">S分量</param>
        /// <param name="imgV">V分量</param>
        /// <returns>输出图像的红色通道H分量</returns>
        public MvpImage MvpBgrToHsv(out MvpImage imgS, out MvpImage imgV)
        {
            MvpImage imgSrc = this;
            // H is returned, while S and V come through the outs. All three are created beforehand
            // for the tool to fill.
            MvpImage imgH = new MvpImage();
            imgS = new MvpImage();
            imgV = new MvpImage();
            ErrorInfoEnum result = this.internalInterfaceTool.mvpBgrToHsv(ref imgSrc,
                ref imgH, ref imgS, ref imgV);
            MvpAPI.ErrorMessage(result);
            return imgH;
        }
        /// <summary>
        /// RGB三通道图像转换为单通道图，放大或压缩处理
        /// </summary>
        /// <param name="imgG">G分量</param>
        /// <param name="imgB">B分量</param>
        /// <param name="imgDst2">第二分量图像</param>
        /// <param name="imgDst3">第三分量图像</param>
        /// <param name="colorSpace">色彩空间转换需求</param>
        /// <returns>输出图像的分量通道</returns>
        public MvpImage MvpTransFromRgb(
            MvpImage imgG, MvpImage imgB,
            out MvpImage imgDst2,
          out MvpImage imgDst3,
          EColorSpace colorSpace)
        {
            // This image supplies the first channel, and imgG and imgB the other two. colorSpace
            // goes as the enum.
            MvpImage imgSrc = this;
            MvpImage imgB1 = imgB;
            MvpImage imgG1 = imgG;
            MvpImage imgDst1 = new MvpImage();
            imgDst2 = new MvpImage();
            imgDst3 = new MvpImage();
            ErrorInfoEnum result = this.internalInterfaceTool.mvpTransFromRgb(imgSrc, imgG1, imgB1,
                ref imgDst1, ref imgDst2, ref imgDst3, colorSpace);
            MvpAPI.ErrorMessage(result);
            return imgDst1;
        }

        /// <summary>
        /// 将图像写到硬盘中
        /// </summary>
        /// <param name="filePath">写入的文件路径</param>
        public void MvpWriteImage(string filePath)
        {
            // Writes this image to filePath through the interface tool.
            MvpImage imgSrc = this;
            ErrorInfoEnum result = this.internalInterfaceTool.mvpWriteImage(filePath,
                ref imgSrc);
            MvpAPI.ErrorMessage(result);
        }
        /// <summary>
        /// 将图像写到硬盘中
        /// </summary>
        /// <param name="filePath">写入的文件路径</param>
        public void Save(string filePath)
        {
            // Same tool call as MvpWriteImage; either name writes this image to filePath.
            MvpImage imgSrc = this;
            ErrorInfoEnum result = this.internalInterfaceTool.mvpWriteImage(filePath,
                ref imgSrc);
            MvpAPI.ErrorMessage(result);
        }

        /// <summary>
        /// 将三通道图像的3个通道分别输出成3个单通道图像
        /// </summary>
        /// <param name="imageInput2">第2个单通道图像</param>
        /// <param name="imageInput3">第3个单通道图像</param>
        /// <param name="imageGreen">绿色通道图像</param>
        /// <param name="imageBlue">蓝色通道图像</param>
        /// <param name="colorSpace">通道空间转换类型</param>
        /// <returns></returns>
        public MvpImage MvpTransToRgb(MvpImage imageInput2, MvpImage imageInput3,
            out MvpImage imageGreen, out MvpImage imageBlue,
            EColorSpace colorSpace)
        {

            // All three inputs are snapshotted and three empty output structs created. The three
            // creation statuses are overwritten, and only the conversion status is reported.
            MvpImageStruct imageInput1 = GetImageStruct();
            MvpImageStruct inputInput2 = imageInput2.GetImageStruct();
            MvpImageStruct inputInput3 = imageInput3.GetImageStruct();
            MvpImageStruct imageOutput1 = new MvpImageStruct();
            Int32 resultA = ToolInterface.ToolInterfaceApi.mvpCreateEmptyImage(ref
                imageOutput1);
            MvpImageStruct imageOutput2 = new MvpImageStruct();
            resultA = ToolInterface.ToolInterfaceApi.mvpCreateEmptyImage(ref
                imageOutput2);
            MvpImageStruct imageOutput3 = new MvpImageStruct();
            resultA = ToolInterface.ToolInterfaceApi.mvpCreateEmptyImage(ref
                imageOutput3);
            int temp = ToolInterface.ToolInterfaceApi.mvpTransToRgb(ref imageInput1,
                ref inputInput2, ref inputInput3, ref imageOutput1, ref imageOutput2, ref imageOutput3,
                (int)colorSpace);
            MvpAPI.ErrorMessage(temp);
            // Each output struct is wrapped in a new MvpImage through Update. The first becomes
            // the return value and the other two go to the outs.
            MvpImage red = new MvpImage();
            red.Update(imageOutput1);
            imageGreen = new MvpImage();
            imageGreen.Update(imageOutput2);
            imageBlue = new MvpImage();
            imageBlue.Update(imageOutput3);
            return red;
        }
        /// <summary>
        /// 拷贝一个输入图像的通道将它们拼接在另一个图像后面
        /// </summary>
        /// <param name="image">用于拼接的图像</param>
        /// <returns>包含两个图像的图像</returns>
        public MvpImage MvpAppendChannel(MvpImage image)
        {
            // This image is the first input and image the second. The output struct is created
            // empty and adopted after the status report.
            MvpImageStruct imageInput1 = GetImageStruct();
            MvpImageStruct imageInput2 = image.GetImageStruct();
            MvpImage imageOutput = new MvpImage();
            MvpImageStruct tempImage = new MvpImageStruct();
            Int32 result = ToolInterface.ToolInterfaceApi.mvpCreateEmptyImage(ref tempImage);
            result = ToolInterface.ToolInterfaceApi.mvpAppendChannel(ref imageInput1,
                ref imageInput2, ref tempImage);
            MvpAPI.ErrorMessage(result);
            imageOutput.Update(tempImage);
            return imageOutput;
        }
        /// <summary>
        /// 用于判断两个图像数据是否完全相同,0:完全相同,1:数据类型相同，通道数不相同或宽高不相同;2:其它，不相同
        /// </summary>
        /// <param name="image">判断的图像</param>
        /// <returns>判断结果</returns>
        public int MvpTestEqualImage(MvpImage image)
        {
            // Returns the flag native code writes. It stays -1 if native code never writes it, and
            // the call's own status is not reported.
            int isDifferent = -1;
            MvpImageStruct src = GetImageStruct();
            MvpImageStruct dst = image.GetImageStruct();
            var result = ToolInterface.ToolInterfaceApi.mvpTestEqualImage(ref src, ref
                dst, ref isDifferent);
            return isDifferent;
        }
        /// <summary>
        /// 转换域
        /// </summary>
        /// <param name="newDomain">图像转换完成后的domain</param>
        /// <returns>转换域后的图像</returns>
        public MvpImage MvpChangeDomain(Region.Params.MvpRegions newDomain)
        {
            // The output starts from a new image's struct. After the new domain goes to native
            // code, both this image and the result are updated from what it wrote.
            MvpImage imageRe = new MvpImage();
            MvpImageStruct outimage = imageRe.GetImageStruct();
            MvpImageStruct inimage = GetImageStruct();
            Region.Params.MvpRegionStruct reg = newDomain.GetRegionStruct();
            Int32 result = Region.RegionApi.mvpChangeDomain(ref inimage, ref reg, ref
                outimage);
            MvpAPI.ErrorMessage(result);
            Update(inimage);
            imageRe.Update(outimage);
            return imageRe;

        }
        /// <summary>
        /// 为图像中的所有像素做幂运算
        /// </summary>
        /// <param name="exponent">图像进行幂运算的参数(幂指数)</param>
        /// <returns></returns>
        public MvpImage MvpPowImage(double exponent)
        {
            MvpImage imgDst = new MvpImage();
            MvpImage imgSrc = this;
            // exponent stays double, and the tool fills a fresh destination.
            ErrorInfoEnum result = this.internalArithmeticTool.mvpPowImage(ref imgSrc,
                ref imgDst, exponent);
            MvpAPI.ErrorMessage(result);
            return imgDst;
        }
        /// <summary>
        /// 中值滤波（第一个参数为源图像，第二个参数为输出图像, 第三个参数为mask类型，取值：0，1，2，第四个参数最小掩模尺寸，取值为1，2，3，第五个参数是允许处理的边缘大小）
        /// </summary>
        /// <param name="maskType">掩模类型，取值为[0:Rect,1:Square,2:Circle]</param>
        /// <param name="radius">最小掩模尺寸，取值为[1,2,3]</param>
        /// <param name="margin">允许处理的边缘大小（暂未启用）</param>
        /// <returns></returns>
        public MvpImage MvpMedianImage(MvpArithmetic.Params.EMvpMaskShape maskType, int radius, int margin)
        {
            MvpImage imgDst = new MvpImage();
            MvpImage imgSrc = this;
            // The mask shape is cast to int and radius is passed unchanged.
            ErrorInfoEnum result = this.internalArithmeticTool.mvpMedianImage(ref imgSrc,
                ref imgDst, (int)maskType, radius);
            MvpAPI.ErrorMessage(result);
            return imgDst;
        }
        /// <summary>
        /// 图像的Gamma变换的C#封装接口
        /// </summary>
        /// <param name="gamma">伽马参数gamma</param>
        /// <param name="offset">伽马参数offset</param>
        /// <param name="threshold">阈值参数threshold</param>
        /// <param name="maxGray">最大灰度值</param>
        /// <param name="encode">图像编码模式</param>
        /// <returns></returns>
        public MvpImage MvpGammaImage(double gamma, double offset, double threshold, double maxGray, EMvpGammaEncodeType encode)
        {
            // Gamma, offset, threshold and maxGray all stay double, and encode goes as an int.
            // Source and result are updated after the status report.
            var imgdst = new MvpImage();
            var srcimg = GetImageStruct();
            var outimg = imgdst.GetImageStruct();
            int res = ToolInterface.ToolInterfaceApi.mvpGammaImage(ref srcimg, ref outimg,
                gamma, offset, threshold, maxGray, (int)encode);
            MvpAPI.ErrorMessage(res);
            this.Update(srcimg);
            imgdst.Update(outimg);
            return imgdst;
        }
        /// <summary>
        /// 对单通道图像进行高斯滤波后求导
        /// </summary>
        /// <param name="sigma">高斯核的系数值(sigma，以像素为单位),支持整数和浮点数 (整数为3,浮点数为0.0值为？？)</param>
        /// <param name="compoment">求导类型,取值：[MVP_DERIVATION_X, MVP_DERIVATION_Y, MVP_DERIVATION_XX, MVP_DERIVATION_XY,MVP_DERIVATION_YY]</param>
        /// <returns></returns>
        public MvpImage MvpDerivateGauss(double sigma, EMvpDerivateGaussType compoment)
        {
            var imgdst = new MvpImage();
            var srcimg = GetImageStruct();
            var outimg = imgdst.GetImageStruct();
            // A single sigma is passed as a one-element array: a count of 1 and a reference to the
            // local double.
            int res = ToolInterface.ToolInterfaceApi.mvpDerivateGauss(ref srcimg, ref outimg,
                1, ref sigma, (int)compoment);
            MvpAPI.ErrorMessage(res);
            this.Update(srcimg);
            imgdst.Update(outimg);
            return imgdst;
        }
        /// <summary>
        /// 对单通道图像进行高斯滤波后求导
        /// </summary>
        /// <param name="sigma">sigma数组，以像素为单位</param>
        /// <param name="compoment">求导类型,取值：[MVP_DERIVATION_X, MVP_DERIVATION_Y, MVP_DERIVATION_XX, MVP_DERIVATION_XY,MVP_DERIVATION_YY]</param>
        /// <returns></returns>
        public MvpImage MvpDerivateGauss(double[] sigma, EMvpDerivateGaussType compoment)
        {
            var imgdst = new MvpImage();
            var srcimg = GetImageStruct();
            var outimg = imgdst.GetImageStruct();
            // The count is sigma.Length and the first element is passed by ref, so native code
            // reads the array in place. An empty array throws IndexOutOfRangeException at sigma[0]
            // before any native call.
            int res = ToolInterface.ToolInterfaceApi.mvpDerivateGauss(ref srcimg, ref outimg,
                sigma.Length, ref sigma[0], (int)compoment);
            MvpAPI.ErrorMessage(res);
            this.Update(srcimg);
            imgdst.Update(outimg);
            return imgdst;
        }
        /// <summary>
        /// 图像照明
        /// </summary>
        /// <param name="maskWidth">掩模宽度</param>
        /// <param name="maskHeight">掩模高度</param>
        /// <param name="factor">因子</param>
        /// <returns></returns>
        public MvpImage MvpIlluminate(int maskWidth, int maskHeight, double factor)
        {
            var imgdst = new MvpImage();
            var srcimg = GetImageStruct();
            var outimg = imgdst.GetImageStruct();
            // Mask width goes before height here, and factor is narrowed to float.
            int res = MelvaRa.ToolInterface.ToolInterfaceApi.mvpIlluminate(ref srcimg, ref outimg,
                maskWidth, maskHeight, (float)factor);
            MvpAPI.ErrorMessage(res);
            this.Update(srcimg);
            imgdst.Update(outimg);
            return imgdst;
        }
        /// <summary>
        /// 获取窗口中的图像熵
        /// </summary>
        /// <param name="width">图像熵计算窗口宽度</param>
        /// <param name="height">图像熵计算窗口高度</param>
        /// <returns></returns>
        public MvpImage MvpEntropyImage(int width, int height)
        {
            var imgdst = new MvpImage();
            var srcimg = GetImageStruct();
            var outimg = imgdst.GetImageStruct();
            // width and height here size the window, not the image, and go width first.
            int res = MelvaRa.ToolInterface.ToolInterfaceApi.mvpEntropyImage(ref srcimg, ref outimg,
                width, height);
            MvpAPI.ErrorMessage(res);
            this.Update(srcimg);
            imgdst.Update(outimg);
            return imgdst;
        }
        /// <summary>
        /// 计算特征矩阵特征:自相关，同质性,反差
        /// </summary>
        /// <param name="correlation">自相关:分布在[-1,1]范围内</param>
        /// <param name="homogeneity">同质性,范围[0,1]</param>
        /// <param name="contrast">反差</param>
        /// <returns>熵</returns>
        public double MvpCoocFeatureMatrix(out double correlation, out double homogeneity, out
            double contrast)
        {
            float pfCorrelation = 0;
            ;
            float pfHomogeneity = 0;
            ;
            float pfEntropy = 0;
            ;
            float pfContrast = 0;
            ;
            var imgSrc = GetImageStruct();
            // Native code writes four floats. Entropy becomes the return value, and the other
            // three are widened into the outs.
            int result = ToolInterface.ToolInterfaceApi.mvpCoocFeatureMatrix(ref imgSrc, ref
                pfEntropy, ref pfCorrelation, ref pfHomogeneity, ref pfContrast);
            MvpAPI.ErrorMessage(result);
            // The source struct is written back after the status report.
            Update(imgSrc);
            double feature = pfEntropy;
            correlation = pfCorrelation;
            homogeneity = pfHomogeneity;
            contrast = pfContrast;
            return feature;
        }
        /// <summary>
        /// 自动阈值化
        /// </summary>
        /// <param name="sigma">用于平滑灰度值直方图的高斯滤波系数值</param>
        /// <returns></returns>
        public Region.Params.MvpRegions MvpAutoThreshold(double sigma)
        {
            var imgSrc = GetImageStruct();
            Region.Params.MvpRegions region = new Region.Params.MvpRegions();
            Region.Params.MvpRegionStruct reg = region.GetRegionStruct();
            // sigma stays double. The region struct starts from a new region set and is adopted
            // after the status report.
            var result = Region.RegionApi.mvpAutoThreshold(ref imgSrc, ref reg, sigma);
            MvpAPI.ErrorMessage(result);
            Update(imgSrc);
            region.Update(reg);
            return region;

        }
        /// <summary>
        /// 拉普拉斯高斯算子
        /// </summary>
        /// <param name="sigma">高斯核心的大小，滤波的矩形大小为（2*雅K+1）*（2*雅K+1）</param>
        /// <returns></returns>
        public MvpImage MvpLaplaceOfGauss(double sigma)
        {
            var imgSrc = GetImageStruct();
            MvpImage imageRe = new MvpImage();
            var imaOut = imageRe.GetImageStruct();
            // sigma stays double. Source and result structs are both copied back after the status
            // report.
            int result = ToolInterface.ToolInterfaceApi.mvpLaplaceOfGauss(ref imgSrc, ref
                imaOut, sigma);
            MvpAPI.ErrorMessage(result);
            Update(imgSrc);
            imageRe.Update(imaOut);
            return imageRe;

        }

        /// <summary>
        /// 对图像灰度进行映射转换
        /// </summary>
        /// <param name="lut">映射表，长度为256</param>
        /// <returns></returns>
        /// <remarks>
        /// 根据传入的映射表，对目标图像的所有灰度值进行转换。
        /// lut目前传进来的类型为int型，实际上算法处理的时候需要的是8bit的，需要把数据转换成byte类型
        /// </remarks>
        public MvpImage MvpLutTrans(int[] lut)
        {
            MvpImage imgDst = new MvpImage();
            var imgSrc = GetImageStruct();
            MvpImageStruct MvpImageStruct = imgDst.GetImageStruct();

            // Each int entry is narrowed to a byte, keeping only the low 8 bits in the default
            // unchecked context, so 300 becomes 44 and -1 becomes 255.
            byte[] tempLut = new byte[lut.Length];
            for (int i = 0; i < lut.Length; i++)
            {
                tempLut[i] = (byte)(lut[i]);
            }
            // The table length goes with a reference to its first byte, so an empty lut throws
            // IndexOutOfRangeException before the call.
            var nResult = ToolInterface.ToolInterfaceApi.mvpLutTrans(ref imgSrc, ref
                MvpImageStruct, lut.Length, ref tempLut[0]);
            MvpAPI.ErrorMessage(nResult);
            Update(imgSrc);
            imgDst.Update(MvpImageStruct);
            return imgDst;
        }


        /// <summary>
        /// 拼贴多个图像（指定位置的拼贴）
        /// </summary>
        /// <param name="mvpImages">输入图像集合</param>
        /// <param name="offsetrow">指定行坐标</param>
        /// <param name="offsetcol">指定列坐标</param>
        /// <param name="row1">矩形ROI的左上角的y坐标集合</param>
        /// <param name="col1">矩形ROI的左上角的x坐标集合</param>
        /// <param name="row2">矩形ROI的右下角的y坐标集合</param>
        /// <param name="col2">矩形ROI的右下角的x坐标集合</param>
        /// <param name="width">输出图像宽度</param>
        /// <param name="height">输出图像高度</param>
        /// <returns></returns>
        /// <remarks>
        /// 创建一个新的图像，来排列从源图像复制的部分。ROI的宽高以此指定在偏移处。
        /// </remarks>
        public MvpImage mvpTileImageOffset(MvpImage[] mvpImages, int[] offsetrow, int[] offsetcol,
            int[] row1, int[] col1, int[] row2, int[] col2, int width, int height)
        {
            MvpImage image1 = new MvpImage();
            // This image is input 0 and the array follows it, so three extra images make four
            // inputs and the count passed is Length + 1.
            MvpImageStruct[] imageInputs = new MvpImageStruct[mvpImages.Length + 1];
            imageInputs[0] = GetImageStruct();
            MvpImageStruct outImage = image1.GetImageStruct();
            for (Int32 i = 0; i <= mvpImages.Length - 1; i++)
            {
                imageInputs[i + 1] = mvpImages[i].GetImageStruct();
            }
            // The structs are copied into one unmanaged block for the native call, and that block
            // is freed with FreeHGlobal once the result is adopted.
            IntPtr ptr = MarshalTool.MarshalStructArrayToPtr(imageInputs, imageInputs.Length);
            // The offset and ROI arrays are passed by reference to their first elements. Each is
            // indexed at 0, so an empty one throws before the call.
            Int32 result = ToolInterface.ToolInterfaceApi.mvpTileImageOffset(ptr, imageInputs.Length,
                ref outImage, ref offsetrow[0], ref offsetcol[0], ref row1[0], ref col1[0], ref row2[0],
                ref col2[0], width, height);
            MvpAPI.ErrorMessage(result);
            image1.Update(outImage);
            System.Runtime.InteropServices.Marshal.FreeHGlobal(ptr);
            return image1;
        }
        /// <summary>
        /// 将一组图片平铺起来(指定位置的拼贴)
        /// </summary>
        /// <param name="mvpImages">输入图像集合</param>
        /// <param name="offsetrow">指定行坐标</param>
        /// <param name="offsetcol">指定列坐标</param>
        /// <param name="row1">矩形ROI的左上角的y坐标集合</param>
        /// <param name="col1">矩形ROI的左上角的x坐标集合</param>
        /// <param name="row2">矩形ROI的右下角的y坐标集合</param>
        /// <param name="col2">矩形ROI的右下角的x坐标集合</param>
        /// <param name="width">输出图像宽度</param>
        /// <param name="height">输出图像高度</param>
        /// <returns></returns>
        /// <remarks>
        /// 创建一个新的图像，来排列从源图像复制的部分。ROI的宽高以此指定在偏移处。
        /// </remarks>
        public MvpImage mvpTileImagesOffset(MvpImage[] mvpImages, int[] offsetrow, int[] offsetcol,
            int[] row1, int[] col1, int[] row2, int[] col2, int width, int height)
        {
            MvpImage image1 = new MvpImage();
            // Same steps and the same native call as mvpTileImageOffset.
            MvpImageStruct[] imageInputs = new MvpImageStruct[mvpImages.Length + 1];
            imageInputs[0] = GetImageStruct();
            MvpImageStruct outImage = image1.GetImageStruct();
            for (Int32 i = 0; i <= mvpImages.Length - 1; i++)
            {
                imageInputs[i + 1] = mvpImages[i].GetImageStruct();
            }
            IntPtr ptr = MarshalTool.MarshalStructArrayToPtr(imageInputs, imageInputs.Length);
            Int32 result = ToolInterface.ToolInterfaceApi.mvpTileImageOffset(ptr, imageInputs.Length,
                ref outImage, ref offsetrow[0], ref offsetcol[0], ref row1[0], ref col1[0], ref row2[0],
                ref col2[0], width, height);
            MvpAPI.ErrorMessage(result);
            image1.Update(outImage);
            System.Runtime.InteropServices.Marshal.FreeHGlobal(ptr);
            return image1;
        }
        /// <summary>
        /// 将一组图片平铺起来
        /// </summary>
        /// <param name="mvpImages">输入图像集合</param>
        /// <param name="numColumns">每行显示的列数</param>
        /// <param name="tileOrder">拼贴方式</param>
        /// <returns></returns>
        /// <remarks>
        /// 选择出一组输入图像中手动设置的尺寸最大的图像来 拼贴图像
        /// </remarks>
        public MvpImage mvpTileImages(MvpImage[] mvpImages, int numColumns,
            EMvpTileOrderType tileOrder)
        {
            MvpImage image1 = new MvpImage();
            // Same input packing as the offset variants, with a column count and tile order
            // instead of per-image offsets.
            MvpImageStruct[] imageInputs = new MvpImageStruct[mvpImages.Length + 1];
            imageInputs[0] = GetImageStruct();
            MvpImageStruct outImage = image1.GetImageStruct();
            for (Int32 i = 0; i <= mvpImages.Length - 1; i++)
            {
                imageInputs[i + 1] = mvpImages[i].GetImageStruct();
            }
            IntPtr ptr = MarshalTool.MarshalStructArrayToPtr(imageInputs, imageInputs.Length);
            Int32 result = ToolInterface.ToolInterfaceApi.mvpTileImages(ptr, imageInputs.Length,
                ref outImage, numColumns, (int)tileOrder);
            MvpAPI.ErrorMessage(result);
            image1.Update(outImage);
            System.Runtime.InteropServices.Marshal.FreeHGlobal(ptr);
            return image1;
        }
        /// <summary>
        /// 生成共生矩阵
        /// </summary>
        /// <param name="region">灰度共生矩阵的区域</param>
        /// <param name="ldGray">区域内的最小灰度值</param>
        /// <param name="direction">计算灰度共生矩阵的方向</param>
        /// <returns></returns>
        public MvpImage MvpGenCoocMatrix(Region.Params.MvpRegions region, int ldGray, int direction)
        {
            // ldGray and direction pass unchanged. Source and result are updated after the status
            // report.
            var srcimg = GetImageStruct();
            MvpImage imageRe = new MvpImage();
            var outimg = imageRe.GetImageStruct();
            var reg = region.GetRegionStruct();
            int nResult = ToolInterface.ToolInterfaceApi.mvpGenCoocMatrix(ref srcimg, ref reg,
                ref outimg, ldGray, direction);
            MvpAPI.ErrorMessage(nResult);
            Update(srcimg);
            imageRe.Update(outimg);
            return imageRe;
        }
        /// <summary>
        /// 图像灰度共生矩阵特征
        /// </summary>
        /// <param name="region">灰度共生矩阵的区域</param>
        /// <param name="ldGray">区域内的最小灰度值</param>
        /// <param name="direction">计算灰度共生矩阵的方向</param>
        /// <param name="correlation">相应特征矩阵的相关性值</param>
        /// <param name="homogeneity">相应特征矩阵的一致性值</param>
        /// <param name="contrast">计算的相应特征矩阵</param>
        /// <returns></returns>
        public double MvpCoocFeatureImage(Region.Params.MvpRegions region,
            int ldGray, int direction,
            out double correlation, out double homogeneity, out double contrast)
        {
            var imgSrc = GetImageStruct();
            var reg = region.GetRegionStruct();
            // The out parameters let native code write the four floats directly. Entropy is
            // returned and the rest are widened into the outs.
            float entropy, corr, homo, conts;
            int nResult = ToolInterface.ToolInterfaceApi.mvpCoocFeatureImage(ref imgSrc, ref
                reg, ldGray, direction, out entropy, out corr, out homo, out conts);
            MvpAPI.ErrorMessage(nResult);
            double res = entropy;
            correlation = corr;
            homogeneity = homo;
            contrast = conts;
            return res;
        }
        /// <summary>
        /// 计算图像的通道数
        /// </summary>
        /// <returns></returns>
        public int MvpCountChannels()
        {
            // Reads the cached field; no native call is made.
            return channel;
        }
        /// <summary>
        /// 更新图像结构体
        /// </summary>
        /// <param name="imageDst">输入的图像图像结构体</param>
        private void updateImage(MvpImage imageDst)
        {
            //根据指针判断是否资源回收以后再重新赋值，避免内存空间泄露
            if (imageDst.meta != this.meta)
                ResetImage(this);
            // Takes over every field of imageDst, including both pointers.
            this.Channel = imageDst.Channel;
            this.DataType = imageDst.DataType;
            this.Width = imageDst.Width;
            this.Height = imageDst.Height;
            this.RawDataPtr = imageDst.imageData;
            this.reserved = imageDst.reserved;
            this.meta = imageDst.meta;
            // Zeroing the source's pointers moves ownership: imageDst now fails the non-zero meta
            // check in Dispose and the finalizer, so the native image is released only through
            // this object.
            imageDst.RawDataPtr = IntPtr.Zero;
            imageDst.meta = IntPtr.Zero;
        }

        #endregion

        #region internal functions


        /// <summary>
        /// Releases the given image's native buffers. On status 0 it clears this object's
        /// RawDataPtr and the given image's meta; every shown call passes this, so both belong to
        /// one object. A non-zero status leaves both pointers as they were.
        /// </summary>
        internal void ResetImage(MvpImage image)
        {
            //清除内存
            if (image.meta != IntPtr.Zero)
            {
                MvpImageStruct tempMvpImage = image.GetImageStruct();
                var temp = ToolInterface.ToolInterfaceApi.mvpReleaseImage(ref tempMvpImage);
                if (temp == 0)
                {
                    RawDataPtr = IntPtr.Zero;
                    image.meta = IntPtr.Zero;
                }
            }
        }
        /// <summary>
        /// 更新图像的结构体
        /// </summary>
        /// <param name="image">更新后的图像结构体</param>
        internal void Update(MvpImageStruct image)
        {
            // A plain field copy from a struct. Unlike updateImage, it releases nothing and leaves
            // the struct untouched.
            Channel = image.channel;
            DataType = image.dataType;
            Width = image.width;
            Height = image.height;
            RawDataPtr = image.imageData;
            meta = image.meta;
            reserved = image.reserved;


        }
        /// <summary>
        /// 域图像覆盖原图像
        /// </summary>
        internal void UsingDomainImage()
        {
            // Does nothing when meta is zero. Otherwise the current image is released without
            // consulting the status, the domain struct's fields become the main fields, and
            // domainImg is reset so that Dispose finds a zero meta there.
            if (meta != IntPtr.Zero)
            {
                MvpImageStruct tempMvpImage = GetImageStruct();
                var temp = ToolInterface.ToolInterfaceApi.mvpReleaseImage(ref tempMvpImage);
                Channel = domainImg.channel;
                DataType = domainImg.dataType;
                Width = domainImg.width;
                Height = domainImg.height;
                RawDataPtr = domainImg.imageData;
                meta = domainImg.meta;
                reserved = domainImg.reserved;
                domainImg = new MvpImageStruct();
            }
        }
        /// <summary>
        /// 为了支持一些的兼容性重新提供该功能
        /// imageData会被释放掉
        /// 但是还是会存在内存引用关系
        /// </summary>
        /// <param name="imageData">图像数据指针</param>
        [Obsolete("不推荐使用")]
        public void SetImagedata(IntPtr imageData)
        {
            // Nothing happens when the pointer is unchanged. Otherwise a held image is released
            // through ResetImage first, then only the pixel pointer is replaced; meta keeps what
            // ResetImage left, zero after a successful release.
            if (RawDataPtr != imageData)
            {
                if (RawDataPtr != IntPtr.Zero)
                {
                    ResetImage(this);
                }
                this.RawDataPtr = imageData;
            }
        }
        /// <summary>
        /// 转换成像素格式
        /// </summary>
        /// <param name="pixelFormat">像素格式[MVP_IMGPF_PLANAR  分离存储，MVP_IMGPF_PACKED 像素交叉存储]</param>
        public MvpImage MvpConvertImagePixelFormat(EMvpImgPixelFormat pixelFormat)
        {
            // The target format is passed as the enum, and the tool fills a fresh destination.
            MvpImage imgDst = new MvpImage();
            MvpImage imgSrc = this;
            ErrorInfoEnum result = this.internalInterfaceTool.mvpConvertImagePixelFormat
                (ref imgSrc, ref imgDst, pixelFormat);
            MvpAPI.ErrorMessage(result);
            return imgDst;
        }

        /// <summary>
        /// 设置图像的指定位置的灰度值
        /// </summary>
        /// <param name="row">行左边集合</param>
        /// <param name="column">列坐标集合</param>
        /// <param name="grayval">灰度值集合</param>
        public void MvpSetGrayval(int[] row, int[] column, int[] grayval)
        {
            MvpImageStruct imageInput = GetImageStruct();
            // The three arrays are copied to unmanaged memory. The point count comes from
            // row.Length and the value count from grayval.Length, while column's length is not
            // passed.
            IntPtr rowPtr = MarshalTool.MarshalStructArrayToPtr(row);
            IntPtr columnPtr = MarshalTool.MarshalStructArrayToPtr(column);
            IntPtr grayvalPtr = MarshalTool.MarshalStructArrayToPtr(grayval);
            Int32 result = ToolInterface.ToolInterfaceApi.mvpSetGrayval(ref imageInput,
                rowPtr, columnPtr, row.Length, grayvalPtr, grayval.Length);
            // The unmanaged copies are freed before the status is reported.
            System.Runtime.InteropServices.Marshal.FreeHGlobal(rowPtr);
            System.Runtime.InteropServices.Marshal.FreeHGlobal(columnPtr);
            System.Runtime.InteropServices.Marshal.FreeHGlobal(grayvalPtr);
            MvpAPI.ErrorMessage(result);
        }
        /// <summary>
        /// 设置图像的指定位置的灰度值
        /// </summary>
        /// <param name="row">行左边集合</param>
        /// <param name="column">列坐标集合</param>
        /// <param name="grayval">灰度值集合</param>
        public void MvpSetGrayval(int row, int column, int grayval)
        {
            // A single point goes through the array form with counts of 1.
            MvpSetGrayval(new int[] { row }, new int[] { column }, new int[] { grayval });
        }
        /// <summary>
        ///局部阈值
        /// </summary>
        /// <param name="method">阈值方法</param>
        /// <param name="lightOrDark">明暗模式</param>
        /// <param name="genParamName">运行时参数描述</param>
        /// <param name="genParamValue">运行时的参数值</param>
        /// <returns>提取区域</returns>
        public Region.Params.MvpRegions MvpLocalThreshold(Region.Params.EMvpLocalThresholdMethod method, Region.Params.ESeparateLighType lightOrDark,
            Region.Params.EMvpGenParamName genParamName,
           double genParamValue)
        {
            var imgSrc = GetImageStruct();
            Region.Params.MvpRegions regions = new Region.Params.MvpRegions();
            var reg = regions.GetRegionStruct();
            // The single name goes as a one-element array, through a reference to this local, with
            // a count of 1.
            var temp = (int)genParamName;
            var result = ToolInterface.ToolInterfaceApi.mvpLocalThreshold(ref imgSrc, ref reg,
                (int)method, (int)lightOrDark, ref temp, ref genParamValue, 1);
            MvpAPI.ErrorMessage(result);
            regions.Update(reg);
            return regions;
        }
        /// <summary>
        /// 局部阈值
        /// </summary>
        /// <param name="method">阈值方法</param>
        /// <param name="lightOrDark">明暗模式</param>
        /// <param name="genParamName">运行时参数描述数组</param>
        /// <param name="genParamValue">运行时的参数值数组</param>
        /// <returns></returns>
        /// <remarks>
        /// 局部阈值。运行时参数描述和运行时参数值长度一致。
        /// </remarks>
        public Region.Params.MvpRegions MvpLocalThreshold(Region.Params.EMvpLocalThresholdMethod method, Region.Params.ESeparateLighType lightOrDark,
                    Region.Params.EMvpGenParamName[] genParamName,
           double[] genParamValue)
        {
            var imgSrc = GetImageStruct();
            Region.Params.MvpRegions regions = new Region.Params.MvpRegions();
            var reg = regions.GetRegionStruct();
            // Names become ints in a parallel array. The count passed is genParamName.Length, and
            // genParamValue is read through its first element, so an empty array of either kind
            // throws before the call.
            var temp = new int[genParamName.Length];

            for (int i = 0; i < genParamName.Length; i++)
            {
                temp[i] = (int)genParamName[i];
            }
            var result = ToolInterface.ToolInterfaceApi.mvpLocalThreshold(ref imgSrc, ref reg, (int)method, (int)lightOrDark, ref
                temp[0], ref genParamValue[0], genParamName.Length);
            MvpAPI.ErrorMessage(result);
            regions.Update(reg);
            return regions;
        }
        /// <summary>
        /// 寻找在xld轮廓的像素并返回其灰度
        /// </summary>
        /// <param name="contour">XLD轮廓</param>
        /// <param name="interpolation">插值算法</param>
        /// <returns></returns>
        public double[] MvpGetGrayvalContourXld(MvpContour.Params.MvpContours contour, EMvpInterType interpolation)
        {
            double[] result = new double[0];
            var imgSrc = GetImageStruct();
            var conto = contour.GetMvpContourStruct();
            IntPtr result1 = IntPtr.Zero;
            int nResult = 0;
            if (interpolation == EMvpInterType.MVP_INTERPOLATION_CONSTANT)
            {
                interpolation = EMvpInterType.MVP_INTERPOLATION_BILINEAR;
            }
            var tempResult = MvpContour.MvpContourApi.mvpGetGrayvalContourXld(ref imgSrc,
                ref conto, (int)interpolation, ref result1, ref nResult);
            MvpAPI.ErrorMessage(tempResult);
            // nResult is the number of floats native code returned. With 0 the empty array is
            // kept; otherwise each float is widened to double.
            if (nResult > 0)
            {
                var tempResult1 = MarshalTool.MarshalPtrToStructArray1<float>(result1,
                    nResult);
                result = new double[nResult];
                for (int i = 0; i < nResult; i++)
                {
                    result[i] = tempResult1[i];
                }
            }
            return result;
        }

        /// <summary>
        /// 计算图像指数幂
        /// </summary>
        /// <param name="baseValue">指数运算的数值</param>
        /// <returns></returns>
        public MvpImage MvpExpImage(double baseValue)
        {
            var imgdst = new MvpImage();
            var outimage = imgdst.GetImageStruct();
            var srcimage = GetImageStruct();
            // baseValue stays double. Only the result struct is adopted; this image's struct is
            // not written back.
            var result = ToolInterface.ToolInterfaceApi.mvpExpImage(ref srcimage, ref outimage,
                baseValue);
            MvpAPI.ErrorMessage(result);
            imgdst.Update(outimage);
            return imgdst;
        }
        /// <summary>
        /// 根据Laws掩模提取图像的纹理
        /// </summary>
        /// <param name="filterTypesC">列掩模类型</param>
        /// <param name="filterTypesR">行掩模类型</param>
        /// <param name="shift">偏离值</param>
        /// <param name="filterSize">掩模尺寸</param>
        public MvpImage MvpTextureLaws(EMvpTextureLaws filterTypesC, EMvpTextureLaws filterTypesR, int shift, int filterSize)
        {
            var imgdst = new MvpImage();
            var outimage = imgdst.GetImageStruct();
            var srcimage = GetImageStruct();
            // The column mask type goes before the row mask type, followed by shift and filter
            // size.
            var result = ToolInterface.ToolInterfaceApi.mvpTextureLaws(ref srcimage, ref
                outimage, (int)filterTypesC, (int)filterTypesR, shift, filterSize);
            MvpAPI.ErrorMessage(result);
            imgdst.Update(outimage);
            return imgdst;

        }
        /// <summary>
        /// 从描述图像的结构体中得到图像的像素格式类型
        /// </summary>
        /// <returns>像素格式</returns>
        internal EMvpImgPixelFormat MvpGetImagePixelFormat()
        {
            var image = GetImageStruct();
            int enType = 0;
            // enType starts at 0, so the cast yields format value 0 if native code writes nothing.
            ToolInterface.ToolInterfaceApi.mvpGetImagePixelFormat(ref image, out enType);
            var tempType = (EMvpImgPixelFormat)enType;
            return tempType;
        }
        /// <summary>
        /// 得到图像的颜色空间类型
        /// </summary>
        /// <returns>图像的颜色空间类型</returns>
        internal EColorSpace MvpGetImageColorSpace()
        {
            var imageStruct = GetImageStruct();
            var colorType = 0;
            // Only three-channel images ask native code. Any other channel count yields
            // color-space value 4 without a call.
            if (3 == channel)
            {
                ToolInterface.ToolInterfaceApi.mvpGetImageTypeInternal(ref imageStruct, out
                    colorType);
            }
            else
            {
                colorType = 4;
            }
            var tempType = (EColorSpace)colorType;
            return tempType;
        }

        /// <summary>
        /// 返回图像数据类型
        /// </summary>
        /// <returns></returns>
        public string MvpGetImageType()
        {
            // Maps data-type codes 0, 1, 2, 4, 5 and 6 to names. Any other code, 3 included,
            // returns the empty string.
            switch (DataType)
            {
                case 0:
                    return "byte";
                case 1:
                    return "int1";
                case 2:
                    return "int4";
                case 4:
                    return "int2";
                case 5:
                    return "uint2";
                case 6:
                    return "real";
                default:
                    return "";
            }
        }

        #endregion

        #region  成员函数


        /// <summary>
        /// 清除图像
        /// </summary>
        public override void Dispose()
        {
            // Releases the domain image first and then the main image. Both steps are skipped when
            // meta is zero or isDispose is true.
            if (meta != IntPtr.Zero)
            {
                if (!isDispose)
                {
                    //释放domain域
                    if (domainImg.meta != IntPtr.Zero)
                    {
                        ToolInterface.ToolInterfaceApi.mvpReleaseImage(ref domainImg);
                        domainImg.imageData = IntPtr.Zero;
                        domainImg.meta = IntPtr.Zero;
                    }
                    MvpImageStruct tempMvpImage = GetImageStruct();
                    var temp = ToolInterface.ToolInterfaceApi.mvpReleaseImage(ref tempMvpImage);

                    // On status 0 the pointers and sizes are cleared and Channel becomes 0. A
                    // non-zero status leaves both pointers at -1.
                    if (temp == 0)
                    {
                        RawDataPtr = IntPtr.Zero;
                        meta = IntPtr.Zero;
                        Width = 0;
                        Height = 0;
                        Channel = 0;
                    }
                    else
                    {
                        RawDataPtr = new IntPtr(-1);
                        meta = new IntPtr(-1);

                    }
                    // Suppresses the finalizer once a release was attempted, whether it succeeded
                    // or not.
                    System.GC.SuppressFinalize(this);
                }

            }

        }

        /// <summary>
        /// 实现ICloneable接口
        /// </summary>
        /// <returns></returns>
        object ICloneable.Clone()
        {
            // Explicit interface implementation, so ICloneable callers reach the typed Clone
            // below.
            return Clone();
        }
        /// <summary>
        /// 复制图像
        /// </summary>
        /// <returns></returns>
        public MvpImage Clone()
        {
            // A clone is the new destination image that MvpCopyImage fills, never this object.
            return this.MvpCopyImage();
        }

        #endregion

    }
}
