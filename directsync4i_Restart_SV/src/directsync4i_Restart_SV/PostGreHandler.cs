/*
 * Wraps PostgreSQL access for the service. PostGre exposes connection, command and reader members
 * with Open, Run, select and Close. DBHandlerBase holds a server, a user, a password and an error
 * text behind virtual open, close, mark and check methods. PostGreHandler implements these over a
 * PostGresDB object. A caller builds a PostGreHandler with the credentials, calls openDB2 so that
 * MarkAsProcessed has a connection for its command, and calls closeDB2 afterwards.
 */
using System;
using System.Data;
using Npgsql;

namespace directsync4i_Restart_SV
{
    /// <summary>
    /// The string parameters of Open and the SQL text of Run, deletetrgbuffer, ExecuteReader and
    /// select are taken as they stand; the class keeps its own connection, transaction, reader,
    /// adapter and command fields.
    /// </summary>
    public class PostGre
    {
        private string connectionString;
        private NpgsqlConnection connection;
        private NpgsqlTransaction transaction;
        private IDataReader dataReader;
        private IDataAdapter dataAdapter;
        private IDbCommand command;
        private string dbError;

        public string ConnectionString
        {
            get {
    return default(string); }
            set {}
        }

        public IDbConnection Connection
        {
            get {
    return default(IDbConnection); }
        }

        public IDataReader DataReader
        {
            get {
    return default(IDataReader); }
            set {}
        }
        public IDbCommand Command
        {
            get {
    return default(IDbCommand); }
        }
        public string DBFehler
        {
            get {
    return default(string); }
            set {}
        }
        public void Open(string ZielIP, string epuser, string epkennwort, string Servicename)
        {
        }

        public void Run(String SQLBefehl)
        {
        }

        public void deletetrgbuffer(String SQLBefehl)
        {
        }

        public IDataReader ExecuteReader(String SQLBefehl)
        {
    return default(IDataReader); }

        public void select(String SQLBefehl, System.Data.DataSet db_dataset)
        {
        }

        public void Close()
        {
        }
    }
}
namespace directsync4i_Restart_SV
{
    /// <summary>
    /// Subclasses read the three credential fields when they open a connection and write failure
    /// text into DBFehler.
    /// </summary>
    public class DBHandlerBase{
        public string DBFehler;
        public string _db2server;
        public string _db2user;
        public string _db2password;
        public int anzahldatensaetze;


        public virtual void openDB2()
        {
        }


        public virtual void closeDB2()
        {
        }


        /// <summary>
        /// The base version returns null, whereas PostGreHandler returns the empty string on
        /// success, so callers that compare against "" see a difference.
        /// </summary>
        public virtual String MarkAsProcessed(String Zeitstempel, String processed)
        {
    return default(String); }


        public virtual  void connectioncheck()
        {
        }
    }
}
namespace directsync4i_Restart_SV
{
    /// <summary>
    /// Overrides every virtual member of DBHandlerBase and holds its own PostGresDB instance; the
    /// database name is always directsync.
    /// </summary>
    public class PostGreHandler : DBHandlerBase
    {
        private directsync4i_db.PostGresDB postGre;

        /// <summary>
        /// Only the PostGresDB object is created here; no connection is opened until openDB2 is
        /// called.
        /// </summary>
        public PostGreHandler(String db2server, String db2user, String db2password) 
        {
            postGre = new directsync4i_db.PostGresDB();
            _db2server = db2server;
            _db2user = db2user;
            _db2password = db2password;
        }
        public override void openDB2()
        {
            // Reads the base-class fields at call time, so a change to _db2server, _db2user or
            // _db2password after construction takes effect on the next open.
            postGre.Open(_db2server, _db2user, _db2password, "directsync");
        }


        public override void closeDB2()
        {
            postGre.Close();
        }


        /// <summary>
        /// Writes the utilisation row; returns the error text, "" where there is none, and leaves
        /// it in DBFehler.
        /// </summary>
        public override String MarkAsProcessed(String Zeitstempel, String processed)
        {
            // The values go in as parameters, so a quote inside them cannot end the SQL literal;
            // null is written as an empty string.
            NpgsqlCommand cmd = new NpgsqlCommand("INSERT INTO utilisation_analysis(timestamp, asfields) VALUES (:timestamp, :asfields)", (NpgsqlConnection)postGre.Connection);
            cmd.Parameters.AddWithValue("timestamp", Zeitstempel ?? "");
            cmd.Parameters.AddWithValue("asfields", processed ?? "");
            // Cleared before the insert, so a successful call does not return the text left by an
            // earlier failure.
            DBFehler = "";
            try
            {
                cmd.ExecuteNonQuery();
            }
            catch (Exception err)
            {
                // For example, a failing insert whose exception message is M returns "Error in
                // MarkAsProcessed():M", with no space between the colon and M.
                DBFehler = "Error in MarkAsProcessed():" + err.Message;
            }
            return DBFehler;
        }
     

        public override  void connectioncheck()
        {
        }
    }
}
