using MelvaRa.Common.Params;

namespace MelvaRa.Recognition.BarCode.Params
{
    /// <summary>
    /// ISO/IEC 15416 grades of a linear code; read from MvpBcCodeInfo.iso15416QE.
    /// </summary>
    public struct MvpQeItemsISO15416
    {
        /// <summary>
        /// Field order is the native layout read through iso15416QE; reordering misreads every
        /// later grade.
        /// </summary>
        public MvpQeItem total;             //< 整体质量
        public MvpQeItem dec;               //< 条码译码
        public MvpQeItem sc;                //< 符号对比度
        public MvpQeItem dcd;               //< 可译码度
        public MvpQeItem mine;              //< 最小边缘对比度
        public MvpQeItem mod;               //< 调制比
        public MvpQeItem minr;              //< 最小反射率
        public MvpQeItem def;               //< 缺陷
        public MvpQeItem edge;              //< 起止符
        public MvpQeItem qz;                //< 静区
    }
}
