/*
 * Defines the wrapper's exception types and the root of its object types. MvpException carries an
 * integer code beside its message, and MvpTupleAccessException adds the accessed tuple to the
 * message. MvpObject's operations test the runtime subtype (image, regions or contours) and
 * forward to that subtype's own routine. When the subtype is not handled they return an empty
 * MvpObject or throw, depending on the method. Whether an object is initialized is tracked two
 * ways: RawDataPtr on the base class, and the key on MvpObject, whose IsInitialized hides the base
 * check.
 */
using System;
using System.Linq;
using MelvaRa.Common;

namespace MvpCore
{
    /// <summary>
    /// Mvp exception class.
    /// </summary>
    public class MvpException : ApplicationException
    {
        /// <summary>
        /// Each constructor assigns this field: -1 when no code is given, the given code otherwise.
        /// </summary>
        private int err = 2;

        /// <summary>
        /// Initializes a new instance of the <see cref="MvpException"/> class.
        /// </summary>
        public MvpException(string sInfo, Exception inner) : base(sInfo, inner)
        {
            err = -1;
        }
        /// <summary>
        /// Chains to the message constructor, which sets -1, and then replaces that with the
        /// supplied code; the two-argument overload below passes null as the inner exception.
        /// </summary>
        public MvpException(int err, string sInfo, Exception inner) : this(sInfo, inner)
        {
            this.err = err;
        }
        public MvpException(int err, string sInfo) : this(err, sInfo, null)
        {

        }
        /// <summary>
        /// Initializes a new instance of the <see cref="MvpException"/> class.
        /// </summary>
        public MvpException(string sInfo) : base(sInfo)
        {
            err = -1;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MvpException"/> class.
        /// </summary>
        public MvpException()
        {
            err = -1;
        }

        public int GetErrorCode()
        {
            return err;
        }
        public string GetErrorMessage()
        {
            return this.Message;
        }
    }

    /// <summary>
    /// 元组类型不一致的异常类。
    /// </summary>
    public class MvpTupleAccessException : MvpException
    {
        /// <summary>
        /// Quotes the text and appends the sender's ToString result, so info bad index becomes 'bad
        /// index' when accessing 'sender text'. With a null sender the text is returned unchanged,
        /// without quotes.
        /// </summary>
        private static string BuildMessage(MvpTupleImplementation sender, string sInfo)
        {
            string message = sInfo;
            if (sender != null)
            {
                message = "'" + message + "' when accessing '" + sender + "'";
            }

            return message;
        }

        /// <summary>
        /// Every other overload ends here, and the base class receives the composed message.
        /// </summary>
        internal MvpTupleAccessException(MvpTupleImplementation sender, string sInfo, Exception inner)
            : base(BuildMessage(sender, sInfo), null)
        {
        }

        internal MvpTupleAccessException(MvpTupleImplementation sender, string sInfo)
            : this(sender, sInfo, null)
        {
        }

        /// <summary>
        /// Supplies the default text Illegal operation on Tuple when only the sender is known.
        /// </summary>
        internal MvpTupleAccessException(MvpTupleImplementation sender)
            : this(sender, "Illegal operation on Tuple")
        {
        }

        internal MvpTupleAccessException(string sInfo, Exception inner)
            : this(null, sInfo, inner)
        {
        }

        internal MvpTupleAccessException(string sInfo)
            : this(null, sInfo)
        {
        }

        /// <summary>
        /// The cast picks the sender overload. Because the sender is null, the message is just the
        /// default text, with no accessing suffix.
        /// </summary>
        internal MvpTupleAccessException()
            : this((MvpTupleImplementation)null)
        {
        }
    }



    /// <summary>
    /// Base class of most Mvp data types.
    /// The object behind such a type can be replaced independent of the variables.
    /// </summary>
    public abstract class MvpObjectBase
    {
        public abstract void Dispose();

        /// <summary>
        /// True exactly when RawDataPtr is non-zero.
        /// </summary>
        public bool IsInitialized()
        {
            if (RawDataPtr != IntPtr.Zero)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Internal, so code in this assembly can attach a native pointer; the zero default means
        /// not initialized.
        /// </summary>
        internal IntPtr RawDataPtr = IntPtr.Zero;
        protected MvpObjectBase()
        {
        }


    }

