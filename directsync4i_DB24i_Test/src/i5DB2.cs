/*
 * Wraps an IBM i DB2 connection behind IDB_Interface and copies query results into an Access
 * database. Open creates the connection that every other method uses, so it must run first. Run,
 * select and selectinto catch errors into DBFehler as a code plus message, "0000" meaning success,
 * while ExecuteReader lets exceptions through. selectinto reads a DB2 result row by row, builds a
 * CREATE TABLE from the first row's schema and sends one INSERT per row through an MSAccess
 * instance, counting rows in DBZaehler.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.OleDb;
using System.Windows.Forms;
using IBM.Data.DB2.iSeries;


namespace directsync4i_DB24i_Test
{
    class i5DB2 : IDB_Interface
    {
        #region Variables

        private iDB2Connection myConnection;
        private IDataReader myDataReader;
        private string dbfehler = "";
        private int  dbzaehler = 0;
        private string connectionstring;


        #endregion 
        #region Properties

        
        public string ConnectionString
        {
            get { return connectionstring; }
            set { connectionstring = value;}
        }
        
        public IDbConnection Connection
        {
            get { return myConnection; }
        }

        public IDataReader DataReader
        {
            get { return myDataReader; }
            set { myDataReader = value;}
        }

    private IDbCommand myCommand;
    public IDbCommand Command
    {
        get { return myCommand; }
    }

        public string DBFehler
        {
          get   { return dbfehler; }
          set   { dbfehler = value;}
        }
        public int DBZaehler
        {
            get { return dbzaehler; } 
            set { dbzaehler = value; }
        }
        #endregion

        // -------------------------------METHODEN !!!  ------------------------------- 

        #region Methoden

        public void Open(string ZielIP, string epuser, string epkennwort,  string Servicename)
        {
            dbfehler = "0000";
            string OperationalConnectionString="";
            // neue connection verwenden
            myConnection = new iDB2Connection();
            // Pooling=false gives each Open its own physical connection instead of a pooled one.
            OperationalConnectionString = "Datasource=" + ZielIP + ";UserID=" + epuser + "; Password=" + epkennwort+ "; Pooling=false";
            try
            {
                 myConnection.ConnectionString = OperationalConnectionString;
                myConnection.Open();
            }
            catch (Exception ex)
            {
                dbfehler = "6003 " + ex.Message.ToString();
            }

        }
        
        /// <summary>
        /// Replaces myCommand and DataReader on every call and needs the connection from Open;
        /// failures throw to the caller.
        /// </summary>
        public IDataReader ExecuteReader(string SQLBefehl)
        {
            myCommand = new iDB2Command(SQLBefehl);
            
            myCommand.Connection = myConnection;
            DataReader = myCommand.ExecuteReader();
            return DataReader;

        }
        public void Run(string SQLBefehl)
        {
            dbfehler = "0000";
            iDB2DataAdapter Data_Adapter = new iDB2DataAdapter();
            iDB2Command command = new iDB2Command(SQLBefehl, this.myConnection);
            
            
            Data_Adapter.InsertCommand = command;
            command.CommandText = SQLBefehl;
            try { command.ExecuteNonQuery(); }
            catch (Exception ex) { dbfehler = "6004 " + ex.Message.ToString(); }


        }

        public void select(string SQLBefehl, DataSet db_dataset)
        {

            dbfehler = "0000";
            iDB2DataAdapter Data_Adapter = new iDB2DataAdapter(SQLBefehl, this.myConnection);
            try
            {
                // Fill appends rows to the DataSet table "MITADORDaten", creating it if absent; a
                // failure leaves DBFehler starting with "600x".
                Data_Adapter.Fill(db_dataset, "MITADORDaten");
            }
            catch (Exception ex)
            {
                dbfehler = "600x " + ex.Message.ToString();
            }

            
            
        }

        /// <summary>
        /// Copies the result of SQLBefehl into table exttable of the Access file extdb. Normally
        /// the table is dropped and recreated from the DB2 column schema, then filled with one
        /// INSERT per row built as literal SQL text.
        /// </summary>
        public void selectinto(string SQLBefehl, string extdb, string exttable, string adsuser, string adspassw, string kradatestring)
        {
            iDB2DataReader dr;
            iDB2Command command = new iDB2Command(SQLBefehl, this.myConnection);
            DataTable schematab = new DataTable();
            DataTable td = new DataTable();
            DataColumn newcol = new DataColumn();
            string count_Type_Bez = "";
            string column_Name = "";
            string Value = "";
            string countdigits = "";
            string countnk = "";
            string column_avalue = "";
            string amorc = "";
            string drop = "drop table " + exttable.Trim();
            string create = "create table " + exttable.Trim() + " (";
            string insert = "insert into " + exttable.Trim() + " values(";
            bool select_tabellenerstellung_schonDurchgeführt = false;
            MSAccess db = new MSAccess();
            db.Open(extdb.Trim()," "," ","ACCESS2003");
            // A failed Access open is only shown in a message box; the method carries on.
            if (db.DBFehler != "0000") MessageBox.Show("Fehler beim Öffnen der Access DB: " + db.DBFehler);
                
            //spezielle Behandlung bei Kraftstoff 
            if (exttable == "KRA" && SQLBefehl.Contains("where"))
            {
                drop = "DELETE FROM KRA WHERE KRDAT >= " + kradatestring;
                select_tabellenerstellung_schonDurchgeführt = true;
            }

            // The result of the DROP or DELETE is not checked, so a table that does not exist yet
            // does not stop the copy.
            db.Run(drop);
            int i = 0;
            int count;
            
            
            dr = command.ExecuteReader();
            if(!select_tabellenerstellung_schonDurchgeführt)
                schematab = dr.GetSchemaTable();
            DBZaehler = 0;
            while (dr.Read())
            {
                DBZaehler++;
                for (i = 0; i <= dr.FieldCount - 1; i++)
                {
                    // Type names read like "System.Int32"; cutting the first seven characters, the
                    // length of "System.", leaves "Int32" for the switch.
                    count_Type_Bez = dr.GetFieldType(i).ToString();
                    count = count_Type_Bez.Length;
                    count_Type_Bez = count_Type_Bez.Substring(7, count - 7);
                    // Metadata is read only until the CREATE is built, that is for the first row;
                    // the code uses schema indexes 0, 2, 3 and 4 as name, size, precision and
                    // scale. A size of "255" or a blank scale sets the scale to "0".
                    if (!select_tabellenerstellung_schonDurchgeführt)
                    {
                        amorc = schematab.Rows[i][2].ToString();
                        column_Name = schematab.Rows[i][0].ToString();
                        countdigits = schematab.Rows[i][3].ToString();
                        countnk = schematab.Rows[i][4].ToString();
                        if (amorc == "255" || countnk == " " || countnk == "")
                        {
                            countnk = "0";
                        }
                    }
                    // Each case appends the column's SQL type to create and puts a literal in
                    // Value; a null reads as an empty string and becomes 0 in the numeric cases.
                    switch (count_Type_Bez)
                    {
                        case "Int16":
                        case "UInt16":
                            create = create + column_Name + " SMALLINT NOT NULL WITH DEFAULT";
                            Value = dr[i].ToString();
                            if (Value == "") { Value = "0";}
                            break;
                        case "Int32":
                        case "UInt32":
                            create = create + column_Name + " INTEGER";
                            Value = dr[i].ToString();
                            if (Value == "") { Value = "0"; }
                            break;
                         case "Int64":
                        case "UInt64":
                            create = create + column_Name + " BIGINT NOT NULL WITH DEFAULT";
                            Value = dr[i].ToString();
                            if (Value == "") {Value = "0";}
                            break;
                        case "Decimal":
                        case "Numeric":
                            create = create + column_Name + " "+ count_Type_Bez + "("+countdigits +" , "+countnk+")";
                            Value = dr[i].ToString();
                            // Turns a culture-formatted "3,50" into "3.50" for SQL.
                            Value = Value.Replace(",", ".");
                            if (Value == "") {Value = "0";}
                            break;
                        case "Double":
                        case "Single":
                            create = create + column_Name + " " + count_Type_Bez + "(" + countdigits + " , " + countnk + ")";
                            Value = dr[i].ToString();
                            Value = Value.Replace(",", ".");
                            if (Value == "") { Value = "0"; }
                            break;
                        case "DateTime":
                            create = create + column_Name + " CHAR (20 )";
                            Value = "'" + dr[i].ToString() + "'";
                            if (Value == "") { Value = " "; }
                            break;
                        case "String":
                        // Other types become CHAR of the schema size, with single quotes doubled
                        // so O'Neil is written as 'O''Neil'.
                        default:
                            create = create + column_Name + " CHAR (" + amorc + ")";
                            string text = dr[i].ToString();
                            text = text.Replace("'", "''");
                            Value = "'" + text + "'";
                            if (Value == "") { Value = " "; }
                            break;
                    }

                    insert = insert + Value;
                    // Example: a first row with INTEGER column ID = 5 and CHAR(10) column NAME =
                    // O'Neil yields "create table T (ID INTEGER, NAME CHAR (10))" and "insert into
                    // T values(5, 'O''Neil')".
                    if (i != dr.FieldCount - 1)
                    {
                        create = create + ", ";
                        insert = insert + ", ";
                    }
                }
                if (!select_tabellenerstellung_schonDurchgeführt) 
                {
                    create = create + ")";
                    db.Run(create);
                    dbfehler = db.DBFehler;
                    // If the CREATE fails, the reader and the Access connection are closed and the
                    // method returns with the "6002" error in DBFehler, before any INSERT.
                    if (dbfehler.Contains("6002")) { dr.Close(); db.Close(); return; }
                    select_tabellenerstellung_schonDurchgeführt = true;
                }
                // From the second row on the CREATE text is no longer run; the INSERT text is
                // rebuilt from its prefix for every row.
                create = "";
                insert = insert + ")";
                db.Run(insert);
                // A failed INSERT is kept in DBFehler but the loop goes on, so DBFehler ends up
                // holding the last failure.
                if (db.DBFehler != "0000") dbfehler = db.DBFehler;
                insert = "insert into " + exttable.Trim() + " values(";
            }

            // Closes the DB2 reader and the Access connection; the DB2 connection stays open until
            // Close.
            dr.Close();
            db.Close();
        

        }


        public void Close()
        {
            myConnection.Close();
        }

        #endregion

    }
}
