namespace MelvaRa.Recognition.DataCode {
    using global::System;
    using global::System.Runtime.InteropServices;
    using global::MelvaRa.Recognition;
    using global::MelvaRa.Recognition.DataCode;
    using Params;
    using global::MelvaRa.Common;
    using global::MelvaRa.Common.Params;
    /// <summary>
    /// Thin wrapper over the native data code API. Every method returns the native status cast to
    /// ErrorInfoEnum and never throws; callers must check the returned value themselves.
    /// </summary>
    internal class DataCodeTool {
        /// <summary>
        /// Native channel handle. It is filled by mvpDcCreate and passed by ref to mvpDcRelease, so
        /// it stays zero until a create call has run.
        /// </summary>
        private IntPtr handle = default;
        private IntPtr version = default;
        /**
         * 创建数据码实例。
         *
         * To create a new data code instance channel.\n
         * @param [in] param              StrParam structure variables of the message that created case configuration.\n
         * @return [out] MVP_STATUS_ERROR On error. For more information call mvpGetLastError().
         */
        public ErrorInfoEnum mvpDcCreate(ref MvpDcChannelParam param)
        {
            // The handle field is passed by ref, so calling this a second time overwrites the
            // previous handle without releasing it.
            int recognizeResult = DataCodeApi.mvpDcCreate(ref handle, ref param);
            ErrorInfoEnum temResultErrorInfoEnum = (ErrorInfoEnum)recognizeResult;
            return temResultErrorInfoEnum;
        }

        /*******************************************************
         * \fn mvpDcGetConfig
         * \brief 来得到默认配置
         * \param [out] param    Configuration parameters you want to obtain.
         * \return MVP_STATUS_ERROR On error. For more information call mvpGetLastError().
         *******************************************************/
        public ErrorInfoEnum mvpDcGetConfig(ref MvpDcConfigParam param)
        {
            // A zero handle only prints a console message; the native call below still runs with
            // the zero handle, and any failure comes back as the status code.
            if (handle == new IntPtr(0))
            {
                Console.WriteLine("handle = 0");
            }
            int temResult = DataCodeApi.mvpDcGetConfig(handle, ref param);
            ErrorInfoEnum temResultErrorInfoEnum = (ErrorInfoEnum)temResult;
            return temResultErrorInfoEnum;
        }

        /*******************************************************
         * \fn mvpDcSetConfig
         * \brief Configure the metrology. This function serves to activate processing steps and choosing code type.All the configurations should be done after creating data code (mvpDcCreate).
         * \param [in,out] param The container pointer to the parameters of the app that determine the state of the data code search engine.
         * \return MVP_STATUS_ERROR On error. For more information call mvpGetLastError().
         *******************************************************/
        public ErrorInfoEnum mvpDcSetConfig(ref MvpDcConfigParam param)
        {
            if (handle == new IntPtr(0))
            {
                Console.WriteLine("handle = 0");
            }
            int temResult = DataCodeApi.mvpDcSetConfig(handle, ref param);
            ErrorInfoEnum temResultErrorInfoEnum = (ErrorInfoEnum)temResult;
            return temResultErrorInfoEnum;
        }
        /**
        * \brief 用于图像中数据码的读取.
        *
        * \param [in] param Container that point to the image to be processed.
        * \param [in,out] result Data code process result.
        * \return MVP_STATUS_ERROR On error. For more information call mvpGetLastError().
        */
        public ErrorInfoEnum mvpDcProcess(ref MvpDcProcessParam param, ref MvpDcProcessResult result)
        {
            if (handle == new IntPtr(0))
            {
                Console.WriteLine("handle = 0");
            }
            int temResult = DataCodeApi.mvpDcProcess(handle, ref param, ref result);
            ErrorInfoEnum temResultErrorInfoEnum = (ErrorInfoEnum)temResult;
            return temResultErrorInfoEnum;
        }
        /******************************************************
         * \fn mvpDcGetVersion
         * \brief To get data code version information.
         * \return MVP_STATUS_ERROR On error. For more information call mvpGetLastError().
         *******************************************************/
        public ErrorInfoEnum mvpDcGetVersion()
        {
            if (handle == new IntPtr(0))
            {
                Console.WriteLine("handle = 0");
            }
            // The version pointer is stored in a field and is not returned by this method; the
            // enum result carries only the status.
            int temResult = DataCodeApi.mvpDcGetVersion(handle, ref version);
            ErrorInfoEnum temResultErrorInfoEnum = (ErrorInfoEnum)temResult;
            return temResultErrorInfoEnum;
        }
        /*******************************************************
         * \fn mvpDcRelease
         * \brief Release data code handle.
         * \return MVP_STATUS_ERROR On error. For more information call mvpGetLastError().
         *******************************************************/
        public ErrorInfoEnum mvpDcRelease()
        {
            if (handle == new IntPtr(0))
            {
                Console.WriteLine("handle = 0");
            }
            // The handle is passed by ref so the native side can update the stored value after
            // releasing it.
            int temResult = DataCodeApi.mvpDcRelease(ref handle);
            ErrorInfoEnum temResultErrorInfoEnum = (ErrorInfoEnum)temResult;
            return temResultErrorInfoEnum;
        }
        /**
        * \brief 废弃的训练接口，直接返回MVP_SYS_OK.
        */
        [Obsolete("废弃接口不推荐使用")]
        public ErrorInfoEnum mvpDcTrainning(ref MvpImage image, ref MvpDcConfigParam enable, ref MvpDcProcessResultEx resultEx)
        {
            // The training APIs are kept only so that existing callers still compile. They report
            // success without touching the native handle or their arguments.
            return ErrorInfoEnum.MVP_SYS_OK;
        }
        /**
        * \brief 废弃的读取训练数据接口，直接返回MVP_SYS_OK.
        */
        [Obsolete("废弃接口不推荐使用")]
        public ErrorInfoEnum mvpDcReadTrained(string fileName)
        {
            return ErrorInfoEnum.MVP_SYS_OK;
        }
        /**
        * \brief 废弃的写入训练数据接口，直接返回MVP_SYS_OK.
        */
        [Obsolete("废弃接口不推荐使用")]
        public ErrorInfoEnum mvpDcWriteTrained(string fileName)
        {
            return ErrorInfoEnum.MVP_SYS_OK;
        }
    }
}
