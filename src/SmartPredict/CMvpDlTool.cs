/*
 * Runs a native smart-prediction library on images and turns its results into managed objects,
 * with helpers for training, deployment, feature models, label colors and names, extra defect
 * results and JSON parsing. MvpDlProcess binds the caller's model as the current one, widens the
 * native process handle when an image exceeds the stored size, copies the image struct to
 * unmanaged memory and calls the native process. It then copies the index image, objects and their
 * shapes into a CMvpDlProcessResult. Most other methods act on internalProcessModel.processHandle,
 * so they use whichever model the latest MvpDlProcess call bound, or the default CMvpDlModel
 * created with the tool. The unmanaged image buffer is kept between calls and freed on the next
 * process call or in Dispose.
 */
using MelvaRa.Common;
using MelvaRa.Common.Params;
using MelvaRa.ImageRoi.Params;
using MelvaRa.SmartPredict;
using MelvaRa.SmartPredict.Params;
using MelvaRa.ToolInterface;
using MelvaRa.ToolInterface.Params;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading.Tasks;

namespace MelvaRa.SmartPredict
{
    /// <summary>
    /// Owns one current model binding and one unmanaged image buffer, and releases both in Dispose,
    /// which the finalizer also calls.
    /// </summary>
    public class CMvpDlTool: IDisposable
    {
        /// <summary>
        /// Compared by reference in MvpDlProcess and replaced when a different instance is passed.
        /// Its processHandle is the handle used by the feature-model, train, color, JSON,
        /// extra-result and label-name methods.
        /// </summary>
        internal CMvpDlModel internalProcessModel = new CMvpDlModel();
        /// <summary>
        /// Unmanaged copy of the last image struct handed to the native process. It stays allocated
        /// until the next MvpDlProcess call or Dispose frees it.
        /// </summary>
        private nint imgPtr = IntPtr.Zero;
        /// <summary>
        /// Serializes the handle resize, buffer replacement and native process call inside
        /// MvpDlProcess. No other method takes this lock.
        /// </summary>
        private object internalLockObject = new object();

        public CMvpDlTool()
        {
            // MvpOperatorSet.isJsonInit is a flag shared by all tools. It is set right after the
            // background task starts, not when the task ends, and the task is never awaited.
            if(MvpOperatorSet.isJsonInit == false)
            {
                var task=Task.Run(() => mvpJsonInit());
                MvpOperatorSet.isJsonInit=true;
            }
          
        }

