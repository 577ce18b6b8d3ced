/*
 * Wraps the native image tool functions for managed callers: each method takes MvpImage objects,
 * gets each image's native struct with GetImageStruct, passes those structs by ref to the matching
 * ToolInterfaceApi call, then copies the structs of the output images back with Update. Input
 * images are passed to GC.KeepAlive after the native call, so they stay reachable while native
 * code reads the structs taken from them. Every method turns the native int return into
 * ErrorInfoEnum without checking it, so outputs are updated even when the call fails. The class
 * holds no state of its own, so calls do not depend on each other except through the images passed
 * in.
 */
using MelvaRa.Common;
using MelvaRa.Common.Params;
using System;
using System.Runtime.InteropServices;

namespace MelvaRa.ToolInterface
{
    /// <summary>
    /// 图像基础接口工具类
    /// </summary>
    public class ToolInterfaceTool
    {
        /// <summary>
        /// 计时（毫秒）
        /// </summary>
        /// <param name="seconds">当前计时值</param>
        /// <returns>状态码</returns>
        public ErrorInfoEnum mvpCountSeconds(ref double seconds)
        {
            // The native call writes the timer value straight into the caller's variable, and the
            // status code is passed back unchanged.
            int ret = ToolInterfaceApi.mvpCountSeconds(ref seconds);
            return (ErrorInfoEnum)ret;
        }

        /// <summary>
        /// 获取错误码对应的错误信息
        /// </summary>
        /// <param name="err">错误码</param>
        /// <param name="info">错误信息</param>
        /// <returns>状态码</returns>
        public ErrorInfoEnum mvpGetErrorInfo(int err, ref string info)
        {
            // Starts at zero so the method can tell whether the native side gave back a string; if
            // it stays zero, info keeps whatever value the caller passed in.
            IntPtr pInfo = IntPtr.Zero;
            int ret = ToolInterfaceApi.mvpGetErrorInfo(err, ref pInfo);
            if (pInfo != IntPtr.Zero)
            {
                // PtrToStringAnsi reads up to the first zero byte and builds a new managed string,
                // so info does not depend on the native buffer after this line.
                info = Marshal.PtrToStringAnsi(pInfo);
            }
            return (ErrorInfoEnum)ret;
        }

        /// <summary>
        /// 创建图像
        /// </summary>
        /// <param name="image">输出图像</param>
        /// <param name="height">图像高</param>
        /// <param name="width">图像宽</param>
        /// <param name="type">数据类型</param>
        /// <param name="channel">通道数</param>
        /// <param name="pixelFormat">存储方式</param>
        /// <returns>状态码</returns>
        public ErrorInfoEnum mvpCreateImage(ref MvpImage image, int height, int width, int type, int channel, EMvpImgPixelFormat pixelFormat)
        {
            // The struct is taken from the caller's image so the native call can fill it; whatever
            // it writes reaches the MvpImage only through the Update call below.
            MvpImageStruct imgTmp = image.GetImageStruct();
            int ret;
            // Only MVP_IMGPF_PLANAR picks the planar allocator; any other pixelFormat value goes
            // to the packed mvpCreateImage.
            if (pixelFormat == EMvpImgPixelFormat.MVP_IMGPF_PLANAR)
            {
                ret = ToolInterfaceApi.mvpCreateImagePlanar(ref imgTmp, height, width, type, channel);
            }
            else
            {
                ret = ToolInterfaceApi.mvpCreateImage(ref imgTmp, height, width, type, channel);
            }
            // Runs whatever ret is, so on a failed create the image takes whatever the native call
            // left in the struct.
            image.Update(imgTmp);
            return (ErrorInfoEnum)ret;
        }

        /// <summary>
        /// 从通道数据中创建单通道图像
        /// </summary>
        /// <param name="image">输出图像</param>
        /// <param name="imgDataType">数据类型</param>
        /// <param name="width">图像宽</param>
        /// <param name="height">图像高</param>
        /// <param name="pixelPointer">通道数据指针</param>
        /// <returns>状态码</returns>
        public ErrorInfoEnum mvpGenImage1(ref MvpImage image, int imgDataType, int width, int height, IntPtr pixelPointer)
        {
            MvpImageStruct imgTmp = image.GetImageStruct();
            // The method takes width before height, but the native function takes height first, so
            // the two are swapped here; for a 640 wide, 480 high image the call gets 480, 640.
            int ret = ToolInterfaceApi.mvpGenImage1(ref imgTmp, imgDataType, height, width, pixelPointer);
            image.Update(imgTmp);
            return (ErrorInfoEnum)ret;
        }

