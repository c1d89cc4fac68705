namespace SELROTEC.ACSystem.ACCommon.LegacyUtil.Backbone.Cobol {
  /// <summary>
  /// COBOLデータ型
  /// </summary>
  public enum CobolDataType {
    /// <summary>
    /// 日本語項目(PIC N、Shift-JIS)
    /// </summary>
    SJisWChar,
    /// <summary>
    /// 英数字項目(PIC X)
    /// </summary>
    AsciiChar,
    /// <summary>
    /// 符号付き外部10進数(ゾーン)
    /// </summary>
    Zone,
    /// <summary>
    /// 符号なし外部10進数(ゾーン)
    /// </summary>
    UZone,
    /// <summary>
    /// 符号付き内部10進数(パック)
    /// </summary>
    Pack,
    /// <summary>
    /// 符号なし内部10進数(パック)
    /// </summary>
    UPack,
    /// <summary>
    /// 符号付き2進数(COMP、ビッグエンディアン)
    /// </summary>
    Binary,
    /// <summary>
    /// 符号付き2進数(COMP-5、リトルエンディアン)
    /// </summary>
    LittleEndianBinary,
    /// <summary>
    /// 符号なし2進数(COMP、ビッグエンディアン)
    /// </summary>
    UBinary,
    /// <summary>
    /// 符号なし2進数(COMP-5、リトルエンディアン)
    /// </summary>
    ULittleEndianBinary,
    /// <summary>
    /// 1バイトの数値
    /// </summary>
    Byte,
    /// <summary>
    /// 1バイトの文字
    /// </summary>
    Char,
    /// <summary>
    /// ビット列
    /// </summary>
    Bit,
    /// <summary>
    /// FILLER(未使用領域)
    /// </summary>
    Filler,
    /// <summary>
    /// OCCURS(繰り返し項目)
    /// </summary>
    Occurs,
  }
}
