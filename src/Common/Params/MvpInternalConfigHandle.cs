/*
 * Holds static IntPtr fields, each paired with an Object field, one pair each for Barcode,
 * Datacode, Vericode, ShapeMatchTraining, ShapeMatchMatching, NccTraining, NccMatching and OCR.
 * Nothing in this class assigns them.
 */
using MelvaRa;
using System;

namespace MelvaRa.Common.Params
{
    internal class MvpInternalConfigHandle
    {
        /// <summary>
        /// Until assigned elsewhere, each IntPtr is IntPtr.Zero and each Object is null, the C#
        /// defaults for static fields.
        /// </summary>
        public static IntPtr CMvpBarcodeGetConfighandle;
        public static Object CMvpBarcodeGetConfiglockObject;
        public static IntPtr CMvpDatacodeGetConfighandle;
        public static Object CMvpDatacodeGetConfiglockObject;
        public static IntPtr CMvpVericodeGetConfighandle;
        public static Object CMvpVericodeGetConfiglockObject;
        public static IntPtr CMvpShapeMatchTrainingGetConfighandle;
        public static Object CMvpShapeMatchTrainingGetConfiglockObject;
        public static IntPtr CMvpShapeMatchMatchingGetConfighandle;
        public static Object CMvpShapeMatchMatchingGetConfiglockObject;
        public static IntPtr CMvpNccTrainingGetConfighandle;
        public static Object CMvpNccTrainingGetConfiglockObject;
        public static IntPtr CMvpNccMatchingGetConfighandle;
        public static Object CMvpNccMatchingGetConfiglockObject;
        public static IntPtr CMvpOCRGetConfighandle;
        public static Object CMvpOCRGetConfiglockObject;
    }
}
