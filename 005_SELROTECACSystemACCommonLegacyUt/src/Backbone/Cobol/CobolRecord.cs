/*
 * Describes a fixed-length COBOL record as an ordered list of items over one byte buffer. Each
 * AddItem call places its item directly after the previous ones by setting its Position, so items
 * must be added in record order, and the Fill methods then overwrite an item's bytes by looking it
 * up by name. The buffer size comes from the constructor or SetLength and is separate from Length,
 * which is the running sum of the items' byte lengths.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace SELROTEC.ACSystem.ACCommon.LegacyUtil.Backbone.Cobol {
  /// <summary>
  /// レコード定義
  /// </summary>
  /// <remarks>
  /// CobolRecordFactoryによって作られた後AddItem追加していく。
  /// </remarks>
  public class CobolRecord : ICloneable, IEnumerable<CobolRecordItemInfo> {
    private List<CobolRecordItemInfo> _items = new List<CobolRecordItemInfo>();
    private int _length;
    private byte[] _record;

    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="length">レコードの長さ</param>
    public CobolRecord(int length) {
      // A length of 0 turns off the overflow check in AddItem.
      _record = new byte[length];
    }

    /// <summary>
    /// レコードの長さを上書き
    /// </summary>
    public void SetLength(int length) {
      // Replaces the buffer with a new zeroed one, discarding its contents; items and their
      // positions are kept.
      _record = new byte[length];
    }

    /// <summary>
    /// フィールドを追加
    /// </summary>
    public void AddItem(CobolRecordItemInfo info) {
      _items.Add(info);
      info.Position = _length;
      _length += info.ByteLength;
      // The item has already been added and Length advanced when this throws; e.g. a 10-byte
      // buffer holding items of 4 and 4 bytes accepts a third item of 2 but throws on one of 3.
      if (_record.Length != 0 && _length > _record.Length) {
        throw new InvalidOperationException("これ以上追加できません");
      }
    }

    /// <summary>
    /// レコードの長さを取得
    /// </summary>
    public int Length {
      get { return _length; }
    }

    /// <summary>
    /// アイテム個数を取得
    /// </summary>
    public int ItemCount {
      get { return _items.Count; }
    }

    /// <summary>
    /// バッファを取得
    /// </summary>
    public byte[] Bytes {
      // Returns the buffer itself, so writes by the caller change the record.
      get { return _record; }
    }

    /// <summary>
    /// バッファにコピー
    /// </summary>
    public void SetBytes(byte[] value) {
      // Copies Length bytes, so both the source and the buffer must be at least that long.
      Array.Copy(value, _record, _length);
    }

    /// <summary>
    /// 指定された名前の項目の情報を取得
    /// </summary>
    private CobolRecordItemInfo GetRecordItemInfo(string name) {
      foreach (var info in _items) {
        if (info.Name == name) {
          return info;
        }
      }
      // An unknown name gives null, and the Fill methods then fail with NullReferenceException in
      // FillInternal.
      return null;
    }

    private void FillInternal(CobolRecordItemInfo recinfo, byte data) {
      byte[] buf = this.Bytes;
      // Covers bytes Position through Position + ByteLength - 1, e.g. an item at 4 with 3 bytes
      // fills 4, 5 and 6.
      for (int i = recinfo.Position; i < recinfo.Position + recinfo.ByteLength; i++) {
        buf[i] = data;
      }
    }

    /// <summary>
    /// 指定された名前の項目をLOW-VALUEで上書き
    /// </summary>
    public void FillLowValue(string name) {
      CobolRecordItemInfo recinfo = GetRecordItemInfo(name);
      FillInternal(recinfo, 0x00);
    }

    /// <summary>
    /// 指定された名前の項目をHIGH-VALUEで上書き
    /// </summary>
    public void FillHighValue(string name) {
      CobolRecordItemInfo recinfo = GetRecordItemInfo(name);
      FillInternal(recinfo, 0xFF);
    }

    /// <summary>
    /// 指定された名前の項目をSPACEで上書き
    /// </summary>
    public void FillSpace(string name) {
      CobolRecordItemInfo recinfo = GetRecordItemInfo(name);
      FillInternal(recinfo, 0x40);
    }

    /// <summary>
    /// 指定された名前の項目をビットパターンで上書き
    /// </summary>
    public void FillByte(string name, byte filldata) {
      CobolRecordItemInfo recinfo = GetRecordItemInfo(name);
      FillInternal(recinfo, filldata);
    }

    #region ICloneable メンバ

    object ICloneable.Clone() {
      return Clone();
    }

    /// <summary>
    /// クローンを作成
    /// </summary>
    public CobolRecord Clone() {
      // Reuses the same item objects; AddItem reassigns each Position, which comes out unchanged
      // because the order is kept.
      CobolRecord record = new CobolRecord(_record.Length);
      foreach (CobolRecordItemInfo item in this) {
        record.AddItem(item);
      }
      // Only the first Length bytes are copied; any buffer bytes past them stay zero in the clone.
      record.SetBytes(this.Bytes);

      return record;
    }

    #endregion

    #region IEnumerable<CobolRecordItemInfo> メンバ

    /// <summary>
    /// 項目一覧を取得
    /// </summary>
    public IEnumerator<CobolRecordItemInfo> GetEnumerator() {
      foreach (CobolRecordItemInfo info in _items) {
        yield return info;
      }
    }

    #endregion

    #region IEnumerable メンバ

    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
      return this.GetEnumerator();
    }

    #endregion

  }

}