        public void MvpDlProcess(CMvpDlModel processModel, MvpImage processImage, out CMvpDlProcessResult result)
        {
            // On a model switch, the old model is unmarked and disposed only if its
            // isDisposeOutSide flag is set. The new model is then marked as used by the tool.
            if (internalProcessModel != processModel)
            {
                internalProcessModel.isUsingByDlTool = false;

                if (internalProcessModel.isDisposeOutSide)
                {
                    internalProcessModel.Dispose();
                }

                internalProcessModel = (CMvpDlModel)processModel;
                processModel.isUsingByDlTool = true;
            }

            // Both checks only report through MvpAPI.ErrorMessage. Processing goes on to the lock
            // only if that call returns.
            if (processModel.Length <= 0 || processModel.handle == IntPtr.Zero)
            {
                MvpAPI.ErrorMessage(ErrorInfoEnum.MVP_SMARTDLXPRED_ERR_MODEL_INVALID);
            }
            if (processImage.width <=0 || processImage.height <= 0)
            {
                MvpAPI.ErrorMessage(ErrorInfoEnum.MVP_ERR_INPUT_CONTROL_VALUE);
            }
            lock (internalLockObject)
            {
                if ((processImage.width > internalProcessModel.processHandleWidth) || (processImage.height > internalProcessModel.processHandleHeight) || (processImage.channel > internalProcessModel.processHandleChannel))
                {// 当新图像的最大宽高大于原来设置的宽高时，需要重置句柄参数 
                    MvpSmartPredictChannelParam mvpsmartpredictChannelParam = new MvpSmartPredictChannelParam();
                    mvpsmartpredictChannelParam.width = (int)processImage.width;
                    mvpsmartpredictChannelParam.height = (int)processImage.height;
                    mvpsmartpredictChannelParam.channel = (int)processImage.channel;
                    int check = SmartPredictApi.mvpSmartPredictResetHandle(internalProcessModel.processHandle, ref mvpsmartpredictChannelParam);
                    MvpAPI.ErrorMessage(check);

                    // The stored size is the size of the last image that triggered a reset, so it
                    // can shrink in one dimension. For example, a handle at 1024x768x1 given a
                    // 2048x512x1 image resets to 2048x512x1, and a later 1024x768 image resets
                    // again because 768 > 512.
                    internalProcessModel.processHandleWidth = processImage.width;
                    internalProcessModel.processHandleHeight = processImage.height;
                    internalProcessModel.processHandleChannel = processImage.channel;
                }

                // Mono or single-channel images are passed through as they are. Planar images are
                // converted to mono into processImage.domainImg. Any other format leaves tempImage
                // as a default-constructed struct.
                MvpImageStruct tempImage = new MvpImageStruct();
                if (processImage.PixelFormat == EMvpImgPixelFormat.MVP_IMGPF_MONO || processImage.channel == 1)
                {
                    tempImage = processImage.GetImageStruct();
                }
                else if (processImage.PixelFormat == EMvpImgPixelFormat.MVP_IMGPF_PLANAR)
                {
                    if (processImage.domainImg.channel == 0)
                    {
                        // domainImg is created only while its channel count is 0. After that it is
                        // reused as the conversion target on every call.
                        var ret = ToolInterfaceApi.mvpCreateEmptyImage(ref processImage.domainImg);
                        MvpAPI.ErrorMessage(ret);
                    }
                    MvpImageStruct mvpIn = processImage.GetImageStruct();

                    var check = ToolInterfaceApi.mvpConvertImagePixelFormat(ref mvpIn, ref processImage.domainImg, (int)EMvpImgPixelFormat.MVP_IMGPF_MONO);
                    MvpAPI.ErrorMessage(check);

                    tempImage = processImage.domainImg;
                }
                // The old buffer is released before a new one is marshalled, so only one image
                // copy is allocated per tool at a time.
                if (imgPtr != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(imgPtr);
                }
                imgPtr = MarshalTool.MarshalStructureToPtr(tempImage);
                // pGraph and reserved are allocated at fixed lengths of 64 and 30. maskRoi is a
                // zero pointer.
                MvpSmartPredictProcessParam param = new MvpSmartPredictProcessParam()
                {
                    img = imgPtr,
                    pGraph = new IntPtr[64],
                    maskRoi = IntPtr.Zero,
                    reserved = new int[30],
                };
                var check1 = SmartPredictApi.mvpSmartPredictProcess(internalProcessModel.processHandle, ref param, out MvpSmartPredictProcessResult result1);
                MvpAPI.ErrorMessage(check1);

                // The result object is always created, but it is filled only when the native
                // status is OK. Otherwise its members stay at their defaults.
                result = new CMvpDlProcessResult();
                if (check1 == (int)ErrorInfoEnum.OK)
                {
                    result.indexImg = new MvpImage();
                    if (result1.pIndexImg != IntPtr.Zero)
                    {
                        // The index image is copied out of the native struct into a managed
                        // MvpImage, and isDispose is set true on the wrapper.
                        MvpImageStruct indexImage = (MvpImageStruct)Marshal.PtrToStructure(result1.pIndexImg, typeof(MvpImageStruct));
                        result.indexImg.Update(indexImage);
                        result.indexImg.isDispose = true;
                    }

                    // Reads numObject consecutive property structs from pObjProp. The loop indexes
                    // that list with the same count.
                    var objPropertyS = MarshalTool.MarshalPtrToStructArray<MvpSmartPredictObjProperty>(result1.pObjProp, result1.numObject);
                    var objPropertyList = new List<CMvpDlObjProperty>();
                    for (int i = 0; i < result1.numObject; i++)
                    {
                        CMvpDlObjProperty CMvpP = new CMvpDlObjProperty();
                        CMvpP.status = (EMvpDlBinaryStatus)objPropertyS[i].status;
                        CMvpP.score = objPropertyS[i].score;
                        CMvpP.objId = objPropertyS[i].objId;
                        CMvpP.fatherId = objPropertyS[i].fatherId;
                        CMvpP.objCode = objPropertyS[i].objCode;
                        // The fixed content byte buffer is decoded with the system default
                        // encoding and cut at the first NUL character.
                        var tempstring = Encoding.Default.GetString(objPropertyS[i].content);
                        tempstring = tempstring.Substring(0, tempstring.IndexOf('\0'));
                        CMvpP.content = tempstring;

                        // The native type code selects which single member of graph is filled. The
                        // others stay null, and an unlisted type leaves graph empty.
                        CMvpP.graphType = (EMvpGraphType)objPropertyS[i].pGraph.type;
                        CMvpP.graph = new CMvpGraphObj();
                        switch (CMvpP.graphType)
                        {
                            case EMvpGraphType.MVP_GRAPH_RECT:
                                CMvpP.graph.rect = new CMvpRectangle();
                                var rect = MarshalTool.MarshalPtrToStruct<MvpRectangle>(objPropertyS[i].pGraph.graph);
                                CMvpP.graph.rect.cx = rect.cx;
                                CMvpP.graph.rect.cy = rect.cy;
                                CMvpP.graph.rect.lx = rect.lx;
                                CMvpP.graph.rect.ly = rect.ly;
                                CMvpP.graph.rect.ra = rect.ra;
                                CMvpP.graph.rect.ska = rect.ska;
                                break;
                            case EMvpGraphType.MVP_GRAPH_POLYGON:
                                CMvpP.graph.polygon = new CMvpPolygon();
                                CMvpP.graph.polygon.pts = new List<CMvpPoint>();
                                var polygon = MarshalTool.MarshalPtrToStruct<MvpPolygon>(objPropertyS[i].pGraph.graph);
                                // Copies polygon.num points from the native polygon. Example: num
                                // 3 yields a pts list of three CMvpPoint entries in native order.
                                for (int j = 0; j < polygon.num; j++)
                                {
                                    CMvpPoint CMvpPoints = new CMvpPoint();
                                    CMvpPoints.x = polygon.pts[j].x;
                                    CMvpPoints.y = polygon.pts[j].y;

                                    CMvpP.graph.polygon.pts.Add(CMvpPoints);
                                }
                                break;
                            case EMvpGraphType.MVP_GRAPH_CIRCLE:
                                CMvpP.graph.circle = new CMvpCircle();
                                var circle = MarshalTool.MarshalPtrToStruct<MvpCircle>(objPropertyS[i].pGraph.graph);
                                CMvpP.graph.circle.cx = circle.cx;
                                CMvpP.graph.circle.cy = circle.cy;
                                CMvpP.graph.circle.radius = circle.radius;
                                break;
                            case EMvpGraphType.MVP_GRAPH_ELLIPSE:
                                CMvpP.graph.ellipse = new CMvpEllipse();
                                var ellipse = MarshalTool.MarshalPtrToStruct<MvpEllipse>(objPropertyS[i].pGraph.graph);
                                CMvpP.graph.ellipse.cx = ellipse.cx;
                                CMvpP.graph.ellipse.cy = ellipse.cy;
                                CMvpP.graph.ellipse.rx = ellipse.rx;
                                CMvpP.graph.ellipse.ry = ellipse.ry;
                                CMvpP.graph.ellipse.ra = ellipse.ra;
                                CMvpP.graph.ellipse.ska = ellipse.ska;
                                break;
                            case EMvpGraphType.MVP_GRAPH_ANNULUS:
                                CMvpP.graph.annulusSection = new CMvpAnnulusSection();
                                var annulusSection = MarshalTool.MarshalPtrToStruct<MvpAnnulusSection>(objPropertyS[i].pGraph.graph);
                                CMvpP.graph.annulusSection.cx = annulusSection.cx;
                                CMvpP.graph.annulusSection.cy = annulusSection.cy;
                                CMvpP.graph.annulusSection.innerR = annulusSection.innerR;
                                CMvpP.graph.annulusSection.outerR = annulusSection.outerR;
                                CMvpP.graph.annulusSection.startAngle = annulusSection.startAngle;
                                CMvpP.graph.annulusSection.endAngle = annulusSection.endAngle;
                                break;
                            default:
                                break;
                        }
                        objPropertyList.Add(CMvpP);
                    }
                    result.ObjPropertyS = objPropertyList;
                    result.resultType = (EMvpDlResultType)result1.resultType;
                }
            }
        }

