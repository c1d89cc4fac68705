using System;
using System.Configuration;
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
        /// <summary>
        /// SqlClient's Data Source takes the port after a comma, not a colon.
        /// </summary>
        public const string DataSource = "127.0.0.1,14330";

        /// <summary>Reloads the sample rows, so that each test starts from them.</summary>
        public static void Reload()
        {
            // The script is found by going four folders up from the test binaries; its output is
            // redirected and read to the end before WaitForExit, so a full output pipe cannot
            // stall the script.
            using (Process process = Process.Start(new ProcessStartInfo("bash", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../stubs/sqlserver/start.sh") + "\"") { UseShellExecute = false, RedirectStandardOutput = true }))
            {
                process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                // A non-zero exit fails the test before it can run against unreset data.
                Assert.Equal(0, process.ExitCode);
            }
        }

        /// <summary>Runs action while the program's control database setting names one that does not exist.</summary>
        public static void WithoutControlDatabase(Action action)
        {
            // The program's Settings class is reached by reflection on the program's assembly, by
            // its full type name.
            ApplicationSettingsBase settings = (ApplicationSettingsBase)typeof(global::RecoveryMTData.MainForm).Assembly
                .GetType("RecoveryMTData.Properties.Settings").GetProperty("Default").GetValue(null);
            string ctrlDBName = (string)settings["CtrlDBName"];
            // Assigning through the indexer changes only the in-memory setting, not the saved
            // configuration; no database with this name is expected to exist.
            settings["CtrlDBName"] = "NOCTRLDB";
            try
            {
                action();
            }
            finally
            {
                // The finally block restores the old name even when action throws, for example
                // from a failed assert inside it.
                settings["CtrlDBName"] = ctrlDBName;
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
                // ExecuteScalar returns the first column of the first row, or null when there are
                // no rows; DROP statements also go through here, and their result is ignored.
                return new SqlCommand(sql, connection).ExecuteScalar();
            }
        }
    }
}
