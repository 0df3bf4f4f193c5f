using System;

namespace directsync4i_DB24i_Test
{
    /// <summary>
    /// Start: directsync4i_DB24i_Test.exe SYSTEM USER PASSWORD QUERY ACCESSFILE TABLE [KRADATE]
    /// </summary>
    static class Program
    {
        static void Main(string[] args)
        {
            IDB_Interface db = new i5DB2();
            db.Open(args[0], args[1], args[2], "");
            db.selectinto(args[3], args[4], args[5], "", "", args.Length > 6 ? args[6] : "");
            Console.WriteLine(db.DBZaehler);
            Console.WriteLine(db.DBFehler);
            db.Close();
        }
    }
}
