/*
 * Exercises PostGresDB through Run, select, ExecuteReader and InsertTriggerData against the local
 * database. It also covers the method-prefixed messages left in DBFehler when a call fails, and
 * PostGresHandler writing a utilisation row. Marks built from GUIDs keep each test's rows apart.
 */
using System;
using System.Data;
using directsync4i_db;
using Xunit;

namespace BackEnd.Tests
{
    public class PostGresDBTests
    {
        [Fact]
        public void RunsSqlFillsADataSetAndReturnsAReader()
        {
            string mark = Guid.NewGuid().ToString();
            var db = Db.Open();
            // The GUID mark holds no quote, so it can be pasted into the SQL text unescaped.
            db.Run("INSERT INTO utilisation_analysis(timestamp, asfields) VALUES ('run', '" + mark + "')");
            var ds = new DataSet();
            db.select("SELECT asfields FROM utilisation_analysis WHERE asfields = '" + mark + "'", ds);
            Assert.Equal(mark, ds.Tables[0].Rows[0][0]);
            using (IDataReader reader = db.ExecuteReader("SELECT timestamp FROM utilisation_analysis WHERE asfields = '" + mark + "'"))
            {
                Assert.True(reader.Read());
                Assert.Equal("run", reader.GetString(0));
            }
            db.Close();
            // A run with no failures leaves DBFehler null rather than empty.
            Assert.Null(db.DBFehler);
        }

        [Fact]
        public void InsertTriggerDataStoresTheRecordAsUnhandled()
        {
            // Ten hex characters of a GUID give a file name unique to this run, used to find the
            // row again.
            string file = Guid.NewGuid().ToString("N").Substring(0, 10);
            var db = Db.Open();
            byte[] ebcdic = { 0xE2, 0xC1, 0xE3, 0xE9, 0x40, 0xF1, 0x00 };   // "SATZ 1" in EBCDIC, then a NUL byte
            db.InsertTriggerData(ebcdic, "PQ01", "PQLIB", file, "FLIB", "QUSER", "PGM1", "2026-12-13-10.00.00");
            db.Close();
            Assert.Null(db.DBFehler);

            DataRow row = Db.Query("SELECT trgbuffer, powerq_ernr, filelibrary, asprogramname, status FROM bufferwaiting WHERE file = @p0", file).Rows[0];
            // The raw bytes are stored unchanged, and the row starts in status unhandled.
            Assert.Equal(ebcdic, row["trgbuffer"]);
            Assert.Equal("PQ01", row["powerq_ernr"]);
            Assert.Equal("FLIB", row["filelibrary"]);
            Assert.Equal("PGM1", row["asprogramname"]);
            Assert.Equal("unhandled", row["status"]);
        }

        [Fact]
        public void AFailingStatementLeavesItsMessageInDBFehler()
        {
            var db = Db.Open();
            db.Run("INSERT INTO no_such_table VALUES (1)");
            // Each failing call sets a prefix naming its method, followed by the database message.
            Assert.StartsWith("Error in Run():", db.DBFehler);
            Assert.Contains("no_such_table", db.DBFehler);

            db.select("SELECT nothing FROM utilisation_analysis", new DataSet());
            Assert.StartsWith("Error in SELECT():", db.DBFehler);
            db.Close();

            var closed = new PostGresDB();
            // Even a failed Open reports through DBFehler rather than throwing.
            closed.Open(Db.Host, Db.User, "wrong password", Db.Name);
            Assert.StartsWith("Error in Open():", closed.DBFehler);
        }

        [Fact]
        public void HandlerWritesAUtilisationRowWithAQuoteIntact()
        {
            string mark = "O'Neil " + Guid.NewGuid();
            var handler = new PostGresHandler(Db.Host, Db.User, Db.Password);
            handler.openDB2();
            // CLRDB2 takes the timestamp and the field text. The quote in the mark checks that the
            // text is stored intact.
            handler.CLRDB2("2026-12-13 10:00", mark);
            handler.closeDB2();

            Assert.Equal("2026-12-13 10:00", Db.Query("SELECT timestamp FROM utilisation_analysis WHERE asfields = @p0", mark).Rows[0][0]);
        }
    }
}
