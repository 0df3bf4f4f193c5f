using System.Data;

namespace directsync4e_synchronizer_batch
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
