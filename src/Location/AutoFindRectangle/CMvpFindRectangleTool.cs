/*
 * Wraps the native rectangle finder in a disposable object that owns one native handle. The
 * constructor creates the handle at a fixed buffer size, and the config methods copy settings
 * between CMvpAutoFindRectangleConfigParam and the native struct. A reference is either set from a
 * given image and ROI, optionally saving both to disk, or loaded back from that saved copy. Before
 * a reference or process call, resetHandle grows the handle when the image is larger than the
 * current size, carrying the config over. Process marshals the image, runs the search and copies
 * each found rectangle into managed result objects.
 */
using System;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using MelvaRa.Common;
using MelvaRa.Common.Params;
using MelvaRa.Location.AutoFindRectangle.param;

namespace MelvaRa.Location.AutoFindRectangle 
{
    public class CMvpFindRectangleTool : IDisposable
    {
        /// <summary>
        /// Width and height the current native handle was created for; resetHandle compares each
        /// incoming image against them.
        /// </summary>
        private int handleWidth,handleHeight;
        /// <summary>
        /// Native handle from mvpAutoFRectCreate; replaced by resetHandle and set to IntPtr.Zero by
        /// Dispose.
        /// </summary>
        private IntPtr processHandle;
       
        public CMvpFindRectangleTool(int width = 0, int height = 0)
        {
            MvpAutoFRectChannelParam channelParam = new MelvaRa.Location.AutoFindRectangle.param.MvpAutoFRectChannelParam();
            // A zero or negative size in either dimension falls back to 200 by 200 for both, so
            // new CMvpFindRectangleTool(640, 0) gets a 200 x 200 handle.
            if (width <= 0 || height <= 0)
            {
                channelParam.width = 200;
                channelParam.height = 200;
                handleWidth = 200;
                handleHeight = 200;
            }
            else
            {
                channelParam.width = width;
                channelParam.height = height;
                handleWidth = width;
                handleHeight = height;
            }
            // The native status is handed to MvpAPI.ErrorMessage, as after every native call in
            // this class.
            int iRet = AutoFindRectangleApi.mvpAutoFRectCreate(ref this.processHandle, ref channelParam);
            MvpAPI.ErrorMessage(iRet);  
        }

        public void MvpAutoFindRectangleSetConfig(CMvpAutoFindRectangleConfigParam param)
        {
            Location.AutoFindRectangle.param.MvpAutoFRectConfigParam autoFindRectangleConfigParam = param.GetConfigValue();
            
            int iRet = AutoFindRectangleApi.mvpAutoFRectSetConfig(this.processHandle, ref autoFindRectangleConfigParam);
            MvpAPI.ErrorMessage(iRet);
        }
        
        public void MvpAutoFindRectangleGetConfig(out CMvpAutoFindRectangleConfigParam param)
        {
            // The out object starts with default settings and is then overwritten from the struct
            // that mvpAutoFRectGetConfig fills.
            param=new CMvpAutoFindRectangleConfigParam();
            Location.AutoFindRectangle.param.MvpAutoFRectConfigParam autoFindRectangleConfigParam = new MelvaRa.Location.AutoFindRectangle.param.MvpAutoFRectConfigParam();
            
            int iRet = AutoFindRectangleApi.mvpAutoFRectGetConfig(this.processHandle, ref autoFindRectangleConfigParam);
            MvpAPI.ErrorMessage(iRet);
            
            param.SetConfigValue(autoFindRectangleConfigParam);
        }
        
        public void MvpAutoFindRectangleSetReference(MvpImage image,CMvpRectangle roi, int saveFlag = 1,string savePath="")
        {
            // With saveFlag 1 the image and ROI are also written to disk so MvpReadReferenceInfo
            // can restore them; any other value skips saving and only sets the native reference.
            if (saveFlag == 1)
            {
                string referenceSavePath = savePath;
                // An empty path means a folder named autoFindRectangleReferenceInfo next to the
                // executing assembly, the same default MvpReadReferenceInfo reads.
                if (savePath == "")
                {
                    referenceSavePath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                    referenceSavePath += "\\autoFindRectangleReferenceInfo";
                }
                if (!Directory.Exists(referenceSavePath))
                {
                    Directory.CreateDirectory(referenceSavePath);
                }
                string referenceImageSavePath = referenceSavePath + "\\autoFindRectangleReferenceImage.bmp";
                image.Save(referenceImageSavePath);

                // Six lines in the fixed order cx, cy, lx, ly, ra, ska, each a label, an equals
                // sign and the value; MvpReadReferenceInfo relies on this order and on the text
                // after the last '='.
                string[] rectInfos = new string[6];
                rectInfos[0] = "centerX =" + roi.cx.ToString();
                rectInfos[1] = "centerY =" + roi.cy.ToString();
                rectInfos[2] = "lX =" + roi.lx.ToString();
                rectInfos[3] = "lY =" + roi.ly.ToString();
                rectInfos[4] = "ra =" + roi.ra.ToString();
                rectInfos[5] = "ska =" + roi.ska.ToString();
                string referenceRoiSavePath = referenceSavePath + "\\autoFindRectangleReferenceRoi.ri";
                // Creating the StreamWriter with a path overwrites any earlier ROI file there.
                StreamWriter streamWriter = new StreamWriter(referenceRoiSavePath);
                for (int i = 0; i < rectInfos.Length; i++)
                {
                    streamWriter.WriteLine(rectInfos[i]);
                }
                streamWriter.Close();
                streamWriter.Dispose();
            }

            Common.Params.MvpImageStruct mvpImageStruct = image.GetImageStruct();
            // Runs before the native reference call so a reference image larger than the current
            // handle gets a new, larger handle first.
            resetHandle(image);
            Common.Params.MvpRectangle imageRoi = new MvpRectangle();
            // CMvpRectangle values are narrowed to float to fill the native MvpRectangle.
            imageRoi.cx =(float) roi.cx;
            imageRoi.cy = (float)roi.cy;
            imageRoi.lx = (float)roi.lx;
            imageRoi.ly = (float)roi.ly;
            imageRoi.ra = (float)roi.ra;
            imageRoi.ska = (float)roi.ska;
            int iRet = AutoFindRectangleApi.mvpAutoFRectSetReference(this.processHandle, ref mvpImageStruct, imageRoi);
            MvpAPI.ErrorMessage(iRet);
        }

