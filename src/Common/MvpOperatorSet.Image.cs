/*
 * Wraps image operations of MvpImage and MvpRegions behind static methods that take MvpObject
 * inputs and MvpTuple control values and return results through out parameters. Most wrappers cast
 * their objects to MvpImage or MvpRegions, convert tuple values to int, double, string or arrays,
 * and turn string keywords into library enums before delegating. Multiple or array results are
 * then packed back into tuples or objects. Unknown keywords are reported through
 * MvpAPI.ErrorMessage with MVP_ERR_INPUT_CONTROL_VALUE. No state is shared between calls.
 * Painting, channel access and decomposition consult mvpGetImageTypeInternal and reverse the
 * channel order when it reports 4.
 */
using MelvaRa;
using MelvaRa.Common.Params;
using MelvaRa.Region.Params;
using MelvaRa.ToolInterface;
using MvpCore;
using System;

namespace MelvaRa.Common
{
    public partial class MvpOperatorSet
    {
        /// <summary>
        /// Computes gray-value projections of image inside region. The horizontal projection is the
        /// return value of the underlying call, and the vertical projection arrives through an out
        /// double array; both are handed back as tuples.
        /// </summary>
        public static void MvpGrayProjections(MvpObject region, MvpObject image, MvpTuple mode, out MvpTuple horProjection, out MvpTuple vertProjection)
        {
            // mode must be a string tuple holding "simple" or "rectangle". Any other keyword is
            // reported as an invalid control value, and if ErrorMessage returns, the call goes on
            // with the simple mode that was set as the initial value.
            string projMode = (string)mode;
            MelvaRa.Region.Params.ERegionModeProjType projModeType = ERegionModeProjType.MVP_REG_MODE_PROJ_SIMPLE;
            switch (projMode)
            {
                case "simple":
                    projModeType = ERegionModeProjType.MVP_REG_MODE_PROJ_SIMPLE;
                    break;
                case "rectangle":
                    projModeType = ERegionModeProjType.MVP_REG_MODE_PROJ_RECTANGLE;
                    break;
                default:
                    MvpAPI.ErrorMessage(ErrorInfoEnum.MVP_ERR_INPUT_CONTROL_VALUE);
                    break;
            }
            double[] tempVdata;
            horProjection = (MvpTuple)((MvpImage)image).MvpGrayProjections((MvpRegions)region, projModeType, out tempVdata);
            // The double array from the out parameter becomes a tuple through MvpTuple's
            // conversion from double[].
            vertProjection = tempVdata;
        }

