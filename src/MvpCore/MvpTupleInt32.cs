namespace MvpCore
{
    /// <summary>
    /// Store of an INTEGER tuple.
    /// </summary>
    public class MvpTupleInt32 : MvpTupleImplementation
    {
        private int[] i;

        public MvpTupleInt32(int i)
        {
            this.i = new int[] { i };
        }

        /// <summary>
        /// With copy the store keeps its own copy of the array, else it keeps the given array.
        /// </summary>
        public MvpTupleInt32(int[] i, bool copy)
        {
            this.i = copy ? (int[])i.Clone() : i;
        }

        public override MvpTupleType Type
        {
            get { return MvpTupleType.INTEGER; }
        }

        public override int Length
        {
            get { return i.Length; }
        }

        public override int[] IArr
        {
            get { return i; }
            set { i = value; }
        }

        public override int[] ToIArr()
        {
            return (int[])i.Clone();
        }

        public override void SetElements(int index, MvpTupleElements value)
        {
            if (value.ValueType != MvpTupleType.INTEGER)
                throw new MvpTupleAccessException(this, "Value does not fit an int tuple");
            i[index] = value.I;
        }
    }
}
