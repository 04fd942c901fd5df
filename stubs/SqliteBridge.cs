// The engine shared by the Jet stand-in (stubs/OleDb.cs) and the SQL Server stand-in (stubs/SqlClient.cs):
// the database is an SQLite file, reached through Mono.Data.Sqlite. Each dialect's SQL is rewritten as its
// engine would read it, and values come back with the types that engine returns (no Int64: integers are Int32).
namespace SqliteBridge
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.Common;
    using System.IO;
    using System.Linq;
    using System.Text.RegularExpressions;
    using Mono.Data.Sqlite;

    public abstract class BridgeConnection : DbConnection
    {
        private string connectionString;
        internal SqliteConnection Lite;
        internal readonly bool Jet;

        static BridgeConnection()
        {
            SqliteFunction.RegisterFunction(typeof(Like));
        }

        protected BridgeConnection(string connectionString, bool jet)
        {
            this.connectionString = connectionString;
            Jet = jet;
        }

        /// <summary>The database file the connection string names, or null when it names no reachable database.</summary>
        protected abstract string FilePath();

        protected string Value(string key)
        {
            Match m = Regex.Match(connectionString, @"(?:^|;)\s*" + key + @"\s*=([^;]*)", RegexOptions.IgnoreCase);
            return m.Success ? m.Groups[1].Value.Trim() : "";
        }

        public override string ConnectionString { get { return connectionString; } set { connectionString = value; } }
        /// <summary>
        /// These give empty strings, where SqlConnection reports the database and server named by
        /// its connection string, and ServerVersion reports the server's version once the
        /// connection is open.
        /// </summary>
        public override string Database { get { return ""; } }
        public override string DataSource { get { return ""; } }
        public override string ServerVersion { get { return ""; } }
        public override ConnectionState State { get { return Lite == null ? ConnectionState.Closed : Lite.State; } }
        /// <summary>
        /// ChangeDatabase and CreateDbCommand throw here, where SqlConnection switches the database
        /// and both real connections create a command bound to themselves.
        /// </summary>
        public override void ChangeDatabase(string databaseName) { throw new NotSupportedException(); }
        protected override DbCommand CreateDbCommand() { throw new NotSupportedException(); }
        /// <summary>
        /// The isolation level is ignored and SQLite's transaction is used as it comes, whereas the
        /// real providers apply the level asked for.
        /// </summary>
        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel) { return Lite.BeginTransaction(); }

        public override void Open()
        {
            string path = FilePath();
            // A missing or non-local database fails here with InvalidOperationException; the real
            // providers throw SqlException or OleDbException.
            if (path == null || !File.Exists(path)) throw new InvalidOperationException("The database is not available: " + path);
            Lite = new SqliteConnection("Data Source=" + path);
            Lite.Open();
            Run("PRAGMA foreign_keys = ON");
        }

        public override void Close()
        {
            if (Lite != null) Lite.Close();
        }

        internal object Run(string sql)
        {
            using (SqliteCommand c = new SqliteCommand(sql, Lite)) return c.ExecuteScalar();
        }

        /// <summary>The Jet DDL of ClassDB.Update2-12 as SQLite takes it; null for a statement with nothing to do.</summary>
        internal string JetDdl(string sql)
        {
            sql = Regex.Replace(sql, "AUTOINCREMENT PRIMARY KEY", "INTEGER PRIMARY KEY AUTOINCREMENT", RegexOptions.IgnoreCase);
            sql = Regex.Replace(sql, @"\bsingle\b", "REAL", RegexOptions.IgnoreCase);
            Match m = Regex.Match(sql, @"^ALTER TABLE (\S+) (ADD COLUMN|ADD CONSTRAINT|DROP CONSTRAINT|ALTER COLUMN) (.*)$", RegexOptions.IgnoreCase);
            if (!m.Success) return sql;
            string table = m.Groups[1].Value, rest = m.Groups[3].Value;
            switch (m.Groups[2].Value.ToUpperInvariant())
            {
                case "ADD COLUMN": return string.Join("; ", rest.Split(',').Select(c => "ALTER TABLE " + table + " ADD COLUMN " + c.Trim()));
                case "ALTER COLUMN": return null;   // only a text length changes, and SQLite keeps no lengths
            }
            // A constraint changes by rebuilding the table from its CREATE text.
            string name = table.Trim('[', ']');
            string create = (string)Run("SELECT sql FROM sqlite_master WHERE type = 'table' AND name = '" + name + "'");
            if (m.Groups[2].Value.ToUpperInvariant() == "ADD CONSTRAINT") create = create.Substring(0, create.LastIndexOf(')')) + ", CONSTRAINT " + rest + ")";
            else create = Regex.Replace(create, @",\s*CONSTRAINT\s+" + Regex.Escape(rest) + @"\s+FOREIGN KEY\s*\([^)]*\)\s*REFERENCES[^)]*\)", "");
            create = Regex.Replace(create, @"^CREATE TABLE\s+(""[^""]+""|\[[^\]]+\]|\w+)", "CREATE TABLE [" + name + "_new]");
            return "PRAGMA foreign_keys = OFF; " + create + "; INSERT INTO [" + name + "_new] SELECT * FROM " + table + "; DROP TABLE " + table
                + "; ALTER TABLE [" + name + "_new] RENAME TO [" + name + "]; PRAGMA foreign_keys = ON";
        }
    }

    public class BridgeTransaction
    {
        internal DbTransaction Lite;
        public void Commit() { Lite.Commit(); }
        public void Rollback() { Lite.Rollback(); }
    }

    public class BridgeParameter
    {
        public string ParameterName { get; set; }
        public object Value { get; set; }
    }

    public class BridgeParameters
    {
        internal readonly List<BridgeParameter> Items = new List<BridgeParameter>();
    }

    public class BridgeParameters<P> : BridgeParameters where P : BridgeParameter, new()
    {
        public P AddWithValue(string parameterName, object value)
        {
            P p = new P { ParameterName = parameterName, Value = value };
            Items.Add(p);
            return p;
        }

        /// <summary>
        /// An unknown name gives null here, where SqlParameterCollection throws
        /// IndexOutOfRangeException.
        /// </summary>
        public P this[string parameterName] { get { return (P)Items.Find(p => p.ParameterName == parameterName); } }
    }

    public class BridgeCommand<PC> where PC : BridgeParameters, new()
    {
        public string CommandText { get; set; }
        public BridgeConnection Connection { get; set; }
        /// <summary>
        /// Leaving this unset inside an open transaction still runs the command here, unlike
        /// SqlCommand, which throws when its connection has a pending transaction that this
        /// property does not name.
        /// </summary>
        public BridgeTransaction Transaction { get; set; }   // SQLite runs every command in the connection's transaction
        public PC Parameters { get; } = new PC();

        public int ExecuteNonQuery()
        {
            // A skipped statement reports 0 here; SqlCommand returns -1 for statements other than
            // INSERT, UPDATE and DELETE, SET DATEFORMAT among them.
            using (SqliteCommand c = Prepare()) return c == null ? 0 : c.ExecuteNonQuery();
        }

        public object ExecuteScalar()
        {
            using (SqliteCommand c = Prepare())
            {
                object v = c == null ? null : Narrow(c.ExecuteScalar());
                return v is int && !Connection.Jet && CommandText.Contains("@@IDENTITY") ? Convert.ToDecimal(v) : v;
            }
        }

        internal int Fill(DataSet ds)
        {
            using (SqliteCommand c = Prepare())
            using (SqliteDataReader r = c.ExecuteReader())
            {
                DataTable t = ds.Tables.Add("Table");
                string[] names = Names(r);
                for (int i = 0; i < r.FieldCount; i++) t.Columns.Add(names[i], Narrow(r.GetFieldType(i)));
                object[] row = new object[r.FieldCount];
                while (r.Read())
                {
                    for (int i = 0; i < row.Length; i++) row[i] = Narrow(r.GetValue(i));
                    t.Rows.Add(row);
                }
                return t.Rows.Count;
            }
        }

        private static object Narrow(object v) { return v is long ? (object)checked((int)(long)v) : v; }
        private static Type Narrow(Type t) { return t == typeof(long) ? typeof(int) : t; }

        /// <summary>
        /// Result names. Jet: a name occurring more than once among the plain columns becomes "Table.Column" (an item
        /// written [A.B] is aliased "A.B" and does not count). SQL Server: a repeated name gets a number, as Fill gives it.
        /// </summary>
        private string[] Names(SqliteDataReader r)
        {
            Func<string, string, bool> same = (a, b) => string.Equals(a, b, StringComparison.OrdinalIgnoreCase);
            string[] names = Enumerable.Range(0, r.FieldCount).Select(r.GetName).ToArray(), result = (string[])names.Clone();
            if (names.Distinct(StringComparer.OrdinalIgnoreCase).Count() == names.Length) return names;
            DataTable s = Connection.Jet ? r.GetSchemaTable() : null;
            for (int i = 0; i < names.Length; i++)
            {
                int k = names.Take(i).Count(x => same(x, names[i]));
                if (!Connection.Jet) { if (k > 0) result[i] = names[i] + k; }
                else if (k + names.Skip(i + 1).Count(x => same(x, names[i])) > 0 && same(s.Rows[i]["BaseColumnName"] as string, names[i]))
                    result[i] = s.Rows[i]["BaseTableName"] + "." + names[i];
            }
            return result;
        }

        private SqliteCommand Prepare()
        {
            if (Connection == null || Connection.State != ConnectionState.Open) throw new InvalidOperationException("The connection is not open.");
            string sql = Regex.Replace(CommandText.Trim(), @"^SELECT TOP (\d+) (.*)$", "SELECT $2 LIMIT $1", RegexOptions.Singleline).Replace("@@IDENTITY", "last_insert_rowid()");
            SqliteCommand c = new SqliteCommand(null, Connection.Lite);
            List<BridgeParameter> ps = Parameters.Items;
            if (Connection.Jet)
            {
                if (Regex.IsMatch(sql, "^(CREATE|ALTER) ", RegexOptions.IgnoreCase)) sql = Connection.JetDdl(sql);
                else sql = Jet(sql);
                // Jet binds by position: the n-th marker takes the n-th parameter, whatever its name.
                int n = 0;
                if (sql != null) sql = Regex.Replace(sql, @"@\w+", m => "@p" + n++);
                for (int i = 0; i < Math.Min(n, ps.Count); i++) c.Parameters.AddWithValue("@p" + i, ps[i].Value);
            }
            else
            {
                if (sql.StartsWith("SET DATEFORMAT", StringComparison.OrdinalIgnoreCase)) sql = null;
                else sql = Regex.Replace(sql, @"(?<=')\s*\+|\+\s*(?=')", " || ");   // '%' + @x + '%'
                foreach (BridgeParameter p in ps) c.Parameters.AddWithValue(p.ParameterName, p.Value);
            }
            if (sql == null) { c.Dispose(); return null; }
            c.CommandText = sql;
            return c;
        }

        private static string Jet(string sql)
        {
            sql = sql.Replace("DELETE * FROM", "DELETE FROM");
            // FROM A, B, A LEFT JOIN B ON (..), B LEFT JOIN C ON (..): the joins in order, from the first join's left table
            Match m = Regex.Match(sql, @"(?<= FROM )(.*?)(?= WHERE | GROUP BY | ORDER BY |$)");
            if (m.Value.Contains(" LEFT JOIN "))
            {
                string[] joins = m.Value.Split(',').Where(x => x.Contains(" LEFT JOIN ")).Select(x => x.Trim()).ToArray();
                string from = joins[0].Substring(0, joins[0].IndexOf(" LEFT JOIN ")) + string.Concat(joins.Select(x => x.Substring(x.IndexOf(" LEFT JOIN "))));
                sql = sql.Substring(0, m.Index) + from + sql.Substring(m.Index + m.Length);
            }
            // a select item [A.B] is named "A.B"; elsewhere [A.B] is column B of A
            m = Regex.Match(sql, @"(?<=^SELECT )(.*?)(?= FROM )");
            if (m.Success)
            {
                string items = string.Join(",", m.Value.Split(',').Select(x => Regex.Replace(x, @"^(\s*)\[(\w+)\.(\w+)\]\s*$", @"$1[$2].[$3] AS ""$2.$3""")));
                sql = sql.Substring(0, m.Index) + items + sql.Substring(m.Index + m.Length);
            }
            sql = Regex.Replace(sql, @"\[(\w+)\.(\w+)\]", "[$1].[$2]");
            return Regex.Replace(sql, @"\.Group\b", ".[Group]");
        }
    }

    /// <summary>LIKE that folds case beyond ASCII (Cyrillic too), as Jet and SQL Server compare text.</summary>
    [SqliteFunction(Name = "like", Arguments = 2, FuncType = FunctionType.Scalar)]
    public class Like : SqliteFunction
    {
        public override object Invoke(object[] args)
        {
            if (args[0] is DBNull || args[1] is DBNull) return DBNull.Value;
            // Unlike SQL Server's LIKE, a [...] set in the pattern is matched as literal text,
            // since Regex.Escape escapes its bracket.
            string pattern = "^" + Regex.Escape(args[0].ToString()).Replace("%", ".*").Replace("_", ".") + "$";
            return Regex.IsMatch(args[1].ToString(), pattern, RegexOptions.IgnoreCase | RegexOptions.Singleline | RegexOptions.CultureInvariant) ? 1 : 0;
        }
    }
}
