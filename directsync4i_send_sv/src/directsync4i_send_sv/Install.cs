/*
 * Installer that installation tools find through RunInstaller(true). It registers one service that
 * runs as LocalSystem and starts automatically, and takes the service's description and name from
 * StringTable entries.
 */
namespace directsync4i_send_sv
{
    using System.ComponentModel;
    using System.Configuration.Install;
    using System.ServiceProcess;

    [RunInstaller(true)]
    public class Install : Installer
    {
        private ServiceInstaller serviceInstaller;
        private ServiceProcessInstaller processInstaller;

        public Install()
        {
            processInstaller = new ServiceProcessInstaller();
            serviceInstaller = new ServiceInstaller();
            processInstaller.Account = ServiceAccount.LocalSystem;
            serviceInstaller.StartType = ServiceStartMode.Automatic;
            serviceInstaller.Description = StringTable.Get(1332);
            serviceInstaller.ServiceName = StringTable.Get(1414);
            // Both installers go into Installers, because the service installer relies on the
            // process installer for the account the service runs under.
            Installers.Add(serviceInstaller);
            Installers.Add(processInstaller);
        }
    }
}
