using System;
using System.Diagnostics;


namespace DeleteSourceInEvent
{
    class Program
    {
        /// <summary>
        /// Removes each listed event log source if it exists. The sources are handled in turn, so
        /// an exception from one stops the rest. Reading and deleting sources usually needs
        /// administrator rights.
        /// </summary>
        static void Main(string[] args)
        {
            EventLog evLog = new EventLog();
            // prüfen ob eine Quelle mit dem Namen directsync4i_Keep_Alive vorhanden ist
            if (EventLog.SourceExists("directsync4i_Keep_Alive") == true)
            {
                // lösche die Quelle
                EventLog.DeleteEventSource("directsync4i_Keep_Alive");
                // This is printed only after the deletion returns, so each message confirms that
                // its source was removed.
                Console.WriteLine("Quelle directsync4i_Keep_Alive gelöscht...");
            }
            // prüfen ob eine Quelle mit dem Namen directsync4i_MaintainDB2 vorhanden ist
            if (EventLog.SourceExists("directsync4i_MaintainDB2") == true)
            {
                // lösche die Quelle
                EventLog.DeleteEventSource("directsync4i_MaintainDB2");
                // Each source is checked on its own. One that is missing is skipped silently, and
                // the run goes on to the next.
                Console.WriteLine("Quelle directsync4i_MaintainDB2 gelöscht...");
            }
            // prüfen ob eine Quelle mit dem Namen ds4i_ReceivePowerQ vorhanden ist
            if (EventLog.SourceExists("ds4i_ReceivePowerQ") == true)
            {
                // lösche die Quelle
                EventLog.DeleteEventSource("ds4i_ReceivePowerQ");
                Console.WriteLine("Quelle ds4i_ReceivePowerQ gelöscht...");
            }
            // prüfen ob eine Quelle mit dem Namen directsync4i_Receive_SV vorhanden ist
            if (EventLog.SourceExists("directsync4i_Receive_SV") == true)
            {
                // lösche die Quelle
                EventLog.DeleteEventSource("directsync4i_Receive_SV");
                Console.WriteLine("Quelle directsync4i_Receive_SV gelöscht...");
            }
            // prüfen ob eine Quelle mit dem Namen directsync4i_Restart_SV vorhanden ist
            if (EventLog.SourceExists("directsync4i_Restart_SV") == true)
            {
                // lösche die Quelle
                EventLog.DeleteEventSource("directsync4i_Restart_SV");
                Console.WriteLine("Quelle directsync4i_Restart_SV gelöscht...");
            }
            // prüfen ob eine Quelle mit dem Namen  Directsync4i_Send_SV vorhanden ist
            if (EventLog.SourceExists("Directsync4i_Send_SV") == true)
            {
                // lösche die Quelle
                EventLog.DeleteEventSource("Directsync4i_Send_SV");
                Console.WriteLine("Quelle Directsync4i_Send_SV gelöscht...");
            }
            // Waits for a key so the messages stay visible before the console window closes.
            Console.ReadKey();
        }
    }
}
