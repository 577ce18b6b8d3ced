/*
 * Runs OCR on an MvpImage with a CMvpDlOCRModel and converts the native results into managed text
 * and character objects. MvpDlOCRProcess attaches the given model and marks it with
 * isUsingByDlTool so the model's own Dispose defers release. It then grows the model's native
 * handle when an image is larger, converts planar images, calls the native process, and copies
 * each text line and character out. The raw native result is kept in a field so MvpGetJsonString
 * can convert the last result afterwards. Dispose detaches the model and finishes its release if
 * its owner already disposed it.
 */
using MelvaRa.Common;
using MelvaRa.Common.Params;

using MelvaRa.OCR.Params;
using MelvaRa.ToolInterface;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;

namespace MelvaRa.OCR
{
    public class CMvpDlOCRTool : IDisposable
    {
        /// <summary>
        /// Holds whichever model was last passed to MvpDlOCRProcess, starting with a default model
        /// that has a process handle but no loaded models. The debug and JSON calls run on its
        /// processHandle.
        /// </summary>
        internal CMvpDlOCRModel internalProcessModel = new CMvpDlOCRModel();
        /// <summary>
        ///   OCR process result
        /// </summary>
        private MvpOCRProcessResult resultIn = new MvpOCRProcessResult();

        /// <summary>
        /// for Thread lock
        /// </summary>
        private object internalLockObject = new object();
        public CMvpDlOCRTool()
        {
        }


        /// <summary>
        /// Obtain OCR debugging information.
        /// </summary>
        /// <param name="paramEx">Debugging information struct.</param>
        public void MvpOCRGetDebug(out CMvpOCRDebugParam paramEx)
        {
            MvpOCRDebugParam param = new MvpOCRDebugParam();
            paramEx = new CMvpOCRDebugParam();
            // Only a zero return fills imgBin. On any other code, paramEx is returned with imgBin
            // unset and no error is passed on here.
            int ret = OCRApi.mvpOCRGetDebug(this.internalProcessModel.processHandle, ref param);
            if (ret == 0)
            {
                // The native binary image is marshalled into a managed struct and copied into a
                // new MvpImage.
                MvpImageStruct ptr = MarshalTool.MarshalPtrToStruct<MvpImageStruct>(param.imgBin);
                paramEx.imgBin = new MvpImage();
                paramEx.imgBin.Update(ptr);
                paramEx.imgBin.isDispose = true;
            }

        }

        /// <summary>
        /// Obtain the version number.
        /// </summary>
        /// <param name="version">The version number string.</param>
        public void mvpOCRGetVersion(out string version)
        {
            IntPtr versionPtr = IntPtr.Zero;

            int ret = OCRApi.mvpOCRGetVersion(ref versionPtr);
            MvpAPI.ErrorMessage(ret);
            // Bytes are read one at a time until the terminating zero and then decoded as UTF-8.
            // For example, a 5-byte string stops at offset 5, where its terminator sits.
            int i = 0;
            List<byte> byteList = new List<byte>();
            while (true)
            {
                byte val = Marshal.ReadByte(versionPtr, i);
                if (val != 0)
                {
                    byteList.Add(val);
                    ++i;
                }
                else
                {
                    break;
                }
            }
            version = System.Text.Encoding.UTF8.GetString(byteList.ToArray(), 0, byteList.Count());
        }