        /// <summary>
        /// 从通道数据中创建3通道图像
        /// </summary>
        /// <param name="image">输出图像</param>
        /// <param name="imgDataType">数据类型</param>
        /// <param name="height">图像高</param>
        /// <param name="width">图像宽</param>
        /// <param name="red">红色数据</param>
        /// <param name="green">绿色数据</param>
        /// <param name="blue">蓝色数据</param>
        /// <param name="type">存储方式</param>
        /// <returns>状态码</returns>
        public ErrorInfoEnum mvpGenImage3(ref MvpImage image, int imgDataType, int height, int width,
            IntPtr red, IntPtr green, IntPtr blue, EMvpImgPixelFormat type)
        {
            MvpImageStruct imgTmp = image.GetImageStruct();
            int ret;
            // As in mvpCreateImage, only MVP_IMGPF_PLANAR selects the planar variant; every other
            // format builds the packed three-channel image.
            if (type == EMvpImgPixelFormat.MVP_IMGPF_PLANAR)
            {
                ret = ToolInterfaceApi.mvpGenImage3Planar(ref imgTmp, imgDataType, height, width, red, green, blue);
            }
            else
            {
                ret = ToolInterfaceApi.mvpGenImage3(ref imgTmp, imgDataType, height, width, red, green, blue);
            }
            image.Update(imgTmp);
            return (ErrorInfoEnum)ret;
        }

        /// <summary>
        /// 灰度图转BGR图
        /// </summary>
        /// <param name="imgSrc">输入图像</param>
        /// <param name="imgDst">输出图像</param>
        /// <param name="pixelFormat">存储方式</param>
        /// <returns>状态码</returns>
        public ErrorInfoEnum mvpGrayToBgr(ref MvpImage imgSrc, ref MvpImage imgDst, EMvpImgPixelFormat pixelFormat)
        {
            MvpImageStruct srcTmp = imgSrc.GetImageStruct();
            MvpImageStruct dstTmp = imgDst.GetImageStruct();
            int ret;
            // The pixelFormat argument picks the native function; the source struct goes in by
            // ref, but only the destination is copied back to a managed image.
            if (pixelFormat == EMvpImgPixelFormat.MVP_IMGPF_PLANAR)
            {
                ret = ToolInterfaceApi.mvpGrayToBgrPlanar(ref srcTmp, ref dstTmp);
            }
            else
            {
                ret = ToolInterfaceApi.mvpGrayToBgr(ref srcTmp, ref dstTmp);
            }
            imgDst.Update(dstTmp);
            // Keeps imgSrc reachable until the native conversion has returned, so it cannot be
            // collected while its struct is still in use.
            GC.KeepAlive(imgSrc);
            return (ErrorInfoEnum)ret;
        }

        /// <summary>
        /// 分解3通道图像
        /// </summary>
        /// <param name="imgSrc">输入图像</param>
        /// <param name="img1">第1通道</param>
        /// <param name="img2">第2通道</param>
        /// <param name="img3">第3通道</param>
        /// <returns>状态码</returns>
        public ErrorInfoEnum mvpDecompose3(MvpImage imgSrc, ref MvpImage img1, ref MvpImage img2, ref MvpImage img3)
        {
            MvpImageStruct srcTmp = imgSrc.GetImageStruct();
            MvpImageStruct tmp1 = img1.GetImageStruct();
            MvpImageStruct tmp2 = img2.GetImageStruct();
            MvpImageStruct tmp3 = img3.GetImageStruct();
            // One native call fills all three channel structs; each is copied back to its own
            // image in the same order the channels were passed.
            int ret = ToolInterfaceApi.mvpDecompose3(ref srcTmp, ref tmp1, ref tmp2, ref tmp3);
            img1.Update(tmp1);
            img2.Update(tmp2);
            img3.Update(tmp3);
            // Only the source needs KeepAlive here; the three outputs stay reachable because
            // Update is called on them after the native call.
            GC.KeepAlive(imgSrc);
            return (ErrorInfoEnum)ret;
        }

