/*
 * Hosts a Windows service whose work loop runs on its own thread. ServiceProgram.Main passes a
 * Service1 to ServiceBase.Run. On start, Service1 builds a SyncWorker and starts a thread on its
 * Run method, which sets the running flag and then polls it every 100 ms. OnStop clears that flag
 * through SyncWorker.Stop, and the loop ends at its next check. Install registers the service to
 * start automatically as LocalSystem, under the same name that Service1 sets.
 */
using System.ComponentModel;
using System.ServiceProcess;
using System.Threading;
using Npgsql;
using System.IO;
using Logging;
using Gartania;
namespace Worker
{
    internal class SyncWorker
    {
        /// <summary>
        /// Written by Stop on the service's control thread and read by Run on the worker thread; in
        /// the shown code it is the only thing the two threads share.
        /// </summary>
        private bool running;
        private System.Diagnostics.EventLog eventLog;
        private string textSetting1;
        private string textSetting2;
        public FileLogger logger;
        private string textSetting3;
        private string textSetting4;
        private string textSetting5;
        private string textSetting6;
        private string textSetting7;
        private string textSetting8;
        private string textSetting9;
        private string textSetting10;
        private string textSetting11;
        private string textSetting12;
        private string textSetting13;
        private string textSetting14;
        private bool flag1;
        private bool flag2;
        private bool flag3;
        private bool flag4;
        private bool flag5;
        private bool flag6;
        private bool flag7;
        private bool flag8;
        private bool flag9;
        private bool flag10;
        private bool flag11;
        private bool flag12;
        private bool flag13;
        private bool flag14;
        private bool flag15;

        /// <summary>
        /// Blocks whoever calls it until Stop is called, which is why Service1 runs it on a
        /// separate thread rather than inside OnStart.
        /// </summary>
        public void Run()
        {
            // runs until Stop is called
            running = true;
            while (running)
            {
                // The sleep sets how late the loop notices Stop: a Stop that lands just after a
                // check ends the loop about 100 ms later.
                Thread.Sleep(100);
            }
        }

        public void Stop()
        {
            running = false;
        }

        private void LoadSettings()
        {
        }

        private void SetState(bool enabled)
        {
        }

        private void CheckConnection()
        {
        }

        public static void LogMessage(string message)
        {
        }

        public void ProcessFile(string path)
        {
        }

        private void ProcessRange(decimal start, decimal end)
        {
        }

        private void ProcessRangeAlternate(decimal start, decimal end)
        {
        }
     
        private void HandleConnection(DB2i5 connection)
        {
        }

        private void Cleanup()
        {
        }
    }
}

namespace directsync4i_Restart_SV
{
    /// <summary>
    /// The attribute lets the installer tool find this class when the assembly is installed as a
    /// service.
    /// </summary>
    [RunInstaller(true)]
    public class Install : System.Configuration.Install.Installer{
        private ServiceInstaller serviceInstaller;
        private ServiceProcessInstaller serviceProcessInstaller;

        public Install() 
        {
            serviceProcessInstaller = new ServiceProcessInstaller();
            serviceInstaller = new ServiceInstaller();
            // The process runs under the LocalSystem account, so no user name or password is asked
            // for at install time.
            serviceProcessInstaller.Account = ServiceAccount.LocalSystem;
            serviceInstaller.StartType = ServiceStartMode.Automatic;
            serviceInstaller.Description = "SERVICE_DESCRIPTION";
            // Same name as Service1.InitializeComponent sets, so the installed entry and the
            // running ServiceBase refer to one service.
            serviceInstaller.ServiceName = "SERVICE_NAME";
            Installers.Add(serviceInstaller);
            Installers.Add(serviceProcessInstaller);
        }
    }
}
namespace directsync4i_Restart_SV
{
    public class Service1 : System.ServiceProcess.ServiceBase
    {
        private Worker.SyncWorker worker;
        private IContainer components;

        public Service1()
        {
            components = null;
            InitializeComponent();
        }

        protected override void OnStart(string[] args)
        {
            // Each start builds a new worker, so no run state carries over from an earlier start.
            worker = new Worker.SyncWorker();
            // A new Thread is a foreground thread unless IsBackground is set, so the process stays
            // alive until Run returns.
            Thread workerThread = new Thread(new ThreadStart(worker.Run));
            workerThread.Start();
        }

        protected override void OnStop()
        {
            // Covers a stop that arrives before OnStart has created a worker.
            if (worker != null)
            {
                worker.Stop();
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Components are released only on an explicit Dispose, not when the finalizer calls
            // with disposing false.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
            ServiceName = "SERVICE_NAME";
        }
    }
}
namespace ServiceHost
{
     static class ServiceProgram
     {
        private static void Main()
        {
            ServiceBase[] servicesToRun = new ServiceBase[]
            {
                new directsync4i_Restart_SV.Service1()
            };
            // Hands control to the service control manager and returns only after the service has
            // stopped.
            ServiceBase.Run(servicesToRun);
        }
    }
}

namespace Logging
{
    class FileLogger
    {
        private StreamWriter writer;
        private FileInfo file;

        public FileLogger(string path)
        {
        }

        public void WriteLine(string text)
        {
        }

        public void Flush()
        {
        }
    }
}