        /// <summary>
        /// Paints region onto image with the colour in grayval, either as a filled area ("fill") or
        /// as its outline ("margin"), and returns the painted image. How many colour values are
        /// needed depends on the channel count: one for single-channel images and three for
        /// three-channel images. For three-channel images the order of those three values follows
        /// the internal type query.
        /// </summary>
        public static void MvpPaintRegion(MvpObject region, MvpObject image, out MvpObject imageResult, MvpTuple grayval, MvpTuple type)
        {
            // Pre-assigned so the out parameter holds an empty image on every path that paints
            // nothing, such as a too-short grayval or an unsupported channel count.
            imageResult = new MvpImage();
            string regionPaintingType = (string)type;
            ERegionFillType regionPaintingTypeType = ERegionFillType.MVP_REG_FILL;
            switch (regionPaintingType)
            {
                case "fill":
                    regionPaintingTypeType = ERegionFillType.MVP_REG_FILL;
                    break;
                case "margin":
                    regionPaintingTypeType = ERegionFillType.MVP_REG_MARGIN;
                    break;
                default:
                    MvpAPI.ErrorMessage(ErrorInfoEnum.MVP_ERR_INPUT_CONTROL_VALUE);
                    break;
            }
            if (((MvpImage)image).channel == 1)
            {
                //gray
                if (grayval.Length > 0)
                {
                   
                    // Only the first grayval element is used; any further elements are ignored for
                    // single-channel images.
                    int[] color = new int[] { (int)grayval[0] };

                    imageResult = ((MvpRegions)region).MvpPaintRegion((MvpImage)image, color, regionPaintingTypeType);
                }
                else
                {
                    MvpAPI.ErrorMessage(ErrorInfoEnum.MVP_ERR_INPUT_CONTROL_VALUE);
                }
            }

            // Written as a separate if rather than else-if, but an image reports a single channel
            // count, so at most one of the two branches runs.
            if (((MvpImage)image).channel == 3)
            {
                //RGB
                MvpImageStruct imageStruct = ((MvpImage)image).GetImageStruct();
                int channels = 0;
                // The internal type query reports its result through channels. Only the values 3
                // and 4 are handled below; for any other value neither branch runs and imageResult
                // stays empty.
                int ret = ToolInterfaceApi.mvpGetImageTypeInternal(ref imageStruct, out channels);
                if (channels == 3)
                {
                    //source is RGB
                    if (grayval.Length > 2)
                    {
                        // The values are used in the given order. At least three elements are
                        // required, and extra ones are ignored.
                        int[] color = new int[] { (int)grayval[0], (int)grayval[1], (int)grayval[2] };
                        imageResult = ((MvpRegions)region).MvpPaintRegion((MvpImage)image, color, regionPaintingTypeType);
                    }
                    else
                    {
                        MvpAPI.ErrorMessage(ErrorInfoEnum.MVP_ERR_INPUT_CONTROL_VALUE);
                    }
                }
                if (channels == 4)
                {
                    if (grayval.Length > 2)
                    {
                        // For internal type 4 the first and third values are swapped before
                        // painting: grayval (10, 20, 30) becomes color {30, 20, 10}. This matches
                        // the reversed plane order used by MvpAccessChannel and MvpDecompose3 for
                        // the same internal type.
                        int[] color = new int[] { (int)grayval[2], (int)grayval[1], (int)grayval[0] };
                        imageResult = ((MvpRegions)region).MvpPaintRegion((MvpImage)image, color, regionPaintingTypeType);
                    }
                    else
                    {
                        MvpAPI.ErrorMessage(ErrorInfoEnum.MVP_ERR_INPUT_CONTROL_VALUE);
                    }
                }
            }
        }
        public static void MvpMeanImage(MvpObject image, out MvpObject imageMean, MvpTuple maskWidth, MvpTuple maskHeight)
        {
            // The mask sizes are passed as ints; validating their range is left to
            // MvpImage.MvpMeanImage.
            imageMean = ((MvpImage)image).MvpMeanImage((int)maskWidth, (int)maskHeight);
        }
        public static void MvpMeanSp(MvpObject image, out MvpObject imageSPMean, MvpTuple maskWidth, MvpTuple maskHeight, MvpTuple minThresh, MvpTuple maxThresh)
        {
            // The thresholds are passed as ints together with the mask size; which pixels they
            // select is decided by MvpImage.MvpMeanSp.
            imageSPMean = ((MvpImage)image).MvpMeanSp((int)maskWidth, (int)maskHeight, (int)minThresh, (int)maxThresh);
        }
        public static void MvpBinomialFilter(MvpObject image, out MvpObject imageBinomial, MvpTuple maskWidth, MvpTuple maskHeight)
        {
            imageBinomial = ((MvpImage)image).MvpBinomialFilter((int)maskWidth, (int)maskHeight);
        }
        public static void MvpMedianRect(MvpObject image, out MvpObject imageMean, MvpTuple maskWidth, MvpTuple maskHeight)
        {
            imageMean = ((MvpImage)image).MvpMedianRect((int)maskWidth, (int)maskHeight);
        }
        public static void MvpScaleImage(MvpObject image, out MvpObject imageScaled, MvpTuple mult, MvpTuple add)
        {
            // mult and add are passed as doubles; the arithmetic and any clipping to the data type
            // happen inside MvpImage.MvpScaleImage.
            imageScaled = ((MvpImage)image).MvpScaleImage((double)mult, (double)add);
        }
        public static void MvpInvertImage(MvpObject image, out MvpObject imageInvert)
        {
            imageInvert = ((MvpImage)image).MvpInvertImage();
        }
        public static void MvpSqrtImage(MvpObject image, out MvpObject imageInvert)
        {
            imageInvert = ((MvpImage)image).MvpSqrtImage();
        }
        public static void MvpMaxImage(MvpObject image1, MvpObject image2, out MvpObject imageMax)
        {
            // image1 is the receiver and image2 the argument of the pixel-wise operation; both
            // must be MvpImage instances or the cast throws.
            imageMax = ((MvpImage)image1).MvpMaxImage((MvpImage)image2);
        }
        public static void MvpMinImage(MvpObject image1, MvpObject image2, out MvpObject imageMin)
        {
            imageMin = ((MvpImage)image1).MvpMinImage((MvpImage)image2);
        }
        public static void MvpReadImage(out MvpObject image, MvpTuple fileName)
        {
            // Loads the file named by the string tuple into a new image with planar pixel format.
            MvpImage imageReadFomDisk = new MvpImage((string)fileName, EMvpImgPixelFormat.MVP_IMGPF_PLANAR);
            image = imageReadFomDisk;
        }
        /// <summary>
        /// Splits a three-channel image into single-channel images. When the internal type query
        /// reports 4, the planes come back in reverse order: the first plane from the underlying
        /// call goes to image3 and the third to image1, while image2 keeps the middle plane.
        /// </summary>
        public static void MvpDecompose3(MvpObject multiChannelImage, out MvpObject image1, out MvpObject image2, out MvpObject image3)
        {
            MvpImageStruct imageStruct = ((MvpImage)multiChannelImage).GetImageStruct();
            int channels = 0;
            int ret = ToolInterfaceApi.mvpGetImageTypeInternal(ref imageStruct, out channels);
            // The return code of the type query is handed to ErrorMessage before the planes are
            // split, so a failing query is reported ahead of the decomposition.
            MvpAPI.ErrorMessage(ret);
            MvpImage tempImage1, tempImage2, tempImage3;
            // The first plane comes back as the return value and the other two through out
            // parameters. They are assigned to the outputs below according to the internal type.
            tempImage1 = ((MvpImage)multiChannelImage).MvpDecompose3(out tempImage2, out tempImage3);
            image1 = new MvpImage();
            image2 = new MvpImage();
            image3 = new MvpImage();
            
            // For internal type 4 these three assignments set the reversed order. Swapping any of
            // them changes which plane each output holds.
            image3 = channels == 4 ? tempImage1 : tempImage3;
            image2 = tempImage2;
            image1 = channels == 4 ? tempImage3 : tempImage1;

        }
        public static void MvpCompose3(MvpObject image1, MvpObject image2, MvpObject image3, out MvpObject multiChannelImage)
        {
            // image1 receives the call, and image2 and image3 become the second and third planes
            // of a planar result. No channel reordering by internal type is applied here, unlike
            // in MvpDecompose3 and MvpAccessChannel.
            multiChannelImage = ((MvpImage)image1).MvpCompose3((MvpImage)image2, (MvpImage)image3, EMvpImgPixelFormat.MVP_IMGPF_PLANAR);
        }
        /// <summary>
        /// Converts three planes in the hsv, hsi or yuv colour space to red, green and blue images.
        /// Red is the return value of the underlying call; green and blue come through out
        /// parameters.
        /// </summary>
        public static void MvpTransToRgb(MvpObject imageInput1, MvpObject imageInput2, MvpObject imageInput3, out MvpObject imageRed, out MvpObject imageGreen, out MvpObject imageBlue, MvpTuple colorSpace)
        {
            string colorSpaceStr = (string)colorSpace;
            EColorSpace colorSpaceType = EColorSpace.MVP_COLOR_SPACE_HSV;
            switch (colorSpaceStr)
            {
                case "hsv":
                    colorSpaceType = EColorSpace.MVP_COLOR_SPACE_HSV;
                    break;
                case "hsi":
                    colorSpaceType = EColorSpace.MVP_COLOR_SPACE_HSI;
                    break;
                case "yuv":
                    colorSpaceType = EColorSpace.MVP_COLOR_SPACE_YUV;
                    break;
                default:
                    MvpAPI.ErrorMessage(ErrorInfoEnum.MVP_ERR_INPUT_CONTROL_VALUE);
                    break;
            }
            MvpImage tempImageGreen, tempImageBlue;
            imageRed = ((MvpImage)imageInput1).MvpTransToRgb((MvpImage)imageInput2, (MvpImage)imageInput3, out tempImageGreen, out tempImageBlue, colorSpaceType);
            imageGreen = tempImageGreen;
            imageBlue = tempImageBlue;
        }