        /// <summary>
        /// 获取单通道图像数据指针
        /// </summary>
        /// <param name="imgSrc">输入图像</param>
        /// <param name="pointer">数据指针</param>
        /// <param name="dataType">数据类型</param>
        /// <param name="width">图像宽</param>
        /// <param name="height">图像高</param>
        /// <returns>状态码</returns>
        public ErrorInfoEnum mvpGetImagePointer1(MvpImage imgSrc, ref IntPtr pointer, ref MvpImgDataType dataType, ref int width, ref int height)
        {
            MvpImageStruct srcTmp = imgSrc.GetImageStruct();
            // dataType is ref in both directions, so its current value goes to the native side as
            // an int and the value written back becomes the new MvpImgDataType.
            int type = (int)dataType;
            int ret = ToolInterfaceApi.mvpGetImagePointer1(ref srcTmp, ref pointer, ref type, ref width, ref height);
            dataType = (MvpImgDataType)type;
            // KeepAlive covers only this call; nothing here keeps imgSrc reachable while the
            // caller goes on using the returned pointer.
            GC.KeepAlive(imgSrc);
            return (ErrorInfoEnum)ret;
        }

        /// <summary>
        /// 获取3通道图像数据指针
        /// </summary>
        /// <param name="image">输入图像</param>
        /// <param name="red">红色数据</param>
        /// <param name="green">绿色数据</param>
        /// <param name="blue">蓝色数据</param>
        /// <param name="type">数据类型</param>
        /// <param name="width">图像宽</param>
        /// <param name="height">图像高</param>
        /// <returns>状态码</returns>
        public ErrorInfoEnum mvpGetImagePointer3(ref MvpImage image, ref IntPtr red, ref IntPtr green, ref IntPtr blue,
            out MvpImgDataType type, ref int width, ref int height)
        {
            MvpImageStruct srcTmp = image.GetImageStruct();
            // The type is an out parameter, so the native side starts from 0 instead of a value
            // from the caller, and its result is cast to MvpImgDataType.
            int dataType = 0;
            // The three pointers, the width and the height are written by the native call; the
            // image is taken by ref but is not updated, since this call only reads it.
            int ret = ToolInterfaceApi.mvpGetImagePointer3(ref srcTmp, ref red, ref green, ref blue, ref dataType, ref width, ref height);
            type = (MvpImgDataType)dataType;
            GC.KeepAlive(image);
            return (ErrorInfoEnum)ret;
        }

        /// <summary>
        /// 获取图像尺寸
        /// </summary>
        /// <param name="imgSrc">输入图像</param>
        /// <param name="height">图像高</param>
        /// <param name="width">图像宽</param>
        /// <returns>状态码</returns>
        public ErrorInfoEnum mvpGetImageSize(MvpImage imgSrc, ref int height, ref int width)
        {
            MvpImageStruct srcTmp = imgSrc.GetImageStruct();
            // The native call fills height and width in that order; the image itself is only read,
            // so no Update is needed.
            int ret = ToolInterfaceApi.mvpGetImageSize(ref srcTmp, ref height, ref width);
            GC.KeepAlive(imgSrc);
            return (ErrorInfoEnum)ret;
        }

        /// <summary>
        /// 剪切图像的矩形部分
        /// </summary>
        /// <param name="inImage">输入图像</param>
        /// <param name="row">起始行</param>
        /// <param name="col">起始列</param>
        /// <param name="height">高度</param>
        /// <param name="width">宽度</param>
        /// <param name="outImage">输出图像</param>
        /// <returns>状态码</returns>
        public ErrorInfoEnum mvpCropPart(MvpImage inImage, int row, int col, int height, int width, ref MvpImage outImage)
        {
            MvpImageStruct srcTmp = inImage.GetImageStruct();
            MvpImageStruct dstTmp = outImage.GetImageStruct();
            // Native order is row, col, height, width, the same as the parameters, so no argument
            // is reordered here.
            int ret = ToolInterfaceApi.mvpCropPart(ref srcTmp, row, col, height, width, ref dstTmp);
            outImage.Update(dstTmp);
            GC.KeepAlive(inImage);
            return (ErrorInfoEnum)ret;
        }

