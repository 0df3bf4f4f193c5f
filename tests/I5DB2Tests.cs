using System.Data;
using directsync4i_DB24i_Test;
using Xunit;

namespace BackEnd.Tests
{
    public class I5DB2Tests
    {
        [Fact]
        public void SelectFillsMitadorDaten()
        {
            var db = new i5DB2();
            db.Open(Db.Host, Db.User, Db.Password, "");
            var ds = new DataSet();
            db.select("SELECT 'KRA' AS tabelle", ds);
            db.Close();
            Assert.Equal("0000", db.DBFehler);
            Assert.Equal("KRA", ds.Tables["MITADORDaten"].Rows[0]["tabelle"]);
        }

        [Fact]
        public void AFailingOpenOrRunLeavesItsCodeInDBFehler()
        {
            var db = new i5DB2();
            db.Open(Db.Host, Db.User, "wrong password", "");
            Assert.StartsWith("6003 ", db.DBFehler);

            db.Open(Db.Host, Db.User, Db.Password, "");
            db.Run("DROP TABLE no_such_table");
            db.Close();
            Assert.StartsWith("6004 ", db.DBFehler);
            Assert.Contains("no_such_table", db.DBFehler);
        }
    }
}
