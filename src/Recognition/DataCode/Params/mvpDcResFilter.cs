using System;

namespace MelvaRa.Recognition.DataCode.Params
{
    /// <summary>
    /// 回调函数: callback the native reader may call for each code found, with the code
    /// (MvpDcCodeInfo pointer) and the user pointer of the configuration; non-zero keeps the code.
    /// </summary>
    public delegate int mvpDcResFilter(IntPtr codeInfo, IntPtr userData);
}
