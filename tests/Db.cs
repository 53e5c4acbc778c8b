/*
 * Test helper that queries the configured SQL database with one string parameter and polls until
 * rows appear. A shortcut reads the table where failed cross-reference lookups are recorded.
 */
using System.Collections.Generic;
using System.Configuration;
using System.Data.SqlClient;
using System.Threading;

namespace GETNetPremium_Portal.Tests
{
    internal static class Db
    {
        // Rows of a query with one parameter @v; the logging calls write in the background, so it waits up to 10 s for the first row.
        public static List<string[]> Rows(string sql, string v)
        {
            var rows = new List<string[]>();
            // The "Str" entry must exist in the test configuration; a missing entry fails before
            // any query runs.
            using (var cn = new SqlConnection(ConfigurationManager.ConnectionStrings["Str"].ConnectionString))
            {
                cn.Open();
                var cmd = new SqlCommand(sql, cn);
                cmd.Parameters.AddWithValue("@v", v);
                // Up to 100 passes, stopping after the first pass that returns any row; with the
                // 100 ms pause before every pass but the first, the longest wait is 99 pauses,
                // about 9.9 s.
                for (int i = 0; rows.Count == 0 && i < 100; i++)
                {
                    if (i > 0) Thread.Sleep(100);
                    using (var reader = cmd.ExecuteReader())
                        while (reader.Read())
                        {
                            var row = new string[reader.FieldCount];
                            // Every column is turned into text, so numbers and dates compare as
                            // strings in the tests.
                            for (int c = 0; c < row.Length; c++) row[c] = reader[c].ToString();
                            rows.Add(row);
                        }
                }
            }
            // Gives an empty list when nothing appeared in time; callers wrap it in Assert.Single,
            // so both zero and duplicate rows fail there.
            return rows;
        }

        public static List<string[]> Missing(string key)
        {
            // The column order is what the tests compare against: table name, then category, then
            // description.
            return Rows("SELECT TableName, Category, Description FROM xRef_MissingValues WHERE KeyName = @v", key);
        }
    }
}
