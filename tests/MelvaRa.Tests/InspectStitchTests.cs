/*
 * Trains a variation model on three shifted copies of one small gray pattern. It then checks that
 * comparing a copy with one brightened pixel flags exactly that pixel, that the model gives the
 * same mask after a write and read through a file, and that empty training inputs are refused. A
 * last test stitches two flat camera images side by side. Every board comes from the constants W,
 * H and SpotAt, so each test trains and compares the same 6 x 5 pattern, and TrainedModel always
 * trains before it prepares.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using MelvaRa.Common;
using MelvaRa.Common.Params;
using MelvaRa.MvpPatInspect;
using MelvaRa.MvpPatInspect.Params;
using MvpStitch;
using MvpStitch.Params;
using Xunit;

namespace MelvaRa.Tests
{
    public class InspectStitchTests
    {
        const int W = 6, H = 5, SpotAt = 17;

        /// <summary>
        /// Copies width x height x channel bytes from the unmanaged image buffer into a managed
        /// array, so masks and outputs can be checked byte by byte; a 6 x 5 single-channel mask
        /// gives 30 bytes.
        /// </summary>
        static byte[] Pixels(MvpImage img)
        {
            var buf = new byte[img.width * img.height * img.channel];
            Marshal.Copy(img.imageData, buf, 0, buf.Length);
            return buf;
        }

        /// <summary>A gray pattern shifted by offset; with spot, one pixel 60 brighter.</summary>
        static MvpImage Board(int offset, bool spot = false)
        {
            var px = new byte[W * H];
            // Values cycle with period 7 along the flat index; with offset 0, index 17 has 17 % 7
            // = 3 and holds 60 + 15 = 75, so the spot raises it to 135.
            for (int i = 0; i < px.Length; i++) px[i] = (byte)(60 + 5 * (i % 7) + offset);
            if (spot) px[SpotAt] += 60;
            return new MvpImage(W, H, px);
        }

        static MvpPatInspectTool TrainedModel()
        {
            var tool = new MvpPatInspectTool(new MvpPatInspectChannelParam { imgWidth = W, imgHeight = H, mode = ECreateVariationModel.standard });
            // The training boards differ from the compared board by at most 2 per pixel while the
            // spot differs by 60, and the tests expect only the spot to be flagged.
            Assert.Equal(ErrorInfoEnum.MVP_OK, tool.mvpTrainVariationModel(new[] { Board(-2), Board(0), Board(2) }));
            Assert.Equal(ErrorInfoEnum.MVP_OK, tool.mvpPrepareVariationModel(new byte[] { 15, 15 }, new float[] { 3, 3 }));
            return tool;
        }

        static byte[] Defects(MvpPatInspectTool tool)
        {
            var mask = new MvpImage();
            // Always compares the board with the spot at offset 0, so every caller gets the mask
            // for the same input.
            Assert.Equal(ErrorInfoEnum.MVP_OK, tool.mvpCompareVariationModel(Board(0, true), ref mask));
            return Pixels(mask);
        }

        [Fact]
        public void VariationModelMarksOnlyTheBrightSpot()
        {
            using (var tool = TrainedModel())
            {
                byte[] mask = Defects(tool);
                // The mask must hold 255 at index 17 and nowhere else, and the count of zeros
                // shows that no byte holds any other value.
                Assert.Equal(new[] { SpotAt }, Enumerable.Range(0, mask.Length).Where(i => mask[i] == 255));
                Assert.Equal(mask.Length - 1, mask.Count(v => v == 0));
                var dark = new MvpImage();
                // The spot is brighter than the model, so the dark-only comparison must flag no
                // pixel.
                Assert.Equal(ErrorInfoEnum.MVP_OK, tool.mvpCompareExtVariationModel(Board(0, true), ref dark, ECompareExtVariationModel.dark));
                Assert.All(Pixels(dark), v => Assert.Equal(0, v));
            }
        }

        [Fact]
        public void ModelFileRoundTripGivesTheSameComparison()
        {
            string path = Path.GetTempFileName();
            try
            {
                byte[] before;
                using (var tool = TrainedModel())
                {
                    before = Defects(tool);
                    // The model is written inside the first tool's scope, before that tool is
                    // disposed.
                    Assert.Equal(ErrorInfoEnum.MVP_OK, tool.mvpWriteVariationModel(path));
                }
                // The reading tool is built without a mode, so all model data comes from the file,
                // and its mask must equal the first tool's mask byte for byte.
                using (var read = new MvpPatInspectTool(new MvpPatInspectChannelParam { imgWidth = W, imgHeight = H }))
                {
                    Assert.Equal(ErrorInfoEnum.MVP_OK, read.mvpReadVariationModel(path));
                    Assert.Equal(before, Defects(read));
                }
            }
            finally
            {
                // Removes the file that GetTempFileName created, also when an assertion above
                // fails.
                File.Delete(path);
            }
        }

        [Fact]
        public void VariationModelRefusesEmptyInputs()
        {
            using (var tool = new MvpPatInspectTool(new MvpPatInspectChannelParam { imgWidth = W, imgHeight = H }))
            {
                // An empty image array and an empty byte array each return the control-value
                // error.
                Assert.Equal(ErrorInfoEnum.MVP_ERR_CONFIG_CONTROL_VALUE, tool.mvpTrainVariationModel(new MvpImage[0]));
                Assert.Equal(ErrorInfoEnum.MVP_ERR_CONFIG_CONTROL_VALUE, tool.mvpPrepareVariationModel(new byte[0], new float[] { 3, 3 }));
            }
        }

        [Fact]
        public void StitchPutsBothCameraImagesIntoOne()
        {
            using (var tool = new MvpStitchTool(new MvpStitchParamEx { num_camrea = 2, img_width = 2 * W, img_height = H }))
            {
                var images = new[] { new MvpImage(W, H, Enumerable.Repeat((byte)50, W * H).ToArray()),
                                     new MvpImage(W, H, Enumerable.Repeat((byte)200, W * H).ToArray()) };
                var output = new MvpImage();
                var boxes = new List<MvpStitchResBox>();
                // The second argument is passed as null; the boxes list is handed over by
                // reference.
                Assert.Equal(ErrorInfoEnum.MVP_OK, tool.mvpMTStitchAlgActionEx(images, null, ref output, ref boxes));
                Assert.Equal(new[] { 2 * W, H, 3 }, new[] { output.width, output.height, output.channel });
                byte[] px = Pixels(output);
                // The output has 3 channels, so pixel n of row 0 starts at byte 3n: byte 15 is the
                // left image's last column (50), byte 18 the right image's first column (200), and
                // the last byte lies in the right image as well.
                Assert.Equal(50, px[3 * (W - 1)]);
                Assert.Equal(200, px[3 * W]);
                Assert.Equal(200, px[px.Length - 1]);
            }
        }
    }
}
