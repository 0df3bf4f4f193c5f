/*
 * Exercises the Gartania classes against the local PostgreSQL database and the folder-based IBM i
 * host from IbmiHost. DB2i5 and PGMCALL are checked on query results and error text. processDTAQ
 * is checked on sending, receiving, pinging and running commands through queue folders and a
 * joblog file. Logging is checked on how Open moves temp.log into a dated file, and checkiaccess
 * on what it reports about the machine.
 */
using System;
using System.Data;
using System.IO;
using System.Threading;
using Gartania;
using Xunit;

namespace BackEnd.Tests
{
    public class DB2i5Tests
    {
        [Fact]
        public void SelectFillsTabelleAndAFailingSelectAppendsToDBFehler()
        {
            var db = new DB2i5();
            // Opens the database named system. A clean open leaves DBFehler empty, not null.
            db.Open(Db.Host, Db.User, Db.Password, "system");
            Assert.Equal("", db.DBFehler);

            var ds = new DataSet();
            db.select("SELECT 'eins' AS wert", ds);
            // Results land in a table named Tabelle inside the given DataSet.
            Assert.Equal("eins", ds.Tables["Tabelle"].Rows[0]["wert"]);

            // Each failed select adds a part starting with " + " to DBFehler instead of replacing
            // it, so the last part names the second missing table.
            db.select("SELECT * FROM no_such_table", ds);
            db.select("SELECT * FROM no_such_table2", ds);
            db.Close();
            Assert.StartsWith(" + ", db.DBFehler);
            Assert.Contains("no_such_table2", db.DBFehler.Substring(db.DBFehler.LastIndexOf(" + ")));
        }
    }

    public class PGMCALLTests
    {
        [Fact]
        public void RetrieveDataAreaReturnsTheThirdColumnOrTheErrorText()
        {
            var call = new PGMCALL();
            // Gives the third column of the first row, so SELECT 1, 2, 'INHALT' yields INHALT. A
            // failing query gives its error text instead.
            Assert.Equal("INHALT", call.RetrieveDataArea(Db.Host, "LIB", "DTAARA", Db.User, Db.Password, "SELECT 1, 2, 'INHALT'", ""));
            Assert.Contains("no_such_table", call.RetrieveDataArea(Db.Host, "LIB", "DTAARA", Db.User, Db.Password, "SELECT * FROM no_such_table", ""));
        }
    }

    public class ProcessDTAQTests
    {
        private static processDTAQ Open(string lib, string queue, out string system, out string queueFolder)
        {
            // A fresh system per test keeps the queues of different tests apart. An empty return
            // means the connection opened with no messages.
            system = IbmiHost.NewSystem(lib, queue, out queueFolder);
            var dtaq = new processDTAQ();
            Assert.Equal("", dtaq.openzielDTAQconnection(system, "USER", "PASSWORD", queue, lib));
            return dtaq;
        }

        [Fact]
        public void AnEntrySentIsReceivedBackWithItsKey()
        {
            var dtaq = Open("SAMPLE", "ORDERS", out _, out _);
            Assert.Equal("", dtaq.SendDtaQ("AUFTRAG 4711"));
            Assert.Equal("AUFTRAG 4711", dtaq.ReceiveDtaQ());
            // With no entry left and no wait, a receive gives an empty string.
            Assert.Equal("", dtaq.ReceiveDtaQ());
            dtaq.signoffquell();
        }

        [Fact]
        public void ReceiveWithAWaitTakesAnEntryThatArrivesDuringTheWait()
        {
            var dtaq = Open("SAMPLE", "LATE", out _, out string queueFolder);
            // The entry arrives about one second in, well inside the ten-second wait the receive
            // is given.
            var late = new Thread(() => { Thread.Sleep(1000); IbmiHost.Entry(queueFolder, "1", "SPAET", ""); });
            late.Start();
            Assert.Equal("SPAET", dtaq.ReceiveDtaQ(10));
            late.Join();
        }

