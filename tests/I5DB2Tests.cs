/*
 * Tests i5DB2 against the local PostgreSQL database: select results, error codes left in DBFehler,
 * and selectinto, which copies a query's rows into a table of an .mdb file read here through
 * SQLite. Success leaves DBFehler as 0000. A failure leaves a four-digit code, a space and the
 * message. The KRA case shows that giving selectinto a date keeps the existing table and replaces
 * rows only from that date on.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using directsync4i_DB24i_Test;
using Mono.Data.Sqlite;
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
            // Results land in a table named MITADORDaten.
            Assert.Equal("KRA", ds.Tables["MITADORDaten"].Rows[0]["tabelle"]);
        }

        [Fact]
        public void AFailingOpenOrRunLeavesItsCodeInDBFehler()
        {
            var db = new i5DB2();
            db.Open(Db.Host, Db.User, "wrong password", "");
            // A failed open leaves code 6003. A failed statement after a good open leaves 6004
            // followed by the database message.
            Assert.StartsWith("6003 ", db.DBFehler);

            db.Open(Db.Host, Db.User, Db.Password, "");
            db.Run("DROP TABLE no_such_table");
            db.Close();
            Assert.StartsWith("6004 ", db.DBFehler);
            Assert.Contains("no_such_table", db.DBFehler);
        }
   
        [Fact]
        public void SelectintoCopiesTheQueryIntoANewTableOfTheAccessFile()
        {
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".mdb");
            IDB_Interface db = new i5DB2();
            db.Open(Db.Host, Db.User, Db.Password, "");
            // Covers an integer, a varchar holding a quote, a numeric and a boolean. With no date
            // given, the ARTIKEL table is made from the query.
            db.selectinto("SELECT * FROM (VALUES (1, 'Schraube'::varchar(20), 0.25::numeric(8,2), true), (2, 'Mutter''s', 0.10, false), (3, 'Bolzen', 1.50, true)) AS t(nr, bez, preis, lager)", file, "ARTIKEL", "", "", "");
            db.Close();
            // DBZaehler counts the rows copied, three here.
            Assert.Equal(3, db.DBZaehler);
            Assert.Equal("0000", db.DBFehler);
            // Numerics come back without trailing zeros (0.10 reads 0.1), and booleans read True
            // or False.
            Assert.Equal(new[] { "1 Schraube 0.25 True", "2 Mutter's 0.1 False", "3 Bolzen 1.5 True" }, Access(file, "SELECT * FROM ARTIKEL"));
        }

        [Fact]
        public void SelectintoKraWithAWhereKeepsTheTableAndReplacesTheRowsFromTheDateOn()
        {
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".mdb");
            // Prepares KRA with one row before the date and one on it.
            Access(file, "CREATE TABLE KRA (KRDAT INTEGER PRIMARY KEY, LITER Numeric(8 , 2)); INSERT INTO KRA VALUES (20261130, 40.5), (20261201, 30)");
            IDB_Interface db = new i5DB2();
            db.Open(Db.Host, Db.User, Db.Password, "");
            db.selectinto("SELECT * FROM (VALUES (20261201, 31.00), (20261202, 12.25)) AS t(krdat, liter) where krdat >= 20261201", file, "KRA", "", "", "20261201");
            db.Close();
            Assert.Equal("0000", db.DBFehler);
            // The row before the date keeps 40.5, the row on the date is replaced by 31, and the
            // later row is added.
            Assert.Equal(new[] { "20261130 40.5", "20261201 31", "20261202 12.25" }, Access(file, "SELECT * FROM KRA ORDER BY KRDAT"));

            // A row kept from before the date cannot go in again; its error stays though a later row goes in.
            db = new i5DB2();
            db.Open(Db.Host, Db.User, Db.Password, "");
            db.selectinto("SELECT * FROM (VALUES (20261130, 41.00), (20261203, 5.00)) AS t(krdat, liter) where krdat >= 20261130", file, "KRA", "", "", "20261203");
            db.Close();
            // 6002 marks the failed insert. The kept row still shows its old value 40.5.
            Assert.StartsWith("6002 ", db.DBFehler);
            Assert.Equal(new[] { "20261130 40.5", "20261201 31", "20261202 12.25", "20261203 5" }, Access(file, "SELECT * FROM KRA ORDER BY KRDAT"));
        }

        /// <summary>Runs SQL on the Access file (a SQLite file under the stand-in) and gives each row's values.</summary>
        private static List<string> Access(string file, string sql)
        {
            var rows = new List<string>();
            using (var connection = new SqliteConnection("Data Source=" + file))
            {
                connection.Open();
                using (var reader = new SqliteCommand(sql, connection).ExecuteReader())
                    while (reader.Read())
                    {
                        var values = new object[reader.FieldCount];
                        reader.GetValues(values);
                        // Values are joined with single spaces, so the row 3, Bolzen, 1.50, true
                        // reads 3 Bolzen 1.5 True.
                        rows.Add(string.Join(" ", values));
                    }
            }
            return rows;
        }
    }
}
