using System;
using System.IO;
using System.Reflection;
using Mono.Data.Sqlite;
using Xunit;

// The classes share FormMain's static settings and database, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Comp.Tests
{
    /// <summary>
    /// A fresh database made from db/Parts.sql for each test, opened through ClassDB (the Jet
    /// stand-in) and set as FormMain's settings and database, as startup phases 1-5 leave them.
    /// </summary>
    public static class TestDb
    {
        public static string Dir => AppDomain.CurrentDomain.BaseDirectory;

        /// <summary>Makes a new database file from the schema and returns its path.</summary>
        public static string Create(string name = null)
        {
            string path = Path.Combine(Dir, (name ?? "t" + Guid.NewGuid().ToString("N")) + ".mdb");
            File.Delete(path);
            using (SqliteConnection c = new SqliteConnection("Data Source=" + path))
            {
                c.Open();
                using (SqliteCommand cmd = new SqliteCommand(File.ReadAllText(Path.Combine(Dir, "Parts.sql")), c))
                {
                    cmd.ExecuteNonQuery();
                }
            }
            return path;
        }

        /// <summary>Sets FormMain.Conf and FormMain.DBase, which the classes read.</summary>
        public static void SetMain(ClassConfig config, ClassDB db)
        {
            typeof(FormMain).GetField("config", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, config);
            typeof(FormMain).GetField("db", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, db);
        }

        /// <summary>A fresh Jet database, opened with its data loaded.</summary>
        public static ClassDB Open()
        {
            return Open(0);
        }

        /// <summary>
        /// A fresh database opened with its data loaded: DBMS 0 through ClassDB (the Jet file), 1 through ClassDB_SQL
        /// (server localhost\SQLEXPRESS, database NAME: the SQL Server stand-in's file NAME.mdf beside the program).
        /// </summary>
        public static ClassDB Open(int dbms)
        {
            ClassConfig config = new ClassConfig();
            config.DBMS = dbms;
            config.PathDB = Create();
            config.SQLServer = "localhost\\SQLEXPRESS";
            config.SQLDB = Path.GetFileNameWithoutExtension(config.PathDB);
            if (dbms == 1) File.Move(config.PathDB, Path.ChangeExtension(config.PathDB, ".mdf"));
            ClassDB db = dbms == 1 ? new Classes.ClassDB_SQL() : new ClassDB();
            SetMain(config, db);
            if (!db.Open())
            {
                throw new InvalidOperationException("database not opened: " + config.PathDB);
            }
            db.LoadData();
            return db;
        }

        /// <summary>Makes the open test database refuse a change, as a failing engine would: what is e.g. "INSERT ON Stock".</summary>
        public static void Refuse(string what)
        {
            using (SqliteConnection c = new SqliteConnection("Data Source=" + Path.ChangeExtension(FormMain.Conf.PathDB, FormMain.Conf.DBMS == 1 ? ".mdf" : ".mdb")))
            {
                c.Open();
                new SqliteCommand("CREATE TRIGGER refused BEFORE " + what + " BEGIN SELECT RAISE(ABORT, 'refused'); END", c).ExecuteNonQuery();
            }
        }
    }
}
