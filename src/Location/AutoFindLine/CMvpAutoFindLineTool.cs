/*
 * Manages one native line-finding handle that is sized to fit the largest image seen so far. The
 * constructor creates the handle, and the config methods translate between
 * CMvpAutoFindLineConfigParam and the native struct. SetReference can save the reference image and
 * ROI to a folder, which MvpReadReferenceInfo reloads, before both go to the library. Before each
 * native use of an image, resetHandle rebuilds the handle when the image is larger than the stored
 * size and keeps the configuration. Statuses go to MvpAPI.ErrorMessage, and Dispose or the
 * finalizer releases the handle.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using MelvaRa.Common;
using MelvaRa.Common.Params;
using MelvaRa.Location.AutoFindLine.param;

namespace MelvaRa.Location.AutoFindLine
{
    public class CMvpAutoFindLineTool : IDisposable
    {
        /// <summary>
        /// Size the current handle was created with; resetHandle checks images against it, and
        /// Dispose sets it to zero.
        /// </summary>
        private int handleWidth;
        private int handleHeight;
        /// <summary>
        /// Written by mvpAutoFlCreate through the ref argument, swapped by resetHandle and set to
        /// zero after release.
        /// </summary>
        private IntPtr processHandle;

        public CMvpAutoFindLineTool(int width = 0, int height = 0)
        {
            MvpAutoFlChannelParam m_mvpAutoFlChannelParam = new MvpAutoFlChannelParam();
            // A zero or negative value in either dimension makes both 200; for example, (1024, -1)
            // creates a 200x200 handle.
            if (width <= 0 || height <= 0)
            {
                m_mvpAutoFlChannelParam.width = 200;
                m_mvpAutoFlChannelParam.height = 200;
                handleWidth = 200;
                handleHeight = 200;
            }
            else
            {
                m_mvpAutoFlChannelParam.width = width;
                m_mvpAutoFlChannelParam.height = height;
                handleWidth = width;
                handleHeight = height;
            }
            int retValue = AutoFindLineApi.mvpAutoFlCreate(ref processHandle, ref m_mvpAutoFlChannelParam);
            MvpAPI.ErrorMessage(retValue);
        }

        /// <summary>
        /// 设置寻线工具配置参数，常用寻线参数信息
        /// </summary>
        /// <param name="param">设置的参数</param>
        public void MvpAutoFindLineSetConfig(CMvpAutoFindLineConfigParam param)
        {
            // The caller supplies polarity, maxNum and sortMode; GetConfigValue adds a zeroed
            // 32-int reserved block.
            MvpAutoFlConfigParam mvpAutoFlConfigParam = param.GetConfigValue();
            int retValue = AutoFindLineApi.mvpAutoFlSetConfig(processHandle, ref mvpAutoFlConfigParam);
            MvpAPI.ErrorMessage(retValue);
        }

        /// <summary>
        /// 获取寻线工具配置参数，常用寻线参数信息
        /// </summary>
        /// <param name="param">获取的参数</param>
        public void MvpAutoFindLineGetConfig(out CMvpAutoFindLineConfigParam param)
        {
            param = new CMvpAutoFindLineConfigParam();
            MvpAutoFlConfigParam mvpAutoFlConfigParam = new MvpAutoFlConfigParam();
            // The library fills the blank struct, and SetConfigValue copies its three fields into
            // the new managed param.
            int retValue = AutoFindLineApi.mvpAutoFlGetConfig(processHandle, ref mvpAutoFlConfigParam);
            MvpAPI.ErrorMessage(retValue);
            param.SetConfigValue(mvpAutoFlConfigParam);
        }

        /// <summary>
        /// 设置寻线工具的参考图像和ROI区域
        /// </summary>
        /// <param name="image">图像</param>
        /// <param name="roi">roi区域</param>
        /// <param name="saveFlag">是否保存参考信息</param>
        /// <param name="savePath">自定义保存路径，默认运行exe目录下保存roi和image信息</param>
        public void MvpAutoFindLineSetReference(MvpImage image, CMvpRectangle roi, int saveFlag = 1, String savePath = "")
        {
            // Only a saveFlag of exactly 1 saves files; other values go straight to setting the
            // reference.
            if (saveFlag == 1)  //是否保存参考图像
            {
                String mvpReferenceInfoPath = savePath;
                // An empty savePath means the autoFindLineReferenceInfo folder next to the
                // executing assembly, the same default that MvpReadReferenceInfo resolves.
                if (savePath == "")
                {
                    String m_exeRootPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                    mvpReferenceInfoPath = m_exeRootPath + "\\autoFindLineReferenceInfo";
                }
                // The folder is created when missing so that both files can be written into it;
                // StreamWriter replaces any existing ROI file.
                if (!Directory.Exists(mvpReferenceInfoPath))
                {
                    Directory.CreateDirectory(mvpReferenceInfoPath);
                }
                String imagePath = mvpReferenceInfoPath + "\\autoFindLineReferenceImage.bmp";
                image.Save(imagePath);

                // Writes six lines in the order cx, cy, lx, ly, ra, ska, each a label, '=' and a
                // value, so an ly of 40 becomes "lY =40". The reader ignores the labels and reads
                // the values by position, after the last '='.
                string[] ss = new string[6];
                ss[0] = "centerX =" + roi.cx.ToString();
                ss[1] = "centerY =" + roi.cy.ToString();
                ss[2] = "lX =" + roi.lx.ToString();
                ss[3] = "lY =" + roi.ly.ToString();
                ss[4] = "ra =" + roi.ra.ToString();
                ss[5] = "ska =" + roi.ska.ToString();


                string roiInfoPath = mvpReferenceInfoPath + "\\autoFindLineReferenceRoi.ri";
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
            // Grows the handle for this image first, so the reference is set on a handle that fits
            // it.
            resetHandle(image);
            // The CMvpRectangle values are narrowed to float for the native MvpRectangle.
            MvpRectangle mvpRectangle = new MvpRectangle();
            mvpRectangle.cx = (float)roi.cx;
            mvpRectangle.cy = (float)roi.cy;
            mvpRectangle.lx = (float)roi.lx;
            mvpRectangle.ly = (float)roi.ly;
            mvpRectangle.ra = (float)roi.ra;
            mvpRectangle.ska = (float)roi.ska;
            int retValue = AutoFindLineApi.mvpAutoFlSetReference(processHandle, ref mvpImageStruct, mvpRectangle);
            MvpAPI.ErrorMessage(retValue);
        }

        /// <summary>
        /// 读取参考图像和ROI参数。读取生成的参考信息文件夹，图像和roi信息，再将参考设置
        /// </summary> 
        public void MvpReadReferenceInfo(String savePath = "")
        {
            String mvpReferenceInfoPath = savePath;
            // Uses the same default folder as MvpAutoFindLineSetReference when no path is given.
            if (savePath == "")
            {
                String m_exeRootPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                mvpReferenceInfoPath = m_exeRootPath + "\\autoFindLineReferenceInfo";
            }
            // Without the folder, only MVP_SYS_NOT_EXIST is reported and nothing is loaded.
            if (!Directory.Exists(mvpReferenceInfoPath))
            {
                MvpAPI.ErrorMessage(ErrorInfoEnum.MVP_SYS_NOT_EXIST);
            }
            else
            {
                String imagePath = mvpReferenceInfoPath + "\\autoFindLineReferenceImage.bmp";
                String roiPath = mvpReferenceInfoPath + "\\autoFindLineReferenceRoi.ri";
                // A missing bitmap or .ri file is reported as MVP_SYS_NOT_EXIST through
                // ErrorMessage.
                if (!File.Exists(imagePath) || !File.Exists(roiPath))
                {
                    MvpAPI.ErrorMessage(ErrorInfoEnum.MVP_SYS_NOT_EXIST);
                }

                string[] lines = File.ReadAllLines(roiPath);
                // A file with fewer than six lines is reported the same way.
                if (lines.Length < 6)
                {
                    MvpAPI.ErrorMessage(ErrorInfoEnum.MVP_SYS_NOT_EXIST);
                }
                // Sized to the line count; entries 0 to 5 become the rectangle, and any extra
                // lines are parsed but not used.
                float[] roi = new float[lines.Length];

                for (int i = 0; i < lines.Length; i++)
                {
                    // The substring after the last '=' is the number, so "ra =0.5" gives 0.5.
                    // Without '=', the index is -1 and the entire line is converted.
                    int index = lines[i].LastIndexOf('=');
                    string value = lines[i].Substring(index + 1);
                    // The parse uses the current culture, so a file written under a different
                    // decimal separator reads back differently.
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
                // The handle is resized for the reloaded image before its reference is applied.
                resetHandle(image);
                int retValue = AutoFindLineApi.mvpAutoFlSetReference(processHandle, ref mvpImageStruct, roiSet);
                MvpAPI.ErrorMessage(retValue);
            }

        }

        /// <summary>
        /// 处理函数
        /// </summary>
        /// <param name="mvpImage">图像</param>
        /// <param name="roi">roi区域</param>
        /// <param name="cMvpAutoFindCircleProcessResults">寻线处理结果</param>
        public void MvpAutoFindLineProcess(MvpImage mvpImage, MvpRect roi, out CMvpAutoFindLineProcessResult cMvpAutoFindCircleProcessResults)
        {
            //设置参数
            resetHandle(mvpImage);
            // Since resetHandle has just run, the handle fits this image. The image struct is
            // copied to unmanaged memory because the process param carries a pointer to it.
            MvpImageStruct mvpReferenceImageStruct = mvpImage.GetImageStruct();
            MvpAutoFlProcessParam mvpAutoFlProcessParam = new MvpAutoFlProcessParam();
            // Gets a zeroed 32-int reserved block, the same size that GetConfigValue uses.
            mvpAutoFlProcessParam.reserved = new int[32];
            mvpAutoFlProcessParam.image = MarshalTool.MarshalStructureToPtr(mvpReferenceImageStruct);
            mvpAutoFlProcessParam.roi = roi;

            //处理
            MvpAutoFlProcessResult mvpAutoFlProcessResult = new MvpAutoFlProcessResult();
            int rValue = AutoFindLineApi.mvpAutoFlProcess(processHandle, ref mvpAutoFlProcessParam, ref mvpAutoFlProcessResult);
            // Frees the unmanaged image copy as soon as the native call returns, before the status
            // is reported.
            Marshal.FreeHGlobal(mvpAutoFlProcessParam.image);
            MvpAPI.ErrorMessage(rValue);

            //转换为return结果
            cMvpAutoFindCircleProcessResults = new CMvpAutoFindLineProcessResult();
            // Always creates the list, so a run that finds no lines returns an empty list, not
            // null.
            cMvpAutoFindCircleProcessResults.lineInfos = new List<CMvpAutoFindLineInfo>();
            if (mvpAutoFlProcessResult.num > 0)
            {
                // Reads num line entries from the lineInfo pointer. Each entry is copied into
                // fresh CMvpPoint objects: the point and angle form, both segment endpoints, and
                // rms.
                MvpAutoFlInfo[] mvpAutofindCircleInfos =
                    MarshalTool.MarshalPtrToStructArray1<MvpAutoFlInfo>(mvpAutoFlProcessResult.lineInfo, mvpAutoFlProcessResult.num);

                for (int i = 0; i < mvpAutoFlProcessResult.num; i++)
                {
                    CMvpAutoFindLineInfo cMvpAutoFindLineInfo = new CMvpAutoFindLineInfo();
                    cMvpAutoFindLineInfo.line = new CMvpLinePointAngle();
                    cMvpAutoFindLineInfo.line.angle = mvpAutofindCircleInfos[i].line.angle;
                    cMvpAutoFindLineInfo.line.point = new CMvpPoint();
                    cMvpAutoFindLineInfo.line.point.x = mvpAutofindCircleInfos[i].line.point.x;
                    cMvpAutoFindLineInfo.line.point.y = mvpAutofindCircleInfos[i].line.point.y;

                    cMvpAutoFindLineInfo.lineSeg = new CMvpLineSegmentTwoPoints();
                    cMvpAutoFindLineInfo.lineSeg.pt1 = new CMvpPoint();
                    cMvpAutoFindLineInfo.lineSeg.pt2 = new CMvpPoint();
                    cMvpAutoFindLineInfo.lineSeg.pt1.x = mvpAutofindCircleInfos[i].lineSeg.pt1.x;
                    cMvpAutoFindLineInfo.lineSeg.pt1.y = mvpAutofindCircleInfos[i].lineSeg.pt1.y;
                    cMvpAutoFindLineInfo.lineSeg.pt2.x = mvpAutofindCircleInfos[i].lineSeg.pt2.x;
                    cMvpAutoFindLineInfo.lineSeg.pt2.y = mvpAutofindCircleInfos[i].lineSeg.pt2.y;
                    cMvpAutoFindLineInfo.rms = mvpAutofindCircleInfos[i].rms;
                    cMvpAutoFindCircleProcessResults.lineInfos.Add(cMvpAutoFindLineInfo);
                }
            }
        }

        /// <summary>
        /// 内部方法，检测image的size，与之前的比较，若变大则需要重新设置句柄
        /// </summary>
        internal void resetHandle(MvpImage image)
        {
            // Rebuilds the handle when either image dimension is larger than the stored size, and
            // the new size is exactly the image's. From 200x200, an 800x600 image gives 800x600,
            // 100x100 keeps the current handle, and 300x50 gives 300x50.
            if (image.width > handleWidth || image.height > handleHeight)
            {
                //重新赋值
                MvpAutoFlChannelParam m_mvpAutoFlChannelParam = new MvpAutoFlChannelParam();
                m_mvpAutoFlChannelParam.width = image.width;
                m_mvpAutoFlChannelParam.height = image.height;
                handleWidth = image.width;
                handleHeight = image.height;

                //获取配置
                IntPtr tempHandle = IntPtr.Zero;

                // The replacement handle is created while the old one is still alive, so the old
                // configuration can still be read.
                int retValue = AutoFindLineApi.mvpAutoFlCreate(ref tempHandle, ref m_mvpAutoFlChannelParam);
                MvpAPI.ErrorMessage(retValue);

                MvpAutoFlConfigParam mvpAutoFlConfigParam = new MvpAutoFlConfigParam();
                // Copies the configuration from the old handle to the new one. Only configuration
                // is carried over; no reference is copied to the new handle.
                retValue = AutoFindLineApi.mvpAutoFlGetConfig(processHandle, ref mvpAutoFlConfigParam);
                MvpAPI.ErrorMessage(retValue);

                retValue = AutoFindLineApi.mvpAutoFlSetConfig(tempHandle, ref mvpAutoFlConfigParam);
                MvpAPI.ErrorMessage(retValue);

                // The old handle is released only after the copy, and then the new handle replaces
                // it.
                retValue = AutoFindLineApi.mvpAutoFlRelease(ref processHandle);
                MvpAPI.ErrorMessage(retValue);
                processHandle = tempHandle;
            }
        }

        public void Dispose()
        {
            // After one release the handle is zero, so a later Dispose, such as the finalizer's,
            // skips the native call.
            if (processHandle != IntPtr.Zero)
                {
                int retValue = AutoFindLineApi.mvpAutoFlRelease(ref processHandle);
                    MvpAPI.ErrorMessage(retValue);
                    processHandle = IntPtr.Zero;
                handleWidth = 0;
                handleHeight = 0;
                }
        }

        ~CMvpAutoFindLineTool()//析构函数，防止用户忘记调用Dispose()
        {
            Dispose();
        }
    }
}
