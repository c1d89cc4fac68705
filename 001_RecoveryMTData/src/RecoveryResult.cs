namespace RecoveryMTData
{
  /// <summary>
  /// 会社ごとの復旧処理結果
  /// </summary>
  public enum RecoveryResult
  {
    /// <summary>
    /// 復旧完了（削除できなかった取引データなし）
    /// </summary>
    Success,
    /// <summary>
    /// 復旧失敗（削除できなかった取引データあり、または例外発生）
    /// </summary>
    Fail,
    /// <summary>
    /// 復旧対象外（銀行信販データ受信機能を使用していない）
    /// </summary>
    Exclusion,
  }
}
