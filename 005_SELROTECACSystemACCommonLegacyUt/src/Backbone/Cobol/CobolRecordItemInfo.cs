/*
 * Describes one item of a COBOL record: its COBOL data type, its size as a figure, the matching C#
 * type and name, and its offset once CobolRecord.AddItem has placed it. The figure holds the
 * integer digits or character count before the decimal point and the decimal digits in the first
 * place after it, e.g. 7.2 for seven integer and two decimal digits. ByteLength derives the stored
 * size from type and figure on first use and caches it; for an Occurs item it is the children's
 * total times the repeat count.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace SELROTEC.ACSystem.ACCommon.LegacyUtil.Backbone.Cobol {
  /// <summary>
  /// CobolRecord情報
  /// </summary>
  public class CobolRecordItemInfo {
    private CobolDataType _cobolType;
    private decimal _figure;
    private Type _csharpType;
    private string _name;
    private FieldInfo _fieldInfo;
    private int _position;
    /// <summary>
    /// int.MinValue marks the length as not yet computed.
    /// </summary>
    private int _bytelength = int.MinValue;
    private List<CobolRecordItemInfo> _occursChilds = new List<CobolRecordItemInfo>();

    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="cblType">
    /// COBOLデータ型
    /// </param>
    /// <param name="figure">
    /// 整数部桁数と小数部桁数または文字数を桁表現したもの(fig#.#)
    /// </param>
    /// <param name="csharpType">
    /// C#の型
    /// </param>
    /// <param name="name">
    /// 項目名
    /// </param>
    public CobolRecordItemInfo(CobolDataType cblType, decimal figure, Type csharpType, string name) {
      _cobolType = cblType;
      _figure = figure;
      _csharpType = csharpType;
      _name = name;
    }

    /// <summary>
    /// COBOLデータ型
    /// </summary>
    public CobolDataType CobolType {
      get { return _cobolType; }
    }

    /// <summary>
    /// C#の型
    /// </summary>
    public Type CsharpType {
      get { return _csharpType; }
    }

    /// <summary>
    /// 項目名
    /// </summary>
    public string Name {
      get { return _name; }
    }

    /// <summary>
    /// 対応するフィールドのリフレクション情報
    /// </summary>
    public FieldInfo FieldInfo {
      get {
        return _fieldInfo;
      }
      set {
        _fieldInfo = value;
      }
    }

    /// <summary>
    /// 項目定義された整数部桁数あるいは文字数
    /// </summary>
    public int IntFigure {
      get { return (int)_figure; }
    }

    /// <summary>
    /// 項目定義された小数部桁数
    /// </summary>
    public int DecFigure {
      // Only the first decimal place counts, e.g. 5.25 gives 0.25 × 10 = 2.5, truncated to 2.
      get { return (int)((_figure - decimal.Truncate(_figure)) * 10); }
    }

    /// <summary>
    /// この項目の値のbyte長を取得(subclass含めた配列のリストの場合合計を返す)
    /// </summary>
    public int ByteLength {
      get {
        if (_bytelength == int.MinValue) {
          // Computed once; children added to OccursChilds after the first read are not reflected.
          _bytelength = CalcLength();
        }
        return _bytelength;
      }
    }

    /// <summary>
    /// デコードされたバイト配列の先頭からのオフセット
    /// </summary>
    public int Position {
      get {
        return _position;
      }
      set {
        _position = value;
      }
    }

    /// <summary>
    /// OCCURS付きリストのとき指定される子要素
    /// </summary>
    public List<CobolRecordItemInfo> OccursChilds {
      get {
        return _occursChilds;
      }
    }

    private int CalcLength() {
      int len = int.MinValue;
      switch (_cobolType) {
        case CobolDataType.SJisWChar: len = (int)_figure; break;
        case CobolDataType.AsciiChar: len = (int)_figure; break;
        case CobolDataType.Zone:
        // One byte per digit, e.g. figure 5.2 gives 7 bytes.
        case CobolDataType.UZone: len = IntFigure + DecFigure; break;
        case CobolDataType.Pack:
        // Two digits per byte with the total rounded up, e.g. figure 7.2 gives (7 + 2 + 2) / 2 = 5
        // bytes and 4.0 gives 3.
        case CobolDataType.UPack: int temp = IntFigure + DecFigure + 2; len = temp / 2; break;
        case CobolDataType.Binary:
        // Signedness is passed to CobolUtility.GetLengthComp along with the total digit count.
        case CobolDataType.LittleEndianBinary: len = CobolUtility.GetLengthComp(IntFigure + DecFigure, true); break;
        case CobolDataType.UBinary:
        case CobolDataType.ULittleEndianBinary: len = CobolUtility.GetLengthComp(IntFigure + DecFigure, false); break;
        case CobolDataType.Byte:
        case CobolDataType.Char: len = 1; break;
        // Bits are counted in whole bytes, rounded up, so 12 bits gives 2 bytes.
        case CobolDataType.Bit: len = (IntFigure + 7) / 8; break;
        case CobolDataType.Filler: len = (int)_figure; break;
        case CobolDataType.Occurs:
          len = 0;
          foreach (CobolRecordItemInfo child in OccursChilds) {
            // Children are measured with CalcLength directly, bypassing their cache, and the total
            // is multiplied by the repeat count, e.g. children of 3 and 4 bytes with figure 5 give
            // 35.
            len += child.CalcLength();
          }
          len = len * (int)_figure;
          break;
        // Any other type value throws, so every CobolDataType member that items use needs a case
        // here.
        default: throw new NotImplementedException("認識できないCOBOL型です");
      }
      return len;
    }
  }

}
