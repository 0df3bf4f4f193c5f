/*
 * Checks that MarkAsProcessed, called before openDB2, both returns and stores an error text. Once
 * the handler is opened, it writes a utilisation_analysis row with the quote in the value intact.
 */
using System;
using directsync4i_Restart_SV;
using Xunit;

namespace BackEnd.Tests
{
    public class PostGreHandlerTests
    {
        [Fact]
        public void MarkAsProcessedWritesTheRowOrReturnsTheErrorText()
        {
            // The quote checks that the value reaches the database unbroken, and the GUID keeps
            // the row unique.
            string mark = "O'Neil " + Guid.NewGuid();
            DBHandlerBase handler = new PostGreHandler(Db.Host, Db.User, Db.Password);
            Assert.StartsWith("Error in MarkAsProcessed():", handler.MarkAsProcessed("2026-12-13 10:00", mark));
            Assert.StartsWith("Error in MarkAsProcessed():", handler.DBFehler);

            handler.openDB2();
            Assert.Equal("", handler.MarkAsProcessed("2026-12-13 10:00", mark));
            handler.closeDB2();
            Assert.Equal("2026-12-13 10:00", Db.Query("SELECT timestamp FROM utilisation_analysis WHERE asfields = @p0", mark).Rows[0][0]);
        }
    }
}
