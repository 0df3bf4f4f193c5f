using System;
using System.Data.OleDb;
using System.Reflection;
using IBM.Data.DB2.iSeries;
using System.Runtime.CompilerServices;

namespace Gartania
{
    /// <summary>
    /// Probe class for the IBM i Access providers: whether the DB2 for i provider can be loaded,
    /// its version, and the operating system's bitness.
    /// </summary>
    public class checkiaccess
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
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

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool Is64BitSystem()
        {
            return Environment.Is64BitOperatingSystem;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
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
