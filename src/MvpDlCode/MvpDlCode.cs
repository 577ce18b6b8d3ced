/*
 * Holds decoded code results for managed callers: a list of entries carrying type, polarity, ppm,
 * angle, text, four vertex points, and three quality structs next to a qualityType value.
 */
using MelvaRa.Common;
using MelvaRa.Common.Params;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace MelvaRa.MvpDlCode
{
    public class CMvpDlCodeInfo
    {
        public string type;
        public EMvpDlCodePolar polar;
        public double ppm;
        public double angle;
        public string content;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public CMvpPoint[] vertexPoints;
        public EMvpDlCodeQualityType qualityType;
        public MvpCodeQuality15416 _15416;
        public MvpCodeQuality15415 _15415;
        public MvpCodeQuality29158 _29158;
    };
    public class CMvpDlCodeProcessResult
    {
        public List<CMvpDlCodeInfo> codeInfos;
    }
}
