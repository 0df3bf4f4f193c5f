/*
 * Runs as a Windows service whose worker thread waits until it is told to stop. Main passes
 * Service1 to the service runtime. OnStart creates a DoIt and runs its Start loop on a new thread,
 * and OnStop clears the flag that loop polls. The installer class registers the service so it
 * starts automatically under the LocalSystem account.
 */
using System;
using System.ComponentModel;
using System.Configuration.Install;
using System.Diagnostics;
using System.ServiceProcess;
using System.Threading;
using Npgsql;


namespace BrareVio
{
    class DB_Interface
    {
		 public DB_Interface()
        {
         } 
        
	}
	class DoIt
	
	{
		private bool _keepRunning;
		private EventLog myEventLog;
		private string pgmpfad =@"c:\users\devuser\source\directsync4e\BrareVio.Exe";
        
		private string pgmpfad2 = @"c:\users\devuser\source\directsync4e\";


		public Writelog logwriter;
		private string quellip;
		private string quelluser;
		private string quellpassw;
		private string db2server;
		private string db2user;
		private string db2passw;
		private bool _gestartet;
		private bool _debugger;
		private ProcessDb mydb2;
		private string fehlerstatus;
		
		
		/// <summary>
		/// Blocks the calling thread and checks _keepRunning every 100 ms, so a call to Stop takes
		/// effect within about one sleep interval. The loop does no other work.
		/// </summary>
		public void Start()
		{
			// runs until Stop is called
			_keepRunning = true;
			while (_keepRunning)
			{
				Thread.Sleep(100);
			}
		}
		public void StartStopDtaqThread ()
		{
		}   
		private void StarteBatchJobs(string DtaQ)
		{
		}
		/// <summary>
		/// Only clears the flag and returns at once. It does not wait for the loop in Start to
		/// exit.
		/// </summary>
		public void Stop ()
		{
			_keepRunning = false;
		}
		
		public DoIt ()
        {

            Console.WriteLine("pgmpfad: " + pgmpfad);
            
        }
    }
	/// <summary>
	/// RunInstaller(true) lets installation tools find this class and apply the service and process
	/// installers it adds.
	/// </summary>
	[RunInstaller(true)]
	public class Install : System.Configuration.Install.Installer
	{
		
		private System.ServiceProcess.ServiceInstaller serviceInstaller1;
		private System.ServiceProcess.ServiceProcessInstaller processInstaller;
		
		public Install()
		{
			processInstaller  = new ServiceProcessInstaller ();
			serviceInstaller1 = new ServiceInstaller ();

			processInstaller.Account = ServiceAccount.LocalSystem;
			serviceInstaller1.StartType = ServiceStartMode.Automatic;
			serviceInstaller1.Description = "Synchronisiert Quell-DB und Kopie-DB";
			serviceInstaller1.ServiceName  = "Directsync4eService";
			Installers.Add(serviceInstaller1);
			Installers.Add(processInstaller);
		}
	}
	class ProcessDb
	{
		private string _fehlerStatus;
		private string _sqlUpdateKeepOnRunning;
		private NpgsqlConnection  _dbConnect;
		private NpgsqlCommand _dbCommand;
		public string OpenDbConnection(string Server, string User, string Password)
		{
            return null;
        }
		public bool WriteKeepOnRunning(string startstop)
		{
            return true;
        }
		public void CloseDbConnection()
		{
		}
	}
	public class Service1 : ServiceBase
	{
		private DoIt srvdoit;
        
		private System.ComponentModel.IContainer components = null;

        public Service1()
        {
			InitializeComponent();

		}
		/// <summary>
		/// Start runs on its own thread so that OnStart can return to the service control manager
		/// promptly. The thread reference is not kept.
		/// </summary>
		protected override void OnStart(string[] args)
		{
			srvdoit = new DoIt ();
			Thread drehscheibe = new Thread(new ThreadStart (srvdoit.Start));
			drehscheibe.Start();
		}
		/// <summary>
		/// The null check covers a stop request that arrives before OnStart has created srvdoit.
		/// </summary>
		protected override void OnStop()
		{
			// hier die Files zumachen
			if (srvdoit != null)
				srvdoit.Stop();  
		}
		/// <summary>
		/// Managed components are released only when disposing is true. base.Dispose runs in both
		/// cases.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container ();
			this.ServiceName = "Service2";
		}

    }
	/// <summary>
	/// Der Haupteinstiegspunkt für die Anwendung.
	/// </summary>
	static class Program
	{
        /// <summary>
        /// ServiceBase.Run blocks while the listed services run.
        /// </summary>
        static void Main()
        {
            System.ServiceProcess.ServiceBase[] ServicesToRun;
            ServicesToRun = new System.ServiceProcess.ServiceBase[] 
			{ 
					new Service1()
			};
            System.ServiceProcess.ServiceBase.Run(ServicesToRun);
        }
    }
	class Writelog
	{
		private System.IO.StreamWriter writer;
		private System.IO.FileInfo logdat;
		
		public Writelog(string dateiname)
		{
		}
		public void add(string logtext)
		{
		}
		public void close ()
        {
        }
    }
}
