using MelvaRa.Common.Params;

namespace MelvaRa.Recognition.DataCode.Params
{
    /// <summary>
    /// ISO/IEC 15415 quality grades of a data code (items of MVP_DC_QE_ITEM_ISO15415_*).
    /// </summary>
    public struct MvpQeItemsISO15415
    {
        /// <summary>
        /// Field order is the native layout read through iso15415QE; any change in order or count
        /// misplaces all following grades.
        /// </summary>
        public MvpQeItem total;             //< 整体质量
        public MvpQeItem sc;                //< Symbol contrast
        public MvpQeItem mod;               //< Modulation
        public MvpQeItem rm;                //< Reflection margin
        public MvpQeItem fpd;               //< Fixed pattern damage
        public MvpQeItem an;                //< Axial non-uniformity
        public MvpQeItem gn;                //< Grid non-uniformity
        public MvpQeItem pgh;               //< Print growth horizontal
        public MvpQeItem pgv;               //< Print growth vertical
        public MvpQeItem uec;               //< Unused error correction
        public MvpQeItem dec;               //< Data encoding
        public MvpQeItem fid;               //< Finder and timing reference
        public MvpQeItem vid;               //< Format or version information
    }
}
