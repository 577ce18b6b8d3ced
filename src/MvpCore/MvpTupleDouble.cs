namespace MvpCore
{
    /// <summary>
    /// Store of a DOUBLE tuple.
    /// </summary>
    public class MvpTupleDouble : MvpTupleImplementation
    {
        private double[] d;

        public MvpTupleDouble(double d)
        {
            this.d = new double[] { d };
        }

        /// <summary>
        /// With copy the store keeps its own copy of the array, else it keeps the given array.
        /// </summary>
        public MvpTupleDouble(double[] d, bool copy)
        {
            this.d = copy ? (double[])d.Clone() : d;
        }

        /// <summary>
        /// The floats are widened into a new double array.
        /// </summary>
        public MvpTupleDouble(float[] f)
        {
            d = new double[f.Length];
            for (int k = 0; k < f.Length; k++)
                d[k] = f[k];
        }

        public override MvpTupleType Type
        {
            get { return MvpTupleType.DOUBLE; }
        }

        public override int Length
        {
            get { return d.Length; }
        }

        public override double[] DArr
        {
            get { return d; }
            set { d = value; }
        }

        public override double[] ToDArr()
        {
            return (double[])d.Clone();
        }

        public override void SetElements(int index, MvpTupleElements value)
        {
            MvpTupleType type = value.ValueType;
            if (type != MvpTupleType.INTEGER && type != MvpTupleType.LONG && type != MvpTupleType.DOUBLE)
                throw new MvpTupleAccessException(this, "Value does not fit a double tuple");
            d[index] = value.D;
        }
    }
}
