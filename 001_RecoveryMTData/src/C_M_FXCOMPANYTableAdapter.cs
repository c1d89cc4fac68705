/*
 * Reads the whole company master table from the control database into a new typed table, using the
 * connection the caller assigned to Connection beforehand.
 */
using System.Data.SqlClient;

namespace RecoveryMTData.MainDataSetTableAdapters
{
  /// <summary>
  /// 全会社情報マスター（C_M_FXCOMPANY）のテーブルアダプター
  /// </summary>
  public partial class C_M_FXCOMPANYTableAdapter : System.ComponentModel.Component
  {
    /// <summary>
    /// コントロールDBへの接続
    /// </summary>
    public SqlConnection Connection { get; set; }

    /// <summary>
    /// 全会社情報マスターを取得する
    /// </summary>
    public MainDataSet.C_M_FXCOMPANYDataTable GetData()
    {
      MainDataSet.C_M_FXCOMPANYDataTable dataTable = new MainDataSet.C_M_FXCOMPANYDataTable();
      using (SqlDataAdapter adapter = new SqlDataAdapter(
        "SELECT CD_PROGRAM, NM_PROGRAM, CD_CLIENT, NM_CLIENT, NM_DB FROM C_M_FXCOMPANY", this.Connection))
      {
        // Fill maps the selected columns onto the table's columns by name, and opens and closes
        // the connection itself when it is closed.
        adapter.Fill(dataTable);
      }
      return dataTable;
    }
  }
}
