/*
 * Manages one native circle-finding handle that is sized to fit the largest image seen so far. The
 * config methods translate between CMvpAutoFindCircleConfigParam and the native struct.
 * SetReference can write the reference image and ROI to a folder, which MvpReadReferenceInfo
 * reloads, before both go to the library. Before any image reaches the library, resetHandle swaps
 * in a larger handle when the image exceeds the stored size and copies the configuration across.
 * Every native status goes through MvpAPI.ErrorMessage.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using MelvaRa.Common;
using MelvaRa.Common.Params;
using MelvaRa.Location.AutoFindCircle.param;

namespace MelvaRa.Location.AutoFindCircle
{
    public class CMvpAutoFindCircleTool : IDisposable
    {
        /// <summary>
        /// Size the current handle was created with; resetHandle compares each image against it,
        /// and Dispose sets it to zero.
        /// </summary>
        private int handleWidth;
        private int handleHeight;
        /// <summary>
        /// Filled by mvpAutofcCreate, replaced by resetHandle and set to zero by Dispose.
        /// </summary>
        private IntPtr processHandle;

        /// <summary>
        /// 初始化寻圆工具，设置图像分辨率大小
        /// </summary>
        /// <param name="width">宽度，可不填，也可设置为0,0</param>
        /// <param name="height">高度，可不填，也可设置为0,0</param>
        public CMvpAutoFindCircleTool(int width = 0, int height = 0)
        {
            MvpAutoFcChannelParam m_mvpAutoFcChannelParam = new MvpAutoFcChannelParam();
            // If either dimension is zero or negative, both fall back to 200, so (640, 0) gives a
            // 200x200 handle that resetHandle grows later when a larger image arrives.
            if (width <= 0 || height <= 0)
            {
                m_mvpAutoFcChannelParam.width = 200;
                m_mvpAutoFcChannelParam.height = 200;
                handleWidth = 200;
                handleHeight = 200;
            }
            else
            {
                m_mvpAutoFcChannelParam.width = width;
                m_mvpAutoFcChannelParam.height = height;
                handleWidth = width;
                handleHeight = height;
            }
            int retValue = AutoFindCircleApi.mvpAutofcCreate(ref processHandle, ref m_mvpAutoFcChannelParam);
            MvpAPI.ErrorMessage(retValue);
        }


        /// <summary>
        /// 设置寻圆工具配置参数，常用寻圆参数信息
        /// </summary>
        /// <param name="param">设置的参数</param>
        public void MvpAutoFindCircleSetConfig(CMvpAutoFindCircleConfigParam param)
        {
            // Only polarity, maxNum and sortMode come from the caller; GetConfigValue adds a
            // zeroed 32-int reserved block.
            MvpAutoFcConfigParam mvpAutoFcConfigParam = param.GetConfigValue();
            int retValue = AutoFindCircleApi.mvpAutofcSetConfig(processHandle, ref mvpAutoFcConfigParam);
            MvpAPI.ErrorMessage(retValue);
        }

        /// <summary>
        /// 获取寻圆工具配置参数，常用寻圆参数信息
        /// </summary>
        /// <param name="param">获取的参数</param>
        public void MvpAutoFindCircleGetConfig(out CMvpAutoFindCircleConfigParam param)
        {
            param = new CMvpAutoFindCircleConfigParam();
            MvpAutoFcConfigParam mvpAutoFcConfigParam = new MvpAutoFcConfigParam();
            // The library fills the empty struct, which is then copied field by field into the new
            // managed param.
            int retValue = AutoFindCircleApi.mvpAutofcGetConfig(processHandle, ref mvpAutoFcConfigParam);
            MvpAPI.ErrorMessage(retValue);
            param.SetConfigValue(mvpAutoFcConfigParam);
        }

        /// <summary>
        /// 设置寻圆工具的参考的图像和ROI区域
        /// </summary>
        /// <param name="image">图像</param>
        /// <param name="roi">roi区域</param>
        /// <param name="saveFlag">是否保存可复现工具的信息</param>
        /// <param name="savePath">自定义保存路径，默认运行exe目录下保存roi和image信息</param>
        public void MvpAutoFindCircleSetReference(MvpImage image, CMvpRectangle roi, int saveFlag = 1, String savePath = "")
        {
            // Files are written only when saveFlag is exactly 1; any other value goes straight to
            // setting the reference.
            if (saveFlag == 1)  //是否保存参考图像
            {
                String mvpReferenceInfoPath = savePath;
                // An empty savePath means the autoFindCircleReferenceInfo folder beside the
                // executing assembly. MvpReadReferenceInfo resolves the same default, so the two
                // have to change together.
                if (savePath == "")
                {
                    String m_exeRootPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                    mvpReferenceInfoPath = m_exeRootPath + "\\autoFindCircleReferenceInfo";
                }
                // The folder has to exist before the image and ROI file are written into it, and
                // StreamWriter overwrites any earlier ROI file.
                if (!Directory.Exists(mvpReferenceInfoPath))
                {
                    Directory.CreateDirectory(mvpReferenceInfoPath);
                }
                String imagePath = mvpReferenceInfoPath + "\\autoFindCircleReferenceImage.bmp";
                image.Save(imagePath);

                // Each line is a label, '=' and a value, in the order cx, cy, lx, ly, ra, ska; a
                // cx of 12.5 becomes "centerX =12.5". MvpReadReferenceInfo reads the values by
                // position and takes the text after the last '=', so both the order and the
                // separator must stay as they are.
                string[] ss = new string[6];
                ss[0] = "centerX =" + roi.cx.ToString();
                ss[1] = "centerY =" + roi.cy.ToString();
                ss[2] = "lX =" + roi.lx.ToString();
                ss[3] = "lY =" + roi.ly.ToString();
                ss[4] = "ra =" + roi.ra.ToString();
                ss[5] = "ska =" + roi.ska.ToString();


                string roiInfoPath = mvpReferenceInfoPath + "\\autoFindCircleReferenceRoi.ri";
                StreamWriter roiInfoStream = new StreamWriter(roiInfoPath); 
                for (int i = 0; i < ss.Length; i++)
                {
                    roiInfoStream.WriteLine(ss[i]);
                }
                roiInfoStream.Close();
                roiInfoStream.Dispose();
            }

            //设置参考区域
            MvpImageStruct mvpImageStruct = image.GetImageStruct();
            // The handle is grown for this image before the reference is set on it.
            resetHandle(image);
            MvpRectangle mvpRectangle = new MvpRectangle();
            mvpRectangle.cx = (float)roi.cx;
            mvpRectangle.cy = (float)roi.cy;
            mvpRectangle.lx = (float)roi.lx;
            mvpRectangle.ly = (float)roi.ly;
            mvpRectangle.ra = (float)roi.ra;
            mvpRectangle.ska = (float)roi.ska;
            int retValue = AutoFindCircleApi.mvpAutofcSetReference(processHandle, ref mvpImageStruct, mvpRectangle);
            MvpAPI.ErrorMessage(retValue);
        }

        /// <summary>
        /// 读取参考图像和ROI参数。读取生成的参考信息文件夹，图像和roi信息，再将参考设置
        /// </summary> 
        public void MvpReadReferenceInfo(String savePath = "")
        {
            String mvpReferenceInfoPath = savePath;
            // Resolves the same default folder as MvpAutoFindCircleSetReference when savePath is
            // empty.
            if (savePath == "")
            {
                String m_exeRootPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                mvpReferenceInfoPath = m_exeRootPath + "\\autoFindCircleReferenceInfo";
            }
            // A missing folder is reported as MVP_SYS_NOT_EXIST, and the else branch does no
            // further work.
            if (!Directory.Exists(mvpReferenceInfoPath))
            {
                MvpAPI.ErrorMessage(ErrorInfoEnum.MVP_SYS_NOT_EXIST);
            }
            else
            {
                String imagePath = mvpReferenceInfoPath + "\\autoFindCircleReferenceImage.bmp";
                String roiPath = mvpReferenceInfoPath + "\\autoFindCircleReferenceRoi.ri";
                // A missing bitmap or ROI file is reported as MVP_SYS_NOT_EXIST through
                // ErrorMessage.
                if (!File.Exists(imagePath) || !File.Exists(roiPath))
                {
                    MvpAPI.ErrorMessage(ErrorInfoEnum.MVP_SYS_NOT_EXIST);
                }

                string[] lines = File.ReadAllLines(roiPath);
                if (lines.Length < 6)
                {
                    MvpAPI.ErrorMessage(ErrorInfoEnum.MVP_SYS_NOT_EXIST);
                }
                // One entry per line; only the first six are used, in the order the save step
                // writes them.
                float[] roi = new float[lines.Length];

                for (int i = 0; i < lines.Length; i++)
                {
                    // The value is the text after the last '=', so "centerX =12.5" yields 12.5. A
                    // line without '=' gives index -1, and then the whole line is parsed.
                    int index = lines[i].LastIndexOf('=');
                    string value = lines[i].Substring(index + 1);
                    // Convert.ToSingle parses with the current culture, so the decimal separator
                    // must match the culture the file was written under.
                    roi[i] = Convert.ToSingle(value);
                }

                //读取Roi设置
                MvpRectangle roiSet = new MvpRectangle();
                roiSet.cx = roi[0];
                roiSet.cy = roi[1];
                roiSet.lx = roi[2];
                roiSet.ly = roi[3];
                roiSet.ra = roi[4];
                roiSet.ska = roi[5];

                //读取参考图像并设置参考区域
                MvpImage image = new MvpImage(imagePath, EMvpImgPixelFormat.MVP_IMGPF_PACKED);
                MvpImageStruct mvpImageStruct = image.GetImageStruct();
                // As in SetReference, the handle is grown for the loaded image before the
                // reference is set.
                resetHandle(image);
                int retValue = AutoFindCircleApi.mvpAutofcSetReference(processHandle, ref mvpImageStruct, roiSet);
                MvpAPI.ErrorMessage(retValue);
            }

        }

        /// <summary>
        /// 寻圆处理函数
        /// </summary>
        /// <param name="mvpImage">图像</param>
        /// <param name="roi">待寻找roi区域，可以超过图像范围</param>
        /// <param name="cMvpAutoFindCircleProcessResults">轮廓寻圆处理结果</param>
        public void MvpAutoFindCircleProcess(MvpImage mvpImage, MvpRect roi, out CMvpAutoFindCircleProcessResults cMvpAutoFindCircleProcessResults)
        {
            //设置参数
            resetHandle(mvpImage);
            // The handle was grown for this image just above. The image struct is then copied to
            // unmanaged memory, because the native param holds a pointer to it.
            MvpImageStruct mvpReferenceImageStruct = mvpImage.GetImageStruct();
            MvpAutoFcProcessParam mvpAutoFindCircleProcessParam = new MvpAutoFcProcessParam();
            mvpAutoFindCircleProcessParam.reserved = new int[32];
            mvpAutoFindCircleProcessParam.image = MarshalTool.MarshalStructureToPtr(mvpReferenceImageStruct);
            mvpAutoFindCircleProcessParam.roi = roi;

            //处理
            MvpAutoFcProcessResult mvpAutoFindCircleProcessResult = new MvpAutoFcProcessResult();
            int retValue = AutoFindCircleApi.mvpAutofcProcess(processHandle, ref mvpAutoFindCircleProcessParam, ref mvpAutoFindCircleProcessResult);
            // The unmanaged image copy is freed right after the call and before the status is
            // reported, so it is released whatever ErrorMessage does.
            Marshal.FreeHGlobal(mvpAutoFindCircleProcessParam.image);
            MvpAPI.ErrorMessage(retValue);

            //转换为return结果
            cMvpAutoFindCircleProcessResults = new CMvpAutoFindCircleProcessResults();
            // The list is always created, so when no circles are found the caller gets an empty
            // list instead of null.
            cMvpAutoFindCircleProcessResults.circleInfos = new List<CMvpAutoFindCircleInfo>();
            if (mvpAutoFindCircleProcessResult.num > 0)
            {
                // Reads num entries from the unmanaged circleInfo pointer and copies each entry's
                // centre, radius and rms into managed objects.
                MvpAutoFindCircleInfo[] mvpAutofindCircleInfos =
                    MarshalTool.MarshalPtrToStructArray1<MvpAutoFindCircleInfo>(mvpAutoFindCircleProcessResult.circleInfo, mvpAutoFindCircleProcessResult.num);

                for (int i = 0; i < mvpAutoFindCircleProcessResult.num; i++)
                {
                    CMvpAutoFindCircleInfo cMvpAutoFindCircleInfo = new CMvpAutoFindCircleInfo();
                    cMvpAutoFindCircleInfo.circle = new CMvpCircle();
                    cMvpAutoFindCircleInfo.circle.cx = mvpAutofindCircleInfos[i].circle.cx;
                    cMvpAutoFindCircleInfo.circle.cy = mvpAutofindCircleInfos[i].circle.cy;
                    cMvpAutoFindCircleInfo.circle.radius = mvpAutofindCircleInfos[i].circle.radius;
                    cMvpAutoFindCircleInfo.rms = mvpAutofindCircleInfos[i].rms;
                    cMvpAutoFindCircleProcessResults.circleInfos.Add(cMvpAutoFindCircleInfo);
                }
            }
        }

        /// <summary>
        /// 内部方法，检测image的size，与之前的比较，若变大则需要重新设置句柄
        /// </summary>
        internal void resetHandle(MvpImage image)
        {
            // Only growth past the stored size triggers a rebuild, and the new handle takes both
            // of the image's dimensions. With a 200x200 handle, a 640x480 image gives 640x480, a
            // 150x150 image keeps the old handle, and a 640x100 image gives 640x100.
            if (image.width > handleWidth || image.height > handleHeight)
            {
                //重新赋值
                MvpAutoFcChannelParam m_mvpAutoFcChannelParam = new MvpAutoFcChannelParam();
                m_mvpAutoFcChannelParam.width = image.width;
                m_mvpAutoFcChannelParam.height = image.height;
                handleWidth = image.width;
                handleHeight = image.height;

                //获取配置
                IntPtr tempHandle = IntPtr.Zero;

                // The new handle is made while the old one still exists, so the old configuration
                // can still be read.
                int retValue = AutoFindCircleApi.mvpAutofcCreate(ref tempHandle, ref m_mvpAutoFcChannelParam);
                MvpAPI.ErrorMessage(retValue);

                MvpAutoFcConfigParam mvpAutoFcConfigParam = new MvpAutoFcConfigParam();
                // Configuration is read from the old handle and set on the new one, so the
                // SetConfig values survive the rebuild. Only configuration is copied; a reference
                // set on the old handle is not passed to the new one.
                retValue = AutoFindCircleApi.mvpAutofcGetConfig(processHandle, ref mvpAutoFcConfigParam);
                MvpAPI.ErrorMessage(retValue);

                //设置配置
                retValue = AutoFindCircleApi.mvpAutofcSetConfig(tempHandle, ref mvpAutoFcConfigParam);
                MvpAPI.ErrorMessage(retValue);

                // The old handle is released only after its configuration has been copied, and
                // then the new handle takes its place.
                retValue = AutoFindCircleApi.mvpAutofcRelease(ref processHandle);
                MvpAPI.ErrorMessage(retValue);
                processHandle = tempHandle;
            }
        }

        public void Dispose()
        {
            // Because of the zero check, a second Dispose, such as the finalizer's after an
            // explicit call, makes no further native release.
            if (processHandle != IntPtr.Zero)
                {
                    int retValue = AutoFindCircleApi.mvpAutofcRelease(ref processHandle);
                    MvpAPI.ErrorMessage(retValue);
                    processHandle = IntPtr.Zero;
                handleWidth = 0;
                handleHeight = 0;
                }
        }

        ~CMvpAutoFindCircleTool()//析构函数，防止用户忘记调用Dispose()
        {
            Dispose();
        }
    }
}
