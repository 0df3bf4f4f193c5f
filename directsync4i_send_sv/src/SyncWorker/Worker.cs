/*
 * Runs the loop that Service1 starts on its own thread. Run checks stopRequested every 100
 * milliseconds and returns once Stop sets it; this is how a service stop reaches that thread. It
 * also keeps connection details (system name, user, data queue, library, connection string),
 * directory paths, status flags and a public logger, thread list and Threadinfo.
 */
namespace SyncWorker
{
    internal class Worker
    {
        private bool isRunning;
        private global::System.Diagnostics.EventLog eventLog;
        public global::Logging.FileLogger logger;
        private global::System.Threading.Thread workerThread;
        private global::System.Diagnostics.Process process;
        /// <summary>
        /// An untyped ArrayList, so items come back as object and need a cast when read.
        /// </summary>
        public global::System.Collections.ArrayList threads;
        public global::directsync4i_send_sv.Threadinfo threadInfo;
        public bool isEnabled;
        private string systemName;
        private string userId;
        private string dataQueueName;
        private string libraryName;
        private string connectionString;
        private string logDirectory;
        private string sendDirectory;
        private string archiveDirectory;
        private string statusText;
        private bool isConnected;
        private bool isBusy;
        private bool stopRequested;
        private string lastError;

        public void Run()
        {
            // Stop is called from the service's control thread; this loop sees the flag on its
            // next pass and then returns.
            while (!stopRequested)
            {
                // Sleeping between checks keeps the idle loop from spinning a CPU core.
                global::System.Threading.Thread.Sleep(100);
            }
        }

        public void ProcessThread(global::directsync4i_send_sv.Threadinfo info)
        {
        }

        public void UploadFiles(global::directsync4i_send_sv.Threadinfo info)
        {
        }

        public void Connect()
        {
        }

        private void Disconnect()
        {
        }

        public void Sync()
        {
        }

        private void HandleTick(object state)
        {
        }

        private void Cleanup()
        {
        }

        /// <summary>
        /// Only sets the flag and returns at once; it does not wait for Run to exit.
        /// </summary>
        public void Stop()
        {
            stopRequested = true;
        }
    }
}
