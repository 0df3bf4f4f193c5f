// Stand-in for the Access database engine (Jet OLE DB) behind directsync4i_DB24i_Test's MSAccess,
// which this machine lacks and which Mono's System.Data.OleDb cannot reach. It is compiled into
// that assembly, where its types take the place of the framework's, and holds only the members that
// MSAccess calls. It hands on to SQLite through Mono.Data.Sqlite: the Access file that Data Source
// names is a SQLite file of that name, made where it is missing; other keywords (Provider) are
// ignored.
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    internal class OleDbConnection : IDbConnection
    {
        internal readonly SqliteConnection Inner = new SqliteConnection();

        public string ConnectionString { get => Inner.ConnectionString; set => Inner.ConnectionString = value; }
        public int ConnectionTimeout => Inner.ConnectionTimeout;
        public string Database => Inner.Database;
        public ConnectionState State => Inner.State;
        public IDbTransaction BeginTransaction() => Inner.BeginTransaction();
        public IDbTransaction BeginTransaction(IsolationLevel il) => Inner.BeginTransaction(il);
        public void ChangeDatabase(string databaseName) => Inner.ChangeDatabase(databaseName);
        public IDbCommand CreateCommand() => Inner.CreateCommand();
        public void Open() => Inner.Open();
        public void Close() => Inner.Close();
        public void Dispose() => Inner.Dispose();
    }

    internal class OleDbCommand
    {
        private readonly SqliteCommand inner;

        public OleDbCommand(string cmdText, OleDbConnection connection)
        {
            inner = new SqliteCommand(cmdText, connection.Inner);
        }

        public string CommandText { get => inner.CommandText; set => inner.CommandText = value; }
        public int ExecuteNonQuery() => inner.ExecuteNonQuery();
    }
}
