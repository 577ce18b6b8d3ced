/*
 * Sets out how MvpTuple behaves: the element type it takes from its input, widening from INTEGER
 * to LONG to DOUBLE in arithmetic, conversions and indexed access, element writes that may only
 * widen, concatenation, comparison over the shared prefix, sorting and statistics, regex and
 * formatting on strings, and generated sequences. Errors surface as MvpTupleAccessException. A
 * private comparer gives a tolerance for comparing double sequences.
 */
using MvpCore;
using Xunit;

namespace MelvaRa.Tests
{
    public class TupleTests
    {
        [Fact]
        public void ArithmeticWidensIntToLongToDouble()
        {
            MvpTuple t = new[] { 1, 2, 3 };
            t = t * 2.0;
            Assert.Equal(MvpTupleType.DOUBLE, t.Type);
            Assert.Equal(new[] { 2.0, 4.0, 6.0 }, t.ToDArr());

            MvpTuple ints = new[] { 7, -7 };
            Assert.Equal(MvpTupleType.INTEGER, (ints / 2).Type);
            // Integer division truncates toward zero: 7 / 2 = 3 and -7 / 2 = -3, not -4.
            Assert.Equal(new[] { 3, -3 }, (ints / 2).ToIArr());
            // A one-element LONG operand is applied to each element: 7 + 10 = 17 and -7 + 10 = 3,
            // and the result becomes LONG.
            MvpTuple longs = ints + new MvpTuple(10L);
            Assert.Equal(MvpTupleType.LONG, longs.Type);
            Assert.Equal(new long[] { 17, 3 }, longs.ToLArr());
            Assert.Equal(new[] { 8.5, 1.5 }, (longs / new MvpTuple(2.0, 2.0)).ToDArr());
            // The minimum -3_000_000_000 lies below the int range, so the result must be LONG for
            // the value to survive.
            Assert.Equal(new long[] { -3_000_000_000, -3_000_000_000 }, new MvpTuple(1, 8).TupleMin2(-3_000_000_000L).ToLArr());
            // A zero divisor element throws rather than giving infinity.
            Assert.Throws<MvpTupleAccessException>(() => ints / new MvpTuple(1, 0));
        }

        [Fact]
        public void TuplesOfEachTypeIndexAndConvert()
        {
            Assert.Equal(MvpTupleType.EMPTY, new MvpTuple().Type);
            // Floats are stored as DOUBLE; there is no separate float type.
            Assert.Equal(MvpTupleType.DOUBLE, new MvpTuple(1.5f, 2.5f).Type);
            // A bool becomes LONG in a 64-bit process and INTEGER in a 32-bit one.
            Assert.Equal(System.IntPtr.Size == 8 ? MvpTupleType.LONG : MvpTupleType.INTEGER, new MvpTuple(true).Type);
            MvpTuple d = new[] { 1.9, -2.5 };
            // Conversion to int truncates: 1.9 gives 1 and -2.5 gives -2.
            Assert.Equal(new[] { 1, -2 }, d.ToIArr());
            Assert.Equal(1.9f, d.ToFArr()[0]);
            Assert.Equal(3.0, new MvpTuple(3)[0].D);

            MvpTuple mixed = new MvpTuple(new object[] { 4, 2.5, "a" });
            Assert.Equal(MvpTupleType.MIXED, mixed.Type);
            Assert.Equal(4L, mixed[0].L);
            Assert.Equal(2.5, (double)mixed[1]);
            Assert.Equal("a", (string)mixed[2]);
            // Reading a string element as an integer throws.
            Assert.Throws<MvpTupleAccessException>(() => mixed[2].I);

            MvpTuple s = new[] { "x", "y" };
            Assert.Throws<MvpTupleAccessException>(() => s.ToDArr());
            // Index 2 is past the end of a two-element tuple.
            Assert.Throws<MvpTupleAccessException>(() => s[2]);
            Assert.Throws<MvpTupleAccessException>(() => new MvpTuple().I);
        }

        [Fact]
        public void ElementWritesGoIntoTheStoreAndOnlyWiden()
        {
            int[] source = { 1, 2, 3 };
            MvpTuple t = source;
            MvpTuple copy = t.Clone();
            t[0] = 10;
            t.I = 20;
            // Changing the source array after the conversion doesn't reach t, so the conversion
            // copied it.
            source[1] = 0;
            Assert.Equal(new[] { 20, 2, 3 }, t.ToIArr());
            Assert.Equal(new[] { 1, 2, 3 }, copy.ToIArr());

            MvpTuple d = new[] { 0.5, 1.5 };
            // An int written into a DOUBLE tuple widens to 20.0; the reverse write below would
            // narrow and throws.
            d[1] = t[0];
            Assert.Equal(20.0, d[1].D);
            Assert.Throws<MvpTupleAccessException>(() => t[1] = d[0]);
            // an empty tuple takes a first element of the written type
            MvpTuple empty = new MvpTuple();
            empty[0] = 1;
            Assert.Equal(new[] { 1 }, empty.ToIArr());
            MvpTuple text = new MvpTuple();
            text.S = "a";
            Assert.Equal(new[] { "a" }, text.ToSArr());
            // On an empty tuple only index 0 can be written; index 1 throws.
            Assert.Throws<MvpTupleAccessException>(() => new MvpTuple()[1] = 1);
        }

