/*
 * Wraps a MySQL connection behind IDB_Interface, plus a reader helper that takes a status value
 * from the first row. Unlike the OLE DB and Oracle wrappers it catches nothing, so open, statement
 * and query errors throw to the caller. DBFehler carries only the text read by ExecuteReader. Open
 * must run first. Each later call creates a fresh command on the stored connection and keeps it,
 * along with the last reader, in the public properties.
 */
using System;
using MySql.Data.MySqlClient;
using System.Data ;
using directsync4i_config;

namespace directsync4e_synchronizer_batch
{
      class MySQL5 : IDB_Interface
      {
             private string dbfehler;
             /// <summary>
             /// Exposed through ConnectionString. Open builds its own local string and does not
             /// update this field.
             /// </summary>
             private string connectionstring;

             private MySqlConnection myConnection;
             private IDataReader myDataReader;
             private IDataAdapter myDataAdapter;
             private IDbCommand myCommand;


             public string ConnectionString
             {
                   get
                   {
                         return connectionstring;
                   }

                   set
                   {
                         connectionstring = value;
                   }
             }

             public IDbConnection Connection
             {
                   get
                   {                  
                         return myConnection;
                   }
             }

             public IDataReader DataReader
             {
                   get
                   {                 
                         return myDataReader;
                   }

                   set
                   {                    
                         myDataReader = value;
                   }
             }

             public IDbCommand Command
             {
                   get
                   {                    
                         return myCommand;
                   }
             }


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
      

             public void Open(string ZielIP, string epuser, string epkennwort, string Servicename)
             {                         
                   dbfehler = null;
                   string connectionstring = "Server=" + ZielIP + ";Database=" + Servicename + ";Uid=" + epuser + ";Pwd=" + epkennwort + "; ";
                   
                   myConnection = new MySqlConnection(connectionstring);
                   // Exceptions from opening propagate to the caller, and DBFehler is not set on
                   // failure.
                   myConnection.Open();                    
             }

             public void Run(string SQLBefehl)
             {
                   dbfehler = null;

                   myCommand = new MySqlCommand(SQLBefehl);
                   myCommand.Connection = myConnection;
                   myCommand.ExecuteNonQuery(); 
            }

            public IDataReader ExecuteReader(string SQLBefehl)
            {
                   dbfehler = null;
                    myCommand = new MySqlCommand(SQLBefehl);
                    myCommand.Connection = myConnection;
                    myDataReader = myCommand.ExecuteReader();
                    // The first row is consumed here, so a caller that keeps reading from the
                    // returned reader starts at the second row. An empty result leaves DBFehler
                    // null.
                    if (myDataReader.Read() == true)
                    {
                        try
                        {

                            dbfehler = null;
                            // Column 0 of the first row becomes DBFehler. The value times_required
                            // maps to a fixed message, and any other value is copied as text, so
                            // 'OK' gives DBFehler 'OK'.
                            switch (myDataReader.GetValue(0).ToString())
                            {
                                case "times_required": dbfehler = "neue Zieltabelle wurde zum Test RUNIAPW5TABL angelegt"; break;
                                default: dbfehler = Convert.ToString(myDataReader.GetValue(0)); break;

                            }

                        }
                        catch (Exception)
                        {

                        }
                    }

                    return myDataReader;                          
            }


             public void select(string SQLBefehl, DataSet db_dataset)        
             {
                   dbfehler = null;
                   myDataAdapter = new MySqlDataAdapter();
                   myCommand = new MySqlCommand(SQLBefehl);
                   myCommand.Connection = myConnection;
                                    
                   ((IDbDataAdapter)myDataAdapter).SelectCommand = myCommand;


                   // The reader is loaded straight into a new table instead of through the
                   // adapter's Fill.
                   myDataReader = myCommand.ExecuteReader();

                   DataTable dbtable = new DataTable();
                   dbtable.BeginLoadData();
                   dbtable.Load(myDataReader);
                   // Every call adds another table to the DataSet rather than reusing an existing
                   // one.
                   db_dataset.Tables.Add(dbtable);                                   
             }      


             public void Close()
             {
                   dbfehler = null;
                   myConnection.Close();
             }
      }
}