        /// <summary>
        /// 按图像的域裁剪图像
        /// </summary>
        /// <param name="imgSrc">输入图像</param>
        /// <param name="outImage">输出图像</param>
        /// <returns>状态码</returns>
        public ErrorInfoEnum mvpCropDomain(MvpImage imgSrc, ref MvpImage outImage)
        {
            MvpImageStruct srcTmp = imgSrc.GetImageStruct();
            MvpImageStruct dstTmp = outImage.GetImageStruct();
            // The wrapper is named mvpCropDomain, but it calls the native mvpCropDomainEx.
            int ret = ToolInterfaceApi.mvpCropDomainEx(ref srcTmp, ref dstTmp);
            outImage.Update(dstTmp);
            GC.KeepAlive(imgSrc);
            return (ErrorInfoEnum)ret;
        }

        /// <summary>
        /// 图像数据类型转换
        /// </summary>
        /// <param name="imgSrc">输入图像</param>
        /// <param name="imageResult">输出图像</param>
        /// <param name="dataType">目标数据类型</param>
        /// <returns>状态码</returns>
        public ErrorInfoEnum mvpConvertImageDataType(MvpImage imgSrc, ref MvpImage imageResult, MvpImgDataType dataType)
        {
            MvpImageStruct srcTmp = imgSrc.GetImageStruct();
            MvpImageStruct dstTmp = imageResult.GetImageStruct();
            // The target type is passed as its int value; the destination struct gets the
            // converted data and is copied back to imageResult.
            int ret = ToolInterfaceApi.mvpConvertImageDataType(ref srcTmp, ref dstTmp, (int)dataType);
            imageResult.Update(dstTmp);
            GC.KeepAlive(imgSrc);
            return (ErrorInfoEnum)ret;
        }

        /// <summary>
        /// 图像像素格式转换
        /// </summary>
        /// <param name="imgSrc">输入图像</param>
        /// <param name="imgDst">输出图像</param>
        /// <param name="pixelFormat">目标像素格式</param>
        /// <returns>状态码</returns>
        public ErrorInfoEnum mvpConvertImagePixelFormat(ref MvpImage imgSrc, ref MvpImage imgDst, EMvpImgPixelFormat pixelFormat)
        {
            MvpImageStruct srcTmp = imgSrc.GetImageStruct();
            MvpImageStruct dstTmp = imgDst.GetImageStruct();
            // Unlike mvpCreateImage, the format is not used to pick a function; its int value goes
            // to the one native converter.
            int ret = ToolInterfaceApi.mvpConvertImagePixelFormat(ref srcTmp, ref dstTmp, (int)pixelFormat);
            imgDst.Update(dstTmp);
            GC.KeepAlive(imgSrc);
            return (ErrorInfoEnum)ret;
        }

        /// <summary>
        /// 复制图像
        /// </summary>
        /// <param name="imgSrc">输入图像</param>
        /// <param name="imgDst">输出图像</param>
        /// <returns>状态码</returns>
        public ErrorInfoEnum mvpCopyImage(ref MvpImage imgSrc, ref MvpImage imgDst)
        {
            MvpImageStruct srcTmp = imgSrc.GetImageStruct();
            MvpImageStruct dstTmp = imgDst.GetImageStruct();
            // The destination's current struct goes in by ref, so the native side receives the
            // existing destination as well as the source.
            int ret = ToolInterfaceApi.mvpCopyImage(ref srcTmp, ref dstTmp);
            imgDst.Update(dstTmp);
            GC.KeepAlive(imgSrc);
            return (ErrorInfoEnum)ret;
        }

        /// <summary>
        /// BGR图转灰度图
        /// </summary>
        /// <param name="imgSrc">输入图像</param>
        /// <param name="imgDst">输出图像</param>
        /// <returns>状态码</returns>
        public ErrorInfoEnum mvpBgrToGray(ref MvpImage imgSrc, ref MvpImage imgDst)
        {
            MvpImageStruct srcTmp = imgSrc.GetImageStruct();
            MvpImageStruct dstTmp = imgDst.GetImageStruct();
            int ret = ToolInterfaceApi.mvpBgrToGray(ref srcTmp, ref dstTmp);
            imgDst.Update(dstTmp);
            GC.KeepAlive(imgSrc);
            return (ErrorInfoEnum)ret;
        }

