/*
 * Writes timestamped lines to a log file, either one newly named for today's date or a shared
 * temp.log in a given folder. The parameterless constructor only picks a free dated name, and
 * Open() then creates that file. Open(Path, Filename) first renames an older temp.log to
 * Filename.log when the dates differ, then appends to temp.log. An Open call must come before Add.
 * Failures inside Open, Add and Close are caught and dropped rather than thrown.
 */
using System;
using System.IO;

namespace Gartania.Communication
{
    public class Logging : ILogInterface
    {
        public Logging()
        {
            string dateTime = DateTime.Now.ToString("yyyyMMdd");
            this.logFile = new FileInfo(dateTime + ".log");
            // If the dated name is taken, fileCounter starts at 1 and climbs until it finds a free
            // name; with X.log and X_1.log present, the result is X_2.log.
            if (this.logFile.Exists)
            {
                do
                {
                    this.fileCounter++;
                    dateTime = DateTime.Now.ToString("yyyyMMdd") + "_" + fileCounter;
                    this.logFile = new FileInfo(dateTime + ".log");
                }
                while (this.logFile.Exists);
            }
            // The name is relative, so the file goes in the current working directory, the same
            // place the Exists checks looked.
            this.logFileName = dateTime + ".log";
        }

        public void Open()
        {
            try
            {
                // If this throws, writer stays null, and every later Add fails silently inside its
                // own catch.
                this.writer = new StreamWriter(logFileName);
            }
            catch (Exception ex)
            {
            }
        }

        public void Open(string Path, string Filename)
        {
            try
            {
                string dateTime = DateTime.Now.ToString("yyyyMMdd");
                // Filename carries the date the current temp.log belongs to; on a new day temp.log
                // is renamed to that date before a fresh one is started, where there is a temp.log
                // and no file of that date yet.
                if (dateTime != Filename && File.Exists(Path + "temp.log") && !File.Exists(Path + Filename + ".log"))
                {
                    File.Move(Path + "temp.log", Path + Filename + ".log");
                    this.logFile = new FileInfo(Path + dateTime + ".log");
                }
                this.logFile = new FileInfo(Path + "temp.log");
                // The true argument appends, so one temp.log collects the entries of every Open on
                // the same day.
                this.writer = new StreamWriter(Path + "temp.log", true);
            }
            catch (Exception ex)
            {
            }
        }

        public void Add(string LogText)
        {
            try
            {
                // The timestamp becomes part of the format string and LogText fills {0}; each
                // entry ends with a CR LF pair.
                string format = DateTime.Now.ToString("dd.MM.yyyy HH:mm:ss") + " : {0}\r\n";
                this.writer.Write(format, LogText);
                // Flushing after each entry puts it on disk even if Close is never called.
                this.writer.Flush();
                this.NumberOfEntries = this.NumberOfEntries + 1;
            }
            catch (Exception ex)
            {
            }
        }

        public void Close()
        {
            try
            {
                this.writer.Close();
            }
            catch
            {
            }
        }

        public void Delete()
        {
            // This deletes whichever file logFile last named: the dated file from the constructor,
            // or temp.log after Open(Path, Filename). Unlike the other methods, it does not catch
            // exceptions.
            this.logFile.Delete();
        }

        private StreamWriter writer;

        private FileInfo logFile;

        private string logFileName;

        private int fileCounter;

        public int NumberOfEntries
        {
            get
            {
                return 0;
            }
            set
            {
            }
        }
    }
}