        /// <summary>
        /// Reads the native version string byte by byte up to the first zero byte, then decodes the
        /// collected bytes as UTF-8. For example, bytes 0x31 0x2E 0x30 0x00 give "1.0".
        /// </summary>
        public void MvpDltGetVersion(out string version)
        {
            IntPtr pStr = IntPtr.Zero;
            var result=SmartPredictApi.mvpSmartPredictGetVersion(ref pStr);
            MvpAPI.ErrorMessage(result);
            int i = 0;
            List<Byte> templist = new List<byte>();
            while (true)
            {
                byte readbyte = Marshal.ReadByte(pStr, i);
                if (readbyte != 0)
                {
                    templist.Add(readbyte);
                    i++;
                    continue;
                }
                else
                {
                    break;
                }
            }
            version = Encoding.UTF8.GetString(templist.ToArray(), 0, templist.ToArray().Count());
        }

        /// <summary>
        /// Loads a feature model file into the current model's process handle.
        /// </summary>
        public void MvpDlReadFeatureModel(string featureModelPath)
        {
            var check = SmartPredictApi.mvpSmartPredictReadFeatureModel(internalProcessModel.processHandle, featureModelPath);
            MvpAPI.ErrorMessage(check);
        }

        /// <summary>
        /// Works only on the two file paths and does not use any handle, so it does not depend on a
        /// bound model.
        /// </summary>
        public void MvpDlDeployModel(string srcModelPath,string dstModelPath)
        {
            var check1 = SmartPredictApi.mvpSmartPredictDeployModel(srcModelPath, dstModelPath);
            MvpAPI.ErrorMessage(check1);
        }

