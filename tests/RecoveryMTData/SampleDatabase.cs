using System;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace SELROTEC.Tests.RecoveryMTData
{
    /// <summary>
    /// The sample control and company databases behind the SQL Server stand-in (stubs/sqlserver).
    /// </summary>
    internal static class SampleDatabase
    {
        public const string DataSource = "127.0.0.1,14330";

        /// <summary>Reloads the sample rows, so that each test starts from them.</summary>
        public static void Reload()
        {
            using (Process process = Process.Start(new ProcessStartInfo("bash", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../stubs/sqlserver/start.sh") + "\"") { UseShellExecute = false, RedirectStandardOutput = true }))
            {
                process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                Assert.Equal(0, process.ExitCode);
            }
        }

        public static string ConnectionString(string database)
        {
            return string.Format("Data Source={0};Initial Catalog={1};User ID=sa;Password=<password>", DataSource, database);
        }

        public static object Scalar(string database, string sql)
        {
            using (SqlConnection connection = new SqlConnection(ConnectionString(database)))
            {
                connection.Open();
                return new SqlCommand(sql, connection).ExecuteScalar();
            }
        }
    }
}
