using System.Data;
using directsync4i_db;
using Npgsql;
using Xunit;

namespace BackEnd.Tests
{
    /// <summary>Shared access to the local directsync database that db/setup.sh creates.</summary>
    public static class Db
    {
        public const string Host = "127.0.0.1", User = "directsync", Password = "directsync", Name = "directsync";

        public static PostGresDB Open()
        {
            var db = new PostGresDB();
            db.Open(Host, User, Password, Name);
            Assert.Null(db.DBFehler);
            return db;
        }

        /// <summary>Runs a statement with its values as parameters @p0, @p1, …; gives its rows.</summary>
        public static DataTable Query(string sql, params object[] values)
        {
            using (var connection = new NpgsqlConnection("Host=" + Host + ";Username=" + User + ";Password=" + Password + ";Database=" + Name))
            using (var command = new NpgsqlCommand(sql, connection))
            {
                for (int i = 0; i < values.Length; i++) command.Parameters.AddWithValue("p" + i, values[i]);
                connection.Open();
                var table = new DataTable();
                table.Load(command.ExecuteReader());
                return table;
            }
        }
    }
}
