using System;
using System.Data.OleDb;
using System.Reflection;
using IBM.Data.DB2.iSeries;

namespace Gartania
{
    /// <summary>
    /// Probe class for the IBM i Access providers: whether the DB2 for i provider can be loaded,
    /// its version, and the operating system's bitness.
    /// </summary>
    public class checkiaccess
    {
        public bool checki5adonet()
        {
            try
            {
                Assembly.Load("IBM.Data.DB2.iSeries");
                return true;
            }
            catch (Exception ex)
            {
                this.i5fehler = ex.Message;
                return false;
            }
        }

        public static bool Is64BitSystem()
        {
            return Environment.Is64BitOperatingSystem;
        }

        public string checki5version()
        {
            string result = "";
            try
            {
                result = Assembly.Load("IBM.Data.DB2.iSeries").GetName().Version.ToString();
            }
            catch (Exception ex)
            {
                this.i5fehler = ex.Message;
            }
            return result;
        }

        public string i5fehler;
    }
}
