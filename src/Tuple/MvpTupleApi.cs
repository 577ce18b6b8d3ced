/*
 * Declares the native entry points of the library named by dllName as static extern methods, so
 * other code in the assembly calls native functions through this one class. Nearly every function
 * takes or fills MvpTupleInternal structs by reference, so that struct's layout must match what
 * the native side expects. Each function's int return is handed back unchanged and is never turned
 * into an exception, so callers must check it themselves. String arguments use the default ANSI
 * marshaling, and IntPtr arguments pass as raw addresses that the caller keeps valid.
 */
using System;
using System.Runtime.InteropServices;
using MelvaRa.Tuple.Params;

namespace MelvaRa.Tuple
{
    /// <summary>
    /// Holds no state. The library loads on the first call into any member, and each entry point is
    /// looked up on its own first call. A missing library or an unmatched export therefore surfaces
    /// as DllNotFoundException or EntryPointNotFoundException at that first call, not when the
    /// class is loaded.
    /// </summary>
    internal unsafe class MvpTupleApi
    {
        /// <summary>
        /// The name has no extension, because runtime probing adds the platform's own, such as .dll
        /// on Windows. Every attribute in the class refers to this constant, so changing it
        /// retargets all imports at once.
        /// </summary>
        private const string dllName = "ZalveviaAlgorithm64";

        /// <summary>
        /// No EntryPoint is set here or on any other method, so each C# method name is the exported
        /// symbol looked up, and renaming a method breaks that lookup. CharSet.Auto only affects
        /// string or char arguments, and this signature has none.
        /// </summary>
        [DllImport(dllName,
            CallingConvention = CallingConvention.StdCall,
            CharSet = CharSet.Auto)]
        public static extern int mvpCreateEmptyTuple(ref MvpTupleInternal tuple);