        /// <summary>
        /// Trains against the given feature model path using the current model's process handle.
        /// </summary>
        public void MvpDlTrain(string featureModelPath)
        {
            var check1 = SmartPredictApi.mvpSmartPredictTrain(internalProcessModel.processHandle,featureModelPath);
            MvpAPI.ErrorMessage(check1);
        }

        /// <summary>
        /// Writes the current handle's feature model to the given path.
        /// </summary>
        public void MvpDlWriteFeatureModel(string featureModelPath)
        {
            var check1 = SmartPredictApi.mvpSmartPredictWriteFeatureModel(internalProcessModel.processHandle, featureModelPath);
            MvpAPI.ErrorMessage(check1);
        }

        /// <summary>
        /// Converts the rectangle's fields to float, marshals them into a temporary unmanaged
        /// MvpRectangle and lets the native call fill four corner points, which are copied into new
        /// CMvpPoint objects.
        /// </summary>
        public void MvpDlRectangleVertex(CMvpRectangle rect, out CMvpPoint[] vertexPts)
        {
            var pts = new MvpPoint[4] { new MvpPoint(), new MvpPoint(), new MvpPoint(), new MvpPoint() };
            var t = MarshalTool.MarshalStructureToPtr(
                new MvpRectangle()
                {
                    cx = (float)rect.cx,
                    cy = (float)rect.cy,
                    lx = (float)rect.lx,
                    ly = (float)rect.ly,
                    ska = (float)rect.ska,
                    ra = (float)rect.ra
                }
                );
            MarshalTool.MarshalStructArrayToPtr(pts, pts.Length);
            // The first element of pts is passed by reference, and the native call writes the
            // vertices into pts. The temporary rectangle memory is freed immediately afterwards.
            var check = SmartPredictApi.mvpSmartPredictGetRectangleVertex(t, ref pts[0]);
            Marshal.FreeHGlobal(t);
            vertexPts = new CMvpPoint[] { new CMvpPoint(), new CMvpPoint(), new CMvpPoint(), new CMvpPoint() };
            for (int i = 0; i < 4; i++)
            {
                vertexPts[i].x = pts[i].x;
                vertexPts[i].y = pts[i].y;
            }
        }

