using System.Data;
using System;
using Npgsql;

namespace directsync4i_db
{
    /// <summary>
    /// Encapsulates a Npgsqlcient connection using Npgsql .NET managed provider
    /// Allows connection, transaction, and SQL statement execution.
    /// </summary>
    public class PostGresDB
    {
        /// <summary>
        /// Stores the Npgsql connection string for the Postgres database
        /// </summary>
        private string npgsqlConnectionString;
        /// <summary>
        /// Allows connection to the Npgsql data source (the database engine instance)
        /// </summary>
        private NpgsqlConnection npgsqlConn;
        /// <summary>
        /// Allows localized SQL Statement execution for a given connection
        /// </summary>
        private NpgsqlTransaction npgsqlTrans;
        /// <summary>
        /// Makes a read-only, forward only stream of data from the Npgsql Data Source
        /// </summary>
        private IDataReader npgsqlReader;
        /// <summary>
        /// Provides populate and update methods between a set of 
        /// Postgres commands and a data source
        /// </summary>
        private IDataAdapter npgsqlDataAdapter;
        /// <summary>
        /// Represents an SQL statement to execute against a Npgsql data source
        /// </summary>
        private IDbCommand npgsqlCommand;

        /// <summary>
        /// Stores Npgsql error returned by last database operation
        /// </summary>
        private string errMsg;

        /// <summary>
        /// Gets / sets the Npgsql connection string for the database
        /// </summary>
        public string ConnectionString
        {
            get { return this.npgsqlConnectionString; }
            set { this.npgsqlConnectionString = value; }
        }

        /// <summary>
        /// Gets the Npgsql database connection object
        /// </summary>
        public System.Data.IDbConnection Connection
        {
            get { return this.npgsqlConn; }
        }

        /// <summary>
        /// Gets / sets the Npgsql data reader object for the database
        /// </summary>
        public System.Data.IDataReader DataReader
        {
            get { return this.npgsqlReader; }
            set { this.npgsqlReader = value; }
        }

        /// <summary>
        /// Gets the Npgsql SQL command object for the database
        /// </summary>
        public System.Data.IDbCommand Command
        {
            get { return this.npgsqlCommand; }
        }

        /// <summary>
        /// Gets / sets the Npgsql error message for the last database operation
        /// </summary>
        public string DBFehler
        {
            get { return this.errMsg; }
            set { this.errMsg = value; }
        }

        /// <summary>
        /// Method to open a data source Npgsql connection
        /// </summary>
        /// <param name="ZielIP">Holds the database server.</param>
        /// <param name="epuser">Holds the database user.</param>
        /// <param name="epkennwort">Holds the database password.</param>
        /// <param name="Servicename">Holds the database name.</param>
        public void Open(String ZielIP, String epuser, String epkennwort, String Servicename)
        {
            // Values are concatenated unescaped, so a semicolon or equals sign inside any argument
            // changes the meaning of the connection string.
            npgsqlConnectionString = @"Server=" + ZielIP + ";User Id=" + epuser + ";Password=" + epkennwort + ";Database=" + Servicename;

            try
            {
                // A new connection replaces any earlier one without closing it, so calling Open
                // twice leaves the first connection to the caller's Close never reaching it.
                npgsqlConn = new NpgsqlConnection(this.npgsqlConnectionString);

                //if the connection was not successful  open it
                if (npgsqlConn.State == ConnectionState.Connecting || npgsqlConn.State == ConnectionState.Closed || npgsqlConn.State == ConnectionState.Broken)
                {
                    // A freshly constructed connection is Closed, so this branch runs on every
                    // successful construction.
                    npgsqlConn.Open();
                }
            }
            catch (Exception err)
            {
                // Failures are not thrown; callers must read DBFehler, and the password is
                // deliberately left out of the message while server and user are kept.
                this.errMsg = "Error in Open():" + err.Message + "IP=" + ZielIP + ",epuser=" + epuser;
            }
        }

