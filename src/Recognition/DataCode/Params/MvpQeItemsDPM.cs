using MelvaRa.Common.Params;

namespace MelvaRa.Recognition.DataCode.Params
{
    /// <summary>
    /// DPM quality grades of a data code (items of MVP_DC_QE_ITEM_DPM_*).
    /// </summary>
    public struct MvpQeItemsDPM
    {
        /// <summary>
        /// Field order is the native layout read through dpmQE; adding, removing or reordering a
        /// field shifts every grade after it.
        /// </summary>
        public MvpQeItem total;             //< 整体质量
        public MvpQeItem cc;                //< Cell contrast
        public MvpQeItem cm;                //< Cell modulation
        public MvpQeItem rm;                //< Reflection margin
        public MvpQeItem fpd;               //< Fixed pattern damage
        public MvpQeItem an;                //< Axial non-uniformity
        public MvpQeItem gn;                //< Grid non-uniformity
        public MvpQeItem pgh;               //< Print growth horizontal
        public MvpQeItem pgv;               //< Print growth vertical
        public MvpQeItem uec;               //< Unused error correction
        public MvpQeItem dec;               //< Data encoding conformity
        public MvpQeItem fid;               //< Finder and timing pattern integrity
        public MvpQeItem vid;               //< Unused version information
    }
}
