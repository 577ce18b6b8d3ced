/*
 * Runs the deep-learning model and tool wrappers, and SmartPredictTool, from model load to
 * release. ModelFile writes a 100-byte model into the temp folder, and with it each run reports no
 * model info, objects, detections or labels. Processing uses a gray image larger than the handle,
 * so the handle has to be rebuilt before results, JSON, features and model info can be read. Two
 * tests cover failure: a missing model file, and a rebuild that cannot read the model again and so
 * keeps the old handle and its config.
 */
using System.IO;
using MelvaRa.Common;
using MelvaRa.Common.Params;
using MelvaRa.SmartPredict;
using MelvaRa.SmartPredict.Params;
using Xunit;

namespace MelvaRa.Tests
{
    public class SmartPredictTests
    {
        /// <summary>A model file of 100 bytes; the stand-in keeps it as given and reads no task from it.</summary>
        static string ModelFile()
        {
            // The path is fixed, so each call rewrites the same file, which WriteAllBytes replaces
            // whole.
            string path = Path.Combine(Path.GetTempPath(), "melvara_smartpredict_model.bin");
            var bytes = new byte[100];
            for (int i = 0; i < bytes.Length; i++) bytes[i] = (byte)i;
            File.WriteAllBytes(path, bytes);
            return path;
        }

        /// <summary>
        /// A single-channel 8-bit image of the given size; its pixel values play no part in the
        /// assertions.
        /// </summary>
        static MvpImage Gray(int w, int h) => new MvpImage(w, h, EMvpImgDataType.MVP_IMGDTP_U8, 1);

        [Fact]
        public void DlModelAndToolRunFromLoadToRelease()
        {
            using (var model = new CMvpDlModel(ModelFile()))
            using (var tool = new CMvpDlTool())
            using (var img = Gray(256, 64))
            {
                // Length reports the model's size in bytes, which is the 100 bytes of the file.
                Assert.Equal(100, model.Length);
                model.MvpDlGetModelInfo(out CMvpDlModelsInfo info);
                Assert.Empty(info.modelsInfo);
                model.MvpDlGetConfig(out CMvpDlConfigParam cfg);
                cfg.acceptThreshold = 70;
                model.MvpDlSetConfig(cfg);
                model.MvpDlGetConfig(out cfg);
                // Reading 70 back shows that MvpDlSetConfig stored the value in the model, not
                // only in the local copy.
                Assert.Equal(70, cfg.acceptThreshold);

                // larger than the default handle size: the handle is reset first
                tool.MvpDlProcess(model, img, out CMvpDlProcessResult result);
                Assert.Empty(result.ObjPropertyS);
                // MvpDlResult2Json takes no result argument, so it depends on MvpDlProcess having
                // run on the same tool first.
                tool.MvpDlResult2Json(out string json);
                tool.MvpDlUntieJsonGetBasicInfo(json, out MvpJsonString basic);
                // The basic info in the JSON carries the 256-pixel width of the processed image.
                Assert.Equal(256, basic.imageWidth);
                tool.MvpDlUntieJsonDetect(json, out MvpJsonDetect[] detect);
                Assert.Empty(detect);
                tool.MvpDlGetLabelName(out string[] names);
                Assert.Empty(names);
            }
        }

        [Fact]
        public void SmartPredictToolRunsFromLoadToReleaseAndKeepsItsModelWhenRebuilt()
        {
            // The handle is sized 16 x 16 with one channel; the 32 x 24 image below exceeds it in
            // both directions.
            using (var tool = new SmartPredictTool(16, 16, 1))
            using (var img = Gray(32, 24))
            {
                int len = tool.mvpSmartPredictReadModel(ModelFile());
                Assert.Equal(100, len);
                Assert.Equal(ErrorInfoEnum.OK, tool.mvpSmartPredictGetConfig(out MvpSmartPredictConfigParam cfg));
                // The length returned by mvpSmartPredictReadModel, here 100, goes into the config
                // as the model length.
                cfg.modelLen = len;
                Assert.Equal(ErrorInfoEnum.OK, tool.mvpSmartPredictSetConfig(cfg));

                // larger than the handle: the handle is rebuilt with the model read again
                var param = new MvpSmartPredictProcessParamEx { img = img };
                Assert.Equal(ErrorInfoEnum.OK, tool.mvpSmartPredictProcess(param, out MvpSmartPredictProcessResultEx result));
                Assert.Equal(0, result.numObject);
                Assert.Empty(result.ObjPropertyS);
                var feature = new MvpSmartPredictExtractFeatureParamEx { img = img, featureVal = "f" };
                // The parameter is passed by ref so the tool can write its feature output back
                // into it.
                Assert.Equal(ErrorInfoEnum.OK, tool.mvpSmartPredictExtractFeature(ref feature));

                // the model read for the new handle stays loaded
                Assert.Equal(ErrorInfoEnum.OK, tool.mvpSmartPredictGetModelInfo(out MvpSmartPredictModelsInfoEx info));
                Assert.Empty(info.modelsInfo);
                // The model is freed explicitly before Dispose releases the tool.
                Assert.Equal(ErrorInfoEnum.OK, tool.mvpSmartPredictFreeModel());
            }
        }

        [Fact]
        public void MissingModelFileIsReported()
        {
            var e = Assert.Throws<MvpException>(() => new CMvpDlModel("no_such_model.bin"));
            // CMvpDlModel throws on a missing file, while SmartPredictTool below returns the error
            // code instead.
            Assert.Equal((int)ErrorInfoEnum.MVP_ERR_INPUT_CONTROL_VALUE, e.GetErrorCode());
            using (var tool = new SmartPredictTool())
            {
                Assert.Equal((int)ErrorInfoEnum.MVP_SMARTDLXPRED_OPEN_MODEL_FAILED, tool.mvpSmartPredictReadModel("no_such_model.bin"));
                // With no model loaded, reading the model info fails.
                Assert.NotEqual(ErrorInfoEnum.OK, tool.mvpSmartPredictGetModelInfo(out MvpSmartPredictModelsInfoEx info));
            }
        }

        [Fact]
        public void FailedRebuildKeepsTheOldHandleAndItsConfig()
        {
            // A separate copy is used so that deleting it leaves the shared model file untouched.
            string path = Path.Combine(Path.GetTempPath(), "melvara_smartpredict_gone.bin");
            File.Copy(ModelFile(), path, true);
            using (var tool = new SmartPredictTool(16, 16, 1))
            using (var img = Gray(32, 24))
            {
                tool.mvpSmartPredictReadModel(path);
                tool.mvpSmartPredictGetConfig(out MvpSmartPredictConfigParam cfg);
                cfg.acceptThreshold = 80;
                tool.mvpSmartPredictSetConfig(cfg);
                // Deleting the file after loading means the model can still be used, but it can no
                // longer be read again.
                File.Delete(path);

                // the model can't be read again for the larger image
                var param = new MvpSmartPredictProcessParamEx { img = img };
                Assert.Equal(ErrorInfoEnum.MVP_SMARTDLXPRED_OPEN_MODEL_FAILED, tool.mvpSmartPredictProcess(param, out MvpSmartPredictProcessResultEx result));
                Assert.Equal(ErrorInfoEnum.OK, tool.mvpSmartPredictGetConfig(out cfg));
                // The threshold of 80 set before the failed rebuild is still in place, so the old
                // handle was kept.
                Assert.Equal(80, cfg.acceptThreshold);
            }
        }
    }
}
