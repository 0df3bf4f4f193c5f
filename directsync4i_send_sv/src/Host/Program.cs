namespace Host
{
    using System.ServiceProcess;
    using directsync4i_send_sv;

    internal static class Program
    {
        private static void Main()
        {
            ServiceBase[] o;
            ServiceBase[] s = new ServiceBase[1];
            s[0] = new Service1();
            o = s;
            // Blocks until every service in the array has stopped. It works only when the service
            // control manager starts the process.
            ServiceBase.Run(o);
        }
    }
}
