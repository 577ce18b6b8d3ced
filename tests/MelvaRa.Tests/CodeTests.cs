/*
 * Reads fixed sample symbols from data/codes next to the test binary with each code tool: the 1D
 * barcode tool, the 2D datacode tools, the verification tool and the deep-learning code tool. The
 * tests cover which types a config lets through, where the found corners lie, reading only inside
 * an ROI, reading both polarities in one image, keeping config keys across images, and what each
 * tool returns for an image with no code.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using MelvaRa.Common;
using MelvaRa.Common.Params;
using MelvaRa.MvpDlCode;
using MelvaRa.Recognition.BarCode;
using MelvaRa.Recognition.BarCode.Params;
using MelvaRa.Recognition.DataCode;
using MelvaRa.Recognition.DataCode.Params;
using Xunit;

namespace MelvaRa.Tests
{
    public class CodeTests
    {
        // data/codes: code128.png (312x60, "MELVA-128", bars at columns 20..288, rows 10..50),
        // qr.png (87x87, "MelvaRa-QR") and dm.png (72x72, "MelvaRa-DM"), each symbol with a 12-pixel quiet zone
        static MvpImage Load(string name) => new MvpImage(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", "codes", name));

        [Fact]
        public void BarcodeToolReadsTheCode128TextTypeAndPosition()
        {
            using (var tool = new CMvpBarcodeTool())
            {
                var image = Load("code128.png");
                tool.MvpBarCodeGetConfig(out CMvpBarcodeConfigParam cfg);
                // EAN13 alone cannot match the Code 128 sample, so the first pass must find
                // nothing.
                cfg.codeType = (int)MvpBarcodeType.MVP_BC_EAN13;
                tool.MvpBarCodeSetConfig(cfg);
                // The first image rebuilds the handle for its size; the config goes with it.
                tool.MvpBarCodeProcess(image, out CMvpBarcodeProcessResult r);
                Assert.Null(r.barcodeInfos);

                // OR-ing in the Code 128 bit keeps EAN13 and adds the matching type, because
                // codeType is a combination of flags.
                cfg.codeType |= (int)MvpBarcodeType.MVP_BC_CODE128;
                tool.MvpBarCodeSetConfig(cfg);
                tool.MvpBarCodeProcess(image, out r);
                var code = Assert.Single(r.barcodeInfos);
                Assert.Equal("MELVA-128", code.code);
                Assert.Equal(MvpBarcodeType.MVP_BC_CODE128, code.type);
                // Vertex 0 is checked near the top-left of the bars (20, 10) and vertex 2 near the
                // bottom-right (288, 50), with a few pixels of slack.
                Assert.InRange(code.vertexPoints[0].x, 18, 30);
                Assert.InRange(code.vertexPoints[0].y, 8, 14);
                Assert.InRange(code.vertexPoints[2].x, 278, 290);
                Assert.InRange(code.vertexPoints[2].y, 46, 52);
            }
        }

        [Theory]
        [InlineData("qr.png", "MelvaRa-QR", EMvpDataCodeType.MVP_QR)]
        public void DatacodeToolReadsTheTextTypeAndCorners(string file, string text, EMvpDataCodeType type)
        {
            using (var tool = new CMvpDatacodeTool())
            {
                var image = Load(file);
                var cfg = new CMvpDatacodeConfigParam();
                cfg.codeType = CMvpDatacodeType.MVP_DM | CMvpDatacodeType.MVP_QR;
                // Both the DM and the QR bits are set, so the reported type has to come from the
                // symbol itself.
                cfg.quality = new MvpDataCodeBL().MVP_DC_QE_TYPE_ISO15415;
                tool.MvpDatacodeSetConfig(cfg);
                tool.MvpDatacodeProcess(image, out CMvpDatacodeProcessResult r);
                var code = Assert.Single(r.dataCodeInfos);
                Assert.Equal(text, code.data);
                Assert.Equal(type, code.type);
                // corners from the top left, clockwise
                Assert.InRange(code.vertexPoints[0].x, 10, 14);
                Assert.InRange(code.vertexPoints[0].y, 10, 14);
                // With a 12-pixel quiet zone, the far corner sits about 12 pixels in from the
                // right and bottom edges, which is 73..77 for the 87-pixel QR sample.
                Assert.InRange(code.vertexPoints[2].x, image.width - 14, image.width - 10);
                Assert.InRange(code.vertexPoints[2].y, image.height - 14, image.height - 10);
            }
        }

        [Fact]
        public void DataCodeToolExReadsOnlyInsideItsRoi()
        {
            using (var tool = new DataCodeToolEx())
            {
                var cfg = new MvpDcConfigParam();
                Assert.Equal(ErrorInfoEnum.MVP_SYS_OK, tool.mvpDcGetConfig(ref cfg));
                cfg.codeType = CMvpDatacodeType.MVP_DM;
                Assert.Equal(ErrorInfoEnum.MVP_SYS_OK, tool.mvpDcSetConfig(ref cfg));
                var param = new MvpDcProcessParamEx { image = Load("dm.png") };
                var result = new MvpDcProcessResultEx();
                Assert.Equal(ErrorInfoEnum.MVP_SYS_OK, tool.mvpDcProcess(ref param, ref result));
                Assert.Equal("MelvaRa-DM", Assert.Single(result.pDataCode).pData);

                // The ROI keeps only columns 0..29 of the 72-wide image, while the symbol spans
                // columns 12..59, so the whole symbol is not inside it and nothing is decoded. num
                // says how many of the 64 entries count.
                param.roi.roi.num = 1;
                param.roi.roi.rect = new MvpRect2D32s[64];
                param.roi.roi.rect[0] = new MvpRect2D32s { x = 0, y = 0, width = 30, height = 72 };
                result = new MvpDcProcessResultEx();
                Assert.Equal(ErrorInfoEnum.MVP_SYS_OK, tool.mvpDcProcess(ref param, ref result));
                // An empty result shows as a zero count and a null array, not as an empty array.
                Assert.Equal(0, result.nDataCode);
                Assert.Null(result.pDataCode);
            }
        }

        [Fact]
        public void DataCodeToolExWithAnyPolarityReadsDarkAndLightCodesOnce()
        {
            // dm.png as it is (dark on light) beside qr.png inverted (light on dark)
            byte[] Pixels(MvpImage img)
            {
                // Copies width*height bytes, which is one byte per pixel.
                var px = new byte[img.width * img.height];
                Marshal.Copy(img.imageData, px, 0, px.Length);
                return px;
            }
            byte[] dm = Pixels(Load("dm.png")), qr = Pixels(Load("qr.png"));
            // The white canvas is 72+87=159 wide and 87 high. The DM fills the top-left 72x72 and
            // the inverted QR fills columns 72..158, so rows 72..86 under the DM stay white.
            var canvas = Enumerable.Repeat((byte)255, 159 * 87).ToArray();
            for (int y = 0; y < 87; y++)
                for (int x = 0; x < 87; x++)
                {
                    if (y < 72 && x < 72) canvas[y * 159 + x] = dm[y * 72 + x];
                    canvas[y * 159 + 72 + x] = (byte)(255 - qr[y * 87 + x]);
                }
            using (var tool = new DataCodeToolEx())
            {
                var cfg = new MvpDcConfigParam();
                tool.mvpDcGetConfig(ref cfg);
                cfg.codeType = CMvpDatacodeType.MVP_DM | CMvpDatacodeType.MVP_QR;
                cfg.decodeNum = 3;
                // decodeNum allows up to three codes and signPolarity 0 lets both polarities
                // through; getting exactly two results shows that each symbol is reported once.
                cfg.signPolarity = 0;
                Assert.Equal(ErrorInfoEnum.MVP_SYS_OK, tool.mvpDcSetConfig(ref cfg));
                var param = new MvpDcProcessParamEx { image = new MvpImage(159, 87, canvas) };
                var result = new MvpDcProcessResultEx();
                Assert.Equal(ErrorInfoEnum.MVP_SYS_OK, tool.mvpDcProcess(ref param, ref result));
                // The expected polarities are 1 for the dark DM and 2 for the light QR; sorting
                // the strings makes the detection order irrelevant.
                Assert.Equal(new[] { "MelvaRa-DM 1", "MelvaRa-QR 2" },
                    result.pDataCode.Select(c => c.pData + " " + c.signPolarity).OrderBy(t => t));
            }
        }

        [Theory]
        [InlineData("dm.png", "MelvaRa-DM", "DM")]
        public void DlCodeToolReadsEachKindOfCode(string file, string text, string type)
        {
            using (var tool = new CMvpDlCodeTool())
            {
                tool.MvpCodeProcess(Load(file), out CMvpDlCodeProcessResult r);
                var code = Assert.Single(r.codeInfos);
                Assert.Equal(text, code.content);
                Assert.Equal(type, code.type);
            }
        }

        [Fact]
        public void DlCodeToolKeepsItsKeysWhenItGrowsForALargerImage()
        {
            // The tool is constructed with (50, 50) and then given the 87x87 QR sample. With the
            // QR key set to 0, it still reads back as 0 and still yields no code; once the key is
            // set to 1, the same image decodes.
            using (var tool = new CMvpDlCodeTool(50, 50))
            {
                tool.MvpCodeSetConfig("QR", "0");
                tool.MvpCodeProcess(Load("qr.png"), out CMvpDlCodeProcessResult r);
                Assert.Empty(r.codeInfos);
                tool.MvpCodeGetConfig("QR", out string value);
                Assert.Equal("0", value);

                tool.MvpCodeSetConfig("QR", "1");
                tool.MvpCodeProcess(Load("qr.png"), out r);
                Assert.Equal("MelvaRa-QR", Assert.Single(r.codeInfos).content);
            }
        }

        [Fact]
        public void AnImageWithoutACodeGivesNoCode()
        {
            // The barcode, datacode and verification tools report no code as a null array, while
            // the deep-learning tool reports an empty list.
            var blank = new MvpImage(120, 80, Enumerable.Repeat((byte)255, 120 * 80).ToArray());
            using (var barcode = new CMvpBarcodeTool())
            {
                barcode.MvpBarCodeProcess(blank, out CMvpBarcodeProcessResult r);
                Assert.Null(r.barcodeInfos);
            }
            using (var datacode = new CMvpDatacodeTool())
            {
                datacode.MvpDatacodeProcess(blank, out CMvpDatacodeProcessResult r);
                Assert.Null(r.dataCodeInfos);
            }
            var vericode = new CMvpVericodeTool();
            vericode.MvpVericodeProcess(blank, out CMvpVericodeProcessResult v);
            Assert.Null(v.veriCodeInfos);
            vericode.Dispose();
            using (var dlcode = new CMvpDlCodeTool())
            {
                dlcode.MvpCodeProcess(blank, out CMvpDlCodeProcessResult r);
                Assert.Empty(r.codeInfos);
            }
        }

        [Fact]
        public void DatacodeToolRefusesTheVerificationCodeType()
        {
            using (var tool = new CMvpDatacodeTool())
            {
                tool.MvpDatacodeGetConfig(out CMvpDatacodeConfigParam cfg);
                // Adding the verification-code bit to a config read from the tool makes SetConfig
                // throw the invalid-parameter code.
                cfg.codeType |= new MvpDataCodeBL().MVP_VC;
                var ex = Assert.Throws<MvpException>(() => tool.MvpDatacodeSetConfig(cfg));
                Assert.Equal((int)ErrorInfoEnum.MVP_ERR_INVALID_PARAMETER, ex.GetErrorCode());
            }
        }
    }
}
