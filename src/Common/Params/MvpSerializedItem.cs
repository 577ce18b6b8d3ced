/*
 * Holds serialized bytes in a Stream so they can move between memory and an MvpFile.
 * MvpFreadSerializedItem fills the stream from a file, MvpFwriteSerializedItem copies it to one,
 * and MvpDeserializeHomMat2d turns it back into an MvpHomMat. Each of these leaves the stream at
 * position 0, so they can follow one another in any order. Dispose or the finalizer releases the
 * stream and sets it to null.
 */
using MelvaRa;
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace MelvaRa.Common.Params
{
    /// <summary>
    /// MvpTuple序列化器
    ///  用法如下：
    ///       MvpTuple tuple；
    ///       MvpSerializedItem item = tuple.MvpSerializeTuple();
    ///       byte[] bytes = item.MvpGetSerializedData();
    ///       using (FileStream fileStream = new FileStream("tuple.dat", FileMode.Create))
    ///       {
    ///           fileStream.Write(bytes, 0, bytes.Length);
    ///       }
    ///       item.Dispose();
    /// </summary>
    public class MvpSerializedItem : IDisposable
    {
        /// <summary>
        /// 序列化/反序列化的数据流
        /// </summary>
        public Stream serializedStream;

        /// <summary>
        /// 将MvpTuple序列化后的数据写入到文件
        /// </summary>
        /// <param name="mvpFile">MvpFile文件对象</param>
        public void MvpFwriteSerializedItem(MvpFile mvpFile)
        {
            if (!mvpFile.isWriteAble)
            {
                MvpAPI.ErrorMessage(ErrorInfoEnum.MVP_ERR_INPUT_CONTROL_VALUE);
            }
            if (serializedStream == null)
            {
                MvpAPI.ErrorMessage(ErrorInfoEnum.MVP_ERR_INPUT_CONTROL_VALUE);
            }

            // Rewinds so the whole stream is copied, wherever an earlier reader left the position.
            this.serializedStream.Seek(0, System.IO.SeekOrigin.Begin);
            // The using block disposes mvpFile.file after copying, so one MvpFile serves one
            // write.
            using (mvpFile.file)
            {
                this.serializedStream.CopyTo(mvpFile.file);
            }
            this.serializedStream.Position = 0;
        }

        /// <summary>
        /// 将MvpFile文件对象中的数据读入序列化数据流
        /// </summary>
        /// <param name="mvpFile">MvpFile文件对象</param>
        public void MvpFreadSerializedItem(MvpFile mvpFile)
        {
            if (!mvpFile.isReadAble)
            {
                MvpAPI.ErrorMessage(ErrorInfoEnum.MVP_ERR_INPUT_CONTROL_VALUE);
            }
            // Any previous stream is disposed before it is replaced by a fresh MemoryStream
            // holding the file's bytes.
            if (this.serializedStream != null)
            {
                this.serializedStream.Dispose();
            }
            this.serializedStream = new System.IO.MemoryStream();
            using (mvpFile.file)
            {
                mvpFile.file.CopyTo(this.serializedStream);
            }
            // Rewound so that MvpDeserializeHomMat2d reads from the first byte.
            serializedStream.Position = 0;
        }

        /// <summary>
        /// MvpTuple序列化/反序化释放函数
        /// </summary>
        public void Dispose()
        {
            if (serializedStream != null)
            {
                serializedStream.Dispose();
                serializedStream = null;
            }
        }

        /// <summary>
        /// MvpTuple序列化/反序化键构函数
        /// </summary>
        ~MvpSerializedItem()
        {
            if (serializedStream != null)
            {
                serializedStream.Dispose();
                serializedStream = null;
            }
        }

        /// <summary>
        /// Deserialize an analytic object array
        /// </summary>
        /// <returns>返回反序列化的MvpHomMat对象</returns>
        public MvpHomMat MvpDeserializeHomMat2d()
        {
            if (serializedStream == null)
            {
                MvpAPI.ErrorMessage(ErrorInfoEnum.MVP_ERR_INPUT_CONTROL_VALUE);
            }
            serializedStream.Position = 0;
            BinaryFormatter bft = new BinaryFormatter();
            // Uses the same binder as MvpHomMat.Deserialize, so only MvpHomMat can be bound.
            bft.Binder = new MvpHomMatSerializationBinder();
            MvpHomMat homMat2D = (MvpHomMat)bft.Deserialize(serializedStream);
            serializedStream.Position = 0;
            return homMat2D;
        }
    }
}
