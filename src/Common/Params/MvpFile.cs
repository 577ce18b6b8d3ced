using System.IO;

namespace MelvaRa.Common.Params
{
    /// <summary>
    /// MvpFile文件对象: a stream with what it may be used for.
    /// </summary>
    public class MvpFile
    {
        public Stream file;

        public bool isReadAble;

        public bool isWriteAble;
    }
}
