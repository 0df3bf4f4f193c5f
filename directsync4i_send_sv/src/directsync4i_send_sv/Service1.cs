/*
 * A Windows service that creates a fresh Worker in each OnStart, runs it on its own thread and
 * returns at once. OnStop only asks that Worker to stop.
 */
namespace directsync4i_send_sv
{
    using System.ComponentModel;
    using System.ServiceProcess;
    using System.Threading;
    using SyncWorker;

    public class Service1 : ServiceBase
    {
        private Worker worker;
        private IContainer components;

        public Service1()
        {
            components = null;
            InitializeComponent();
        }

        protected override void OnStart(string[] args)
        {
            worker = new Worker();
            // A new Thread is a foreground thread by default, so the process stays alive until Run
            // returns after Stop.
            Thread workerThread = new Thread(new ThreadStart(worker.Run));
            workerThread.Start();
        }

        protected override void OnStop()
        {
            // Covers a stop that arrives before OnStart has created a worker.
            if (worker != null)
                worker.Stop();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
            ServiceName = StringTable.Get(2872);
        }
    }
}