        /// <summary>
        /// Characters are detected by a deep-learning OCR tool.
        /// </summary>
        /// <param name="processModel">Processing model.</param>
        /// <param name="processImage">Input image object.</param>
        /// <param name="result">Detection result.</param>
        public void MvpDlOCRProcess(CMvpDlOCRModel processModel, MvpImage processImage, out CMvpOCRProcessResult result)
        {
            // On a model change, the previous model is released from tool use. If its owner
            // already called Dispose, which at that time only set isDisposeOutSide, the deferred
            // release runs now.
            if(this.internalProcessModel != processModel)
            {
                this.internalProcessModel.isUsingByDlTool = false;
                if (this.internalProcessModel.isDisposeOutSide)
                {
                    this.internalProcessModel.Dispose();
                }
                this.internalProcessModel = processModel;
                processModel.isUsingByDlTool = true;
            }

            //判错
            if(processModel.recModel.Length <= 0 || processModel.recModel.handle == IntPtr.Zero )
            {
                // A model with no recognition data, such as one built with the parameterless
                // constructor, is reported as invalid.
                MvpAPI.ErrorMessage(ErrorInfoEnum.MVP_SMARTDLXPRED_ERR_MODEL_INVALID);
            }
            // A zero or negative width or height is reported as an input control error.
            if (processImage.width <= 0 || processImage.height <= 0)
                MvpAPI.ErrorMessage(ErrorInfoEnum.MVP_ERR_INPUT_CONTROL_VALUE);

            // The lock covers only the size check and the native reset, so two threads using this
            // tool cannot reset the handle at the same time. The processing call below runs
            // outside the lock.
            lock (this.internalLockObject)
            {
                // The handle is reset when the width or height exceeds the recorded size, or when
                // the image has more channels. For example, a 1024x1024x1 handle and a 2048x512x1
                // image reset it to exactly 2048x512x1, so a later 1024x1024 image triggers
                // another reset.
                if (!(processImage.width <= internalProcessModel.processHandleWidth && processImage.height <= internalProcessModel.processHandleHeight) || processImage.channel > internalProcessModel.processHandleChannel)
                {
                    MvpOCRChannelParam channelParam = new MvpOCRChannelParam
                    {
                        imgWidth = processImage.width,
                        imgHeight = processImage.height,
                        imgChannel = processImage.channel
                    };
                    int ret2 = OCRApi.mvpOCRResetHandle(internalProcessModel.processHandle, ref channelParam);
                    MvpAPI.ErrorMessage(ret2);
                    internalProcessModel.processHandleWidth = processImage.width;
                    internalProcessModel.processHandleHeight = processImage.height;
                    internalProcessModel.processHandleChannel = processImage.channel;
                }
            }

            MvpImageStruct inputImage = new MvpImageStruct();
            // Chunky images and single-channel images are passed as they are, while planar color
            // images are converted first.
            if (processImage.PixelFormat == EMvpImgPixelFormat.MVP_IMGPF_CHUNKY || processImage.channel == 1)
            {
                inputImage = processImage.GetImageStruct();
            }
            else if (processImage.PixelFormat == EMvpImgPixelFormat.MVP_IMGPF_PLANAR)
            {
                // domainImg is created empty on first use, detected by channel 0, and is reused as
                // the conversion target on later calls. It holds the converted copy that the
                // native call reads.
                if (processImage.domainImg.channel == 0)
                {
                    int ret = ToolInterfaceApi.mvpCreateEmptyImage(ref processImage.domainImg);
                    MvpAPI.ErrorMessage(ret);
                }

                MvpImageStruct imageIn = processImage.GetImageStruct();
                int ret3 = ToolInterface.ToolInterfaceApi.mvpConvertImagePixelFormat(ref imageIn, ref processImage.domainImg, 0);
                MvpAPI.ErrorMessage(ret3);
                inputImage = processImage.domainImg;
            }

            // The image struct is copied to unmanaged memory for pImg and freed right after the
            // process call returns.
            IntPtr structPtr = MarshalTool.MarshalStructureToPtr(inputImage);
            MvpOCRProcessParam param = new MvpOCRProcessParam();
            param.pImg = structPtr;
            param.pDetectionGraph = new IntPtr[16];
            param.maskRoi = IntPtr.Zero;
            param.reserved = new int[13];
            // resultIn is passed by reference and overwritten on each call. It is the state that
            // MvpGetJsonString later reads.
            int ret4 = OCRApi.mvpOCRProcess(this.internalProcessModel.processHandle, ref param, ref resultIn);
            MvpAPI.ErrorMessage(ret4);

            Marshal.FreeHGlobal(structPtr);


            result = new CMvpOCRProcessResult();
            result.TextInfos = new List<CMvpOCRTextInfo>();
            // Text entries lie back to back at pTextInfo, and entry ro is read at ro times the
            // struct size. For example, entry 2 starts two struct sizes in.
            for (int ro = 0; ro < (long)resultIn.nObject; ro++)
            {
                MvpOCRTextInfo ocr_text_info = (MvpOCRTextInfo)Marshal.PtrToStructure(resultIn.pTextInfo + ro * Marshal.SizeOf(typeof(MvpOCRTextInfo)), typeof(MvpOCRTextInfo));
                CMvpOCRTextInfo c_ocr_text_info = new CMvpOCRTextInfo();
                c_ocr_text_info.score = ocr_text_info.score;
                // Every NUL character is removed from the fixed contents buffer, not only the
                // trailing ones.
                char[] ch = ocr_text_info.contents.Where(c => c != '\0').ToArray();
                c_ocr_text_info.contents = new string(ch);
                c_ocr_text_info.textGraph = new CMvpRectangle();
                // The text region is read through its graph pointer and copied field by field into
                // a managed rectangle.
                MvpRectangle rect = (MvpRectangle)Marshal.PtrToStructure(ocr_text_info.pGraph.graph, typeof(MvpRectangle));
                c_ocr_text_info.textGraph.cx = rect.cx;
                c_ocr_text_info.textGraph.cy = rect.cy;
                c_ocr_text_info.textGraph.lx = rect.lx;
                c_ocr_text_info.textGraph.ly = rect.ly;
                c_ocr_text_info.textGraph.ra = rect.ra;
                c_ocr_text_info.textGraph.ska = rect.ska;
                c_ocr_text_info.status = ocr_text_info.status;
                c_ocr_text_info.charInfos = new List<CMvpOCRCharInfo>();
                for (int index = 0; index < ocr_text_info.charNum; ++index)
                {
                    MvpOCRCharInfo ocr_char_info = (MvpOCRCharInfo)Marshal.PtrToStructure(ocr_text_info.pCharInfo + index * Marshal.SizeOf(typeof(MvpOCRCharInfo)), typeof(MvpOCRCharInfo));
                    MvpRectangle rect2 = (MvpRectangle)Marshal.PtrToStructure(ocr_char_info.charRect.graph, typeof(MvpRectangle));
                    CMvpOCRCharInfo cocr_char_info = new CMvpOCRCharInfo();
                    cocr_char_info.img = new MvpImage();
                    string str2 = "";
                    // Character contents stop at the first NUL, unlike the line text, which drops
                    // every NUL.
                    for(int j=0;j < ocr_char_info.contents.Length;j++)
                    {
                        if (ocr_char_info.contents[j].ToString() == "\0")
                        {
                            break;
                        }
                        str2 += ocr_char_info.contents[j].ToString();
                    }
                    cocr_char_info.contents = str2;
                    cocr_char_info.score = ocr_char_info.score;
                    // The character image is copied from the native struct into a new MvpImage.
                    cocr_char_info.img.Update(ocr_char_info.img);
                    cocr_char_info.img.isDispose = true;
                    cocr_char_info.charRect = new CMvpRectangle();
                    cocr_char_info.charRect.cx = rect2.cx;
                    cocr_char_info.charRect.cy = rect2.cy;
                    cocr_char_info.charRect.lx = rect2.lx;
                    cocr_char_info.charRect.ly = rect2.ly;
                    cocr_char_info.charRect.ra = rect2.ra;
                    cocr_char_info.charRect.ska = rect2.ska;
                    c_ocr_text_info.charInfos.Add(cocr_char_info);
                }
                result.TextInfos.Add(c_ocr_text_info);
            }
        }

