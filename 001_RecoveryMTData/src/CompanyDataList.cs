/*
 * Builds the company list from the control database named in the application settings, turning
 * each master row into a CompanyData. Each company's connection string combines the configured
 * data source with the row's database name, and is then used to fetch that company's office code.
 */
using System.Collections.Generic;
using RecoveryMTData.Properties;

namespace RecoveryMTData
{
  /// <summary>
  /// 計上ソフトの会社情報の一覧
  /// </summary>
  public class CompanyDataList : List<CompanyData>
  {
    /// <summary>
    /// 計上ソフトのコントロールDBから全会社の情報を取得する。
    /// コントロールDBが無いときは空の一覧を返す。
    /// </summary>
    /// <returns>会社情報の一覧</returns>
    public static CompanyDataList GetCompanyDataList()
    {
      CompanyDataList companyDataList = new CompanyDataList();
      string dataSource = Settings.Default.DataSource;
      string ctrlDBName = Settings.Default.CtrlDBName;
      using (MainDataAccess accessClass = new MainDataAccess())
      {
        // Without the control database, the list comes back empty instead of failing.
        if (!accessClass.ExistCtrlDB(dataSource, ctrlDBName))
        {
          return companyDataList;
        }

        foreach (MainDataSet.C_M_FXCOMPANYRow row in accessClass.GetCtrlData(dataSource, ctrlDBName))
        {
          CompanyData companyData = new CompanyData();
          companyData.ProgramID = row.CD_PROGRAM;
          companyData.ProgramName = row.NM_PROGRAM;
          companyData.ClientCode = row.CD_CLIENT;
          companyData.ClientName = row.NM_CLIENT;
          companyData.ConnectionString = string.Format("Data Source={0};Initial Catalog={1};User ID=sa;Password=<password>", dataSource, row.NM_DB);
          // The connection string must be set first, because GetAOCode reads the company database
          // it points to.
          companyData.AOCode = accessClass.GetAOCode(companyData.ConnectionString);
          companyDataList.Add(companyData);
        }
      }
      return companyDataList;
    }
  }
}
