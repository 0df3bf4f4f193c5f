using System;

namespace directsync4i_db
{
    /// <summary>
    /// Wraps one PostGresDB with fixed credentials; the database name is always directsync.
    /// </summary>
    public class PostGresHandler
    {
        //object of PostGresDB
        private PostGresDB database;

        //String to save the exception which was thrown most recently
        public string DBFehler = "";

        //string to save the dbServer to db connection
        private string dbServer;

        //string to save the dbUser to db connection
        private string dbUser;

        //stirng to save the dbPassword to db connection
        private string dbPassword;

        //int to save the datasetsUpdated by executing the last thing against the db
        private int datasetsUpdated;

        //Constructor
        public PostGresHandler(string dbServer, string dbUser, string dbPassword)
        {
            database = new PostGresDB();
            this.dbServer = dbServer;
            this.dbUser = dbUser;
            this.dbPassword = dbPassword;

        }

        //method to open a connection to the database
        public void openDB2()
        {
            // Errors from Open end up in database.DBFehler, not in this class's DBFehler field,
            // which nothing here assigns.
            database.Open(dbServer, dbUser, dbPassword, "directsync");
        }//openDB2

        public void closeDB2()
        {
            //close database
            database.Close();
        }

        public void CLRDB2(string Zeitstempel, string processed)
        {
            // Both values go through EscapeLiteral, so a quote inside them cannot end the SQL
            // literal.
            database.Run("INSERT INTO utilisation_analysis(timestamp, asfields) VALUES ('" + EscapeLiteral(Zeitstempel) + "', '" + EscapeLiteral(processed) + "')");
        }

        //doubles single quotes so the value stays inside its SQL string literal
        private static string EscapeLiteral(string value)
        {
            // Null becomes an empty string literal rather than SQL NULL; "O'Neil" becomes
            // "O''Neil".
            return value == null ? "" : value.Replace("'", "''");
        }

        public void connectioncheck()
        {
        }//connectioncheck		

    }//PostGreHandler
}//namespace
