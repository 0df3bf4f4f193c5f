/*
 * Connects to an IBM i system and one of its data queues, and forwards queue entries to a
 * PostgreSQL stored procedure. OpenDtaqConnection and OpenDbConnection must succeed first.
 * ReceiveDtaq then peeks the next entry, passes its text to DS_TRG_AS400toDB and removes the entry
 * only after the call succeeds. The last peeked entry is kept in _senderInfo, which KeepOnRunning
 * checks for the stop entry. Results come back as strings, Ok or text starting with Fehler, rather
 * than exceptions, and CloseDbConnection and SignOffi release the connections.
 */
using System;

using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Data;
using System.Data.Odbc;
using System.Net.Mail;
using cwbx;
using directsync4i_config;

namespace directsync4e_synchronizer_batch
{
   class processDTAQ 
   {
      private AS400System _ibmi;
      private DataQueue _dtaq;
      private IcwbxStringConverter _stringConverter;
      private string _fehlerStatus;
      /// <summary>
      /// Last entry peeked by ReceiveDtaq; KeepOnRunning and CloseDbConnection also read and
      /// overwrite it.
      /// </summary>
      private object _senderInfo;

      private Npgsql.NpgsqlCommand _dbCommand2;
      private Npgsql.NpgsqlConnection _dbConnect;
      private Npgsql.NpgsqlDataReader _dbReader;
      private string _sqlSelect;
      private bool _connected;



      public string OpenDtaqConnection(string quellip, string quelluser, string quellpassw, string dqname, string dqlib)
      {
            try
            {
                  _ibmi = new AS400System();
                  _stringConverter = _ibmi.ConvTable;

                  _ibmi.NLV = _stringConverter.AS400CCSID;

                  _ibmi.DefaultQueryTimeOut = 0; // keine Time Outs

                  _ibmi.Define(quellip);
                  _ibmi.UserID = quelluser;
                  _ibmi.Password = quellpassw;
                  _ibmi.Connect(cwbcoServiceEnum.cwbcoServiceRemoteCmd);

                  // Queue and library names get eight trailing blanks before the lookup, so a
                  // queue named ORDERS is looked up as ORDERS followed by eight blanks.
                  _dtaq = _ibmi.Dtaqs.Item(dqname + "        "); // DB2-DTAQ = oder Zielname des CreateDataQ
                  _dtaq.Library = dqlib + "        ";

                  // Only a definite True counts as existing, and any other TriState value is
                  // reported as a missing queue.
                  if (_dtaq.Exists == cwbx.TriState.True) { }
                  else
                  {
                        return "Fehler:Die DataQ  - " + dqname + "  in der Library - " + dqlib + " wurde nicht gefunden";
                  }

            }
            catch (System.Exception unexp_Exception_Err)
            {
                  // Any exception during connect or lookup is returned as text, so the caller
                  // stops on the Fehler prefix.
                  return "Fehler:Die Quelldatenbank ist nicht zu öffnen. Vorgang wird beendet, bitte erneut anmelden mit Verbindung zum IBMI. " + unexp_Exception_Err.Message;
            }

            return ("Ok");
      }

      public string OpenDbConnection(string Server, string User, string Password)
      {
            try
            {
                //  3. Verbindungsobjekt erzeugen 
                _dbConnect = new Npgsql.NpgsqlConnection("Server=" + Server + ";User ID=" + User + ";Password=" + Password + ";Timeout=0;Command Timeout=0;");
                _dbConnect.Open();     
               
            }
            catch (Npgsql.NpgsqlException exi1)
            {
                return "Fehler:Bei der Verbindung " + exi1.Message;
            }
            catch (System.Exception exi)
            {
                return "Fehler:Bei der Verbindung " + exi.Message;
            }

            return ("Ok");
      }


      /// <summary>
      /// Opens a connection only while _connected is false and then sets the flag, so repeated
      /// calls keep the first connection.
      /// </summary>
      private void CheckConnection()
      {
         if (!_connected) 
         {
            _dbConnect = new Npgsql.NpgsqlConnection("Server=192.168.1.76;User ID=postgres;Password=<password>");
            _dbConnect.Open();
            _connected = true;
         }
      }

