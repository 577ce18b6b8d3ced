/*
 * Declares P/Invoke entry points into one native library, exposing a handle-based calibration API.
 * mvpCalibCreate fills a handle from the image width and height. That handle is passed by value to
 * the config, corner extraction, homography, point transform, file, rectify-map and remap calls,
 * and mvpCalibRelease takes it back by reference. Corners flow from mvpCalibExtractCorners into
 * mvpCalibCalcHomography through a shared MvpCalibCorners struct. The robot position calls and
 * mvpCalibGenPlate take no handle. Every call returns an int status for the caller to check.
 */
using System;
using System.Runtime.InteropServices;
using MelvaRa.Calibration.CalibrationCommon.Params;
using MelvaRa.Common.Params;

namespace MelvaRa.Calibration.CalibrationCommon
{
    /// <summary>
    /// With no access modifier the class is internal, so only code in this assembly can reach these
    /// raw native calls.
    /// </summary>
    class CalibrationApi
    {
        /// <summary>
        /// The runtime's native loader resolves this name and adds the platform file extension, so
        /// the library must be on the search path at the first call.
        /// </summary>
        private const string dllName = "ZalveviaAlgorithm64";
        /// <summary>
        /// This holds the same name as dllName, so the robot entry points load from the same
        /// library; changing only one of the two splits them across two files.
        /// </summary>
        private const string dllName_Robot = "ZalveviaAlgorithm64";

        //mvpCalibCreate
        [DllImport(dllName, EntryPoint = "mvpCalibCreate")]
        public static extern int mvpCalibCreate(ref IntPtr handle, ref MvpCalibChannelParam param);

        //mvpCalibRelease
        [DllImport(dllName, EntryPoint = "mvpCalibRelease")]
        public static extern int mvpCalibRelease(ref IntPtr handle);

        //mvpCalibGetConfig
        [DllImport(dllName, EntryPoint = "mvpCalibGetConfig")]
        public static extern int mvpCalibGetConfig(IntPtr handle, ref MvpCalibConfigParam param);

        //mvpCalibSetConfig
        [DllImport(dllName, EntryPoint = "mvpCalibSetConfig")]
        public static extern int mvpCalibSetConfig(IntPtr handle, ref MvpCalibConfigParam param);

        //mvpCalibExtractCorners
        [DllImport(dllName, EntryPoint = "mvpCalibExtractCorners")]
        public static extern int mvpCalibExtractCorners(IntPtr handle, ref MvpCalibProcessParam param,
            ref MvpCalibCorners corners);

        //mvpCalibCalcHomography
        [DllImport(dllName, EntryPoint = "mvpCalibCalcHomography")]
        public static extern int mvpCalibCalcHomography(IntPtr handle, ref MvpCalibCorners corners,
            ref internalMvpCalibHomResult result);

        //mvpCalibTransPoint
        [DllImport(dllName, EntryPoint = "mvpCalibTransPoint")]
        public static extern int mvpCalibTransPoint(IntPtr handle, int npt, IntPtr ptIn, IntPtr ptOut,
            MvpCalibTransType flag, double worldZ);

        //mvpCalibWriteCamPar
        [DllImport(dllName, EntryPoint = "mvpCalibWriteCamPar")]
        public static extern int mvpCalibWriteCamPar(IntPtr handle, string fileName);

        //mvpCalibReadCamPar
        [DllImport(dllName, EntryPoint = "mvpCalibReadCamPar")]
        public static extern int mvpCalibReadCamPar(IntPtr handle, string fileName);

        //mvpCalibInitRectifyMap
        [DllImport(dllName, EntryPoint = "mvpCalibInitRectifyMap")]
        public static extern int mvpCalibInitRectifyMap(IntPtr handle, ref MvpCalibUndistortParam param);

        //fnMvpRobotPositionCal
        [DllImport(dllName_Robot, EntryPoint = "fnMvpRobotPositionCal")]
        public static extern int fnMvpRobotPositionCal(IntPtr inModelPos, IntPtr inTeachPos, IntPtr inRunPos, int type,
            ref MvpPos2D64f outDesPos);

        //fnMvpRobotAngleInvert
        [DllImport(dllName_Robot, EntryPoint = "fnMvpRobotAngleInvert")]
        public static extern int fnMvpRobotAngleInvert(bool bInvert);

        //mvpCalibRemap
        [DllImport(dllName, EntryPoint = "mvpCalibRemap")]
        public static extern int mvpCalibRemap(IntPtr handle, ref MvpImageStruct imgSrc, ref IntPtr imgDst);

        //mvpCalibGenPlate
        [DllImport(dllName, EntryPoint = "mvpCalibGenPlate")]
        public static extern int mvpCalibGenPlate(int type, IntPtr param, string filename);
    }
}