        /// <summary>
        /// Builds a single-channel image from an existing pixel buffer. pixelPointer is read as a
        /// 64-bit address and cast to IntPtr. Whether the pixels are copied or referenced is
        /// decided by MvpImage.MvpGenImage1.
        /// </summary>
        public static void MvpGenImage1(out MvpObject image, MvpTuple type, MvpTuple width, MvpTuple height, MvpTuple pixelPointer)
        {

            // Keyword-to-type table: byte is U8, int1 is S8, int2 is S16, int4 is S32, real is F32
            // and uint2 is U16. The same table is repeated in the other generators and in
            // MvpConvertImageType, and its inverse appears in MvpGetImageType and the pointer
            // getters. Keep every copy in step so that a keyword round-trips; for example, "int2"
            // maps to S16 and back to "int2".
            string dataTypeStr = (string)type;
            MvpImgDataType dataType = MvpImgDataType.MVP_IMGDTP_U8;
            switch (dataTypeStr)
            {
                case "byte":
                    dataType = MvpImgDataType.MVP_IMGDTP_U8;
                    break;
                case "int1":
                    dataType = MvpImgDataType.MVP_IMGDTP_S8;
                    break;
                case "int2":
                    dataType = MvpImgDataType.MVP_IMGDTP_S16;
                    break;
                case "int4":
                    dataType = MvpImgDataType.MVP_IMGDTP_S32;
                    break;
                case "real":
                    dataType = MvpImgDataType.MVP_IMGDTP_F32;
                    break;
                case "uint2":
                    dataType = MvpImgDataType.MVP_IMGDTP_U16;
                    break;
                default:
                    MvpAPI.ErrorMessage(ErrorInfoEnum.MVP_ERR_INPUT_CONTROL_VALUE);
                    break;
            }

            long pixelPtrInt64 = (long)pixelPointer;

            image = new MvpImage();
            ((MvpImage)image).MvpGenImage1((int)dataType, (int)width, (int)height, (IntPtr)pixelPtrInt64);
        }

