namespace RecoveryMTData
{
  /// <summary>
  /// 計上ソフトの会社（関与先）情報
  /// </summary>
  public class CompanyData
  {
    /// <summary>
    /// 会社DBへの接続文字列
    /// </summary>
    public string ConnectionString { get; set; }

    /// <summary>
    /// 業務ID
    /// </summary>
    public string ProgramID { get; set; }

    /// <summary>
    /// 業務名称
    /// </summary>
    public string ProgramName { get; set; }

    /// <summary>
    /// 事務所コード
    /// </summary>
    public string AOCode { get; set; }

    /// <summary>
    /// 関与先コード
    /// </summary>
    public string ClientCode { get; set; }

    /// <summary>
    /// 関与先名称
    /// </summary>
    public string ClientName { get; set; }
  }
}
