/*
 * Declares database access operations: open a connection, run a command, fill a caller-supplied
 * DataSet from a query, close.
 */
using System.Data;

namespace BrareVio
{
    public interface IDB_Interface
    {
        string DBFehler { get; set; }
        void Open(string ZielIP, string epuser, string epkennwort, string Servicename);
        void Run(string SQLBefehl);
        void select(string SQLBefehl, DataSet db_dataset);
        void Close();
    }

}