        public void MvpReadReferenceInfo(string savePath = "")
        {
            string referenceSavePath = savePath;
            if (savePath == "")
            {
                referenceSavePath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                referenceSavePath += "\\autoFindRectangleReferenceInfo";
            }
            // A missing folder, a missing image or ROI file, or fewer than six lines are each
            // reported as MVP_IO_ERR_OPEN_FILE.
            if (!Directory.Exists(referenceSavePath))
            {
                MvpAPI.ErrorMessage(ErrorInfoEnum.MVP_IO_ERR_OPEN_FILE);
            }
            else
            {
                string referenceImageSavePath = referenceSavePath + "\\autoFindRectangleReferenceImage.bmp";
                string referenceRoiSavePath = referenceSavePath + "\\autoFindRectangleReferenceRoi.ri";
                if (!File.Exists(referenceImageSavePath) || !File.Exists(referenceRoiSavePath))
                {
                    MvpAPI.ErrorMessage(ErrorInfoEnum.MVP_IO_ERR_OPEN_FILE);
                }
                string[] strTemp = File.ReadAllLines(referenceRoiSavePath);
                if (strTemp.Length < 6)
                {
                    MvpAPI.ErrorMessage(ErrorInfoEnum.MVP_IO_ERR_OPEN_FILE);
                }
                // Each value is parsed as a float, in the culture ToString used when the file was
                // written. For example, "ra =12.5" becomes 12.5f.
                float[] readRioInfo = new float[strTemp.Length];
                for (int i = 0; i < strTemp.Length; i++)
                {
                    // LastIndexOf keeps only the text after the final '=', so "centerX =100"
                    // yields "100".
                    int index = strTemp[i].LastIndexOf('=');
                    string strTemp2 = strTemp[i].Substring(index + 1);
                    readRioInfo[i] = Convert.ToSingle(strTemp2);
                }
                Common.Params.MvpRectangle imageRoi = new MvpRectangle();
                // Only the first six parsed values are used, in the order the save step wrote
                // them.
                imageRoi.cx = readRioInfo[0];
                imageRoi.cy = readRioInfo[1];
                imageRoi.lx = readRioInfo[2];
                imageRoi.ly = readRioInfo[3];
                imageRoi.ra = readRioInfo[4];
                imageRoi.ska = readRioInfo[5];
                // The saved bitmap is loaded as a packed-format MvpImage and then takes the same
                // resetHandle and mvpAutoFRectSetReference path as
                // MvpAutoFindRectangleSetReference.
                Common.Params.MvpImage readMvpImage = new MvpImage(referenceImageSavePath, Common.Params.EMvpImgPixelFormat.MVP_IMGPF_PACKED);
                Common.Params.MvpImageStruct mvpImageStruct = readMvpImage.GetImageStruct();
                resetHandle(readMvpImage);
                int iRet = AutoFindRectangleApi.mvpAutoFRectSetReference(this.processHandle, ref mvpImageStruct, imageRoi);
                MvpAPI.ErrorMessage(iRet);
            }
        }
        