        /// <summary>
        /// Creates a width-by-height image of the chosen data type; the pixel contents are set by
        /// MvpImage.MvpGenImageConst.
        /// </summary>
        public static void MvpGenImageConst(out MvpObject image, MvpTuple type, MvpTuple width, MvpTuple height)
        {
            string dataTypeStr = (string)type;
            MvpImgDataType dataType = MvpImgDataType.MVP_IMGDTP_U8;
            switch (dataTypeStr)
            {
                case "byte":
                    dataType = MvpImgDataType.MVP_IMGDTP_U8;
                    break;
                case "int1":
                    dataType = MvpImgDataType.MVP_IMGDTP_S8;
                    break;
                case "int2":
                    dataType = MvpImgDataType.MVP_IMGDTP_S16;
                    break;
                case "int4":
                    dataType = MvpImgDataType.MVP_IMGDTP_S32;
                    break;
                case "real":
                    dataType = MvpImgDataType.MVP_IMGDTP_F32;
                    break;
                case "uint2":
                    dataType = MvpImgDataType.MVP_IMGDTP_U16;
                    break;
                default:
                    MvpAPI.ErrorMessage(ErrorInfoEnum.MVP_ERR_INPUT_CONTROL_VALUE);
                    break;
            }
            image = new MvpImage();
            ((MvpImage)image).MvpGenImageConst(dataType, (int)width, (int)height);
        }


