/*
 * Appends text lines to a log file. Create it, call add for each message, then call close to flush
 * the text and release the file.
 */
using System.IO;

namespace directsync4e_synchronizer_batch
{
    class Writelog
    {
        private StreamWriter writer;
        private FileInfo logdat;       

        public Writelog(string dateiname)
        {           
            // The true argument opens in append mode, so successive runs extend the same file.
            writer = new StreamWriter(dateiname, true);
           
            logdat = new FileInfo("datasync-logcontent");            
        }

        public void add(string logtext)
        {          
            writer.WriteLine(logtext);
        }

        public void close()
        {
            writer.Close();                       
        }


    }
}
