// Stand-in for the Oracle provider (Oracle.DataAccess), which cannot be had here. It holds the
// members that the project calls and hands them on to PostgreSQL through Npgsql: the host and the
// service name (as the database) are read from the connect descriptor, with User ID and Password.
using System.Data.Common;
using System.Text.RegularExpressions;
using Npgsql;

namespace Oracle.DataAccess.Client
{
    public class OracleConnection
    {
        internal readonly NpgsqlConnection Inner;

        public OracleConnection(string connectionString)
        {
            var builder = new NpgsqlConnectionStringBuilder
            {
                Host = Value(connectionString, @"\(Host\s*=\s*([^)]*)\)"),
                Database = Value(connectionString, @"\(Service_Name\s*=\s*([^)]*)\)"),
                Username = Value(connectionString, @"User ID\s*=\s*([^;]*)"),
                Password = Value(connectionString, @"Password\s*=\s*([^;]*)"),
            };
            Inner = new NpgsqlConnection(builder.ConnectionString);
        }

        private static string Value(string connectionString, string pattern)
        {
            return Regex.Match(connectionString, pattern, RegexOptions.IgnoreCase).Groups[1].Value.Trim();
        }

        public void Open() => Inner.Open();

        public void Close() => Inner.Close();
    }

    public class OracleDataAdapter : DbDataAdapter
    {
        public OracleDataAdapter(string selectCommandText, OracleConnection selectConnection)
        {
            SelectCommand = new NpgsqlCommand(selectCommandText, selectConnection.Inner);
        }
    }
}