      public string ReceiveDtaq()
      {          
          try
          {
                    // Peek with a wait of 0 returns the first entry without removing it, so a
                    // failure further down leaves the entry in the queue for the next call.
                    _senderInfo = _dtaq.Peek(0, out _);
                    
                // An entry whose first five characters are blank counts as empty and stays in the
                // queue. Text shorter than five characters makes Substring throw, which ends in
                // the generic Fehler reply.
                if (_senderInfo.ToString().Substring(0, 5).Trim() == "") { return "Ok"; }
                    
                    _dbCommand2 = new Npgsql.NpgsqlCommand();
                    _dbCommand2.Connection = _dbConnect;
                                                         

                         // The stored procedure gets the entry text through the named parameter
                         // satzinhalt, along with fixed arguments.
                         _sqlSelect = "call DS_TRG_AS400toDB(" +
                                    "person_as400('S')," +
                                    "@satzinhalt," +
                                    "'directsync4i_erweitert'," +
                                    "''," +
                                    "'<DSIADDON></DSIADDON>')";


                    _dbCommand2.CommandText = _sqlSelect;
                    _dbCommand2.CommandType = CommandType.Text;                                                             
                    // The entry text is HTML-decoded before sending, so &amp; in the entry arrives
                    // as &.
                    _dbCommand2.Parameters.AddWithValue("satzinhalt", WebUtility.HtmlDecode(_senderInfo.ToString()));
                    _dbCommand2.ExecuteNonQuery();

                    // The entry is removed only after ExecuteNonQuery succeeds, so failed entries
                    // stay in the queue.
                    _dtaq.Read(0, out _);                    
            }
          catch (Npgsql.PostgresException pexi)
          {
              // For this message text the entry is removed anyway, and an error is still returned,
              // which ends the batch loop. If the removal itself throws, the method falls through
              // and returns Ok.
              if (pexi.MessageText == "MPSRTRG4E0010" )                  // Doppelsatz soll immer aufgerunden werden, aus der DTAQ gelöscht werden
              {
                  try
                  {
                        
                        _dtaq.Read(0, out _);                        
                        return "Fehler:" + pexi.Message.ToString();        // OHNE Gänsefüßchen
                  }
                  catch { }
              }
              else
              {               
                      // Any other database error leaves the entry in the queue.
                      return "Fehler:Pexi-Verarbeitung " + pexi.Message.ToString(); // OHNE Gänsefüßchen
              }
          }
          catch (System.Exception unexp_Exception_Err)
          {
              _fehlerStatus = "Fehler " + unexp_Exception_Err.Message;
              return "Fehler:" + unexp_Exception_Err.Message + " ";
          }

          return ("Ok");

     }


      public void CloseDbConnection()
      {
            try
            {
                // Sets _senderInfo to the padded stop value, so KeepOnRunning reports false
                // afterwards. The result of the following peek is not stored.
                _senderInfo = "NIX                                                                                                                                                                                                                                                                                                                                                                                                                ";
                _dtaq.Peek(0, out _);

                while (_senderInfo.ToString().Substring(0, 3) != "NIX")
                {
                    // Abbruch -- wird von der Maske wieder neu aufgerufen, wenn notwendig
                }

                _fehlerStatus = "Normales Ende Quellsystem-Abmeldung";
            }
            catch (System.Exception unexp_Exception_Err)
            {
                _fehlerStatus = "Fehler " + unexp_Exception_Err.Message;
            }
            finally
            {
                // Runs whether or not the peek fails, so the database connection is closed in both
                // cases.
                if (_dbConnect != null) _dbConnect.Close();
                if (_dbReader != null) _dbReader.Close();
            }

            Console.WriteLine(_fehlerStatus);
      }

      /// <summary>
      /// Returns false only when _senderInfo exactly equals the blank-padded NIX string. Null or
      /// any other value returns true, including NIX with different padding.
      /// </summary>
      public bool KeepOnRunning()
      {
          bool _antwort;
          _antwort = true;

          // Abbruchkriterium eingefügt:
          // wenn ein Transsatz mit NIX eingeht

          if (Equals(_senderInfo, "NIX                                                                                                                                                                                                                                                                                                                                                                                                                "))
          {
            _antwort = false;
          }
          else
          {
             _antwort = true;
          }

          return (_antwort);
      }


      public void SignOffi()
      {
         // Requires OpenDtaqConnection to have created _ibmi; otherwise this throws.
         _ibmi.SignOff();
      }




   }
}
