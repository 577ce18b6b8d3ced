namespace MvpCore
{
    /// <summary>
    /// Store of a STRING tuple.
    /// </summary>
    public class MvpTupleString : MvpTupleImplementation
    {
        private string[] s;

        public MvpTupleString(string s)
        {
            this.s = new string[] { s };
        }

        /// <summary>
        /// With copy the store keeps its own copy of the array, else it keeps the given array.
        /// </summary>
        public MvpTupleString(string[] s, bool copy)
        {
            this.s = copy ? (string[])s.Clone() : s;
        }

        public override MvpTupleType Type
        {
            get { return MvpTupleType.STRING; }
        }

        public override int Length
        {
            get { return s.Length; }
        }

        public override string[] SArr
        {
            get { return s; }
            set { s = value; }
        }

        public override string[] ToSArr()
        {
            return (string[])s.Clone();
        }

        public override void SetElements(int index, MvpTupleElements value)
        {
            if (value.ValueType != MvpTupleType.STRING)
                throw new MvpTupleAccessException(this, "Value does not fit a string tuple");
            s[index] = value.S;
        }
    }
}
