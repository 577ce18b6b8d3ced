namespace MvpCore
{
    /// <summary>
    /// Store of a LONG tuple.
    /// </summary>
    public class HTupleInt64 : MvpTupleImplementation
    {
        private long[] l;

        public HTupleInt64(long l)
        {
            this.l = new long[] { l };
        }

        /// <summary>
        /// With copy the store keeps its own copy of the array, else it keeps the given array.
        /// </summary>
        public HTupleInt64(long[] l, bool copy)
        {
            this.l = copy ? (long[])l.Clone() : l;
        }

        public override MvpTupleType Type
        {
            get { return MvpTupleType.LONG; }
        }

        public override int Length
        {
            get { return l.Length; }
        }

        public override long[] LArr
        {
            get { return l; }
            set { l = value; }
        }

        public override long[] ToLArr()
        {
            return (long[])l.Clone();
        }

        public override void SetElements(int index, MvpTupleElements value)
        {
            MvpTupleType type = value.ValueType;
            if (type != MvpTupleType.INTEGER && type != MvpTupleType.LONG)
                throw new MvpTupleAccessException(this, "Value does not fit a long tuple");
            l[index] = value.L;
        }
    }
}
