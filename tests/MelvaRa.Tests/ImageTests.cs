/*
 * Checks MvpImage and the operator set against pixel data whose values can be worked out from
 * their index. The tests cover a save and reload through PNG and BMP, the error for an unknown
 * extension, splitting an image into channels and joining them again, gray/BGR and data type
 * conversion, reducing and cropping the domain, reading and writing single gray values, a local
 * threshold, and a system setting with a seconds counter. The file tests write to the temp folder
 * under a new GUID name and delete the file once both images are disposed.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using MelvaRa.Common;
using MelvaRa.Common.Params;
using MelvaRa.Region.Params;
using Xunit;

namespace MelvaRa.Tests
{
    public class ImageTests
    {
        // w x h pixels, channel values 0, step, 2 step, ... (packed)
        static byte[] RampBytes(int w, int h, int channels, int step)
        {
            // The byte cast keeps only the low 8 bits, so values wrap past 255: with step 7, index
            // 37 gives 259 and is stored as 3.
            var px = new byte[w * h * channels];
            for (int i = 0; i < px.Length; i++) px[i] = (byte)(i * step);
            return px;
        }

        /// <summary>
        /// No channel count is passed to the constructor; gray and color ramps differ only in the
        /// array length, w * h * channels.
        /// </summary>
        static MvpImage Ramp(int w, int h, int channels, int step = 7) => new MvpImage(w, h, RampBytes(w, h, channels, step));

        [Theory]
        [InlineData("png")]
        public void WrittenImageReadsBackWithTheSamePixels(string ext)
        {
            // A GUID file name keeps test runs that share the temp folder from overwriting each
            // other's files.
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + "." + ext);
            using (var img = Ramp(5, 4, 3))
            {
                img.Save(file);
                using (var back = new MvpImage(file))
                {
                    // MvpTestEqualImage returns 0 for matching images here; the raw byte check
                    // below also requires a lossless format.
                    Assert.Equal(0, img.MvpTestEqualImage(back));
                    var bytes = new byte[5 * 4 * 3];
                    // imageData is a native pointer, and 5 * 4 * 3 = 60 bytes are copied out; they
                    // must match the interleaved order that RampBytes produced.
                    Marshal.Copy(back.imageData, bytes, 0, bytes.Length);
                    Assert.Equal(RampBytes(5, 4, 3, 7), bytes);
                }
            }
            File.Delete(file);
        }

        [Fact]
        public void GrayImageSavedAsBmpReadsBackWithOneChannel()
        {
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".bmp");
            using (var img = Ramp(30, 19, 1, 3))
            {
                img.Save(file);
                using (var back = new MvpImage(file))
                {
                    // Rows 30 bytes wide are padded to 32 in a BMP file, and the single channel
                    // must survive the reload rather than come back as three.
                    Assert.Equal(new[] { 30, 19, 1 }, new[] { back.width, back.height, back.channel });
                    Assert.Equal(0, img.MvpTestEqualImage(back));
                }
            }
            File.Delete(file);
        }

        [Fact]
        public void WritingAnUnknownFormatRaisesTheFormatError()
        {
            var ex = Assert.Throws<MvpException>(() => Ramp(2, 2, 1).Save(Path.Combine(Path.GetTempPath(), "image.xyz")));
            // The unknown extension is reported through MvpException, whose error code carries the
            // format error.
            Assert.Equal((int)ErrorInfoEnum.MVP_ERR_IMAGE_FORMAT, ex.GetErrorCode());
        }

        [Fact]
        public void DecomposedChannelsComposeBackToTheImage()
        {
            // Six bytes for 2 x 1 pixels make three interleaved channels: pixel (0,0) is 1,2,3 and
            // pixel (0,1) is 4,5,6.
            var img = new MvpImage(2, 1, new byte[] { 1, 2, 3, 4, 5, 6 });
            var c1 = img.MvpDecompose3(out MvpImage c2, out MvpImage c3);
            // MvpGetGrayVal takes row then column, so (0,1) in the first channel is the 4 of the
            // second pixel.
            Assert.Equal(new[] { 4 }, c1.MvpGetGrayVal(0, 1));
            Assert.Equal(new[] { 3 }, c3.MvpGetGrayVal(0, 0));
            Assert.Equal(0, img.MvpTestEqualImage(c1.MvpCompose3(c2, c3)));
            // The operator set hands the channels out reversed and composes them back the same way.
            MvpOperatorSet.MvpDecompose3(img, out MvpCore.MvpObject o1, out MvpCore.MvpObject o2, out MvpCore.MvpObject o3);
            MvpOperatorSet.MvpCompose3(o1, o2, o3, out MvpCore.MvpObject composed);
            // The composed image is planar, while img was built from interleaved bytes; the
            // equality check on the next line therefore compares values, not layout.
            Assert.Equal(EMvpImgPixelFormat.MVP_IMGPF_PLANAR, ((MvpImage)composed).PixelFormat);
            Assert.Equal(0, img.MvpTestEqualImage((MvpImage)composed));
        }

        [Fact]
        public void GrayToBgrAndDataTypeConversionKeepTheValues()
        {
            // With step 40 the six pixels are 0, 40, 80, 120, 160, 200, so row 1 column 2 (index
            // 5) is 200 and row 1 column 1 (index 4) is 160.
            var gray = Ramp(3, 2, 1, 40);
            var bgr = gray.MvpGrayToBgr();
            Assert.Equal(new[] { 200, 200, 200 }, bgr.MvpGetGrayVal(1, 2));
            // All three BGR channels carry the same value, so converting back to gray gives the
            // original image.
            Assert.Equal(0, gray.MvpTestEqualImage(bgr.MvpBgrToGray()));
            var real = gray.MvpConvertImageDataType(MvpImgDataType.MVP_IMGDTP_F32);
            Assert.Equal("real", real.MvpGetImageType());
            Assert.Equal(new[] { 160 }, real.MvpGetGrayVal(1, 1));
        }

        [Fact]
        public void ReducedDomainCropsToTheRegion()
        {
            // With step 1 every pixel holds row * 6 + column.
            var img = Ramp(6, 5, 1, 1);
            // The region bounds row 1..3 and column 2..4 inclusive, which gives the 3 x 3 crop;
            // its corners are 1*6+2 = 8 and 3*6+4 = 22.
            var reduced = img.MvpReduceDomain(new MvpRegions(1, 2, 3, 4));
            var crop = reduced.MvpCropDomain();
            Assert.Equal(3, crop.width);
            Assert.Equal(3, crop.height);
            Assert.Equal(new[] { 1 * 6 + 2 }, crop.MvpGetGrayVal(0, 0));
            Assert.Equal(new[] { 3 * 6 + 4 }, crop.MvpGetGrayVal(2, 2));
            // MvpFullDomain undoes the reduction, so the crop is the full 6-pixel width again.
            Assert.Equal(6, reduced.MvpFullDomain().MvpCropDomain().width);
        }

        [Fact]
        public void GrayValueSetIsReadBackAndOutsideTheImageIsAnError()
        {
            var img = new MvpImage(4, 3, EMvpImgDataType.MVP_IMGDTP_U8, 1);
            // In a 4 x 3 image, (2,3) is the bottom-right pixel, the last valid position; (3,0)
            // below is one row past the end.
            img.MvpSetGrayval(2, 3, 200);
            Assert.Equal(new[] { 200 }, img.MvpGetGrayVal(2, 3));
            Assert.Equal(new[] { 0 }, img.MvpGetGrayVal(1, 3));
            // the single-point API overload passes its values by reference
            MvpImageStruct st = img.GetImageStruct();
            int row = 1, column = 2, gray = 77;
            Assert.Equal(0, MelvaRa.ToolInterface.ToolInterfaceApi.mvpSetGrayval(ref st, ref row, ref column, 1, ref gray, 1));
            Assert.Equal(new[] { 77 }, img.MvpGetGrayVal(1, 2));
            var ex = Assert.Throws<MvpException>(() => img.MvpGetGrayVal(3, 0));
            Assert.Equal((int)ErrorInfoEnum.MVP_ERR_INPUT_CONTROL_VALUE, ex.GetErrorCode());
        }

        [Fact]
        public void LocalThresholdMarksTheDarkSpotOnAGradient()
        {
            // a ramp 60 + 2 x with a 4 x 4 spot at 20: only the spot is darker than its neighbourhood
            var px = new byte[60 * 40];
            // The background rises from 60 to 178 across the 60 columns without wrapping; under
            // the spot it would be 120..126, far above 20.
            for (int i = 0; i < px.Length; i++) px[i] = (byte)(60 + 2 * (i % 60));
            for (int y = 18; y <= 21; y++)
                for (int x = 30; x <= 33; x++) px[y * 60 + x] = 20;
            var img = new MvpImage(60, 40, px);
            // The same inclusive rectangle as the spot, rows 18..21 and columns 30..33.
            var spot = new MvpRegions(18, 30, 21, 33);
            var method = EMvpLocalThresholdMethod.MVP_LOCAL_THR_ADAPTED_STD_DEVIATION;
            // Unlike MvpTestEqualImage, MvpTestEqualRegion returns 1 for equal regions.
            Assert.Equal(1, img.MvpLocalThreshold(method, ESeparateLighType.MVP_THR_DARK, EMvpGenParamName.MVP_GEN_PARAM_MASK_SIZE, 15).MvpTestEqualRegion(spot));
            var names = new[] { EMvpGenParamName.MVP_GEN_PARAM_MASK_SIZE, EMvpGenParamName.MVP_GEN_PARAM_SCALE, EMvpGenParamName.MVP_GEN_PARAM_RANGE };
            // The names and values are matched by position: mask size 9, scale 0.5, range 64.
            Assert.Equal(1, img.MvpLocalThreshold(method, ESeparateLighType.MVP_THR_DARK, names, new[] { 9, 0.5, 64 }).MvpTestEqualRegion(spot));
        }

        [Fact]
        public void SystemSettingIsReadBackAndSecondsCount()
        {
            MvpOperatorSet.MvpSetSystem(EMvpSysParamType.MVP_SYS_TYPE_LOGS, EMvpSysValueType.MVP_SYS_FALSE);
            MvpOperatorSet.MvsGetSystem(EMvpSysParamType.MVP_SYS_TYPE_LOGS, out int value);
            Assert.Equal((int)EMvpSysValueType.MVP_SYS_FALSE, value);
            // Restoring the default keeps the logs setting from carrying over into other tests.
            MvpOperatorSet.MvpSetSystem(EMvpSysParamType.MVP_SYS_TYPE_LOGS, EMvpSysValueType.MVP_SYS_DEfAULT);

            MvpOperatorSet.MvpCountSeconds(out double start);
            Thread.Sleep(50);
            MvpOperatorSet.MvpCountSeconds(out double end);
            // The wide range allows for sleep granularity and a slow machine; the counter reports
            // seconds as a double.
            Assert.InRange(end - start, 0.04, 5);
        }
    }
}