        /// <summary>
        /// Reads num MvpColor structs from the native pointer only when the status is OK. Otherwise
        /// an empty list is returned.
        /// </summary>
        public void MvpDlGetLabelColor(int num, out List<MvpColor> color)
        {
            color = new List<MvpColor>();
            IntPtr tempColor = IntPtr.Zero;
            var check = SmartPredictApi.mvpSmartPredictGetLabelColor(internalProcessModel.processHandle, num, ref tempColor);
            MvpAPI.ErrorMessage(check);
            if (check == (int)ErrorInfoEnum.OK)
            {
                List<MvpColor> colorList = MarshalTool.MarshalPtrToStructArray<MvpColor>(tempColor, num);
                color.AddRange(colorList);
            }
        }

        /// <summary>
        /// Fetches the current handle's segmentation color image and wraps it in a new MvpImage
        /// with isDispose set true.
        /// </summary>
        public void MvpDlGetSegmentColorImg(out MvpImage segImage)
        {
            segImage = new MvpImage();
            var check = SmartPredictApi.mvpSmartPredictGetSegmentColorImg(internalProcessModel.processHandle, out var tempImg);
            MvpAPI.ErrorMessage(check);

            segImage.Update(tempImg);
            segImage.isDispose = true;
            GC.KeepAlive(segImage);
        }
       
        /// <summary>
        /// The native call returns a pointer to a JSON string, which is decoded as UTF-8.
        /// </summary>
        public void MvpDlResult2Json(out string jsonString)
        {
            jsonString = "";
            IntPtr outJson = IntPtr.Zero;
            var result = SmartPredictApi.mvpSmartPredictResult2Json(internalProcessModel.processHandle, out outJson);
            MvpAPI.ErrorMessage(result);
            jsonString = MarshalTool.PtrToStringUtf8(outJson);
        }

        /// <summary>
        /// CreateText overwrites any existing file at path and writes the string followed by a line
        /// terminator.
        /// </summary>
        public void MvpDlSaveJson(string jsonString,string path)
        {
            var file = System.IO.File.CreateText(path);
            file.WriteLine(jsonString);
            file.Close();
        }

        /// <summary>
        /// A null or empty input returns a default MvpJsonString instead of deserializing.
        /// </summary>
        public void MvpDlUntieJsonGetBasicInfo(string jsonString,out MvpJsonString json)
        {
            json = new MvpJsonString();
            if (jsonString != null && !jsonString.Equals(""))
            {
                json = JsonConvert.DeserializeObject<MvpJsonString>(jsonString);

            }
        }

        /// <summary>
        /// Expects a "label number" count and a "labels" object whose keys run "label0" through
        /// "labelN-1". For example, a count of 2 deserializes labels.label0 and labels.label1. A
        /// null or empty string or a count of 0 gives an empty array.
        /// </summary>
        public void MvpDlUntieJsonSegment(string jsonString, out MvpJsonSegment[] jsonSegment)
        {
            jsonSegment = new MvpJsonSegment[0];
            if (jsonString != null && !jsonString.Equals(""))
            {
                JObject obj = JObject.Parse(jsonString);
                int outCount = int.Parse(obj["label number"].ToString());
                if (outCount != 0)
                {
                    var temp = new string[outCount];
                    jsonSegment = new MvpJsonSegment[outCount];
                    for (int i = 0; i < outCount; i++)
                    {
                        temp[i] = obj["labels"]["label" + i.ToString()].ToString();
                        jsonSegment[i] = JsonConvert.DeserializeObject<MvpJsonSegment>(temp[i]);
                    }
                }
           }
        }

        /// <summary>
        /// Same layout as MvpDlUntieJsonSegment: the "label number" count drives reading
        /// labels.label0 to labelN-1, deserialized as detection entries.
        /// </summary>
        public void MvpDlUntieJsonDetect(string jsonString, out MvpJsonDetect[] jsonDetect)
        {
            jsonDetect = new MvpJsonDetect[0];
            if (jsonString != null && !jsonString.Equals(""))
            {
                JObject obj = JObject.Parse(jsonString);
                int outCount = int.Parse(obj["label number"].ToString());
                if (outCount != 0)
                {
                    var temp = new string[outCount];
                    jsonDetect = new MvpJsonDetect[outCount];
                    for (int i = 0; i < outCount; i++)
                    {
                        temp[i] = obj["labels"]["label" + i.ToString()].ToString();
                        jsonDetect[i] = JsonConvert.DeserializeObject<MvpJsonDetect>(temp[i]);
                    }
                }
            }
        }

