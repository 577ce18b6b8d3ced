/*
 * Holds a barcode configuration in managed fields and converts it to and from the native
 * MvpBcConfigParam struct. The constructor creates a shared hidden barcode handle once, then reads
 * that handle's configuration into the new instance while holding a shared lock. setConfigValue
 * and getConfigValue copy the same four fields in opposite directions, so a new field has to be
 * added to both.
 */
using System;
using MelvaRa.Common;
using MelvaRa.Common.Params;

namespace MelvaRa.Recognition.BarCode.Params
{
    /// <summary>
    /// Managed mirror of MvpBcConfigParam. A new instance holds the defaults of a fresh native
    /// handle, read from the hidden configuration handle.
    /// </summary>
    public class CMvpBarcodeConfigParam
    {
        public int codeType;                //< 码制识别（MvpBarcodeType位组合），可以同时解多种码制
        public int decodeNum;               //< 识别出码的最大个数
        public int timeOut;                 //< 识别时间设置（毫秒，0为不限）
        public int quality;                 //< 码质量评定（ISO/IEC 15416），0为关闭

        /// <summary>
        /// Copies all four fields from the native struct, and getConfigValue copies them back the
        /// other way.
        /// </summary>
        internal void setConfigValue(MvpBcConfigParam param)
        {
            codeType = param.codeType;
            decodeNum = param.decodeNum;
            timeOut = param.timeOut;
            quality = param.quality;
        }

        internal MvpBcConfigParam getConfigValue()
        {
            MvpBcConfigParam param = new MvpBcConfigParam();
            param.codeType = codeType;
            param.decodeNum = decodeNum;
            param.timeOut = timeOut;
            param.quality = quality;
            return param;
        }

        //构造函数
        public CMvpBarcodeConfigParam()
        {
            //未申请句柄时，申请默认句柄
            if (MvpInternalConfigHandle.CMvpBarcodeGetConfighandle == IntPtr.Zero)
            {
                // Here the handle is only used to read its configuration, so the channel size is a
                // minimal 10x10.
                MvpBcChannelParam tmpParam = new MvpBcChannelParam
                {
                    imgWidth = 10,
                    imgHeight = 10,
                };
                BarCodeApi.mvpBcCreate(ref MvpInternalConfigHandle.CMvpBarcodeGetConfighandle, ref tmpParam);
            }
            if (MvpInternalConfigHandle.CMvpBarcodeGetConfiglockObject == null)
                MvpInternalConfigHandle.CMvpBarcodeGetConfiglockObject = new object();
            lock (MvpInternalConfigHandle.CMvpBarcodeGetConfiglockObject)
            {
                MvpBcConfigParam param = new MvpBcConfigParam();
                // If the read fails, the fields keep their zero defaults, and the status is still
                // passed to MvpAPI.ErrorMessage.
                int getResult = BarCodeApi.mvpBcGetConfig(MvpInternalConfigHandle.CMvpBarcodeGetConfighandle, ref param);
                if (getResult == (int)ErrorInfoEnum.MVP_SYS_OK)
                {
                    this.setConfigValue(param);
                }
                MvpAPI.ErrorMessage(getResult);
            }
        }
    }
}
