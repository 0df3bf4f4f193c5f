// Stand-in for IBM's DB2 for i provider (IBM.Data.DB2.iSeries), which cannot be had here. It holds
// the members that the project calls and hands every call on to PostgreSQL through Npgsql: the host
// is DataSource/Data Source; the user is UserID/User ID, the password Password; other keywords
// are ignored; the database is Npgsql's default (the user's).
using System.Collections;
using System.Data;
using System.Data.Common;
using Npgsql;

namespace IBM.Data.DB2.iSeries
{
    public class iDB2Connection : DbConnection
    {
        private string connectionString;
        private string dataSource;
        internal NpgsqlConnection Inner = new NpgsqlConnection();

        public iDB2Connection()
        {
        }

        public iDB2Connection(string connectionString)
        {
            ConnectionString = connectionString;
        }

        public override string ConnectionString
        {
            get { return connectionString; }
            set
            {
                connectionString = value;
                var builder = new NpgsqlConnectionStringBuilder();
                foreach (string pair in value.Split(';'))
                {
                    string[] parts = pair.Split(new[] { '=' }, 2);
                    if (parts.Length < 2) continue;
                    switch (parts[0].Replace(" ", "").ToLowerInvariant())
                    {
                        case "datasource": dataSource = parts[1].Trim(); break;
                        case "userid": builder.Username = parts[1].Trim(); break;
                        case "password": builder.Password = parts[1].Trim(); break;
                    }
                }
                builder.Host = dataSource;
                Inner = new NpgsqlConnection(builder.ConnectionString);
            }
        }

        public override string Database => Inner.Database;
        public override string DataSource => dataSource;
        /// <summary>
        /// Gives the PostgreSQL server's version string, whereas IBM's provider reports the version
        /// of the DB2 for i server.
        /// </summary>
        public override string ServerVersion => Inner.ServerVersion;
        public override ConnectionState State => Inner.State;
        public override void ChangeDatabase(string databaseName) => Inner.ChangeDatabase(databaseName);
        public override void Close() => Inner.Close();
        public override void Open() => Inner.Open();
        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel) => Inner.BeginTransaction(isolationLevel);
        protected override DbCommand CreateDbCommand() => new iDB2Command(null, this);
    }

    public class iDB2Command : DbCommand
    {
        private readonly NpgsqlCommand inner = new NpgsqlCommand();
        private iDB2Connection connection;

        public iDB2Command()
        {
        }

        public iDB2Command(string cmdText)
        {
            CommandText = cmdText;
        }

        public iDB2Command(string cmdText, iDB2Connection connection)
        {
            CommandText = cmdText;
            Connection = connection;
        }

        public override string CommandText { get => inner.CommandText; set => inner.CommandText = value; }
        public override int CommandTimeout { get => inner.CommandTimeout; set => inner.CommandTimeout = value; }
        public override CommandType CommandType { get => inner.CommandType; set => inner.CommandType = value; }
        public override bool DesignTimeVisible { get => inner.DesignTimeVisible; set => inner.DesignTimeVisible = value; }
        public override UpdateRowSource UpdatedRowSource { get => inner.UpdatedRowSource; set => inner.UpdatedRowSource = value; }
        protected override DbParameterCollection DbParameterCollection => inner.Parameters;
        protected override DbTransaction DbTransaction { get => inner.Transaction; set => inner.Transaction = (NpgsqlTransaction)value; }

        protected override DbConnection DbConnection
        {
            get { return connection; }
            set { connection = (iDB2Connection)value; }
        }

        public new iDB2DataReader ExecuteReader() => (iDB2DataReader)base.ExecuteReader();
        public override void Cancel() => inner.Cancel();
        public override int ExecuteNonQuery() => Bound().ExecuteNonQuery();
        public override object ExecuteScalar() => Bound().ExecuteScalar();
        public override void Prepare() => Bound().Prepare();
        /// <summary>
        /// Makes an NpgsqlParameter, whereas IBM's provider makes an iDB2Parameter.
        /// </summary>
        protected override DbParameter CreateDbParameter() => inner.CreateParameter();
        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior) => new iDB2DataReader(Bound().ExecuteReader(behavior));

        protected override void Dispose(bool disposing)
        {
            if (disposing) inner.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// The command runs on the Npgsql connection that its connection holds now.
        /// </summary>
        private NpgsqlCommand Bound()
        {
            inner.Connection = connection?.Inner;
            return inner;
        }
    }

    public class iDB2DataAdapter : DbDataAdapter
    {
        public iDB2DataAdapter()
        {
        }

        public iDB2DataAdapter(string selectCommandText, iDB2Connection selectConnection)
        {
            SelectCommand = new iDB2Command(selectCommandText, selectConnection);
        }
    }

    public class iDB2DataReader : DbDataReader
    {
        private readonly DbDataReader inner;

        internal iDB2DataReader(DbDataReader inner)
        {
            this.inner = inner;
        }

        public override int Depth => inner.Depth;
        public override int FieldCount => inner.FieldCount;
        public override bool HasRows => inner.HasRows;
        public override bool IsClosed => inner.IsClosed;
        public override int RecordsAffected => inner.RecordsAffected;
        public override object this[int ordinal] => inner[ordinal];
        public override object this[string name] => inner[name];
        public override void Close() => inner.Close();
        public override DataTable GetSchemaTable() => inner.GetSchemaTable();
        public override bool NextResult() => inner.NextResult();
        public override bool Read() => inner.Read();
        public override bool GetBoolean(int ordinal) => inner.GetBoolean(ordinal);
        public override byte GetByte(int ordinal) => inner.GetByte(ordinal);
        public override long GetBytes(int ordinal, long dataOffset, byte[] buffer, int bufferOffset, int length) => inner.GetBytes(ordinal, dataOffset, buffer, bufferOffset, length);
        public override char GetChar(int ordinal) => inner.GetChar(ordinal);
        public override long GetChars(int ordinal, long dataOffset, char[] buffer, int bufferOffset, int length) => inner.GetChars(ordinal, dataOffset, buffer, bufferOffset, length);
        /// <summary>
        /// Names are PostgreSQL's, such as integer or text, whereas IBM's provider gives DB2 type
        /// names.
        /// </summary>
        public override string GetDataTypeName(int ordinal) => inner.GetDataTypeName(ordinal);
        public override System.DateTime GetDateTime(int ordinal) => inner.GetDateTime(ordinal);
        public override decimal GetDecimal(int ordinal) => inner.GetDecimal(ordinal);
        public override double GetDouble(int ordinal) => inner.GetDouble(ordinal);
        public override IEnumerator GetEnumerator() => inner.GetEnumerator();
        public override System.Type GetFieldType(int ordinal) => inner.GetFieldType(ordinal);
        public override float GetFloat(int ordinal) => inner.GetFloat(ordinal);
        public override System.Guid GetGuid(int ordinal) => inner.GetGuid(ordinal);
        public override short GetInt16(int ordinal) => inner.GetInt16(ordinal);
        public override int GetInt32(int ordinal) => inner.GetInt32(ordinal);
        public override long GetInt64(int ordinal) => inner.GetInt64(ordinal);
        public override string GetName(int ordinal) => inner.GetName(ordinal);
        public override int GetOrdinal(string name) => inner.GetOrdinal(name);
        public override string GetString(int ordinal) => inner.GetString(ordinal);
        public override object GetValue(int ordinal) => inner.GetValue(ordinal);
        public override int GetValues(object[] values) => inner.GetValues(values);
        public override bool IsDBNull(int ordinal) => inner.IsDBNull(ordinal);
    }
}