        /// <summary>
        /// Method to perform a database operation using a Npgsql connection and 
        /// provided SQL query string.
        /// Used to perform INSERT, UPDATE, DELETE, and SELECT operations which 
        /// don't return data rows
        /// </summary>
        /// <param name="SQLBefehl">Holds SQL statement.</param>
        /// <remarks>Sample SQL Queries:
        /// run("SELECT * FROM tablename);
        /// run("UPDATE tablename SET fname='value' WHERE id=1);
        /// run("DELETE FROM tablename WHERE id=1);
        /// </remarks>
        public void Run(String SQLBefehl)
        {
            // Errors are swallowed into errMsg, and the command is not disposed when
            // ExecuteNonQuery throws, since Dispose sits inside the try.
            try
            {
                //Instantiate a new Npgsql Command.
                npgsqlCommand = new NpgsqlCommand();

                //Set the data adapter command string properties
                npgsqlCommand.CommandText = SQLBefehl;
                // Requires a prior successful Open; with a null connection the execute call fails
                // and only errMsg records it.
                npgsqlCommand.Connection = npgsqlConn;

                //Execute the npgsql command ExecuteNonQuery
                npgsqlCommand.ExecuteNonQuery();

                //Clean up memory by closing dispose the component
                npgsqlCommand.Dispose();
            }
            catch (Exception err)
            {
                this.errMsg = "Error in Run():" + err.Message + System.Environment.NewLine + "SQL=" + SQLBefehl;
            }
        }

        /// <summary>
        /// Same behaviour as Run, except the recorded message carries spaces after the colon and
        /// equals sign and still names Run().
        /// </summary>
        public void deletetrgbuffer(String SQLBefehl)
        {
            try
            {
                //Instantiate a new Npgsql Command.
                npgsqlCommand = new NpgsqlCommand();

                //Set the data adapter command string properties
                npgsqlCommand.CommandText = SQLBefehl;
                npgsqlCommand.Connection = npgsqlConn;

                //Execute the npgsql command ExecuteNonQuery
                npgsqlCommand.ExecuteNonQuery();

                //Clean up memory by closing dispose the component
                npgsqlCommand.Dispose();
            }
            catch (Exception err)
            {
                this.errMsg = "Error in Run(): " + err.Message + System.Environment.NewLine + "SQL= " + SQLBefehl;
            }
        }

        /// <summary>
        /// The trigger buffer goes in as bytes (Bytea), every other parameter as Varchar.
        /// </summary>
        public void InsertTriggerData(byte[] TriggerData, String PowerQ, String PowerQLib, String File, String FileLib, String ASUser, String ASProgramName, String ASTimeStamp)
        {
            NpgsqlCommand cmd = new NpgsqlCommand();
            cmd.Connection = npgsqlConn;
            try
            {
                // New rows always start with status 'unhandled', so downstream processing can pick
                // up only records not yet handled.
                cmd.CommandText = "INSERT INTO bufferwaiting(trgbuffer, powerq_ernr, powerq_library, file, filelibrary, asuser, asprogramname, trgtimestamp, status) " +
                   " VALUES(:trgbuffer, :piquery, :pilibrary, :pifile, :pilib, :asuser, :asprogrammname, :timestamp, 'unhandled')";
                cmd.Parameters.Add(new NpgsqlParameter("trgbuffer", NpgsqlTypes.NpgsqlDbType.Bytea));
                cmd.Parameters.Add(new NpgsqlParameter("piquery", NpgsqlTypes.NpgsqlDbType.Varchar));
                cmd.Parameters.Add(new NpgsqlParameter("pilibrary", NpgsqlTypes.NpgsqlDbType.Varchar));
                cmd.Parameters.Add(new NpgsqlParameter("pifile", NpgsqlTypes.NpgsqlDbType.Varchar));
                cmd.Parameters.Add(new NpgsqlParameter("pilib", NpgsqlTypes.NpgsqlDbType.Varchar));
                cmd.Parameters.Add(new NpgsqlParameter("asuser", NpgsqlTypes.NpgsqlDbType.Varchar));
                cmd.Parameters.Add(new NpgsqlParameter("asprogrammname", NpgsqlTypes.NpgsqlDbType.Varchar));
                cmd.Parameters.Add(new NpgsqlParameter("timestamp", NpgsqlTypes.NpgsqlDbType.Varchar));
                // Prepare runs before values are set; the parameter order below must match the Add
                // order, because values are assigned by index.
                cmd.Prepare();

                // Parameter 0 is trgbuffer and 7 is timestamp; inserting or reordering an Add call
                // shifts every index after it.
                cmd.Parameters[0].Value = TriggerData;
                cmd.Parameters[1].Value = PowerQ;
                cmd.Parameters[2].Value = PowerQLib;
                cmd.Parameters[3].Value = File;
                cmd.Parameters[4].Value = FileLib;
                cmd.Parameters[5].Value = ASUser;
                cmd.Parameters[6].Value = ASProgramName;
                cmd.Parameters[7].Value = ASTimeStamp;

                cmd.ExecuteNonQuery();
            }
            catch (Exception err)
            {
                // The SQL text is not logged here, unlike Run, so the message identifies only the
                // method.
                this.errMsg = "Error in InsertTriggerData():" + err.Message + System.Environment.NewLine;
            }
            finally
            {
                // cmd is disposed on success and on failure.
                cmd.Dispose();
            }
        }