        /// <summary>
        /// BGR图转HSV图
        /// </summary>
        /// <param name="imgSrc">输入图像</param>
        /// <param name="imgH">H分量</param>
        /// <param name="imgS">S分量</param>
        /// <param name="imgV">V分量</param>
        /// <returns>状态码</returns>
        public ErrorInfoEnum mvpBgrToHsv(ref MvpImage imgSrc, ref MvpImage imgH, ref MvpImage imgS, ref MvpImage imgV)
        {
            MvpImageStruct srcTmp = imgSrc.GetImageStruct();
            MvpImageStruct hTmp = imgH.GetImageStruct();
            MvpImageStruct sTmp = imgS.GetImageStruct();
            MvpImageStruct vTmp = imgV.GetImageStruct();
            // One call fills the three component structs; they are copied back in H, S, V order.
            int ret = ToolInterfaceApi.mvpBgrToHsv(ref srcTmp, ref hTmp, ref sTmp, ref vTmp);
            imgH.Update(hTmp);
            imgS.Update(sTmp);
            imgV.Update(vTmp);
            GC.KeepAlive(imgSrc);
            return (ErrorInfoEnum)ret;
        }

        /// <summary>
        /// RGB三通道转换到其他颜色空间
        /// </summary>
        /// <param name="imgR">R分量</param>
        /// <param name="imgG">G分量</param>
        /// <param name="imgB">B分量</param>
        /// <param name="imgDst1">第1分量</param>
        /// <param name="imgDst2">第2分量</param>
        /// <param name="imgDst3">第3分量</param>
        /// <param name="colorSpace">目标颜色空间</param>
        /// <returns>状态码</returns>
        public ErrorInfoEnum mvpTransFromRgb(MvpImage imgR, MvpImage imgG, MvpImage imgB,
            ref MvpImage imgDst1, ref MvpImage imgDst2, ref MvpImage imgDst3, EColorSpace colorSpace)
        {
            MvpImageStruct rTmp = imgR.GetImageStruct();
            MvpImageStruct gTmp = imgG.GetImageStruct();
            MvpImageStruct bTmp = imgB.GetImageStruct();
            MvpImageStruct dst1Tmp = imgDst1.GetImageStruct();
            MvpImageStruct dst2Tmp = imgDst2.GetImageStruct();
            MvpImageStruct dst3Tmp = imgDst3.GetImageStruct();
            // The colour space goes in as its int value; the three outputs follow the R, G, B
            // inputs in the native argument list.
            int ret = ToolInterfaceApi.mvpTransFromRgb(ref rTmp, ref gTmp, ref bTmp,
                ref dst1Tmp, ref dst2Tmp, ref dst3Tmp, (int)colorSpace);
            imgDst1.Update(dst1Tmp);
            imgDst2.Update(dst2Tmp);
            imgDst3.Update(dst3Tmp);
            // All three inputs are kept alive, since the native call reads each of their structs.
            GC.KeepAlive(imgR);
            GC.KeepAlive(imgG);
            GC.KeepAlive(imgB);
            return (ErrorInfoEnum)ret;
        }

        /// <summary>
        /// 统计图像灰度直方图
        /// </summary>
        /// <param name="imgSrc">输入图像</param>
        /// <param name="histo">绝对直方图（256）</param>
        /// <param name="relHisto">相对直方图（256）</param>
        /// <returns>状态码</returns>
        public ErrorInfoEnum mvpGrayHisto(ref MvpImage imgSrc, int[] histo, float[] relHisto)
        {
            MvpImageStruct srcTmp = imgSrc.GetImageStruct();
            // The caller allocates both arrays and passes them in; the doc sizes each at 256
            // entries.
            int ret = ToolInterfaceApi.mvpGrayHisto(ref srcTmp, histo, relHisto);
            GC.KeepAlive(imgSrc);
            return (ErrorInfoEnum)ret;
        }

