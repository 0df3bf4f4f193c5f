using System;
using System.IO;

namespace BackEnd.Tests
{
    /// <summary>
    /// One IBM i host folder for the test run, given to the cwbx stand-in as IBMI_ROOT.
    /// </summary>
    public static class IbmiHost
    {
        public static readonly string Root = Path.Combine(Path.GetTempPath(), "ibmi-" + Guid.NewGuid().ToString("N"));

        static IbmiHost()
        {
            Environment.SetEnvironmentVariable("IBMI_ROOT", Root);
        }

        /// <summary>Makes a system of a name of its own with the data queue LIB/QUEUE in it.</summary>
        public static string NewSystem(string lib, string queue, out string queueFolder)
        {
            string system = "sys" + Guid.NewGuid().ToString("N").Substring(0, 8);
            queueFolder = Queue(system, lib, queue);
            return system;
        }

        public static string Queue(string system, string lib, string queue)
        {
            return Directory.CreateDirectory(Path.Combine(Root, system, "qsys.lib", lib + ".lib", queue + ".dtaq")).FullName;
        }

        /// <summary>Puts an entry in whole, so that a reader never sees it half written.</summary>
        public static void Entry(string queueFolder, string name, string key, string data)
        {
            string written = Path.Combine(Root, Guid.NewGuid().ToString("N"));
            File.WriteAllText(written, key + "\n" + data);
            File.Move(written, Path.Combine(queueFolder, name));
        }
    }
}
