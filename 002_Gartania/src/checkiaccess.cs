using System.Data.OleDb;
using IBM.Data.DB2.iSeries;
using System.Runtime.CompilerServices;

namespace Gartania
{
    /// <summary>
    /// Probe class for the IBM i Access providers; every check here returns a fixed value without
    /// touching the system.
    /// </summary>
    public class checkiaccess
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool checki5adonet()
        {
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool Is64BitSystem()
        {
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string checki5version()
        {
            string result = "";
            return result;
        }

        public string i5fehler;
    }
}
