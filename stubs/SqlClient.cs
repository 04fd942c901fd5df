// Stand-in for System.Data.SqlClient with SQL Server (no server can run here). Only the members ClassDB_SQL uses;
// the T-SQL runs on SQLite (stubs/SqliteBridge.cs). The server must be this machine (localhost, ".", "(local)",
// 127.0.0.1 or its host name, with or without \INSTANCE); Database=NAME is the file NAME.mdf beside the program.
// The login is accepted unchecked. Parameters bind by name.
namespace System.Data.SqlClient
{
    using System.IO;
    using System.Linq;
    using SqliteBridge;

    public sealed class SqlConnection : BridgeConnection
    {
        public SqlConnection(string connectionString) : base(connectionString, false) { }

        protected override string FilePath()
        {
            string server = Value("Server").Split('\\')[0];
            if (!new[] { "localhost", ".", "(local)", "127.0.0.1", Environment.MachineName }.Contains(server, StringComparer.OrdinalIgnoreCase)) return null;
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Value("Database") + ".mdf");
        }

        public new SqlTransaction BeginTransaction() { return new SqlTransaction { Lite = Lite.BeginTransaction() }; }
    }

    public sealed class SqlTransaction : BridgeTransaction { }

    public sealed class SqlParameter : BridgeParameter { }

    public sealed class SqlParameterCollection : BridgeParameters<SqlParameter>
    {
        public SqlParameter Add(string parameterName, SqlDbType sqlDbType) { return AddWithValue(parameterName, DBNull.Value); }
    }

    public sealed class SqlCommand : BridgeCommand<SqlParameterCollection>
    {
        public SqlCommand(string cmdText, SqlConnection connection) { CommandText = cmdText; Connection = connection; }
    }

    public sealed class SqlDataAdapter
    {
        public SqlCommand SelectCommand { get; set; }
        public int Fill(DataSet dataSet) { return SelectCommand.Fill(dataSet); }
    }
}
