using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace Comp.Tests
{
    public class StartTests
    {
        private static string Status(FormMain f, string name)
        {
            return ((ToolStripStatusLabel)typeof(FormMain).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f)).Text;
        }

        /// <summary>Startup as the program runs it: Parts.xml names a fresh database (a Jet file or
        /// the SQL Server stand-in's), FormInit raises phases 1-7, and the main window ends with the
        /// data loaded through ClassDB or ClassDB_SQL.</summary>
        [Theory, InlineData(0), InlineData(1)]
        public void StartupPhasesLoadTheData(int dbms)
        {
            ClassConfig config = new ClassConfig();
            config.DBMS = dbms;
            config.PathDB = TestDb.Create();
            config.SQLDB = System.IO.Path.GetFileNameWithoutExtension(config.PathDB);
            if (dbms == 1) System.IO.File.Move(config.PathDB, System.IO.Path.ChangeExtension(config.PathDB, ".mdf"));
            config.Save();
            using (FormMain f = new FormMain())
            {
                f.Show();
                ClassDB db = FormMain.DBase;
                Assert.Equal(dbms == 1, db is Classes.ClassDB_SQL);
                Assert.Equal(12, db.Info.Version);
                Assert.Equal("Admin", db.Users.ActiveUser.Name);
                Assert.Equal(4, db.Currencies.Count);
                Assert.Equal(6, db.Units.Count);
                Assert.Equal(dbms == 1 ? "MS SQL Server: localhost\\SQLEXPRESS" : "DB: " + config.PathDB, Status(f, "statusInfo"));
                Assert.Equal("FREE", Status(f, "statusLic"));
                Assert.Equal("Admin", Status(f, "statusUser"));
                // Closes without the exit question.
                typeof(FormMain).GetField("FlagClose", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(f, true);
            }
        }
    }
}
