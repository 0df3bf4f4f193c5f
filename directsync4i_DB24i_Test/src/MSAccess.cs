/*
 * Wraps an OLE DB connection to a Jet (Access) database file. Open creates the connection, Run
 * executes statements on it and Close ends it, so Open has to come first. Errors are caught and
 * stored in DBFehler as a code plus the exception message, with "0000" meaning success, so callers
 * check DBFehler after each call.
 */
using System;
using System.Data;
using System.Data.OleDb;

namespace directsync4i_DB24i_Test
{
    class MSAccess
    {

       
        #region Variables

        private OleDbConnection myConnection;
        private string dbfehler = "";
        private string connectionstring;


        #endregion 
        #region Properties


        public string ConnectionString
        {
            get { return connectionstring; }
            set { connectionstring = value; }
        }

        public IDbConnection Connection
        {
            get { return myConnection; }
        }

        public string DBFehler
        {
            get { return dbfehler; }
            set { dbfehler = value; }
        }
        
        #endregion

        // -------------------------------METHODEN !!!  ------------------------------- 

        #region Methoden

        public void Open(string ZielIP, string epuser, string epkennwort, string ZielDB)
        {
            dbfehler = "0000";
            string OperationalConnectionString = "";
            // neue connection verwenden
            myConnection = new OleDbConnection();
            // Only ZielIP goes into the connection string, as the Jet Data Source path of the
            // database file.
            OperationalConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0; Data Source=" + ZielIP;
            myConnection.ConnectionString = OperationalConnectionString;
            try
            {
                
                myConnection.Open();
            }
            catch (Exception ex)
            {
                dbfehler = "6001 " + ex.Message.ToString();
            }

        }
       
  
        public void Run(string SQLBefehl)
        {

            OleDbCommand command = new OleDbCommand(SQLBefehl,this.myConnection);
            command.CommandText = SQLBefehl;
            dbfehler = "0000";
            // A failure leaves DBFehler starting with "6002"; i5DB2.selectinto checks for that
            // prefix to stop after a failed CREATE.
            try { command.ExecuteNonQuery(); }
            catch (Exception ex) { dbfehler = "6002 " +  ex.Message.ToString(); }


        }
        public void Close()
        {
            myConnection.Close();
        }

        #endregion

    }
}
