/*
 * Reaches an IBM i system through DB2 for i connections and reports results as strings instead of
 * exceptions. openiconnection keeps one read-only pooled connection in a field, closing any
 * earlier one, and returns "Ok" or the error message. RetrieveDataArea works independently on a
 * connection of its own. It runs the clpgm text as a command and returns the third column of the
 * first row, or an error message. closeDB2 closes the connection kept by openiconnection.
 */
using System;
using System.Data.OleDb;
using IBM.Data.DB2.iSeries;
using System.Data;

namespace Gartania
{
    public class PGMCALL
    {
        public string openiconnection(string systemi, string iuser, string ipassw)
        {
            string result;
            try
            {
                // The string combines pooling, no connection or query timeouts (0 and -1),
                // prefetch and ReadOnly=True.
                var connectionString = $"Pooling=true;Connection Timeout=0;QTimeout=-1;DataSource={systemi};UserID={iuser}; Password={ipassw};Prefetch=true;ReadOnly=True";
                // A connection opened before is closed, not left behind.
                connection?.Close();
                connection = new IBM.Data.DB2.iSeries.iDB2Connection(connectionString);
                connection.Open();
                result = "Ok";
            }
            catch (Exception ex)
            {
                // Callers can tell success only by comparing the result with "Ok".
                result = ex.Message;
            }
            return result;
        }

        public string RetrieveDataArea(string systemi, string lib, string dtaara, string iuser, string ipassw, string clpgm, string inhalt)
        {
            string result;
            try
            {
                // A blank or all-space password is replaced with a fixed one. A null password
                // throws at Trim, and the outer catch returns that message.
                if (ipassw.Trim().Length == 0)
                {
                    ipassw = "DEFAULT_PASSWORD_PLACEHOLDER";
                }
                var connectionString = $"DataSource={systemi};Naming=system;";
                // For QUSER the connection string carries no credentials and no pooling or timeout
                // settings.
                if (iuser != "QUSER")
                {
                    connectionString += "Pooling=true;Connection Timeout=0;QTimeout=-1";
                    connectionString += $";User ID={iuser}";
                    connectionString += $";Password={ipassw}";
                }
                // A connection of its own, so the one openiconnection opened stays as it is.
                var connection = new IBM.Data.DB2.iSeries.iDB2Connection(connectionString);
                connection.Open();
                try
                {
                    var iDB2Command = new IBM.Data.DB2.iSeries.iDB2Command(clpgm, connection);
                    IDataReader dataReader = iDB2Command.ExecuteReader();
                    // The return value of Read is not checked; if there is no row, IsDBNull throws
                    // and the inner catch returns its message.
                    dataReader.Read();
                    // Index 2 is the third column of the row, and a NULL there gives "".
                    if (!dataReader.IsDBNull(2))
                    {
                        inhalt = dataReader.GetString(2);
                    }
                    else
                    {
                        inhalt = "";
                    }
                    dataReader.Close();
                    iDB2Command.Dispose();
                    result = inhalt;
                }
                catch (Exception ex)
                {
                    result = ex.Message;
                }
                // This line is reached after either the success path or the inner catch, so the
                // connection is closed in both cases.
                connection.Close();
            }
            catch (Exception ex)
            {
                result = ex.Message;
            }
            return result;
        }

        public void closeDB2()
        {
            // This throws if openiconnection has never been called.
            connection.Close();
        }

        private IBM.Data.DB2.iSeries.iDB2Connection connection;
    }
}