        /// <summary>
        /// Returns each rectangle the native search reports inside roi, with its fit rms, in a new
        /// result object; with no matches the list is empty rather than null.
        /// </summary>
        public void MvpAutoFindRectangleProcess(MvpImage mvpImage, MvpRect roi,out CMvpAutoFindRectangleProcessResult cMvpAutoFindCircleProcessResults)
        {
            // Grows the native handle before the image struct is taken and marshalled, so the
            // search runs on a handle at least as large as the image.
            resetHandle(mvpImage);
            Common.Params.MvpImageStruct imageStruct = mvpImage.GetImageStruct();
            MvpAutoFRectProcessParam autoFindRectangleProcessParam = new MvpAutoFRectProcessParam();
            // The native param gets a fresh 32-int reserved array and a pointer to an unmanaged
            // copy of the image struct.
            autoFindRectangleProcessParam.reserved = new int[32];
            autoFindRectangleProcessParam.image = MarshalTool.MarshalStructureToPtr(imageStruct);
            autoFindRectangleProcessParam.roi = roi;
           
            MvpAutoFRectProcessResult autoFindRectangleProcessResult = new MvpAutoFRectProcessResult();
            int iRet = AutoFindRectangleApi.mvpAutoFRectProcess(this.processHandle, ref autoFindRectangleProcessParam, ref autoFindRectangleProcessResult);
            // The unmanaged image copy is freed right after the native call, before the status is
            // examined.
            Marshal.FreeHGlobal(autoFindRectangleProcessParam.image);
            MvpAPI.ErrorMessage(iRet);
            
            cMvpAutoFindCircleProcessResults = new CMvpAutoFindRectangleProcessResult();
            cMvpAutoFindCircleProcessResults.rectangleInfos = new System.Collections.Generic.List<param.CMvpAutoFindRectangleInfo>();
            // Reads num MvpAutoFRectInfo structs from the native rectInfo pointer; for num 2, two
            // structs become two CMvpAutoFindRectangleInfo entries.
            if (autoFindRectangleProcessResult.num > 0)
            {
                MvpAutoFRectInfo[] rectInfo = MarshalTool.MarshalPtrToStructArray1<MvpAutoFRectInfo>(autoFindRectangleProcessResult.rectInfo,autoFindRectangleProcessResult.num);
                for (int i = 0; i < autoFindRectangleProcessResult.num; i++)
                {
                    CMvpAutoFindRectangleInfo rectangleInfo = new CMvpAutoFindRectangleInfo();
                    rectangleInfo.rectangle = new Common.Params.CMvpRectangle();
                    rectangleInfo.rectangle.cx = rectInfo[i].rect.cx;
                    rectangleInfo.rectangle.cy = rectInfo[i].rect.cy;
                    rectangleInfo.rectangle.lx = rectInfo[i].rect.lx;
                    rectangleInfo.rectangle.ly = rectInfo[i].rect.ly;
                    rectangleInfo.rectangle.ra = rectInfo[i].rect.ra;
                    rectangleInfo.rectangle.ska = rectInfo[i].rect.ska;
                    rectangleInfo.rms = rectInfo[i].rms;
                    cMvpAutoFindCircleProcessResults.rectangleInfos.Add(rectangleInfo);
                }
            }
        }

        /// <summary>
        /// Recreates the native handle when the image is wider or taller than handleWidth or
        /// handleHeight. The new size is exactly the image size, so a 200 x 200 handle given a 150
        /// x 300 image becomes 150 x 300. A later 200 x 200 image then triggers another recreate
        /// because 200 exceeds 150. The config is read from the old handle and written to the new
        /// one before the old handle is released and replaced, so settings survive the swap.
        /// </summary>
        internal void resetHandle(Common.Params.MvpImage image)
        { 
            if(image.width>handleWidth|| image.height > handleHeight)
            {
                MvpAutoFRectChannelParam channelParam = new MelvaRa.Location.AutoFindRectangle.param.MvpAutoFRectChannelParam();
                channelParam.width = image.width;
                channelParam.height = image.height;
                handleWidth = image.width;
                handleHeight = image.height;
                IntPtr handleTemp = IntPtr.Zero;
                int iRet = AutoFindRectangleApi.mvpAutoFRectCreate(ref handleTemp, ref channelParam);
                MvpAPI.ErrorMessage(iRet);

                MvpAutoFRectConfigParam autoFindRectangleConfigParam = new MelvaRa.Location.AutoFindRectangle.param.MvpAutoFRectConfigParam();
                iRet = AutoFindRectangleApi.mvpAutoFRectGetConfig(this.processHandle, ref autoFindRectangleConfigParam);
                MvpAPI.ErrorMessage(iRet);

                iRet = AutoFindRectangleApi.mvpAutoFRectSetConfig(handleTemp, ref autoFindRectangleConfigParam);
                MvpAPI.ErrorMessage(iRet);

                iRet = AutoFindRectangleApi.mvpAutoFRectRelease(ref this.processHandle);
                MvpAPI.ErrorMessage(iRet);

                processHandle = handleTemp;
            }          
        }
        /// <summary>
        /// Releases the native handle once; afterwards processHandle is IntPtr.Zero, so later
        /// calls, including the one from the finalizer, do nothing.
        /// </summary>
        public void Dispose()
        {
            if (processHandle != IntPtr.Zero)
            {
                int iRet = AutoFindRectangleApi.mvpAutoFRectRelease(ref this.processHandle);
                MvpAPI.ErrorMessage(iRet);
                processHandle = IntPtr.Zero;
                handleWidth = 0;
                handleHeight = 0;
            }
        }

        /// <summary>
        /// The finalizer runs Dispose so a handle not disposed explicitly is still released.
        /// </summary>
        ~CMvpFindRectangleTool()
        {
            this.Dispose();
        }
    }
}