        /// <summary>
        /// Passing by ref gives native code the address of the caller's struct, either pinned or
        /// copied in and back, so any changes it makes are visible after the call.
        /// </summary>
        [DllImport(dllName,
            CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpReleaseTuple(ref MvpTupleInternal tuple);

        /// <summary>
        /// The parameters are named input then output. Both have the same type, so a call site that
        /// swaps them still compiles.
        /// </summary>
        [DllImport(dllName,
            CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpTupleAbs(ref MvpTupleInternal intuple,
            ref MvpTupleInternal outtuple);

        /// <summary>
        /// Both sources come first and the destination last. All three have the same type, so the
        /// compiler cannot catch a misordered call.
        /// </summary>
        [DllImport(dllName,
            CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpTupleAdd(
            ref MvpTupleInternal tupleSrc1,
            ref MvpTupleInternal tupleSrc2,
            ref MvpTupleInternal tupleSum);

        [DllImport(dllName,
            CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpTupleCos(ref MvpTupleInternal tuple,
            ref MvpTupleInternal tCos);

        [DllImport(dllName,
            CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpTupleDeg(ref MvpTupleInternal tuple,
            ref MvpTupleInternal deg);

        [DllImport(dllName,
            CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpTupleLog(
            ref MvpTupleInternal tuple,
            ref MvpTupleInternal tupleLog);

        /// <summary>
        /// The F32, F64 and S32 variants differ only in the by-value type of constant: a 4-byte
        /// float, an 8-byte double or a 4-byte int. The length is passed as a plain int.
        /// </summary>
        [DllImport(dllName,
            CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpTupleGenConstF32(int length, float constant,
            ref MvpTupleInternal tuple);

        [DllImport(dllName,
            CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpTupleGenConstF64(int length, double constant,
            ref MvpTupleInternal tuple);

        [DllImport(dllName,
            CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpTupleGenConstS32(int length, int constant,
            ref MvpTupleInternal tuple);

        /// <summary>
        /// start, end and step all go by value in the suffix's type, so an S32 call with step 2
        /// passes integer 2, not 2.0.
        /// </summary>
        [DllImport(dllName,
            CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpTupleGenSequenceF32(float start, float end, float step,
            ref MvpTupleInternal tuple);

        /// <summary>
        /// Unlike its siblings, this import sets no CallingConvention, so it uses the platform
        /// default, which is stdcall on Windows.
        /// </summary>
        [DllImport(dllName)]
        public static extern int mvpTupleGenSequenceF64(double start, double end, double step,
            ref MvpTupleInternal tuple);

        [DllImport(dllName,
            CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpTupleGenSequenceS32(int start, int end, int step,
            ref MvpTupleInternal tuple);

        [DllImport(dllName,
            CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpTupleSort(
            ref MvpTupleInternal tupleSrc,
            ref MvpTupleInternal tupleDst);

        [DllImport(dllName,
            CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpTupleSortIndex(ref MvpTupleInternal tuple,
            ref MvpTupleInternal tIdx);

        /// <summary>
        /// The count comes back through the int by reference. Callers pass an initialized local
        /// that the native side overwrites.
        /// </summary>
        [DllImport(dllName, 
            CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpTupleLength(
            ref MvpTupleInternal tuple,
            ref int length);

        [DllImport(dllName,
            CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpTupleMax(
            ref MvpTupleInternal tupleSrc,
            ref MvpTupleInternal maxTuple);

        [DllImport(dllName,
            CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpTupleMean(
            ref MvpTupleInternal tupleSrc,
            ref MvpTupleInternal meanTuple);

        /// <summary>
        /// Median, max, mean, min and sum all share the source-then-result order of two tuple
        /// references.
        /// </summary>
        [DllImport(dllName,
            CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpTupleMedian(
            ref MvpTupleInternal tuple,
            ref MvpTupleInternal tMedian);

        [DllImport(dllName,
            CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpTupleMin(
            ref MvpTupleInternal tupleSrc,
            ref MvpTupleInternal minTuple);

        [DllImport(dllName,
            CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpTupleSum(
            ref MvpTupleInternal tupleSrc,
            ref MvpTupleInternal sumTuple);

        /// <summary>
        /// fileName is marshaled as an ANSI string using the system code page. Characters outside
        /// that code page may not survive the conversion, which can matter for paths outside ASCII.
        /// </summary>
        [DllImport(dllName,
            CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpReadTuple(string fileName, ref MvpTupleInternal tuple);

        [DllImport(dllName,
            CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpWriteTuple(ref MvpTupleInternal tuple, string fileName);

        /// <summary>
        /// pData is passed as a bare address: the marshaler neither copies nor pins the memory
        /// behind it. The caller must keep that memory fixed and alive, for example with GCHandle
        /// or fixed, until the call returns. The same holds for the F64 and S32 variants.
        /// </summary>
        [DllImport(dllName,
            CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpTupleGenFromArrayF32(int length, IntPtr pData,
            ref MvpTupleInternal tuple);

        [DllImport(dllName,
            CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpTupleGenFromArrayF64(int length, IntPtr pData,
            ref MvpTupleInternal tuple);

        [DllImport(dllName,
            CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpTupleGenFromArrayS32(int length, IntPtr pData,
            ref MvpTupleInternal tuple);

        /// <summary>
        /// The positions to remove are given as a tuple rather than an int. Multiple indices can
        /// therefore be passed in one call, built with the GenFromArray or GenConst functions.
        /// </summary>
        [DllImport(dllName,
            CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpTupleRemove(
            ref MvpTupleInternal tupleSrc,
            ref MvpTupleInternal idx,
            ref MvpTupleInternal tupleDst);
        
        /// <summary>
        /// This takes four references: source, indices, replacement values and destination, in that
        /// order.
        /// </summary>
        [DllImport(dllName,
            CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpTupleReplace(
            ref MvpTupleInternal tupleSrc,
            ref MvpTupleInternal idx,
            ref MvpTupleInternal tupleReplace,
            ref MvpTupleInternal tupleDst);

        [DllImport(dllName,
            CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpTupleFind(
            ref MvpTupleInternal tuple,
            ref MvpTupleInternal toFind,
            ref MvpTupleInternal idx);
        
        [DllImport(dllName,
            CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpTupleSelect(
            ref MvpTupleInternal tupleSrc,
            ref MvpTupleInternal idx,
            ref MvpTupleInternal tupleDst);

        /// <summary>
        /// A mask tuple goes where Select takes an index tuple, but the signatures are otherwise
        /// identical. Mixing up the two methods would still compile.
        /// </summary>
        [DllImport(dllName,
            CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpTupleSelectMask(
            ref MvpTupleInternal tupleSrc,
            ref MvpTupleInternal mask,
            ref MvpTupleInternal tupleDst);

        /// <summary>
        /// leftIdx and rightIdx are plain ints passed by value, unlike the tuple-typed indices of
        /// Select and Remove.
        /// </summary>
        [DllImport(dllName,
            CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpTupleSelectRange(ref MvpTupleInternal tuple, int leftIdx, int rightIdx,
            ref MvpTupleInternal tSelected);

        [DllImport(dllName,
            CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpTupleSelectRank(ref MvpTupleInternal tuple, int idx,
            ref MvpTupleInternal tSelected);

        [DllImport(dllName,
            CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpTupleMult(ref MvpTupleInternal tuple1, ref MvpTupleInternal tuple2,
            ref MvpTupleInternal tupleMult);

        [DllImport(dllName,
            CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpTupleRad(ref MvpTupleInternal tuple, ref MvpTupleInternal rad);

        [DllImport(dllName,
            CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpTupleSin(ref MvpTupleInternal tuple, ref MvpTupleInternal tSin);

        [DllImport(dllName,
            CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpTupleSqrt(ref MvpTupleInternal tuple, ref MvpTupleInternal sqrt);

        [DllImport(dllName,
            CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpTupleSub(
            ref MvpTupleInternal tuple1,
            ref MvpTupleInternal tuple2,
            ref MvpTupleInternal tupleSub);

        /// <summary>
        /// The element-wise comparisons share one shape: two operands then a result tuple. Only the
        /// exported name decides which comparison runs.
        /// </summary>
        [DllImport(dllName,
            CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpTupleGreaterElem(
            ref MvpTupleInternal tuple1,
            ref MvpTupleInternal tuple2,
            ref MvpTupleInternal greater);

        [DllImport(dllName,
            CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpTupleGreaterEqualElem(
            ref MvpTupleInternal tuple1,
            ref MvpTupleInternal tuple2,
            ref MvpTupleInternal greaterEq);

        [DllImport(dllName,
            CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpTupleLessElem(
            ref MvpTupleInternal tuple1,
            ref MvpTupleInternal tuple2,
            ref MvpTupleInternal less);

        [DllImport(dllName,
            CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpTupleLessEqualElem(
            ref MvpTupleInternal tuple1,
            ref MvpTupleInternal tuple2,
            ref MvpTupleInternal lessEq);

        /// <summary>
        /// These conversions fill a new output tuple through the second reference and leave the
        /// first argument as passed.
        /// </summary>
        [DllImport(dllName,
            CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpTupleDouble(
            ref MvpTupleInternal tuple,
            ref MvpTupleInternal tDouble);

        [DllImport(dllName,
            CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpTupleFloat(
            ref MvpTupleInternal tuple,
            ref MvpTupleInternal tFloat);

        /// <summary>
        /// The format argument goes as a temporary ANSI copy that exists only for the duration of
        /// the call.
        /// </summary>
        [DllImport(dllName,
            CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpTupleString(
            ref MvpTupleInternal tuple,
            string format,
            ref MvpTupleInternal tString);

        [DllImport(dllName,
            CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpTupleConcat(
            ref MvpTupleInternal tuple1,
            ref MvpTupleInternal tuple2,
            ref MvpTupleInternal concat);

        /// <summary>
        /// The constant string is copied to a temporary ANSI buffer that is freed when the call
        /// returns. Native code can read it during the call only.
        /// </summary>
        [DllImport(dllName,
            CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpTupleGenConstString(int length, string constant,
            ref MvpTupleInternal tuple);

        /// <summary>
        /// pStr is an IntPtr by reference, and IntPtr is blittable, so the native side receives the
        /// address of the caller's variable. Passing ref to the first element of an IntPtr[] thus
        /// exposes consecutive string pointers that the caller has already allocated.
        /// </summary>
        [DllImport(dllName,
            CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpTupleGenFromArrayString(int length, ref IntPtr pStr,
            ref MvpTupleInternal tuple);

        /// <summary>
        /// And, Or and Xor take two operands and a result, while Not takes one operand and a
        /// result.
        /// </summary>
        [DllImport(dllName,
            CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpTupleAnd(
            ref MvpTupleInternal tuple1,
            ref MvpTupleInternal tuple2,
            ref MvpTupleInternal tupleAnd);

        [DllImport(dllName,
            CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpTupleNot(
            ref MvpTupleInternal tuple,
            ref MvpTupleInternal tNot);

        [DllImport(dllName,
            CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpTupleOr(
            ref MvpTupleInternal tuple1,
            ref MvpTupleInternal tuple2,
            ref MvpTupleInternal tOr);

        [DllImport(dllName,
            CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpTupleXor(
            ref MvpTupleInternal tuple1,
            ref MvpTupleInternal tuple2,
            ref MvpTupleInternal tXor);

        /// <summary>
        /// str goes as a raw address, and nothing is marshaled back into a managed string. The
        /// caller allocates that buffer and reads its contents after the call.
        /// </summary>
        [DllImport(dllName,
            CallingConvention = CallingConvention.StdCall)]
        public static extern int mvpTupleSelectString(
            ref MvpTupleInternal tuple,
            int idx, IntPtr str);
    }
}