        [Fact]
        public void ConcatKeepsTheLeftTypeOrTakesTheRightOneWhenEmpty()
        {
            MvpTuple t = new MvpTuple();
            // Appending to an empty tuple takes on the INTEGER type of the right side.
            t.Append(new MvpTuple(1, 2));
            t.Append(3);
            Assert.Equal(MvpTupleType.INTEGER, t.Type);
            Assert.Equal(new[] { 1, 2, 3 }, t.ToIArr());
            // A DOUBLE left side widens the appended ints to 1.0, 2.0, 3.0.
            Assert.Equal(new[] { 0.5, 1, 2, 3 }, new MvpTuple(0.5).TupleConcat(t).ToDArr());
            Assert.Equal(new[] { 1, 2, 3, 4, 5 }, new MvpTuple(1).TupleConcat(new MvpTuple(2, 3), new MvpTuple(4, 5)).ToIArr());
            // Appending 0.5 to an INTEGER tuple would narrow, so it throws.
            Assert.Throws<MvpTupleAccessException>(() => t.TupleConcat(0.5));
        }

        [Fact]
        public void ComparisonsAreLexicographicOverTheSharedPrefix()
        {
            MvpTuple a = new[] { 1, 2, 3 };
            // Only the first two elements are compared: 1 = 1, then 2 < 5.
            Assert.True(a < new MvpTuple(1, 5));
            Assert.True(a > new MvpTuple(1.0, 1.5));
            Assert.False(a < a.Clone());
            Assert.True(a >= a.Clone() && a <= a.Clone());
            // The lengths and types differ, yet the result is 1, because only the shared prefix 1,
            // 2 is compared.
            Assert.Equal(1, (int)a.TupleEqual(new MvpTuple(1L, 2L)));
            // Each element is compared with 2: 1 gives 1, while 2 and 3 give 0.
            Assert.Equal(new[] { 1, 0, 0 }, a.TupleLessElem(2).ToIArr());
            Assert.True(new MvpTuple("abc") < "abd");
        }

        [Fact]
        public void SortingAndStatistics()
        {
            MvpTuple t = new[] { 3, 1, 3, 2 };
            Assert.Equal(new[] { 1, 2, 3, 3 }, t.TupleSort().ToIArr());
            // The index order 1, 3, 0, 2 points at 1, 2, 3, 3; the two 3s keep their original
            // order, 0 before 2.
            Assert.Equal(new[] { 1, 3, 0, 2 }, t.TupleSortIndex().ToIArr());
            // Sorting returns a new tuple and leaves t as it was.
            Assert.Equal(new[] { 3, 1, 3, 2 }, t.ToIArr());
            // For four values the median is the element at index 2 of the sorted list 1, 2, 3, 3,
            // so 3 rather than the mean 2.5.
            Assert.Equal(3, t.TupleMedian().I);
            Assert.Equal(9, t.TupleSum().I);
            Assert.Equal(new[] { "a", "b", "c" }, new MvpTuple("c", "a", "b").TupleSort().ToSArr());
            Assert.Equal(new[] { 0, 2 }, t.TupleFind(3).ToIArr());
        }

        [Fact]
        public void StringAndRegexOperations()
        {
            MvpTuple s = new[] { "apple", "Banana", "cherry" };
            // The second tuple element is an option; with ignore_case, both "apple" and "Banana"
            // match ^[ab].
            Assert.Equal(new[] { "apple", "Banana" }, s.TupleRegexpSelect(new MvpTuple("^[ab]", "ignore_case")).ToSArr());
            // invert_match keeps what doesn't match: "apple" contains pp and "Banana" contains an,
            // which leaves "cherry".
            Assert.Equal(new[] { "cherry" }, s.TupleRegexpSelect(new MvpTuple("an|pp", "invert_match")).ToSArr());
            Assert.Equal(new[] { "bAnAnA" }, s.TupleRegexpReplace(new MvpTuple("a", "replace_all"), "A").TupleRegexpReplace("^B", "b").ToSArr());
            // The split pattern is a regex, so both the comma and the semicolon separate the
            // parts.
            Assert.Equal(new[] { "a", "b", "c" }, new MvpTuple("a,b;c").TupleSplit("[,;]").ToSArr());
            Assert.Equal(new[] { "  1.50", "FF" }, new MvpTuple(1.5).TupleString("6.2f").TupleConcat(new MvpTuple(255).TupleString("x")).ToSArr());
            Assert.Equal(new[] { "   ab" }, new MvpTuple("ab").TupleString(".5s").ToSArr());
            // the matched text is replaced literally
            Assert.Equal(new[] { "f[x)" }, new MvpTuple("f(x)").TupleRegexpReplace("\\(", "[").ToSArr());
            // With replace_all, both escaped dots become underscores, not only the first.
            Assert.Equal(new[] { "a_b_c" }, new MvpTuple("a.b.c").TupleRegexpReplace(new MvpTuple("\\.", "replace_all"), "_").ToSArr());
        }

        [Fact]
        public void GenSequenceCountsTheStartAndEveryWholeStep()
        {
            // The end value 10 is reached exactly after three steps of 3, so it is included.
            Assert.Equal(new[] { 1, 4, 7, 10 }, MvpTuple.TupleGenSequence(1, 10, 3).ToIArr());
            // A fifth value, 1.2, would pass the end of 1, so only four values come out; the
            // tolerance absorbs rounding in 0.3 steps.
            Assert.Equal(new[] { 0, 0.3, 0.6, 0.9 }, MvpTuple.TupleGenSequence(0, 1, 0.3).ToDArr(), new DoubleTolerance());
            // A long start value makes the sequence LONG.
            Assert.Equal(new long[] { 5, 7, 9 }, MvpTuple.TupleGenSequence(5L, 9, 2).ToLArr());
        }

        private class DoubleTolerance : System.Collections.Generic.IEqualityComparer<double>
        {
            public bool Equals(double x, double y) { return System.Math.Abs(x - y) < 1e-9; }
            /// <summary>
            /// A constant hash keeps values that Equals treats as equal within 1e-9 from ever
            /// having different hash codes.
            /// </summary>
            public int GetHashCode(double d) { return 0; }
        }
    }
}
