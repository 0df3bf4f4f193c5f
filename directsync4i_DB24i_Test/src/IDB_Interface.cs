/*
 * Declares the contract for a database wrapper that opens a connection, runs SQL statements and
 * queries, and reports failures as text in DBFehler instead of throwing, with DBZaehler holding a
 * row count.
 */
using System.Data;
using System.Data.OleDb;

namespace directsync4i_DB24i_Test
{
    public interface IDB_Interface
    {
        int DBZaehler{get;set;}
        string DBFehler { get; set; }
        string ConnectionString { get; set; }
        IDataReader DataReader { get; }
        IDbCommand Command { get;  }
        IDbConnection Connection { get;  }
        IDataReader ExecuteReader(string SQLBefehl);
        /// <summary>
        /// open database with current datasource 
        /// </summary>
        void Open(string ZielIP, string epuser, string epkennwort,  string Servicename);
        void Run(string SQLBefehl);
        void select(string SQLBefehl, DataSet db_dataset);
        void selectinto(string SQLBefehl, string extdb, string exttable, string adsuser, string adspassw, string kradatestring);
        void Close();
    }
}