        /// <summary>
        /// Method to perform a database operation using a Npgsql connection and 
        /// provided SQL query string.
        /// Used to return a data reader containing data values
        /// </summary>
        /// <param name="SQLBefehl">Holds SQL statement.</param>
        /// <remarks>Sample SQL Queries:
        /// ExecuteReader("SELECT * FROM tablename);
        /// </remarks>
        public IDataReader ExecuteReader(String SQLBefehl)
        {
            // On failure null is returned and DBFehler holds the message.
            try
            {
                //Instantiate a new Npgsql Command.
                npgsqlCommand = new NpgsqlCommand();

                //Set the data adapter command string properties
                npgsqlCommand.CommandText = SQLBefehl;
                npgsqlCommand.Connection = npgsqlConn;

                //Execute the npgsql command ExecuteReader to get the data reader
                npgsqlReader = npgsqlCommand.ExecuteReader();

                //Clean up memory by closing dispose the component
                npgsqlCommand.Dispose();
            }
            catch (Exception err)
            {
                this.errMsg = "Error in ExecuteReader():" + err.Message + System.Environment.NewLine;
                npgsqlReader = null;
            }

            // The command is disposed before the reader is read, while the reader stays open on
            // the shared connection; it must be closed before another statement runs on it.
            return npgsqlReader;
        }

        /// <summary>
        /// Method to populate a DataSet using a Npgsqldata adapter and 
        /// specified SQL query string
        /// Allows for disconnect data processing
        /// </summary>
        /// <param name="SQLBefehl">Holds SQL statement.</param>
        /// <param name="db_dataset">Holds DataSet output object.</param>
        /// <remarks>Sample SQL Queries:
        /// select("SELECT * FROM tablename);
        /// </remarks>
        public void select(String SQLBefehl, DataSet db_dataset)
        {
            // Fill opens and closes the connection itself if it is closed, but otherwise uses the
            // connection from Open as is.
            try
            {
                //Instantiate a new Npgsql Command.
                NpgsqlCommand dbCmd = new NpgsqlCommand();

                //Set the data adapter command string properties
                dbCmd.CommandText = SQLBefehl;
                dbCmd.Connection = npgsqlConn;

                //Set the data adapter select command 
                NpgsqlDataAdapter dataAdapter = new NpgsqlDataAdapter();
                dataAdapter.SelectCommand = dbCmd;
                // The adapter is kept in the field, so only the most recent select's adapter
                // remains reachable.
                npgsqlDataAdapter = dataAdapter;

                //Fill the Dataset object using DataAdapter.Fill
                npgsqlDataAdapter.Fill(db_dataset);

                //Release command object resource memory
                dbCmd.Dispose();
            }
            catch (Exception err)
            {
                // db_dataset may already be partly filled when this error is recorded.
                this.errMsg = "Error in SELECT():" + err.Message + System.Environment.NewLine + "SQL=" + SQLBefehl;
            }
        }

        /// <summary>
        /// Method to close an Npgsql data source connection.
        /// </summary>
        public void Close()
        {
            //make sure the connection is open
            if (npgsqlConn?.State == ConnectionState.Open)
            {
                //close the connection
                npgsqlConn.Close();
            }
        }


    }
}
