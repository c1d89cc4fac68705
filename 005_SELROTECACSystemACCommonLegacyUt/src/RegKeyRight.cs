using System;

namespace SELROTEC.ACSystem.ACCommon.LegacyUtil
{
  /// <summary>
  /// レジストリキーのアクセス権
  /// </summary>
  [Flags]
  internal enum RegKeyRight : int
  {
    /// <summary>
    /// 読み取り(KEY_READと同じ)
    /// </summary>
    KEY_EXECUTE = 0x20019,
    /// <summary>
    /// 64ビットのレジストリビューにアクセスする
    /// </summary>
    KEY_WOW64_64KEY = 0x0100,
  }
}
