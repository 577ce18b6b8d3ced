namespace MvpCore
{
    /// <summary>
    /// Store of an empty tuple. It has no slots, so every write throws; all empty tuples share
    /// EMPTY.
    /// </summary>
    public class MvpTupleVoid : MvpTupleImplementation
    {
        public static readonly MvpTupleVoid EMPTY = new MvpTupleVoid();

        private MvpTupleVoid()
        {
        }

        public override MvpTupleType Type
        {
            get { return MvpTupleType.EMPTY; }
        }

        public override int Length
        {
            get { return 0; }
        }

        public override void SetElements(int index, MvpTupleElements value)
        {
            throw new MvpTupleAccessException(this, "Index out of range");
        }
    }
}
