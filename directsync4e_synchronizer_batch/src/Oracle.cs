/*
 * Wraps an Oracle connection behind IDB_Interface, using a TCP descriptor on port 1521 with the
 * given host and service name. Open only builds the connection object. select opens it, fills a
 * DataSet table named tport and closes it again, so each query runs its own open/close cycle.
 * Failures in select are caught and reported as DBFehler = Abbruch.
 */
using System;
using Oracle.DataAccess.Client;
using System.Data ;

namespace directsync4e_synchronizer_batch
{
   class Oracle : IDB_Interface
   {   
         private string dbfehler;
         private OracleConnection Myconnection;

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
              string sConnectionString = "Data Source=\"(Description=(Address_List=(Address=(Protocol=TCP)(Host = " + ZielIP + ")(Port=1521)))(Connect_Data=(SERVER=DEDICATED)(Service_Name = " + Servicename + ")))\";" +
                              "Persist Security Info=True; User ID=" + epuser + ";Password=" + epkennwort + ";Unicode=True;Connection Lifetime =0" ;

              // No network contact happens here, so a wrong host or wrong credentials only surface
              // at the first select, as Abbruch.
              Myconnection = new OracleConnection(sConnectionString);                                    
         }

         public void Run(string SQLBefehl)
         {
              dbfehler = null;


         }

         public void select(string SQLBefehl, DataSet db_dataset)
         {
              dbfehler = null;
              try
              {
                  Myconnection.Open();
                  OracleDataAdapter dataAdapter = new OracleDataAdapter(SQLBefehl, Myconnection);
                  dataAdapter.Fill(db_dataset, "tport");
                  Myconnection.Close();
              }
              catch (Exception)
              {
                  // Closed again, so the next select can open it.
                  Myconnection.Close();
                  dbfehler = "Abbruch";
                  return;
              }
         }      

         public void Close()
         {
              dbfehler = null;
              Myconnection.Close();
         }
   }
}