        /// <summary>
        /// Builds a three-channel planar image from three separate buffers. Each pointer tuple is
        /// read as a 64-bit address, and the addresses are passed in red, green, blue order.
        /// </summary>
        public static void MvpGenImage3(out MvpObject imageMult, MvpTuple type, MvpTuple width, MvpTuple height, MvpTuple pixelPointerRed, MvpTuple pixelPointerGreen, MvpTuple pixelPointerBlue)
        {
            string dataTypeStr = (string)type;
            MvpImgDataType dataType = MvpImgDataType.MVP_IMGDTP_U8;
            switch (dataTypeStr)
            {
                case "byte":
                    dataType = MvpImgDataType.MVP_IMGDTP_U8;
                    break;
                case "int1":
                    dataType = MvpImgDataType.MVP_IMGDTP_S8;
                    break;
                case "int2":
                    dataType = MvpImgDataType.MVP_IMGDTP_S16;
                    break;
                case "int4":
                    dataType = MvpImgDataType.MVP_IMGDTP_S32;
                    break;
                case "real":
                    dataType = MvpImgDataType.MVP_IMGDTP_F32;
                    break;
                case "uint2":
                    dataType = MvpImgDataType.MVP_IMGDTP_U16;
                    break;
                default:
                    MvpAPI.ErrorMessage(ErrorInfoEnum.MVP_ERR_INPUT_CONTROL_VALUE);
                    break;
            }

            imageMult = new MvpImage();
            long pixelPtrInt64Red = (long)pixelPointerRed;
            long pixelPtrInt64Green = (long)pixelPointerGreen;
            long pixelPtrInt64Blue = (long)pixelPointerBlue;
            ((MvpImage)imageMult).MvpGenImage3(dataType, (int)width, (int)height, (IntPtr)pixelPtrInt64Red, (IntPtr)pixelPtrInt64Green, (IntPtr)pixelPtrInt64Blue, EMvpImgPixelFormat.MVP_IMGPF_PLANAR);
        }
        /// <summary>
        /// Builds a planar image from a single interleaved buffer. colorFormat gives the channel
        /// order of the source (bgr, rgb, bgrx or rgbx) and type gives the data type. The geometry
        /// values (original size, alignment, result size, start row and column, bits per channel
        /// and bit shift) are passed through unchanged as ints.
        /// </summary>
        public static void MvpGenImageInterleaved(out MvpObject imageMult, MvpTuple pixelPointer, MvpTuple colorFormat, MvpTuple originalWidth, MvpTuple originalHeight, MvpTuple alignment, MvpTuple type, MvpTuple imageWidth, MvpTuple imageHeight, MvpTuple startRow, MvpTuple startColumn, MvpTuple bitsPerChannel, MvpTuple bitShift)
        {
            string colorStr = (string)colorFormat;
            string dataTypeStr = (string)type;

            // HSV is only an initial value here. Every accepted colorFormat keyword replaces it
            // with one of the four interleaved formats.
            EColorSpace colorType = EColorSpace.MVP_COLOR_SPACE_HSV;
            MvpImgDataType dataType = MvpImgDataType.MVP_IMGDTP_U8;
            switch (colorStr)
            {
                case "bgr":
                    colorType = EColorSpace.MVP_COLOR_SPACE_BGR;
                    break;
                case "rgb":
                    colorType = EColorSpace.MVP_COLOR_SPACE_RGB;
                    break;
                case "bgrx":
                    colorType = EColorSpace.MVP_COLOR_SPACE_BGRX;
                    break;
                case "rgbx":
                    colorType = EColorSpace.MVP_COLOR_SPACE_RGBX;
                    break;
                default:
                    MvpAPI.ErrorMessage(ErrorInfoEnum.MVP_ERR_INPUT_CONTROL_VALUE);
                    break;
            }

            switch (dataTypeStr)
            {
                case "byte":
                    dataType = MvpImgDataType.MVP_IMGDTP_U8;
                    break;
                case "int1":
                    dataType = MvpImgDataType.MVP_IMGDTP_S8;
                    break;
                case "int2":
                    dataType = MvpImgDataType.MVP_IMGDTP_S16;
                    break;
                case "int4":
                    dataType = MvpImgDataType.MVP_IMGDTP_S32;
                    break;
                case "real":
                    dataType = MvpImgDataType.MVP_IMGDTP_F32;
                    break;
                case "uint2":
                    dataType = MvpImgDataType.MVP_IMGDTP_U16;
                    break;
                default:
                    MvpAPI.ErrorMessage(ErrorInfoEnum.MVP_ERR_INPUT_CONTROL_VALUE);
                    break;
            }

            imageMult = new MvpImage();
            long pixelPtrInt64 = (long)pixelPointer;
            ((MvpImage)imageMult).MvpGenImageInterleaved((IntPtr)pixelPtrInt64, (int)colorType, (int)originalWidth, (int)originalHeight, (int)alignment, (int)dataType, (int)imageWidth, (int)imageHeight, (int)startRow, (int)startColumn, (int)bitsPerChannel, (int)bitShift, EMvpImgPixelFormat.MVP_IMGPF_PLANAR);
        }
        public static void MvpGetImageSize(MvpObject image, out MvpTuple width, out MvpTuple height)
        {
            int tempWidth, tempHeight;
            ((MvpImage)image).MvpGetImageSize(out tempWidth, out tempHeight);
            // Width and height come from MvpImage.MvpGetImageSize and are wrapped into
            // single-value tuples.
            width = (MvpTuple)tempWidth;
            height = (MvpTuple)tempHeight;
        }
        public static void MvpGrayToBgr(MvpObject image, out MvpObject bgrImage)
        {
            // The conversion to BGR always requests planar pixel format.
            bgrImage = ((MvpImage)image).MvpGrayToBgr(EMvpImgPixelFormat.MVP_IMGPF_PLANAR);
        }
        public static void MvpCropPart(MvpObject image, out MvpObject imagePart, MvpTuple row, MvpTuple column, MvpTuple width, MvpTuple height)
        {
            // The arguments are passed in row, column, width, height order, exactly as the
            // underlying call receives them.
            imagePart = ((MvpImage)image).MvpCropPart((int)row, (int)column, (int)width, (int)height);
        }
        public static void MvpCropDomain(MvpObject image, out MvpObject imagePart)
        {
            imagePart = ((MvpImage)image).MvpCropDomain();
        }
        /// <summary>
        /// Returns one channel of an image by index, where indices 1 to 3 address the planes of a
        /// three-channel image. For internal type 4, indices 1 and 3 are swapped so callers see the
        /// same numbering as for internal type 3: channel 1 reads plane 3, channel 3 reads plane 1,
        /// and channel 2 is unchanged. Images whose channel count is neither 1 nor 3 yield the
        /// empty image created at the start.
        /// </summary>
        public static void MvpAccessChannel(MvpObject multiChannelImage, out MvpObject image, MvpTuple channel)
        {
            image = new MvpImage();
            if (1 == ((MvpImage)multiChannelImage).channel)
            {
                image = ((MvpImage)multiChannelImage).MvpAccessChannel((int)channel);//不需要处理
            }
            if (3 == ((MvpImage)multiChannelImage).channel)
            {
                MvpImageStruct imageStruct = ((MvpImage)multiChannelImage).GetImageStruct();
                int channels = 0;
                // The return code of the query is not passed on here. Only a reported channels
                // value of 3 or 4 leads to a channel being read.
                int ret = ToolInterfaceApi.mvpGetImageTypeInternal(ref imageStruct, out channels);
                if (3 == channels)//RGB校验
                {
                    image = ((MvpImage)multiChannelImage).MvpAccessChannel((int)channel);//不需要处理
                }
                if (4 == channels)//BGR校验
                {
                    if (3 == (int)channel)
                    {
                        image = ((MvpImage)multiChannelImage).MvpAccessChannel((int)1);
                    }
                    else if (1 == (int)channel)
                    {
                        image = ((MvpImage)multiChannelImage).MvpAccessChannel((int)3);
                    }
                    else if (2 == (int)channel)
                    {
                        image = ((MvpImage)multiChannelImage).MvpAccessChannel((int)2);
                    }
                    else
                    {
                        // Indices outside 1 to 3 are passed through unchanged, so range checking
                        // is left to MvpImage.MvpAccessChannel.
                        image = ((MvpImage)multiChannelImage).MvpAccessChannel((int)channel);
                    }
                }

            }
        }
        public static void MvpConvertImageType(MvpObject image, out MvpObject imageConverted, MvpTuple newType)
        {
            string dataTypeStr = (string)newType;
            MvpImgDataType dataType = MvpImgDataType.MVP_IMGDTP_U8;
            switch (dataTypeStr)
            {
                case "byte":
                    dataType = MvpImgDataType.MVP_IMGDTP_U8;
                    break;
                case "int1":
                    dataType = MvpImgDataType.MVP_IMGDTP_S8;
                    break;
                case "int2":
                    dataType = MvpImgDataType.MVP_IMGDTP_S16;
                    break;
                case "int4":
                    dataType = MvpImgDataType.MVP_IMGDTP_S32;
                    break;
                case "real":
                    dataType = MvpImgDataType.MVP_IMGDTP_F32;
                    break;
                case "uint2":
                    dataType = MvpImgDataType.MVP_IMGDTP_U16;
                    break;
                default:
                    MvpAPI.ErrorMessage(ErrorInfoEnum.MVP_ERR_INPUT_CONTROL_VALUE);
                    break;
            }
            // The conversion itself, including what happens to values that do not fit the new
            // type, is done by MvpImage.MvpConvertImageDataType.
            imageConverted = ((MvpImage)image).MvpConvertImageDataType(dataType);
        }
        /// <summary>
        /// Inverse of the keyword table: maps the image's data type back to its keyword. An unknown
        /// data type leaves type as an empty tuple and, unlike the pointer getters, reports no
        /// error.
        /// </summary>
        public static void MvpGetImageType(MvpObject image, out MvpTuple type)
        {
            type = new MvpTuple();
            MvpImgDataType dataType = (MvpImgDataType)((MvpImage)image).dataType;
            switch (dataType)
            {
                case MvpImgDataType.MVP_IMGDTP_U8:
                    type = "byte";
                    break;
                case MvpImgDataType.MVP_IMGDTP_S8:
                    type = "int1";
                    break;
                case MvpImgDataType.MVP_IMGDTP_S16:
                    type = "int2";
                    break;
                case MvpImgDataType.MVP_IMGDTP_S32:
                    type = "int4";
                    break;
                case MvpImgDataType.MVP_IMGDTP_F32:
                    type = "real";
                    break;
                case MvpImgDataType.MVP_IMGDTP_U16:
                    type = "uint2";
                    break;
                default:
                    break;
            }
        }
        public static void MvpCopyImage(MvpObject image, out MvpObject dupImage)
        {
            dupImage = ((MvpImage)image).MvpCopyImage();
        }
        public static void MvpBgrToGray(MvpObject bgrImage, out MvpObject grayImage)
        {
            grayImage = ((MvpImage)bgrImage).MvpBgrToGray();
        }
        /// <summary>
        /// Calls the same MvpBgrToGray conversion as the wrapper above, so both wrappers give the
        /// same result for the same image.
        /// </summary>
        public static void MvpRgb1ToGray(MvpObject rgbImage, out MvpObject grayImage)
        {
            grayImage = ((MvpImage)rgbImage).MvpBgrToGray();
        }
        /// <summary>
        /// Returns the address of single-channel pixel data as a tuple, together with the data type
        /// keyword, width and height reported by the same call.
        /// </summary>
        public static void MvpGetImagePointer1(MvpObject image, out MvpTuple pointer, out MvpTuple type, out MvpTuple width, out MvpTuple height)
        {
            MvpImgDataType dataType = MvpImgDataType.MVP_IMGDTP_U8;
            int tempWidth, tempHeight;
            pointer = (MvpTuple)(((MvpImage)image).MvpGetImagePointer1(out dataType, out tempWidth, out tempHeight));
            // type starts as an empty string. It keeps that value when the data type is not in the
            // table below, after the error has been reported.
            type = "";
            width = (MvpTuple)tempWidth;
            height = (MvpTuple)tempHeight;
            switch (dataType)
            {
                case MvpImgDataType.MVP_IMGDTP_U8:
                    type = "byte";
                    break;
                case MvpImgDataType.MVP_IMGDTP_S8:
                    type = "int1";
                    break;
                case MvpImgDataType.MVP_IMGDTP_S16:
                    type = "int2";
                    break;
                case MvpImgDataType.MVP_IMGDTP_S32:
                    type = "int4";
                    break;
                case MvpImgDataType.MVP_IMGDTP_F32:
                    type = "real";
                    break;
                case MvpImgDataType.MVP_IMGDTP_U16:
                    type = "uint2";
                    break;
                default:
                    MvpAPI.ErrorMessage(ErrorInfoEnum.MVP_ERR_INPUT_CONTROL_VALUE);
                    break;
            }
        }
        /// <summary>
        /// Works like MvpGetImagePointer1 for three planes. The three addresses are taken in red,
        /// green, blue order from MvpGetImagePointer3 and wrapped as tuples, followed by size and
        /// type keyword.
        /// </summary>
        public static void MvpGetImagePointer3(MvpObject imageRGB, out MvpTuple pointerRed, out MvpTuple pointerGreen, out MvpTuple pointerBlue, out MvpTuple type, out MvpTuple width, out MvpTuple height)
        {
            MvpImgDataType dataType = MvpImgDataType.MVP_IMGDTP_U8;
            int tempWidth, tempHeight;
            IntPtr tempPointerRed, tempPointerGreen, tempPointerBlue;
            tempPointerRed = IntPtr.Zero;
            tempPointerGreen = IntPtr.Zero;
            tempPointerBlue = IntPtr.Zero;
            ((MvpImage)imageRGB).MvpGetImagePointer3(out tempPointerRed, out tempPointerGreen, out tempPointerBlue, out dataType, out tempWidth, out tempHeight);
            pointerRed = (MvpTuple)tempPointerRed;
            pointerGreen = (MvpTuple)tempPointerGreen;
            pointerBlue = (MvpTuple)tempPointerBlue;

            width = (MvpTuple)tempWidth;
            height = (MvpTuple)tempHeight;

            type = "";
            switch (dataType)
            {
                case MvpImgDataType.MVP_IMGDTP_U8:
                    type = "byte";
                    break;
                case MvpImgDataType.MVP_IMGDTP_S8:
                    type = "int1";
                    break;
                case MvpImgDataType.MVP_IMGDTP_S16:
                    type = "int2";
                    break;
                case MvpImgDataType.MVP_IMGDTP_S32:
                    type = "int4";
                    break;
                case MvpImgDataType.MVP_IMGDTP_F32:
                    type = "real";
                    break;
                case MvpImgDataType.MVP_IMGDTP_U16:
                    type = "uint2";
                    break;
                default:
                    MvpAPI.ErrorMessage(ErrorInfoEnum.MVP_ERR_INPUT_CONTROL_VALUE);
                    break;
            }
        }
        /// <summary>
        /// Histogram of image inside regions. The absolute counts are the return value and the
        /// relative histogram comes through an out double array; both are returned as tuples.
        /// </summary>
        public static void MvpGrayHisto(MvpObject regions, MvpObject image, out MvpTuple absoluteHisto, out MvpTuple relativeHisto)
        {
            double[] tempVdata;
            absoluteHisto = (MvpTuple)((MvpImage)image).MvpGrayHisto((MvpRegions)regions, out tempVdata);
            relativeHisto = (MvpTuple)tempVdata;
        }
        public static void MvpGetGrayVal(MvpObject image, MvpTuple row, MvpTuple column, out MvpTuple grayval)
        {
            // Both coordinate tuples are cast to int arrays and passed as they are to
            // MvpImage.MvpGetGrayVal.
            int[] rowint = (int[])row;
            int[] columnint = (int[])column;
            grayval = (MvpTuple)((MvpImage)image).MvpGetGrayVal(rowint, columnint);
            // For three-channel images the result is handled as consecutive triples, and the first
            // and third value of each triple are swapped: (10, 20, 30) becomes (30, 20, 10).
            // Unlike painting and channel access, this swap does not consult the internal type
            // query. The loop requires a result length that is a multiple of three.
            if (((MvpImage)image).channel == 3)//rgb -> bgr
            {
                for (int n = 0; n < grayval.Length; n += 3)
                {
                    // The value at n + 2 is saved before it is overwritten. It is then written
                    // back at n through MvpTupleElements.
                    int temp = (int)grayval[n + 2];
                    grayval[n + 2] = grayval[n];
                    grayval[n] = (MvpTupleElements)temp;
                }
            }
        }
        public static void MvpIntensity(MvpObject regions, MvpObject image, out MvpTuple mean, out MvpTuple deviation)
        {
            double[] tempMean, tempDeviation;
            // Means are the return value and deviations come through an out array; both double
            // arrays become tuples.
            tempMean = ((MvpImage)image).MvpIntensity((MvpRegions)regions, out tempDeviation);
            mean = tempMean;
            deviation = tempDeviation;
        }
        /// <summary>
        /// Converts red, green and blue planes into hsv, hsi or yuv. The three result planes come
        /// back as the return value plus two out images, whose names refer only to their position.
        /// </summary>
        public static void MvpTransFromRgb(MvpObject imageRed, MvpObject imageGreen, MvpObject imageBlue, out MvpObject imageResult1, out MvpObject imageResult2, out MvpObject imageResult3, MvpTuple colorSpace)
        {
            string colorSpaceStr = (string)colorSpace;
            EColorSpace colorSpaceType = EColorSpace.MVP_COLOR_SPACE_HSV;
            switch (colorSpaceStr)
            {
                case "hsv":
                    colorSpaceType = EColorSpace.MVP_COLOR_SPACE_HSV;
                    break;
                case "hsi":
                    colorSpaceType = EColorSpace.MVP_COLOR_SPACE_HSI;
                    break;
                case "yuv":
                    colorSpaceType = EColorSpace.MVP_COLOR_SPACE_YUV;
                    break;
                default:
                    MvpAPI.ErrorMessage(ErrorInfoEnum.MVP_ERR_INPUT_CONTROL_VALUE);
                    break;
            }
            MvpImage tempGreen, tempBlue;
            imageResult1 = ((MvpImage)imageRed).MvpTransFromRgb((MvpImage)imageGreen, (MvpImage)imageBlue, out tempGreen, out tempBlue, colorSpaceType);
            imageResult2 = tempGreen;
            imageResult3 = tempBlue;
        }

