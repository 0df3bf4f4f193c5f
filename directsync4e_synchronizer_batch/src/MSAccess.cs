/*
 * Wraps an OLE DB connection as one of the IDB_Interface targets, using the SQLOLEDB provider with
 * the server, catalog and credentials given to Open. Every operation first clears DBFehler and
 * then catches exceptions instead of throwing. A failed open leaves "Fehler" and a failed
 * statement leaves "Abbruch", so callers must test DBFehler after each call. Open must run before
 * the other methods, which all use the connection it stores. schemaselect also turns a schema
 * query into comma-separated text and writes it to a network stream.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.OleDb;
using directsync4i_config;

namespace directsync4e_synchronizer_batch
{
      class MSAccess : IDB_Interface
      {   
             private string dbfehler;
             /// <summary>
             /// Set by Open and used by every later call.
             /// </summary>
             private OleDbConnection Accessconnection;          

             public string DBFehler
             {
                   get
                   {
                        return dbfehler;
                   }

                   set
                   {
                        dbfehler = value;
                   }
             }
      

             public void Open(string ZielIP, string epuser, string epkennwort, string ZielDB)                                      
             {                         
                   dbfehler = null;                          
                   string sConnectionString = "Provider=SQLOLEDB;Data Source=" + ZielIP + ";Initial Catalog=" + ZielDB + ";User ID=" + epuser + ";Password=" + epkennwort + "; "; 
                   // The connection object is kept even when opening fails, so DBFehler is the
                   // only sign of a failed open.
                   Accessconnection = new OleDbConnection(sConnectionString);                                                          
                  
                   try
                   {
                         Accessconnection.Open();
                   }
                   catch (Exception)
                   {                         
                         dbfehler = "Fehler";                          
                   }
             }

            

          


             public void Run(string SQLBefehl)
             {
                   dbfehler = null;
                   try
                   {
                         OleDbCommand selectCommand = new OleDbCommand(SQLBefehl, Accessconnection);
                         // Any failure here, including a closed connection, is reported only
                         // through DBFehler = Abbruch.
                         selectCommand.ExecuteNonQuery();
                   }
                   catch (Exception)
                   {                                   
                         dbfehler = "Abbruch";
                         return;
                   }
             }

             public void select(string SQLBefehl, DataSet db_dataset)
             {
                   dbfehler = null;
                   try
                   {
                         OleDbDataAdapter dataAdapter = new OleDbDataAdapter(SQLBefehl, Accessconnection);
                         // Rows go into a table named tport. Filling the same DataSet again reuses
                         // that table instead of creating a new one.
                         dataAdapter.Fill(db_dataset, "tport");
                   }
                   catch (Exception)
                   {
                         dbfehler = "Abbruch";
                         return;
                   }
             }


             public void schemaselect(System.Net.Sockets.TcpClient tcp, string epid, string SQLBefehl, string i5library, string i5table, System.Net.Sockets.NetworkStream netstream)
             {
                   dbfehler = null;
                   OleDbDataReader leserTableslocal2 = null;
                   OleDbCommand schemaCommand = new OleDbCommand(SQLBefehl, Accessconnection);
                   try
                   {
                        leserTableslocal2 = schemaCommand.ExecuteReader();
                        string Schemadarstellung = "";
                        do
                        {
                              while (leserTableslocal2.Read())
                              {
                                    // The last field is the name of column 4, not its value.
                                    // Example: library LIB, table TAB, row values a to h and
                                    // column 4 named TYPE give LIB,TAB,a,b,c,d,e,f,g,h,TYPE
                                    // followed by a carriage return.
                                    string typedatum = Convert.ToString(leserTableslocal2.GetName(4));
                                    // Indexes 0 to 7 need at least eight columns. With fewer, the
                                    // indexer throws and the method ends with Abbruch.
                                    Schemadarstellung = Schemadarstellung + i5library + "," +
                                                                           i5table + "," +
                                                                           leserTableslocal2[0] + "," +
                                                                           leserTableslocal2[1] + "," +
                                                                           leserTableslocal2[2] + "," +
                                                                           leserTableslocal2[3] + "," +
                                                                           leserTableslocal2[4] + "," +
                                                                           leserTableslocal2[5] + "," +
                                                                           leserTableslocal2[6] + "," +
                                                                           leserTableslocal2[7] + "," +
                                                                           typedatum + "\r";
                              }
                        } while (leserTableslocal2.NextResult());
                        // The reader is closed before the network write, so a failed write still
                        // leaves the connection free for the next command.
                        leserTableslocal2.Close();

                        // netstream kommt jetzt nicht mehr aus der DbCon=> sondern aus dem Control
                        System.Text.Encoding encoding6 = System.Text.Encoding.GetEncoding(1252);
                        // Code page 1252 uses one byte per character, so message.Length equals the
                        // text length.
                        Byte[] message = encoding6.GetBytes(Schemadarstellung);
                        netstream.Write(message, 0, message.Length);
                   }
                   catch (Exception)
                   {
                        // Schliessen damit der Dsatenreader freigegeben wird
                        if (leserTableslocal2 != null)
                              if (leserTableslocal2.IsClosed == false)
                                    leserTableslocal2.Close();

                        dbfehler = "Abbruch";
                        return;
                   }
             }



             public void Close()
             {
                   dbfehler = null;
                   // Requires a prior Open. Unlike the other methods, a failure here is not caught
                   // and reaches the caller.
                   Accessconnection.Close();
             } 
      }
}
