namespace MelvaRa.Recognition.DataCode.Params {
    using global::System;
    using global::System.Runtime.InteropServices;
    using global::MelvaRa.Common;
    using global::MelvaRa.Common.Params;

    /// <summary>
    /// Constant table mirroring the native header values. The fields are instance fields rather
    /// than const, so an instance is needed to read them, and a caller could change them.
    /// </summary>
    public class MvpDataCodeBL
    {
        /// <summary>
        /// These limits are not enforced anywhere in the code shown; they only mirror the native
        /// capacity values.
        /// </summary>
        public int MVP_DC_MAX_CODE = 100;
        public int MVP_DC_MAX_CODE_DATA = 4000;
        public int MVP_MAX_SCAN_LINES = 1000;
        public int MVP_MAX_TRAIN_IMGS = 10;
        // Code type
        public int MVP_DM = 0x00000001;
        public int MVP_QR = 0x00000002;
        public int MVP_VC = 0x00000004;
        public int MVP_MQR = 0x00000008;
        public int MVP_PDF417 = 0x00000010;
        public int MVP_QR_M1 = 0x00000020;
        // Signal polarity
        public int MVP_DC_POLAR_ANY = 0x0000;
        public int MVP_DC_POLAR_DARK_ON_LIGHT = 0x0001;
        public int MVP_DC_POLAR_LIGHT_ON_DARK = 0x0002;
        // Mirror Status
        public int MVP_DC_MIRROR_ANY = 0x0000;
        public int MVP_DC_MIRROR_NO = 0x0001;
        public int MVP_DC_MIRROR_YES = 0x0002;
        /**
        * \defgroup MvpDcModuleStyle Module style definition
        * @{
        */
        public int MVP_STANDARD = 0x00000001;		///< 标准代码 Standard version
        public int MVP_DOTMATRIX = 0x00000002;		///< Dot matrix style
        public int MVP_CONTOUR = 0x00000004;		///< contour device marks by connecting dots
                                                    /** @} */
        /**
        * \defgroup MvpQEC Quality enable/disable definition
        * @{
        */
        public int MVP_DC_QE_TYPE_DISABLE = 0x0000;					///< Quality disable
        public int MVP_DC_QE_TYPE_DPM = 0x0001;						///< DPM quality class
        public int MVP_DC_QE_TYPE_ISO15415 = 0x0002;					///< DataMatrix:ISO/IEC 15415 , QR code:ISO/IEC 15415, PDF417:No ISO/IEC 15415
        public int MVP_DC_QE_TYPE_SEMI = 0x0004;						///< SEMI quality class
        /** @} */
        /**
        * \defgroup MvpQECdpmQEItem DPM quality item definition
        * @{
        */
        public int MVP_DC_QE_ITEM_DPM_CC = 0x0001;					///< Cell contrast
        public int MVP_DC_QE_ITEM_DPM_CM = 0x0002;					///< Cell modulation
        public int MVP_DC_QE_ITEM_DPM_RM = 0x0004;					///< Reflection margin
        public int MVP_DC_QE_ITEM_DPM_FPD = 0x0008;					///< Fixed pattern damage
        public int MVP_DC_QE_ITEM_DPM_AN = 0x0010;					///< Axial non-uniformity
        public int MVP_DC_QE_ITEM_DPM_GN = 0x0020;					///< Grid non-uniformity
        public int MVP_DC_QE_ITEM_DPM_PGH = 0x0040;					///< Print Growth - Horizontal
        public int MVP_DC_QE_ITEM_DPM_PGV = 0x0080;					///< Print Growth - Vertical
        public int MVP_DC_QE_ITEM_DPM_UEC = 0x0100;					///< Unused error correction
        public int MVP_DC_QE_ITEM_DPM_DEC = 0x0200;					///< Data encoding conformity
        public int MVP_DC_QE_ITEM_DPM_FID = 0x0400;					///< (QR code only) Finder and timing pattern integrity
        public int MVP_DC_QE_ITEM_DPM_VID = 0x0800;					///< (QR code only) Unused version information
        /** @} */
        /**
        * \defgroup MvpQEC15415 Quality enable/disable definition
        * @{
        */
        public int MVP_DC_QE_ITEM_ISO15415_SC = 0x0001;				///< CRD: Symbol contrast     QR: Not applicable     PDF417:Not ISO/IEC
        public int MVP_DC_QE_ITEM_ISO15415_MOD = 0x0002;				///< CRD: Modulation          QR: Not applicable     PDF417:Not ISO/IEC
        public int MVP_DC_QE_ITEM_ISO15415_RM = 0x0004;				///< CRD: Reflection margin   QR: Reference decode   PDF417:Decodability
        public int MVP_DC_QE_ITEM_ISO15415_FPD = 0x0008;				///< CRD: Fixed pattern darmage  QR: Fixed pattern darmage  PDF417:Minimum bar width
        public int MVP_DC_QE_ITEM_ISO15415_AN = 0x0010;				///< CRD: Axial non-uniformity   QR: Axial non-uniformity   PDF417:Minimum edge contrast
        public int MVP_DC_QE_ITEM_ISO15415_GN = 0x0020;				///< CRD: Grid non-uniformity    QR: Grid non-uniformity    PDF417:Decode performance
        public int MVP_DC_QE_ITEM_ISO15415_PGH = 0x0040;				///< CRD: Print Growth - Horizontal  QR: Not applicable  PDF417:Not ISO/IEC
        public int MVP_DC_QE_ITEM_ISO15415_PGV = 0x0080;				///< CRD: Print Growth - Vertical    QR: Not applicable  PDF417:Not ISO/IEC
        public int MVP_DC_QE_ITEM_ISO15415_UEC = 0x0100;				///< CRD: Unused error correction    QR: Unused error correction   PDF417:Unused error correction
        public int MVP_DC_QE_ITEM_ISO15415_DEC = 0x0200;				///< CRD: Not applicable    QR: Data encoding   PDF417:Not applicable
        public int MVP_DC_QE_ITEM_ISO15415_FID = 0x0400;				///< CRD: Not applicable    QR: Finder and timing reference   PDF417:Not ISO/IEC
        public int MVP_DC_QE_ITEM_ISO15415_VID = 0x0800;				///< CRD: Not applicable    QR: Format or Version information  PDF417:Not ISO/IEC
                                                                    /** @} */
                                                                    /**
                                                                    * \defgroup MvpQECSEMI Quality enable/disable definition
                                                                    * @{
                                                                    */
        public int MVP_DC_QE_ITEM_SEMI_SC = 0x0001;					///< Symbol contrast
        public int MVP_DC_QE_ITEM_SEMI_SNR = 0x0002;					///< Dark/light module reflectance and SNR
        public int MVP_DC_QE_ITEM_SEMI_HMG = 0x0004;					///< Horizontal modulation and grid non-uniformity
        public int MVP_DC_QE_ITEM_SEMI_FPD = 0x0008;					///< Fixed pattern damage and decodability
        public int MVP_DC_QE_ITEM_SEMI_VMG = 0x0010;					///< Vertical modulation and grid non-uniformity
        public int MVP_DC_QE_ITEM_SEMI_DMCW = 0x0020;					///< Dual DM cells width deviation
        public int MVP_DC_QE_ITEM_SEMI_DMCH = 0x0040;					///< Dual DM cells height deviation
        public int MVP_DC_QE_ITEM_SEMI_CD = 0x0080;					///< Cell dimensions
        public int MVP_DC_QE_ITEM_SEMI_UEC = 0x0100;					///< Unused error correction
        public int MVP_DC_QE_ITEM_SEMI_HMM = 0x0200;					///< Horizontal modulation mismatch
        public int MVP_DC_QE_ITEM_SEMI_VMM = 0x0400;					///< Vertical modulation mismatch
                                                                    /** @} */
                                                                    /**
        * \defgroup MvpDcEncoding Encoding format definition
        * @{
        **/
        public int MVP_DC_ENCODING_FORMAT_UTF8 = 0;     ///< UTF8
        public int MVP_DC_ENCODING_FORMAT_GBK = 1;      ///<GBK
        /** @} */
    }
}
