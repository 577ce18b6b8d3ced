/*
 * Runs three OCR tool families on a rendered line of text: the Ex and XL tools, configured from
 * model buffers, and the DL tool, driven by a model object. TextImage draws the text with GDI+ and
 * keeps one byte per pixel, and ModelFile writes the small file each model is read from. The tests
 * check the recognised string, the per-character results and their boxes, ROI handling, the JSON
 * export, the errors for a missing or absent model, and the clipping of graph ROIs to the image.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using MelvaRa.Common;
using MelvaRa.Common.Params;
using MelvaRa.OCR;
using MelvaRa.OCR.Params;
using Xunit;

namespace MelvaRa.Tests
{
    public class OcrTests
    {
        // 400 x 100 gray image, black text on white (no text when null)
        static MvpImage TextImage(string text)
        {
            using (var bmp = new Bitmap(400, 100))
            using (var g = Graphics.FromImage(bmp))
            using (var font = new Font(FontFamily.GenericSansSerif, 48, GraphicsUnit.Pixel))
            {
                g.Clear(Color.White);
                // With null nothing is drawn, which leaves a blank white page.
                if (text != null) g.DrawString(text, font, Brushes.Black, 20, 15);
                var px = new byte[bmp.Width * bmp.Height];
                // Keeps each pixel's red channel as its gray byte, stored row by row at y * width
                // + x.
                for (int y = 0; y < bmp.Height; y++)
                    for (int x = 0; x < bmp.Width; x++) px[y * bmp.Width + x] = bmp.GetPixel(x, y).R;
                return new MvpImage(bmp.Width, bmp.Height, px);
            }
        }

        // a model file: the stand-in keeps its bytes without reading them
        static string ModelFile()
        {
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".model");
            // Writes five bytes under a unique name in the temp folder and returns the path.
            File.WriteAllBytes(file, new byte[] { 1, 2, 3, 4, 5 });
            return file;
        }

        [Fact]
        public void ToolExReadsTheLineWithItsCharacters()
        {
            using (var tool = new OCRToolEx())   // 200 x 200: the 400-wide image makes it rebuild with the models copied
            using (var img = TextImage("LOT 4711"))
            {
                IntPtr rec = IntPtr.Zero, det = IntPtr.Zero;
                // The returned length is cast to int so it can go into the config beside its
                // buffer.
                int recLen = (int)tool.mvpOCRReadModel(ref rec, ModelFile());
                int detLen = (int)tool.mvpOCRReadModel(ref det, ModelFile());
                var cfg = new MvpOCRConfigParam();
                // Starts from the current config, so only the model fields and mode flags set
                // below change.
                tool.mvpOCRGetConfig(ref cfg);
                cfg.modelTextRecData = rec; cfg.modelLenTextRec = recLen; cfg.recFlag = MvpOCRRecModeFlag.MVP_OCR_REC_DL_MODE;
                cfg.modelTextDetData = det; cfg.modelLenTextDet = detLen; cfg.detFlag = MvpOCRDetModeFlag.MVP_OCR_DET_DL_MODE;
                Assert.Equal(ErrorInfoEnum.MVP_OK, tool.mvpOCRSetConfig(ref cfg));
                // Both buffers are freed right after SetConfig, so the processing below must work
                // without them.
                tool.mvpOCRFreeModel(ref rec);
                tool.mvpOCRFreeModel(ref det);

                var param = new MvpOCRProcessParamEx { pImg = img };
                var result = new MvpOCRProcessResultEx();
                Assert.Equal(ErrorInfoEnum.MVP_OK, tool.mvpOCRProcess(ref param, ref result));

                var line = Assert.Single(result.pTextInfo);
                Assert.Equal("LOT 4711", new string(line.contents));
                // The text has eight characters including the space, but there are seven character
                // results, so joined they give the text without its space.
                Assert.Equal("LOT4711", string.Concat(line.pCharInfo.Select(c => c.contents)));
                Assert.All(line.pCharInfo, c => Assert.InRange(c.score, 1, 100));
                // character boxes run left to right inside the line's box
                var boxes = line.pCharInfo.Select(c => c.charRect.graph).ToArray();
                // Each box centre must lie right of the one before it.
                Assert.True(boxes.Zip(boxes.Skip(1), (a, b) => a.cx < b.cx).All(x => x));
                // Each character's centre column must lie within the line box, cx ± lx / 2.
                Assert.All(boxes, b => Assert.InRange(b.cx, line.pGraph.graph.cx - line.pGraph.graph.lx / 2, line.pGraph.graph.cx + line.pGraph.graph.lx / 2));
                string json = null;
                tool.mvpOCRResult2Json(ref result, ref json);
                // The JSON must hold the line text as a quoted string.
                Assert.Contains("\"LOT 4711\"", json);
            }
        }

        [Fact]
        public void ToolXLReadsTheTextInsideTheRoiAndNothingElsewhere()
        {
            using (var tool = new MvpOCRToolXL())
            using (var img = TextImage("LOT 4711"))
            {
                IntPtr rec = IntPtr.Zero;
                var cfg = new MvpOCRConfigParam();
                tool.mvpOCRGetConfig(ref cfg);
                // Only a recognition model is set here; no detection model is given.
                cfg.modelLenTextRec = (int)tool.mvpOCRReadModel(ref rec, ModelFile());
                cfg.modelTextRecData = rec;
                tool.mvpOCRSetConfig(ref cfg);

                // num = 1 makes only the first of the 64 rectangle slots count.
                var roi = new MvpMaskRoi { maskRoi = new MvpRoi { num = 1, rect = new MvpRect2D32s[64] } };
                roi.maskRoi.rect[0] = new MvpRect2D32s { x = 0, y = 0, width = 400, height = 100 };
                var param = new MvpOCRProcessParamEx { pImg = img, maskRoi = roi };
                var result = new MvpOCRProcessResultEx();
                Assert.Equal(ErrorInfoEnum.MVP_OK, tool.mvpOCRProcess(ref param, ref result));
                // Trailing NUL characters are trimmed from contents before the comparison.
                Assert.Equal("LOT 4711", new string(Assert.Single(result.pTextInfo).contents).TrimEnd('\0'));   // XL keeps the NUL padding

                // a ROI on blank paper: no line
                param.maskRoi.maskRoi.rect[0] = new MvpRect2D32s { x = 330, y = 0, width = 70, height = 100 };
                // param and result are reused; the ROI now covers only columns 330..399.
                Assert.Equal(ErrorInfoEnum.MVP_OK, tool.mvpOCRProcess(ref param, ref result));
                Assert.Equal(0, result.nObject);
            }
        }

        [Fact]
        public void DlToolReadsTheTextOfTheModelsImage()
        {
            using (var model = new CMvpDlOCRModel(ModelFile()))
            using (var tool = new CMvpDlOCRTool())
            using (var img = TextImage("LOT 4711"))
            using (var blank = TextImage(null))
            {
                model.MvpDlOCRGetConfig(out CMvpDlOCRConfigParam cfg);
                // Writes the config back unchanged.
                model.MvpDlOCRSetConfig(cfg);
                tool.MvpDlOCRProcess(model, img, out CMvpOCRProcessResult result);
                var line = Assert.Single(result.TextInfos);
                Assert.Equal("LOT 4711", line.contents);
                // Seven character results for "LOT 4711", since the space has none.
                Assert.Equal(7, line.charInfos.Count);

                tool.MvpDlOCRProcess(model, blank, out result);
                Assert.Empty(result.TextInfos);
            }
        }

        [Fact]
        public void MissingModelIsReported()
        {
            string missing = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".model");
            // Building a model from a path that does not exist throws, carrying the open-file
            // error code.
            var ex = Assert.Throws<MvpException>(() => new CMvpDlOCRModel(missing));
            Assert.Equal((int)ErrorInfoEnum.MVP_IO_ERR_OPEN_FILE, ex.GetErrorCode());

            // a model object without a recognition model is refused by the tool
            using (var tool = new CMvpDlOCRTool())
            using (var img = TextImage("LOT 4711"))
            {
                // The DL tool throws with the invalid-model code for a model object built without
                // a file.
                ex = Assert.Throws<MvpException>(() => tool.MvpDlOCRProcess(new CMvpDlOCRModel(), img, out CMvpOCRProcessResult r));
                Assert.Equal((int)ErrorInfoEnum.MVP_SMARTDLXPRED_ERR_MODEL_INVALID, ex.GetErrorCode());

                // and a channel without one answers the set-model error
                using (var toolEx = new OCRToolEx(400, 100))
                {
                    var param = new MvpOCRProcessParamEx { pImg = img };
                    var result = new MvpOCRProcessResultEx();
                    // The Ex tool with no model configured returns the set-model error instead of
                    // throwing.
                    Assert.Equal(ErrorInfoEnum.MVP_OCR_ERR_SET_MODEL, toolEx.mvpOCRProcess(ref param, ref result));
                }
            }
        }

        [Fact]
        public void ResetGraphRoiClipsEachValidRegion()
        {
            using (var tool = new MvpOCRToolXL())
            {
                var rois = new[]
                {
                    new MvpOCRGraphBaseEx(),   // empty: skipped
                    new MvpOCRGraphBaseEx { graph = new MvpRectangle { cx = 350, cy = 50, lx = 200, ly = 40 } },
                    new MvpOCRGraphBaseEx { graph = new MvpRectangle { cx = 50, cy = 50, lx = 20, ly = 20 } },
                };
                MvpOCRGraphBaseEx[] clipped = null;
                // Each valid rectangle is clipped to the 400 x 100 image; the default first entry
                // is dropped, so two remain, in input order.
                Assert.Equal(ErrorInfoEnum.MVP_OK, tool.mvpOCRResetGraphROI(rois, 400, 100, ref clipped));
                Assert.Equal(2, clipped.Length);
                // The second ROI spans columns 250..450; clipped at 400 it spans 250..400, so lx =
                // 150 and cx = 325.
                Assert.Equal(new[] { 325f, 150f }, new[] { clipped[0].graph.cx, clipped[0].graph.lx });
                // The third ROI, columns and rows 40..60, lies inside the image and comes back
                // unchanged.
                Assert.Equal(rois[2].graph, clipped[1].graph);
            }
        }
    }
}
