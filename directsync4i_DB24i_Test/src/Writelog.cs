/*
 * Appends timestamped lines to a log file: the constructor opens the file for appending, add
 * writes one entry, and close releases the file.
 */
using System;
using System.IO;

namespace directsync4i_DB24i_Test
{
   class Writelog
    {
        // Logdatei Anlegen
       StreamWriter writer;
       FileInfo logdat;
        public Writelog(string dateiname)
        {
            
            logdat = new FileInfo(dateiname);
            writer = logdat.AppendText();
        }
        public void add(string logtext)
        {
            writer.WriteLine(DateTime.Now.ToString() + ": " + logtext);
            // Flushing puts each entry on disk at once.
            writer.Flush();
        
        }
        public void close()
        {
            writer.Close();
        }
    }
}
