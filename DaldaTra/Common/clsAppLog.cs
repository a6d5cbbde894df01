/*
 * Appends one row to log_tb for each executed query, in a SQLite file in the settings folder, and
 * creates the table on first use. LogQuery opens its own connection on every call, so no
 * connection stays open between queries.
 */
using System;
using System.Data.SQLite;
using System.IO;
using DaldaTra.Database;

namespace DaldaTra.Common
{
    /// <summary>
    /// The query log: each executed query is a row of log_tb in a SQLite database in the settings
    /// folder, where the Search Query Log window looks for it.
    /// </summary>
    public static class clsAppLog
    {
        public static string ConnectionString
        {
            // The path is quoted so that a folder name with spaces stays one value.
            get { return string.Format("Data Source=\"{0}\"", Path.Combine(clsAppSettings.SettingsFolder, "dbView_log.sqlite")); }
        }

        public static void LogQuery(string connectionString, string sql, int rowsLoaded, double elapsedSeconds, bool isTruncated)
        {
            using (SQLiteConnection conn = new SQLiteConnection(ConnectionString))
            {
                conn.Open();
                using (SQLiteCommand cmd = conn.CreateCommand())
                {
                    cmd.CommandText = "create table if not exists log_tb (datetime_tx text, datetime_vl real, connection1_tx text, query1_tx text, results_tx text)";
                    cmd.ExecuteNonQuery();

                    DateTime now = DateTime.Now;
                    // datetime_vl holds the julianday of the same text, a number that sorts and
                    // compares by time.
                    cmd.CommandText = "insert into log_tb values (@tx, julianday(@tx), @conn, @sql, @results)";
                    cmd.Parameters.AddWithValue("@tx", now.ToString("yyyy-MM-dd HH:mm:ss"));
                    // The queried database's connection string is stored with its passwords
                    // hidden, while the log itself always goes to ConnectionString.
                    cmd.Parameters.AddWithValue("@conn", clsDb.ObscureConnectionString(connectionString));
                    cmd.Parameters.AddWithValue("@sql", sql);
                    // For example, 1234 rows, truncated, in 0.5 seconds gives "1,234 rows
                    // (truncated) in 0.500s" under a culture that groups digits with commas.
                    cmd.Parameters.AddWithValue("@results", string.Format("{0:#,##0} rows{1} in {2:0.000}s", rowsLoaded, isTruncated ? " (truncated)" : string.Empty, elapsedSeconds));
                    cmd.ExecuteNonQuery();
                }
            }
        }
    }
}
