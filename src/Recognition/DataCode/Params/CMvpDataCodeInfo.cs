namespace MelvaRa.Recognition.DataCode.Params {
    using System.Collections.Generic;
    using System.Runtime.InteropServices;
    using global::MelvaRa.Common.Params;

    /// <summary>
    /// Managed result for one decoded data code. The string and array fields are already converted,
    /// so the object stays valid after the native result is released.
    /// </summary>
    public class CMvpDatacodeInfo
    {
        public string data;                 //< 码值。data
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public CMvpPoint[] vertexPoints;    //< 码顶点，码的四个顶点序号依次为点1，点4，点2，点3
        public int quality;					//< 码质量。
        public EMvpDataCodeType type;		//< 码种类
        public double angle;				//< 码朝向角度。CCW direction angle from X-axis or Y-axis. 
        public MvpQeItemsDPM dpmQE;         //< DPM码质量标准检验项.contains quality information and applicable for DPM quality level.
        public MvpQeItemsISO15415 iso15415QE;       //< ISO码质量标准检验项.contains quality information and applicable for ISO15415 quality level.
        public MvpQeItemsSEMI semiQE;       //< SEMI码质量标准检验项.contains quality information and applicable for SEMI quality level.
        public int signPolarity;            //< 码相对于背景的极性，取值MvpDcSignPolarity.signal polarity.
        public int version;                 //< 码的版本，范围：1-40.
        public int signMirror;              //< 码是否镜像，取值MvpDcSignMirror. Mirror flag -  0:none / 1 : 1st mirror / 2 : 2nd mirror.
        public double edgeContrast;         //< PDF417码的边界对比度. Minimum Edge Contrast in PDF417 symbology.
        public double ppm;                  //< 码数据解码位置. the decoded location for matrix decoding in ppm.
    }

    /// <summary>
    /// Vericode result. It matches CMvpDatacodeInfo but has no type field and no quality item
    /// groups.
    /// </summary>
    public class CMvpVericodeInfo
    {
        public string data;                 //< 码值。data
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public CMvpPoint[] vertexPoints;    //< 码顶点，码的四个顶点序号依次为点1，点4，点2，点3
        public int quality;					//< 码质量。
        public double angle;				//< 码朝向角度。CCW direction angle from X-axis or Y-axis. 
        public int signPolarity;            //< 码相对于背景的极性，取值MvpDcSignPolarity.signal polarity.
        public int version;                 //< 码的版本，范围：1-40.
        public int signMirror;              //< 码是否镜像，取值MvpDcSignMirror. Mirror flag -  0:none / 1 : 1st mirror / 2 : 2nd mirror.
        public double edgeContrast;         //< PDF417码的边界对比度. Minimum Edge Contrast in PDF417 symbology.
        public double ppm;                  //< 码数据解码位置. the decoded location for matrix decoding in ppm.
    }

    /// <summary>
    /// The list stays null when nothing was decoded, unless the filling code assigns an empty list.
    /// </summary>
    public class CMvpDatacodeProcessResult {
        public List<CMvpDatacodeInfo> dataCodeInfos;
    }
    public class CMvpVericodeProcessResult
    {
        public List<CMvpVericodeInfo> veriCodeInfos;
    }
}
