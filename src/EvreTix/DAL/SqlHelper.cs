/*
 * Runs a SQL statement against PostgreSQL and returns every result row in a new DataTable, using a
 * fresh connection per call built from the configured connection string.
 */
namespace EvreTix.DAL
{
    using System.Configuration;
    using System.Data;
    using Npgsql;
    /// <summary>
    /// 数据访问：连接串取自 Web.config 的 EvreTix
    /// </summary>
    public static class SqlHelper
    {
        public static DataTable ExecuteTable(string sql, params NpgsqlParameter[] parameters)
        {
            using (NpgsqlConnection conn = new NpgsqlConnection(ConfigurationManager.ConnectionStrings["EvreTix"].ConnectionString))
            using (NpgsqlCommand cmd = new NpgsqlCommand(sql, conn))
            {
                cmd.Parameters.AddRange(parameters);
                DataTable dt = new DataTable();
                // Fill opens the closed connection itself and closes it afterwards, so no explicit
                // Open is needed.
                new NpgsqlDataAdapter(cmd).Fill(dt);
                return dt;
            }
        }
    }
}
