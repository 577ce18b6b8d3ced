using System;

namespace MvpCore
{
    /// <summary>
    /// Typed store behind a MvpTuple. Each subclass keeps its values in one array of its own type;
    /// the typed array properties give that live array, the To…Arr methods give converted copies.
    /// </summary>
    public abstract class MvpTupleImplementation
    {
        public abstract MvpTupleType Type { get; }

        public abstract int Length { get; }

        /// <summary>
        /// Live int array of an INTEGER store; any other store throws.
        /// </summary>
        public virtual int[] IArr
        {
            get { throw new MvpTupleAccessException(this, "System.Int32[] cannot access this tuple type"); }
            set { throw new MvpTupleAccessException(this, "System.Int32[] cannot access this tuple type"); }
        }

        /// <summary>
        /// Live long array of a LONG store; any other store throws.
        /// </summary>
        public virtual long[] LArr
        {
            get { throw new MvpTupleAccessException(this, "System.Int64[] cannot access this tuple type"); }
            set { throw new MvpTupleAccessException(this, "System.Int64[] cannot access this tuple type"); }
        }

        /// <summary>
        /// Live double array of a DOUBLE store; any other store throws.
        /// </summary>
        public virtual double[] DArr
        {
            get { throw new MvpTupleAccessException(this, "System.Double[] cannot access this tuple type"); }
            set { throw new MvpTupleAccessException(this, "System.Double[] cannot access this tuple type"); }
        }

        /// <summary>
        /// Live string array of a STRING store; any other store throws.
        /// </summary>
        public virtual string[] SArr
        {
            get { throw new MvpTupleAccessException(this, "System.String[] cannot access this tuple type"); }
            set { throw new MvpTupleAccessException(this, "System.String[] cannot access this tuple type"); }
        }

        /// <summary>
        /// Live object array of a MIXED store; any other store throws.
        /// </summary>
        public virtual object[] OArr
        {
            get { throw new MvpTupleAccessException(this, "System.Object[] cannot access this tuple type"); }
            set { throw new MvpTupleAccessException(this, "System.Object[] cannot access this tuple type"); }
        }

        // The conversions read every element as the element view does: numbers convert to each
        // other by cast, strings only to strings, everything to object.
        public virtual int[] ToIArr()
        {
            int[] result = new int[Length];
            for (int i = 0; i < result.Length; i++)
                result[i] = GetElement(i).I;
            return result;
        }

        public virtual long[] ToLArr()
        {
            long[] result = new long[Length];
            for (int i = 0; i < result.Length; i++)
                result[i] = GetElement(i).L;
            return result;
        }

        public virtual double[] ToDArr()
        {
            double[] result = new double[Length];
            for (int i = 0; i < result.Length; i++)
                result[i] = GetElement(i).D;
            return result;
        }

        public virtual string[] ToSArr()
        {
            string[] result = new string[Length];
            for (int i = 0; i < result.Length; i++)
                result[i] = GetElement(i).S;
            return result;
        }

        public virtual float[] ToFArr()
        {
            float[] result = new float[Length];
            for (int i = 0; i < result.Length; i++)
                result[i] = (float)GetElement(i).D;
            return result;
        }

        public virtual IntPtr[] ToIPArr()
        {
            IntPtr[] result = new IntPtr[Length];
            for (int i = 0; i < result.Length; i++)
                result[i] = GetElement(i).IP;
            return result;
        }

        public virtual object[] ToOArr()
        {
            object[] result = new object[Length];
            for (int i = 0; i < result.Length; i++)
                result[i] = GetElement(i).O;
            return result;
        }

        /// <summary>
        /// View on the element at index: reading it reads the store, writing it writes the store.
        /// </summary>
        public virtual MvpTupleElements GetElement(int index)
        {
            return new MvpTupleElements(this, index);
        }

        /// <summary>
        /// Writes the value of an element into slot index. A store takes values of its own type
        /// and narrower numbers (int into long, int and long into double); MIXED takes any value.
        /// </summary>
        public abstract void SetElements(int index, MvpTupleElements value);

        /// <summary>
        /// Writes all values of source from slot index on, under the rule of SetElements, and
        /// returns the number of values written.
        /// </summary>
        public virtual int CopyFrom(MvpTupleImplementation source, int index)
        {
            for (int i = 0; i < source.Length; i++)
                SetElements(index + i, source.GetElement(i));
            return source.Length;
        }

        /// <summary>
        /// The stores hold managed arrays only, so there is nothing to free.
        /// </summary>
        public virtual void Dispose()
        {
        }

        /// <summary>
        /// A new store of the given type with length default values (EMPTY gives the shared empty
        /// store).
        /// </summary>
        public static MvpTupleImplementation CreateInstanceForType(MvpTupleType type, int length)
        {
            switch (type)
            {
                case MvpTupleType.EMPTY:
                    return MvpTupleVoid.EMPTY;
                case MvpTupleType.INTEGER:
                    return new MvpTupleInt32(new int[length], false);
                case MvpTupleType.LONG:
                    return new HTupleInt64(new long[length], false);
                case MvpTupleType.DOUBLE:
                    return new MvpTupleDouble(new double[length], false);
                case MvpTupleType.STRING:
                    return new MvpTupleString(new string[length], false);
                case MvpTupleType.MIXED:
                    return new MvpTupleMixed(new object[length], false);
                default:
                    throw new MvpTupleAccessException("Inconsistent tuple state encountered");
            }
        }
    }
}
