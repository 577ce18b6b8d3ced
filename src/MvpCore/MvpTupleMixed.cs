namespace MvpCore
{
    /// <summary>
    /// Store of a MIXED tuple: one object per element, of any type.
    /// </summary>
    public class MvpTupleMixed : MvpTupleImplementation
    {
        private object[] o;

        public MvpTupleMixed(object o)
        {
            this.o = new object[] { o };
        }

        /// <summary>
        /// With copy the store keeps its own copy of the array, else it keeps the given array.
        /// </summary>
        public MvpTupleMixed(object[] o, bool copy)
        {
            this.o = copy ? (object[])o.Clone() : o;
        }

        public override MvpTupleType Type
        {
            get { return MvpTupleType.MIXED; }
        }

        public override int Length
        {
            get { return o.Length; }
        }

        public override object[] OArr
        {
            get { return o; }
            set { o = value; }
        }

        public override object[] ToOArr()
        {
            return (object[])o.Clone();
        }

        public override void SetElements(int index, MvpTupleElements value)
        {
            o[index] = value.O;
        }
    }
}
