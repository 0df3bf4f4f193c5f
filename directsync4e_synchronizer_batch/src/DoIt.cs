/*
 * Drives one batch run for a single data queue. Start loads the source-system, PostgreSQL and
 * log-path settings from the config table, then opens the IBM i data queue and the database
 * through processDTAQ. It then moves queue entries into the database until an error reply, the
 * stop entry or the iteration cap ends the loop. The helper calls report failure as strings
 * starting with "Fehler", and a run that does not throw finishes by closing the database and
 * signing off the IBM i system.
 */
using System;
using System.Net.Sockets;
using System.Text;
using System.Data;
using System.Data.Odbc;
using MySql.Data.MySqlClient;
using Oracle.DataAccess.Client;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Diagnostics;
using directsync4i_config;

namespace directsync4e_synchronizer_batch
{
   class DoIt
   {
      /// <summary>
      /// Loop flag; it is cleared by a failed open, an error reply, the stop entry or the iteration
      /// cap.
      /// </summary>
      private bool _keepRunning;
      //EventLog-Objekt	    	    
      private EventLog myEventLog;
      //Logwriter
      private Writelog logwriter;


      private processDTAQ mydtaq;

      private string quellip;
      private string quelluser;
      private string quellpassw;
      private string db2server;
      private string db2user;
      private string db2passw;
      private string pgmpfad2;

      private bool debugger;

      /// <summary>
      /// Reset to 0 before the loop and compared with 20 inside it as a stop limit.
      /// </summary>
      private int zaehler4016;      
      /// <summary>
      /// Counts KeepOnRunning checks, and the loop stops once this reaches 100. The check before
      /// the loop makes it 1 and the k-th pass makes it k+1, so at most 99 entries are received per
      /// run.
      /// </summary>
      private int zaehlerkeeponrunning;


      public DoIt()
      {
      }

      public void Start(String DTAQ)     
      {     
            string antwort;         

            DbConfig DBC;
            DBC = new DbConfig();
            DBC.DbConnect();
            string statement = "select configname, configuration from " + DbConfig.DB_TABLE_CONFIG + " ";

            if (DBC.DataReader != null) DBC.DataReader.Close();
            DBC.ExecuteReader(statement);

            // Each row is one key/value pair. A key that appears twice keeps its last value, and
            // unknown keys are ignored.
            while (DBC.DataReader.Read())
            {

                if (DBC.DataReader.GetString(0).Equals("systemsync4iquell"))
                    quellip = DBC.DataReader.GetString(1);
                if (DBC.DataReader.GetString(0).Equals("systemsync4iquelluser"))
                    quelluser = DBC.DataReader.GetString(1);
                if (DBC.DataReader.GetString(0).Equals("systemsync4iquellkennwort"))
                    quellpassw = DBC.DataReader.GetString(1);
                if (DBC.DataReader.GetString(0).Equals("systemsync4idb2server"))
                    db2server = DBC.DataReader.GetString(1);
                if (DBC.DataReader.GetString(0).Equals("systemsync4idb2user"))
                    db2user = DBC.DataReader.GetString(1);
                if (DBC.DataReader.GetString(0).Equals("systemsync4idb2kennwort"))
                    db2passw = DBC.DataReader.GetString(1);
                if (DBC.DataReader.GetString(0).Equals("IAPTRACE"))
                    debugger = Convert.ToBoolean(DBC.DataReader.GetString(1));
                if (DBC.DataReader.GetString(0).Equals("systemsync4ijobstart"))
                    pgmpfad2 = DBC.DataReader.GetString(1);

            }

            DBC.DataReader.Close();
            DBC.DbClose();

            Console.WriteLine(pgmpfad2);
            // pgmpfad2 is prefixed directly, so it must end with a path separator. The writer is
            // opened and closed around each message, so the log file is not held open during the
            // run.
            logwriter = new Writelog(pgmpfad2 + "Batch-" + DTAQ + ".log");
            logwriter.add("Starte Batch-Verarbeitung für " + DTAQ.ToUpper());
            logwriter.close();

            // Starten der DTAQ---Behandlung
            mydtaq = new processDTAQ();
            antwort = mydtaq.OpenDtaqConnection(quellip, quelluser, quellpassw, DTAQ, "SAMPLE");

            if (antwort.StartsWith("Fehler"))
            {
                logwriter = new Writelog(pgmpfad2 + "Batch-" + DTAQ + ".log");
                logwriter.add(antwort);
                logwriter.close();
                
                Console.WriteLine(antwort);
                // Waits for console input so the message stays visible before the run winds down.
                Console.ReadLine();
                
                _keepRunning = false; // DTAQ wurde nicht gefunden, keine Verarbeitung
            }
            else
            {
                _keepRunning = true;

                antwort = mydtaq.OpenDbConnection(db2server, db2user, db2passw);

                if (antwort.StartsWith("Fehler"))
                {
                    logwriter = new Writelog(pgmpfad2 + "Batch-" + DTAQ + ".log");
                    logwriter.add(antwort);
                    logwriter.close();

                    Console.WriteLine(antwort);
                    Console.ReadLine();

                    _keepRunning = false; // Zieldatenbank nicht zu öffnen, keine Verarbeitung
                }

                zaehler4016 = 0;
                zaehlerkeeponrunning = 0;

                // _senderInfo is still null before the first receive, so this check returns true.
                if (_keepRunning) _keepRunning = mydtaq.KeepOnRunning();
                zaehlerkeeponrunning = zaehlerkeeponrunning + 1;

                while (_keepRunning == true)
                {
                    // Any reply starting with Fehler ends the loop. This includes the duplicate
                    // case, where the entry has already been removed from the queue.
                    antwort = mydtaq.ReceiveDtaq();

                    // 2018-03-26 - Fehler 4016 => bitte mit Abbruch abschließen
                    if (antwort.StartsWith("Fehler"))
                    {
                        _keepRunning = false;
                    }
                    else
                    {
                        processoracle(DTAQ);
                    }

                    if (zaehler4016 > 20)
                    {
                        _keepRunning = false;
                    }

                    if (_keepRunning) _keepRunning = mydtaq.KeepOnRunning();
                    zaehlerkeeponrunning = zaehlerkeeponrunning + 1;
                    if (zaehlerkeeponrunning >= 100)
                    {
                        _keepRunning = false;
                    }


                }

            }


            // Reached on every path that does not throw, including failed opens. CloseDbConnection
            // catches its own exceptions and skips a null database connection.
            mydtaq.CloseDbConnection();
            mydtaq.SignOffi();            

        }


      private void processoracle(string DTAQ)
      {

      }

      private void ProcessMySql(string DTAQ)
      {



      }

     

    }
}
