using System.Data;
using directsync4i_db;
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

        public static DataTable Query(string sql)
        {
            var db = Open();
            var ds = new DataSet();
            db.select(sql, ds);
            db.Close();
            Assert.Null(db.DBFehler);
            return ds.Tables[0];
        }
    }
}
