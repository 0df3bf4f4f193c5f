/*
 * Wraps a StreamWriter and a FileInfo for the log file whose path the constructor receives; Worker
 * holds one in its public logger field.
 */
namespace Logging
{
    internal class FileLogger
    {
        private global::System.IO.StreamWriter writer;
        private global::System.IO.FileInfo fileInfo;

        public FileLogger(string path)
        {
        }

        public void WriteLine(string message)
        {
        }

        public void Close()
        {
        }
    }
}
