using System;

namespace RecoveryMTData
{
  /// <summary>
  /// データベース更新・削除時の例外クラスです
  /// </summary>
  public class RecoveryMTDataException : Exception
  {
    #region コンストラクタ

    /// <summary>
    /// コンストラクタ
    /// </summary>
    public RecoveryMTDataException()
    {
    }

    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="message">例外メッセージ</param>
    public RecoveryMTDataException(string message)
      : base(message)
    {
    }

    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="message">例外メッセージ</param>
    /// <param name="innerException">内部例外</param>
    public RecoveryMTDataException(string message, Exception innerException)
      : base(message, innerException)
    {
    }

    #endregion コンストラクタ
  }
}
