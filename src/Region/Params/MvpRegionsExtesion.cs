/*
 * Builds an MvpRegionStruct from an MvpRegions object, carrying over its region count, raw data
 * pointer and reserved value.
 */
namespace MelvaRa.Region.Params {
    public static class MvpRegionsExtesion {
        public static MvpRegionStruct GetRegionStruct(this MvpRegions regions) {
            return new MvpRegionStruct {
                nRegions = regions.nRegions,
                pRegions = regions.RawDataPtr,
                reserved = regions.reserved
            };
        }
    }
}
