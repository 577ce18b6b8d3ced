/*
 * Checks template matching with a 24 x 18 cut of a random texture, using the NCC model and tool,
 * the NCC Ex and XL tools sharing a pattern file, and the shape model and tool. Each test trains
 * on Template and searches Scene(1), which holds the cut unchanged at columns 40..63 and rows
 * 30..47, expecting one hit centred there. It then searches Scene(2), a texture from another seed,
 * and expects no hit. Models also pass through a file, and a model read back must give the same
 * match.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using MelvaRa.Common;
using MelvaRa.Common.Params;
using MelvaRa.Location.ShapeMatching;
using MelvaRa.Location.ShapeMatching.Params;
using MelvaRa.MvpNccMatching;
using MelvaRa.MvpNccMatching.Params;
using Xunit;

namespace MelvaRa.Tests
{
    public class MatchingTests
    {
        // a 120 x 90 textured scene; the template is its part at columns 40..63, rows 30..47
        const int W = 120, H = 90, X = 40, Y = 30, TW = 24, TH = 18;
        /// <summary>
        /// The centre of the cut in pixel coordinates: 40 + 23 / 2 = 51.5 and 30 + 17 / 2 = 38.5.
        /// </summary>
        const double CX = X + (TW - 1) / 2.0, CY = Y + (TH - 1) / 2.0;

        static byte[] Texture(int seed)
        {
            var data = new byte[W * H];
            // Random with a fixed seed yields the same bytes on each call, so Scene(1) and
            // Template agree.
            new Random(seed).NextBytes(data);
            return data;
        }

        static MvpImage Scene(int seed) => new MvpImage(W, H, Texture(seed));

        static MvpImage Template()
        {
            byte[] scene = Texture(1), cut = new byte[TW * TH];
            // Row y of the cut is 24 bytes copied from offset (30 + y) * 120 + 40 of the seed-1
            // texture.
            for (int y = 0; y < TH; y++) Array.Copy(scene, (Y + y) * W + X, cut, y * TW, TW);
            return new MvpImage(TW, TH, cut);
        }

        /// <summary>
        /// Builds only a fresh path; the file is created by the write call that uses it.
        /// </summary>
        static string TempFile() => Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".model");

        static void AssertAtCut(double x, double y, double tolerance = 1e-3)
        {
            Assert.Equal(CX, x, tolerance);
            Assert.Equal(CY, y, tolerance);
        }

        [Fact]
        public void NccModelFindsTheCutTemplateAlsoAfterAFileRoundTrip()
        {
            string file = TempFile();
            using (var model = new CMvpNccMatchingModel())
            using (var tool = new CMvpNccMatchingTool(W, H))
            {
                // an angle range on both sides of 0: the unrotated copy is found at angle 0
                var train = model.MvpGetConfigParam();
                train.minAngle = -30;
                train.maxAngle = 30;
                model.MvpSetConfigParam(train);
                // The tool's matching config gets the same angle range as the model's training
                // config, set separately.
                var cfg = tool.MvpGetNccMatchingConfig();
                cfg.minAngle = -30;
                cfg.maxAngle = 30;
                tool.MvpSetNccMatchingConfig(cfg);
                model.MvpTrainModel(Template());
                model.MvpNccWriteModel(file);
                // Both the trained model and the one read from the file must give the same single
                // hit.
                using (var read = new CMvpNccMatchingModel(file))
                    foreach (var m in new[] { model, read })
                    {
                        tool.MvpNccMatchingProcess(Scene(1), m, out CMvpNccMatchingProcessResult r);
                        var hit = Assert.Single(r.matchingInfos);
                        // The NCC score must exceed 999.
                        Assert.True(hit.score > 999, "score " + hit.score);
                        AssertAtCut(hit.centroidPoint.x, hit.centroidPoint.y);
                        // Vertex 0 must be the cut's top-left pixel (40, 30), and vertex 2 its
                        // bottom-right pixel (63, 47).
                        Assert.Equal(new double[] { X, Y, X + TW - 1, Y + TH - 1 },
                            new[] { hit.vertexPoints[0].x, hit.vertexPoints[0].y, hit.vertexPoints[2].x, hit.vertexPoints[2].y });
                        Assert.Equal(0, hit.angle);
                    }
                // Another seed's texture holds no copy of the cut.
                tool.MvpNccMatchingProcess(Scene(2), model, out CMvpNccMatchingProcessResult none);
                Assert.Empty(none.matchingInfos);
            }
            File.Delete(file);
        }

        [Fact]
        public void NccPatternTrainedInTheExToolIsFoundByTheXlToolFromItsFile()
        {
            string file = TempFile();
            // found is filled twice on the same tool, first by training and then by matching, and
            // only the matching result is checked.
            var found = new MvpNccProcessResultEx();
            using (var ex = new MvpNccMatchingToolEx(W, H))
            {
                var train = new MvpNccProcessParamEx { mode = MvpNccProcessMode.MVP_TRAINING_NCC, imgSrc = Template() };
                // The mode field selects training here and matching in the next call.
                Assert.Equal(ErrorInfoEnum.MVP_SYS_OK, ex.mvpNccProcess(ref train, ref found));
                var match = new MvpNccProcessParamEx { mode = MvpNccProcessMode.MVP_MATCHING_NCC, imgSrc = Scene(1) };
                Assert.Equal(ErrorInfoEnum.MVP_SYS_OK, ex.mvpNccProcess(ref match, ref found));
                Assert.Equal(ErrorInfoEnum.MVP_SYS_OK, ex.mvpWriteNccPatternParam(file));
            }
            File.Delete("train.model");   // the Ex tool keeps its trained pattern there
            Assert.Equal(1, found.nMatching);
            Assert.True(found.pMatching[0].score > 999);
            AssertAtCut(found.pMatching[0].pos.x, found.pMatching[0].pos.y);

            using (var xl = new MvpNccMatchingToolXL(W, H))
            {
                var res = new MvpNccProcessResultEx();
                // The XL tool gets the pattern only from the file the Ex tool wrote.
                Assert.Equal(ErrorInfoEnum.MVP_SYS_OK, xl.mvpReadNccPatternParam(file));
                var match = new MvpNccXlProcessParam { mode = MvpNccProcessMode.MVP_MATCHING_NCC, imgSrc = Scene(1) };
                Assert.Equal(ErrorInfoEnum.MVP_SYS_OK, xl.mvpNccProcess(ref match, ref res));
                Assert.Equal(1, res.nMatching);
                AssertAtCut(res.pMatching[0].pos.x, res.pMatching[0].pos.y);
                var other = new MvpNccXlProcessParam { mode = MvpNccProcessMode.MVP_MATCHING_NCC, imgSrc = Scene(2) };
                // res is reused, so this call must overwrite the earlier count with 0.
                Assert.Equal(ErrorInfoEnum.MVP_SYS_OK, xl.mvpNccProcess(ref other, ref res));
                Assert.Equal(0, res.nMatching);
            }
            File.Delete(file);
        }

        [Fact]
        public void ShapeModelFindsTheCutTemplateAndDrawsItThere()
        {
            string file = TempFile();
            using (var model = new CMvpShapeMatchingModel())
            using (var tool = new CMvpShapeMatchingTool(W, H))
            {
                model.MvpTrainModel(Template());
                model.MvpShapeWriteModel(file);
                using (var read = new CMvpShapeMatchingModel(file))
                {
                    tool.MvpShapeMatchingProcess(Scene(1), read, out var r);
                    var hit = Assert.Single(r.matchingInfos);
                    // The shape score is checked against 0.999, on a different scale from the NCC
                    // score.
                    Assert.True(hit.score > 0.999, "score " + hit.score);
                    AssertAtCut(hit.centroidPoint.x, hit.centroidPoint.y);
                    Assert.Equal(1, hit.scale);
                }

                // A black canvas, so any non-zero pixel was drawn by the tool.
                var draw = new MvpImage(W, H, new byte[W * H]);
                tool.MvpDrawShapeModel(ref draw);
                var px = new byte[W * H];
                Marshal.Copy(draw.imageData, px, 0, px.Length);
                var drawn = Enumerable.Range(0, W * H).Where(i => px[i] != 0).ToList();
                Assert.NotEmpty(drawn);
                // i % W is the column and i / W the row; every drawn pixel must lie strictly
                // inside the cut, in columns 41..62 and rows 31..46.
                Assert.All(drawn, i => Assert.True(i % W > X && i % W < X + TW - 1 && i / W > Y && i / W < Y + TH - 1));

                // The trained model, never read back from a file, finds nothing in the seed-2
                // texture either.
                tool.MvpShapeMatchingProcess(Scene(2), model, out var none);
                Assert.Empty(none.matchingInfos);
            }
            File.Delete(file);
        }
    }
}
