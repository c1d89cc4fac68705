/*
 * Runs CompanyDataList and MainDataAccess against sample SQL Server databases, which the
 * constructor reloads before each test, so a test may drop tables or delete rows without affecting
 * the next. The list tests read the control database's companies and their connection strings. The
 * recovery tests pass one batch of six transaction ids to RecoveryCompanyData and check both the
 * returned result and the rows afterwards left in F_T_MTDETAIL. The results covered are Success,
 * Fail with a list of undeletable transactions, Exclusion, and Fail with an exception after a
 * rollback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using global::RecoveryMTData;
using Xunit;

namespace SELROTEC.Tests.RecoveryMTData
{
    /// <summary>
    /// Company discovery and recovery through MainDataAccess and CompanyDataList against the SQL
    /// Server stand-in and its sample databases.
    /// </summary>
    public class MainDataAccessTest
    {
        /// <summary>
        /// Each inner list is one batch as RecoveryCompanyData receives it; the same six ids are
        /// passed to every company database.
        /// </summary>
        private static readonly List<List<long>> SampleIds = new List<List<long>> { new List<long> { 1001, 1002, 1003, 1004, 1005, 1006 } };

        public MainDataAccessTest()
        {
            SampleDatabase.Reload();
        }

        [Fact]
        public void GetCompanyDataList_ReadsEveryCompanyOfTheControlDatabase()
        {
            List<CompanyData> companies = CompanyDataList.GetCompanyDataList().ToList();

            // Assert.Equal compares sequences in order, so the companies must come back in exactly
            // this order.
            Assert.Equal(new[] { "00001", "00002", "00003" }, companies.Select(c => c.ClientCode));
            CompanyData first = companies[0];
            Assert.Equal("901", first.ProgramID);
            Assert.Equal("財務会計", first.ProgramName);
            Assert.Equal("株式会社さくら商事", first.ClientName);
            Assert.Equal("0101", first.AOCode);
            Assert.Equal(SampleDatabase.ConnectionString("FXCOMPANY001"), first.ConnectionString);
            // The third company's AO code differs from the first's.
            Assert.Equal("0102", companies[2].AOCode);
        }

        [Fact]
        public void GetCompanyDataList_WithoutTheControlDatabase_IsEmpty()
        {
            // When the control database setting names a database that does not exist, the result
            // is an empty list rather than an exception.
            SampleDatabase.WithoutControlDatabase(() => Assert.Empty(CompanyDataList.GetCompanyDataList()));
        }

        [Fact]
        public void RecoveryCompanyData_DeletesJournalisedAndUnpostedDuplicates_AndListsTheOthers()
        {
            using (MainDataAccess access = new MainDataAccess())
            {
                RecoveryCompanyDataReturnData result = access.RecoveryCompanyData(SampleDatabase.ConnectionString("FXCOMPANY002"), SampleIds);

                // Fail with a null Exception means the run finished but some transactions were
                // left; the exception case is covered by the last test.
                Assert.Equal(RecoveryResult.Fail, result.Result);
                Assert.Null(result.Exception);
                // In this company, ids 1002, 1004 and 1006 could not be deleted, and they are
                // listed in that order.
                Assert.Equal(new long[] { 1002, 1004, 1006 }, result.CouldNotDeleteTransactionList.Select(t => t.SeqTransaction));
                TransactionData left = result.CouldNotDeleteTransactionList[1];
                Assert.Equal("東西銀行", left.InstitutionName);
                Assert.Equal("普通 9876543", left.AccountName);
                Assert.Equal(20240210m, left.YmdPayment);
                Assert.Equal(-330000m, left.TradeAmnt);
                Assert.Equal("給与振込", left.Remark);
                // A transaction with no remark comes back as an empty string, not null.
                Assert.Equal("", result.CouldNotDeleteTransactionList[0].Remark);
            }
            // 201 (journalised) and 202 (unposted) are gone; the unlisted 206 stays.
            Assert.Equal("203,204,205,206", SampleDatabase.Scalar("FXCOMPANY002", "SELECT GROUP_CONCAT(SEQ_MTDETAIL ORDER BY SEQ_MTDETAIL) FROM F_T_MTDETAIL"));
        }

        [Fact]
        public void RecoveryCompanyData_AllDuplicatesDeleted_IsSuccess()
        {
            using (MainDataAccess access = new MainDataAccess())
            {
                RecoveryCompanyDataReturnData result = access.RecoveryCompanyData(SampleDatabase.ConnectionString("FXCOMPANY001"), SampleIds);

                Assert.Equal(RecoveryResult.Success, result.Result);
                Assert.Empty(result.CouldNotDeleteTransactionList);
            }
            // After a successful run, only row 107 is left in this company's details.
            Assert.Equal("107", SampleDatabase.Scalar("FXCOMPANY001", "SELECT GROUP_CONCAT(SEQ_MTDETAIL) FROM F_T_MTDETAIL"));
        }

        [Fact]
        public void RecoveryCompanyData_WithoutTheBankFeature_IsExclusion_AndTouchesNothing()
        {
            using (MainDataAccess access = new MainDataAccess())
            {
                // The first call runs against the database as loaded and the second after F_C_MT
                // is dropped; both must answer Exclusion.
                Assert.Equal(RecoveryResult.Exclusion, access.RecoveryCompanyData(SampleDatabase.ConnectionString("FXCOMPANY003"), SampleIds).Result);
                SampleDatabase.Scalar("FXCOMPANY003", "DROP TABLE F_C_MT");
                Assert.Equal(RecoveryResult.Exclusion, access.RecoveryCompanyData(SampleDatabase.ConnectionString("FXCOMPANY003"), SampleIds).Result);
            }
            // Both detail rows are still present, so Exclusion deleted nothing.
            Assert.Equal(2L, Convert.ToInt64(SampleDatabase.Scalar("FXCOMPANY003", "SELECT COUNT(*) FROM F_T_MTDETAIL")));
        }

        [Fact]
        public void RecoveryCompanyData_FailureAfterTheDeletes_RollsBack_AndReturnsTheException()
        {
            // With F_M_MTACCOUNT gone, a step that runs after the deletes fails.
            SampleDatabase.Scalar("FXCOMPANY001", "DROP TABLE F_M_MTACCOUNT");
            using (MainDataAccess access = new MainDataAccess())
            {
                RecoveryCompanyDataReturnData result = access.RecoveryCompanyData(SampleDatabase.ConnectionString("FXCOMPANY001"), SampleIds);

                Assert.Equal(RecoveryResult.Fail, result.Result);
                Assert.Contains("F_M_MTACCOUNT", result.Exception.Message);
                // No undeletable transactions are listed when the run ends with an exception.
                Assert.Empty(result.CouldNotDeleteTransactionList);
            }
            // All seven detail rows remain, so the deletes made before the failure were rolled
            // back.
            Assert.Equal(7L, Convert.ToInt64(SampleDatabase.Scalar("FXCOMPANY001", "SELECT COUNT(*) FROM F_T_MTDETAIL")));
        }
    }
}