    /// <summary>
    /// Base class of most Mvp data types.
    /// The object behind such a type can be replaced independent of the variables.
    /// </summary>
    public abstract class MvpObjectBase<T> : MvpObjectBase, IDisposable
    {
        internal T Data
        {
            get { return data; }
        }

        protected T data;

        protected MvpObjectBase()
        {
        }

        /// <summary>
        /// Disposes the wrapped value only when it implements IDisposable, then resets it to
        /// default(T), so Data returns null afterwards for reference types.
        /// </summary>
        public override void Dispose()
        {
            if (data != null && data is IDisposable)
                ((IDisposable)data).Dispose();
            data = default(T);
            
        }
    }

    /// <summary>
    /// 所有Mvp算子库中的类型的根类
    /// </summary>
    [Serializable()]
    public class MvpObject : MvpObjectBase
    {

        /// <summary>
        /// Lifecycle marker: 1 after the default constructor or GenEmptyObj, -1 after Dispose, and
        /// any value passed to the int constructor.
        /// </summary>
        protected int State = 0;
        /// <summary>
        /// The text unknow means no key has been assigned. The hiding IsInitialized compares
        /// against this exact spelling, so both must stay in step.
        /// </summary>
        internal string key = "unknow";


        public MvpObject()
        {
            State = 1;
        }

        /// <summary>
        /// Constructor used internally by some operators to initialize an object from a tuple handle.
        /// 构造器由一些算子内部调用，用于从元组的对象的句柄进行一个对象的初始化。
        /// </summary>
        public MvpObject(int state)
        {
            this.State = state;
        }

        /// <summary>
        /// Accesses a single object.
        /// 访问一个单独的对象。
        /// </summary>
        public MvpObject this[MvpTuple index]
        {

            // Forwards to SelectObj, so an unsupported subtype throws MvpException here as well.
            get { return SelectObj(index); }

        }

        /// <summary>
        /// Returns a fresh default MvpObject (State 1, key unknow); neither this instance's subtype
        /// nor its contents are carried over.
        /// </summary>
        public MvpObject Clone()
        {
            MvpObject copy = new MvpObject();

            return copy;

        }

        /// <summary>
        /// copy一个空对象。
        /// </summary>
        public void GenEmptyObj()
        {
            // Resets only State to 1; key and any subtype data are left as they were.
            State = 1;

        }

        /// <summary>
        /// get object from caller Mvpobject.
        /// 从原对像中获取一个对像
        /// </summary>
        /// <param name="index">特征读取的起始位置</param>
        /// <param name="numObj">一共读取的数量</param>
        /// <returns></returns>
        public MvpObject CopyObj(int index, int numObj)
        {
            // Dispatches on the runtime subtype. Images are copied whole by MvpCopyImage, ignoring
            // index and numObj. Regions and contours pass both values on. Any other type gets a
            // new empty MvpObject.
            if (this is MelvaRa.Common.Params.MvpImage)
            {
                return (this as MelvaRa.Common.Params.MvpImage).MvpCopyImage();
            }
            else if (this is MelvaRa.Region.Params.MvpRegions)
            {
                return (this as MelvaRa.Region.Params.MvpRegions).MvpCopyRegion(index, numObj);
            }
            else if (this is MelvaRa.MvpContour.Params.MvpContours)
            {
                return (this as MelvaRa.MvpContour.Params.MvpContours).MvpCopyContourXld(index, numObj);
            }
            else
                return new MvpObject();

        }

        /// <summary>
        /// 将对象与原对象进行拼接。
        /// </summary>
        /// <param name="objects2">New object</param>
        /// <returns></returns>
        public MvpObject ConcatObj(MvpObject objects2)
        {
            // Only regions and contours can be concatenated. objects2 is cast with as, so an
            // argument of another subtype reaches the subtype's routine as null. Images and plain
            // objects yield a new empty MvpObject.
            if (this is MelvaRa.Region.Params.MvpRegions)
            {
                return (this as MelvaRa.Region.Params.MvpRegions).MvpConcatRegion(objects2 as MelvaRa.Region.Params.MvpRegions);
            }
            else if (this is MelvaRa.MvpContour.Params.MvpContours)
            {
                return (this as MelvaRa.MvpContour.Params.MvpContours).MvpConcatContourXld(objects2 as MelvaRa.MvpContour.Params.MvpContours);
            }
            else
                return new MvpObject();
        }

