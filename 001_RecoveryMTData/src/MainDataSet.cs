/*
 * Defines by hand a typed data set holding one table for the company master, with five string
 * columns. Overriding the row factory makes every row the table creates, including rows added by a
 * data adapter's Fill, a C_M_FXCOMPANYRow. Callers can therefore cast rows and read columns
 * through named properties.
 */
using System;
using System.Data;

namespace RecoveryMTData
{
  /// <summary>
  /// コントロールDBのデータセット
  /// </summary>
  public partial class MainDataSet : DataSet
  {
    public MainDataSet()
    {
      this.DataSetName = "MainDataSet";
      this.Tables.Add(new C_M_FXCOMPANYDataTable());
    }

    /// <summary>
    /// 全会社情報マスター（C_M_FXCOMPANY）
    /// </summary>
    public partial class C_M_FXCOMPANYDataTable : TypedTableBase<C_M_FXCOMPANYRow>
    {
      public C_M_FXCOMPANYDataTable()
      {
        this.TableName = "C_M_FXCOMPANY";
        this.Columns.Add("CD_PROGRAM", typeof(string));
        this.Columns.Add("NM_PROGRAM", typeof(string));
        this.Columns.Add("CD_CLIENT", typeof(string));
        this.Columns.Add("NM_CLIENT", typeof(string));
        this.Columns.Add("NM_DB", typeof(string));
      }

      /// <summary>
      /// The cast holds because NewRowFromBuilder makes every row of this table a C_M_FXCOMPANYRow.
      /// </summary>
      public C_M_FXCOMPANYRow this[int index]
      {
        get { return (C_M_FXCOMPANYRow)this.Rows[index]; }
      }

      /// <summary>
      /// DataTable calls this whenever it creates a row; without it, the casts in the indexer and
      /// in callers' enumeration would fail.
      /// </summary>
      protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
      {
        return new C_M_FXCOMPANYRow(builder);
      }

      protected override Type GetRowType()
      {
        return typeof(C_M_FXCOMPANYRow);
      }
    }

    /// <summary>
    /// 全会社情報マスターの行
    /// </summary>
    public partial class C_M_FXCOMPANYRow : DataRow
    {
      /// <summary>
      /// Only the table's row factory creates these rows. Each column property reads through an as
      /// cast, so a database null comes back as null instead of throwing.
      /// </summary>
      internal C_M_FXCOMPANYRow(DataRowBuilder builder) : base(builder)
      {
      }

      /// <summary>業務ID</summary>
      public string CD_PROGRAM { get { return this["CD_PROGRAM"] as string; } }

      /// <summary>業務名称</summary>
      public string NM_PROGRAM { get { return this["NM_PROGRAM"] as string; } }

      /// <summary>関与先コード</summary>
      public string CD_CLIENT { get { return this["CD_CLIENT"] as string; } }

      /// <summary>関与先名称</summary>
      public string NM_CLIENT { get { return this["NM_CLIENT"] as string; } }

      /// <summary>会社DB名</summary>
      public string NM_DB { get { return this["NM_DB"] as string; } }
    }
  }
}
