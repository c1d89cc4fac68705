/*
 * Runs the database side of the recovery. Helpers check the control database and read office data,
 * and RecoveryCompanyData removes listed transaction rows from one company database. For each
 * batch of transaction IDs, the two delete templates and the select template receive the same
 * generated IN clause, so the select reports only rows that neither delete removed. All of a
 * company's commands share one connection and one SqlTransaction, committed once after every batch
 * has run. Failures are not thrown to the caller; they come back inside
 * RecoveryCompanyDataReturnData.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Windows.Forms;
using RecoveryMTData.MainDataSetTableAdapters;

namespace RecoveryMTData
{
  public partial class MainDataAccess : System.ComponentModel.Component
  {
    #region 定数

    /// <summary>
    /// 仕訳計上済みの取引データを削除する
    /// </summary>
    private const string BaseDeleteCommand1 = @"DELETE T
      FROM F_T_MTDETAIL AS T
      WHERE
        {0}
        AND
        EXISTS (
          SELECT
            *
          FROM
            F_R_JOUR2MTDETAIL AS R
          WHERE
            R.CAT_READ = 3 AND
            T.SEQ_MTDETAIL = R.SEQ_MTDETAIL
        )";

    /// <summary>
    /// 未計上の取引データを削除する
    /// </summary>
    private const string BaseDeleteCommand2 = @"DELETE T
      FROM F_T_MTDETAIL AS T
      WHERE
        {0}
        AND
        EXISTS (
          SELECT
            *
          FROM
            F_W_MTDETAIL AS W
          WHERE
            (W.IS_READEND = 0 AND (W.IS_NEEDMOD = 1 OR W.CAT_JUDGEREAD = 1 OR W.IS_CONFIRMEND = 0))
            AND T.SEQ_MTDETAIL = W.SEQ_MTDETAIL
        )";

    /// <summary>
    /// 削除できなかった取引データを取得する
    /// </summary>
    private const string BaseSelectCommand = @"SELECT
        INST.NM_MTINSTITUTION,
        AC.NM_MTACCOUNT,
        T.YMD_PAYMENT,
        T.AMNT_TR,
        T.REMARK,
        T.SEQ_MTTRANSACTION
      FROM
        F_T_MTDETAIL AS T 
        INNER JOIN F_M_MTINSTITUTION AS INST
          ON T.SEQ_INSTITUTION = INST.SEQ_INSTITUTION
        INNER JOIN F_M_MTACCOUNT AS AC
          ON T.SEQ_ACCOUNT = AC.SEQ_ACCOUNT
          AND T.SEQ_INSTITUTION = AC.SEQ_INSTITUTION
      WHERE
        {0}
      ORDER BY
        T.SEQ_INSTITUTION,
        T.SEQ_ACCOUNT,
        T.YMD_PAYMENT,
        T.SEQ_MTTRANSACTION
      ";

    #endregion 定数

    public MainDataAccess()
    {
      InitializeComponent();
    }

    public MainDataAccess(System.ComponentModel.IContainer container)
    {
      // Adding to the container lets the container dispose this component along with its other
      // members.
      container.Add(this);

      InitializeComponent();
    }

    #region メソッド

    /// <summary>
    /// コントロールDBが存在するか否かを判定する
    /// </summary>
    /// <param name="dataSource"></param>
    /// <param name="checkDBName"></param>
    /// <returns></returns>
    public bool ExistCtrlDB(string dataSource, string checkDBName)
    {
      SqlConnection con = new SqlConnection();
      // Uses the master catalog because sysdatabases there lists the server's databases; the count
      // is above zero only when a database with exactly that name exists. A null name is sent as
      // DBNull, which matches nothing, so the result is false.
      con.ConnectionString = string.Format("Data Source={0};Initial Catalog=master;User ID=sa;Password=<password>", dataSource);
      SqlCommand sqlCommand = new SqlCommand(
        "SELECT COUNT(*) FROM sysdatabases WHERE name = @name", con);
      sqlCommand.Parameters.AddWithValue("@name", (object)checkDBName ?? DBNull.Value);
      con.Open();
      try
      {
        
        return int.Parse(sqlCommand.ExecuteScalar().ToString()) > 0;
      }
      finally
      {
        con.Close();
      }

     
    }

    /// <summary>
    /// 全会社情報マスターデータを取得する
    /// </summary>
    /// <param name="dataSource"></param>
    /// <param name="dbName"></param>
    /// <returns></returns>
    public MainDataSet.C_M_FXCOMPANYDataTable GetCtrlData(string dataSource, string dbName)
    {
      SqlConnection con = new SqlConnection();
      con.ConnectionString = string.Format("Data Source={0};Initial Catalog={1};User ID=sa;Password=<password>", dataSource, dbName);
      using (C_M_FXCOMPANYTableAdapter adapter = new C_M_FXCOMPANYTableAdapter())
      {
        // The adapter receives this connection before Open, so GetData reads C_M_FXCOMPANY from
        // the database named by dbName; the finally closes it whether or not GetData throws.
        adapter.Connection = con;
        con.Open();
        try
        {
          MainDataSet dataSet = new MainDataSet();
          return adapter.GetData();
        }
        finally
        {
          con.Close();
        }

      }
    }

    /// <summary>
    /// 現在のログインしている事務所コードを取得
    /// </summary>
    /// <param name="connectionString"></param>
    /// <returns></returns>
    public string GetAOCode(string connectionString)
    {
      SqlConnection connection = new SqlConnection();
      connection.ConnectionString = connectionString;
      SqlCommand sqlCommand = new SqlCommand("SELECT CD_AO FROM F_M_AO", connection);
      connection.Open();
      try
      {
        // ExecuteScalar returns the first column of the first row, so with several rows in F_M_AO
        // only the first code comes back; with no rows it returns null and ToString throws.
        return sqlCommand.ExecuteScalar().ToString();
      }
      finally
      {
        connection.Close();
      }
    }

    /// <summary>
    /// 重複した取引データを削除する
    /// </summary>
    /// <param name="connectionString"></param>
    /// <param name="transactionListAll"></param>
    /// <returns></returns>
    public RecoveryCompanyDataReturnData RecoveryCompanyData(string connectionString, List<List<long>> transactionListAll)
      
    {
      // Any exception inside, including parse failures and SQL errors, becomes a Fail result with
      // an empty list and the exception attached, so this method does not throw to the caller.
      try
      {
        //トランザクション
        {
          // All the commands run in one local transaction of the connection; the deletes commit
          // together only when Commit is reached, and closing without Commit rolls them back.
          // (A TransactionScope around SqlClient fails on every commit and rollback under Mono.)
          SqlConnection connection = new SqlConnection();
          connection.ConnectionString = connectionString;
          SqlCommand existsSystemTableCommand = new SqlCommand("SELECT COUNT(*) FROM sys.tables WHERE name = 'F_C_MT'", connection);
          SqlCommand canUseMTCommand = new SqlCommand("SELECT IS_CANUSEMT FROM F_C_MT", connection);
          SqlCommand useBankCommand = new SqlCommand("SELECT IS_USEBANK FROM F_C_MT", connection);
          
          connection.Open();
          // The three check commands are enlisted as well, because SqlClient refuses to run a
          // command on a connection with a pending local transaction unless that command's
          // Transaction is set.
          SqlTransaction transaction = connection.BeginTransaction(System.Data.IsolationLevel.ReadCommitted);
          existsSystemTableCommand.Transaction = transaction;
          canUseMTCommand.Transaction = transaction;
          useBankCommand.Transaction = transaction;
          try
          {
            //復旧できなかったリスト
            List<TransactionData> couldNotDeleteTransactionList = new List<TransactionData>();
            //F_C_MTテーブルを作っていないなら処理を終了
            if (int.Parse(existsSystemTableCommand.ExecuteScalar().ToString()) == 0)
            {
              // Exclusion marks a company as out of scope: F_C_MT is missing, IS_CANUSEMT is not
              // 1, or IS_USEBANK is not 1. These returns leave before anything is deleted. If
              // F_C_MT exists but has no rows, ExecuteScalar gives null and ToString throws, so
              // the outer catch reports Fail rather than Exclusion.
              return new RecoveryCompanyDataReturnData
              {
                Result = RecoveryResult.Exclusion,
                CouldNotDeleteTransactionList = couldNotDeleteTransactionList,
              };

            }
            else if (decimal.Parse(canUseMTCommand.ExecuteScalar().ToString()) != 1)
            {
              //銀行信販取込機能の使用可否がOFFなら処理を終了
              return new RecoveryCompanyDataReturnData
              {
                Result = RecoveryResult.Exclusion,
                CouldNotDeleteTransactionList = couldNotDeleteTransactionList,
              };
            }
            else if (decimal.Parse(useBankCommand.ExecuteScalar().ToString()) != 1)
            {
              //銀行取得されないなら処理を終了
              return new RecoveryCompanyDataReturnData
              {
                Result = RecoveryResult.Exclusion,
                CouldNotDeleteTransactionList = couldNotDeleteTransactionList,
              };
              
            }

            // Each inner list is one batch, holding at most 1000 IDs when built by the form, so
            // each generated command carries at most that many parameters. An empty outer list
            // skips the loop, deletes nothing and yields Success.
            foreach (List<long> transactionList in transactionListAll)
            {
              SqlCommand deleteCommand1 = CreateSqlCommand(
                BaseDeleteCommand1, transactionList, connection, transaction);
              SqlCommand deleteCommand2 = CreateSqlCommand(
                BaseDeleteCommand2, transactionList, connection, transaction);
              SqlCommand selectCommand = CreateSqlCommand(
                BaseSelectCommand, transactionList, connection, transaction);

              // Both deletes must run before the select so that it reads only survivors. The first
              // removes rows linked in F_R_JOUR2MTDETAIL with CAT_READ = 3. The second removes
              // rows whose F_W_MTDETAIL row has IS_READEND = 0 and also IS_NEEDMOD = 1,
              // CAT_JUDGEREAD = 1 or IS_CONFIRMEND = 0. An ID that matches neither condition stays
              // in the table.
              deleteCommand1.ExecuteNonQuery();
              deleteCommand2.ExecuteNonQuery();
              // The select inner-joins the institution and account masters, so a leftover row
              // without matching master rows is not reported.
              using (SqlDataReader reader = selectCommand.ExecuteReader())
              {
                while (reader.Read())
                {
                  // Leftovers from every batch collect into this single list, which also decides
                  // the Fail or Success result below.
                  couldNotDeleteTransactionList.Add(
                    new TransactionData
                    {
                      SeqTransaction = long.Parse(reader["SEQ_MTTRANSACTION"].ToString()),
                      InstitutionName = reader["NM_MTINSTITUTION"].ToString(),
                      AccountName = reader["NM_MTACCOUNT"].ToString(),
                      YmdPayment = decimal.Parse(reader["YMD_PAYMENT"].ToString()),
                      TradeAmnt = decimal.Parse(reader["AMNT_TR"].ToString()),
                      Remark = reader["REMARK"].ToString(),
                    }
                  );
                }
              }
            }

            //復旧完了か復旧失敗済みかを件数で判断して値を返しておく
            RecoveryResult resultValue =
              (couldNotDeleteTransactionList.Count > 0) ?
              RecoveryResult.Fail :
              RecoveryResult.Success;
            // Commit runs even when leftovers exist, so the deletes that did succeed are kept;
            // Fail here only means at least one listed ID remained.
            transaction.Commit();
            return new RecoveryCompanyDataReturnData
            {
              Result = resultValue,
              CouldNotDeleteTransactionList = couldNotDeleteTransactionList,
            };
            
          }
          finally
          {
            connection.Close();
          }
        }

      }
      catch (Exception e)
      {
        // The list is empty here even if leftovers were read before the exception, so callers
        // learn of the failure only through Result and Exception.
        return new RecoveryCompanyDataReturnData
        {
          Result = RecoveryResult.Fail,
          CouldNotDeleteTransactionList = new List<TransactionData>(),
          Exception = e,
        };
      }
    }

    //1000件切り出して実行して処理を速くするめそうど
    private SqlCommand CreateSqlCommand(string baseCommandText, List<long> transactionList, SqlConnection con, SqlTransaction transaction)
    {
      // Worked example: for IDs {5, 9, 12}, the {0} slot becomes "T.SEQ_MTTRANSACTION IN (@0, @1,
      // @2)" and BigInt parameters @0=5, @1=9 and @2=12 are added. The IDs therefore never enter
      // the SQL text. The clause and the parameters come from the same Count, which keeps names
      // and values aligned by index.
      SqlCommand command = new SqlCommand(string.Format(baseCommandText, CreateWhereINQuery(transactionList.Count, "T.SEQ_MTTRANSACTION")), con, transaction);
      for (int i = 0; i < transactionList.Count; i++)
      {
        SqlParameter param = new SqlParameter(string.Format("@{0}", i), System.Data.SqlDbType.BigInt);
        param.Value = transactionList[i];
        command.Parameters.Add(param);
      }
      return command;
    }

    /// <summary>
    /// count must be at least one; zero would produce "IN ()", which is not valid SQL. The form's
    /// batching never builds an empty batch.
    /// </summary>
    private string CreateWhereINQuery(int count, string columnName)
    {
      string[] arr = new string[count];
      for (int i = 0; i < count; i++)
      {
        arr[i] = "@" + i;
      }
      return string.Format("{0} IN ({1})", columnName, string.Join(", ", arr));
    }

    #endregion メソッド
  }
}