        /// <summary>
        /// 从原对象中读取一个特征出来。
        /// </summary>
        /// <param name="index">特征的索引</param>
        /// <returns>返回对象</returns>
        public MvpObject SelectObj(MvpTuple index)
        {
            // Images give an empty MvpObject. Regions and contours select using the integer array
            // held in the tuple. Any other type throws MvpException.
            if (this is MelvaRa.Common.Params.MvpImage)
            {
                return new MvpObject();
            }
            else if (this is MelvaRa.Region.Params.MvpRegions)
            {
                int[] get_index = index.IArr;
                return (this as MelvaRa.Region.Params.MvpRegions).MvpSelectRegion(get_index);
            }
            else if (this is MelvaRa.MvpContour.Params.MvpContours)
            {
                int[] get_index = index.IArr;
                return (this as MelvaRa.MvpContour.Params.MvpContours).MvpSelectContourXld(get_index);
            }
            else
                throw new MvpException("Not define object class");
        }

        /// <summary>
        /// Uses the same dispatch as the tuple overload, but wraps the single index in a
        /// one-element array.
        /// </summary>
        public MvpObject SelectObj(int index)
        {
            if (this is MelvaRa.Common.Params.MvpImage)
            {
                return new MvpObject();
            }
            else if (this is MelvaRa.Region.Params.MvpRegions)
            {
                int[] get_index = new int[1] { index };
                return (this as MelvaRa.Region.Params.MvpRegions).MvpSelectRegion(get_index);
            }
            else if (this is MelvaRa.MvpContour.Params.MvpContours)
            {
                int[] get_index = new int[1] { index };
                return (this as MelvaRa.MvpContour.Params.MvpContours).MvpSelectContourXld(get_index);
            }
            else
                throw new MvpException("Not define object class");
        }

        /// <summary>
        /// 从原对象中移除的一个特征。
        /// </summary>
        /// <param name="index">特征的索引</param>
        /// <returns>返回对象</returns>

        public MvpObject RemoveObj(MvpTuple index)
        {
            if (this is MelvaRa.Common.Params.MvpImage)
            {
                return new MvpObject();
            }
            else if (this is MelvaRa.Region.Params.MvpRegions)
            {
                // Builds the complement and selects it: the kept indices run from 1 to CountObj()
                // minus the removed one. With 4 objects and index 2 the kept set is {1, 3, 4}; an
                // index outside 1..4 keeps all four.
                int[] get_index = new int[1] { (int)index };
                // Removing keeps all other objects (indices 1-based, as in MvpCopyRegion).
                int[] keep_index = Enumerable.Range(1, CountObj()).Except(get_index).ToArray();

                return (this as MelvaRa.Region.Params.MvpRegions).MvpSelectRegion(keep_index);
            }
            else if (this is MelvaRa.MvpContour.Params.MvpContours)
            {
                // Same complement as the region branch, but the count comes from the contours'
                // nContours.
                int[] get_index = new int[1] { (int)index };
                int[] keep_index = Enumerable.Range(1, CountObj()).Except(get_index).ToArray();

                return (this as MelvaRa.MvpContour.Params.MvpContours).MvpSelectContourXld(keep_index);
            }
            else
                throw new MvpException("Not define object class");
        }
        public MvpObject RemoveObj(int index)
        {
            // Converts the int to a tuple, and the shared overload casts it back to int.
            return RemoveObj((MvpTuple)index);
        }

        /// <summary>
        /// 判断对象是否相等
        /// </summary>
        /// <param name="objects2">用来判断是否相等的对象</param>
        /// <returns>返回是否相等</returns>

