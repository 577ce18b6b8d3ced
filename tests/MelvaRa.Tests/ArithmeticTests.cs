/*
 * Checks MvpImage operations on tiny gray images whose expected pixels can be worked out by hand:
 * point formulas, 3x3 filters, geometric moves and the errors for bad input. Gray builds each
 * input from row-major bytes, and Pixels reads each result back into bytes, so every assertion
 * compares plain byte arrays.
 */
using System.Runtime.InteropServices;
using MelvaRa.Common;
using MelvaRa.Common.Params;
using Xunit;

namespace MelvaRa.Tests
{
    public class ArithmeticTests
    {
        static MvpImage Gray(int w, int h, params byte[] px) => new MvpImage(w, h, px);

        static byte[] Pixels(MvpImage img)
        {
            var buf = new byte[img.width * img.height * img.channel];
            // Copies width*height*channel bytes from imageData, which assumes the rows follow each
            // other without padding.
            Marshal.Copy(img.imageData, buf, 0, buf.Length);
            return buf;
        }

        /// <summary>5x5 image of gray 10 with one bright pixel of 100 in the middle.</summary>
        static MvpImage Spot()
        {
            var px = new byte[25];
            for (int i = 0; i < 25; i++) px[i] = 10;
            px[12] = 100;
            return Gray(5, 5, px);
        }

        [Fact]
        public void PointOperatorsGiveThePixelsOfTheirFormulas()
        {
            using (var a = Gray(2, 2, 10, 20, 30, 40))
            using (var b = Gray(2, 2, 30, 40, 50, 60))
            {
                // The expected bytes follow each formula: (10+30)*0.5+1=21, (10-30)*1+100=80,
                // 255-10=245 and 10*2+5=25; the threshold turns 10 and 20 into 0 and turns 30 and
                // 40 into 255.
                Assert.Equal(new byte[] { 21, 31, 41, 51 }, Pixels(a.MvpAddImage(b, 0.5, 1)));
                Assert.Equal(new byte[] { 80, 80, 80, 80 }, Pixels(a.MvpSubImage(b, 1, 100)));
                Assert.Equal(new byte[] { 245, 235, 225, 215 }, Pixels(a.MvpInvertImage()));
                Assert.Equal(new byte[] { 25, 45, 65, 85 }, Pixels(a.MvpScaleImage(2, 5)));
                Assert.Equal(new byte[] { 0, 0, 255, 255 }, Pixels(a.MvpThreshold(25, 255, 255)));
            }
        }

        [Fact]
        public void FiltersAverageRankAndMorphTheNeighbourhood()
        {
            using (var img = Spot())
            {
                byte[] mean = Pixels(img.MvpMeanImage(3, 3)), median = Pixels(img.MvpMedianRect(3, 3));
                byte[] dil = Pixels(img.MvpGrayDilationRect(3, 3));
                // The centre (index 12) and index 6 (row 1, column 1) both have the spot in their
                // 3x3 window, so their mean is (8*10+100)/9=20. The corner's window misses the
                // spot, so its mean, median and dilation all stay 10.
                Assert.Equal(20, mean[12]);
                Assert.Equal(20, mean[6]);
                Assert.Equal(10, mean[0]);
                Assert.Equal(10, median[12]);
                Assert.Equal(100, dil[6]);
                Assert.Equal(10, dil[0]);
                Assert.Equal(0, Pixels(img.MvpSobelAmp(MvpEdgeType.MVP_EDGE_SUM_ABS, 1))[0]);
            }
        }

        [Fact]
        public void GeometricTransformsMoveThePixels()
        {
            using (var img = Gray(3, 2, 200, 0, 0, 0, 0, 0))
            {
                var shift = new MvpHomMat().MvpHomMat2dTranslate(1, 2);
                MvpImage moved = img.MvpAffineTransImage(shift, EMvpInterType.MVP_INTERPOLATION_NEAREST, false);
                // Translate(1, 2) moves the 200 from row 0, column 0 to row 1, column 2, which is
                // index 5; the horizontal mirror moves it to column 2.
                Assert.Equal(new byte[] { 0, 0, 0, 0, 0, 200 }, Pixels(moved));
                Assert.Equal(new byte[] { 0, 0, 200, 0, 0, 0 }, Pixels(img.MvpMirrorImage(MvpMirrorDirection.MVP_MIRROR_HORIZONTAL)));
                MvpImage zoomed = img.MvpZoomImageSize(6, 4, EMvpInterType.MVP_INTERPOLATION_NEAREST);
                Assert.Equal(6, zoomed.width);
                Assert.Equal(4, zoomed.height);
                byte[] z = Pixels(zoomed);
                // Nearest zoom by 2 makes each pixel a 2x2 block, so z[7] (row 1, column 1 of the
                // 6-wide result) is still inside the 200's block, while z[2] comes from source
                // column 1.
                Assert.Equal(new byte[] { 200, 200, 0 }, new[] { z[0], z[7], z[2] });
                MvpImage turned = img.MvpRotateImage(System.Math.PI / 2, EMvpInterType.MVP_INTERPOLATION_NEAREST);
                Assert.Equal(2, turned.width);
                // After the quarter turn the image is 2 wide and 3 high, and index 4 (row 2,
                // column 0) holds the former top-left pixel.
                Assert.Equal(200, Pixels(turned)[4]);
            }
        }

        [Fact]
        public void MismatchedSizesAndEmptyMasksRaiseTheLibraryError()
        {
            using (var a = Gray(2, 2, 1, 2, 3, 4))
            using (var b = Gray(3, 1, 1, 2, 3))
            {
                var e = Assert.Throws<MvpException>(() => a.MvpAddImage(b, 1, 0));
                Assert.Equal((int)ErrorInfoEnum.MVP_ERR_IMAGESIZE, e.GetErrorCode());
                e = Assert.Throws<MvpException>(() => a.MvpMeanImage(0, 3));
                Assert.Equal((int)ErrorInfoEnum.MVP_ERR_FILTER_SIZE, e.GetErrorCode());
            }
        }
    }
}
