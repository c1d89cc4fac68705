/*
 * Compression kinds are numbered from 10, so NumberStart is 17 and NumberEnd is 18.
 */
namespace SELROTEC.ACSystem.ACCommon.LegacyUtil.Backbone.MostExpress.SelrotecNet {
  internal enum CompressType {
    None = 10,
    Number,
    AnkSpace,
    SJisSpace,
    JisSpace,
    Space1,
    Kanji1,
    NumberStart,
    NumberEnd,
  }
}