        /// <summary>
        /// Same layout as the other two parsers, deserializing each labels.labelI entry as a
        /// classification entry.
        /// </summary>
        public void MvpDlUntieJsonClassify(string jsonString, out MvpJsonClassify[] jsonClassify)
        {
            jsonClassify = new MvpJsonClassify[0];
            if (jsonString != null && !jsonString.Equals(""))
            {
                JObject obj = JObject.Parse(jsonString);
                int outCount = int.Parse(obj["label number"].ToString());
                if (outCount != 0)
                {
                    var temp = new string[outCount];
                    jsonClassify = new MvpJsonClassify[outCount];
                    for (int i = 0; i < outCount; i++)
                    {
                        temp[i] = obj["labels"]["label" + i.ToString()].ToString();
                        jsonClassify[i] = JsonConvert.DeserializeObject<MvpJsonClassify>(temp[i]);
                    }
                }
            }
        }
        

        /// <summary>
        /// Copies the source image struct to unmanaged memory and the numeric settings to floats,
        /// then calls the native extra-result function. The image copy is freed right after the
        /// call, and each returned defect is converted into a CMvpDlExternelResult.
        /// </summary>
        public void MvpDlGetExternelResult(CMvpDlExternelParam externelParam, out CMvpDlExternelResults externelRes)
        {
            MvpSmartPredictExternelParam param = new MvpSmartPredictExternelParam();
            param.reserve = new int[24];
            externelRes = new CMvpDlExternelResults();
            var image = externelParam.srcImg.GetImageStruct();
            param.srcImg = MarshalTool.MarshalStructureToPtr(image);
            param.mode = externelParam.mode;
            param.lrOffset = (float)externelParam.lrOffset;
            param.tbOffset = (float)externelParam.tbOffset;
            param.expandRatio = (float)externelParam.expandRatio;
            param.minArea = (float)externelParam.minArea;
            param.cropMinHeight = externelParam.cropMinHeight;
            param.cropMinWidth = externelParam.cropMinWidth;

            MvpSmartPredictExternelResults mvpSmartPredictExternelResults = new MvpSmartPredictExternelResults();
            var result = SmartPredictApi.mvpSmartPredictGetExternelResult(internalProcessModel.processHandle, ref param, out mvpSmartPredictExternelResults);
            MvpAPI.ErrorMessage(result);
            Marshal.FreeHGlobal(param.srcImg);

            // Reads defectNum consecutive defect structs. The loop below uses the same count.
            var defets = MarshalTool.MarshalPtrToStructArray<MvpSmartPredictExternelResult>(mvpSmartPredictExternelResults.defects, mvpSmartPredictExternelResults.defectNum);
            externelRes.defects = new List<CMvpDlExternelResult>();

            for (int i = 0; i < mvpSmartPredictExternelResults.defectNum; i++)
            {
                CMvpDlExternelResult CMvpDlExternelResult = new CMvpDlExternelResult();
                CMvpDlExternelResult.contours = new List<CMvpPoint>();
                CMvpDlExternelResult.contourNum = new List<int>();
                CMvpDlExternelResult.contoursType = new List<int>();

                CMvpDlExternelResult.clsIndex = defets[i].clsIndex;
                CMvpDlExternelResult.bbox = new CMvpRect();
                CMvpDlExternelResult.bbox.x1 = defets[i].bbox.x;
                CMvpDlExternelResult.bbox.y1 = defets[i].bbox.y;
                // The native box holds origin and size, and it is turned into inclusive corner
                // coordinates. For example, x 10 with width 5 gives x2 = 14.
                CMvpDlExternelResult.bbox.x2 = defets[i].bbox.x + defets[i].bbox.width - 1;
                CMvpDlExternelResult.bbox.y2 = defets[i].bbox.y + defets[i].bbox.height - 1;

                // Reads ptNum contour points as 16-bit point structs and copies each one into a
                // CMvpPoint.
                var temp1 = MarshalTool.MarshalPtrToStructArray<MvpPoint2D16s>(defets[i].contours, defets[i].ptNum);
                for (int j = 0; j < temp1.Count; j++)
                {
                    CMvpPoint CMvpPoints = new CMvpPoint();
                    CMvpPoints.x = temp1[j].x;
                    CMvpPoints.y = temp1[j].y;
                    CMvpDlExternelResult.contours.Add(CMvpPoints);
                }

                CMvpDlExternelResult.area = defets[i].area;
                CMvpDlExternelResult.len = defets[i].len;
                CMvpDlExternelResult.width = defets[i].width;
                CMvpDlExternelResult.minGray = defets[i].minGray;
                CMvpDlExternelResult.maxGray = defets[i].maxGray;
                CMvpDlExternelResult.meanGray = defets[i].meanGray;
                CMvpDlExternelResult.diffGray = defets[i].diffGray;
                // Each defect mask is copied from its native image struct into a new MvpImage
                // flagged isDispose.
                var tempImg = MarshalTool.MarshalPtrToStruct<MvpImageStruct>(defets[i].mask);
                CMvpDlExternelResult.mask = new MvpImage();
                CMvpDlExternelResult.mask.Update(tempImg);
                CMvpDlExternelResult.mask.isDispose = true;

                CMvpDlExternelResult.score = defets[i].score;
                // Both per-contour arrays are read with the same nContour length.
                CMvpDlExternelResult.contourNum = MarshalTool.MarshalPtrToStructArray<int>(defets[i].contourNum, defets[i].nContour);
                CMvpDlExternelResult.contoursType = MarshalTool.MarshalPtrToStructArray<int>(defets[i].contoursType, defets[i].nContour);
                externelRes.defects.Add(CMvpDlExternelResult);
            }
        }

