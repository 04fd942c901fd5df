// Stand-in for System.Data.OleDb with the Jet engine (Mono's OleDb throws in every constructor). Only the members
// ClassDB uses; the Jet SQL runs on the SQLite file named by "Data Source" (stubs/SqliteBridge.cs). As Jet does:
// Open fails when the file is absent, the database password is not checked, parameters bind by position.
namespace System.Data.OleDb
{
    using SqliteBridge;

    public enum OleDbType { VarBinary = 204 }

    public sealed class OleDbConnection : BridgeConnection
    {
        public OleDbConnection(string connectionString) : base(connectionString, true) { }

        protected override string FilePath() { return Value("Data Source").Replace('\\', '/'); }

        public new OleDbTransaction BeginTransaction() { return new OleDbTransaction { Lite = Lite.BeginTransaction() }; }
    }

    public sealed class OleDbTransaction : BridgeTransaction { }

    public sealed class OleDbParameter : BridgeParameter { }

    public sealed class OleDbParameterCollection : BridgeParameters<OleDbParameter>
    {
        public OleDbParameter Add(string parameterName, OleDbType oleDbType) { return AddWithValue(parameterName, DBNull.Value); }
    }

    public sealed class OleDbCommand : BridgeCommand<OleDbParameterCollection>
    {
        public OleDbCommand(string cmdText) { CommandText = cmdText; }
        public OleDbCommand(string cmdText, OleDbConnection connection) { CommandText = cmdText; Connection = connection; }
    }

    public sealed class OleDbDataAdapter
    {
        public OleDbCommand SelectCommand { get; set; }
        public int Fill(DataSet dataSet) { return SelectCommand.Fill(dataSet); }
    }
}
