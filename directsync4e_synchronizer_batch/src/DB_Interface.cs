/*
 * Common contract for the target database wrappers: open, run a statement, fill a DataSet and
 * close, with error text in DBFehler.
 */
using System.Data;

namespace directsync4e_synchronizer_batch
{       
      interface IDB_Interface
      {
         string DBFehler { get; set; }
         void Open(string ZielIP, string epuser, string epkennwort, string ZielDB);         	
         void Run(string SQLBefehl);         	         
         void select(string SQLBefehl, DataSet db_dataset);	
         void Close();         
      }

      class DB_Interface
      {
      }
}