        public int TestEqualObj(MvpObject objects2)
        {
            // Both operands must be the same subtype; mixed or unsupported pairs fall through to
            // the last branch.
            if (this is MelvaRa.Common.Params.MvpImage && objects2 is MelvaRa.Common.Params.MvpImage)
            {
                return (this as MelvaRa.Common.Params.MvpImage).MvpTestEqualImage(objects2 as MelvaRa.Common.Params.MvpImage);
            }
            else if (this is MelvaRa.Region.Params.MvpRegions && objects2 is MelvaRa.Region.Params.MvpRegions)
            {
                int result = 0;
                MelvaRa.Region.Params.MvpRegionStruct stru_reg1 = MelvaRa.Region.Params.MvpRegionsExtesion.GetRegionStruct(this as MelvaRa.Region.Params.MvpRegions);
                MelvaRa.Region.Params.MvpRegionStruct stru_reg2 = MelvaRa.Region.Params.MvpRegionsExtesion.GetRegionStruct(objects2 as MelvaRa.Region.Params.MvpRegions);
                // Two empty region sets count as equal without any native call.
                if (stru_reg1.nRegions == 0 && stru_reg2.nRegions == 0)
                {
                    return 1;
                }

                // isEqual starts at -1 and result at 0. Unless the native call sets isEqual to 1,
                // equalPtr is never read and the method returns 0.
                IntPtr equalPtr = IntPtr.Zero; int isEqual = -1;
                int err = MelvaRa.Region.RegionApi.mvpTestEqualRegion(ref stru_reg1, ref stru_reg2, ref equalPtr, ref isEqual);
                if (1 == isEqual)
                    result = MarshalTool.MarshalPtrToStruct<int>(equalPtr);
                MvpAPI.ErrorMessage(err);
                // Releases the native result buffer after the value has been copied out of it.
                MelvaRa.Region.RegionApi.mvpClearRegionTuple(equalPtr);
                return result;

            }
            else if (this is MelvaRa.MvpContour.Params.MvpContours && objects2 is MelvaRa.MvpContour.Params.MvpContours)
            {

                return (this as MelvaRa.MvpContour.Params.MvpContours).MvpTestEqualContours(objects2 as MelvaRa.MvpContour.Params.MvpContours);
            }
            else
            {
                // Reports the input-value error through MvpAPI; if that call returns, the result
                // is 0.
                MvpAPI.ErrorMessage(ErrorInfoEnum.MVP_ERR_INPUT_CONTROL_VALUE);
                return 0;
            }

        }

        /// <summary>
        /// 返回对象中特征的个数。
        /// </summary>
        /// <returns>返回个数</returns>
        public int CountObj()
        {
            // Images and plain MvpObject instances report 0.
            if (this is MelvaRa.Region.Params.MvpRegions)
            {
                return (this as MelvaRa.Region.Params.MvpRegions).MvpCountRegion();
            }
            else if (this is MelvaRa.MvpContour.Params.MvpContours)
            {
                return (this as MelvaRa.MvpContour.Params.MvpContours).nContours;
            }
            else
                return 0;
        }

        /// <summary>
        /// 返回对象的类型。
        /// </summary>
        /// <returns>返回类型</returns>
        public MvpTuple GetObjClass()
        {
            // Returns image, region or xld. Any other type throws MvpTupleAccessException whose
            // message is just unknow, because no sender is given.
            if (this is MelvaRa.Common.Params.MvpImage)
            {
                return new MvpTuple("image");
            }
            else if (this is MelvaRa.Region.Params.MvpRegions)
            {
                return new MvpTuple("region");
            }
            else if (this is MelvaRa.MvpContour.Params.MvpContours)
            {
                return new MvpTuple("xld");
            }
            else
                throw new MvpTupleAccessException("unknow");
        }
        /// <summary>
        /// 清空数据的数据
        /// </summary>

        public override void Dispose()
        {
            // Only sets State to -1; RawDataPtr, key and any subtype data are not touched by this
            // override.
            State = -1;

        }

        /// <summary>
        /// Sends each supported subtype to the matching display call on the window; other types
        /// throw MvpException.
        /// </summary>
        public void DispObj(MelvaRa.WindowsControls.WindowsClasss.MvpWindow windowHandle)
        {

            if (this is MelvaRa.Common.Params.MvpImage)
            {
                windowHandle.DispImage(this as MelvaRa.Common.Params.MvpImage);
            }
            else if (this is MelvaRa.Region.Params.MvpRegions)
            {
                windowHandle.DispRegion(this as MelvaRa.Region.Params.MvpRegions);
            }
            else if (this is MelvaRa.MvpContour.Params.MvpContours)
            {


                windowHandle.DispXld(this as MelvaRa.MvpContour.Params.MvpContours);
            }
            else
                throw new MvpException("Not define object class");
        }

        public string Key
        {
            get { return key; }
        }

        /// <summary>
        /// Hides the base method instead of overriding it. A call through an MvpObjectBase
        /// reference still tests RawDataPtr, while a call through MvpObject tests key.
        /// </summary>
        public new bool IsInitialized()
        {
            if (key != "unknow")
            {
                return true;
            }
            return false;
        }
    }


}
