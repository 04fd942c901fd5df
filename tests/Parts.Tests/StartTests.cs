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

        /// <summary>Startup as the program runs it: Parts.xml names a fresh database, FormInit
        /// raises phases 1-7, and the main window ends with the data loaded.</summary>
        [Fact]
        public void StartupPhasesLoadTheData()
        {
            ClassConfig config = new ClassConfig();
            config.PathDB = TestDb.Create();
            config.Save();
            using (FormMain f = new FormMain())
            {
                f.Show();
                ClassDB db = FormMain.DBase;
                Assert.Equal(12, db.Info.Version);
                Assert.Equal("Admin", db.Users.ActiveUser.Name);
                Assert.Equal(4, db.Currencies.Count);
                Assert.Equal(6, db.Units.Count);
                Assert.Equal("DB: " + config.PathDB, Status(f, "statusInfo"));
                Assert.Equal("FREE", Status(f, "statusLic"));
                Assert.Equal("Admin", Status(f, "statusUser"));
                // Closes without the exit question.
                typeof(FormMain).GetField("FlagClose", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(f, true);
            }
        }
    }
}