        [Fact]
        public void PingReturnsTheReplyFoundOnItsReplyQueue()
        {
            var dtaq = Open("SAMPLE", "PING", out string system, out string queueFolder);
            // The reply is placed beforehand on the ENERGIEDS400/DSENRGDTAQ queue of the same
            // system, where the ping takes its answer from.
            IbmiHost.Entry(IbmiHost.Queue(system, "ENERGIEDS400", "DSENRGDTAQ"), "1", "*DSRETURN OK", "");
            Assert.Equal("*DSRETURN OK", dtaq.pingDTAQ("*DSPING"));
            // The ping also leaves its own text, followed by a newline, as the only entry file of
            // the opened queue. A later receive takes it back.
            Assert.Equal("*DSPING\n", File.ReadAllText(Directory.GetFiles(queueFolder)[0]));
            Assert.Equal("*DSPING", dtaq.ReceiveDtaQ());
        }

        [Fact]
        public void RunCommandsTextReachesTheJoblog()
        {
            var dtaq = Open("SAMPLE", "CMD", out string system, out _);
            Assert.Equal("", dtaq.RunCommand("SNDMSG MSG(HALLO) TOUSR(QSYSOPR)"));
            // The command text is appended to a joblog file in the system's folder, one line per
            // command.
            Assert.Equal("SNDMSG MSG(HALLO) TOUSR(QSYSOPR)" + Environment.NewLine, File.ReadAllText(Path.Combine(IbmiHost.Root, system, "joblog")));
        }

        [Fact]
        public void OpeningOnASystemThatDoesNotExistReturnsTheMessageCountAndText()
        {
            // No queue is opened first: the system name has no folder under the host root.
            string answer = new processDTAQ().openzielDTAQconnection("nosuchsystem", "USER", "PASSWORD", "Q", "LIB");
            // The answer starts with the message count, here 1, then a header. The message itself
            // is on the last line.
            Assert.StartsWith("1Messages - DTAQ connection ", answer);
            Assert.EndsWith(Environment.NewLine + "System nosuchsystem not found: no folder " + Path.Combine(IbmiHost.Root, "nosuchsystem"), answer);
        }
    }

    public class LoggingTests
    {
        [Fact]
        public void AddWritesDatedLinesAndOpenMovesAPastDaysTempLog()
        {
            // The trailing slash is needed because the test builds file paths by plain
            // concatenation.
            string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName + "/";
            // A temp.log left from an earlier day, in the CRLF line layout the log writes.
            File.WriteAllText(dir + "temp.log", "gestern\r\n");

            var log = new Gartania.Communication.Logging();
            // The named day has no file yet, so Open moves the old temp.log to that day's file and
            // starts a new temp.log.
            log.Open(dir, "20261201");
            log.Add("heute");
            log.Close();

            Assert.Equal("gestern\r\n", File.ReadAllText(dir + "20261201.log"));
            // Each line is a dd.MM.yyyy HH:mm:ss timestamp, a colon and the text, ended by CRLF.
            Assert.Matches(@"^\d\d\.\d\d\.\d{4} \d\d:\d\d:\d\d : heute\r\n$", File.ReadAllText(dir + "temp.log"));

            // Opening with today's date leaves temp.log in place, so the folder still holds just
            // the two files.
            log.Open(dir, DateTime.Now.ToString("yyyyMMdd"));
            log.Close();
            Assert.Equal(2, Directory.GetFiles(dir).Length);
        }

        [Fact]
        public void OpenWritesOnWhereThereIsNoTempLogOrThePastDaysFileExists()
        {
            string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName + "/";
            var log = new Gartania.Communication.Logging();
            // With no temp.log yet, Open just starts one.
            log.Open(dir, "20261201");
            log.Add("erste");
            log.Close();
            // Now the day's file exists, so the next Open keeps appending to temp.log and leaves
            // that file as written.
            File.WriteAllText(dir + "20261201.log", "gestern\r\n");
            log.Open(dir, "20261201");
            log.Add("zweite");
            log.Close();

            Assert.Equal("gestern\r\n", File.ReadAllText(dir + "20261201.log"));
            Assert.Matches(@"^.* : erste\r\n.* : zweite\r\n$", File.ReadAllText(dir + "temp.log"));
        }
    }

    public class CheckiaccessTests
    {
        [Fact]
        public void AnswersFromTheMachine()
        {
            var check = new checkiaccess();
            // The expected values come from the machine itself: the OS bitness and the version of
            // the loaded iDB2Connection assembly.
            Assert.True(check.checki5adonet());
            Assert.Equal(Environment.Is64BitOperatingSystem, checkiaccess.Is64BitSystem());
            Assert.Equal(typeof(IBM.Data.DB2.iSeries.iDB2Connection).Assembly.GetName().Version.ToString(), check.checki5version());
        }
    }
}