        /// <summary>
        /// The native return value is both the status and the label count. A value of zero or less
        /// is reported through ErrorMessage, and a positive count reads that many string pointers,
        /// each decoded as an ANSI string.
        /// </summary>
        public void MvpDlGetLabelName(out string[] labelName)
        {
            labelName = new string[] {};
            IntPtr pLabelName = IntPtr.Zero;
            var getnamenum = SmartPredictApi.mvpSmartPredictGetLabelName(internalProcessModel.processHandle, out pLabelName);
            if (getnamenum <= 0)
            {
                MvpAPI.ErrorMessage(getnamenum);
            }
            IntPtr[] temp = MarshalTool.MarshalPtrToStructArray<IntPtr>(pLabelName, getnamenum).ToArray();
            if (getnamenum >= 0)
            {
                labelName = new string[getnamenum];
                for (int i = 0; i < getnamenum; i++)
                {
                    labelName[i] = Marshal.PtrToStringAnsi(temp[i]);
                }
            }
        }

        /// <summary>
        /// Deserializes a constant JSON literal and discards the result. Its only effect is running
        /// Json.NET deserialization once.
        /// </summary>
        private void mvpJsonInit()
        {
            string msg = "{ \"aa\":\"1\"}";
            MvpJsonInit mvpJsonInit = new MvpJsonInit();
            mvpJsonInit = JsonConvert.DeserializeObject<MvpJsonInit>(msg);
        }

        /// <summary>
        /// The finalizer runs the same release path as Dispose.
        /// </summary>
        ~CMvpDlTool()
        {
            Dispose();
        }

        /// <summary>
        /// Unbinds the current model and disposes it only when isDisposeOutSide is set. It then
        /// frees the image buffer and zeroes the pointer, so a second call skips the free.
        /// </summary>
        public void Dispose()
        {
            internalProcessModel.isUsingByDlTool = false;

            if (internalProcessModel.isDisposeOutSide)
            {
                internalProcessModel.Dispose();
            }
            if (imgPtr != IntPtr.Zero)
            { 
                Marshal.FreeHGlobal(imgPtr);
                imgPtr = IntPtr.Zero;
            }          
        }
    }
}