        /// <summary>
        /// 获取图像某点各通道的灰度值
        /// </summary>
        /// <param name="imgSrc">输入图像</param>
        /// <param name="row">行坐标</param>
        /// <param name="column">列坐标</param>
        /// <param name="result">各通道灰度值（长度为通道数）</param>
        /// <returns>状态码</returns>
        public ErrorInfoEnum mvpGetGrayVal(ref MvpImage imgSrc, int row, int column, ref int[] result)
        {
            MvpImageStruct srcTmp = imgSrc.GetImageStruct();
            // 空图像（通道数 0）也给本地一个可写位置，由本地返回错误码
            int[] buffer = result.Length > 0 ? result : new int[1];
            // Passing ref buffer[0] gives the native side the address of the first element, with
            // the array pinned for the call, so it can write one value per channel; for a
            // three-channel image with result of length 3, the values go into result[0] to
            // result[2].
            int ret = ToolInterfaceApi.mvpGetGrayVal(ref srcTmp, row, column, ref buffer[0]);
            GC.KeepAlive(imgSrc);
            return (ErrorInfoEnum)ret;
        }

        /// <summary>
        /// 图像灰度均值和偏差
        /// </summary>
        /// <param name="imgSrc">输入图像</param>
        /// <param name="mean">均值</param>
        /// <param name="deviation">偏差</param>
        /// <returns>状态码</returns>
        public ErrorInfoEnum mvpIntensity(ref MvpImage imgSrc, ref float mean, ref float deviation)
        {
            MvpImageStruct srcTmp = imgSrc.GetImageStruct();
            // Mean and deviation are written straight into the caller's variables; the image is
            // only read.
            int ret = ToolInterfaceApi.mvpIntensity(ref srcTmp, ref mean, ref deviation);
            GC.KeepAlive(imgSrc);
            return (ErrorInfoEnum)ret;
        }

        /// <summary>
        /// 将图像写入文件
        /// </summary>
        /// <param name="filePath">文件路径</param>
        /// <param name="imgSrc">输入图像</param>
        /// <returns>状态码</returns>
        public ErrorInfoEnum mvpWriteImage(string filePath, ref MvpImage imgSrc)
        {
            MvpImageStruct srcTmp = imgSrc.GetImageStruct();
            // The path goes to the native writer as it is; the image is only read, so nothing is
            // updated afterwards.
            int ret = ToolInterfaceApi.mvpWriteImage(filePath, ref srcTmp);
            GC.KeepAlive(imgSrc);
            return (ErrorInfoEnum)ret;
        }

        /// <summary>
        /// 获取带域的显示图像
        /// </summary>
        /// <param name="image">输入图像</param>
        /// <param name="showImage">输出显示图像</param>
        /// <param name="colorSpace">输出颜色空间</param>
        /// <param name="pixelFormat">输出存储方式</param>
        /// <returns>状态码</returns>
        public ErrorInfoEnum mvpGetDomainImage(ref MvpImage image, ref MvpImage showImage, EColorSpace colorSpace, EMvpImgPixelFormat pixelFormat)
        {
            MvpImageStruct srcTmp = image.GetImageStruct();
            MvpImageStruct dstTmp = showImage.GetImageStruct();
            // Both the colour space and the storage format go in as ints; the display image is
            // built in showImage's struct and copied back to showImage.
            int ret = ToolInterfaceApi.mvpGetDomainImage(ref srcTmp, ref dstTmp, (int)colorSpace, (int)pixelFormat);
            showImage.Update(dstTmp);
            GC.KeepAlive(image);
            return (ErrorInfoEnum)ret;
        }

        /// <summary>
        /// 将图像覆盖到显示图像上
        /// </summary>
        /// <param name="showImage">显示图像</param>
        /// <param name="image">覆盖的图像</param>
        /// <param name="showImage2">输出显示图像</param>
        /// <returns>状态码</returns>
        public ErrorInfoEnum mvpCoverImageInternal(ref MvpImage showImage, ref MvpImage image, ref MvpImage showImage2)
        {
            MvpImageStruct srcTmp = showImage.GetImageStruct();
            MvpImageStruct src2Tmp = image.GetImageStruct();
            MvpImageStruct dstTmp = showImage2.GetImageStruct();
            // showImage and image are only read and showImage2 takes the result, so only
            // showImage2 is updated and the other two are kept alive.
            int ret = ToolInterfaceApi.mvpCoverImageInternal(ref srcTmp, ref src2Tmp, ref dstTmp);
            showImage2.Update(dstTmp);
            GC.KeepAlive(showImage);
            GC.KeepAlive(image);
            return (ErrorInfoEnum)ret;
        }
    }
}
