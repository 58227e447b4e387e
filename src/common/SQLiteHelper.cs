/*
 * Runs a query against the SQLite file named by db and returns the rows as a DataTable, using its
 * own connection each call.
 */
using System.Data;
using System.Data.SQLite;

namespace TianMaoTaoBao_WholePage.common
{
    public static class SQLiteHelper
    {
        public static DataTable QueryData(string sql, string db)
        {
            try
            {
                using (SQLiteConnection conn = new SQLiteConnection("Data Source=" + db))
                using (SQLiteDataAdapter da = new SQLiteDataAdapter(sql, conn))
                {
                    DataTable dt = new DataTable();
                    // Fill opens the closed connection itself and closes it again when done.
                    da.Fill(dt);
                    return dt;
                }
            }
            catch (SQLiteException)
            {
                // A SQLite error, such as a missing table, gives null rather than an empty table,
                // so callers must check for null.
                return null;
            }
        }
    }
}
