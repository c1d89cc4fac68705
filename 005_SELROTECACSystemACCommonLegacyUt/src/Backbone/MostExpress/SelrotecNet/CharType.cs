/*
 * Character kinds are numbered from 10, so Number is 11 and Kanji2 is 17.
 */
namespace SELROTEC.ACSystem.ACCommon.LegacyUtil.Backbone.MostExpress.SelrotecNet {
  internal enum CharType {
    None = 10,
    Number,
    AnkSpace,
    SJisSpace,
    JisSpace,
    Space1,
    Kanji1,
    Kanji2,
  }
}