        /// <summary>
        /// Writes the image under fileName with the format keyword appended as the extension; for
        /// example, "result" with "png" is written as "result.png". The accepted formats are tif,
        /// tiff, bmp, jpg, jpeg and png.
        /// </summary>
        public static void MvpWriteImage(MvpObject image, MvpTuple format, MvpTuple fillColor, MvpTuple fileName)
        {
            string formatStr = (string)format;
            string fileNameStr = (string)fileName;

            // This name stays empty for a format outside the list. If ErrorMessage returns,
            // MvpWriteImage is then called with an empty name.
            string fileNameExtRight = "";

            switch (formatStr)
            {
                case "tif":
                    fileNameExtRight = fileNameStr + "." + formatStr;
                    break;
                case "tiff":
                    fileNameExtRight = fileNameStr + "." + formatStr;
                    break;
                case "bmp":
                    fileNameExtRight = fileNameStr + "." + formatStr;
                    break;
                case "jpg":
                    fileNameExtRight = fileNameStr + "." + formatStr;
                    break;
                case "jpeg":
                    fileNameExtRight = fileNameStr + "." + formatStr;
                    break;
                case "png":
                    fileNameExtRight = fileNameStr + "." + formatStr;
                    break;
                default:
                    MvpAPI.ErrorMessage(ErrorInfoEnum.MVP_ERR_INPUT_CONTROL_VALUE);
                    break;
            }

            ((MvpImage)image).MvpWriteImage(fileNameExtRight);
        }

        public static void MvpCountChannels(MvpObject multiChannelImage, out MvpTuple channels)
        {
            // The count comes straight from MvpImage.MvpCountChannels and is not adjusted by the
            // internal type query used elsewhere in this class.
            channels = ((MvpImage)multiChannelImage).MvpCountChannels();
        }
    }
}
