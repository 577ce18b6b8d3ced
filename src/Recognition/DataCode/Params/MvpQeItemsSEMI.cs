using MelvaRa.Common.Params;

namespace MelvaRa.Recognition.DataCode.Params
{
    /// <summary>
    /// SEMI T10 quality grades of a data code (items of MVP_DC_QE_ITEM_SEMI_*).
    /// </summary>
    public struct MvpQeItemsSEMI
    {
        /// <summary>
        /// Field order is the native layout read through semiQE; it has twelve items, unlike the
        /// thirteen of DPM and ISO15415.
        /// </summary>
        public MvpQeItem total;             //< 整体质量
        public MvpQeItem sc;                //< Symbol contrast
        public MvpQeItem snr;               //< Dark/light module reflectance and SNR
        public MvpQeItem hmg;               //< Horizontal modulation and grid non-uniformity
        public MvpQeItem fpd;               //< Fixed pattern damage and decodability
        public MvpQeItem vmg;               //< Vertical modulation and grid non-uniformity
        public MvpQeItem dmcw;              //< Dual DM cells width deviation
        public MvpQeItem dmch;              //< Dual DM cells height deviation
        public MvpQeItem cd;                //< Cell dimensions
        public MvpQeItem uec;               //< Unused error correction
        public MvpQeItem hmm;               //< Horizontal modulation mismatch
        public MvpQeItem vmm;               //< Vertical modulation mismatch
    }
}