        /// <summary>
        /// Turn the detection results into a Json string.
        /// </summary>
        /// <param name="jsonString">The result of the conversion is a Json string.</param>
        public void MvpGetJsonString(out string jsonString)
        {
            jsonString = "";
            // A result with zero objects yields an empty string without calling into native code.
            if (resultIn.nObject == 0)
            {
                jsonString = "";
                return;
            }

            IntPtr writerPtr = IntPtr.Zero;
            int ret = OCRApi.mvpOCRResult2Json(this.internalProcessModel.processHandle, ref resultIn, ref writerPtr);
            MvpAPI.ErrorMessage(ret);
            // The pointer filled by the native conversion is read as a UTF-8 string.
            jsonString = MarshalTool.PtrToStringUtf8(writerPtr);
        }

        /// <summary>
        /// Finalization takes the same path as Dispose.
        /// </summary>
        ~CMvpDlOCRTool()
        {
            Dispose();
        }

        /// <summary>
        /// Clears the tool-use flag so the model's own Dispose frees resources again. It also
        /// completes any release the model's owner requested while the tool held it; a model its
        /// owner never disposed is left alive.
        /// </summary>
        public void Dispose()
        {
            this.internalProcessModel.isUsingByDlTool = false;
            if (this.internalProcessModel.isDisposeOutSide)
            {
                this.internalProcessModel.Dispose();
            }
        }
    }     
}
