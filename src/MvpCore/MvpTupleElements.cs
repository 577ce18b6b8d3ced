using System;

namespace MvpCore
{
    /// <summary>
    /// One element of a tuple store, as returned by the MvpTuple indexer. Reading it reads the
    /// store and writing it writes the store, under the store's rule (see SetElements). Numbers
    /// read as any number type (narrowing by cast), strings only as strings, any value as object.
    /// </summary>
    public class MvpTupleElements
    {
        private readonly MvpTupleImplementation data;

        private readonly int index;

        internal MvpTupleElements(MvpTupleImplementation data, int index)
        {
            this.data = data;
            this.index = index;
        }

        /// <summary>
        /// Type of the store the element lives in.
        /// </summary>
        public MvpTupleType Type
        {
            get { return data.Type; }
        }

        /// <summary>
        /// Type of the value itself: the store's type, or for a MIXED store the type of the object
        /// held (MIXED when it is no int, long, double, float, string or IntPtr).
        /// </summary>
        internal MvpTupleType ValueType
        {
            get
            {
                int k;
                return Resolve(out k).Type;
            }
        }

        public int I
        {
            get
            {
                int k;
                MvpTupleImplementation d = Resolve(out k);
                switch (d.Type)
                {
                    case MvpTupleType.INTEGER:
                        return d.IArr[k];
                    case MvpTupleType.LONG:
                        return (int)d.LArr[k];
                    case MvpTupleType.DOUBLE:
                        return (int)d.DArr[k];
                    default:
                        throw new MvpTupleAccessException(data, "System.Int32 cannot access this element");
                }
            }
            set
            {
                data.SetElements(index, new MvpTupleElements(new MvpTupleInt32(value), 0));
            }
        }

        public long L
        {
            get
            {
                int k;
                MvpTupleImplementation d = Resolve(out k);
                switch (d.Type)
                {
                    case MvpTupleType.INTEGER:
                        return d.IArr[k];
                    case MvpTupleType.LONG:
                        return d.LArr[k];
                    case MvpTupleType.DOUBLE:
                        return (long)d.DArr[k];
                    default:
                        throw new MvpTupleAccessException(data, "System.Int64 cannot access this element");
                }
            }
            set
            {
                data.SetElements(index, new MvpTupleElements(new HTupleInt64(value), 0));
            }
        }

        public double D
        {
            get
            {
                int k;
                MvpTupleImplementation d = Resolve(out k);
                switch (d.Type)
                {
                    case MvpTupleType.INTEGER:
                        return d.IArr[k];
                    case MvpTupleType.LONG:
                        return d.LArr[k];
                    case MvpTupleType.DOUBLE:
                        return d.DArr[k];
                    default:
                        throw new MvpTupleAccessException(data, "System.Double cannot access this element");
                }
            }
            set
            {
                data.SetElements(index, new MvpTupleElements(new MvpTupleDouble(value), 0));
            }
        }

        public string S
        {
            get
            {
                int k;
                MvpTupleImplementation d = Resolve(out k);
                if (d.Type != MvpTupleType.STRING)
                    throw new MvpTupleAccessException(data, "System.String cannot access this element");
                return d.SArr[k];
            }
            set
            {
                data.SetElements(index, new MvpTupleElements(new MvpTupleString(value), 0));
            }
        }

        public object O
        {
            get
            {
                switch (data.Type)
                {
                    case MvpTupleType.INTEGER:
                        return data.IArr[index];
                    case MvpTupleType.LONG:
                        return data.LArr[index];
                    case MvpTupleType.DOUBLE:
                        return data.DArr[index];
                    case MvpTupleType.STRING:
                        return data.SArr[index];
                    case MvpTupleType.MIXED:
                        return data.OArr[index];
                    default:
                        throw new MvpTupleAccessException(data, "System.Object cannot access this element");
                }
            }
            set
            {
                data.SetElements(index, new MvpTupleElements(new MvpTupleMixed(value), 0));
            }
        }

        /// <summary>
        /// Handles are integers of the process width: written as long on 64-bit, as int on 32-bit.
        /// </summary>
        public IntPtr IP
        {
            get
            {
                int k;
                MvpTupleImplementation d = Resolve(out k);
                switch (d.Type)
                {
                    case MvpTupleType.INTEGER:
                        return new IntPtr(d.IArr[k]);
                    case MvpTupleType.LONG:
                        return new IntPtr(d.LArr[k]);
                    default:
                        throw new MvpTupleAccessException(data, "System.IntPtr cannot access this element");
                }
            }
            set
            {
                data.SetElements(index, new MvpTupleElements(ForValue(value), 0));
            }
        }

        public static implicit operator int(MvpTupleElements e)
        {
            return e.I;
        }

        public static implicit operator long(MvpTupleElements e)
        {
            return e.L;
        }

        public static implicit operator double(MvpTupleElements e)
        {
            return e.D;
        }

        public static implicit operator string(MvpTupleElements e)
        {
            return e.S;
        }

        public static implicit operator MvpTupleElements(int i)
        {
            return new MvpTupleElements(new MvpTupleInt32(i), 0);
        }

        /// <summary>
        /// The store and slot that hold the value: this element itself, or for an object of a
        /// MIXED store that has a tuple type, a one-element store of that type.
        /// </summary>
        private MvpTupleImplementation Resolve(out int k)
        {
            k = 0;
            if (data.Type == MvpTupleType.MIXED)
            {
                MvpTupleImplementation typed = ForValue(data.OArr[index]);
                if (typed != null)
                    return typed;
            }
            k = index;
            return data;
        }

        /// <summary>
        /// One-element store for a value of a tuple type, null for any other object.
        /// </summary>
        private static MvpTupleImplementation ForValue(object o)
        {
            if (o is int)
                return new MvpTupleInt32((int)o);
            if (o is long)
                return new HTupleInt64((long)o);
            if (o is double)
                return new MvpTupleDouble((double)o);
            if (o is float)
                return new MvpTupleDouble((float)o);
            if (o is string)
                return new MvpTupleString((string)o);
            if (o is IntPtr)
            {
                IntPtr ip = (IntPtr)o;
                if (CVAPI.isPlatform64)
                    return new HTupleInt64(ip.ToInt64());
                return new MvpTupleInt32(ip.ToInt32());
            }
            return null;
        }
    }
}
