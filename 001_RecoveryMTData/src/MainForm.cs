/*
 * Drives the one-screen recovery. The Run button loads the company list, reads and decodes the
 * transactions file into batches of up to 1000 IDs, and passes the same batches to
 * MainDataAccess.RecoveryCompanyData for each company. Each company's result decides whether it is
 * skipped, logged, given a leftover report, and listed as recovered or failed. A summary dialog
 * follows for each non-empty list, then the form closes. Log writers catch their own errors and
 * fall back to LogControl, so a failed write does not stop the loop.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Transactions;
using SELROTEC.ACSystem.ACCommon.LegacyUtil;
using SELROTEC.ACSystem.ACCommon.Windows.Forms;
using System.Security.Cryptography;
using SELROTEC.ACSystem.ACCommon.Util;

namespace RecoveryMTData
{
  public partial class MainForm : Form
  {
    public MainForm()
    {
      InitializeComponent();
      this.label1.Text = "（11月17日銀行信販データ受信機能障害対応）障害復旧プログラム";
      this.label2.Text = "貴社は、平成28年11月17日に発生した銀行信販データ受信機能のプログラム障害（取引データの重複）に該当しています。"
      + Environment.NewLine + Environment.NewLine
      + "このため、重複する取引データを自動的に削除する復旧処理を行います。[復旧処理実行]ボタンをクリックしてください。"
      + Environment.NewLine;
    }

    private void buttonRun_Click(object sender, EventArgs e)
    {
      // 処理
      //--------------------------------------------計上ソフトからデータを取得
      CompanyDataList settingCompanyDataList = CompanyDataList.GetCompanyDataList();
      // An empty company list or a missing transactions file stops before any database work, each
      // with a single information message.
      if (settingCompanyDataList.Count() == 0)
      {
        CustomMessageBox.ShowMessage(this, "対象となるデータが存在しません。");
        return;
      }

      List<List<long>> transactionListAll = GetTransactionList();
      if (transactionListAll == null)
      {
        CustomMessageBox.ShowMessage(this, "transactionsファイルが見つかりませんでした。");
        return;
      }

      List<CompanyData> successList = new List<CompanyData>();
      List<CompanyData> failedList = new List<CompanyData>();
      foreach (CompanyData t in settingCompanyDataList)
      {
        // 修正処理
        using (MainDataAccess accessClass = new MainDataAccess())
        {
          // A new MainDataAccess is created and disposed for each company, and every company
          // receives the same full list of batches.
          RecoveryCompanyDataReturnData ret = accessClass.RecoveryCompanyData(t.ConnectionString, transactionListAll);
          //復旧対象外のデータは処理を飛ばす
          if (ret.Result == RecoveryResult.Exclusion)
          {
            // Excluded companies get no log, no report and no entry in either list; if every
            // company is excluded, no summary appears before the form closes.
            continue;
          }
          
          //例外が発生したときはログ
          if (ret.Exception != null)
          {
            // Only the message goes to errorlog.log. In this case the returned list is empty, so
            // the CTS log receives one line with result 0 and no report file is written.
            LogControl.WriteLog(t.ProgramID, t.AOCode, t.ClientCode, ret.Exception.Message);
          }
          //ログ出力
          OutPutCTSLog(t.ProgramID, t.AOCode, t.ClientCode, ret.CouldNotDeleteTransactionList, ret.Exception != null);

          //復旧できなかったデータは復旧ログをつくる
          OutPutLog(t.ProgramID, t.ProgramName, t.AOCode, t.ClientCode, ret.CouldNotDeleteTransactionList);
          

          //結果判定
          if (ret.Result == RecoveryResult.Success)
          {
            // 復旧済み
            successList.Add(t);
          }
          else if (ret.Result == RecoveryResult.Fail)
          {
            //失敗済み
            failedList.Add(t);
          }
         
        }
        
      }
      //処理終了表示
      ShowCompleteMessage(successList, failedList);
      
      //フォームを閉じる
      Close();
    }

    private void ShowCompleteMessage(List<CompanyData> successList, List<CompanyData> failedList)
    {
      // Success and failure each get their own dialog, success first; with both lists empty
      // nothing is shown. Each company line reads AOCode/ClientCode, two spaces, then
      // ClientName(ProgramName).
      if (successList.Count > 0)
      {
        string returnMessage = string.Empty;
        string returnTitle = string.Empty;
        returnTitle = "データ自動復旧完了";
        returnMessage +="障害に該当する以下のデータについて、復旧が完了しました。"
          + Environment.NewLine
          + "このまま継続してご利用ください。";
        returnMessage += Environment.NewLine;
        returnMessage += Environment.NewLine;
        foreach (CompanyData t in successList)
        {
          returnMessage += string.Format("{0}/{1}  {2}({3})", t.AOCode, t.ClientCode, t.ClientName, t.ProgramName);
          returnMessage += Environment.NewLine;
        }
        CustomMessageBox.ShowMessage(this, returnMessage, returnTitle);

      }
      if (failedList.Count > 0)
      {
        string returnMessage = string.Empty;
        string returnTitle = string.Empty;
        returnTitle = "データ自動復旧失敗";
        returnMessage += "復旧処理を実施しましたが、以下の関与先については復旧できなかったデータがあります。";
        returnMessage += Environment.NewLine;
        returnMessage += Environment.NewLine;
        foreach (CompanyData t in failedList)
        {
          returnMessage += string.Format("{0}/{1}  {2}({3})", t.AOCode, t.ClientCode, t.ClientName, t.ProgramName);
          returnMessage += Environment.NewLine;
        }
        returnMessage += Environment.NewLine;
        returnMessage += "該当の取引データは20161117bankフォルダ内の「xxxxxxデータ処理結果.txt」ファイルで";
        returnMessage += Environment.NewLine;
        returnMessage += "確認できます（xxxxxxはプログラム、事務所コード及び関与先コード）。";
        returnMessage += Environment.NewLine;
        returnMessage += "お手数ですが、当ファイルを参考に、重複する取引データを[F9 計上対象外]ボタンで仕訳";
        returnMessage += Environment.NewLine;
        returnMessage += "計上対象から除外してください。";
        returnMessage += Environment.NewLine;
        returnMessage += Environment.NewLine;
        returnMessage += "完了後、銀行残高と帳簿残高に相違がないことをご確認ください。";
        CustomMessageBox.ShowMessage(this, returnMessage, returnTitle);
      }    
    }

    private List<List<long>> GetTransactionList()
    {
      // Returns null, not an empty list, when the file is missing, so the caller can tell a
      // missing file apart from one with no IDs.
      string path = System.IO.Path.Combine(Application.StartupPath, "transactions");
      if (!File.Exists(path))
      {
        return null;
      }

      List<String> retList = new List<String>();
      //復号化
      SSStrCrypt crypt = new SSStrCrypt();
      string[] readLines = File.ReadAllLines(path, Encoding.GetEncoding("shift-jis"));
      foreach (string line in readLines)
      {
        // Each Shift-JIS line is decoded separately before parsing. A decoded value that is null
        // or empty is skipped; any other value that is not a valid long makes long.Parse throw out
        // of this method and out of the click handler.
        string decoded = crypt.Decode(line);
        retList.Add(decoded);
      }
      //1000件込み合わせリスト
      List<List<Int64>> transactionListAll = new List<List<Int64>>();
      //1000件のリスト
      List<Int64> transactionList = new List<Int64>();
      foreach (string retStr in retList)
      {
        if (string.IsNullOrEmpty(retStr))
        {
          continue;
        }
        //数値ならリストに格納
        transactionList.Add(long.Parse(retStr));
        // Worked example: 2500 IDs give batches of 1000, 1000 and 500. Exactly 1000 IDs give one
        // batch and the check after the loop adds nothing, so no batch is ever empty.
        if (transactionList.Count == 1000)
        {
          //1000件入ったら込み合わせリストに追加
          transactionListAll.Add(transactionList);
          //リストを再生成
          transactionList = new List<long>();
        }
      }
      //リストには1000件以下のリストが残ってるので込み合わせリストに入れる
      if (transactionList.Count > 0)
      {
        transactionListAll.Add(transactionList);
      }
      // A file with no usable lines yields an empty outer list; any company that is not excluded
      // then reports Success with nothing deleted.
      return transactionListAll;
    }

    //復旧できなかった仕訳について
    private void OutPutLog(string programID, string programName, string aoCode, string clientCode, List<TransactionData> tranList)
    {
      // Only companies with leftovers get a report. The file name is built from programName,
      // aoCode and clientCode, and WriteAllLines replaces any earlier file of that name.
      if (tranList.Count == 0)
      {
        return;
      }
      try
      {
        List<String> writeStrList = new List<String>();

        foreach (var trans in tranList)
        {
          List<String> writeStr = new List<String>();
          writeStr.Add(trans.InstitutionName);
          writeStr.Add(trans.AccountName);
          writeStr.Add(trans.YmdPayment.ToString());
          writeStr.Add(trans.TradeAmnt.ToString());
          writeStr.Add(trans.Remark);
          // Each line holds institution, account, payment value, amount and remark, tab-separated,
          // in the select's sort order.
          writeStrList.Add(string.Join("\t", writeStr.ToArray()));
        }
        string filePath = Path.Combine(Application.StartupPath, string.Format("{0}{1}データ復旧処理結果.txt", programName, aoCode + clientCode));
        File.WriteAllLines(filePath, writeStrList.ToArray(), Encoding.GetEncoding("shift-jis"));
      }
      catch (Exception e)
      {
        LogControl.WriteLog(programID, aoCode, clientCode, "ログが書けませんでした。" + Environment.NewLine + e.Message);
      }
    }

    private void OutPutCTSLog(string programID, string aoCode, string clientCode, List<TransactionData> tranList, bool isException)
    {
      StringBuilder sb = new StringBuilder();
      //日時
      string formattedNow = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff");

      //ログが指定のテキストファイルに出力されるよう、ファイルを出力する
      if (tranList.Count > 0)
      {
        //結果データを列挙
        foreach (var item in tranList)
        {
          //出力文字列を作成
          sb.Append("[" + formattedNow + "]");

          //アプリ情報の作成
          var aiProgInfo = new ACAppInfo(programID);
          // Every line from one call shares the timestamp taken once above; a fresh ACAppInfo is
          // built from programID for each line only to read OuterVersion.
          sb.Append("[" + aiProgInfo.OuterVersion + "]");

          //パラメータの作成
          sb.Append("[");
          //[事務所コード,顧問先コード,,,,,従業員ID,処理結果(1が成功, 0が失敗),仕訳ID]
          sb.Append(aoCode);
          sb.Append(",");
          sb.Append(clientCode);
          sb.Append(",");
          sb.Append("");
          sb.Append(",");
          sb.Append("");
          sb.Append(",");
          sb.Append("");
          sb.Append(",");
          sb.Append("");
          sb.Append(",");
          // Inside the brackets the fields are aoCode, clientCode, four empty fields, employee ID
          // 1, result, then transaction ID. For leftovers each remaining SEQ_MTTRANSACTION gets
          // its own line, always with result 1.
          sb.Append("1");//従業員ID
          sb.Append(",");
          sb.Append("1");//処理結果
          sb.Append(",");
          sb.Append(item.SeqTransaction.ToString());//仕訳ID
          sb.Append("]");

          //改行
          sb.Append(Environment.NewLine);
        }
      }
      else
      {
        //getパラメータの出力
        sb.Append("[" + formattedNow + "]");

        //アプリ情報の作成
        var aiProgInfo2 = new ACAppInfo(programID);
        sb.Append("[" + aiProgInfo2.OuterVersion + "]");

        //パラメータの作成
        sb.Append("[");
        //[事務所コード,顧問先コード,,,,,従業員ID,処理結果(1が成功, 0が失敗),仕訳ID]
        sb.Append(aoCode);
        sb.Append(",");
        sb.Append(clientCode);
        sb.Append(",");
        sb.Append("");
        sb.Append(",");
        sb.Append("");
        sb.Append(",");
        sb.Append("");
        sb.Append(",");
        sb.Append("");
        sb.Append(",");
        sb.Append("1");//従業員ID
        sb.Append(",");
        // Without leftovers one line is written, with result 0 only when RecoveryCompanyData
        // caught an exception. Example: aoCode 12, clientCode 345 and no error give
        // [12,345,,,,,1,1,].
        sb.Append(isException ? "0" : "1");//処理結果
        sb.Append(",");
        sb.Append("");//仕訳ID
        sb.Append("]");

        //改行
        sb.Append(Environment.NewLine);
      }

      //ログの書き込み
      DirectoryInfo logDir;
      string path;
      try
      {
        // Creates the ErrorLog folder under SSCommonFolder.DataFolder if needed and appends to
        // CTS_ plus programID plus .log in UTF-8, unlike the Shift-JIS files written elsewhere.
        logDir = new DirectoryInfo(Path.Combine(SSCommonFolder.DataFolder, "ErrorLog"));
        if (!logDir.Exists)
        {
          //フォルダが無いなら作る
          Directory.CreateDirectory(logDir.FullName);
        }
        //出力先
        path = string.Concat(logDir.FullName, "\\CTS_", programID, ".log");
        //出力ファイルのエンコードをUTF-8にする
        File.AppendAllText(path, sb.ToString(), Encoding.GetEncoding("utf-8"));
      }
      catch (Exception e)
      {
        // Any failure while creating the folder or appending is recorded in errorlog.log instead,
        // and the company loop continues.
        LogControl.WriteLog(programID, aoCode, clientCode, "CTSログが書けませんでした。" + Environment.NewLine + e.Message);
      }
    }

    private void buttonClose_Click(object sender, EventArgs e)
    {
      Close();
    }

    private void buttonDetail_Click(object sender, EventArgs e)
    {
      // Does nothing when help.pdf is absent from the executable folder; otherwise it passes the
      // path to PdfHelpFileUtility.ExecutePdfViewer with this form as owner.
      string path = System.IO.Path.Combine(Application.StartupPath, "help.pdf");
      if (!File.Exists(path))
      {
        return;
      }
      PdfHelpFileUtility.ExecutePdfViewer(this, path);
      return;
    }

    private void MainForm_Load(object sender, EventArgs e)
    {
    }
  }
}
