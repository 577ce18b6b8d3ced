/*
 * Declares the native stitching entry points, all using StdCall. A create call returns a handle
 * through ref, and a release call takes that handle by ref. The action calls take the handle by
 * value. Result arrays are written into unmanaged buffers that the caller passes in, and counts
 * come back through ref ints.
 */
using MelvaRa.Common.Params;
using MelvaRa.MvpStitch.Params;
using System;
using System.Runtime.InteropServices;
using MelvaRa.Common;

namespace MvpStitch
{
    /// <summary>
    /// StdCall entry points in ZalveviaDI. The parameter structs are passed by value.
    /// </summary>
    class MvpStitchApi
    {
        const string dllName = "ZalveviaDI";

        /// <summary>
        /// resBoxesNum returns how many boxes were written into resBoxes.
        /// </summary>
        [DllImport(dllName, EntryPoint = "mvpMTStitchAlgActionEx", CallingConvention = CallingConvention.StdCall)]
        public extern static int mvpMTStitchAlgActionEx(IntPtr pHandle, Params.MvpStitchRoi pparam, IntPtr img_input_vec, int inputImgNum, ref MvpImageStruct out_image, int mobile_num, IntPtr resBoxes, ref int resBoxesNum);


        [DllImport(dllName, EntryPoint = "mvpMTStitchRelease", CallingConvention = CallingConvention.StdCall)]
        public extern static int mvpMTStitchRelease(ref IntPtr pHandle);


        /// <summary>
        /// On success pHandle receives the native handle that every other call here expects.
        /// </summary>
        [DllImport(dllName, EntryPoint = "mvpMTStitchCreate", CallingConvention = CallingConvention.StdCall)]
        public extern static int mvpMTStitchCreate(ref IntPtr pHandle, Params.MvpStitchparam param);


        [DllImport(dllName, EntryPoint = "mvpMTStitchAlgActionInspectGetGrayInfo", CallingConvention = CallingConvention.StdCall)]
        public extern static int mvpMTStitchAlgActionInspectGetGrayInfo(IntPtr pHandle, ref IntPtr param);

        /// <summary>
        /// Here resBoxesNum is an input, the box count from an earlier stitch. resInspectsNum
        /// returns how many inspections were written into resInspects.
        /// </summary>
        [DllImport(dllName, EntryPoint = "mvpMTStitchAlgActionInspectBlock", CallingConvention = CallingConvention.StdCall)]
        public extern static int mvpMTStitchAlgActionInspectBlock(IntPtr pHandle, MvpMTStitchBlockParamT paramT, ref MvpImageStruct in_image, IntPtr resBoxes, int resBoxesNum, IntPtr resInspects, ref int resInspectsNum);


    }
}
