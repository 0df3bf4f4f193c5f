/*
 * Entry point the Windows service control manager launches: it hands a single Service1 to
 * ServiceBase.Run, which blocks while the service runs.
 */
namespace Host
{
    using System.ServiceProcess;
    using directsync4i_send_sv;

    internal static class Program
    {
        private static void Main()
        {
            ServiceBase[] servicesToRun = new ServiceBase[1];
            servicesToRun[0] = new Service1();
            ServiceBase.Run(servicesToRun);
        }
    }
}
