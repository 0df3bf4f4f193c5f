/*
 * Holds the pieces for talking to two systems: a cwbx AS400System with its data queue, string
 * converter and remote command, and an Npgsql connection with select and update commands and a
 * reader. It also keeps the host, user, queue and library names, a record count, an open flag and
 * a slot for a SyncWorker.Worker. It fits the QueryProviderBase contract by overriding all six of
 * that class's virtual members.
 */
namespace Bridge
{
    using Data;

    internal class As400DataProvider : QueryProviderBase
    {
        private global::cwbx.AS400System as400;
        private global::cwbx.DataQueue dataQueue;
        private global::cwbx.IcwbxStringConverter stringConverter;
        private string hostName;
        private string userId;
        private string queueName;
        private string libraryName;
        private global::Npgsql.NpgsqlConnection connection;
        private global::Npgsql.NpgsqlCommand selectCommand;
        private global::Npgsql.NpgsqlCommand updateCommand;
        private global::Npgsql.NpgsqlDataReader reader;
        private long recordCount;
        private bool isOpen;
        private global::SyncWorker.Worker worker;
        private global::cwbx.Command command;

        public As400DataProvider(global::SyncWorker.Worker owner)
        {
        }

        public override string Query(string source, string library, string table, string filter, string value) => null;

        public override string Fetch(string library, string table, string key) => null;

        public override void Reset()
        {
        }

        public override string Lookup(string library, string table, string key) => null;

        public override string GetStatus() => null;

        public override void Close()
        {
        }
    }
}
