/*
 * Wraps a native code-reading handle. Construction creates the handle sized for an image, the
 * config methods pass name/value text through to it, and MvpCodeProcess decodes one image into a
 * list of code records. The handle's width and height are tracked in fields. When an image exceeds
 * them, MvpCodeProcess creates a new handle, copies the 52 named settings from the old one,
 * releases the old one and swaps in the new one. Native return codes are passed to
 * MvpAPI.ErrorMessage. Dispose, called directly or by the finalizer, releases the handle when one
 * is held and zeroes the tracked size.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Runtime.InteropServices;

using MelvaRa.Common;
using MelvaRa.Common.Params;

namespace MelvaRa.MvpDlCode
{
    public class CMvpDlCodeTool : IDisposable
    {
        /// <summary>
        /// Native reader handle; MvpCodeProcess replaces it when a larger image arrives, and
        /// Dispose sets it to IntPtr.Zero.
        /// </summary>
        IntPtr processHandle;
        /// <summary>
        /// Size the current handle was created for; MvpCodeProcess compares each incoming image
        /// against these two fields to decide whether a new handle is needed.
        /// </summary>
        int handleWidth;
        int handleHeight;

        /// <summary>
        /// Setting names copied from the old handle to the new one when MvpCodeProcess replaces it.
        /// The copy loop runs a fixed count of 52, which matches the entries here, so the loop
        /// bound must change with any entry added or removed.
        /// </summary>
        String[] nameStr = { 
                              "EAN13",
                              "CODE128",
                              "CODE39",
                              "EAN8",
                              "UPCA",
                              "UPCE",
                              "CODE93",
                              "ITF25",
                              "INDUSTRIAL25",
                              "MSI",
                              "MATRIX2OF5",
                              "DM",
                              "QR",
                              "MicroQR",
                              "QRModel1",
                              "DMECC140",
                              "decNum1D",
                              "decNum2D",
                              "decMode",
                              "polarity",
                              "timeout",
                              "checkSumITF25",
                              "checkSumCode39",
                              "versionMinQR",
                              "versionMaxQR",
                              "versionMinDM",
                              "versionMaxDM",
                              "qualityType2D",
                              "quality2DSCC",
                              "quality2DCMOD",
                              "quality2DRM",
                              "quality2DFPD",
                              "quality2DAN",
                              "quality2DGN",
                              "quality2DPGH",
                              "quality2DPGV",
                              "quality2DUEC",
                              "quality2DDEC",
                              "quality2DFID",
                              "quality2DVID",
                              "qualityType1D",
                              "quality1DDEC",
                              "quality1DSC",
                              "quality1DDCD",
                              "quality1DMINE",
                              "quality1DMOD",
                              "quality1DMINR",
                              "quality1DDEF",
                              "quality1DEDGE",
                              "quality1DQZ",
                              "restoration",
                              "lowPPM"
                            };

        /// <summary>
        /// Serialises processing and replacing the handle when a larger image arrives.
        /// </summary>
        object internalLockObject = new object();

        /// <summary>
        /// If either dimension is zero or negative, the handle falls back to 200 by 200, so new
        /// CMvpDlCodeTool(0, 480) gives a 200x200 handle rather than 200x480; MvpCodeProcess grows
        /// it later on demand.
        /// </summary>
        public CMvpDlCodeTool(int width = 0, int height = 0)
        {
            MvpCodeChannelParam parm = new MvpCodeChannelParam();

            if (width <= 0 || height <= 0)
            {
                parm.imgWidth = 200;
                parm.imgHeight = 200;
                this.handleWidth = 200;
                this.handleHeight = 200;
                int result = MvpCodeReaderDlApi.mvpCodeCreate(ref processHandle, ref parm);
                MvpAPI.ErrorMessage(result);
            }
            else
            {
                parm.imgWidth = width;
                parm.imgHeight = height;
                this.handleWidth = width;
                this.handleHeight = height;
                int result = MvpCodeReaderDlApi.mvpCodeCreate(ref processHandle, ref parm);
                MvpAPI.ErrorMessage(result);
            }
        }

        public void MvpCodeSetConfig(string name,string value)
        {
            // Name and value are encoded in the system default code page and handed to native code
            // as byte arrays.
            byte[] nameBytes = Encoding.Default.GetBytes(name);
            byte[] valueBytes = Encoding.Default.GetBytes(value);
            int result = MvpCodeReaderDlApi.mvpCodeSetConfig(this.processHandle, nameBytes, valueBytes);
            MvpAPI.ErrorMessage(result);
        }
        public void MvpCodeGetConfig(string name,out String value)
        {
            // Native code writes the value into this fixed 256-byte buffer; the text is then
            // decoded as ASCII and cut at the first NUL byte.
            byte[] valueBytes = new byte[256];
            byte[] nameBytes = Encoding.Default.GetBytes(name);
            int result = MvpCodeReaderDlApi.mvpCodeGetConfig(this.processHandle, nameBytes, valueBytes);
            MvpAPI.ErrorMessage(result);
            value = Encoding.ASCII.GetString(valueBytes);            
            value = value.Substring(0, value.IndexOf('\0'));
        }
        public void MvpCodeShowConfigHelp(out String msg)
        {
            IntPtr strPtr = IntPtr.Zero;
            // Native code returns a pointer to ANSI text, which is copied into a managed string;
            // this method does not free that pointer.
            int result = MvpCodeReaderDlApi.mvpCodeShowConfigHelp(this.processHandle, ref strPtr);
            MvpAPI.ErrorMessage(result);
            msg = Marshal.PtrToStringAnsi(strPtr);
            return;
        }
        /// <summary>
        /// Resizes the handle if needed, runs native decoding under internalLockObject and converts
        /// each native record into a CMvpDlCodeInfo. The result list is created before anything
        /// else, so an image with no codes yields an empty list, not null. Only this method takes
        /// the lock.
        /// </summary>
        public void MvpCodeProcess(MvpImage inputImage, out CMvpDlCodeProcessResult result)
        {
            result = new CMvpDlCodeProcessResult();
            result.codeInfos = new List<CMvpDlCodeInfo>();
            lock(this.internalLockObject)
            {
                // A handle is rebuilt when either dimension exceeds the tracked size, and the new
                // size is the image's own size. For example, a 200x200 handle given a 640x180
                // image becomes 640x180, so the tracked height drops to 180.
                if (inputImage.width > this.handleWidth || inputImage.height > this.handleHeight)
                {
                    MvpCodeChannelParam parm = new MvpCodeChannelParam();
                    parm.imgWidth = inputImage.width;
                    parm.imgHeight = inputImage.height;
                    this.handleWidth = inputImage.width;
                    this.handleHeight = inputImage.height;

                    // The new handle starts with its own defaults, so the current settings are
                    // read from the old handle before that handle is released.
                    IntPtr newHandle = IntPtr.Zero;
                    int result1 = MvpCodeReaderDlApi.mvpCodeCreate(ref newHandle, ref parm);
                    MvpAPI.ErrorMessage(result1);
                    Dictionary<Byte[], Byte[]> paramsSet = new Dictionary<Byte[], Byte[]>();
                    // For each named setting, the value is read from the old handle and written to
                    // the new one. Names whose set returns nonzero are collected and set again
                    // after the loop, where the return code goes through ErrorMessage.
                    for (int i = 0; i < 52; ++i)
                    {
                        byte[] valueBytes = new byte[256];
                        byte[] valueBytesNew = new byte[256];
                        byte[] nameByres = Encoding.Default.GetBytes(nameStr[i]);
                        result1 = MvpCodeReaderDlApi.mvpCodeGetConfig(this.processHandle, nameByres, valueBytes);
                        MvpAPI.ErrorMessage(result1);
                        result1 = MvpCodeReaderDlApi.mvpCodeGetConfig(newHandle, nameByres, valueBytesNew);
                        MvpAPI.ErrorMessage(result1);
                        if (valueBytes != valueBytesNew)
                        {
                            result1 = MvpCodeReaderDlApi.mvpCodeSetConfig(newHandle, nameByres, valueBytes);
                            if (result1 != 0)
                            {
                                paramsSet.Add(nameByres, valueBytes);
                            }
                        }   
                    }

                    foreach(KeyValuePair<Byte[], Byte[]> paramItm in paramsSet)
                    {
                        result1 = MvpCodeReaderDlApi.mvpCodeSetConfig(newHandle, paramItm.Key, paramItm.Value);
                        MvpAPI.ErrorMessage(result1);
                    }
                    // The old handle is released only after every setting has been read from it,
                    // and then it is replaced by the new one.
                    result1 = MvpCodeReaderDlApi.mvpCodeRelease(ref processHandle);
                    MvpAPI.ErrorMessage(result1);

                    this.processHandle = newHandle;
                }
                MvpCodeProcessParam param = new MvpCodeProcessParam();
                MvpImageStruct stImage = inputImage.GetImageStruct();
                // The image descriptor is marshalled into unmanaged memory for the native call and
                // freed right after the call returns.
                IntPtr image = MarshalTool.MarshalStructureToPtr(stImage);
                param.image = image;
                MvpCodeProcessResultInternal resultInter = new MvpCodeProcessResultInternal();
                int ret = MvpCodeReaderDlApi.mvpCodeProcess(this.processHandle, ref param, ref resultInter);
                MvpAPI.ErrorMessage(ret);
                Marshal.FreeHGlobal(image);
                if(resultInter.nCode > 0)
                {
                    // nCode records are read from the native pCode array. For each record, the
                    // type text is cut at its first NUL. The content is decoded as UTF-8 when
                    // MarshalTool.isUtf8 reports it, and as ANSI otherwise.
                    List<MvpCodeInfoInternal> tmpInfos = MarshalTool.MarshalPtrToStructArray<MvpCodeInfoInternal>(resultInter.pCode, resultInter.nCode).ToList();
                    for (int i = 0; i < resultInter.nCode; ++i)
                    {
                        CMvpDlCodeInfo info = new CMvpDlCodeInfo();
                        info.type = Encoding.Default.GetString(tmpInfos[i].type);
                        info.type = info.type.Substring(0, info.type.IndexOf('\0'));
                        info.polar = tmpInfos[i].polar;
                        info.ppm = tmpInfos[i].ppm;
                        info.angle = tmpInfos[i].angle;
                        string tmpCode = "";
                        if(MarshalTool.isUtf8(tmpInfos[i].content))
                            tmpCode = MarshalTool.PtrToStringUtf8(tmpInfos[i].content);
                        else
                            tmpCode = Marshal.PtrToStringAnsi(tmpInfos[i].content);                    
                        info.content = tmpCode;
                        // Exactly four corner points are built, and pos[0] through pos[3] are
                        // copied into them one coordinate at a time.
                        info.vertexPoints = new CMvpPoint[] { new CMvpPoint(), new CMvpPoint(), new CMvpPoint(), new CMvpPoint() };
                        info.vertexPoints[0].x = tmpInfos[i].pos[0].x;
                        info.vertexPoints[0].y = tmpInfos[i].pos[0].y;
                        info.vertexPoints[1].x = tmpInfos[i].pos[1].x;
                        info.vertexPoints[1].y = tmpInfos[i].pos[1].y;
                        info.vertexPoints[2].x = tmpInfos[i].pos[2].x;
                        info.vertexPoints[2].y = tmpInfos[i].pos[2].y;
                        info.vertexPoints[3].x = tmpInfos[i].pos[3].x;
                        info.vertexPoints[3].y = tmpInfos[i].pos[3].y;
                        // All three quality records start as new defaults, and the switch
                        // overwrites only the one that matches qualityType. For example, with
                        // MVP_CODE_1D_15416 the 15415 and 29158 records stay at their defaults,
                        // and with MVP_CODE_NONE all three do.
                        info._15416 = new MvpCodeQuality15416();
                        info._15415 = new MvpCodeQuality15415();
                        info._29158 = new MvpCodeQuality29158();
                        info.qualityType = tmpInfos[i].qualityType;
                        switch(tmpInfos[i].qualityType)
                        {
                            case EMvpDlCodeQualityType.MVP_CODE_NONE:break;
                            case EMvpDlCodeQualityType.MVP_CODE_1D_15416:info._15416 = tmpInfos[i].qualityRes._15416;break;
                            case EMvpDlCodeQualityType.MVP_CODE_2D_15415: info._15415 = tmpInfos[i].qualityRes._15415; break;
                            case EMvpDlCodeQualityType.MVP_CODE_2D_29158:info._29158 = tmpInfos[i].qualityRes._29158;break;
                        }
                        result.codeInfos.Add(info);
                    }
                }
            }
        }

        /// <summary>
        /// Releases the handle when one is held and zeroes the tracked size; a second call sees
        /// IntPtr.Zero and does nothing.
        /// </summary>
        public void Dispose()
        {
            if (processHandle != IntPtr.Zero)
            {
                int result = MvpCodeReaderDlApi.mvpCodeRelease(ref processHandle);
                MvpAPI.ErrorMessage(result);
                processHandle = IntPtr.Zero;
                this.handleWidth = 0;
                this.handleHeight = 0;
            }
        }

        /// <summary>
        /// The finalizer calls Dispose, which releases the native handle if one is still held at
        /// that point.
        /// </summary>
        ~CMvpDlCodeTool()
        {
            this.Dispose();
        }
    }
}
