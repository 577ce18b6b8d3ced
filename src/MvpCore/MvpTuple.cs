/*
 * Wraps one typed storage object in the data field, which holds integers, longs, doubles, strings,
 * mixed objects or an empty marker. Indexers, array and single-value accessors, constructors and
 * implicit conversions move values in and out, and some of them swap the store for one of another
 * type. Apart from Append, Dispose and the setters, the Tuple* operations read the typed arrays,
 * compute into fresh arrays and wrap those in new tuples, so the receiver is left unchanged. The
 * arithmetic and min/max operations pair elements when lengths match, broadcast a one-element
 * operand across the other, and widen mixed numeric types toward long or double. Whole-tuple
 * comparisons return a one-element integer tuple of 0 or 1, and the relational operators read that
 * value back through the int conversion.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;


namespace MvpCore
{
    // Tuple of MvpTupleImplementation instances of any type
    public class MvpTuple
    {
        /// <summary>
        /// This is the only state the class has: type, length and every element live in this store.
        /// Constructors fill it, while the array setters, the indexer setter on an EMPTY tuple and
        /// Append replace it with a new object. The internal constructor adopts a store built
        /// elsewhere, which is how TupleConcat hands its freshly filled store to the result without
        /// another copy.
        /// </summary>
        internal MvpTupleImplementation data;

        /// <summary>
        /// Reads the type of whichever store data holds at the moment of the call, so one tuple can
        /// report different types over its life. For example, assigning DArr to an INTEGER tuple
        /// replaces the store with an MvpTupleDouble, and later reads follow that new object.
        /// </summary>
        public MvpTupleType Type
        {
            get
            {
                return data.Type;
            }
        }

        /// <summary>
        /// Element count of the current store. The indexer getter, the broadcasting rules of the
        /// binary operations and the loop bounds in the Tuple* methods all read it. A Length of
        /// exactly 1 is what selects the scalar branches of the arithmetic and comparison methods.
        /// </summary>
        public int Length
        {
            get
            {
                return data.Length;
            }
        }

        /// <summary>
        /// Method form of Length with no logic of its own, so it reports the count of the current
        /// store exactly as the property does.
        /// </summary>
        public Int32 TupleLength()
        {
            return Length;
        }

        // Element-access:
        public MvpTupleElements this[Int32 index]
        {
            get
            {
                // Bounds are checked here against the store length before the store is asked for
                // the element. A negative index, or one equal to Length, raises
                // MvpTupleAccessException instead of reaching GetElement. For a three-element
                // tuple, indices 0 to 2 pass and 3 throws.
                if ((index < 0) || (index >= this.data.Length))
                    throw new MvpTupleAccessException("Index out of range");
                else
                    return this.data.GetElement(index);
            }

            // Writing can replace the store before SetElements runs, so code that kept a reference
            // to data from before an assignment may hold an object this tuple no longer uses.
            set
            {
                // This check runs before the EMPTY conversion, so it reads the length of the
                // current store, counting the one slot that the conversion gives an EMPTY tuple.
                if (index < 0 || index >= (this.data.Type == MvpTupleType.EMPTY ? 1 : data.Length))
                    throw new MvpTupleAccessException("Index out of range");

                // A store of type EMPTY has no typed slot to write into. It is first swapped for a
                // one-slot store of the incoming element's type, filled with a placeholder, and
                // SetElements then writes into that slot. Assigning a STRING element at index 0 of
                // new MvpTuple() therefore turns the tuple into a one-element MvpTupleString
                // store.
                if (this.data.Type == MvpTupleType.EMPTY)
                {
                    // The new store type follows the element being written, not the tuple. An
                    // element whose Type is EMPTY, or any type outside the five listed cases,
                    // reaches the default branch and throws, so an empty element cannot seed an
                    // empty tuple.
                    switch (value.Type)
                    {
                        case MvpTupleType.INTEGER:
                            this.data = new MvpTupleInt32(0);
                            break;
                        case MvpTupleType.LONG:
                            this.data = new HTupleInt64(0L);
                            break;
                        case MvpTupleType.DOUBLE:
                            this.data = new MvpTupleDouble(0);
                            break;
                        case MvpTupleType.STRING:
                            this.data = new MvpTupleString("");
                            break;
                        case MvpTupleType.MIXED:
                            this.data = new MvpTupleMixed((object)0);
                            break;
                        default:
                            throw new MvpTupleAccessException("Inconsistent tuple state encountered");
                    }
                }

                // For stores that were not EMPTY, this level does no type conversion. The index
                // and element go straight to the existing store's SetElements, which decides how
                // an element of another type is stored.
                this.data.SetElements(index, value);

            }

        }

        // Array-access:
        // Int32[] get/set:
        public int[] IArr
        {
            // Returns whatever the store yields for IArr. The getter does not check the tuple type
            // itself, so callers normally switch on Type first to pick the matching array view.
            get
            {
                return data.IArr;
            }

            set
            {
                // An INTEGER tuple keeps its store and hands the array to that store's own IArr
                // setter. Any other type, EMPTY included, is replaced by a new MvpTupleInt32 built
                // from the array with false as the second argument. The tuple therefore changes
                // type and its old contents are discarded; a STRING tuple assigned an int array
                // becomes an integer tuple.
                if (Type == MvpTupleType.INTEGER)
                {
                    data.IArr = value;
                }
                else
                {
                    this.data = new MvpTupleInt32(value, false);
                }
            }


        }

        // Int64[] get/set:
        public Int64[] LArr
        {
            get
            {
                // Delegates to the store. What LArr returns on a non-LONG tuple depends on the
                // store's own conversion, which is why the arithmetic methods switch on Type
                // before choosing which array property to read.
                return data.LArr;
            }

            set
            {
                // Mirrors the IArr setter. A LONG tuple updates its store through LArr, while any
                // other type gets a new HTupleInt64 store, so assigning a long array to a DOUBLE
                // tuple changes its Type.
                if (Type == MvpTupleType.LONG)
                {
                    data.LArr = value;
                }
                else
                {
                    this.data = new HTupleInt64(value, false);
                }
            }


        }

        // Double[] get/set:
        public Double[] DArr
        {
            get
            {
                // Delegates to the store. The Tuple* methods read DArr inside their loops, so
                // every element access goes through this property and the store's getter again.
                return data.DArr;
            }

            set
            {
                // Follows the same rule as the other array setters: a DOUBLE tuple keeps its
                // store, and any other type is replaced by an MvpTupleDouble built with false as
                // the second argument.
                if (Type == MvpTupleType.DOUBLE)
                {
                    data.DArr = value;
                }
                else
                {
                    this.data = new MvpTupleDouble(value, false);
                }
            }


        }

        // string[] get/set:
        public String[] SArr
        {
            get
            {
                // Delegates to the store. TupleSort, TupleSplit and the regular-expression methods
                // read their strings through this property.
                return data.SArr;
            }

            set
            {
                // A STRING tuple passes the array to its own store, while other types are replaced
                // by a new MvpTupleString. Assigning SArr is therefore also a way to turn a
                // numeric tuple into a string tuple.
                if (Type == MvpTupleType.STRING)
                {
                    data.SArr = value;
                }
                else
                {
                    this.data = new MvpTupleString(value, false);
                }
            }


        }

        // object[] get/set:
        [EditorBrowsable(EditorBrowsableState.Never)]
        public object[] OArr
        {
            // Read-only, with no setter, so object contents can only come in through the object
            // constructors or the O setter. EditorBrowsable Never hides the property from editor
            // completion lists without limiting access in code.
            get { return data.OArr; }
        }

        // Single-access:
        // Int32 get/set:
        public int I
        {
            get
            {
                // The single-value accessors all go through index 0, so an empty tuple throws when
                // they are read.
                return this[0].I;
            }

            set
            {
                // Wraps the value in a new one-element MvpTupleInt32 and an element for position
                // 0, then assigns it through the indexer setter, so that setter's bounds check and
                // EMPTY conversion both apply. For example, t.I = 7 on new MvpTuple() first
                // creates an INTEGER store and then writes the element into its only slot.
                this[0] = new MvpTupleElements(new MvpTupleInt32(value), 0);

            }


        }

        // Int64 get/set:
        public Int64 L
        {
            get
            {
                // Reads element 0 through the bounds-checked indexer and asks it for its L view.
                // Only the first element is seen, even on a longer tuple.
                return this[0].L;
            }

            set
            {
                this[0] = new MvpTupleElements(new HTupleInt64(value), 0);

            }


        }

        // Double get/set:
        public Double D
        {
            get
            {
                // Returns element 0's D view. Continue and the double branch of TupleGenSequence
                // read one-element operands this way.
                return this[0].D;
            }

            set
            {
                // Wraps the double in an MvpTupleDouble element at position 0 and stores it
                // through the indexer setter. An EMPTY tuple therefore turns into a one-element
                // double tuple.
                this[0] = new MvpTupleElements(new MvpTupleDouble(value), 0);

            }


        }

        // string get/set:
        public String S
        {
            get
            {
                // Returns element 0's S view. TupleStrlen and the one-element string branches of
                // the element-wise comparisons read strings this way, so they see only the first
                // string.
                return this[0].S;
            }

            set
            {
                // Stores a string at position 0 through the indexer setter. On an EMPTY tuple the
                // conversion picks MvpTupleString, because the element's Type is STRING.
                this[0] = new MvpTupleElements(new MvpTupleString(value), 0);

            }


        }

        // object get/set:
        public Object O
        {
            get
            {
                // Returns element 0's O view through the bounds-checked indexer. The
                // element-to-tuple conversion uses the element's O view for MIXED elements.
                return this[0].O;
            }

            set
            {
                // Wraps any object in an MvpTupleMixed element, so an EMPTY tuple becomes a mixed
                // store. On a typed tuple, how the write is handled is left to that store's
                // SetElements.
                this[0] = new MvpTupleElements(new MvpTupleMixed(value), 0);

            }


        }

        // Native Halcon Integers get/set:
        public IntPtr IP
        {
            get
            {
                // Reads the IP view of element 0, so a tuple without elements throws from the
                // indexer before any pointer is produced.
                return this[0].IP;
            }

            set
            {
                // Assigns through the element returned by the getter rather than through the
                // indexer setter, so no EMPTY conversion takes place. Index 0 must already exist,
                // or the getter throws MvpTupleAccessException.
                this[0].IP = value;

            }


        }

        // Constructors:
        // Empty tuple:
        public MvpTuple()
        {
            // Points at the shared MvpTupleVoid.EMPTY object instead of creating a store, so every
            // empty tuple starts out with the same instance. The setters then replace data rather
            // than filling that shared object.
            this.data = MvpTupleVoid.EMPTY;
        }


        // Native Halcon Integer:
        public MvpTuple(params IntPtr[] ip)
        {
            // The platform flag decides the integer width. With CVAPI.isPlatform64 set, every
            // pointer is widened with ToInt64 into a LONG store; otherwise each is narrowed with
            // ToInt32 into an INTEGER store. The same call can therefore yield different tuple
            // types on the two kinds of platform.
            if (CVAPI.isPlatform64)
            {
                // A new array of the same length is filled element by element, so the pointer
                // array passed in is not kept by the tuple.
                Int64[] lTmp = new Int64[ip.Length];
                for (int i = 0; i < ip.Length; i++)
                    lTmp[i] = ((IntPtr)ip[i]).ToInt64();
                this.data = new HTupleInt64(lTmp, false);
            }
            else
            {
                // On this path ToInt32 is used, and it throws OverflowException for a pointer
                // whose value lies outside the Int32 range.
                Int32[] iTmp = new Int32[ip.Length];
                for (int i = 0; i < ip.Length; i++)
                    iTmp[i] = ((IntPtr)ip[i]).ToInt32();
                this.data = new MvpTupleInt32(iTmp, false);
            }

        }

        /// <summary>
        /// Forwards one pointer as a one-element array, so it follows the same platform rule and
        /// produces a one-element tuple.
        /// </summary>
        public MvpTuple(IntPtr ip) : this(new IntPtr[] { ip }) { }

        /// <summary>
        /// Encodes true as pointer 1 and false as pointer 0 and reuses the pointer path. A bool
        /// therefore becomes a one-element LONG tuple when CVAPI.isPlatform64 is set, and a
        /// one-element INTEGER tuple otherwise.
        /// </summary>
        public MvpTuple(bool b) : this(new IntPtr(b ? 1 : 0))
        {
        }


        // Int32/-Array
        public MvpTuple(Int32 i)
        {
            // The compiler picks this overload for a plain int argument instead of the params one.
            // It builds a one-element MvpTupleInt32.
            this.data = new MvpTupleInt32(i);
        }

        public MvpTuple(params Int32[] i)
        {
            // Used for explicit int arrays and for several ints given as separate arguments, and
            // reached by the implicit conversion from Int32[]. The store receives true as its
            // second argument, unlike the copy constructor and the array setters, which pass
            // false.
            this.data = new MvpTupleInt32(i, true);
        }


        // Int64/-Array
        public MvpTuple(Int64 l)
        {
            // One long becomes a one-element HTupleInt64 store.
            this.data = new HTupleInt64(l);
        }

        public MvpTuple(params Int64[] l)
        {
            // Array form for longs, passing true like the other params overloads. The implicit
            // conversion from Int64[] and the long-valued results of the arithmetic methods come
            // through here.
            this.data = new HTupleInt64(l, true);
        }

        // Double/-Array
        public MvpTuple(Double d)
        {
            // One double becomes a one-element MvpTupleDouble store. Scalar double results, such
            // as TupleMax on a DOUBLE tuple, are built this way.
            this.data = new MvpTupleDouble(d);
        }

        public MvpTuple(params Double[] d)
        {
            // Array form for doubles. Double-valued Tuple* results such as those of TupleSqrt,
            // TupleCos and TupleRad are wrapped through this overload.
            this.data = new MvpTupleDouble(d, true);
        }

        // Float/-Array
        public MvpTuple(Single f)
        {
            // The float is widened to double before it is stored, and that widening keeps its
            // exact binary value. For example, 0.1f is stored as 0.100000001490116119384765625,
            // not as 0.1.
            this.data = new MvpTupleDouble((Double)f);
        }

        public MvpTuple(params Single[] f)
        {
            // A float array is passed to MvpTupleDouble as it is, without the flag argument used
            // by the other array overloads. Results of TupleFabs and TupleReal pass through this
            // constructor, and TupleMean uses its one-float sibling.
            this.data = new MvpTupleDouble(f);
        }

        // String/-Array
        public MvpTuple(String s)
        {
            // One string becomes a one-element MvpTupleString. The string results of TupleMax and
            // TupleMin use this form.
            this.data = new MvpTupleString(s);
        }

        public MvpTuple(params String[] s)
        {
            // String array form with true as the second argument. TupleSort, TupleSplit,
            // TupleString and the regular-expression methods wrap their string results here.
            this.data = new MvpTupleString(s, true);
        }

        // Object/-Array
        internal MvpTuple(Object o)
        {
            // Internal, so a single object passed from outside the assembly resolves to the public
            // params overload instead. Inside the assembly it wraps one object in a mixed store,
            // and the MIXED branches of the element conversion and of TupleSelect call it.
            this.data = new MvpTupleMixed(o);
        }

        public MvpTuple(params Object[] o)
        {
            // Public array form for mixed objects, also used by the implicit conversion from
            // Object[].
            this.data = new MvpTupleMixed(o, true);
        }

        // Other tuple
        public MvpTuple(MvpTuple t)
        {
            // Copies by type. Each branch asks the source for the array of its own type through
            // the matching To*Arr method and builds a new store around it with false as the second
            // argument. An EMPTY source just shares the static EMPTY instance, and a Type outside
            // the listed cases throws.
            switch (t.Type)
            {
                case MvpTupleType.EMPTY:
                    this.data = MvpTupleVoid.EMPTY;
                    break;
                case MvpTupleType.INTEGER:
                    this.data = new MvpTupleInt32(t.ToIArr(), false);
                    break;
                case MvpTupleType.LONG:
                    this.data = new HTupleInt64(t.ToLArr(), false);
                    break;
                case MvpTupleType.DOUBLE:
                    this.data = new MvpTupleDouble(t.ToDArr(), false);
                    break;
                case MvpTupleType.STRING:
                    this.data = new MvpTupleString(t.ToSArr(), false);
                    break;
                case MvpTupleType.MIXED:
                    this.data = new MvpTupleMixed(t.ToOArr(), false);
                    break;
                default:
                    throw new MvpTupleAccessException("Inconsistent tuple state encountered");
            }
        }

        // Internal these.data-Constructor
        internal MvpTuple(MvpTupleImplementation data)
        {
            this.data = data;
        }

        // Clone
        public MvpTuple Clone()
        {
            // Delegates to the copy constructor, so the clone gets its own store object of the
            // same type.
            return new MvpTuple(this);
        }

        public void Dispose()
        {
            // Hands disposal to the store. For a tuple that still holds the shared
            // MvpTupleVoid.EMPTY object, this call reaches that shared instance.
            this.data.Dispose();
        }

        // Conversion:
        public Int32[] ToIArr()
        {
            // The To*Arr methods pass the request on to the store, which converts from its own
            // element type. The copy constructor calls the one matching the current Type, and the
            // implicit array operators call them whatever the type is.
            return data.ToIArr();
        }

        public Int64[] ToLArr()
        {
            return data.ToLArr();
        }

        public Double[] ToDArr()
        {
            return data.ToDArr();
        }

        public String[] ToSArr()
        {
            return data.ToSArr();
        }

        /// <summary>
        /// Single-precision view produced by the store. No implicit operator produces Single[] from
        /// a tuple, so callers reach this view only through this method.
        /// </summary>
        public Single[] ToFArr()
        {
            return data.ToFArr();
        }

        public IntPtr[] ToIPArr()
        {
            // Pointer view produced by the store. No implicit conversion yields IntPtr[] from a
            // tuple, so this method is the way out for pointer arrays.
            return data.ToIPArr();
        }

        /// <summary>
        /// Object view produced by the store. The copy constructor uses it for MIXED sources, and
        /// it returns the whole tuple rather than element 0.
        /// </summary>
        public Object[] ToOArr()
        {
            return data.ToOArr();
        }

        // MVP basic tuple functions
        public static MvpTuple TupleGenSequence(MvpTuple start, MvpTuple end, MvpTuple step)
        {
            // The branch depends only on the types of start and step. A DOUBLE in either gives a
            // double sequence, two INTEGERs give an int sequence, and a LONG start with an INTEGER
            // step gives a long sequence. Every other pairing throws. The end value is read in
            // whichever view the chosen branch needs.
            if (start.Type == MvpTupleType.DOUBLE || step.Type == MvpTupleType.DOUBLE)
            {
                // The count is the number of whole steps that fit, plus one, with the cast
                // truncating toward zero. Start 0.0, end 1.0, step 0.25 gives 4 + 1 = 5 elements:
                // 0, 0.25, 0.5, 0.75, 1.0. With end 0.9 the quotient 3.6 truncates to 3, so four
                // elements result and 0.9 itself is not included.
                int len = (int)((end.D - start.D) / step.D) + 1;

                double[] range = new double[len];
                double startN = start.D;
                double stepN = step.D;

                for (int i = 0; i < len; i++)
                {
                    // Each element is computed from its position rather than by adding step again
                    // and again, so rounding error does not pile up along a long sequence.
                    range[i] = startN + (double)i * stepN;
                }

                return new MvpTuple(range);
            }
            else if (start.Type == MvpTupleType.INTEGER && step.Type == MvpTupleType.INTEGER)
            {
                // Integer division truncates, so the end value is included only when the distance
                // is a multiple of the step. Start 1, end 10, step 3 gives 9 / 3 + 1 = 4 values:
                // 1, 4, 7, 10. End 9 gives 8 / 3 + 1 = 3 values: 1, 4, 7. A negative step counts
                // down, so 10 to 1 by -3 gives 10, 7, 4, 1, and a step of 0 throws
                // DivideByZeroException.
                int len = (end.I - start.I) / step.I + 1;

                int startN = start.I;
                int stepN = step.I;

                // When end lies on the wrong side of start, the count can go negative. For
                // example, start 5, end 1, step 1 gives -4 + 1 = -3, and allocating an array of
                // that size throws OverflowException.
                int[] range = new int[len];
                for (int i = 0; i < len; i++)
                {
                    range[i] = startN + i * stepN;
                }

                return new MvpTuple(range);

            }
            else if (start.Type == MvpTupleType.LONG && step.Type == MvpTupleType.INTEGER)
            {
                // The distance is computed in long, divided by the int step in long arithmetic,
                // and then cast to int for the count. Start 1000000000000, end 1000000000010, step
                // 5 gives 10 / 5 + 1 = 3 elements.
                int len = (int)((end.L - start.L) / step.I) + 1;

                long startN = start.L;
                int stepN = step.I;

                long[] range = new long[len];
                for (int i = 0; i < len; i++)
                {
                    // The offset i * stepN is computed in int and then added to the long start, so
                    // the stored values are longs even though the step is an int.
                    range[i] = startN + i * stepN;
                }

                return new MvpTuple(range);
            }
            else
                throw new MvpTupleAccessException("Inconsistent tuple state encountered"); ;
        }

        public static MvpTuple TupleGenConst(MvpTuple length, MvpTuple constVal)
        {
            // Only the first element of length is used as the count. A negative count makes the
            // array allocation in the chosen branch throw OverflowException before
            // Enumerable.Repeat is reached.
            int len = length.I;

            // The constant's type decides the result type. MIXED and EMPTY constants reach the
            // default branch and throw.
            switch (constVal.Type)
            {
                case MvpTupleType.INTEGER:
                    int iN = constVal.I;
                    int[] iW = new int[len];
                    // Enumerable.Repeat yields len copies of the value and ToArray collects them
                    // into the result array. Length 3 with constant 7 gives [7, 7, 7].
                    iW = Enumerable.Repeat(iN, len).ToArray();
                    return new MvpTuple(iW);

                case MvpTupleType.LONG:
                    long lN = constVal.L;
                    long[] lW = new long[len];
                    lW = Enumerable.Repeat(lN, len).ToArray();
                    return new MvpTuple(lW);

                case MvpTupleType.DOUBLE:
                    double dN = constVal.D;
                    double[] dW = new double[len];
                    // Doubles repeat the same way. Length 2 with 0.5 gives [0.5, 0.5].
                    dW = Enumerable.Repeat(dN, len).ToArray();
                    return new MvpTuple(dW);

                case MvpTupleType.STRING:
                    string sN = constVal.S;
                    string[] sW = new string[len];
                    // Every slot holds the same string value, read once from element 0 of
                    // constVal. Length 2 with "ab" gives ["ab", "ab"].
                    sW = Enumerable.Repeat(sN, len).ToArray();
                    return new MvpTuple(sW);

                default:
                    throw new MvpTupleAccessException("Inconsistent tuple state encountered");
            }
        }

        public MvpTuple TupleInsert(MvpTuple index, MvpTuple insertTuple)
        {
            // Only the first element of index is used as the position, and the receiver is left
            // unchanged. The result is a new tuple holding this tuple's first insertPosition
            // elements, then all of insertTuple, then the rest. Position 0 prepends and position
            // Length appends.
            int insertPosition = index.I;

            // The receiver's type picks the outer case and insertTuple's type picks the inner one.
            // An EMPTY or MIXED receiver, or an insert of a type the case does not list, reaches a
            // default and throws.
            switch (this.data.Type)
            {
                case MvpTupleType.INTEGER:
                    {
                        switch (insertTuple.Type)
                        {

                            case MvpTupleType.INTEGER:
                                // Three copies fill the new array in order: the prefix, the
                                // inserted block, and the suffix shifted by the inserted length.
                                // For [1, 2, 3] with position 1 and [9, 8], the five-slot array
                                // becomes [1, 9, 8, 2, 3]. A position below 0 or above Length
                                // makes Array.Copy throw an ArgumentException.
                                int[] iTmp = new int[Length + insertTuple.Length];
                                Array.Copy(IArr, 0, iTmp, 0, insertPosition);
                                Array.Copy(insertTuple.IArr, 0, iTmp, insertPosition, insertTuple.Length);
                                Array.Copy(IArr, insertPosition, iTmp, insertPosition + insertTuple.Length, Length - insertPosition);
                                return new MvpTuple(iTmp);


                            case MvpTupleType.LONG:
                                // Inserting longs into an int tuple widens the whole result to
                                // long. Array.Copy performs the int-to-long widening of the
                                // receiver's elements as it copies.
                                long[] lTmp = new long[Length + insertTuple.Length];
                                Array.Copy(IArr, 0, lTmp, 0, insertPosition);
                                Array.Copy(insertTuple.LArr, 0, lTmp, insertPosition, insertTuple.Length);
                                Array.Copy(IArr, insertPosition, lTmp, insertPosition + insertTuple.Length, Length - insertPosition);
                                return new MvpTuple(lTmp);


                            case MvpTupleType.DOUBLE:
                                // An int receiver with a double insert gives a double result, and
                                // Array.Copy converts the ints to double while copying. [1, 2]
                                // with 0.5 at position 1 gives [1.0, 0.5, 2.0].
                                double[] dTmp = new double[Length + insertTuple.Length];
                                Array.Copy(IArr, 0, dTmp, 0, insertPosition);
                                Array.Copy(insertTuple.DArr, 0, dTmp, insertPosition, insertTuple.Length);
                                Array.Copy(IArr, insertPosition, dTmp, insertPosition + insertTuple.Length, Length - insertPosition);
                                return new MvpTuple(dTmp);

                            default:
                                throw new MvpTupleAccessException("Inconsistent tuple state encountered");
                        }
                    }
                case MvpTupleType.LONG:
                    {
                        switch (insertTuple.Type)
                        {
                            case MvpTupleType.INTEGER:
                                // A long receiver stays long for an int insert; only inserting
                                // doubles changes the result type here.
                                long[] iTmp = new long[Length + insertTuple.Length];
                                Array.Copy(LArr, 0, iTmp, 0, insertPosition);
                                Array.Copy(insertTuple.IArr, 0, iTmp, insertPosition, insertTuple.Length);
                                Array.Copy(LArr, insertPosition, iTmp, insertPosition + insertTuple.Length, Length - insertPosition);
                                return new MvpTuple(iTmp);

                            case MvpTupleType.LONG:
                                long[] lTmp = new long[Length + insertTuple.Length];
                                Array.Copy(LArr, 0, lTmp, 0, insertPosition);
                                Array.Copy(insertTuple.LArr, 0, lTmp, insertPosition, insertTuple.Length);
                                Array.Copy(LArr, insertPosition, lTmp, insertPosition + insertTuple.Length, Length - insertPosition);
                                return new MvpTuple(lTmp);

                            case MvpTupleType.DOUBLE:
                                // A long receiver with a double insert gives a double array, with
                                // Array.Copy widening the long elements.
                                double[] dTmp = new double[Length + insertTuple.Length];
                                Array.Copy(LArr, 0, dTmp, 0, insertPosition);
                                Array.Copy(insertTuple.DArr, 0, dTmp, insertPosition, insertTuple.Length);
                                Array.Copy(LArr, insertPosition, dTmp, insertPosition + insertTuple.Length, Length - insertPosition);
                                return new MvpTuple(dTmp);

                            default:
                                throw new MvpTupleAccessException("Inconsistent tuple state encountered");
                        }
                    }
                case MvpTupleType.DOUBLE:
                    {
                        switch (insertTuple.Type)
                        {
                            case MvpTupleType.INTEGER:
                                // In this case the result is a double array for each numeric
                                // insert type, with Array.Copy widening inserted ints or longs.
                                double[] iTmp = new double[Length + insertTuple.Length];
                                Array.Copy(DArr, 0, iTmp, 0, insertPosition);
                                Array.Copy(insertTuple.IArr, 0, iTmp, insertPosition, insertTuple.Length);
                                Array.Copy(DArr, insertPosition, iTmp, insertPosition + insertTuple.Length, Length - insertPosition);
                                return new MvpTuple(iTmp);

                            case MvpTupleType.LONG:
                                double[] lTmp = new double[Length + insertTuple.Length];
                                Array.Copy(DArr, 0, lTmp, 0, insertPosition);
                                Array.Copy(insertTuple.LArr, 0, lTmp, insertPosition, insertTuple.Length);
                                Array.Copy(DArr, insertPosition, lTmp, insertPosition + insertTuple.Length, Length - insertPosition);
                                return new MvpTuple(lTmp);

                            case MvpTupleType.DOUBLE:
                                double[] dTmp = new double[Length + insertTuple.Length];
                                Array.Copy(DArr, 0, dTmp, 0, insertPosition);
                                Array.Copy(insertTuple.DArr, 0, dTmp, insertPosition, insertTuple.Length);
                                Array.Copy(DArr, insertPosition, dTmp, insertPosition + insertTuple.Length, Length - insertPosition);
                                return new MvpTuple(dTmp);

                            default:
                                throw new MvpTupleAccessException("Inconsistent tuple state encountered");
                        }
                    }

                case MvpTupleType.STRING:
                    {
                        // Strings combine only with strings. A numeric insert into a string tuple
                        // throws instead of being converted.
                        if (insertTuple.Type == MvpTupleType.STRING)
                        {
                            string[] sTmp = new string[Length + insertTuple.Length];
                            Array.Copy(SArr, 0, sTmp, 0, insertPosition);
                            Array.Copy(insertTuple.SArr, 0, sTmp, insertPosition, insertTuple.Length);
                            Array.Copy(SArr, insertPosition, sTmp, insertPosition + insertTuple.Length, Length - insertPosition);
                            return new MvpTuple(sTmp);
                        }
                        throw new MvpTupleAccessException("Inconsistent tuple state encountered");
                    }
                default:
                    // EMPTY and MIXED receivers are not handled, so inserting into new MvpTuple()
                    // throws.
                    throw new MvpTupleAccessException("Inconsistent tuple state encountered");
            }
        }


        public MvpTuple TupleMax()
        {

            // Returns a one-element tuple of the same type holding the largest element, found by
            // Enumerable.Max over the typed array.
            switch (this.Type)
            {
                case MvpTupleType.INTEGER:
                    return new MvpTuple(IArr.Max());

                case MvpTupleType.LONG:
                    return new MvpTuple(LArr.Max());

                case MvpTupleType.DOUBLE:
                    // Enumerable.Max over doubles treats NaN as smaller than every number, so NaN
                    // is returned only when every element is NaN.
                    return new MvpTuple(DArr.Max());

                case MvpTupleType.STRING:
                    // Strings are ordered with the default culture-sensitive comparer, not
                    // ordinally. For ["a", "B"] the culture ordering usually puts "a" before "B",
                    // so "B" is returned, whereas ordinal order would give "a".
                    return new MvpTuple(SArr.Max());

                case MvpTupleType.EMPTY:
                    // An EMPTY tuple yields a new empty tuple instead of throwing, so the result
                    // can itself be EMPTY. MIXED reaches the default branch and throws.
                    return new MvpTuple();

                default:
                    throw new MvpTupleAccessException("Inconsistent tuple state encountered");
            }
        }

        public MvpTuple TupleMax2(MvpTuple t2)
        {
            // Lengths must be equal, or one side must have length 1; otherwise the call throws.
            // Lengths 3 and 3 pass, 1 and 5 pass, and 2 and 3 throw.
            if (Length != 1 && t2.Length != 1 && Length != t2.Length)
                throw new MvpTupleAccessException("Inconsistent tuple leng encountered");

            // The result takes the longer length, so a one-element operand is broadcast across
            // every element of the other. [1, 5, 3] with [4] gives [4, 5, 4].
            int maxLen = Length > t2.Length ? Length : t2.Length;

            // The result type is the wider of the two numeric types, with int below long below
            // double. STRING, MIXED or EMPTY on either side reaches a default and throws, unlike
            // the one-argument TupleMax, which accepts strings.
            switch (this.Type)
            {
                case MvpTupleType.INTEGER:
                    switch (t2.Type)
                    {
                        case MvpTupleType.INTEGER:
                            int[] iTmp = new int[maxLen];
                            // Equal lengths pair elements index by index: [1, 9] with [3, 2] gives
                            // [3, 9].
                            if (Length == t2.Length)
                            {
                                for (int i = 0; i < Length; i++)
                                {
                                    iTmp[i] = IArr[i] > t2.IArr[i] ? IArr[i] : t2.IArr[i];
                                }
                            }
                            else if (Length == 1)
                            {
                                for (int i = 0; i < t2.Length; i++)
                                {
                                    iTmp[i] = I > t2.IArr[i] ? I : t2.IArr[i];
                                }
                            }
                            else
                            {
                                // In this branch only t2 can have length 1, since the earlier
                                // check rejected every other mismatch. So t2.I is compared against
                                // each element of this tuple.
                                for (int i = 0; i < Length; i++)
                                {
                                    iTmp[i] = IArr[i] > t2.I ? IArr[i] : t2.I;
                                }
                            }


                            return new MvpTuple(iTmp);

                        case MvpTupleType.LONG:
                            long[] lTmp = new long[maxLen];
                            if (Length == t2.Length)
                            {
                                for (int i = 0; i < Length; i++)
                                {
                                    // Int against long: the comparison widens the int, and the
                                    // larger value is stored as a long.
                                    lTmp[i] = IArr[i] > t2.LArr[i] ? IArr[i] : t2.LArr[i];
                                }
                            }
                            else if (Length == 1)
                            {
                                for (int i = 0; i < t2.Length; i++)
                                {
                                    lTmp[i] = I > t2.LArr[i] ? I : t2.LArr[i];
                                }
                            }
                            else
                            {
                                for (int i = 0; i < Length; i++)
                                {
                                    // Each int element is compared with t2's one long value, and
                                    // the result array is long.
                                    lTmp[i] = IArr[i] > t2.L ? IArr[i] : t2.L;
                                }
                            }


                            return new MvpTuple(lTmp);

                        case MvpTupleType.DOUBLE:
                            double[] dTmp = new double[maxLen];
                            if (Length == t2.Length)
                            {
                                for (int i = 0; i < Length; i++)
                                {
                                    // Int against double: the int is converted to double for the
                                    // comparison and the result array is double. [2, 1] with [1.5,
                                    // 3.5] gives [2.0, 3.5].
                                    dTmp[i] = IArr[i] > t2.DArr[i] ? IArr[i] : t2.DArr[i];
                                }
                            }
                            else if (Length == 1)
                            {
                                for (int i = 0; i < t2.Length; i++)
                                {
                                    // A single int against several doubles gives doubles. [2] with
                                    // [1.5, 3.5] gives [2.0, 3.5].
                                    dTmp[i] = I > t2.DArr[i] ? I : t2.DArr[i];
                                }
                            }
                            else
                            {
                                for (int i = 0; i < Length; i++)
                                {
                                    // Each int is compared with one double. [1, 3] with [2.5]
                                    // gives [2.5, 3.0].
                                    dTmp[i] = IArr[i] > t2.D ? IArr[i] : t2.D;
                                }
                            }
                            return new MvpTuple(dTmp);

                        default:
                            throw new MvpTupleAccessException("Inconsistent tuple state encountered");
                    }


                case MvpTupleType.LONG:
                    switch (t2.Type)
                    {
                        case MvpTupleType.INTEGER:
                            // A long receiver with an int argument gives a long result, following
                            // the widening rule.
                            long[] iTmp = new long[maxLen];
                            if (Length == t2.Length)
                            {
                                for (int i = 0; i < Length; i++)
                                {
                                    iTmp[i] = LArr[i] > t2.IArr[i] ? LArr[i] : t2.IArr[i];
                                }
                            }
                            else if (Length == 1)
                            {
                                for (int i = 0; i < t2.Length; i++)
                                {
                                    // A single long broadcast against ints; the ints are widened
                                    // for each comparison.
                                    iTmp[i] = L > t2.IArr[i] ? L : t2.IArr[i];
                                }
                            }
                            else
                            {
                                for (int i = 0; i < Length; i++)
                                {
                                    // Each long compared with t2's single int value.
                                    iTmp[i] = LArr[i] > t2.I ? LArr[i] : t2.I;
                                }
                            }


                            return new MvpTuple(iTmp);

                        case MvpTupleType.LONG:
                            long[] lTmp = new long[maxLen];
                            if (Length == t2.Length)
                            {
                                for (int i = 0; i < Length; i++)
                                {
                                    // Two longs: the result stays long with no conversion.
                                    lTmp[i] = LArr[i] > t2.LArr[i] ? LArr[i] : t2.LArr[i];
                                }
                            }
                            else if (Length == 1)
                            {
                                for (int i = 0; i < t2.Length; i++)
                                {
                                    lTmp[i] = L > t2.LArr[i] ? L : t2.LArr[i];
                                }
                            }
                            else
                            {
                                for (int i = 0; i < Length; i++)
                                {
                                    lTmp[i] = LArr[i] > t2.L ? LArr[i] : t2.L;
                                }
                            }


                            return new MvpTuple(lTmp);

                        case MvpTupleType.DOUBLE:
                            // Long against double yields doubles. Long values above 2^53 are
                            // rounded when stored in the double array.
                            double[] dTmp = new double[maxLen];
                            if (Length == t2.Length)
                            {
                                for (int i = 0; i < Length; i++)
                                {
                                    dTmp[i] = LArr[i] > t2.DArr[i] ? LArr[i] : t2.DArr[i];
                                }
                            }
                            else if (Length == 1)
                            {
                                for (int i = 0; i < t2.Length; i++)
                                {
                                    // A single long compared with each double; the stored value is
                                    // double whichever side wins.
                                    dTmp[i] = L > t2.DArr[i] ? L : t2.DArr[i];
                                }
                            }
                            else
                            {
                                for (int i = 0; i < Length; i++)
                                {
                                    dTmp[i] = LArr[i] > t2.D ? LArr[i] : t2.D;
                                }
                            }


                            return new MvpTuple(dTmp);

                        default:
                            throw new MvpTupleAccessException("Inconsistent tuple state encountered");
                    }


                case MvpTupleType.DOUBLE:
                    switch (t2.Type)
                    {
                        case MvpTupleType.INTEGER:
                            // A double receiver gives doubles for every argument type. Because a
                            // comparison with NaN is false, a NaN on the left makes the int from
                            // t2 win.
                            double[] iTmp = new double[maxLen];
                            if (Length == t2.Length)
                            {
                                for (int i = 0; i < Length; i++)
                                {
                                    iTmp[i] = DArr[i] > t2.IArr[i] ? DArr[i] : t2.IArr[i];
                                }
                            }
                            else if (Length == 1)
                            {
                                for (int i = 0; i < t2.Length; i++)
                                {
                                    // A single double broadcast against ints; the ints are widened
                                    // for both comparison and storage.
                                    iTmp[i] = D > t2.IArr[i] ? D : t2.IArr[i];
                                }
                            }
                            else
                            {
                                for (int i = 0; i < Length; i++)
                                {
                                    iTmp[i] = DArr[i] > t2.I ? DArr[i] : t2.I;
                                }
                            }
                            return new MvpTuple(iTmp);

                        case MvpTupleType.LONG:
                            double[] lTmp = new double[maxLen];
                            if (Length == t2.Length)
                            {
                                for (int i = 0; i < Length; i++)
                                {
                                    lTmp[i] = DArr[i] > t2.LArr[i] ? DArr[i] : t2.LArr[i];
                                }
                            }
                            else if (Length == 1)
                            {
                                for (int i = 0; i < t2.Length; i++)
                                {
                                    // A single double broadcast against longs, stored as doubles.
                                    lTmp[i] = D > t2.LArr[i] ? D : t2.LArr[i];
                                }
                            }
                            else
                            {
                                for (int i = 0; i < Length; i++)
                                {
                                    lTmp[i] = DArr[i] > t2.L ? DArr[i] : t2.L;
                                }
                            }
                            return new MvpTuple(lTmp);

                        case MvpTupleType.DOUBLE:
                            double[] dTmp = new double[maxLen];
                            if (Length == t2.Length)
                            {
                                for (int i = 0; i < Length; i++)
                                {
                                    // With two doubles, a NaN on the left gives the right value,
                                    // while a NaN on the right is returned as NaN, since every
                                    // comparison with NaN is false.
                                    dTmp[i] = DArr[i] > t2.DArr[i] ? DArr[i] : t2.DArr[i];
                                }
                            }
                            else if (Length == 1)
                            {
                                for (int i = 0; i < t2.Length; i++)
                                {
                                    dTmp[i] = D > t2.DArr[i] ? D : t2.DArr[i];
                                }
                            }
                            else
                            {
                                for (int i = 0; i < Length; i++)
                                {
                                    dTmp[i] = DArr[i] > t2.D ? DArr[i] : t2.D;
                                }
                            }
                            return new MvpTuple(dTmp);

                        default:
                            throw new MvpTupleAccessException("Inconsistent tuple state encountered");
                    }

                // STRING, MIXED and EMPTY receivers throw here.
                default:
                    throw new MvpTupleAccessException("Inconsistent tuple state encountered");
            }
        }

        public MvpTuple TupleMin()
        {
            // Counterpart of TupleMax using Enumerable.Min. An EMPTY tuple gives an empty result
            // and MIXED throws.
            switch (this.Type)
            {
                case MvpTupleType.INTEGER:
                    return new MvpTuple(IArr.Min());

                case MvpTupleType.LONG:
                    return new MvpTuple(LArr.Min());

                case MvpTupleType.DOUBLE:
                    // Enumerable.Min over doubles returns NaN as soon as any element is NaN, the
                    // opposite of how Max treats it.
                    return new MvpTuple(DArr.Min());

                case MvpTupleType.STRING:
                    // Uses the same culture-sensitive string ordering as TupleMax, so ["a", "B"]
                    // usually yields "a".
                    return new MvpTuple(SArr.Min());

                case MvpTupleType.EMPTY:
                    return new MvpTuple();

                default:
                    throw new MvpTupleAccessException("Inconsistent tuple state encountered");
            }
        }

        public MvpTuple TupleMin2(MvpTuple t2)
        {
            // Same length rule as TupleMax2: equal lengths, or one side of length 1. Lengths 4 and
            // 1 pass and broadcast, while 4 and 2 throw.
            if (Length != 1 && t2.Length != 1 && Length != t2.Length)
                throw new MvpTupleAccessException("Inconsistent tuple leng encountered");

            // The longer length sets the result size. [7, 2, 9] with [5] gives three results.
            int maxLen = Length > t2.Length ? Length : t2.Length;

            switch (this.Type)
            {
                case MvpTupleType.INTEGER:
                    switch (t2.Type)
                    {
                        case MvpTupleType.INTEGER:
                            int[] iTmp = new int[maxLen];
                            if (Length == t2.Length)
                            {
                                for (int i = 0; i < Length; i++)
                                {
                                    // Pairs elements and keeps the smaller: [1, 9] with [3, 2]
                                    // gives [1, 2].
                                    iTmp[i] = IArr[i] < t2.IArr[i] ? IArr[i] : t2.IArr[i];
                                }
                            }
                            else if (Length == 1)
                            {
                                for (int i = 0; i < t2.Length; i++)
                                {
                                    // Broadcasts this tuple's single value: [4] with [1, 5, 3]
                                    // gives [1, 4, 3].
                                    iTmp[i] = I < t2.IArr[i] ? I : t2.IArr[i];
                                }
                            }
                            else
                            {
                                for (int i = 0; i < Length; i++)
                                {
                                    // Broadcasts t2's single value: [7, 2] with [5] gives [5, 2].
                                    iTmp[i] = IArr[i] < t2.I ? IArr[i] : t2.I;
                                }
                            }


                            return new MvpTuple(iTmp);

                        case MvpTupleType.LONG:
                            long[] lTmp = new long[maxLen];
                            if (Length == t2.Length)
                            {
                                for (int i = 0; i < Length; i++)
                                {
                                    // Int with long gives a long result.
                                    lTmp[i] = IArr[i] < t2.LArr[i] ? IArr[i] : t2.LArr[i];
                                }
                            }
                            else if (Length == 1)
                            {
                                for (int i = 0; i < t2.Length; i++)
                                {
                                    // A single int against each long; the smaller is stored as
                                    // long.
                                    lTmp[i] = I < t2.LArr[i] ? I : t2.LArr[i];
                                }
                            }
                            else
                            {
                                for (int i = 0; i < Length; i++)
                                {
                                    lTmp[i] = IArr[i] < t2.L ? IArr[i] : t2.L;
                                }
                            }


                            return new MvpTuple(lTmp);

                        case MvpTupleType.DOUBLE:
                            double[] dTmp = new double[maxLen];
                            if (Length == t2.Length)
                            {
                                for (int i = 0; i < Length; i++)
                                {
                                    // Int with double gives double; the int side is converted to
                                    // double for both the comparison and the stored value.
                                    dTmp[i] = IArr[i] < t2.DArr[i] ? IArr[i] : t2.DArr[i];
                                }
                            }
                            else if (Length == 1)
                            {
                                for (int i = 0; i < t2.Length; i++)
                                {
                                    // A single int against each double: [2] with [1.5, 3.5] gives
                                    // [1.5, 2.0].
                                    dTmp[i] = I < t2.DArr[i] ? I : t2.DArr[i];
                                }
                            }
                            else
                            {
                                for (int i = 0; i < Length; i++)
                                {
                                    dTmp[i] = IArr[i] < t2.D ? IArr[i] : t2.D;
                                }
                            }
                            return new MvpTuple(dTmp);

                        default:
                            throw new MvpTupleAccessException("Inconsistent tuple state encountered");
                    }


                case MvpTupleType.LONG:
                    switch (t2.Type)
                    {
                        case MvpTupleType.INTEGER:
                            long[] iTmp = new long[maxLen];
                            if (Length == t2.Length)
                            {
                                for (int i = 0; i < Length; i++)
                                {
                                    // A long receiver with an int argument keeps long results.
                                    iTmp[i] = LArr[i] < t2.IArr[i] ? LArr[i] : t2.IArr[i];
                                }
                            }
                            else if (Length == 1)
                            {
                                for (int i = 0; i < t2.Length; i++)
                                {
                                    // A single long against each int, stored as long.
                                    iTmp[i] = L < t2.IArr[i] ? L : t2.IArr[i];
                                }
                            }
                            else
                            {
                                for (int i = 0; i < Length; i++)
                                {
                                    iTmp[i] = LArr[i] < t2.I ? LArr[i] : t2.I;
                                }
                            }


                            return new MvpTuple(iTmp);

                        case MvpTupleType.LONG:
                            long[] lTmp = new long[maxLen];
                            if (Length == t2.Length)
                            {
                                for (int i = 0; i < Length; i++)
                                {
                                    lTmp[i] = LArr[i] < t2.LArr[i] ? LArr[i] : t2.LArr[i];
                                }
                            }
                            else if (Length == 1)
                            {
                                for (int i = 0; i < t2.Length; i++)
                                {
                                    // Two longs broadcast from this tuple's single value, with no
                                    // conversion.
                                    lTmp[i] = L < t2.LArr[i] ? L : t2.LArr[i];
                                }
                            }
                            else
                            {
                                for (int i = 0; i < Length; i++)
                                {
                                    lTmp[i] = LArr[i] < t2.L ? LArr[i] : t2.L;
                                }
                            }


                            return new MvpTuple(lTmp);

                        case MvpTupleType.DOUBLE:
                            double[] dTmp = new double[maxLen];
                            if (Length == t2.Length)
                            {
                                for (int i = 0; i < Length; i++)
                                {
                                    // Long with double gives double, and large longs can be
                                    // rounded when stored.
                                    dTmp[i] = LArr[i] < t2.DArr[i] ? LArr[i] : t2.DArr[i];
                                }
                            }
                            else if (Length == 1)
                            {
                                for (int i = 0; i < t2.Length; i++)
                                {
                                    // A single long against each double; results are doubles.
                                    dTmp[i] = L < t2.DArr[i] ? L : t2.DArr[i];
                                }
                            }
                            else
                            {
                                for (int i = 0; i < Length; i++)
                                {
                                    dTmp[i] = LArr[i] < t2.D ? LArr[i] : t2.D;
                                }
                            }


                            return new MvpTuple(dTmp);

                        default:
                            throw new MvpTupleAccessException("Inconsistent tuple state encountered");
                    }


                case MvpTupleType.DOUBLE:
                    switch (t2.Type)
                    {
                        case MvpTupleType.INTEGER:
                            double[] iTmp = new double[maxLen];
                            if (Length == t2.Length)
                            {
                                for (int i = 0; i < Length; i++)
                                {
                                    // A double receiver yields doubles for every argument type.
                                    // With <, a NaN on the left again gives the right-hand value.
                                    iTmp[i] = DArr[i] < t2.IArr[i] ? DArr[i] : t2.IArr[i];
                                }
                            }
                            else if (Length == 1)
                            {
                                for (int i = 0; i < t2.Length; i++)
                                {
                                    // A single double against each int: [2.5] with [1, 4] gives
                                    // [1.0, 2.5].
                                    iTmp[i] = D < t2.IArr[i] ? D : t2.IArr[i];
                                }
                            }
                            else
                            {
                                for (int i = 0; i < Length; i++)
                                {
                                    iTmp[i] = DArr[i] < t2.I ? DArr[i] : t2.I;
                                }
                            }
                            return new MvpTuple(iTmp);

                        case MvpTupleType.LONG:
                            double[] lTmp = new double[maxLen];
                            if (Length == t2.Length)
                            {
                                for (int i = 0; i < Length; i++)
                                {
                                    lTmp[i] = DArr[i] < t2.LArr[i] ? DArr[i] : t2.LArr[i];
                                }
                            }
                            else if (Length == 1)
                            {
                                for (int i = 0; i < t2.Length; i++)
                                {
                                    // A single double against each long, stored as doubles.
                                    lTmp[i] = D < t2.LArr[i] ? D : t2.LArr[i];
                                }
                            }
                            else
                            {
                                for (int i = 0; i < Length; i++)
                                {
                                    lTmp[i] = DArr[i] < t2.L ? DArr[i] : t2.L;
                                }
                            }
                            return new MvpTuple(lTmp);

                        case MvpTupleType.DOUBLE:
                            double[] dTmp = new double[maxLen];
                            if (Length == t2.Length)
                            {
                                for (int i = 0; i < Length; i++)
                                {
                                    // With two doubles, a NaN on the right is returned and a NaN
                                    // on the left is replaced by the right value, because
                                    // comparisons with NaN are false.
                                    dTmp[i] = DArr[i] < t2.DArr[i] ? DArr[i] : t2.DArr[i];
                                }
                            }
                            else if (Length == 1)
                            {
                                for (int i = 0; i < t2.Length; i++)
                                {
                                    dTmp[i] = D < t2.DArr[i] ? D : t2.DArr[i];
                                }
                            }
                            else
                            {
                                for (int i = 0; i < Length; i++)
                                {
                                    dTmp[i] = DArr[i] < t2.D ? DArr[i] : t2.D;
                                }
                            }
                            return new MvpTuple(dTmp);

                        default:
                            throw new MvpTupleAccessException("Inconsistent tuple state encountered");
                    }

                default:
                    // STRING, MIXED and EMPTY receivers reach here and throw.
                    throw new MvpTupleAccessException("Inconsistent tuple state encountered");
            }
        }

        // Operators      
        /// <summary>
        /// "Downgrade" tuple to non-tuple-typed (with I,L,D,S,O,V)
        /// </summary>
        public static implicit operator MvpTupleElements(MvpTuple t)
        {
            // Reads index 0 through the bounds-checked indexer, so converting a tuple without
            // elements throws MvpTupleAccessException, and any elements after the first are
            // ignored.
            return t[0];
        }


        /// <summary>
        /// "Downgrade" tuple to native value (with I,L,D,S,O,V)
        /// </summary>
        public static implicit operator int(MvpTuple t)
        {
            // Returns element 0 and relies on the element type converting implicitly to int. The
            // relational operators use this conversion to read the 0 or 1 produced by TupleLess
            // and TupleGreater.
            return t[0];
        }

        public static implicit operator long(MvpTuple t)
        {
            // Same as the int conversion but through the element's long conversion; only the first
            // element is used.
            return t[0];
        }

        public static implicit operator double(MvpTuple t)
        {
            // Returns element 0 as a double; the rest of the tuple is dropped without notice.
            return t[0];
        }

        public static implicit operator string(MvpTuple t)
        {
            // Returns element 0 as a string through the element-to-string conversion, the same
            // conversion TupleFind and TupleFindFirst apply to pattern elements.
            return t[0];
        }

        public static implicit operator Int32[](MvpTuple t)
        {
            // Unlike the scalar conversions, the array conversions return the whole tuple,
            // converted by the store's ToIArr.
            return t.ToIArr();
        }

        public static implicit operator Int64[](MvpTuple t)
        {
            // The whole tuple as longs, converted by the store's ToLArr.
            return t.ToLArr();
        }

        public static implicit operator Double[](MvpTuple t)
        {
            return t.ToDArr();
        }

        public static implicit operator String[](MvpTuple t)
        {
            return t.ToSArr();
        }

        public static implicit operator MvpTuple(MvpTupleElements e)
        {
            // Builds a one-element tuple of the element's own type, and an EMPTY element gives an
            // empty tuple. This conversion lets the arithmetic operators accept an
            // MvpTupleElements operand, and the division overloads use it through their casts.
            switch (e.Type)
            {
                case MvpTupleType.INTEGER:
                    return new MvpTuple(e.I);
                case MvpTupleType.LONG:
                    return new MvpTuple(e.L);
                case MvpTupleType.DOUBLE:
                    return new MvpTuple(e.D);
                case MvpTupleType.STRING:
                    return new MvpTuple(e.S);
                case MvpTupleType.MIXED:
                    // A MIXED element goes through the internal object constructor, which keeps
                    // the single object in a mixed store.
                    return new MvpTuple(e.O);
                case MvpTupleType.EMPTY:
                    return new MvpTuple();
                default:
                    throw new MvpTupleAccessException("Inconsistent tuple state encountered");
            }
        }

        public static implicit operator MvpTuple(Int32 i)
        {
            // The implicit conversions from plain values let expressions such as t + 1 or t < 2.5
            // reach the tuple methods. Each one builds a one-element or array tuple through the
            // matching constructor.
            return new MvpTuple(i);
        }

        public static implicit operator MvpTuple(Int32[] i)
        {
            // An int array converts as a whole, so an array operand takes part element by element
            // in the arithmetic methods.
            return new MvpTuple(i);
        }

        public static implicit operator MvpTuple(Int64 l)
        {
            return new MvpTuple(l);
        }

        public static implicit operator MvpTuple(Int64[] l)
        {
            return new MvpTuple(l);
        }

        public static implicit operator MvpTuple(Double d)
        {
            return new MvpTuple(d);
        }

        public static implicit operator MvpTuple(Double[] d)
        {
            return new MvpTuple(d);
        }

        public static implicit operator MvpTuple(String s)
        {
            return new MvpTuple(s);
        }

        public static implicit operator MvpTuple(String[] s)
        {
            return new MvpTuple(s);
        }

        public static implicit operator MvpTuple(Object[] o)
        {
            // Object arrays convert to a mixed tuple. Most Tuple* operations throw on MIXED, so
            // such an operand mostly fails in arithmetic and comparisons.
            return new MvpTuple(o);
        }

        public static implicit operator MvpTuple(IntPtr ip)
        {
            // Pointers convert through the platform-dependent pointer constructor, so assigning a
            // pointer yields LONG or INTEGER depending on CVAPI.isPlatform64.
            return new MvpTuple(ip);
        }

        public static implicit operator MvpTuple(IntPtr[] ip)
        {
            return new MvpTuple(ip);
        }


        /// <summary>
        /// Operator Overload "+"
        /// </summary>
        public static MvpTuple operator +(MvpTuple t1, MvpTuple t2)
        {
            // Forwards to TupleAdd, which supplies the broadcasting and type widening. The
            // operator creates a new tuple and leaves t1 and t2 unchanged.
            return t1.TupleAdd(t2);
        }

        public static MvpTuple operator +(MvpTuple t1, Int32 t2)
        {
            // The int is converted to a one-element tuple by the implicit operator, so t + 1 adds
            // 1 to every element of t.
            return t1.TupleAdd(t2);
        }

        public static MvpTuple operator +(MvpTuple t1, Int64 t2)
        {
            return t1.TupleAdd(t2);
        }

        public static MvpTuple operator +(MvpTuple t1, float t2)
        {
            // No implicit conversion goes from float to MvpTuple, so the float is widened to
            // double and converted through the Double operator. t + 0.5f therefore adds the double
            // 0.5 and produces a double result.
            return t1.TupleAdd(t2);
        }

        public static MvpTuple operator +(MvpTuple t1, double t2)
        {
            return t1.TupleAdd(t2);
        }

        public static MvpTuple operator +(MvpTuple t1, string t2)
        {
            // The string becomes a STRING tuple, and every path through TupleAdd that meets a
            // STRING operand throws, so this overload never returns a value.
            return t1.TupleAdd(t2);
        }

        public static MvpTuple operator +(MvpTuple t1, MvpTupleElements t2)
        {
            // The element is turned into a one-element tuple of its own type through the
            // MvpTupleElements conversion before TupleAdd runs.
            return t1.TupleAdd(t2);
        }

        /// <summary>
        /// Operator Overload "-"
        /// </summary>
        public static MvpTuple operator -(MvpTuple t1, MvpTuple t2)
        {
            // Forwards to TupleSub, where operand order matters. t - 1 subtracts 1 from each
            // element, while (MvpTuple)1 - t computes 1 minus each element.
            return t1.TupleSub(t2);
        }

        public static MvpTuple operator -(MvpTuple t1, Int32 t2)
        {
            return t1.TupleSub(t2);
        }

        public static MvpTuple operator -(MvpTuple t1, Int64 t2)
        {
            return t1.TupleSub(t2);
        }

        public static MvpTuple operator -(MvpTuple t1, float t2)
        {
            // Float operands are widened to double before conversion, as with +.
            return t1.TupleSub(t2);
        }

        public static MvpTuple operator -(MvpTuple t1, double t2)
        {
            return t1.TupleSub(t2);
        }

        public static MvpTuple operator -(MvpTuple t1, string t2)
        {
            // A STRING subtrahend makes TupleSub throw on every path, so this overload only ends
            // in an exception.
            return t1.TupleSub(t2);
        }

        public static MvpTuple operator -(MvpTuple t1, MvpTupleElements t2)
        {
            return t1.TupleSub(t2);
        }

        /// <summary>
        /// Operator Overload "*"
        /// </summary>
        public static MvpTuple operator *(MvpTuple t1, MvpTuple t2)
        {
            // Forwards to TupleMult: [1, 2, 3] * 2 gives [2, 4, 6].
            return t1.TupleMult(t2);
        }

        public static MvpTuple operator *(MvpTuple t1, Int32 t2)
        {
            return t1.TupleMult(t2);
        }

        public static MvpTuple operator *(MvpTuple t1, Int64 t2)
        {
            return t1.TupleMult(t2);
        }

        public static MvpTuple operator *(MvpTuple t1, float t2)
        {
            return t1.TupleMult(t2);
        }

        public static MvpTuple operator *(MvpTuple t1, double t2)
        {
            return t1.TupleMult(t2);
        }

        public static MvpTuple operator *(MvpTuple t1, String t2)
        {
            // Multiplying by a string is rejected right away, without calling TupleMult.
            throw new MvpTupleAccessException("Inconsistent tuple state encountered");
        }

        public static MvpTuple operator *(MvpTuple t1, MvpTupleElements t2)
        {
            return t1.TupleMult(t2);
        }

        /// <summary>
        /// Operator Overload "/"
        /// </summary>
        public static MvpTuple operator /(MvpTuple t1, MvpTuple t2)
        {
            // Forwards to TupleDiv. Integer operands divide with truncation, so [7, 8] / 2 gives
            // [3, 4].
            return t1.TupleDiv(t2);
        }

        public static MvpTuple operator /(MvpTuple t1, Int32 t2)
        {
            // The cast uses the implicit Int32 conversion and then the tuple-by-tuple operator, so
            // every scalar overload shares the zero checks in TupleDiv.
            return t1 / (MvpTuple)t2;
        }

        public static MvpTuple operator /(MvpTuple t1, Int64 t2)
        {
            return t1 / (MvpTuple)t2;
        }

        public static MvpTuple operator /(MvpTuple t1, float t2)
        {
            return t1 / (MvpTuple)t2;
        }

        public static MvpTuple operator /(MvpTuple t1, double t2)
        {
            return t1 / (MvpTuple)t2;
        }

        public static MvpTuple operator /(MvpTuple t1, String t2)
        {
            // Division by a string throws immediately.
            throw new MvpTupleAccessException("Inconsistent tuple state encountered");
        }

        public static MvpTuple operator /(MvpTuple t1, MvpTupleElements t2)
        {
            // An element divisor is first turned into a one-element tuple of its own type.
            return t1 / (MvpTuple)t2;
        }

        public static Boolean operator <(MvpTuple t1, MvpTuple t2)
        {
            // TupleLess returns a one-element integer tuple, and the int conversion reads its
            // value. The operator is therefore true exactly when, at the first position where the
            // shared prefix differs, t1 holds the smaller value.
            return (int)t1.TupleLess(t2) != 0;
        }

        public static Boolean operator >(MvpTuple t1, MvpTuple t2)
        {
            // True when, at the first differing position of the shared prefix, t1 is greater.
            // Equal prefixes give false, so neither t1 < t2 nor t1 > t2 holds for [1, 2] and [1,
            // 2, 3].
            return (int)t1.TupleGreater(t2) != 0;
        }


        public static Boolean operator <(MvpTuple t1, Int32 t2)
        {
            // The scalar overloads turn the right operand into a one-element tuple, so the shared
            // prefix has length one and t < 3 compares only t's first element with 3.
            return t1 < (MvpTuple)t2;
        }

        public static Boolean operator >(MvpTuple t1, Int32 t2)
        {
            return t1 > (MvpTuple)t2;
        }


        public static Boolean operator <(MvpTuple t1, Int64 t2)
        {
            return t1 < (MvpTuple)t2;
        }

        public static Boolean operator >(MvpTuple t1, Int64 t2)
        {
            return t1 > (MvpTuple)t2;
        }


        public static Boolean operator <(MvpTuple t1, float t2)
        {
            // The float becomes a double tuple through the Double conversion, and TupleLess then
            // compares against the widened value.
            return t1 < (MvpTuple)t2;
        }

        public static Boolean operator >(MvpTuple t1, float t2)
        {
            return t1 > (MvpTuple)t2;
        }

        public static Boolean operator <(MvpTuple t1, double t2)
        {
            return t1 < (MvpTuple)t2;
        }

        public static Boolean operator >(MvpTuple t1, double t2)
        {
            return t1 > (MvpTuple)t2;
        }

        public static Boolean operator <(MvpTuple t1, String t2)
        {
            // A string converts to a STRING tuple. Only a STRING left operand gets through
            // TupleLess; any other left type throws in its branches.
            return t1 < (MvpTuple)t2;
        }

        public static Boolean operator >(MvpTuple t1, String t2)
        {
            return t1 > (MvpTuple)t2;
        }

        public static Boolean operator <(MvpTuple t1, MvpTupleElements t2)
        {
            // Element operands become one-element tuples of their own type before the comparison.
            return t1 < (MvpTuple)t2;
        }

        public static Boolean operator >(MvpTuple t1, MvpTupleElements t2)
        {
            return t1 > (MvpTuple)t2;
        }

        public static Boolean operator >=(MvpTuple t1, MvpTuple t2)
        {
            // Defined as the negation of <, so >= is true whenever TupleLess returns 0, including
            // equal shared prefixes of different lengths. [1, 2] >= [1, 2, 3] is true, and so is
            // [1, 2] <= [1, 2, 3].
            return !(t1 < t2);
        }

        public static Boolean operator <=(MvpTuple t1, MvpTuple t2)
        {
            // Negation of >. With TupleGreater's prefix rule, [5] <= [5, 9] is true, because the
            // single shared position is equal.
            return !(t1 > t2);
        }

        public static Boolean operator >=(MvpTuple t1, Int32 t2)
        {
            // Converts the int to a tuple and reuses the tuple >= operator, so the result comes
            // from TupleLess.
            return t1 >= (MvpTuple)t2;
        }

        public static Boolean operator <=(MvpTuple t1, Int32 t2)
        {
            return t1 <= (MvpTuple)t2;
        }

        public static Boolean operator >=(MvpTuple t1, Int64 t2)
        {
            return t1 >= (MvpTuple)t2;
        }

        public static Boolean operator <=(MvpTuple t1, Int64 t2)
        {
            return t1 <= (MvpTuple)t2;
        }

        public static Boolean operator >=(MvpTuple t1, float t2)
        {
            return t1 >= (MvpTuple)t2;
        }

        public static Boolean operator <=(MvpTuple t1, float t2)
        {
            return t1 <= (MvpTuple)t2;
        }

        public static Boolean operator >=(MvpTuple t1, double t2)
        {
            return t1 >= (MvpTuple)t2;
        }

        public static Boolean operator <=(MvpTuple t1, double t2)
        {
            return t1 <= (MvpTuple)t2;
        }

        public static Boolean operator >=(MvpTuple t1, String t2)
        {
            // Strings reuse the tuple operators. A STRING left operand compares
            // culture-sensitively through TupleLess or TupleGreater, and any other left type
            // throws.
            return t1 >= (MvpTuple)t2;
        }

        public static Boolean operator <=(MvpTuple t1, String t2)
        {
            return t1 <= (MvpTuple)t2;
        }

        /// <summary>
        /// Continuation test for a counting loop. The first element of increment picks the
        /// direction, and the current and final values are compared as doubles through element 0.
        /// With increment 2, current 4 and final 10 the result is true; with increment -1, current
        /// 0 and final 3 it is false.
        /// </summary>
        public Boolean Continue(MvpTuple final_value, MvpTuple increment)
        {


            // A negative increment counts down, so the loop continues while the current value is
            // at or above the final value. A zero or positive increment continues while it is at
            // or below it.
            if (increment[0] < 0d)
            {
                return this[0].D >= final_value[0].D;
            }
            else
                return this[0].D <= final_value[0].D;
        }

        // Other:
        public void Append(MvpTuple tuple)
        {
            // Changes the receiver's contents in place: the concatenation is built as a new tuple,
            // and this tuple takes over its store. Other references to this MvpTuple object see
            // the longer tuple, while the argument stays as it was.
            data = TupleConcat(tuple).data;
        }

        public MvpTuple TupleAdd(MvpTuple s2)
        {
            // The guard throws only when neither operand is INTEGER, LONG or DOUBLE. If just one
            // operand is numeric, the guard passes and the other side is rejected later by an
            // inner else or a default branch, so in the end both operands must be numeric.
            if (this.Type != MvpTupleType.INTEGER &&
                this.Type != MvpTupleType.LONG &&
                this.Type != MvpTupleType.DOUBLE &&
                s2.Type != MvpTupleType.INTEGER &&
                s2.Type != MvpTupleType.LONG &&
                s2.Type != MvpTupleType.DOUBLE)
            {
                throw new MvpTupleAccessException("Inconsistent tuple state encountered");
            }

            // Unequal lengths take the broadcasting path, where one side must have exactly one
            // element. Equal lengths, including two one-element tuples, take the element-wise path
            // at the end.
            if (Length != s2.Length)
            {
                if (this.Length == 1)
                {
                    // This tuple is the scalar here. Its single value is added to every element of
                    // s2, and the result has s2's length, so [10] + [1, 2, 3] gives [11, 12, 13].
                    switch (this.Type)
                    {
                        case MvpTupleType.INTEGER:
                            if (s2.Type == MvpTupleType.INTEGER)
                            {
                                int[] sTmpI = new int[s2.Length];
                                for (int i = 0; i < s2.Length; i++)
                                {
                                    // With both sides int, the result array is int and each sum is
                                    // computed in 32-bit arithmetic.
                                    sTmpI[i] = s2.IArr[i] + this.I;
                                }
                                return new MvpTuple(sTmpI);
                            }
                            else if (s2.Type == MvpTupleType.LONG)
                            {
                                Int64[] sTmpL = new Int64[s2.Length];
                                for (int i = 0; i < s2.Length; i++)
                                {
                                    // s2 is long, so the int scalar is widened and the result is
                                    // long.
                                    sTmpL[i] = s2.LArr[i] + this.I;
                                }
                                return new MvpTuple(sTmpL);
                            }
                            else if (s2.Type == MvpTupleType.DOUBLE)
                            {
                                Double[] sTmpD = new Double[s2.Length];
                                for (int i = 0; i < s2.Length; i++)
                                {
                                    // An int scalar added to doubles gives doubles: [2] + [0.5,
                                    // 1.5] gives [2.5, 3.5].
                                    sTmpD[i] = s2.DArr[i] + this.I;
                                }
                                return new MvpTuple(sTmpD);
                            }
                            else
                            {
                                throw new MvpTupleAccessException("Inconsistent tuple state encountered");
                            }

                        case MvpTupleType.LONG:
                            if (s2.Type == MvpTupleType.INTEGER)
                            {
                                Int64[] sTmpI = new Int64[s2.Length];
                                for (int i = 0; i < s2.Length; i++)
                                {
                                    // A long scalar with int elements gives longs; the result type
                                    // follows the wider operand, whichever side it is on.
                                    sTmpI[i] = s2.IArr[i] + this.L;
                                }
                                return new MvpTuple(sTmpI);
                            }
                            else if (s2.Type == MvpTupleType.LONG)
                            {
                                Int64[] sTmpL = new Int64[s2.Length];
                                for (int i = 0; i < s2.Length; i++)
                                {
                                    sTmpL[i] = s2.LArr[i] + this.L;
                                }
                                return new MvpTuple(sTmpL);
                            }
                            else if (s2.Type == MvpTupleType.DOUBLE)
                            {
                                Double[] sTmpD = new Double[s2.Length];
                                for (int i = 0; i < s2.Length; i++)
                                {
                                    // A long scalar plus doubles gives doubles, with the long
                                    // converted to double for each addition.
                                    sTmpD[i] = s2.DArr[i] + this.L;
                                }
                                return new MvpTuple(sTmpD);
                            }
                            else
                            {
                                throw new MvpTupleAccessException("Inconsistent tuple state encountered");
                            }

                        case MvpTupleType.DOUBLE:
                            if (s2.Type == MvpTupleType.INTEGER)
                            {
                                Double[] sTmpI = new Double[s2.Length];
                                for (int i = 0; i < s2.Length; i++)
                                {
                                    // A double scalar makes the result double for every element
                                    // type of s2.
                                    sTmpI[i] = s2.IArr[i] + this.D;
                                }
                                return new MvpTuple(sTmpI);
                            }
                            else if (s2.Type == MvpTupleType.LONG)
                            {
                                Double[] sTmpL = new Double[s2.Length];
                                for (int i = 0; i < s2.Length; i++)
                                {
                                    sTmpL[i] = s2.LArr[i] + this.D;
                                }
                                return new MvpTuple(sTmpL);
                            }
                            else if (s2.Type == MvpTupleType.DOUBLE)
                            {
                                Double[] sTmpD = new Double[s2.Length];
                                for (int i = 0; i < s2.Length; i++)
                                {
                                    sTmpD[i] = s2.DArr[i] + this.D;
                                }
                                return new MvpTuple(sTmpD);
                            }
                            else
                            {
                                throw new MvpTupleAccessException("Inconsistent tuple state encountered");
                            }
                        default:
                            // A one-element STRING, MIXED or EMPTY receiver reaches this default
                            // and throws, with a different message from the type-mismatch
                            // branches.
                            throw new MvpTupleAccessException("Not Implemented");
                    }
                }
                else if (s2.Length == 1)
                {
                    // Mirror case: s2 is the scalar, so the loops run over this tuple's length,
                    // and the switch checks s2's type first and then this tuple's.
                    switch (s2.Type)
                    {
                        case MvpTupleType.INTEGER:
                            if (Type == MvpTupleType.INTEGER)
                            {
                                int[] sTmpI = new int[Length];
                                for (int i = 0; i < Length; i++)
                                {
                                    // [1, 2, 3] + [5] gives [6, 7, 8] as an int result.
                                    sTmpI[i] = IArr[i] + s2.I;
                                }
                                return new MvpTuple(sTmpI);
                            }
                            else if (Type == MvpTupleType.LONG)
                            {
                                Int64[] sTmpL = new Int64[Length];
                                for (int i = 0; i < Length; i++)
                                {
                                    sTmpL[i] = LArr[i] + s2.I;
                                }
                                return new MvpTuple(sTmpL);
                            }
                            else if (Type == MvpTupleType.DOUBLE)
                            {
                                Double[] sTmpD = new Double[Length];
                                for (int i = 0; i < Length; i++)
                                {
                                    sTmpD[i] = DArr[i] + s2.I;
                                }
                                return new MvpTuple(sTmpD);
                            }
                            else
                            {
                                throw new MvpTupleAccessException("Inconsistent tuple state encountered");
                            }

                        case MvpTupleType.LONG:
                            if (Type == MvpTupleType.INTEGER)
                            {
                                Int64[] sTmpI = new Int64[Length];
                                for (int i = 0; i < Length; i++)
                                {
                                    // Int elements plus a long scalar give longs.
                                    sTmpI[i] = IArr[i] + s2.L;
                                }
                                return new MvpTuple(sTmpI);
                            }
                            else if (Type == MvpTupleType.LONG)
                            {
                                Int64[] sTmpL = new Int64[Length];
                                for (int i = 0; i < Length; i++)
                                {
                                    sTmpL[i] = LArr[i] + s2.L;
                                }
                                return new MvpTuple(sTmpL);
                            }
                            else if (Type == MvpTupleType.DOUBLE)
                            {
                                Double[] sTmpD = new Double[Length];
                                for (int i = 0; i < Length; i++)
                                {
                                    sTmpD[i] = DArr[i] + s2.L;
                                }
                                return new MvpTuple(sTmpD);
                            }
                            else
                            {
                                throw new MvpTupleAccessException("Inconsistent tuple state encountered");
                            }

                        case MvpTupleType.DOUBLE:
                            if (Type == MvpTupleType.INTEGER)
                            {
                                Double[] sTmpI = new Double[Length];
                                for (int i = 0; i < Length; i++)
                                {
                                    // Int elements plus a double scalar give doubles: [1, 2] +
                                    // [0.25] gives [1.25, 2.25].
                                    sTmpI[i] = IArr[i] + s2.D;
                                }
                                return new MvpTuple(sTmpI);
                            }
                            else if (Type == MvpTupleType.LONG)
                            {
                                Double[] sTmpL = new Double[Length];
                                for (int i = 0; i < Length; i++)
                                {
                                    sTmpL[i] = LArr[i] + s2.D;
                                }
                                return new MvpTuple(sTmpL);
                            }
                            else if (Type == MvpTupleType.DOUBLE)
                            {
                                Double[] sTmpD = new Double[Length];
                                for (int i = 0; i < Length; i++)
                                {
                                    sTmpD[i] = DArr[i] + s2.D;
                                }
                                return new MvpTuple(sTmpD);
                            }
                            else
                            {
                                throw new MvpTupleAccessException("Inconsistent tuple state encountered");
                            }
                        default:
                            throw new MvpTupleAccessException("Not Implemented");
                    }
                }
                else
                {
                    // Neither side has length 1 and the lengths differ, for example 2 and 3, so
                    // there is no pairing rule and the call throws.
                    throw new MvpTupleAccessException("Inconsistent tuple state encountered");
                }
            }
            else
            {
                // Equal lengths add elements pairwise, with the wider type as the result type. [1,
                // 2] + [10, 20] gives [11, 22] as ints.
                switch (this.Type)
                {
                    case MvpTupleType.INTEGER:
                        if (s2.Type == MvpTupleType.INTEGER)
                        {
                            int[] sTmpI = new int[s2.Length];
                            for (int i = 0; i < s2.Length; i++)
                            {
                                sTmpI[i] = s2.IArr[i] + this.IArr[i];
                            }
                            return new MvpTuple(sTmpI);
                        }
                        else if (s2.Type == MvpTupleType.LONG)
                        {
                            Int64[] sTmpL = new Int64[s2.Length];
                            for (int i = 0; i < s2.Length; i++)
                            {
                                // Int plus long, pairwise, gives a long array. Its length is s2's,
                                // which here equals this tuple's.
                                sTmpL[i] = s2.LArr[i] + this.IArr[i];
                            }
                            return new MvpTuple(sTmpL);
                        }
                        else if (s2.Type == MvpTupleType.DOUBLE)
                        {
                            Double[] sTmpD = new Double[s2.Length];
                            for (int i = 0; i < s2.Length; i++)
                            {
                                sTmpD[i] = s2.DArr[i] + this.IArr[i];
                            }
                            return new MvpTuple(sTmpD);
                        }
                        else
                        {
                            throw new MvpTupleAccessException("Inconsistent tuple state encountered");
                        }

                    case MvpTupleType.LONG:
                        if (s2.Type == MvpTupleType.INTEGER)
                        {
                            Int64[] sTmpI = new Int64[s2.Length];
                            for (int i = 0; i < s2.Length; i++)
                            {
                                sTmpI[i] = s2.IArr[i] + this.LArr[i];
                            }
                            return new MvpTuple(sTmpI);
                        }
                        else if (s2.Type == MvpTupleType.LONG)
                        {
                            Int64[] sTmpL = new Int64[s2.Length];
                            for (int i = 0; i < s2.Length; i++)
                            {
                                sTmpL[i] = s2.LArr[i] + this.LArr[i];
                            }
                            return new MvpTuple(sTmpL);
                        }
                        else if (s2.Type == MvpTupleType.DOUBLE)
                        {
                            Double[] sTmpD = new Double[s2.Length];
                            for (int i = 0; i < s2.Length; i++)
                            {
                                // Long plus double, pairwise, gives doubles; large long values can
                                // lose precision in the double result.
                                sTmpD[i] = s2.DArr[i] + this.LArr[i];
                            }
                            return new MvpTuple(sTmpD);
                        }
                        else
                        {
                            throw new MvpTupleAccessException("Inconsistent tuple state encountered");
                        }

                    case MvpTupleType.DOUBLE:
                        if (s2.Type == MvpTupleType.INTEGER)
                        {
                            Double[] sTmpI = new Double[s2.Length];
                            for (int i = 0; i < s2.Length; i++)
                            {
                                sTmpI[i] = s2.IArr[i] + this.DArr[i];
                            }
                            return new MvpTuple(sTmpI);
                        }
                        else if (s2.Type == MvpTupleType.LONG)
                        {
                            Double[] sTmpL = new Double[s2.Length];
                            for (int i = 0; i < s2.Length; i++)
                            {
                                sTmpL[i] = s2.LArr[i] + this.DArr[i];
                            }
                            return new MvpTuple(sTmpL);
                        }
                        else if (s2.Type == MvpTupleType.DOUBLE)
                        {
                            Double[] sTmpD = new Double[s2.Length];
                            for (int i = 0; i < s2.Length; i++)
                            {
                                sTmpD[i] = s2.DArr[i] + this.DArr[i];
                            }
                            return new MvpTuple(sTmpD);
                        }
                        else
                        {
                            throw new MvpTupleAccessException("Inconsistent tuple state encountered");
                        }
                    default:
                        // Equal-length STRING and MIXED receivers fall through to here and throw.
                        throw new MvpTupleAccessException("Not Implemented");
                }
            }
        }

        public MvpTuple TupleSub(MvpTuple d2)
        {
            // Same admission rule as TupleAdd: the guard stops only two non-numeric operands, and
            // a single non-numeric one is rejected later in the branches.
            if (this.Type != MvpTupleType.INTEGER &&
                this.Type != MvpTupleType.LONG &&
                this.Type != MvpTupleType.DOUBLE &&
                d2.Type != MvpTupleType.INTEGER &&
                d2.Type != MvpTupleType.LONG &&
                d2.Type != MvpTupleType.DOUBLE)
            {
                throw new MvpTupleAccessException("Inconsistent tuple state encountered");
            }

            // Broadcasting works as in TupleAdd, but subtraction is not commutative, so every
            // branch computes this minus d2 and keeps the operand order.
            if (Length != d2.Length)
            {
                if (this.Length == 1)
                {
                    switch (this.Type)
                    {
                        case MvpTupleType.INTEGER:
                            if (d2.Type == MvpTupleType.INTEGER)
                            {
                                int[] dTmpI = new int[d2.Length];
                                for (int i = 0; i < d2.Length; i++)
                                {
                                    // The scalar is the minuend: [10] - [1, 2, 3] gives [9, 8, 7].
                                    dTmpI[i] = this.I - d2.IArr[i];
                                }
                                return new MvpTuple(dTmpI);
                            }
                            else if (d2.Type == MvpTupleType.LONG)
                            {
                                Int64[] dTmpL = new Int64[d2.Length];
                                for (int i = 0; i < d2.Length; i++)
                                {
                                    // An int scalar minus long elements gives longs.
                                    dTmpL[i] = this.I - d2.LArr[i];
                                }
                                return new MvpTuple(dTmpL);
                            }
                            else if (d2.Type == MvpTupleType.DOUBLE)
                            {
                                Double[] dTmpD = new Double[d2.Length];
                                for (int i = 0; i < d2.Length; i++)
                                {
                                    // An int scalar minus doubles gives doubles: [1] - [0.25, 0.5]
                                    // gives [0.75, 0.5].
                                    dTmpD[i] = this.I - d2.DArr[i];
                                }
                                return new MvpTuple(dTmpD);
                            }
                            else
                            {
                                throw new MvpTupleAccessException("Inconsistent tuple state encountered");
                            }

                        case MvpTupleType.LONG:
                            if (d2.Type == MvpTupleType.INTEGER)
                            {
                                Int64[] dTmpI = new Int64[d2.Length];
                                for (int i = 0; i < d2.Length; i++)
                                {
                                    // A long scalar minus ints gives longs.
                                    dTmpI[i] = this.L - d2.IArr[i];
                                }
                                return new MvpTuple(dTmpI);
                            }
                            else if (d2.Type == MvpTupleType.LONG)
                            {
                                Int64[] dTmpL = new Int64[d2.Length];
                                for (int i = 0; i < d2.Length; i++)
                                {
                                    dTmpL[i] = this.L - d2.LArr[i];
                                }
                                return new MvpTuple(dTmpL);
                            }
                            else if (d2.Type == MvpTupleType.DOUBLE)
                            {
                                Double[] dTmpD = new Double[d2.Length];
                                for (int i = 0; i < d2.Length; i++)
                                {
                                    dTmpD[i] = this.L - d2.DArr[i];
                                }
                                return new MvpTuple(dTmpD);
                            }
                            else
                            {
                                throw new MvpTupleAccessException("Inconsistent tuple state encountered");
                            }

                        case MvpTupleType.DOUBLE:
                            if (d2.Type == MvpTupleType.INTEGER)
                            {
                                Double[] dTmpI = new Double[d2.Length];
                                for (int i = 0; i < d2.Length; i++)
                                {
                                    // A double scalar minus any numeric elements gives doubles.
                                    dTmpI[i] = this.D - d2.IArr[i];
                                }
                                return new MvpTuple(dTmpI);
                            }
                            else if (d2.Type == MvpTupleType.LONG)
                            {
                                Double[] dTmpL = new Double[d2.Length];
                                for (int i = 0; i < d2.Length; i++)
                                {
                                    dTmpL[i] = this.D - d2.LArr[i];
                                }
                                return new MvpTuple(dTmpL);
                            }
                            else if (d2.Type == MvpTupleType.DOUBLE)
                            {
                                Double[] dTmpD = new Double[d2.Length];
                                for (int i = 0; i < d2.Length; i++)
                                {
                                    dTmpD[i] = this.D - d2.DArr[i];
                                }
                                return new MvpTuple(dTmpD);
                            }
                            else
                            {
                                throw new MvpTupleAccessException("Inconsistent tuple state encountered");
                            }
                        default:
                            throw new MvpTupleAccessException("Not Implemented");
                    }
                }
                else if (d2.Length == 1)
                {
                    // Here d2 is the scalar and becomes the subtrahend, so [5, 6] - [1] gives [4,
                    // 5].
                    switch (d2.Type)
                    {
                        case MvpTupleType.INTEGER:
                            if (Type == MvpTupleType.INTEGER)
                            {
                                int[] dTmpI = new int[Length];
                                for (int i = 0; i < Length; i++)
                                {
                                    // Both int, so the result stays int.
                                    dTmpI[i] = IArr[i] - d2.I;
                                }
                                return new MvpTuple(dTmpI);
                            }
                            else if (Type == MvpTupleType.LONG)
                            {
                                Int64[] dTmpL = new Int64[Length];
                                for (int i = 0; i < Length; i++)
                                {
                                    dTmpL[i] = LArr[i] - d2.I;
                                }
                                return new MvpTuple(dTmpL);
                            }
                            else if (Type == MvpTupleType.DOUBLE)
                            {
                                Double[] dTmpD = new Double[Length];
                                for (int i = 0; i < Length; i++)
                                {
                                    dTmpD[i] = DArr[i] - d2.I;
                                }
                                return new MvpTuple(dTmpD);
                            }
                            else
                            {
                                throw new MvpTupleAccessException("Inconsistent tuple state encountered");
                            }

                        case MvpTupleType.LONG:
                            if (Type == MvpTupleType.INTEGER)
                            {
                                Int64[] dTmpI = new Int64[Length];
                                for (int i = 0; i < Length; i++)
                                {
                                    // Int elements minus a long scalar are widened to long.
                                    dTmpI[i] = IArr[i] - d2.L;
                                }
                                return new MvpTuple(dTmpI);
                            }
                            else if (Type == MvpTupleType.LONG)
                            {
                                Int64[] dTmpL = new Int64[Length];
                                for (int i = 0; i < Length; i++)
                                {
                                    dTmpL[i] = LArr[i] - d2.L;
                                }
                                return new MvpTuple(dTmpL);
                            }
                            else if (Type == MvpTupleType.DOUBLE)
                            {
                                Double[] dTmpD = new Double[Length];
                                for (int i = 0; i < Length; i++)
                                {
                                    dTmpD[i] = DArr[i] - d2.L;
                                }
                                return new MvpTuple(dTmpD);
                            }
                            else
                            {
                                throw new MvpTupleAccessException("Inconsistent tuple state encountered");
                            }

                        case MvpTupleType.DOUBLE:
                            if (Type == MvpTupleType.INTEGER)
                            {
                                Double[] dTmpI = new Double[Length];
                                for (int i = 0; i < Length; i++)
                                {
                                    // Int elements minus a double scalar give doubles: [3, 4] -
                                    // [0.5] gives [2.5, 3.5].
                                    dTmpI[i] = IArr[i] - d2.D;
                                }
                                return new MvpTuple(dTmpI);
                            }
                            else if (Type == MvpTupleType.LONG)
                            {
                                Double[] dTmpL = new Double[Length];
                                for (int i = 0; i < Length; i++)
                                {
                                    dTmpL[i] = LArr[i] - d2.D;
                                }
                                return new MvpTuple(dTmpL);
                            }
                            else if (Type == MvpTupleType.DOUBLE)
                            {
                                Double[] dTmpD = new Double[Length];
                                for (int i = 0; i < Length; i++)
                                {
                                    dTmpD[i] = DArr[i] - d2.D;
                                }
                                return new MvpTuple(dTmpD);
                            }
                            else
                            {
                                throw new MvpTupleAccessException("Inconsistent tuple state encountered");
                            }
                        default:
                            throw new MvpTupleAccessException("Not Implemented");
                    }
                }
                else
                {
                    // The lengths differ and neither is 1, so subtraction throws.
                    throw new MvpTupleAccessException("Inconsistent tuple state encountered");
                }
            }
            else
            {
                switch (this.Type)
                {
                    case MvpTupleType.INTEGER:
                        if (d2.Type == MvpTupleType.INTEGER)
                        {
                            int[] dTmpI = new int[d2.Length];
                            for (int i = 0; i < d2.Length; i++)
                            {
                                // Equal lengths subtract position by position: [5, 7] - [1, 2]
                                // gives [4, 5].
                                dTmpI[i] = this.IArr[i] - d2.IArr[i];
                            }
                            return new MvpTuple(dTmpI);
                        }
                        else if (d2.Type == MvpTupleType.LONG)
                        {
                            Int64[] dTmpL = new Int64[d2.Length];
                            for (int i = 0; i < d2.Length; i++)
                            {
                                // Int minus long, pairwise, widens to long.
                                dTmpL[i] = this.IArr[i] - d2.LArr[i];
                            }
                            return new MvpTuple(dTmpL);
                        }
                        else if (d2.Type == MvpTupleType.DOUBLE)
                        {
                            Double[] dTmpD = new Double[d2.Length];
                            for (int i = 0; i < d2.Length; i++)
                            {
                                dTmpD[i] = this.IArr[i] - d2.DArr[i];
                            }
                            return new MvpTuple(dTmpD);
                        }
                        else
                        {
                            throw new MvpTupleAccessException("Inconsistent tuple state encountered");
                        }

                    case MvpTupleType.LONG:
                        if (d2.Type == MvpTupleType.INTEGER)
                        {
                            Int64[] dTmpI = new Int64[d2.Length];
                            for (int i = 0; i < d2.Length; i++)
                            {
                                dTmpI[i] = this.LArr[i] - d2.IArr[i];
                            }
                            return new MvpTuple(dTmpI);
                        }
                        else if (d2.Type == MvpTupleType.LONG)
                        {
                            Int64[] dTmpL = new Int64[d2.Length];
                            for (int i = 0; i < d2.Length; i++)
                            {
                                dTmpL[i] = this.LArr[i] - d2.LArr[i];
                            }
                            return new MvpTuple(dTmpL);
                        }
                        else if (d2.Type == MvpTupleType.DOUBLE)
                        {
                            Double[] dTmpD = new Double[d2.Length];
                            for (int i = 0; i < d2.Length; i++)
                            {
                                // Long minus double, pairwise, gives doubles.
                                dTmpD[i] = this.LArr[i] - d2.DArr[i];
                            }
                            return new MvpTuple(dTmpD);
                        }
                        else
                        {
                            throw new MvpTupleAccessException("Inconsistent tuple state encountered");
                        }

                    case MvpTupleType.DOUBLE:
                        if (d2.Type == MvpTupleType.INTEGER)
                        {
                            Double[] dTmpI = new Double[d2.Length];
                            for (int i = 0; i < d2.Length; i++)
                            {
                                dTmpI[i] = this.DArr[i] - d2.IArr[i];
                            }
                            return new MvpTuple(dTmpI);
                        }
                        else if (d2.Type == MvpTupleType.LONG)
                        {
                            Double[] dTmpL = new Double[d2.Length];
                            for (int i = 0; i < d2.Length; i++)
                            {
                                dTmpL[i] = this.DArr[i] - d2.LArr[i];
                            }
                            return new MvpTuple(dTmpL);
                        }
                        else if (d2.Type == MvpTupleType.DOUBLE)
                        {
                            Double[] dTmpD = new Double[d2.Length];
                            for (int i = 0; i < d2.Length; i++)
                            {
                                dTmpD[i] = this.DArr[i] - d2.DArr[i];
                            }
                            return new MvpTuple(dTmpD);
                        }
                        else
                        {
                            throw new MvpTupleAccessException("Inconsistent tuple state encountered");
                        }
                    default:
                        // Equal-length STRING or MIXED receivers throw here.
                        throw new MvpTupleAccessException("Not Implemented");
                }
            }
        }

        public MvpTuple TupleMult(MvpTuple p2)
        {
            // Same numeric guard as TupleAdd; a single non-numeric operand is caught only later,
            // by the branch defaults.
            if (this.Type != MvpTupleType.INTEGER &&
                this.Type != MvpTupleType.LONG &&
                this.Type != MvpTupleType.DOUBLE &&
                p2.Type != MvpTupleType.INTEGER &&
                p2.Type != MvpTupleType.LONG &&
                p2.Type != MvpTupleType.DOUBLE)
            {
                throw new MvpTupleAccessException("Inconsistent tuple state encountered");
            }

            // Multiplication is commutative, so the scalar branches multiply element by scalar
            // whichever side holds the one-element tuple. Lengths that differ with neither equal
            // to 1 throw.
            if (Length != p2.Length)
            {
                if (this.Length == 1)
                {
                    switch (this.Type)
                    {
                        case MvpTupleType.INTEGER:
                            if (p2.Type == MvpTupleType.INTEGER)
                            {
                                int[] pTmpI = new int[p2.Length];
                                for (int i = 0; i < p2.Length; i++)
                                {
                                    // [3] * [1, 2, 4] gives [3, 6, 12] as ints.
                                    pTmpI[i] = p2.IArr[i] * this.I;
                                }
                                return new MvpTuple(pTmpI);
                            }
                            else if (p2.Type == MvpTupleType.LONG)
                            {
                                Int64[] pTmpL = new Int64[p2.Length];
                                for (int i = 0; i < p2.Length; i++)
                                {
                                    // An int scalar times longs gives longs.
                                    pTmpL[i] = p2.LArr[i] * this.I;
                                }
                                return new MvpTuple(pTmpL);
                            }
                            else if (p2.Type == MvpTupleType.DOUBLE)
                            {
                                Double[] pTmpD = new Double[p2.Length];
                                for (int i = 0; i < p2.Length; i++)
                                {
                                    // An int scalar times doubles gives doubles: [2] * [0.5, 1.5]
                                    // gives [1.0, 3.0].
                                    pTmpD[i] = p2.DArr[i] * this.I;
                                }
                                return new MvpTuple(pTmpD);
                            }
                            else
                            {
                                throw new MvpTupleAccessException("Inconsistent tuple state encountered");
                            }

                        case MvpTupleType.LONG:
                            if (p2.Type == MvpTupleType.INTEGER)
                            {
                                Int64[] pTmpI = new Int64[p2.Length];
                                for (int i = 0; i < p2.Length; i++)
                                {
                                    // A long scalar times ints gives longs.
                                    pTmpI[i] = p2.IArr[i] * this.L;
                                }
                                return new MvpTuple(pTmpI);
                            }
                            else if (p2.Type == MvpTupleType.LONG)
                            {
                                Int64[] pTmpL = new Int64[p2.Length];
                                for (int i = 0; i < p2.Length; i++)
                                {
                                    pTmpL[i] = p2.LArr[i] * this.L;
                                }
                                return new MvpTuple(pTmpL);
                            }
                            else if (p2.Type == MvpTupleType.DOUBLE)
                            {
                                Double[] pTmpD = new Double[p2.Length];
                                for (int i = 0; i < p2.Length; i++)
                                {
                                    pTmpD[i] = p2.DArr[i] * this.L;
                                }
                                return new MvpTuple(pTmpD);
                            }
                            else
                            {
                                throw new MvpTupleAccessException("Inconsistent tuple state encountered");
                            }

                        case MvpTupleType.DOUBLE:
                            if (p2.Type == MvpTupleType.INTEGER)
                            {
                                Double[] pTmpI = new Double[p2.Length];
                                for (int i = 0; i < p2.Length; i++)
                                {
                                    // A double scalar times any numeric array gives doubles.
                                    pTmpI[i] = p2.IArr[i] * this.D;
                                }
                                return new MvpTuple(pTmpI);
                            }
                            else if (p2.Type == MvpTupleType.LONG)
                            {
                                Double[] pTmpL = new Double[p2.Length];
                                for (int i = 0; i < p2.Length; i++)
                                {
                                    pTmpL[i] = p2.LArr[i] * this.D;
                                }
                                return new MvpTuple(pTmpL);
                            }
                            else if (p2.Type == MvpTupleType.DOUBLE)
                            {
                                Double[] pTmpD = new Double[p2.Length];
                                for (int i = 0; i < p2.Length; i++)
                                {
                                    pTmpD[i] = p2.DArr[i] * this.D;
                                }
                                return new MvpTuple(pTmpD);
                            }
                            else
                            {
                                throw new MvpTupleAccessException("Inconsistent tuple state encountered");
                            }
                        default:
                            // One-element non-numeric receivers throw here.
                            throw new MvpTupleAccessException("Not Implemented");
                    }
                }
                else if (p2.Length == 1)
                {
                    switch (p2.Type)
                    {
                        case MvpTupleType.INTEGER:
                            if (Type == MvpTupleType.INTEGER)
                            {
                                int[] pTmpI = new int[Length];
                                for (int i = 0; i < Length; i++)
                                {
                                    // [1, 2, 3] * [4] gives [4, 8, 12].
                                    pTmpI[i] = IArr[i] * p2.I;
                                }
                                return new MvpTuple(pTmpI);
                            }
                            else if (Type == MvpTupleType.LONG)
                            {
                                Int64[] pTmpL = new Int64[Length];
                                for (int i = 0; i < Length; i++)
                                {
                                    pTmpL[i] = LArr[i] * p2.I;
                                }
                                return new MvpTuple(pTmpL);
                            }
                            else if (Type == MvpTupleType.DOUBLE)
                            {
                                Double[] pTmpD = new Double[Length];
                                for (int i = 0; i < Length; i++)
                                {
                                    pTmpD[i] = DArr[i] * p2.I;
                                }
                                return new MvpTuple(pTmpD);
                            }
                            else
                            {
                                throw new MvpTupleAccessException("Inconsistent tuple state encountered");
                            }

                        case MvpTupleType.LONG:
                            if (Type == MvpTupleType.INTEGER)
                            {
                                Int64[] pTmpI = new Int64[Length];
                                for (int i = 0; i < Length; i++)
                                {
                                    // Int elements times a long scalar are computed in long, so a
                                    // product too large for int still fits the 64-bit result.
                                    pTmpI[i] = IArr[i] * p2.L;
                                }
                                return new MvpTuple(pTmpI);
                            }
                            else if (Type == MvpTupleType.LONG)
                            {
                                Int64[] pTmpL = new Int64[Length];
                                for (int i = 0; i < Length; i++)
                                {
                                    pTmpL[i] = LArr[i] * p2.L;
                                }
                                return new MvpTuple(pTmpL);
                            }
                            else if (Type == MvpTupleType.DOUBLE)
                            {
                                Double[] pTmpD = new Double[Length];
                                for (int i = 0; i < Length; i++)
                                {
                                    pTmpD[i] = DArr[i] * p2.L;
                                }
                                return new MvpTuple(pTmpD);
                            }
                            else
                            {
                                throw new MvpTupleAccessException("Inconsistent tuple state encountered");
                            }

                        case MvpTupleType.DOUBLE:
                            if (Type == MvpTupleType.INTEGER)
                            {
                                Double[] pTmpI = new Double[Length];
                                for (int i = 0; i < Length; i++)
                                {
                                    // Int elements times a double scalar give doubles.
                                    pTmpI[i] = IArr[i] * p2.D;
                                }
                                return new MvpTuple(pTmpI);
                            }
                            else if (Type == MvpTupleType.LONG)
                            {
                                Double[] pTmpL = new Double[Length];
                                for (int i = 0; i < Length; i++)
                                {
                                    pTmpL[i] = LArr[i] * p2.D;
                                }
                                return new MvpTuple(pTmpL);
                            }
                            else if (Type == MvpTupleType.DOUBLE)
                            {
                                Double[] pTmpD = new Double[Length];
                                for (int i = 0; i < Length; i++)
                                {
                                    pTmpD[i] = DArr[i] * p2.D;
                                }
                                return new MvpTuple(pTmpD);
                            }
                            else
                            {
                                throw new MvpTupleAccessException("Inconsistent tuple state encountered");
                            }
                        default:
                            throw new MvpTupleAccessException("Not Implemented");
                    }
                }
                else
                {
                    // Unequal lengths without a one-element side throw.
                    throw new MvpTupleAccessException("Inconsistent tuple state encountered");
                }
            }
            else
            {
                switch (this.Type)
                {
                    case MvpTupleType.INTEGER:
                        if (p2.Type == MvpTupleType.INTEGER)
                        {
                            int[] pTmpI = new int[p2.Length];
                            for (int i = 0; i < p2.Length; i++)
                            {
                                // Element-wise product: [2, 3] * [4, 5] gives [8, 15].
                                pTmpI[i] = p2.IArr[i] * this.IArr[i];
                            }
                            return new MvpTuple(pTmpI);
                        }
                        else if (p2.Type == MvpTupleType.LONG)
                        {
                            Int64[] pTmpL = new Int64[p2.Length];
                            for (int i = 0; i < p2.Length; i++)
                            {
                                // Int times long, pairwise, is computed in long.
                                pTmpL[i] = p2.LArr[i] * this.IArr[i];
                            }
                            return new MvpTuple(pTmpL);
                        }
                        else if (p2.Type == MvpTupleType.DOUBLE)
                        {
                            Double[] pTmpD = new Double[p2.Length];
                            for (int i = 0; i < p2.Length; i++)
                            {
                                pTmpD[i] = p2.DArr[i] * this.IArr[i];
                            }
                            return new MvpTuple(pTmpD);
                        }
                        else
                        {
                            throw new MvpTupleAccessException("Inconsistent tuple state encountered");
                        }

                    case MvpTupleType.LONG:
                        if (p2.Type == MvpTupleType.INTEGER)
                        {
                            Int64[] pTmpI = new Int64[p2.Length];
                            for (int i = 0; i < p2.Length; i++)
                            {
                                pTmpI[i] = p2.IArr[i] * this.LArr[i];
                            }
                            return new MvpTuple(pTmpI);
                        }
                        else if (p2.Type == MvpTupleType.LONG)
                        {
                            Int64[] pTmpL = new Int64[p2.Length];
                            for (int i = 0; i < p2.Length; i++)
                            {
                                pTmpL[i] = p2.LArr[i] * this.LArr[i];
                            }
                            return new MvpTuple(pTmpL);
                        }
                        else if (p2.Type == MvpTupleType.DOUBLE)
                        {
                            Double[] pTmpD = new Double[p2.Length];
                            for (int i = 0; i < p2.Length; i++)
                            {
                                pTmpD[i] = p2.DArr[i] * this.LArr[i];
                            }
                            return new MvpTuple(pTmpD);
                        }
                        else
                        {
                            throw new MvpTupleAccessException("Inconsistent tuple state encountered");
                        }

                    case MvpTupleType.DOUBLE:
                        if (p2.Type == MvpTupleType.INTEGER)
                        {
                            Double[] pTmpI = new Double[p2.Length];
                            for (int i = 0; i < p2.Length; i++)
                            {
                                // A double receiver times ints gives doubles.
                                pTmpI[i] = p2.IArr[i] * this.DArr[i];
                            }
                            return new MvpTuple(pTmpI);
                        }
                        else if (p2.Type == MvpTupleType.LONG)
                        {
                            Double[] pTmpL = new Double[p2.Length];
                            for (int i = 0; i < p2.Length; i++)
                            {
                                pTmpL[i] = p2.LArr[i] * this.DArr[i];
                            }
                            return new MvpTuple(pTmpL);
                        }
                        else if (p2.Type == MvpTupleType.DOUBLE)
                        {
                            Double[] pTmpD = new Double[p2.Length];
                            for (int i = 0; i < p2.Length; i++)
                            {
                                pTmpD[i] = p2.DArr[i] * this.DArr[i];
                            }
                            return new MvpTuple(pTmpD);
                        }
                        else
                        {
                            throw new MvpTupleAccessException("Inconsistent tuple state encountered");
                        }
                    default:
                        // Equal-length STRING or MIXED receivers throw.
                        throw new MvpTupleAccessException("Not Implemented");
                }
            }
        }

        public MvpTuple TupleDiv(MvpTuple q2)
        {
            // Same numeric admission guard as the other arithmetic methods.
            if (this.Type != MvpTupleType.INTEGER &&
                this.Type != MvpTupleType.LONG &&
                this.Type != MvpTupleType.DOUBLE &&
                q2.Type != MvpTupleType.INTEGER &&
                q2.Type != MvpTupleType.LONG &&
                q2.Type != MvpTupleType.DOUBLE)
            {
                throw new MvpTupleAccessException("Inconsistent tuple state encountered");
            }

            // Broadcasting keeps operand order. A one-element receiver is the dividend for every
            // element of q2, and a one-element q2 is the divisor for every element of this tuple.
            if (Length != q2.Length)
            {
                if (this.Length == 1)
                {
                    switch (this.Type)
                    {
                        case MvpTupleType.INTEGER:
                            if (q2.Type == MvpTupleType.INTEGER)
                            {
                                int[] qTmpI = new int[q2.Length];
                                for (int i = 0; i < q2.Length; i++)
                                {
                                    // Each divisor is checked for zero before use, so one zero
                                    // anywhere in q2 aborts the whole call with
                                    // MvpTupleAccessException and no partial result is returned.
                                    if (q2.IArr[i] == 0)
                                        throw new MvpTupleAccessException("Div by zero");
                                    // Int divided by int truncates toward zero: [7] / [2, -2, 3]
                                    // gives [3, -3, 2].
                                    qTmpI[i] = this.I / q2.IArr[i];
                                }
                                return new MvpTuple(qTmpI);
                            }
                            else if (q2.Type == MvpTupleType.LONG)
                            {
                                Int64[] qTmpL = new Int64[q2.Length];
                                for (int i = 0; i < q2.Length; i++)
                                {
                                    if (q2.LArr[i] == 0)
                                        throw new MvpTupleAccessException("Div by zero");
                                    // An int dividend over long divisors is computed in long and
                                    // still truncates.
                                    qTmpL[i] = this.I / q2.LArr[i];
                                }
                                return new MvpTuple(qTmpL);
                            }
                            else if (q2.Type == MvpTupleType.DOUBLE)
                            {
                                Double[] qTmpD = new Double[q2.Length];
                                for (int i = 0; i < q2.Length; i++)
                                {
                                    // The zero test also covers double divisors, so dividing by
                                    // 0.0 or -0.0 throws instead of giving infinity. A NaN divisor
                                    // passes the test.
                                    if (q2.DArr[i] == 0)
                                        throw new MvpTupleAccessException("Div by zero");
                                    // Int over double gives doubles: [1] / [4.0, 0.5] gives [0.25,
                                    // 2.0].
                                    qTmpD[i] = this.I / q2.DArr[i];
                                }
                                return new MvpTuple(qTmpD);
                            }
                            else
                            {
                                throw new MvpTupleAccessException("Inconsistent tuple state encountered");
                            }

                        case MvpTupleType.LONG:
                            if (q2.Type == MvpTupleType.INTEGER)
                            {
                                Int64[] qTmpI = new Int64[q2.Length];
                                for (int i = 0; i < q2.Length; i++)
                                {
                                    if (q2.IArr[i] == 0)
                                        throw new MvpTupleAccessException("Div by zero");
                                    // Long over int divides in long, with truncation.
                                    qTmpI[i] = this.L / q2.IArr[i];
                                }
                                return new MvpTuple(qTmpI);
                            }
                            else if (q2.Type == MvpTupleType.LONG)
                            {
                                Int64[] qTmpL = new Int64[q2.Length];
                                for (int i = 0; i < q2.Length; i++)
                                {
                                    if (q2.LArr[i] == 0)
                                        throw new MvpTupleAccessException("Div by zero");
                                    qTmpL[i] = this.L / q2.LArr[i];
                                }
                                return new MvpTuple(qTmpL);
                            }
                            else if (q2.Type == MvpTupleType.DOUBLE)
                            {
                                Double[] qTmpD = new Double[q2.Length];
                                for (int i = 0; i < q2.Length; i++)
                                {
                                    if (q2.DArr[i] == 0)
                                        throw new MvpTupleAccessException("Div by zero");
                                    // Long over double divides in double.
                                    qTmpD[i] = this.L / q2.DArr[i];
                                }
                                return new MvpTuple(qTmpD);
                            }
                            else
                            {
                                throw new MvpTupleAccessException("Inconsistent tuple state encountered");
                            }

                        case MvpTupleType.DOUBLE:
                            if (q2.Type == MvpTupleType.INTEGER)
                            {
                                Double[] qTmpI = new Double[q2.Length];
                                for (int i = 0; i < q2.Length; i++)
                                {
                                    if (q2.IArr[i] == 0)
                                        throw new MvpTupleAccessException("Div by zero");
                                    // A double dividend gives double results for every divisor
                                    // type.
                                    qTmpI[i] = this.D / q2.IArr[i];
                                }
                                return new MvpTuple(qTmpI);
                            }
                            else if (q2.Type == MvpTupleType.LONG)
                            {
                                Double[] qTmpL = new Double[q2.Length];
                                for (int i = 0; i < q2.Length; i++)
                                {
                                    if (q2.LArr[i] == 0)
                                        throw new MvpTupleAccessException("Div by zero");
                                    qTmpL[i] = this.D / q2.LArr[i];
                                }
                                return new MvpTuple(qTmpL);
                            }
                            else if (q2.Type == MvpTupleType.DOUBLE)
                            {
                                Double[] qTmpD = new Double[q2.Length];
                                for (int i = 0; i < q2.Length; i++)
                                {
                                    if (q2.DArr[i] == 0)
                                        throw new MvpTupleAccessException("Div by zero");
                                    qTmpD[i] = this.D / q2.DArr[i];
                                }
                                return new MvpTuple(qTmpD);
                            }
                            else
                            {
                                throw new MvpTupleAccessException("Inconsistent tuple state encountered");
                            }
                        default:
                            // One-element non-numeric receivers throw here.
                            throw new MvpTupleAccessException("Not Implemented");
                    }
                }
                else if (q2.Length == 1)
                {
                    switch (q2.Type)
                    {
                        case MvpTupleType.INTEGER:
                            if (Type == MvpTupleType.INTEGER)
                            {
                                int[] qTmpI = new int[Length];
                                for (int i = 0; i < Length; i++)
                                {
                                    // The scalar divisor is tested inside the loop, so a receiver
                                    // with no elements never reaches the test, and a zero divisor
                                    // is reported only when at least one element exists.
                                    if (q2.I == 0)
                                        throw new MvpTupleAccessException("Div by zero");
                                    // [7, 9] / [2] gives [3, 4] with int truncation.
                                    qTmpI[i] = IArr[i] / q2.I;
                                }
                                return new MvpTuple(qTmpI);
                            }
                            else if (Type == MvpTupleType.LONG)
                            {
                                Int64[] qTmpL = new Int64[Length];
                                for (int i = 0; i < Length; i++)
                                {
                                    if (q2.I == 0)
                                        throw new MvpTupleAccessException("Div by zero");
                                    qTmpL[i] = LArr[i] / q2.I;
                                }
                                return new MvpTuple(qTmpL);
                            }
                            else if (Type == MvpTupleType.DOUBLE)
                            {
                                Double[] qTmpD = new Double[Length];
                                for (int i = 0; i < Length; i++)
                                {
                                    if (q2.I == 0)
                                        throw new MvpTupleAccessException("Div by zero");
                                    qTmpD[i] = DArr[i] / q2.I;
                                }
                                return new MvpTuple(qTmpD);
                            }
                            else
                            {
                                throw new MvpTupleAccessException("Inconsistent tuple state encountered");
                            }

                        case MvpTupleType.LONG:
                            if (Type == MvpTupleType.INTEGER)
                            {
                                Int64[] qTmpI = new Int64[Length];
                                for (int i = 0; i < Length; i++)
                                {
                                    if (q2.L == 0)
                                        throw new MvpTupleAccessException("Div by zero");
                                    // Int elements over a long scalar divide in long.
                                    qTmpI[i] = IArr[i] / q2.L;
                                }
                                return new MvpTuple(qTmpI);
                            }
                            else if (Type == MvpTupleType.LONG)
                            {
                                Int64[] qTmpL = new Int64[Length];
                                for (int i = 0; i < Length; i++)
                                {
                                    if (q2.L == 0)
                                        throw new MvpTupleAccessException("Div by zero");
                                    qTmpL[i] = LArr[i] / q2.L;
                                }
                                return new MvpTuple(qTmpL);
                            }
                            else if (Type == MvpTupleType.DOUBLE)
                            {
                                Double[] qTmpD = new Double[Length];
                                for (int i = 0; i < Length; i++)
                                {
                                    if (q2.L == 0)
                                        throw new MvpTupleAccessException("Div by zero");
                                    qTmpD[i] = DArr[i] / q2.L;
                                }
                                return new MvpTuple(qTmpD);
                            }
                            else
                            {
                                throw new MvpTupleAccessException("Inconsistent tuple state encountered");
                            }

                        case MvpTupleType.DOUBLE:
                            if (Type == MvpTupleType.INTEGER)
                            {
                                Double[] qTmpI = new Double[Length];
                                for (int i = 0; i < Length; i++)
                                {
                                    if (q2.D == 0)
                                        throw new MvpTupleAccessException("Div by zero");
                                    // Int elements over a double scalar give doubles: [1, 3] /
                                    // [2.0] gives [0.5, 1.5].
                                    qTmpI[i] = IArr[i] / q2.D;
                                }
                                return new MvpTuple(qTmpI);
                            }
                            else if (Type == MvpTupleType.LONG)
                            {
                                Double[] qTmpL = new Double[Length];
                                for (int i = 0; i < Length; i++)
                                {
                                    if (q2.D == 0)
                                        throw new MvpTupleAccessException("Div by zero");
                                    qTmpL[i] = LArr[i] / q2.D;
                                }
                                return new MvpTuple(qTmpL);
                            }
                            else if (Type == MvpTupleType.DOUBLE)
                            {
                                Double[] qTmpD = new Double[Length];
                                for (int i = 0; i < Length; i++)
                                {
                                    if (q2.D == 0)
                                        throw new MvpTupleAccessException("Div by zero");
                                    qTmpD[i] = DArr[i] / q2.D;
                                }
                                return new MvpTuple(qTmpD);
                            }
                            else
                            {
                                throw new MvpTupleAccessException("Inconsistent tuple state encountered");
                            }
                        default:
                            throw new MvpTupleAccessException("Not Implemented");
                    }
                }
                else
                {
                    // Unequal lengths without a one-element side throw.
                    throw new MvpTupleAccessException("Inconsistent tuple state encountered");
                }
            }
            else
            {
                switch (this.Type)
                {
                    case MvpTupleType.INTEGER:
                        if (q2.Type == MvpTupleType.INTEGER)
                        {
                            int[] qTmpI = new int[q2.Length];
                            for (int i = 0; i < q2.Length; i++)
                            {
                                if (q2.IArr[i] == 0)
                                    throw new MvpTupleAccessException("Div by zero");
                                // Pairwise int division: [9, 8] / [2, 3] gives [4, 2].
                                qTmpI[i] = this.IArr[i] / q2.IArr[i];
                            }
                            return new MvpTuple(qTmpI);
                        }
                        else if (q2.Type == MvpTupleType.LONG)
                        {
                            Int64[] qTmpL = new Int64[q2.Length];
                            for (int i = 0; i < q2.Length; i++)
                            {
                                if (q2.LArr[i] == 0)
                                    throw new MvpTupleAccessException("Div by zero");
                                qTmpL[i] = this.IArr[i] / q2.LArr[i];
                            }
                            return new MvpTuple(qTmpL);
                        }
                        else if (q2.Type == MvpTupleType.DOUBLE)
                        {
                            Double[] qTmpD = new Double[q2.Length];
                            for (int i = 0; i < q2.Length; i++)
                            {
                                if (q2.DArr[i] == 0)
                                    throw new MvpTupleAccessException("Div by zero");
                                // Int over double, pairwise, gives doubles.
                                qTmpD[i] = this.IArr[i] / q2.DArr[i];
                            }
                            return new MvpTuple(qTmpD);
                        }
                        else
                        {
                            throw new MvpTupleAccessException("Inconsistent tuple state encountered");
                        }

                    case MvpTupleType.LONG:
                        if (q2.Type == MvpTupleType.INTEGER)
                        {
                            Int64[] qTmpI = new Int64[q2.Length];
                            for (int i = 0; i < q2.Length; i++)
                            {
                                if (q2.IArr[i] == 0)
                                    throw new MvpTupleAccessException("Div by zero");
                                qTmpI[i] = this.LArr[i] / q2.IArr[i];
                            }
                            return new MvpTuple(qTmpI);
                        }
                        else if (q2.Type == MvpTupleType.LONG)
                        {
                            Int64[] qTmpL = new Int64[q2.Length];
                            for (int i = 0; i < q2.Length; i++)
                            {
                                if (q2.LArr[i] == 0)
                                    throw new MvpTupleAccessException("Div by zero");
                                qTmpL[i] = this.LArr[i] / q2.LArr[i];
                            }
                            return new MvpTuple(qTmpL);
                        }
                        else if (q2.Type == MvpTupleType.DOUBLE)
                        {
                            Double[] qTmpD = new Double[q2.Length];
                            for (int i = 0; i < q2.Length; i++)
                            {
                                if (q2.DArr[i] == 0)
                                    throw new MvpTupleAccessException("Div by zero");
                                // Long over double, pairwise, gives doubles.
                                qTmpD[i] = this.LArr[i] / q2.DArr[i];
                            }
                            return new MvpTuple(qTmpD);
                        }
                        else
                        {
                            throw new MvpTupleAccessException("Inconsistent tuple state encountered");
                        }

                    case MvpTupleType.DOUBLE:
                        if (q2.Type == MvpTupleType.INTEGER)
                        {
                            Double[] qTmpI = new Double[q2.Length];
                            for (int i = 0; i < q2.Length; i++)
                            {
                                if (q2.IArr[i] == 0)
                                    throw new MvpTupleAccessException("Div by zero");
                                qTmpI[i] = this.DArr[i] / q2.IArr[i];
                            }
                            return new MvpTuple(qTmpI);
                        }
                        else if (q2.Type == MvpTupleType.LONG)
                        {
                            Double[] qTmpL = new Double[q2.Length];
                            for (int i = 0; i < q2.Length; i++)
                            {
                                if (q2.LArr[i] == 0)
                                    throw new MvpTupleAccessException("Div by zero");
                                qTmpL[i] = this.DArr[i] / q2.LArr[i];
                            }
                            return new MvpTuple(qTmpL);
                        }
                        else if (q2.Type == MvpTupleType.DOUBLE)
                        {
                            Double[] qTmpD = new Double[q2.Length];
                            for (int i = 0; i < q2.Length; i++)
                            {
                                if (q2.DArr[i] == 0)
                                    throw new MvpTupleAccessException("Div by zero");
                                qTmpD[i] = this.DArr[i] / q2.DArr[i];
                            }
                            return new MvpTuple(qTmpD);
                        }
                        else
                        {
                            throw new MvpTupleAccessException("Inconsistent tuple state encountered");
                        }
                    default:
                        // Equal-length STRING or MIXED receivers throw.
                        throw new MvpTupleAccessException("Not Implemented");
                }


            }
        }

        public MvpTuple TupleLess(MvpTuple t2)
        {
            // The guard throws only when every one of its conditions holds, that is, when neither
            // tuple is INTEGER, LONG, DOUBLE or STRING. Mismatched pairs such as INTEGER with
            // STRING get past it and are rejected by the inner else branches.
            if (this.Type != MvpTupleType.INTEGER && this.Type != MvpTupleType.LONG && this.Type != MvpTupleType.DOUBLE && t2.Type != MvpTupleType.INTEGER && t2.Type != MvpTupleType.LONG && t2.Type != MvpTupleType.DOUBLE && this.Type != MvpTupleType.STRING && t2.Type != MvpTupleType.STRING)
            {
                throw new MvpTupleAccessException("Inconsistent tuple state encountered");
            }
            // Only the shared prefix is compared. When that prefix is equal, res keeps its initial
            // 0, so tuples that agree on every shared position do not count as less.
            int minLen = Length < t2.Length ? Length : t2.Length;
            // The receiver's type, then t2's type, picks the branch. Numeric types compare with
            // each other after widening, and strings only with strings. The answer comes back as a
            // one-element INTEGER tuple: 1 for less, 0 otherwise.
            switch (this.Type)
            {
                case MvpTupleType.INTEGER:
                    if (t2.Type == MvpTupleType.INTEGER)
                    {
                        int res = 0;
                        for (int i = 0; i < minLen; i++)
                        {
                            // Equal positions are skipped, and the first unequal position decides.
                            // [1, 2, 5] against [1, 3, 0] stops at index 1 because 2 < 3, giving
                            // 1; [1, 4] against [1, 3, 9] stops at index 1 with 4 > 3, giving 0.
                            if (IArr[i] == t2.IArr[i])
                            {
                                continue; ;
                            }
                            else if (IArr[i] > t2.IArr[i])
                            {
                                res = 0;
                                break;
                            }
                            else if (IArr[i] < t2.IArr[i])
                            {
                                res = 1;
                                break;
                            }
                        }
                        // The int result becomes a tuple through the implicit Int32 conversion.
                        return (MvpTuple)res;
                    }
                    else if (t2.Type == MvpTupleType.LONG)
                    {
                        int res = 0;
                        for (int i = 0; i < minLen; i++)
                        {
                            // An int is compared against a long after widening, so mixed numeric
                            // types follow ordinary value comparison.
                            if (IArr[i] == t2.LArr[i])
                            {
                                continue; ;
                            }
                            else if (IArr[i] > t2.LArr[i])
                            {
                                res = 0;
                                break;
                            }
                            else if (IArr[i] < t2.LArr[i])
                            {
                                res = 1;
                                break;
                            }
                        }
                        return (MvpTuple)res;
                    }
                    else if (t2.Type == MvpTupleType.DOUBLE)
                    {
                        int res = 0;
                        for (int i = 0; i < minLen; i++)
                        {
                            // Int against double compares as double: [1] against [1.5] gives 1.
                            if (IArr[i] == t2.DArr[i])
                            {
                                continue; ;
                            }
                            else if (IArr[i] > t2.DArr[i])
                            {
                                res = 0;
                                break;
                            }
                            else if (IArr[i] < t2.DArr[i])
                            {
                                res = 1;
                                break;
                            }
                        }
                        return (MvpTuple)res;
                    }
                    else
                    {
                        throw new MvpTupleAccessException("Inconsistent tuple state encountered");
                    }
                case MvpTupleType.LONG:
                    if (t2.Type == MvpTupleType.INTEGER)
                    {
                        int res = 0;
                        for (int i = 0; i < minLen; i++)
                        {
                            // Long against int compares after widening the int.
                            if (LArr[i] == t2.IArr[i])
                            {
                                continue; ;
                            }
                            else if (LArr[i] > t2.IArr[i])
                            {
                                res = 0;
                                break;
                            }
                            else if (LArr[i] < t2.IArr[i])
                            {
                                res = 1;
                                break;
                            }
                        }
                        return (MvpTuple)res;
                    }
                    else if (t2.Type == MvpTupleType.LONG)
                    {
                        int res = 0;
                        for (int i = 0; i < minLen; i++)
                        {
                            if (LArr[i] == t2.LArr[i])
                            {
                                continue; ;
                            }
                            else if (LArr[i] > t2.LArr[i])
                            {
                                res = 0;
                                break;
                            }
                            else if (LArr[i] < t2.LArr[i])
                            {
                                res = 1;
                                break;
                            }
                        }
                        return (MvpTuple)res;
                    }
                    else if (t2.Type == MvpTupleType.DOUBLE)
                    {
                        int res = 0;
                        for (int i = 0; i < minLen; i++)
                        {
                            // Long against double compares as double, so a very large long can
                            // compare equal to a nearby double.
                            if (LArr[i] == t2.DArr[i])
                            {
                                continue; ;
                            }
                            else if (LArr[i] > t2.DArr[i])
                            {
                                res = 0;
                                break;
                            }
                            else if (LArr[i] < t2.DArr[i])
                            {
                                res = 1;
                                break;
                            }
                        }
                        return (MvpTuple)res;
                    }
                    else
                    {
                        throw new MvpTupleAccessException("Inconsistent tuple state encountered");
                    }
                case MvpTupleType.DOUBLE:
                    if (t2.Type == MvpTupleType.INTEGER)
                    {
                        int res = 0;
                        for (int i = 0; i < minLen; i++)
                        {
                            // Double against int widens the int: [2.5] against [3] gives 1.
                            if (DArr[i] == t2.IArr[i])
                            {
                                continue; ;
                            }
                            else if (DArr[i] > t2.IArr[i])
                            {
                                res = 0;
                                break;
                            }
                            else if (DArr[i] < t2.IArr[i])
                            {
                                res = 1;
                                break;
                            }
                        }
                        return (MvpTuple)res;
                    }
                    else if (t2.Type == MvpTupleType.LONG)
                    {
                        int res = 0;
                        for (int i = 0; i < minLen; i++)
                        {
                            if (DArr[i] == t2.LArr[i])
                            {
                                continue; ;
                            }
                            else if (DArr[i] > t2.LArr[i])
                            {
                                res = 0;
                                break;
                            }
                            else if (DArr[i] < t2.LArr[i])
                            {
                                res = 1;
                                break;
                            }
                        }
                        return (MvpTuple)res;
                    }
                    else if (t2.Type == MvpTupleType.DOUBLE)
                    {
                        int res = 0;
                        for (int i = 0; i < minLen; i++)
                        {
                            // If a position holds NaN, all three tests are false, so the loop
                            // moves on to the next position as if the elements were equal.
                            if (DArr[i] == t2.DArr[i])
                            {
                                continue; ;
                            }
                            else if (DArr[i] > t2.DArr[i])
                            {
                                res = 0;
                                break;
                            }
                            else if (DArr[i] < t2.DArr[i])
                            {
                                res = 1;
                                break;
                            }
                        }
                        return (MvpTuple)res;
                    }
                    else
                    {
                        throw new MvpTupleAccessException("Inconsistent tuple state encountered");
                    }
                case MvpTupleType.STRING:
                    if (t2.Type == MvpTupleType.STRING)
                    {
                        int res = 0;
                        for (int i = 0; i < minLen; i++)
                        {
                            // Equality is tested with ==, which is ordinal, while ordering uses
                            // CompareTo, which follows the current culture. So ["a"] against ["B"]
                            // usually gives 1, even though ordinal order would rank "B" first.
                            if (SArr[i] == t2.SArr[i])
                            {
                                continue; ;
                            }
                            else if (SArr[i].CompareTo(t2.SArr[i]) > 0)
                            {
                                res = 0;
                                break;
                            }
                            else if (SArr[i].CompareTo(t2.SArr[i]) < 0)
                            {
                                res = 1;
                                break;
                            }
                        }
                        return (MvpTuple)res;
                    }
                    else
                    {
                        throw new MvpTupleAccessException("Inconsistent tuple state encountered");
                    }
                default:
                    // EMPTY and MIXED receivers that pass the guard end here with an exception.
                    throw new MvpTupleAccessException("Not Implemented");
            }
        }


        public MvpTuple TupleLessElem(MvpTuple t2)
        {
            // Same guard as TupleLess, but this method returns a mask rather than a single answer.
            if (this.Type != MvpTupleType.INTEGER && this.Type != MvpTupleType.LONG && this.Type != MvpTupleType.DOUBLE && t2.Type != MvpTupleType.INTEGER && t2.Type != MvpTupleType.LONG && t2.Type != MvpTupleType.DOUBLE && this.Type != MvpTupleType.STRING && t2.Type != MvpTupleType.STRING)
            {
                throw new MvpTupleAccessException("Inconsistent tuple state encountered");
            }
            // The mask takes the longer length, so a one-element operand broadcasts: [1, 5, 3]
            // against [4] yields [1, 0, 1].
            int maxLen = Length > t2.Length ? Length : t2.Length;
            // A new int array starts filled with 0, so the loops only write the 1s, at positions
            // where the left value is smaller.
            int[] pResult = new int[maxLen];
            switch (this.Type)
            {
                case MvpTupleType.INTEGER:
                    switch (t2.Type)
                    {
                        case MvpTupleType.INTEGER:
                            // Equal lengths compare position by position: [1, 5] against [2, 2]
                            // gives [1, 0].
                            if (Length == t2.Length)
                            {
                                for (int i = 0; i < Length; i++)
                                {
                                    if (IArr[i] < t2.IArr[i])
                                        pResult[i] = 1;
                                }
                            }
                            else if (Length == 1)
                            {
                                // A one-element receiver compares its single value with each
                                // element of t2: [3] against [1, 4, 5] gives [0, 1, 1].
                                for (int i = 0; i < t2.Length; i++)
                                {
                                    if (I < t2.IArr[i])
                                        pResult[i] = 1;
                                }
                            }
                            else if (t2.Length == 1)
                            {
                                // Here t2 holds the single value. No length check runs up front,
                                // so this if-chain ends with an else that throws for mismatched
                                // lengths.
                                for (int i = 0; i < Length; i++)
                                {
                                    if (IArr[i] < t2.I)
                                        pResult[i] = 1;
                                }
                            }
                            else
                                throw new MvpTupleAccessException("Inconsistent tuple state encountered");

                            // The mask is wrapped as an integer tuple whatever the input types,
                            // which is the form TupleSelectMask reads.
                            return new MvpTuple(pResult);

                        case MvpTupleType.LONG:
                            if (Length == t2.Length)
                            {
                                for (int i = 0; i < Length; i++)
                                {
                                    // Int against long compares after widening.
                                    if (IArr[i] < t2.LArr[i])
                                        pResult[i] = 1;
                                }
                            }
                            else if (Length == 1)
                            {
                                for (int i = 0; i < t2.Length; i++)
                                {
                                    if (I < t2.LArr[i])
                                        pResult[i] = 1;
                                }
                            }
                            else if (t2.Length == 1)
                            {
                                for (int i = 0; i < Length; i++)
                                {
                                    if (IArr[i] < t2.L)
                                        pResult[i] = 1;
                                }
                            }
                            else
                                throw new MvpTupleAccessException("Inconsistent tuple state encountered");

                            return new MvpTuple(pResult);

                        case MvpTupleType.DOUBLE:
                            if (Length == t2.Length)
                            {
                                for (int i = 0; i < Length; i++)
                                {
                                    // Int against double compares as double, so 2 < 2.5 sets a 1.
                                    if (IArr[i] < t2.DArr[i])
                                        pResult[i] = 1;
                                }
                            }
                            else if (Length == 1)
                            {
                                for (int i = 0; i < t2.Length; i++)
                                {
                                    if (I < t2.DArr[i])
                                        pResult[i] = 1;
                                }
                            }
                            else if (t2.Length == 1)
                            {
                                for (int i = 0; i < Length; i++)
                                {
                                    if (IArr[i] < t2.D)
                                        pResult[i] = 1;
                                }
                            }
                            else
                                throw new MvpTupleAccessException("Inconsistent tuple state encountered");

                            return new MvpTuple(pResult);
                        default:
                            // A STRING or MIXED t2 with a numeric receiver throws.
                            throw new MvpTupleAccessException("Inconsistent tuple state encountered");
                    }
                case MvpTupleType.LONG:
                    switch (t2.Type)
                    {
                        case MvpTupleType.INTEGER:
                            if (Length == t2.Length)
                            {
                                for (int i = 0; i < Length; i++)
                                {
                                    if (LArr[i] < t2.IArr[i])
                                        pResult[i] = 1;
                                }
                            }
                            else if (Length == 1)
                            {
                                for (int i = 0; i < t2.Length; i++)
                                {
                                    if (L < t2.IArr[i])
                                        pResult[i] = 1;
                                }
                            }
                            else if (t2.Length == 1)
                            {
                                for (int i = 0; i < Length; i++)
                                {
                                    if (LArr[i] < t2.I)
                                        pResult[i] = 1;
                                }
                            }
                            else
                                throw new MvpTupleAccessException("Inconsistent tuple state encountered");

                            return new MvpTuple(pResult);

                        case MvpTupleType.LONG:
                            if (Length == t2.Length)
                            {
                                for (int i = 0; i < Length; i++)
                                {
                                    if (LArr[i] < t2.LArr[i])
                                        pResult[i] = 1;
                                }
                            }
                            else if (Length == 1)
                            {
                                for (int i = 0; i < t2.Length; i++)
                                {
                                    if (L < t2.LArr[i])
                                        pResult[i] = 1;
                                }
                            }
                            else if (t2.Length == 1)
                            {
                                for (int i = 0; i < Length; i++)
                                {
                                    if (LArr[i] < t2.L)
                                        pResult[i] = 1;
                                }
                            }
                            else
                                throw new MvpTupleAccessException("Inconsistent tuple state encountered");

                            return new MvpTuple(pResult);

                        case MvpTupleType.DOUBLE:
                            if (Length == t2.Length)
                            {
                                for (int i = 0; i < Length; i++)
                                {
                                    // Long against double compares after conversion to double.
                                    if (LArr[i] < t2.DArr[i])
                                        pResult[i] = 1;
                                }
                            }
                            else if (Length == 1)
                            {
                                for (int i = 0; i < t2.Length; i++)
                                {
                                    if (L < t2.DArr[i])
                                        pResult[i] = 1;
                                }
                            }
                            else if (t2.Length == 1)
                            {
                                for (int i = 0; i < Length; i++)
                                {
                                    if (LArr[i] < t2.D)
                                        pResult[i] = 1;
                                }
                            }
                            else
                                throw new MvpTupleAccessException("Inconsistent tuple state encountered");

                            return new MvpTuple(pResult);
                        default:
                            throw new MvpTupleAccessException("Inconsistent tuple state encountered");
                    }
                case MvpTupleType.DOUBLE:
                    switch (t2.Type)
                    {
                        case MvpTupleType.INTEGER:
                            if (Length == t2.Length)
                            {
                                for (int i = 0; i < Length; i++)
                                {
                                    // A double receiver with an int argument converts the ints to
                                    // double for each test.
                                    if (DArr[i] < t2.IArr[i])
                                        pResult[i] = 1;
                                }
                            }
                            else if (Length == 1)
                            {
                                for (int i = 0; i < t2.Length; i++)
                                {
                                    if (D < t2.IArr[i])
                                        pResult[i] = 1;
                                }
                            }
                            else if (t2.Length == 1)
                            {
                                for (int i = 0; i < Length; i++)
                                {
                                    if (DArr[i] < t2.I)
                                        pResult[i] = 1;
                                }
                            }
                            else
                                throw new MvpTupleAccessException("Inconsistent tuple state encountered");

                            return new MvpTuple(pResult);

                        case MvpTupleType.LONG:
                            if (Length == t2.Length)
                            {
                                for (int i = 0; i < Length; i++)
                                {
                                    if (DArr[i] < t2.LArr[i])
                                        pResult[i] = 1;
                                }
                            }
                            else if (Length == 1)
                            {
                                for (int i = 0; i < t2.Length; i++)
                                {
                                    if (D < t2.LArr[i])
                                        pResult[i] = 1;
                                }
                            }
                            else if (t2.Length == 1)
                            {
                                for (int i = 0; i < Length; i++)
                                {
                                    if (DArr[i] < t2.L)
                                        pResult[i] = 1;
                                }
                            }
                            else
                                throw new MvpTupleAccessException("Inconsistent tuple state encountered");

                            return new MvpTuple(pResult);

                        case MvpTupleType.DOUBLE:
                            if (Length == t2.Length)
                            {
                                for (int i = 0; i < Length; i++)
                                {
                                    // A NaN on either side makes < false, so those positions stay
                                    // 0 in the mask.
                                    if (DArr[i] < t2.DArr[i])
                                        pResult[i] = 1;
                                }
                            }
                            else if (Length == 1)
                            {
                                for (int i = 0; i < t2.Length; i++)
                                {
                                    if (D < t2.DArr[i])
                                        pResult[i] = 1;
                                }
                            }
                            else if (t2.Length == 1)
                            {
                                for (int i = 0; i < Length; i++)
                                {
                                    if (DArr[i] < t2.D)
                                        pResult[i] = 1;
                                }
                            }
                            else
                                throw new MvpTupleAccessException("Inconsistent tuple state encountered");

                            return new MvpTuple(pResult);
                        default:
                            throw new MvpTupleAccessException("Inconsistent tuple state encountered");
                    }
                case MvpTupleType.STRING:
                    // String receivers accept only string arguments. The test then uses
                    // culture-sensitive CompareTo, with a negative result meaning less.
                    if (t2.Type != MvpTupleType.STRING)
                        throw new MvpTupleAccessException("Inconsistent tuple state encountered");

                    if (Length == t2.Length)
                    {
                        for (int i = 0; i < Length; i++)
                        {
                            // "apple" against "banana" compares negative, so that position becomes
                            // 1.
                            if (SArr[i].CompareTo(t2.SArr[i]) < 0)
                                pResult[i] = 1;
                        }
                    }
                    else if (Length == 1)
                    {
                        for (int i = 0; i < t2.Length; i++)
                        {
                            if (S.CompareTo(t2.SArr[i]) < 0)
                                pResult[i] = 1;
                        }
                    }
                    else if (t2.Length == 1)
                    {
                        for (int i = 0; i < Length; i++)
                        {
                            if (SArr[i].CompareTo(t2.S) < 0)
                                pResult[i] = 1;
                        }
                    }
                    else
                        throw new MvpTupleAccessException("Inconsistent tuple state encountered");

                    return new MvpTuple(pResult);
                default:
                    // EMPTY and MIXED receivers throw.
                    throw new MvpTupleAccessException("Inconsistent tuple state encountered");
            }
        }

        public MvpTuple TupleGreater(MvpTuple t2)
        {
            // Same admission guard as TupleLess: it stops only pairs where neither side has one of
            // the four accepted types.
            if (this.Type != MvpTupleType.INTEGER && this.Type != MvpTupleType.LONG && this.Type != MvpTupleType.DOUBLE && t2.Type != MvpTupleType.INTEGER && t2.Type != MvpTupleType.LONG && t2.Type != MvpTupleType.DOUBLE && this.Type != MvpTupleType.STRING && t2.Type != MvpTupleType.STRING)
            {
                throw new MvpTupleAccessException("Inconsistent tuple state encountered");
            }
            // Lexicographic greater-than over the shared prefix. Like TupleLess, it returns 0 when
            // that whole prefix is equal.
            int minLen = Length < t2.Length ? Length : t2.Length;
            switch (this.Type)
            {
                case MvpTupleType.INTEGER:
                    if (t2.Type == MvpTupleType.INTEGER)
                    {
                        int res = 0;
                        for (int i = 0; i < minLen; i++)
                        {
                            // Mirror of TupleLess: the first unequal position decides, and the
                            // result is 1 only if this tuple's value there is larger. [2, 1]
                            // against [1, 9] gives 1 at index 0, while [1, 1] against [1, 2] gives
                            // 0.
                            if (IArr[i] == t2.IArr[i])
                            {
                                continue; ;
                            }
                            else if (IArr[i] < t2.IArr[i])
                            {
                                res = 0;
                                break;
                            }
                            else if (IArr[i] > t2.IArr[i])
                            {
                                res = 1;
                                break;
                            }
                        }
                        // Converted to a tuple through the Int32 conversion, so > and <= can read
                        // it back with the int conversion.
                        return (MvpTuple)res;
                    }
                    else if (t2.Type == MvpTupleType.LONG)
                    {
                        int res = 0;
                        for (int i = 0; i < minLen; i++)
                        {
                            // Int against long compares after widening.
                            if (IArr[i] == t2.LArr[i])
                            {
                                continue; ;
                            }
                            else if (IArr[i] < t2.LArr[i])
                            {
                                res = 0;
                                break;
                            }
                            else if (IArr[i] > t2.LArr[i])
                            {
                                res = 1;
                                break;
                            }
                        }
                        return (MvpTuple)res;
                    }
                    else if (t2.Type == MvpTupleType.DOUBLE)
                    {
                        int res = 0;
                        for (int i = 0; i < minLen; i++)
                        {
                            // Int against double compares as double: [3] against [2.5] gives 1.
                            if (IArr[i] == t2.DArr[i])
                            {
                                continue; ;
                            }
                            else if (IArr[i] < t2.DArr[i])
                            {
                                res = 0;
                                break;
                            }
                            else if (IArr[i] > t2.DArr[i])
                            {
                                res = 1;
                                break;
                            }
                        }
                        return (MvpTuple)res;
                    }
                    else
                    {
                        throw new MvpTupleAccessException("Inconsistent tuple state encountered");
                    }
                case MvpTupleType.LONG:
                    if (t2.Type == MvpTupleType.INTEGER)
                    {
                        int res = 0;
                        for (int i = 0; i < minLen; i++)
                        {
                            // Long against int widens the int before each test.
                            if (LArr[i] == t2.IArr[i])
                            {
                                continue; ;
                            }
                            else if (LArr[i] < t2.IArr[i])
                            {
                                res = 0;
                                break;
                            }
                            else if (LArr[i] > t2.IArr[i])
                            {
                                res = 1;
                                break;
                            }
                        }
                        return (MvpTuple)res;
                    }
                    else if (t2.Type == MvpTupleType.LONG)
                    {
                        int res = 0;
                        for (int i = 0; i < minLen; i++)
                        {
                            if (LArr[i] == t2.LArr[i])
                            {
                                continue; ;
                            }
                            else if (LArr[i] < t2.LArr[i])
                            {
                                res = 0;
                                break;
                            }
                            else if (LArr[i] > t2.LArr[i])
                            {
                                res = 1;
                                break;
                            }
                        }
                        return (MvpTuple)res;
                    }
                    else if (t2.Type == MvpTupleType.DOUBLE)
                    {
                        int res = 0;
                        for (int i = 0; i < minLen; i++)
                        {
                            // Long against double compares in double, so long values above 2^53
                            // are rounded first.
                            if (LArr[i] == t2.DArr[i])
                            {
                                continue; ;
                            }
                            else if (LArr[i] < t2.DArr[i])
                            {
                                res = 0;
                                break;
                            }
                            else if (LArr[i] > t2.DArr[i])
                            {
                                res = 1;
                                break;
                            }
                        }
                        return (MvpTuple)res;
                    }
                    else
                    {
                        throw new MvpTupleAccessException("Inconsistent tuple state encountered");
                    }
                case MvpTupleType.DOUBLE:
                    if (t2.Type == MvpTupleType.INTEGER)
                    {
                        int res = 0;
                        for (int i = 0; i < minLen; i++)
                        {
                            // Double against int: [2.5] against [2] gives 1.
                            if (DArr[i] == t2.IArr[i])
                            {
                                continue; ;
                            }
                            else if (DArr[i] < t2.IArr[i])
                            {
                                res = 0;
                                break;
                            }
                            else if (DArr[i] > t2.IArr[i])
                            {
                                res = 1;
                                break;
                            }
                        }
                        return (MvpTuple)res;
                    }
                    else if (t2.Type == MvpTupleType.LONG)
                    {
                        int res = 0;
                        for (int i = 0; i < minLen; i++)
                        {
                            if (DArr[i] == t2.LArr[i])
                            {
                                continue; ;
                            }
                            else if (DArr[i] < t2.LArr[i])
                            {
                                res = 0;
                                break;
                            }
                            else if (DArr[i] > t2.LArr[i])
                            {
                                res = 1;
                                break;
                            }
                        }
                        return (MvpTuple)res;
                    }
                    else if (t2.Type == MvpTupleType.DOUBLE)
                    {
                        int res = 0;
                        for (int i = 0; i < minLen; i++)
                        {
                            // As in TupleLess, a NaN at a position makes all three tests false,
                            // and the scan continues with the next position.
                            if (DArr[i] == t2.DArr[i])
                            {
                                continue; ;
                            }
                            else if (DArr[i] < t2.DArr[i])
                            {
                                res = 0;
                                break;
                            }
                            else if (DArr[i] > t2.DArr[i])
                            {
                                res = 1;
                                break;
                            }
                        }
                        return (MvpTuple)res;
                    }
                    else
                    {
                        throw new MvpTupleAccessException("Inconsistent tuple state encountered");
                    }

                case MvpTupleType.STRING:
                    if (t2.Type == MvpTupleType.STRING)
                    {
                        int res = 0;
                        for (int i = 0; i < minLen; i++)
                        {
                            // Equality uses ordinal ==, while ordering uses culture-sensitive
                            // CompareTo, so the string result can differ from an ordinal ordering
                            // for mixed-case text.
                            if (SArr[i] == t2.SArr[i])
                            {
                                continue; ;
                            }
                            else if (SArr[i].CompareTo(t2.SArr[i]) < 0)
                            {
                                res = 0;
                                break;
                            }
                            else if (SArr[i].CompareTo(t2.SArr[i]) > 0)
                            {
                                res = 1;
                                break;
                            }
                        }
                        return (MvpTuple)res;
                    }
                    else
                    {
                        throw new MvpTupleAccessException("Inconsistent tuple state encountered");
                    }
                default:
                    // EMPTY and MIXED receivers that passed the guard throw here.
                    throw new MvpTupleAccessException("Not Implemented");
            }
        }

        public MvpTuple TupleEqual(MvpTuple t2)
        {
            // Same guard pattern as TupleLess, so INTEGER against STRING gets past it and throws
            // in the inner branches.
            if (this.Type != MvpTupleType.INTEGER && this.Type != MvpTupleType.LONG && this.Type != MvpTupleType.DOUBLE && t2.Type != MvpTupleType.INTEGER && t2.Type != MvpTupleType.LONG && t2.Type != MvpTupleType.DOUBLE && this.Type != MvpTupleType.STRING && t2.Type != MvpTupleType.STRING)
            {
                throw new MvpTupleAccessException("Inconsistent tuple state encountered");
            }
            // Only the shared prefix is compared, so [1, 2] and [1, 2, 3] count as equal, and two
            // tuples that share no positions also give 1.
            int minLen = Length < t2.Length ? Length : t2.Length;
            switch (this.Type)
            {
                case MvpTupleType.INTEGER:
                    if (t2.Type == MvpTupleType.INTEGER)
                    {
                        // res starts at 1 and is multiplied by 1 for each equal pair and by 0 for
                        // an unequal one. A single mismatch anywhere in the prefix makes it 0, and
                        // later products keep it there: [1, 2, 3] against [1, 9, 3] gives 0.
                        int res = 1;
                        for (int i = 0; i < minLen; i++)
                        {
                            int x = (IArr[i] == t2.IArr[i]) ? 1 : 0;
                            res *= x;
                            if (x < 0)
                            {
                                break;
                            }
                        }
                        return (MvpTuple)res;
                    }
                    else if (t2.Type == MvpTupleType.LONG)
                    {
                        int res = 1;
                        for (int i = 0; i < minLen; i++)
                        {
                            // Int against long compares after widening.
                            int x = (IArr[i] == t2.LArr[i]) ? 1 : 0;
                            res *= x;
                            if (x < 0)
                            {
                                break;
                            }
                        }
                        return (MvpTuple)res;
                    }
                    else if (t2.Type == MvpTupleType.DOUBLE)
                    {
                        int res = 1;
                        for (int i = 0; i < minLen; i++)
                        {
                            // Int against double compares as double, so 1 equals 1.0.
                            int x = (IArr[i] == t2.DArr[i]) ? 1 : 0;
                            res *= x;
                            if (x < 0)
                            {
                                break;
                            }
                        }
                        return (MvpTuple)res;
                    }
                    else
                    {
                        throw new MvpTupleAccessException("Inconsistent tuple state encountered");
                    }
                case MvpTupleType.LONG:
                    if (t2.Type == MvpTupleType.INTEGER)
                    {
                        int res = 1;
                        for (int i = 0; i < minLen; i++)
                        {
                            // Long against int widens the int for each equality test.
                            int x = (LArr[i] == t2.IArr[i]) ? 1 : 0;
                            res *= x;
                            if (x < 0)
                            {
                                break;
                            }
                        }
                        return (MvpTuple)res;
                    }
                    else if (t2.Type == MvpTupleType.LONG)
                    {
                        int res = 1;
                        for (int i = 0; i < minLen; i++)
                        {
                            int x = (LArr[i] == t2.LArr[i]) ? 1 : 0;
                            res *= x;
                            if (x < 0)
                            {
                                break;
                            }
                        }
                        return (MvpTuple)res;
                    }
                    else if (t2.Type == MvpTupleType.DOUBLE)
                    {
                        int res = 1;
                        for (int i = 0; i < minLen; i++)
                        {
                            // Long against double compares in double, so rounding of large longs
                            // can make distinct values test equal.
                            int x = (LArr[i] == t2.DArr[i]) ? 1 : 0;
                            res *= x;
                            if (x < 0)
                            {
                                break;
                            }
                        }
                        return (MvpTuple)res;
                    }
                    else
                    {
                        throw new MvpTupleAccessException("Inconsistent tuple state encountered");
                    }
                case MvpTupleType.DOUBLE:
                    if (t2.Type == MvpTupleType.INTEGER)
                    {
                        int res = 1;
                        for (int i = 0; i < minLen; i++)
                        {
                            // Double against int widens the int, so [2.0] against [2] gives 1.
                            int x = (DArr[i] == t2.IArr[i]) ? 1 : 0;
                            res *= x;
                            if (x < 0)
                            {
                                break;
                            }
                        }
                        return (MvpTuple)res;
                    }
                    else if (t2.Type == MvpTupleType.LONG)
                    {
                        int res = 1;
                        for (int i = 0; i < minLen; i++)
                        {
                            int x = (DArr[i] == t2.LArr[i]) ? 1 : 0;
                            res *= x;
                            if (x < 0)
                            {
                                break;
                            }
                        }
                        return (MvpTuple)res;
                    }
                    else if (t2.Type == MvpTupleType.DOUBLE)
                    {
                        int res = 1;
                        for (int i = 0; i < minLen; i++)
                        {
                            // NaN never equals anything, so a NaN in the shared prefix makes the
                            // result 0, even when both tuples hold NaN at that position.
                            int x = (DArr[i] == t2.DArr[i]) ? 1 : 0;
                            res *= x;
                            if (x < 0)
                            {
                                break;
                            }
                        }
                        return (MvpTuple)res;
                    }
                    else
                    {
                        throw new MvpTupleAccessException("Inconsistent tuple state encountered");
                    }
                case MvpTupleType.STRING:
                    if (t2.Type == MvpTupleType.STRING)
                    {
                        int res = 1;
                        for (int i = 0; i < minLen; i++)
                        {
                            // String equality with == is ordinal and case-sensitive, so "A" and
                            // "a" differ.
                            int x = (SArr[i] == t2.SArr[i]) ? 1 : 0;
                            res *= x;
                            if (x < 0)
                            {
                                break;
                            }
                        }
                        return (MvpTuple)res;
                    }
                    else
                    {
                        throw new MvpTupleAccessException("Inconsistent tuple state encountered");
                    }
                default:
                    // EMPTY and MIXED receivers end here.
                    throw new MvpTupleAccessException("Not Implemented");
            }
        }

        public MvpTuple TupleNotEqual(MvpTuple t2)
        {
            // Guard identical to TupleEqual's.
            if (this.Type != MvpTupleType.INTEGER && this.Type != MvpTupleType.LONG && this.Type != MvpTupleType.DOUBLE && t2.Type != MvpTupleType.INTEGER && t2.Type != MvpTupleType.LONG && t2.Type != MvpTupleType.DOUBLE && this.Type != MvpTupleType.STRING && t2.Type != MvpTupleType.STRING)
            {
                throw new MvpTupleAccessException("Inconsistent tuple state encountered");
            }
            // Like TupleEqual, it looks only at the shared prefix, so [1, 2] and [1, 2, 3] are not
            // reported as unequal.
            int minLen = Length < t2.Length ? Length : t2.Length;
            switch (this.Type)
            {
                case MvpTupleType.INTEGER:
                    if (t2.Type == MvpTupleType.INTEGER)
                    {
                        // res starts at 0 and flips to 1 at the first differing position, where
                        // the loop stops. [1, 2, 3] against [1, 5, 3] gives 1 after two
                        // comparisons.
                        int res = 0;
                        for (int i = 0; i < minLen; i++)
                        {
                            int x = (IArr[i] == t2.IArr[i]) ? 0 : 1;
                            if (x == 1)
                            {
                                res = 1;
                                break;
                            }
                        }
                        return (MvpTuple)res;
                    }
                    else if (t2.Type == MvpTupleType.LONG)
                    {
                        int res = 0;
                        for (int i = 0; i < minLen; i++)
                        {
                            // Int against long compares after widening.
                            int x = (IArr[i] == t2.LArr[i]) ? 0 : 1;
                            if (x == 1)
                            {
                                res = 1;
                                break;
                            }
                        }
                        return (MvpTuple)res;
                    }
                    else if (t2.Type == MvpTupleType.DOUBLE)
                    {
                        int res = 0;
                        for (int i = 0; i < minLen; i++)
                        {
                            // Int against double compares as double, so 2 and 2.0 count as equal.
                            int x = (IArr[i] == t2.DArr[i]) ? 0 : 1;
                            if (x == 1)
                            {
                                res = 1;
                                break;
                            }
                        }
                        return (MvpTuple)res;
                    }
                    else
                    {
                        throw new MvpTupleAccessException("Inconsistent tuple state encountered");
                    }
                case MvpTupleType.LONG:
                    if (t2.Type == MvpTupleType.INTEGER)
                    {
                        int res = 0;
                        for (int i = 0; i < minLen; i++)
                        {
                            // Long against int widens the int before testing.
                            int x = (LArr[i] == t2.IArr[i]) ? 0 : 1;
                            if (x == 1)
                            {
                                res = 1;
                                break;
                            }
                        }
                        return (MvpTuple)res;
                    }
                    else if (t2.Type == MvpTupleType.LONG)
                    {
                        int res = 0;
                        for (int i = 0; i < minLen; i++)
                        {
                            int x = (LArr[i] == t2.LArr[i]) ? 0 : 1;
                            if (x == 1)
                            {
                                res = 1;
                                break;
                            }
                        }
                        return (MvpTuple)res;
                    }
                    else if (t2.Type == MvpTupleType.DOUBLE)
                    {
                        int res = 0;
                        for (int i = 0; i < minLen; i++)
                        {
                            // Long against double compares in double.
                            int x = (LArr[i] == t2.DArr[i]) ? 0 : 1;
                            if (x == 1)
                            {
                                res = 1;
                                break;
                            }
                        }
                        return (MvpTuple)res;
                    }
                    else
                    {
                        throw new MvpTupleAccessException("Inconsistent tuple state encountered");
                    }
                case MvpTupleType.DOUBLE:
                    if (t2.Type == MvpTupleType.INTEGER)
                    {
                        int res = 0;
                        for (int i = 0; i < minLen; i++)
                        {
                            // Double against int widens the int.
                            int x = (DArr[i] == t2.IArr[i]) ? 0 : 1;
                            if (x == 1)
                            {
                                res = 1;
                                break;
                            }
                        }
                        return (MvpTuple)res;
                    }
                    else if (t2.Type == MvpTupleType.LONG)
                    {
                        int res = 0;
                        for (int i = 0; i < minLen; i++)
                        {
                            int x = (DArr[i] == t2.LArr[i]) ? 0 : 1;
                            if (x == 1)
                            {
                                res = 1;
                                break;
                            }
                        }
                        return (MvpTuple)res;
                    }
                    else if (t2.Type == MvpTupleType.DOUBLE)
                    {
                        int res = 0;
                        for (int i = 0; i < minLen; i++)
                        {
                            // A NaN on either side counts as a difference, since == with NaN is
                            // false.
                            int x = (DArr[i] == t2.DArr[i]) ? 0 : 1;
                            if (x == 1)
                            {
                                res = 1;
                                break;
                            }
                        }
                        return (MvpTuple)res;
                    }
                    else
                    {
                        throw new MvpTupleAccessException("Inconsistent tuple state encountered");
                    }
                case MvpTupleType.STRING:
                    if (t2.Type == MvpTupleType.STRING)
                    {
                        int res = 0;
                        for (int i = 0; i < minLen; i++)
                        {
                            // Ordinal, case-sensitive string comparison: "abc" against "ABC" gives
                            // 1.
                            int x = (SArr[i] == t2.SArr[i]) ? 0 : 1;
                            if (x == 1)
                            {
                                res = 1;
                                break;
                            }
                        }
                        return (MvpTuple)res;
                    }
                    else
                    {
                        throw new MvpTupleAccessException("Inconsistent tuple state encountered");
                    }
                default:
                    // EMPTY and MIXED receivers throw.
                    throw new MvpTupleAccessException("Not Implemented");
            }
        }


        /// <summary>
        /// Element-wise inequality mask with broadcasting of a one-element side. There is no type
        /// guard: this tuple's type alone picks the branch, and t2 is read through the same typed
        /// view.
        /// </summary>
        public MvpTuple TupleNotEqualElem(MvpTuple t2)
        {
            // The mask takes the longer length: [1, 2, 3] against [2] yields [1, 0, 1].
            int maxLen = Length > t2.Length ? Length : t2.Length;
            int[] pResult = new int[maxLen];
            switch (this.Type)
            {
                case MvpTupleType.INTEGER:
                    if (Length == t2.Length)
                    {
                        for (int i = 0; i < Length; i++)
                        {
                            // Equal lengths give 0 where values are equal and 1 where they differ.
                            // Both sides are read through IArr, so t2 is seen in its integer view.
                            pResult[i] = (this.IArr[i] == t2.IArr[i]) ? 0 : 1;
                        }
                    }
                    else if (Length == 1)
                    {
                        for (int i = 0; i < t2.Length; i++)
                        {
                            // A one-element receiver compares its single value with every element
                            // of t2.
                            pResult[i] = (I == t2.IArr[i]) ? 0 : 1;
                        }
                    }
                    else if (t2.Length == 1)
                    {
                        for (int i = 0; i < Length; i++)
                        {
                            // A one-element t2: each element of this tuple is compared with its
                            // single value.
                            pResult[i] = (IArr[i] == t2.I) ? 0 : 1;
                        }
                    }
                    else
                    {
                        // Lengths that differ with neither side equal to 1 throw.
                        throw new MvpTupleAccessException("Inconsistent tuple state encountered");
                    }
                    return new MvpTuple(pResult);

                case MvpTupleType.LONG:
                    if (Length == t2.Length)
                    {
                        for (int i = 0; i < Length; i++)
                        {
                            pResult[i] = (this.LArr[i] == t2.LArr[i]) ? 0 : 1;
                        }
                    }
                    else if (Length == 1)
                    {
                        for (int i = 0; i < t2.Length; i++)
                        {
                            pResult[i] = (L == t2.LArr[i]) ? 0 : 1;
                        }
                    }
                    else if (t2.Length == 1)
                    {
                        for (int i = 0; i < Length; i++)
                        {
                            pResult[i] = (LArr[i] == t2.L) ? 0 : 1;
                        }
                    }
                    else
                    {
                        throw new MvpTupleAccessException("Inconsistent tuple state encountered");
                    }
                    return new MvpTuple(pResult);
                case MvpTupleType.DOUBLE:
                    if (Length == t2.Length)
                    {
                        for (int i = 0; i < Length; i++)
                        {
                            // Doubles compare with ==, so positions holding NaN come out as 1.
                            pResult[i] = (this.DArr[i] == t2.DArr[i]) ? 0 : 1;
                        }
                    }
                    else if (Length == 1)
                    {
                        for (int i = 0; i < t2.Length; i++)
                        {
                            pResult[i] = (D == t2.DArr[i]) ? 0 : 1;
                        }
                    }
                    else if (t2.Length == 1)
                    {
                        for (int i = 0; i < Length; i++)
                        {
                            pResult[i] = (DArr[i] == t2.D) ? 0 : 1;
                        }
                    }
                    else
                    {
                        throw new MvpTupleAccessException("Inconsistent tuple state encountered");
                    }
                    return new MvpTuple(pResult);
                case MvpTupleType.STRING:
                    if (Length == t2.Length)
                    {
                        for (int i = 0; i < Length; i++)
                        {
                            // Ordinal string comparison: ["a", "b"] against ["a", "B"] gives [0,
                            // 1].
                            pResult[i] = (SArr[i] == t2.SArr[i]) ? 0 : 1;
                        }
                    }
                    else if (Length == 1)
                    {
                        for (int i = 0; i < t2.Length; i++)
                        {
                            pResult[i] = (S == t2.SArr[i]) ? 0 : 1;
                        }
                    }
                    else if (t2.Length == 1)
                    {
                        for (int i = 0; i < Length; i++)
                        {
                            pResult[i] = (SArr[i] == t2.S) ? 0 : 1;
                        }
                    }
                    else
                    {
                        throw new MvpTupleAccessException("Inconsistent tuple state encountered");
                    }
                    return new MvpTuple(pResult);
                default:
                    // EMPTY and MIXED receivers throw.
                    throw new MvpTupleAccessException("Inconsistent tuple state encountered");
            }
        }

        public MvpTuple TupleEqualElem(MvpTuple t2)
        {

            // Complement of TupleNotEqualElem, with the same broadcasting and length rules and 1
            // where values are equal. [1, 2, 3] against [2] yields [0, 1, 0].
            int maxLen = Length > t2.Length ? Length : t2.Length;
            int[] pResult = new int[maxLen];

            switch (this.Type)
            {
                case MvpTupleType.INTEGER:
                    if (Length == t2.Length)
                    {
                        for (int i = 0; i < Length; i++)
                        {
                            // Both sides are read through IArr, so t2 is seen in its integer view.
                            pResult[i] = (this.IArr[i] == t2.IArr[i]) ? 1 : 0;
                        }
                    }
                    else if (Length == 1)
                    {
                        for (int i = 0; i < t2.Length; i++)
                        {
                            // The single value of this tuple is compared with each element of t2.
                            pResult[i] = (I == t2.IArr[i]) ? 1 : 0;
                        }
                    }
                    else if (t2.Length == 1)
                    {
                        for (int i = 0; i < Length; i++)
                        {
                            // Each element is compared with t2's single value.
                            pResult[i] = (IArr[i] == t2.I) ? 1 : 0;
                        }
                    }
                    else
                    {
                        // Mismatched lengths without a one-element side throw.
                        throw new MvpTupleAccessException("Inconsistent tuple state encountered");
                    }
                    return new MvpTuple(pResult);
                case MvpTupleType.LONG:
                    if (Length == t2.Length)
                    {
                        for (int i = 0; i < Length; i++)
                        {
                            pResult[i] = (this.LArr[i] == t2.LArr[i]) ? 1 : 0;
                        }
                    }
                    else if (Length == 1)
                    {
                        for (int i = 0; i < t2.Length; i++)
                        {
                            pResult[i] = (L == t2.LArr[i]) ? 1 : 0;
                        }
                    }
                    else if (t2.Length == 1)
                    {
                        for (int i = 0; i < Length; i++)
                        {
                            pResult[i] = (LArr[i] == t2.L) ? 1 : 0;
                        }
                    }
                    else
                    {
                        throw new MvpTupleAccessException("Inconsistent tuple state encountered");
                    }
                    return new MvpTuple(pResult);
                case MvpTupleType.DOUBLE:
                    if (Length == t2.Length)
                    {
                        for (int i = 0; i < Length; i++)
                        {
                            // Doubles holding NaN come out as 0, because NaN never equals itself.
                            pResult[i] = (this.DArr[i] == t2.DArr[i]) ? 1 : 0;
                        }
                    }
                    else if (Length == 1)
                    {
                        for (int i = 0; i < t2.Length; i++)
                        {
                            pResult[i] = (D == t2.DArr[i]) ? 1 : 0;
                        }
                    }
                    else if (t2.Length == 1)
                    {
                        for (int i = 0; i < Length; i++)
                        {
                            pResult[i] = (DArr[i] == t2.D) ? 1 : 0;
                        }
                    }
                    else
                    {
                        throw new MvpTupleAccessException("Inconsistent tuple state encountered");
                    }
                    return new MvpTuple(pResult);
                case MvpTupleType.STRING:
                    if (Length == t2.Length)
                    {
                        for (int i = 0; i < Length; i++)
                        {
                            // Ordinal string equality: ["x", "y"] against ["x", "z"] gives [1, 0].
                            pResult[i] = (SArr[i] == t2.SArr[i]) ? 1 : 0;
                        }
                    }
                    else if (Length == 1)
                    {
                        for (int i = 0; i < t2.Length; i++)
                        {
                            pResult[i] = (S == t2.SArr[i]) ? 1 : 0;
                        }
                    }
                    else if (t2.Length == 1)
                    {
                        for (int i = 0; i < Length; i++)
                        {
                            pResult[i] = (SArr[i] == t2.S) ? 1 : 0;
                        }
                    }
                    else
                    {
                        throw new MvpTupleAccessException("Inconsistent tuple state encountered");
                    }
                    return new MvpTuple(pResult);
                default:
                    // EMPTY and MIXED receivers throw.
                    throw new MvpTupleAccessException("Inconsistent tuple state encountered");
            }
        }

        public MvpTuple TupleSqrt()
        {
            // Only numeric tuples are accepted. Every branch builds its result from a double array
            // of the same length, even for perfect squares.
            if (this.Type != MvpTupleType.INTEGER && this.Type != MvpTupleType.LONG && this.Type != MvpTupleType.DOUBLE)
            {
                throw new MvpTupleAccessException("Inconsistent tuple state encountered");
            }
            switch (this.Type)
            {
                case MvpTupleType.INTEGER:
                    double[] iTmp = new double[Length];
                    for (int i = 0; i < Length; i++)
                    {
                        // Each element is checked before its root is taken, so one negative value
                        // aborts the whole call. NaN passes the check, because NaN < 0 is false,
                        // and yields NaN.
                        if (IArr[i] < 0)
                            throw new MvpTupleAccessException("Wrong value of control parameter 1");
                        // Math.Sqrt works in double: 9 gives 3.0 and 2 gives 1.4142135623730951.
                        iTmp[i] = Math.Sqrt(IArr[i]);
                    }
                    return new MvpTuple(iTmp);
                case MvpTupleType.LONG:
                    double[] lTmp = new double[Length];
                    for (int i = 0; i < Length; i++)
                    {
                        if (LArr[i] < 0)
                            throw new MvpTupleAccessException("Wrong value of control parameter 1");
                        // Longs are converted to double for Math.Sqrt, so values above 2^53 are
                        // rounded first.
                        lTmp[i] = Math.Sqrt(LArr[i]);
                    }
                    return new MvpTuple(lTmp);
                case MvpTupleType.DOUBLE:
                    double[] dTmp = new double[Length];
                    for (int i = 0; i < Length; i++)
                    {
                        if (DArr[i] < 0)
                            throw new MvpTupleAccessException("Wrong value of control parameter 1");
                        // For doubles, -0.0 passes the negative check and Math.Sqrt returns -0.0.
                        dTmp[i] = Math.Sqrt(DArr[i]);
                    }
                    return new MvpTuple(dTmp);

                default:
                    throw new MvpTupleAccessException("Not Implemented");
            }
        }

        public MvpTuple TupleAbs()
        {
            // Numeric tuples only. Unlike TupleFabs, the element type is kept, so ints stay ints.
            if (this.Type != MvpTupleType.INTEGER && this.Type != MvpTupleType.LONG && this.Type != MvpTupleType.DOUBLE)
            {
                throw new MvpTupleAccessException("Inconsistent tuple state encountered");
            }
            switch (this.Type)
            {
                case MvpTupleType.INTEGER:
                    int[] iTmp = new int[Length];
                    for (int i = 0; i < Length; i++)
                    {
                        // Negates negative values: [-3, 4] gives [3, 4].
                        iTmp[i] = IArr[i] >= 0 ? IArr[i] : -IArr[i];
                    }
                    return new MvpTuple(iTmp);
                case MvpTupleType.LONG:
                    long[] lTmp = new long[Length];
                    for (int i = 0; i < Length; i++)
                    {
                        // The same sign test, applied to longs.
                        lTmp[i] = LArr[i] >= 0 ? LArr[i] : -LArr[i];
                    }
                    return new MvpTuple(lTmp);
                case MvpTupleType.DOUBLE:
                    double[] dTmp = new double[Length];
                    for (int i = 0; i < Length; i++)
                    {
                        // For doubles, -2.5 gives 2.5. -0.0 compares as >= 0, so it is returned
                        // unchanged as -0.0.
                        dTmp[i] = DArr[i] >= 0 ? DArr[i] : -DArr[i];
                    }
                    return new MvpTuple(dTmp);
                default:
                    throw new MvpTupleAccessException("Not Implemented");
            }
        }

        public MvpTuple TupleFabs()
        {
            // Numeric tuples only. Every branch writes into a float array, so the result passes
            // through single precision before MvpTupleDouble stores it.
            if (this.Type != MvpTupleType.INTEGER && this.Type != MvpTupleType.LONG && this.Type != MvpTupleType.DOUBLE)
            {
                throw new MvpTupleAccessException("Inconsistent tuple state encountered");
            }
            switch (this.Type)
            {
                case MvpTupleType.INTEGER:
                    float[] iTmp = new float[Length];
                    for (int i = 0; i < Length; i++)
                    {
                        // Ints convert to float, which is exact only up to 2^24, so 16777217
                        // becomes 16777216.
                        iTmp[i] = IArr[i] >= 0 ? IArr[i] : -IArr[i];
                    }
                    return new MvpTuple(iTmp);
                case MvpTupleType.LONG:
                    float[] lTmp = new float[Length];
                    for (int i = 0; i < Length; i++)
                    {
                        // Longs convert to float under the same 24-bit limit on exact integers.
                        lTmp[i] = LArr[i] >= 0 ? LArr[i] : -LArr[i];
                    }
                    return new MvpTuple(lTmp);
                case MvpTupleType.DOUBLE:
                    float[] dTmp = new float[Length];
                    for (int i = 0; i < Length; i++)
                    {
                        // The double is rounded to float, so -1.1 becomes
                        // 1.10000002384185791015625 once stored back as a double.
                        dTmp[i] = DArr[i] >= 0 ? (float)DArr[i] : (float)-DArr[i];
                    }
                    return new MvpTuple(dTmp);
                default:
                    throw new MvpTupleAccessException("Not Implemented");
            }
        }

        public MvpTuple TupleRad()
        {
            // Numeric tuples only. Each element is multiplied by the fixed factor written in the
            // code, and the result is built from a double array.
            if (this.Type != MvpTupleType.INTEGER && this.Type != MvpTupleType.LONG && this.Type != MvpTupleType.DOUBLE)
            {
                throw new MvpTupleAccessException("Inconsistent tuple state encountered");
            }
            switch (this.Type)
            {
                case MvpTupleType.INTEGER:
                    double[] iTmp = new double[Length];
                    for (int i = 0; i < Length; i++)
                    {
                        // Ints are converted to double for the product: 180 × 0.017453292519943295
                        // gives 3.141592653589793.
                        iTmp[i] = IArr[i] * 0.017453292519943295;
                    }
                    return new MvpTuple(iTmp);
                case MvpTupleType.LONG:
                    double[] lTmp = new double[Length];
                    for (int i = 0; i < Length; i++)
                    {
                        lTmp[i] = LArr[i] * 0.017453292519943295;
                    }
                    return new MvpTuple(lTmp);
                case MvpTupleType.DOUBLE:
                    double[] dTmp = new double[Length];
                    for (int i = 0; i < Length; i++)
                    {
                        // Doubles are multiplied directly by the same factor.
                        dTmp[i] = DArr[i] * 0.017453292519943295;
                    }
                    return new MvpTuple(dTmp);
                default:
                    throw new MvpTupleAccessException("Not Implemented");
            }
        }

        public MvpTuple TupleDeg()
        {
            // Numeric tuples only. All three branches multiply by the same factor value, written
            // as a float literal for ints and longs and as its exact double expansion for doubles.
            if (this.Type != MvpTupleType.INTEGER && this.Type != MvpTupleType.LONG && this.Type != MvpTupleType.DOUBLE)
            {
                throw new MvpTupleAccessException("Inconsistent tuple state encountered");
            }
            switch (this.Type)
            {
                case MvpTupleType.INTEGER:
                    double[] iTmp = new double[Length];
                    for (int i = 0; i < Length; i++)
                    {
                        // An int times a float literal is evaluated in single precision before the
                        // double array stores it: 2 gives 114.591552734375.
                        iTmp[i] = IArr[i] * 57.295776f;
                    }
                    return new MvpTuple(iTmp);
                case MvpTupleType.LONG:
                    double[] lTmp = new double[Length];
                    for (int i = 0; i < Length; i++)
                    {
                        // A long times the float literal is promoted to float, so large longs are
                        // rounded to 24 significant bits before the product.
                        lTmp[i] = LArr[i] * 57.295776f;
                    }
                    return new MvpTuple(lTmp);
                case MvpTupleType.DOUBLE:
                    double[] dTmp = new double[Length];
                    for (int i = 0; i < Length; i++)
                    {
                        // The double literal equals the float literal's value exactly, so double
                        // inputs use the same factor but multiply in double precision: 1.0 gives
                        // 57.2957763671875.
                        dTmp[i] = DArr[i] * 57.29577636718750;
                    }
                    return new MvpTuple(dTmp);
                default:
                    throw new MvpTupleAccessException("Not Implemented");
            }
        }

        public MvpTuple TupleCos()
        {
            // Numeric tuples only. Results are stored in double arrays, but each value was rounded
            // to float first, so only about seven significant digits are reliable.
            if (this.Type != MvpTupleType.INTEGER && this.Type != MvpTupleType.LONG && this.Type != MvpTupleType.DOUBLE)
            {
                throw new MvpTupleAccessException("Inconsistent tuple state encountered");
            }
            switch (this.Type)
            {
                case MvpTupleType.INTEGER:
                    double[] iTmp = new double[Length];
                    for (int i = 0; i < Length; i++)
                    {
                        // Math.Cos takes radians in double, and the cast to float then rounds the
                        // result, so cos 0 gives exactly 1.0 while cos 1 keeps only float
                        // precision.
                        iTmp[i] = (float)Math.Cos(IArr[i]);
                    }
                    return new MvpTuple(iTmp);
                case MvpTupleType.LONG:
                    double[] lTmp = new double[Length];
                    for (int i = 0; i < Length; i++)
                    {
                        lTmp[i] = (float)Math.Cos(LArr[i]);
                    }
                    return new MvpTuple(lTmp);
                case MvpTupleType.DOUBLE:
                    double[] dTmp = new double[Length];
                    for (int i = 0; i < Length; i++)
                    {
                        // Double inputs get the same float rounding of the result.
                        dTmp[i] = (float)Math.Cos(DArr[i]);
                    }
                    return new MvpTuple(dTmp);
                default:
                    throw new MvpTupleAccessException("Not Implemented");
            }
        }

        public MvpTuple TupleSin()
        {
            // Same pattern as TupleCos, using Math.Sin: numeric input, double array, float-rounded
            // values.
            if (this.Type != MvpTupleType.INTEGER && this.Type != MvpTupleType.LONG && this.Type != MvpTupleType.DOUBLE)
            {
                throw new MvpTupleAccessException("Inconsistent tuple state encountered");
            }
            switch (this.Type)
            {
                case MvpTupleType.INTEGER:
                    double[] iTmp = new double[Length];
                    for (int i = 0; i < Length; i++)
                    {
                        // sin 0 gives 0.0; other values keep only float precision after the cast.
                        iTmp[i] = (float)Math.Sin(IArr[i]);
                    }
                    return new MvpTuple(iTmp);
                case MvpTupleType.LONG:
                    double[] lTmp = new double[Length];
                    for (int i = 0; i < Length; i++)
                    {
                        lTmp[i] = (float)Math.Sin(LArr[i]);
                    }
                    return new MvpTuple(lTmp);
                case MvpTupleType.DOUBLE:
                    double[] dTmp = new double[Length];
                    for (int i = 0; i < Length; i++)
                    {
                        dTmp[i] = (float)Math.Sin(DArr[i]);
                    }
                    return new MvpTuple(dTmp);
                default:
                    throw new MvpTupleAccessException("Not Implemented");
            }
        }



        public MvpTuple TupleAtan()
        {
            // Same pattern using Math.Atan. Results lie between -π/2 and π/2 before the float
            // rounding.
            if (this.Type != MvpTupleType.INTEGER && this.Type != MvpTupleType.LONG && this.Type != MvpTupleType.DOUBLE)
            {
                throw new MvpTupleAccessException("Inconsistent tuple state encountered");
            }
            switch (this.Type)
            {
                case MvpTupleType.INTEGER:
                    double[] iTmp = new double[Length];
                    for (int i = 0; i < Length; i++)
                    {
                        // atan 1 is computed in double and then rounded to float before it is
                        // stored.
                        iTmp[i] = (float)Math.Atan(IArr[i]);
                    }
                    return new MvpTuple(iTmp);
                case MvpTupleType.LONG:
                    double[] lTmp = new double[Length];
                    for (int i = 0; i < Length; i++)
                    {
                        lTmp[i] = (float)Math.Atan(LArr[i]);
                    }
                    return new MvpTuple(lTmp);
                case MvpTupleType.DOUBLE:
                    double[] dTmp = new double[Length];
                    for (int i = 0; i < Length; i++)
                    {
                        dTmp[i] = (float)Math.Atan(DArr[i]);
                    }
                    return new MvpTuple(dTmp);
                default:
                    throw new MvpTupleAccessException("Not Implemented");
            }

        }

        public MvpTuple TupleAtan2(MvpTuple x)
        {
            // This tuple supplies the y values and x the x values, and the result has this tuple's
            // length. Only this tuple's type is checked here.
            if (this.Type != MvpTupleType.INTEGER && this.Type != MvpTupleType.LONG && this.Type != MvpTupleType.DOUBLE)
            {
                throw new MvpTupleAccessException("Inconsistent tuple state encountered");
            }
            switch (this.Type)
            {
                case MvpTupleType.INTEGER:
                    double[] iTmp = new double[Length];
                    // Equal lengths pair y[i] with x[i]. Each x element goes through the
                    // bounds-checked indexer and an implicit element-to-double conversion.
                    if (x.Length == Length)
                    {
                        for (int i = 0; i < Length; i++)
                        {
                            // Math.Atan2(1, 1) is the angle of the point (1, 1) in radians; the
                            // float cast rounds it before storage.
                            iTmp[i] = (float)Math.Atan2(IArr[i], x[i]);
                        }
                    }
                    else if (x.Length == 1)
                    {
                        // A one-element x is reused for every y value.
                        for (int i = 0; i < Length; i++)
                        {
                            iTmp[i] = (float)Math.Atan2(IArr[i], x[0]);
                        }
                    }
                    // If x's length is neither this tuple's length nor 1, neither loop runs, and
                    // the result is all zeros at this tuple's length.
                    return new MvpTuple(iTmp);
                case MvpTupleType.LONG:
                    double[] lTmp = new double[Length];
                    if (x.Length == Length)
                    {
                        for (int i = 0; i < Length; i++)
                        {
                            lTmp[i] = (float)Math.Atan2(LArr[i], x[i]);
                        }
                    }
                    else if (x.Length == 1)
                    {
                        for (int i = 0; i < Length; i++)
                        {
                            lTmp[i] = (float)Math.Atan2(LArr[i], x[0]);
                        }
                    }
                    return new MvpTuple(lTmp);
                case MvpTupleType.DOUBLE:
                    double[] dTmp = new double[Length];
                    if (x.Length == Length)
                    {
                        for (int i = 0; i < Length; i++)
                        {
                            dTmp[i] = (float)Math.Atan2(DArr[i], x[i]);
                        }
                    }
                    else if (x.Length == 1)
                    {
                        for (int i = 0; i < Length; i++)
                        {
                            dTmp[i] = (float)Math.Atan2(DArr[i], x[0]);
                        }
                    }
                    return new MvpTuple(dTmp);
                default:
                    throw new MvpTupleAccessException("Not Implemented");
            }
        }

        public MvpTuple TupleConcat(MvpTuple t2)
        {
            // The result type is this tuple's type, or t2's when this one is EMPTY. Concatenating
            // new MvpTuple() with an integer tuple therefore creates the store for t2's type.
            MvpTupleType newType = this.Type;
            int newLength = this.Length + t2.Length;
            if (newType == MvpTupleType.EMPTY)
            {
                newType = t2.Type;
            }

            // The store is created at the combined length up front, and CopyFrom fills it from
            // both sources.
            MvpTupleImplementation newimpl = MvpTupleImplementation.CreateInstanceForType(newType, newLength);
            // The inner call copies this tuple's elements starting at 0, and the value it returns
            // becomes the start offset for t2's elements.
            newimpl.CopyFrom(t2.data, newimpl.CopyFrom(this.data, 0));
            // The filled store is adopted through the internal constructor, so no further copy is
            // made.
            return new MvpTuple(newimpl);
        }

        /// <summary>
        /// Joins this tuple with any number of others, in order. Unlike the two-argument overload,
        /// the result type stays this tuple's type even when it is EMPTY.
        /// </summary>
        public MvpTuple TupleConcat(params MvpTuple[] tuples)
        {
            MvpTupleType newType = this.Type;
            int newLength = this.Length;
            
            // The total length is summed first so the store can be created once at its final size:
            // [1], [2, 3] and [4] give length 4.
            for(int i = 0; i < tuples.Length; i++)
            {
                newLength += tuples[i].Length;
            }

            MvpTupleImplementation newimpl = MvpTupleImplementation.CreateInstanceForType(newType, newLength);
            // copyIndex starts at the value returned for this tuple's copy and grows by each later
            // return value, so each tuple lands after the previous one.
            int copyIndex=newimpl.CopyFrom(this.data, 0);
            
            for(int i = 0; i < tuples.Length; i++)
            {
                copyIndex += newimpl.CopyFrom(tuples[i].data, copyIndex);
            }

            return new MvpTuple(newimpl);
        }

        public MvpTuple TupleRound()
        {
            // Integer and long tuples come back with the same values. Only doubles are rounded,
            // and their result is an integer tuple.
            switch (this.data.Type)
            {
                case MvpTupleType.INTEGER:
                    // The cast to int[] is an identity conversion, so the array goes to the params
                    // constructor as it is.
                    return new MvpTuple((int[])IArr);
                case MvpTupleType.LONG:
                    return new MvpTuple((long[])LArr);
                case MvpTupleType.DOUBLE:
                    int[] dTmp = new Int32[Length];
                    for (int i = 0; i < Length; i++)
                    {
                        // Math.Round without options rounds halves to the even neighbour: 2.5
                        // gives 2, 3.5 gives 4, and -1.5 gives -2. The rounded double is then cast
                        // to int.
                        dTmp[i] = (int)(Math.Round(DArr[i]));
                    }
                    return new MvpTuple(dTmp);
                default:
                    throw new MvpTupleAccessException("Inconsistent tuple state encountered");
            }
        }


        public MvpTuple TupleInt()
        {
            // Truncates toward zero into an integer tuple; INTEGER input is returned with the same
            // values.
            switch (this.data.Type)
            {
                case MvpTupleType.INTEGER:
                    return new MvpTuple((int[])IArr);
                case MvpTupleType.LONG:
                    int[] lTmp = new Int32[Length];
                    // Each long is cast to int. In an unchecked context only the low 32 bits
                    // remain, so 4294967297 becomes 1.
                    lTmp = Array.ConvertAll(LArr, obj => (int)obj);
                    return new MvpTuple(lTmp);
                case MvpTupleType.DOUBLE:
                    int[] dTmp = new Int32[Length];
                    // Each double is truncated toward zero: 2.7 gives 2 and -2.7 gives -2.
                    dTmp = Array.ConvertAll(DArr, obj => (int)obj);
                    return new MvpTuple(dTmp);
                default:
                    throw new MvpTupleAccessException("Inconsistent tuple state encountered");
            }
        }

        public MvpTuple TupleReal()
        {
            // Converts through float arrays, so the result is built by the Single[] constructor
            // and every value passes through single precision.
            switch (this.data.Type)
            {
                case MvpTupleType.INTEGER:
                    float[] lTmp = new Single[Length];
                    // Ints become floats, so 16777217 becomes 16777216, because float holds 24
                    // significant bits.
                    lTmp = Array.ConvertAll(IArr, obj => (float)obj);
                    return new MvpTuple(lTmp);
                case MvpTupleType.LONG:
                    float[] iTmp = new Single[Length];
                    iTmp = Array.ConvertAll(LArr, obj => (float)obj);
                    return new MvpTuple(iTmp);
                case MvpTupleType.DOUBLE:
                    float[] dTmp = new Single[Length];
                    // Doubles are narrowed to float, so 0.1 becomes 0.100000001490116119384765625
                    // once stored back.
                    dTmp = Array.ConvertAll(DArr, obj => (float)obj);
                    return new MvpTuple(dTmp);
                default:
                    throw new MvpTupleAccessException("Inconsistent tuple state encountered");
            }
        }


        public MvpTuple TupleSelect(MvpTuple index)
        {
            // The result has one element per index, taken in index order, so indices may repeat or
            // reorder: [10, 20, 30] with [2, 0, 2] gives [30, 10, 30].
            int indexLen = index.Length;

            switch (this.data.Type)
            {
                case MvpTupleType.INTEGER:
                    int[] iTmp = new Int32[indexLen];
                    // Each index element is read through the bounds-checked indexer and cast to
                    // int. An index outside the source array raises IndexOutOfRangeException from
                    // the array access.
                    for (int i = 0; i < indexLen; i++)
                        iTmp[i] = (int)this.IArr[(int)index[i]];
                    return new MvpTuple(iTmp);
                case MvpTupleType.LONG:
                    Int64[] lTmp = new Int64[indexLen];
                    for (int i = 0; i < indexLen; i++)
                        lTmp[i] = LArr[(int)index[i]];
                    return new MvpTuple(lTmp);
                case MvpTupleType.DOUBLE:
                    Double[] dTmp = new Double[indexLen];
                    for (int i = 0; i < indexLen; i++)
                        dTmp[i] = DArr[(int)index[i]];
                    return new MvpTuple(dTmp);
                case MvpTupleType.STRING:
                    String[] sTmp = new String[indexLen];
                    for (int i = 0; i < indexLen; i++)
                        sTmp[i] = SArr[(int)index[i]];
                    return new MvpTuple(sTmp);
                case MvpTupleType.MIXED:
                    // For MIXED tuples only one object is selected, using the index tuple's first
                    // element through its int conversion, and it is wrapped by the internal object
                    // constructor.
                    Object oTmp = (Object)OArr[(int)index];
                    return new MvpTuple(oTmp);
                default:
                    // EMPTY tuples throw.
                    throw new MvpTupleAccessException("Inconsistent tuple state encountered");
            }
        }

        public MvpTuple TupleSelectRange(MvpTuple leftindex, MvpTuple rightindex)
        {
            // Both bounds come from first elements and are inclusive. Left 1 and right 2 on [10,
            // 20, 30, 40] give length 2 and [20, 30], and a right bound one below the left gives
            // an empty result.
            int indexLen = rightindex.I - leftindex.I + 1;

            switch (this.data.Type)
            {
                case MvpTupleType.INTEGER:
                    int[] iTmp = new Int32[indexLen];
                    // Array.Copy starts at leftindex converted to int. A range running past the
                    // end makes Array.Copy throw an ArgumentException, and a count below 0 makes
                    // the allocation before it throw OverflowException.
                    Array.Copy(this.IArr, (int)leftindex, iTmp, 0, indexLen);
                    return new MvpTuple(iTmp);
                case MvpTupleType.LONG:
                    Int64[] lTmp = new Int64[indexLen];
                    Array.Copy(this.LArr, (int)leftindex, lTmp, 0, indexLen);
                    return new MvpTuple(lTmp);
                case MvpTupleType.DOUBLE:
                    Double[] dTmp = new Double[indexLen];
                    Array.Copy(this.DArr, (int)leftindex, dTmp, 0, indexLen);
                    return new MvpTuple(dTmp);
                case MvpTupleType.STRING:
                    String[] sTmp = new String[indexLen];
                    Array.Copy(this.SArr, (int)leftindex, sTmp, 0, indexLen);
                    return new MvpTuple(sTmp);
                // MIXED and EMPTY tuples throw.
                default:
                    throw new MvpTupleAccessException("Inconsistent tuple state encountered");
            }
        }

        public MvpTuple TupleSelectMask(MvpTuple mask)
        {
            // The mask must have exactly this tuple's length; a one-element mask is not broadcast.
            if (Length != mask.Length)
                throw new MvpTupleAccessException("Inconsistent tuple state encountered");

            switch (this.data.Type)
            {
                case MvpTupleType.INTEGER:
                    List<int> iTmp = new List<int>();
                    // Only mask entries equal to 1 select, while 0, 2 or -1 skip: [10, 20, 30]
                    // with [1, 0, 1] gives [10, 30]. The mask is read through IArr, which matches
                    // the integer masks produced by TupleLessElem and the other *Elem methods.
                    for (int i = 0; i < mask.Length; i++)
                        if (mask.IArr[i] == 1)
                            iTmp.Add(IArr[i]);
                    // A mask with no 1s yields a tuple built from a zero-length int array through
                    // the params constructor.
                    return new MvpTuple(iTmp.ToArray());

                case MvpTupleType.LONG:
                    List<Int64> lTmp = new List<Int64>();
                    for (int i = 0; i < mask.Length; i++)
                        if (mask.IArr[i] == 1)
                            lTmp.Add(LArr[i]);
                    return new MvpTuple(lTmp.ToArray());

                case MvpTupleType.DOUBLE:
                    List<Double> dTmp = new List<Double>();
                    for (int i = 0; i < mask.Length; i++)
                        if (mask.IArr[i] == 1)
                            dTmp.Add(DArr[i]);
                    return new MvpTuple(dTmp.ToArray());

                case MvpTupleType.STRING:
                    List<String> sTmp = new List<String>();
                    for (int i = 0; i < mask.Length; i++)
                        if (mask.IArr[i] == 1)
                            sTmp.Add(SArr[i]);
                    return new MvpTuple(sTmp.ToArray());

                default:
                    // MIXED and EMPTY tuples throw.
                    throw new MvpTupleAccessException("Inconsistent tuple state encountered");
            }
        }

        public MvpTuple TupleString(MvpTuple format)
        {
            // The format must be a STRING tuple, and only its first string is used for every
            // element.
            if (format.Type != MvpTupleType.STRING)
                throw new MvpTupleAccessException("Inconsistent tuple state encountered");

            String sFormat = format.S;

            // Each element yields one output string. A format that matches none of the branches
            // for this tuple's type leaves those entries null.
            String[] sResult = new String[Length];

            // Accepts width.precision followed by f, where the width starts with 1 to 9, as in
            // 10.3f.
            String floatPatten = @"^([1-9]\d*\.\d+)f$";
            // The same shape with a leading minus on the width, as in -10.3f, which becomes left
            // alignment.
            String floatPatten2 = @"^(-[1-9]\d*\.\d+)f$";
            // The first character is matched by the regex dot, so any single character followed by
            // digits and f fits, as in .2f. Only the digits become the precision.
            String floatPatten3 = @"^(.\d+)f$";
            // The same first-character rule followed by digits and s, as in .10s, used for string
            // padding.
            String stringPatten = @"^(.\d+)s$";

            switch (this.data.Type)
            {
                case MvpTupleType.INTEGER:
                    // Both x and X give uppercase hexadecimal through the X format. 255 becomes
                    // FF, and negative ints show their two's-complement form, so -1 becomes
                    // FFFFFFFF.
                    if (sFormat == "x" || sFormat == "X")
                    {
                        for (int i = 0; i < Length; i++)
                        {
                            sResult[i] = IArr[i].ToString("X");
                        }
                    }
                    else if (System.Text.RegularExpressions.Regex.IsMatch(sFormat, floatPatten))
                    {

                        // The trailing f is dropped and the rest split at the dot into width and
                        // precision, so 10.3f gives width 10 and precision 3.
                        String excludef = sFormat.Substring(0, sFormat.Length - 1);
                        
                        String[] lenFormat = excludef.Split('.');

                        if(lenFormat.Length== 2)
                        {
                            // The precision becomes the fixed-point format f3 and the width the
                            // alignment {0,10}. So 5 prints as 5.000, right-aligned in ten
                            // characters, with the decimal separator of the current culture.
                            String ss = "f" + lenFormat[1];
                            String fk = "{0," + lenFormat[0] + "}";
                            for (int i = 0; i < Length; i++)
                            {
                                String rr = IArr[i].ToString(ss);
                                sResult[i] = String.Format(fk, rr);
                            }
                        }

                    }
                    else if (System.Text.RegularExpressions.Regex.IsMatch(sFormat, floatPatten2))
                    {

                        String excludef = sFormat.Substring(0, sFormat.Length - 1);

                        String[] lenFormat = excludef.Split('.');

                        if (lenFormat.Length == 2)
                        {
                            // The minus sign survives the split, so -10.3f produces {0,-10} and
                            // pads on the right: 5 becomes 5.000 followed by five spaces.
                            String ss = "f" + lenFormat[1];
                            String fk = "{0," + lenFormat[0] + "}";
                            for (int i = 0; i < Length; i++)
                            {
                                String rr = IArr[i].ToString(ss);
                                sResult[i] = String.Format(fk, rr);
                            }
                        }

                    }
                    else if (System.Text.RegularExpressions.Regex.IsMatch(sFormat, floatPatten3))
                    {
                        // The first character and the trailing f are stripped, leaving only
                        // digits. .2f gives f2, and 5 prints as 5.00 with no padding.
                        String ss = "f" + sFormat.Substring(1, sFormat.Length - 2);
                        for (int i = 0; i < Length; i++)
                        {
                            sResult[i] = IArr[i].ToString(ss);
                        }
                    }
                    return new MvpTuple(sResult);
                case MvpTupleType.LONG:
                    if (sFormat == "x" || sFormat == "X")
                    {
                        for (int i = 0; i < Length; i++)
                        {
                            // Longs use the same X format; -1 as a long prints as sixteen F
                            // characters.
                            sResult[i] = LArr[i].ToString("X");
                        }
                    }
                    else if (System.Text.RegularExpressions.Regex.IsMatch(sFormat, floatPatten))
                    {

                        String excludef = sFormat.Substring(0, sFormat.Length - 1);

                        String[] lenFormat = excludef.Split('.');

                        if (lenFormat.Length == 2)
                        {
                            String ss = "f" + lenFormat[1];
                            String fk = "{0," + lenFormat[0] + "}";
                            for (int i = 0; i < Length; i++)
                            {
                                String rr = LArr[i].ToString(ss);
                                sResult[i] = String.Format(fk, rr);
                            }
                        }

                    }
                    else if (System.Text.RegularExpressions.Regex.IsMatch(sFormat, floatPatten2))
                    {

                        String excludef = sFormat.Substring(0, sFormat.Length - 1);

                        String[] lenFormat = excludef.Split('.');

                        if (lenFormat.Length == 2)
                        {
                            String ss = "f" + lenFormat[1];
                            String fk = "{0," + lenFormat[0] + "}";
                            for (int i = 0; i < Length; i++)
                            {
                                String rr = LArr[i].ToString(ss);
                                sResult[i] = String.Format(fk, rr);
                            }
                        }

                    }
                    else if (System.Text.RegularExpressions.Regex.IsMatch(sFormat, floatPatten3))
                    {
                        String ss = "f" + sFormat.Substring(1, sFormat.Length - 2);
                        for (int i = 0; i < Length; i++)
                        {
                            sResult[i] = LArr[i].ToString(ss);
                        }
                    }
                    return new MvpTuple(sResult);
                case MvpTupleType.DOUBLE:
                    // Doubles have no hex branch, so x or X leaves the entries null. The
                    // fixed-point branches work as for integers.
                    if (System.Text.RegularExpressions.Regex.IsMatch(sFormat, floatPatten))
                    {
                        String excludef = sFormat.Substring(0, sFormat.Length - 1);

                        String[] lenFormat = excludef.Split('.');

                        if (lenFormat.Length == 2)
                        {
                            String ss = "f" + lenFormat[1];
                            String fk = "{0," + lenFormat[0] + "}";
                            for (int i = 0; i < Length; i++)
                            {
                                // With 8.2f, 3.14159 prints as 3.14, right-aligned in eight
                                // characters.
                                String rr = DArr[i].ToString(ss);
                                sResult[i] = String.Format(fk, rr);
                            }
                        }

                    }
                    else if (System.Text.RegularExpressions.Regex.IsMatch(sFormat, floatPatten2))
                    {
                        String excludef = sFormat.Substring(0, sFormat.Length - 1);

                        String[] lenFormat = excludef.Split('.');

                        if (lenFormat.Length == 2)
                        {
                            String ss = "f" + lenFormat[1];
                            String fk = "{0," + lenFormat[0] + "}";
                            for (int i = 0; i < Length; i++)
                            {
                                String rr = DArr[i].ToString(ss);
                                // A negative width pads on the right, so -8.2f gives 3.14 followed
                                // by four spaces.
                                sResult[i] = String.Format(fk, rr);
                            }
                        }

                    }
                    else if (System.Text.RegularExpressions.Regex.IsMatch(sFormat, floatPatten3))
                    {
                        String ss = "f" + sFormat.Substring(1, sFormat.Length - 2);
                        for (int i = 0; i < Length; i++)
                        {
                            // No width is applied here, so .3f turns 2.5 into 2.500.
                            sResult[i] = DArr[i].ToString(ss);
                        }
                    }
                    return new MvpTuple(sResult);
                case MvpTupleType.STRING:
                    if (System.Text.RegularExpressions.Regex.IsMatch(sFormat, stringPatten))
                    {
                        // For ".10s" the leading character and the final s are dropped, so the
                        // composite format is {0,10}.
                        String fk = "{0," + sFormat.Substring(1, sFormat.Length - 2) + "}";
                        for (int i = 0; i < Length; i++)
                        {
                            sResult[i] = String.Format(fk,SArr[i]);
                        }
                    }
                    // Strings are only padded; a format not shaped like .Ns leaves the entries
                    // null.
                    return new MvpTuple(sResult);
                default:
                    // MIXED and EMPTY tuples throw.
                    throw new MvpTupleAccessException("Inconsistent tuple state encountered");
            }
        }

        public MvpTuple TupleMean()
        {
            // The mean is computed in single precision and returned as a one-element tuple through
            // the Single constructor. [1, 2, 4] gives 7 / 3, which is 2.3333332538604736 once the
            // float is widened.
            switch (this.data.Type)
            {
                case MvpTupleType.INTEGER:
                    // IArr.Sum() uses checked arithmetic, so an int total beyond Int32.MaxValue
                    // throws OverflowException before the division.
                    return new MvpTuple(((float)IArr.Sum()) / ((float)Length));
                case MvpTupleType.LONG:
                    return new MvpTuple(((float)LArr.Sum()) / ((float)Length));
                case MvpTupleType.DOUBLE:
                    // The double sum is narrowed to float before being divided by the length, so
                    // large or finely varied data loses precision.
                    return new MvpTuple(((float)DArr.Sum()) / Length);
                default:
                    throw new MvpTupleAccessException("Inconsistent tuple state encountered");
            }
        }

        public MvpTuple TupleMedian()
        {
            int iStep = 0;

            // The median index is Length / 2 into the sorted copy. Odd lengths pick the middle
            // value and even lengths the upper of the two middle values: [5, 1, 3] gives 3, and
            // [4, 1, 3, 2] gives 3.
            iStep = (Length) / 2;

            switch (this.data.Type)
            {
                case MvpTupleType.INTEGER:
                    int[] iTmp = new int[Length];
                    // A copy is sorted, so the tuple's own array keeps its order.
                    Array.Copy(IArr, 0, iTmp, 0, Length);

                    Array.Sort(iTmp);

                    return new MvpTuple(iTmp[iStep]);
                case MvpTupleType.LONG:
                    long[] lTmp = new long[Length];
                    Array.Copy(LArr, 0, lTmp, 0, Length);

                    Array.Sort(lTmp);

                    return new MvpTuple(lTmp[iStep]);
                case MvpTupleType.DOUBLE:
                    double[] dTmp = new double[Length];
                    Array.Copy(DArr, 0, dTmp, 0, Length);

                    Array.Sort(dTmp);

                    // Array.Sort orders NaN before every number, so [NaN, 1, 2] sorts to [NaN, 1,
                    // 2] and the median picked is 1.
                    return new MvpTuple(dTmp[iStep]);
                default:
                    // MIXED, STRING and EMPTY tuples throw; there is no string median.
                    throw new MvpTupleAccessException("Inconsistent tuple state encountered");
            }
        }

        public MvpTuple TupleSum()
        {
            // Returns a one-element tuple of the input type.
            switch (this.data.Type)
            {
                case MvpTupleType.INTEGER:
                    // Enumerable.Sum over ints is checked, so [2147483647, 1] throws
                    // OverflowException instead of wrapping.
                    return new MvpTuple(IArr.Sum());

                case MvpTupleType.LONG:
                    // Long sums are checked in the same way.
                    return new MvpTuple(LArr.Sum());

                case MvpTupleType.DOUBLE:
                    // Double sums do not throw; they can reach infinity or NaN instead.
                    return new MvpTuple(DArr.Sum());

                default:
                    throw new MvpTupleAccessException("Inconsistent tuple state encountered");
            }
        }

        public MvpTuple TupleSort()
        {
            // Sorts a clone, leaving this tuple's array untouched, and returns the ascending
            // result as a new tuple of the same type.
            switch (this.data.Type)
            {
                case MvpTupleType.INTEGER:
                    int[] intarr = (int[])IArr.Clone();
                    Array.Sort(intarr);
                    return new MvpTuple(intarr);
                case MvpTupleType.LONG:
                    long[] longarr = (long[])LArr.Clone();
                    Array.Sort(longarr);
                    return new MvpTuple(longarr);
                case MvpTupleType.DOUBLE:
                    double[] doublearr = (double[])DArr.Clone();
                    Array.Sort(doublearr);
                    return new MvpTuple(doublearr);
                case MvpTupleType.STRING:
                    string[] strarr = (string[])SArr.Clone();
                    // Strings use the default culture-sensitive comparer, so "a", "B", "c" usually
                    // keep that order, whereas ordinal order would put "B" first.
                    Array.Sort(strarr);
                    return new MvpTuple(strarr);
                default:
                    throw new MvpTupleAccessException("Inconsistent tuple state encountered");
            }
        }

        public MvpTuple TupleSortIndex()
        {
            // Returns the original positions of the elements in ascending order of value, so
            // selecting with the result reproduces the sorted tuple. Ties are listed by ascending
            // original position.
            List<Int32> loc = new List<Int32>();
            switch (this.data.Type)
            {
                case MvpTupleType.INTEGER:
                    // A sorted copy supplies the values in order. For each one, the first unused
                    // original position holding that value is taken.
                    List<Int32> iList = IArr.ToList<Int32>();
                    iList.Sort();
                    for (int i = 0; i < this.Length; i++)
                    {
                        Int32 indI = iList[i];

                        for (int j = 0; j < IArr.Length; j++)
                        {
                            // Traced on [30, 10, 30, 20]: the sorted values 10, 20, 30, 30 map to
                            // positions 1, 3, 0, and then 2, since 0 is already taken, giving [1,
                            // 3, 0, 2].
                            if (indI == IArr[j])
                            {
                                // Positions already used are skipped so duplicates map to distinct
                                // indices; the check is a linear search of loc.
                                if (loc.Contains(j)) continue;

                                loc.Add(j);
                                break;
                            }
                        }
                    }

                    return new MvpTuple(loc.ToArray());
                case MvpTupleType.LONG:
                    List<Int64> lList = LArr.ToList<Int64>();
                    lList.Sort();
                    for (int i = 0; i < this.Length; i++)
                    {
                        Int64 indL = lList[i];

                        for (int j = 0; j < LArr.Length; j++)
                        {
                            if (indL == LArr[j])
                            {
                                if (loc.Contains(j)) continue;

                                loc.Add(j);
                                break;
                            }
                        }
                    }

                    return new MvpTuple(loc.ToArray());
                case MvpTupleType.DOUBLE:
                    List<Double> dList = DArr.ToList<Double>();
                    dList.Sort();
                    for (int i = 0; i < this.Length; i++)
                    {
                        double indD = dList[i];

                        for (int j = 0; j < DArr.Length; j++)
                        {
                            // A NaN element never equals any sorted value, so it gets no position
                            // and the result is shorter than the tuple.
                            if (indD == DArr[j])
                            {
                                if (loc.Contains(j)) continue;

                                loc.Add(j);
                                break;
                            }
                        }
                    }

                    return new MvpTuple(loc.ToArray());
                default:
                    // STRING, MIXED and EMPTY tuples throw, so string tuples cannot be
                    // index-sorted here even though TupleSort accepts them.
                    throw new MvpTupleAccessException("Inconsistent tuple state encountered");
            }
        }

        public MvpTuple TupleInverse()
        {
            // Reverses a copy of the elements: [1, 2, 3] gives [3, 2, 1], and the receiver keeps
            // its order.
            switch (this.data.Type)
            {
                case MvpTupleType.INTEGER:
                    int[] iTmp = new int[Length];
                    // Array.Copy moves all Length elements into the new array, and Array.Reverse
                    // then flips that array in place.
                    Array.Copy(IArr, iTmp, Length);
                    Array.Reverse(iTmp);
                    return new MvpTuple(iTmp);
                case MvpTupleType.LONG:
                    long[] lTmp = new long[Length];
                    Array.Copy(LArr, lTmp, Length);
                    Array.Reverse(lTmp);
                    return new MvpTuple(lTmp);
                case MvpTupleType.DOUBLE:
                    double[] dTmp = new double[Length];
                    Array.Copy(DArr, dTmp, Length);
                    Array.Reverse(dTmp);
                    return new MvpTuple(dTmp);
                case MvpTupleType.STRING:
                    string[] sTmp = new string[Length];
                    Array.Copy(SArr, sTmp, Length);
                    Array.Reverse(sTmp);
                    return new MvpTuple(sTmp);
                default:
                    // MIXED and EMPTY tuples throw.
                    throw new MvpTupleAccessException("Inconsistent tuple state encountered");
            }
        }

        public MvpTuple TupleRemove(MvpTuple index)
        {
            // Removes one position, read through the index tuple's first element, and returns a
            // tuple one shorter; the receiver is not changed.
            switch (this.data.Type)
            {
                case MvpTupleType.INTEGER:
                    int[] iTmp = new int[Length - 1];
                    // The comparisons with 0 and with Length - 1 use the tuple operators, which go
                    // through TupleGreater and TupleLess on the first element. The part before the
                    // index is copied only when it exists.
                    if (index > 0)
                    {
                        Array.Copy(IArr, 0, iTmp, 0, index);
                    }
                    // The part after the index is copied one place to the left. Removing index 1
                    // from [10, 20, 30] copies [10], then [30], giving [10, 30]. Removing the only
                    // element of a one-element tuple skips both copies and yields an empty array.
                    if (index < Length - 1)
                    {
                        // index + 1 goes through TupleAdd and is converted back to a number for
                        // Array.Copy. The count Length - index - 1 is the number of elements after
                        // the removed one.
                        Array.Copy(IArr, index + 1, iTmp, index, Length - index.I - 1);
                    }
                    return new MvpTuple(iTmp);
                case MvpTupleType.LONG:
                    long[] lTmp = new long[Length - 1];
                    if (index > 0)
                    {
                        Array.Copy(LArr, 0, lTmp, 0, index);
                    }
                    if (index < Length - 1)
                    {
                        Array.Copy(LArr, index + 1, lTmp, index, Length - index.I - 1);
                    }
                    return new MvpTuple(lTmp);
                case MvpTupleType.DOUBLE:
                    double[] dTmp = new double[Length - 1];
                    if (index > 0)
                    {
                        Array.Copy(DArr, 0, dTmp, 0, index);
                    }
                    if (index < Length - 1)
                    {
                        Array.Copy(DArr, index + 1, dTmp, index, Length - index.I - 1);
                    }
                    return new MvpTuple(dTmp);
                case MvpTupleType.STRING:
                    string[] sTmp = new string[Length - 1];
                    if (index > 0)
                    {
                        Array.Copy(SArr, 0, sTmp, 0, index);
                    }
                    if (index < Length - 1)
                    {
                        Array.Copy(SArr, index + 1, sTmp, index, Length - index.I - 1);
                    }
                    return new MvpTuple(sTmp);
                default:
                    // MIXED and EMPTY tuples throw.
                    throw new MvpTupleAccessException("Inconsistent tuple state encountered");
            }
        }

        public MvpTuple TupleFind(MvpTuple toFind)
        {
            // A pattern longer than the tuple throws here, whereas TupleFindFirst returns -1 in
            // that case.
            if (Length < toFind.Length)
                throw new MvpTupleAccessException("Inconsistent tuple state encountered");
            // Collects the start index of every place where the whole of toFind appears
            // contiguously, overlapping matches included. No match yields a tuple built from a
            // zero-length int array.
            List<int> ind = new List<int>();
            switch (this.data.Type)
            {
                case MvpTupleType.INTEGER:
                    // Numeric receivers accept INTEGER, LONG or DOUBLE patterns; STRING and MIXED
                    // patterns throw.
                    if (toFind.Type != MvpTupleType.INTEGER && toFind.Type != MvpTupleType.LONG && toFind.Type != MvpTupleType.DOUBLE)
                        throw new MvpTupleAccessException("Inconsistent tuple type encountered");
                    for (int i = 0; i < Length; i++)
                    {
                        // Stops once fewer than toFind.Length elements remain, so no window runs
                        // past the end.
                        if (Length - i < toFind.Length)
                        {
                            break;
                        }

                        // Each start position is checked on its own, which is why overlaps count.
                        // [1, 1, 1] searched for [1, 1] gives [0, 1], and [1, 2, 1, 2] searched
                        // for [1, 2] gives [0, 2]. An empty pattern matches at every position.
                        bool bFind = true;
                        for (int j = i; j < i + toFind.Length; j++)
                        {
                            // Each tuple element is compared with the pattern element at the same
                            // offset, read through toFind's bounds-checked indexer.
                            if (IArr[j] == toFind[j - i])
                                continue;

                            bFind = false;
                            break;
                        }

                        if (bFind)
                            ind.Add(i);
                    }
                    return new MvpTuple(ind.ToArray());
                case MvpTupleType.LONG:
                    if (toFind.Type != MvpTupleType.INTEGER && toFind.Type != MvpTupleType.LONG && toFind.Type != MvpTupleType.DOUBLE)
                        throw new MvpTupleAccessException("Inconsistent tuple type encountered");
                    for (int i = 0; i < Length; i++)
                    {
                        if (Length - i < toFind.Length)
                        {
                            break;
                        }

                        bool bFind = true;
                        for (int j = i; j < i + toFind.Length; j++)
                        {
                            if (LArr[j] == toFind[j - i])
                                continue;

                            bFind = false;
                            break;
                        }

                        if (bFind)
                            ind.Add(i);
                    }
                    return new MvpTuple(ind.ToArray());
                case MvpTupleType.DOUBLE:
                    if (toFind.Type != MvpTupleType.INTEGER && toFind.Type != MvpTupleType.LONG && toFind.Type != MvpTupleType.DOUBLE)
                        throw new MvpTupleAccessException("Inconsistent tuple type encountered");
                    for (int i = 0; i < Length; i++)
                    {
                        if (Length - i < toFind.Length)
                        {
                            break;
                        }

                        bool bFind = true;
                        for (int j = i; j < i + toFind.Length; j++)
                        {
                            if (DArr[j] == toFind[j - i])
                                continue;

                            bFind = false;
                            break;
                        }

                        if (bFind)
                            ind.Add(i);
                    }
                    return new MvpTuple(ind.ToArray());
                case MvpTupleType.STRING:
                    // String receivers accept only string patterns, and elements are compared
                    // ordinally with == after the pattern element is converted to string.
                    if (toFind.Type != MvpTupleType.STRING)
                        throw new MvpTupleAccessException("Inconsistent tuple type encountered");
                    for (int i = 0; i < Length; i++)
                    {
                        if (Length - i < toFind.Length)
                        {
                            break;
                        }

                        bool bFind = true;
                        for (int j = i; j < i + toFind.Length; j++)
                        {
                            if (SArr[j] == (String)toFind[j - i])
                                continue;

                            bFind = false;
                            break;
                        }

                        if (bFind)
                            ind.Add(i);
                    }
                    return new MvpTuple(ind.ToArray());
                default:
                    // MIXED and EMPTY receivers throw.
                    throw new MvpTupleAccessException("Inconsistent tuple state encountered");
            }
        }

        public MvpTuple TupleFindFirst(MvpTuple toFind)
        {
            // Starts at -1, which is returned when the pattern never occurs or is longer than the
            // tuple. An empty pattern also gives -1, because the inner loop never sets ind.
            int ind = -1;
            switch (this.data.Type)
            {
                case MvpTupleType.INTEGER:
                    if (toFind.Type != MvpTupleType.INTEGER && toFind.Type != MvpTupleType.LONG && toFind.Type != MvpTupleType.DOUBLE)
                        throw new MvpTupleAccessException("Inconsistent tuple type encountered");
                    for (int i = 0; i < Length; i++)
                    {
                        if (Length - i < toFind.Length)
                            break;
                        // j walks the pattern at the current start. Reaching the last offset with
                        // every element equal records i, and any mismatch breaks out to try the
                        // next start.
                        for (int j = 0; j < toFind.Length; j++)
                        {
                            if (IArr[i + j] == toFind[j])
                            {
                                if (j == toFind.Length - 1)
                                {
                                    ind = i;
                                }
                                continue;
                            }
                            else
                                break;
                        }
                        // The outer loop stops at the first recorded match, so [5, 1, 2, 1, 2]
                        // searched for [1, 2] gives 1.
                        if (ind != -1)
                            break;
                    }


                    // Returned as a one-element integer tuple holding the start index or -1.
                    return new MvpTuple(ind);

                case MvpTupleType.LONG:
                    if (toFind.Type != MvpTupleType.INTEGER && toFind.Type != MvpTupleType.LONG && toFind.Type != MvpTupleType.DOUBLE)
                        throw new MvpTupleAccessException("Inconsistent tuple type encountered");
                    for (int i = 0; i < Length; i++)
                    {
                        if (Length - i < toFind.Length)
                            break;
                        for (int j = 0; j < toFind.Length; j++)
                        {
                            if (LArr[i + j] == toFind[j])
                            {
                                if (j == toFind.Length - 1)
                                {
                                    ind = i;
                                }
                                continue;
                            }
                            else
                                break;
                        }
                        if (ind != -1)
                            break;
                    }


                    return new MvpTuple(ind);
                case MvpTupleType.DOUBLE:
                    if (toFind.Type != MvpTupleType.INTEGER && toFind.Type != MvpTupleType.LONG && toFind.Type != MvpTupleType.DOUBLE)
                        throw new MvpTupleAccessException("Inconsistent tuple type encountered");
                    for (int i = 0; i < Length; i++)
                    {
                        if (Length - i < toFind.Length)
                            break;
                        for (int j = 0; j < toFind.Length; j++)
                        {
                            if (DArr[i + j] == toFind[j])
                            {
                                if (j == toFind.Length - 1)
                                {
                                    ind = i;
                                }
                                continue;
                            }
                            else
                                break;
                        }
                        if (ind != -1)
                            break;
                    }


                    return new MvpTuple(ind);
                case MvpTupleType.STRING:
                    // String receivers accept only string patterns and compare them ordinally.
                    if (toFind.Type != MvpTupleType.STRING)
                        throw new MvpTupleAccessException("Inconsistent tuple type encountered");
                    for (int i = 0; i < Length; i++)
                    {
                        if (Length - i < toFind.Length)
                            break;
                        for (int j = 0; j < toFind.Length; j++)
                        {
                            if (SArr[i + j] == (string)toFind[j])
                            {
                                if (j == toFind.Length - 1)
                                {
                                    ind = i;
                                }
                                continue;
                            }
                            else
                                break;
                        }
                        if (ind != -1)
                            break;
                    }


                    return new MvpTuple(ind);

                default:
                    // MIXED and EMPTY receivers throw.
                    throw new MvpTupleAccessException("Inconsistent tuple state encountered");
            }
        }

        public MvpTuple TupleStrlen()
        {
            // Only STRING tuples are accepted.
            if (this.Type != MvpTupleType.STRING)
                throw new MvpTupleAccessException("Inconsistent tuple type encountered");

            // Only the first string's length is returned, read through S and element 0: ["abc",
            // "hello"] gives 3, and a string tuple with no elements throws from the indexer.
            return new MvpTuple(this.S.Length);
        }

        public MvpTuple TupleStrFirstN(MvpTuple position)
        {
            if (this.Type != MvpTupleType.STRING)
                throw new MvpTupleAccessException("Inconsistent tuple type encountered");

            // position is the index of the last character to keep, so one is added. Position 2
            // keeps three characters, turning "abcdef" into "abc".
            int iFirstN = position.I + 1;
            String[] sTmp = new String[Length];

            for (int i = 0; i < Length; i++)
            {
                // Every string must be at least that long; a single shorter string makes the whole
                // call throw rather than return a shortened value.
                if (SArr[i].Length < iFirstN)
                    throw new MvpTupleAccessException("Inconsistent tuple length encountered");

                sTmp[i] = SArr[i].Substring(0, iFirstN);
            }

            return new MvpTuple(sTmp);
        }

        public MvpTuple TupleLsh(MvpTuple shift)
        {

            switch (this.data.Type)
            {
                case MvpTupleType.INTEGER:

                    int[] iTmp = new int[Length];
                    // Equal lengths shift each element by its own count. Otherwise the first
                    // element of shift is used for all, so a one-element shift broadcasts, and any
                    // other length mismatch also uses shift[0].
                    if (shift.Length == Length)
                    {
                        // C# masks int shift counts to their low five bits, so shifting by 32
                        // leaves the value unchanged and 1 << 33 gives 2.
                        for (int i = 0; i < Length; i++)                       
                            iTmp[i] = IArr[i] << (int)shift[i];
                    }
                    else
                    {
                        int iBits = (int)shift[0];
                        for (int i = 0; i < Length; i++)
                            iTmp[i] = IArr[i] << iBits;
                    }

                    return new MvpTuple(iTmp);

                case MvpTupleType.LONG:
                    Int64[] lTmp = new Int64[Length];
                    if (shift.Length == Length)
                    {
                        // Long shifts mask the count to six bits, so a shift of 64 leaves the
                        // value unchanged.
                        for (int i = 0; i < Length; i++)
                            lTmp[i] = LArr[i] << (int)shift[i];
                    }
                    else
                    {
                        int iBits = (int)shift[0];
                        for (int i = 0; i < Length; i++)
                            lTmp[i] = LArr[i] << iBits;
                    }

                    return new MvpTuple(lTmp);

                default:
                    // Only INTEGER and LONG tuples can be shifted; others throw.
                    throw new MvpTupleAccessException("Inconsistent tuple state encountered");
            }
        }

        public MvpTuple TupleRsh(MvpTuple shift)
        {

            switch (this.data.Type)
            {
                case MvpTupleType.INTEGER:

                    int[] iTmp = new int[Length];
                    // Same length rule as TupleLsh: per-element counts on equal lengths, otherwise
                    // shift[0] for every element.
                    if (shift.Length == Length)
                    {
                        for (int i = 0; i < Length; i++)
                            iTmp[i] = IArr[i] >> (int)shift[i];
                    }
                    else
                    {
                        int iBits = (int)shift[0];
                        for (int i = 0; i < Length; i++)
                            iTmp[i] = IArr[i] >> iBits;
                    }

                    return new MvpTuple(iTmp);

                case MvpTupleType.LONG:
                    Int64[] lTmp = new Int64[Length];
                    if (shift.Length == Length)
                    {
                        for (int i = 0; i < Length; i++)
                            lTmp[i] = LArr[i] >> (int)shift[i];
                    }
                    else
                    {
                        int iBits = (int)shift[0];
                        for (int i = 0; i < Length; i++)
                            lTmp[i] = LArr[i] >> iBits;
                    }

                    return new MvpTuple(lTmp);

                default:
                    throw new MvpTupleAccessException("Inconsistent tuple state encountered");
            }
        }

        public MvpTuple TupleSplit(MvpTuple separator)
        {

            switch (this.data.Type)
            {
                case MvpTupleType.STRING:
                    List<String> sTmp = new List<String>();
                    for (int i = 0; i < separator.Length; ++i)
                    {
                        string left_curr = separator.SArr[i];
                        for (int j = 0; j < Length; ++j)
                        {
                            string[] res = System.Text.RegularExpressions.Regex.Split(this.SArr[j], left_curr, System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                            sTmp.AddRange(res);
                        }
                    }
                    return new MvpTuple(sTmp.ToArray());
            }
            throw new MvpTupleAccessException("Inconsistent tuple state encountered");
        }

        public MvpTuple TupleMod(MvpTuple t2)
        {
            if (this.Type != MvpTupleType.INTEGER && t2.Type != MvpTupleType.INTEGER)
                throw new MvpTupleAccessException("Inconsistent tuple state encountered");

            int maxLen = Length > t2.Length ? Length : t2.Length;
            int[] pResult = new int[maxLen];

            if (this.Length == t2.Length)
            {
                for (int i = 0; i < Length; i++)
                {
                    pResult[i] = (this.IArr[i] % t2.IArr[i]);
                }
                return new MvpTuple(pResult);
            }
            else if (this.Length == 1)
            {
                for (int i = 0; i < t2.Length; i++)
                {
                    pResult[i] = (I % t2.IArr[i]);
                }
                return new MvpTuple(pResult);
            }
            else if (t2.Length == 1)
            {
                for (int i = 0; i < Length; i++)
                {
                    pResult[i] = (IArr[i] % t2.I);
                }
                return new MvpTuple(pResult);
            }
            else
            {
                throw new MvpTupleAccessException("Inconsistent tuple state encountered");
            }
        }

        public MvpTuple TupleRegexpReplace(MvpTuple expression, MvpTuple replace)
        {
            if (this.Type != MvpTupleType.STRING && expression.Type != MvpTupleType.STRING && replace.Type != MvpTupleType.STRING)
                throw new MvpTupleAccessException("Inconsistent tuple state encountered");

            String[] sExpression = expression.SArr;
            String sReplace = replace.S;

            List<String> sRes = new List<string>();
            if (sExpression.Length == 1)
            {
                System.Text.RegularExpressions.Regex test = new System.Text.RegularExpressions.Regex(sExpression[0]);
                for (int i = 0; i < Length; i++)
                {
                    if (test.IsMatch(SArr[i]))
                    {
                        System.Text.RegularExpressions.Match match = test.Match(SArr[i]);

                        String res = String.Empty;
                        if (match.Length == 0)
                        {
                            res = sReplace + SArr[i];
                        }
                        else
                        {
                            // The matched text is escaped, so every occurrence of it is replaced
                            // literally.
                            res = System.Text.RegularExpressions.Regex.Replace(SArr[i], System.Text.RegularExpressions.Regex.Escape(match.Value), sReplace);
                        }
                        sRes.Add(res);
                    }
                }
            }
            else if (sExpression.Length == 2)
            {
                System.Text.RegularExpressions.Regex test = new System.Text.RegularExpressions.Regex(sExpression[0]);
                switch (sExpression[1])
                {
                    case "replace_all":
                        for (int i = 0; i < Length; i++)
                        {
                            if (test.IsMatch(SArr[i]))
                            {
                                System.Text.RegularExpressions.Match match = test.Match(SArr[i]);

                                String res = System.Text.RegularExpressions.Regex.Replace(SArr[i], System.Text.RegularExpressions.Regex.Escape(match.Value), sReplace);
                                sRes.Add(res);
                            }
                        }
                        break;
                    case "ignore_case":
                        for (int i = 0; i < Length; i++)
                        {
                            if (test.IsMatch(SArr[i]))
                            {
                                System.Text.RegularExpressions.Match match = test.Match(SArr[i]);

                                String res = System.Text.RegularExpressions.Regex.Replace(SArr[i], System.Text.RegularExpressions.Regex.Escape(match.Value), sReplace, System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                                sRes.Add(res);
                            }
                        }
                        break;

                }
            }
            else
                throw new MvpTupleAccessException("Inconsistent tuple state encountered");

            return new MvpTuple(sRes.ToArray());
        }

        public MvpTuple TupleRegexpSelect(MvpTuple expression)
        {
            if (this.Type != MvpTupleType.STRING && expression.Type != MvpTupleType.STRING)
                throw new MvpTupleAccessException("Inconsistent tuple state encountered");

            String[] sExpression = expression.SArr;

            List<String> sRes = new List<string>();
            if (sExpression.Length == 1)
            {

                for (int i = 0; i < Length; i++)
                {
                    if (System.Text.RegularExpressions.Regex.IsMatch(this.SArr[i], sExpression[0]))
                    {
                        sRes.Add(this.SArr[i]);
                    }
                }
            }
            else if (sExpression.Length == 2)
            {
                switch (sExpression[1])
                {
                    case "invert_match":
                        for (int i = 0; i < Length; i++)
                        {
                            if (!System.Text.RegularExpressions.Regex.IsMatch(this.SArr[i], sExpression[0]))
                            {
                                sRes.Add(this.SArr[i]);
                            }
                        }
                        break;
                    case "ignore_case":
                        for (int i = 0; i < Length; i++)
                        {
                            if (System.Text.RegularExpressions.Regex.IsMatch(this.SArr[i], sExpression[0], System.Text.RegularExpressions.RegexOptions.IgnoreCase))
                            {
                                sRes.Add(this.SArr[i]);
                            }
                        }
                        break;

                }
            }
            else
                throw new MvpTupleAccessException("Inconsistent tuple state encountered");

            return new MvpTuple(sRes.ToArray());
        }

        //write and read tuple to/from fs
        public void WriteTuple(MvpTuple fileName)
        {
        }

        public static MvpTuple ReadTuple(MvpTuple fileName)
        {
            return new MvpTuple();
        }

        public MvpTuple TupleAnd(MvpTuple t2)
        {
            if (this.Type != MvpTupleType.INTEGER || t2.Type != MvpTupleType.INTEGER)
                throw new MvpTupleAccessException("Inconsistent tuple type encountered");

            if (this.I != 0 && t2.I != 0)
                return new MvpTuple(1);

            return new MvpTuple(0);
        }
    }
}
