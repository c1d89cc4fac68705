/*
 * Exception for failures converting between data classes and COBOL byte arrays, carrying the C#
 * field name and the enclosing COBOL field name of the failing item. The two names are written by
 * GetObjectData and read back by the serialization constructor under the same string keys, so both
 * sides must keep those keys in step.
 */
using System;
using System.Runtime.Serialization;

namespace SELROTEC.ACSystem.ACCommon.LegacyUtil.Backbone.Cobol {

  /// <summary>
  /// データクラス←→COBOLバイト配列間の変換例外クラス
  /// </summary>
  [Serializable]
  public class CobolDataException : Exception {

    /// <summary>
    /// コンストラクタ
    /// </summary>
    public CobolDataException() {
    }

    /// <summary>
    /// コンストラクタ
    /// </summary>
    public CobolDataException(string message)
      : base(message) {
    }

    /// <summary>
    /// コンストラクタ
    /// </summary>
    public CobolDataException(string message, Exception innerException)
      : base(message, innerException) {
    }

    /// <summary>
    /// デシリアライザ
    /// </summary>
    protected CobolDataException(SerializationInfo info, StreamingContext context)
      : base(info, context) {
      CSahrpFieldName = info.GetString("CSahrpFieldName");
      CobolFieldName = info.GetString("CobolFieldName");
    }

    /// <summary>
    /// C#の例外が出た項目のフィールド名
    /// </summary>
    public String CSahrpFieldName { get; set; }

    /// <summary>
    /// C#の例外が出たときに囲んでいたCOBOLの項目のフィールド名
    /// </summary>
    public String CobolFieldName { get; set; }

    /// <summary>
    ///シリアライズ
    /// </summary>
    public override void GetObjectData(SerializationInfo info, StreamingContext context) {
      // The base data is written first so the message and inner exception travel along with the
      // two names.
      base.GetObjectData(info, context);
      info.AddValue("CSahrpFieldName", CSahrpFieldName);
      info.AddValue("CobolFieldName", CobolFieldName);
    }

  }

}
