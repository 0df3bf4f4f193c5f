/*
 * Holds one iDB2Connection to a DB2 for i database and runs SQL on it. Open builds a connection
 * string and opens it. Before that, it closes a connection that is already open and clears
 * DBFehler. A failed open is stored in DBFehler as a message rather than thrown. Run and
 * ExecuteReader let exceptions reach the caller. select instead catches them and appends their
 * messages to the same error text. The last command and reader are kept in fields and exposed
 * through Command and DataReader, and Close closes the connection.
 */
using System;
using System.Data.OleDb;
using IBM.Data.DB2.iSeries;
using System.Data;

namespace Gartania
{
    public class DB2i5
    {
        public void Open(string ZielIP, string epuser, string epkennwort, string Servicename)
        {
            // One fixed address gets its own complete connection string; every other address gets
            // a string built from the parameters.
            switch (ZielIP)
            {
                case "203.0.113.10":
                    // The error text is reset on each Open, so a non-empty DBFehler afterwards
                    // means this attempt failed.
                    this.DBFehler = "";
                    // Only a connection that is open is closed first; a connection in any other
                    // state is simply replaced by the new object.
                    if (!(this.db2Connection is null) && this.db2Connection.State == ConnectionState.Open)
                    {
                        this.Close();
                    }
                    // This branch uses fixed credentials and settings, so epuser, epkennwort and
                    // Servicename are not used.
                    this.connString = "";
                    this.connString += "User ID=DB_USER_PLACEHOLDER;";
                    this.connString += "Password=DB_PASSWORD_PLACEHOLDER;";
                    this.connString += "Default Collection=SP;";
                    this.connString += "Naming Convention=System;";
                    this.connString += "Prefetch=true;";
                    this.connString += "Idle Timeout=3600;";
                    this.connString += "Process Warnings As Errors=Off;";
                    this.connString += "Data Source=203.0.113.10;";
                    try
                    {
                        this.db2Connection = new IBM.Data.DB2.iSeries.iDB2Connection(this.connString);
                        this.db2Connection.Open();
                    }
                    catch (Exception e)
                    {
                        this.DBFehler = e.Message;
                    }
                    break;
                default:
                    this.DBFehler = "";
                    if (!(this.db2Connection is null) && this.db2Connection.State == ConnectionState.Open)
                    {
                        this.Close();
                    }
                    this.connString = "";
                    // With epuser "QUSER" on a 64-bit system, the finished string is just
                    // "DataSource=<ZielIP>;Naming=<Servicename>;" because the credential and
                    // local-system parts are both skipped.
                    this.connString = this.connString + ("DataSource=" + ZielIP + ";");
                    // For QUSER, no user, password or pooling settings are added, leaving sign-on
                    // to the provider's defaults.
                    if (epuser != "QUSER")
                    {
                        this.connString = this.connString + "Pooling=true;Connection Timeout=0;";
                        this.connString = this.connString + ("UserID=" + epuser + ";");
                        this.connString = this.connString + ("Password=" + epkennwort + ";");
                    }
                    this.connString = this.connString + ("Naming=" + Servicename + ";");
                    if (Environment.Is64BitOperatingSystem)
                    {
                        if (this.forceLocalSystem)
                        {
                            this.connString += @"ReadOnly System=*LOCAL;QTimeout=-1;Prefetch=true;";
                        }
                    }
                    else
                    {
                        this.connString += @"ReadOnly System=*LOCAL;QTimeout=-1;Prefetch=true;";
                    }
                    try
                    {
                        this.db2Connection = new IBM.Data.DB2.iSeries.iDB2Connection(this.connString);
                        this.db2Connection.Open();
                    }
                    catch (Exception e)
                    {
                        this.DBFehler = e.Message;
                    }
                    break;
            }
        }

        public void Run(string SQLBefehl)
        {
            // Each call replaces the stored command, and exceptions from executing it reach the
            // caller.
            this.dbCommand = new IBM.Data.DB2.iSeries.iDB2Command(SQLBefehl, this.db2Connection);
            this.dbCommand.ExecuteNonQuery();
        }

        public IDataReader ExecuteReader(string SQLBefehl)
        {
            this.dbCommand = new IBM.Data.DB2.iSeries.iDB2Command(SQLBefehl, this.db2Connection);
            // The reader is also kept in the reader field, so DataReader returns it until the next
            // ExecuteReader call or an assignment.
            this.reader = this.dbCommand.ExecuteReader();
            return this.reader;
        }

        public void select(string SQLBefehl, DataSet db_dataset)
        {
            try
            {
                IBM.Data.DB2.iSeries.iDB2DataAdapter iDB2DataAdapter = new IBM.Data.DB2.iSeries.iDB2DataAdapter();
                IBM.Data.DB2.iSeries.iDB2Command iDB2Command = new IBM.Data.DB2.iSeries.iDB2Command(SQLBefehl, this.db2Connection);
                iDB2DataAdapter.SelectCommand = iDB2Command;
                // Rows go into a table named "Tabelle", so passing the same DataSet again adds to
                // that same table.
                iDB2DataAdapter.Fill(db_dataset, "Tabelle");
            }
            catch (Exception ex)
            {
                // Messages are appended, not replaced. Starting from a null errorText, a failure
                // gives " + msg", and a second failure gives " + msg + msg2".
                this.errorText = this.errorText + " + " + ex.Message;
            }
        }

        public void Close()
        {
            // This throws if Open has never created a connection.
            this.db2Connection.Close();
        }

        public string ConnectionString
        {
            get
            {
                return this.connString;
            }
            set
            {
            }
        }

        public DB2i5()
        {
        }

        private string errorText;

        private iDB2Connection db2Connection;

        private IDataReader reader;

        private IDbCommand dbCommand;

        private string connString;

        private bool forceLocalSystem;

        public IDbConnection Connection
        {
            get
            {
                return this.db2Connection;
            }
        }

        public IDataReader DataReader
        {
            get
            {
                return this.reader;
            }
            set
            {
                this.reader = value;
            }
        }

        public IDbCommand Command
        {
            get
            {
                return this.dbCommand;
            }
        }

        public string DBFehler
        {
            get
            {
                return this.errorText;
            }
            set
            {
                this.errorText = value;
            }
        }
    }
}
