/*
 * Holds process-wide helpers: a code-to-text conversion that returns the integer's decimal form,
 * so -5 yields "-5", and a flag that is true when native pointers are wider than four bytes.
 */
using System;
using MelvaRa.Common;
using MelvaRa.Common.Params;

namespace MvpCore
{
    public class CVAPI
    {
        private CVAPI() { }

        /// <summary>
        /// 获取错误代码类名称以及获取模型错误代码
        /// </summary>
        /// <param name="err"></param>
        /// <returns></returns>
        internal static string GetErrorMessage(int err)
        {
            string msg = string.Empty;
            ErrorInfoEnum eionfo = (ErrorInfoEnum)err;

            msg = err.ToString();
            return msg;

        }
        public static readonly bool isPlatform64 = (IntPtr.Size > 4);



    }
}
