/*
 * Drives the settings, language, catalogue, stock, user, delete and licence windows as a user
 * would, reaching their private controls by reflection through F and sending keys through Press.
 * Seeded writes a group, two sections, stock, a repair object and a document straight into a fresh
 * database file with SQLite, then reloads ClassDB so the forms see them. Several tests change
 * static state (ClassConfig.glRowH, ClassUI.UI.Lang, the ClassLoc dictionary, the current
 * culture); the language test puts back what it changed. Dialogs opened while a key is handled are
 * answered by a WinForms Timer that ticks from the dialog's message loop.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Mono.Data.Sqlite;
using Xunit;

namespace Comp.Tests
{
    public class SettingsTests
    {
        private static T F<T>(object o, string name)
        {
            // Reads a private field of the form and casts it; a wrong name or type throws.
            return (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
        }

        private static void Press(Control c, Keys key)
        {
            // Calls the protected OnKeyDown as if the key were pressed. The call dispatches
            // virtually, so a form's own override handles it, and it returns only when the handler
            // does.
            typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(c, new object[] { new KeyEventArgs(key) });
        }

        /// <summary>A fresh database with a group, two sections, a part in stock in both, a
        /// repair object and a document.</summary>
        private static ClassDB Seeded(int dbms = 0)
        {
            ClassDB db = TestDb.Open(dbms);
            // Opens the file next to PathDB, .mdf for kind 1 and .mdb otherwise, which the
            // database of that kind then reads.
            using (SqliteConnection c = new SqliteConnection("Data Source=" + System.IO.Path.ChangeExtension(FormMain.Conf.PathDB, dbms == 1 ? ".mdf" : ".mdb")))
            {
                c.Open();
                // The two Stock rows give the delete form's totals: 3 + 2 = 5 pieces, 3 × 10 + 2 ×
                // 5 = 40.
                new SqliteCommand("INSERT INTO Groups VALUES (1, 0, 'Фильтры', '');" +
                    "INSERT INTO Store VALUES (1, 0, 'A', '', 0, 0, 0); INSERT INTO Store VALUES (2, 0, 'B', '', 0, 0, 0);" +
                    "INSERT INTO Component (ID, [Group], Name, Manufact, Store, Description, Unit) VALUES (1, 1, 'Фильтр', 0, 1, '', 1);" +
                    "INSERT INTO Stock VALUES (1, 1, 1, 3, 10); INSERT INTO Stock VALUES (2, 2, 1, 2, 5);" +
                    "INSERT INTO Vehicle (ID, Parent, Name, Description) VALUES (1, 0, 'КамАЗ', '');" +
                    "INSERT INTO Doc (ID, Kind, Data, DocN, CurrID) VALUES (1, 1, '2024-01-01', '1', 1);" +
                    "INSERT INTO Rec (ID, Doc, Comp, Num, Price, Store) VALUES (1, 1, 1, 5, 10, 1);", c).ExecuteNonQuery();
            }
            // Reloads after the direct inserts, which bypassed ClassDB.
            db.LoadData();
            return db;
        }

        [Fact]
        public void ParamsSurviveSaveAndLoad()
        {
            ClassConfig config = new ClassConfig();
            using (FormParam f = new FormParam(config))
            {
                f.Show();
                F<NumericUpDown>(f, "numRowH").Value = 30;
                F<CheckBox>(f, "cbHeadersSizeManual").Checked = true;
                F<TextBox>(f, "txtPassword").Text = "secret";
                F<TabControl>(f, "tabs").SelectedIndex = 3;
                ListView keys = F<ListView>(f, "lvKeys");
                // The key pressed in txtHotKey is written to the selected item 4 and shown in its
                // second column.
                keys.Items[4].Selected = true;
                Press(F<TextBox>(f, "txtHotKey"), Keys.Alt | Keys.N);
                Assert.Equal("Alt+N", keys.Items[4].SubItems[1].Text);
                // OK saves the settings to Parts.xml beside the program, which the next lines read
                // back.
                F<Button>(f, "btnOK").PerformClick();
            }
            ClassConfig loaded = new ClassConfig();
            Assert.True(loaded.Load(Application.StartupPath + "\\Parts.xml"));
            Assert.Equal(30, loaded.RowH);
            // The static copy holds the same value.
            Assert.Equal(30, ClassConfig.glRowH);
            Assert.True(loaded.HeadersSizeManual);
            // The password is stored encrypted; decrypting it gives back the typed text.
            Assert.NotEqual("secret", loaded.pMail.Password);
            Assert.Equal("secret", ClassCrypt.DecryptString(loaded.pMail.Password));
            // Item 4 is the MenuAdd key; MenuClose keeps its Escape default.
            Assert.Equal((int)(Keys.Alt | Keys.N), loaded.FKeys.MenuAdd);
            Assert.Equal((int)Keys.Escape, loaded.FKeys.MenuClose);
            // A file that cannot be written is reported.
            typeof(ClassConfig).GetField("_FileName", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(loaded, "/nonexistent/Parts.xml");
            Assert.False(loaded.Save());
        }

        /// <summary>A Ukrainian system gets the Ukrainian texts; each translated form gets its own
        /// columns translated, and a menu may hold separators.</summary>
        [Fact]
        public void LanguageFollowsCultureAndTranslatesEachForm()
        {
            System.Globalization.CultureInfo culture = System.Globalization.CultureInfo.CurrentCulture;
            // uk-UA must give "ua"; the culture is restored at once.
            System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("uk-UA");
            Assert.Equal("ua", ClassLoc.Lang);
            System.Globalization.CultureInfo.CurrentCulture = culture;

            // Adds one private dictionary row, RU Имя to EN Name; Lang 1 makes Translate use the
            // EN text. The finally takes both back.
            ClassLoc.CDictionary dict = (ClassLoc.CDictionary)typeof(ClassLoc).GetField("Dictionary", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            dict.Rows.Add(new ClassLoc.Row { RU = "Имя", EN = "Name" });
            ClassUI.UI.Lang = 1;
            Func<Form> make = () =>
            {
                Form f = new Form();
                DataGridView grid = new DataGridView();
                grid.Columns.Add("colName", "Имя");
                MenuStrip menu = new MenuStrip();
                menu.Items.Add(new ToolStripSeparator());
                f.Controls.Add(grid);
                f.Controls.Add(menu);
                ClassLoc.Translate(f);
                return f;
            };
            try
            {
                // Each form is translated on its own; both headers must come out as Name, not only
                // the first.
                Form first = make(), second = make();
                first.Show();
                second.Show();
                Assert.Equal("Name", first.Controls.OfType<DataGridView>().Single().Columns[0].HeaderText);
                Assert.Equal("Name", second.Controls.OfType<DataGridView>().Single().Columns[0].HeaderText);
                first.Close();
                second.Close();
            }
            finally
            {
                ClassUI.UI.Lang = 0;
                // Rows.Add appended the row, so it is the last one.
                dict.Rows.RemoveAt(dict.Rows.Count - 1);
            }
        }

        [Fact]
        public void AltAInTheCatalogueOpensANewPartAndEscapeCloses()
        {
            ClassDB db = Seeded();
            bool opened = false;
            // Every 50 ms the timer looks for an open FormComponent, notes it and closes it.
            Timer t = new Timer { Interval = 50 };
            t.Tick += (s, e) =>
            {
                Form card = Application.OpenForms.OfType<FormComponent>().FirstOrDefault();
                if (card == null) return;
                opened = true;
                card.Close();
            };
            int closing = 0;
            using (Form owner = new Form { Name = "FormMain" })
            {
                FormComponents f = new FormComponents(db, FormMain.Conf);
                // The first close is cancelled, as a form asking to keep unsaved lines would.
                f.FormClosing += (s, e) => e.Cancel = ++closing == 1;
                f.Show(owner);
                TreeView tree = F<TreeView>(f, "tree");
                // Selects the first child of the first root node before Alt+A.
                tree.SelectedNode = tree.Nodes[0].Nodes[0];
                t.Start();
                // The timer ticks only from a running message loop, so opened can turn true only
                // while Press is still running.
                Press(f, Keys.Alt | Keys.A);
                t.Stop();
                Assert.True(opened);
                Press(f, Keys.Escape);
                // The first Escape reaches FormClosing and is cancelled, leaving the window open.
                Assert.Equal(1, closing);
                Press(f, Keys.Escape);
                // The second close goes through; a window shown without ShowDialog is disposed
                // when it closes.
                Assert.True(f.IsDisposed);
            }
        }

        /// <summary>Ctrl+S that picks the part in the catalogue opened by the stock window's Ctrl+F, and
        /// then its section, selects there only: the stock window shows the part and stays open.</summary>
        [Fact]
        public void CtrlSInTheFindDialogsSelectsThereOnly()
        {
            ClassDB db = Seeded();
            Timer t = new Timer { Interval = 50 };
            t.Tick += (s, e) =>
            {
                // The newest open dialog of either kind: first the catalogue, then the section
                // list it leads to. Each tick answers one.
                Form dlg = Application.OpenForms.OfType<Form>().LastOrDefault(d => d is FormComponents || d is FormWhere);
                if (dlg == null) return;
                if (dlg is FormComponents)
                {
                    TreeView tree = F<TreeView>(dlg, "tree");
                    // In the catalogue the first child node is picked before the grid's first row.
                    tree.SelectedNode = tree.Nodes[0].Nodes[0];
                }
                DataGridView grid = F<DataGridView>(dlg, "grid");
                grid.CurrentCell = grid.Rows[0].Cells["Name"];
                Press(dlg, Keys.Control | Keys.S);
            };
            using (Form owner = new Form())
            using (FormStock f = new FormStock(db, FormMain.Conf))
            {
                owner.Show();
                f.Show(owner);
                t.Start();
                Press(f, Keys.Control | Keys.F);
                t.Stop();
                // The stock window returned no selection of its own and stays open; its grid's
                // current row is the part found.
                Assert.Null(f.SelectedObj);
                Assert.Equal("Фильтр", F<DataGridView>(f, "grid").CurrentRow.Cells["Name"].Value);
            }
        }

        [Theory, InlineData(0), InlineData(1)]
        public void NewUserWithoutDeleteRightLogsIn(int dbms)
        {
            ClassDB db = TestDb.Open(dbms);
            // Grants 255 sets every bit; the form then clears only the delete box.
            ClassUser user = new ClassUser { Name = "Новый пользователь", Grants = 255 };
            FormUser fu = new FormUser(db, user);
            fu.Show();
            F<TextBox>(fu, "txtName").Text = "Кладовщик";
            F<TextBox>(fu, "txtPassword").Text = "111";
            F<CheckBox>(fu, "cbDel").Checked = false;
            F<Button>(fu, "btnOK").PerformClick();
            Assert.Equal(DialogResult.OK, fu.DialogResult);
            // Saving gave the new user a nonzero id.
            Assert.NotEqual(0, user.ID);
            FormAuth fa = new FormAuth(db);
            fa.Show();
            // Turns on the login requirement, which Info.Login reports after reloading.
            F<CheckBox>(fa, "cbLogin").Checked = true;
            F<Button>(fa, "btnOK").PerformClick();
            Assert.True(db.InfoLoad());
            Assert.True(db.Info.Login);

            Assert.True(db.UsersLoad());
            FormLogin fl = new FormLogin(db);
            fl.Show();
            // Picks the new user by name from the reloaded list and logs in with its password.
            F<ComboBox>(fl, "cbUser").SelectedItem = db.Users.Items.Single(u => u.Name == "Кладовщик");
            F<TextBox>(fl, "txtPassword").Text = "111";
            F<Button>(fl, "btnOK").PerformClick();
            ClassUser active = db.Users.ActiveUser;
            Assert.Equal("Кладовщик", active.Name);
            Assert.True(active.GrantAdd && active.GrantEdit && active.GrantAdm);
            // Only the cleared bit is missing.
            Assert.False(active.GrantDel);
        }

        /// <summary>The four check boxes are bits 1, 2, 4, 8; an edit keeps the other bits.</summary>
        [Fact]
        public void EditingRightsKeepsOtherBits()
        {
            ClassDB db = TestDb.Open();
            ClassUser admin = db.Users.Items.Single(u => u.ID == 1);
            FormUser fu = new FormUser(db, admin);
            fu.Show();
            F<CheckBox>(fu, "cbAdm").Checked = false;
            F<CheckBox>(fu, "cbAdd").Checked = false;
            F<Button>(fu, "btnOK").PerformClick();
            Assert.True(db.UsersLoad());
            // 255 − 8 − 1 = 246: cbAdm is bit 8 and cbAdd is bit 1, and bits 2, 4 and 16 to 128
            // stay set.
            Assert.Equal(255 - 8 - 1, db.Users.Items.Single(u => u.ID == 1).Grants);
        }

        [Theory]
        [InlineData(0, 0)]
        [InlineData(1, 0)]
        [InlineData(2, 0)]
        [InlineData(3, 0)]
        [InlineData(0, 1)]
        [InlineData(1, 1)]
        [InlineData(2, 1)]
        [InlineData(3, 1)]
        public void BulkDeleteEmptiesOnlyItsPart(int part, int dbms)
        {
            // part picks the delete function and its label, and dbms the database kind, giving
            // eight runs.
            ClassDB db = Seeded(dbms);
            string[] expected = { "Документы: 1", "Остатки: наименований 1, количество 5, сумма 40", "Секции склада: 2", "Объекты ремонта: 1" };
            string[] empty = { "Документы: 0", "Остатки: наименований 0, количество 0, сумма 0", "Секции склада: 0", "Объекты ремонта: 0" };
            string[] labels = { "lblDocs", "lblStock", "lblStores", "lblVehicles" };
            // Same order as labels; each delete is bound to db and returns whether it succeeded.
            Func<bool>[] del = { db.DocsDel, db.StocksDel, db.StoresDel, db.VehiclesDel };
            FormDelete f = new FormDelete(db);
            Assert.Equal(expected, labels.Select(l => F<Label>(f, l).Text));
            Assert.True(del[part]());
            // Only the deleted part's line changes; the other three keep their seeded counts.
            expected[part] = empty[part];
            // A new form, since the labels show the counts read when the form is built.
            f = new FormDelete(db);
            Assert.Equal(expected, labels.Select(l => F<Label>(f, l).Text));
        }

        /// <summary>When the records cannot be deleted, deleting all documents fails and keeps them.</summary>
        [Theory, InlineData(0), InlineData(1)]
        public void DocsDeleteFailsWholeWhenRecordsStay(int dbms)
        {
            ClassDB db = Seeded(dbms);
            TestDb.Refuse("DELETE ON Rec");
            Assert.False(db.DocsDel());
            // The one seeded document is still there.
            Assert.Equal(1, db.DocsCount());
        }

        [Fact]
        public void EachFunctionHasItsOwnDefaultKeyAndCanBeSet()
        {
            ClassFKeys k = new ClassFKeys();
            // Defaults in the order of ClassFuncKeys.eFunctions: index i of one matches index i of
            // the other.
            Keys[] defaults = { Keys.Alt | Keys.C, Keys.F10, Keys.Control | Keys.L, Keys.Alt | Keys.V, Keys.Alt | Keys.A,
                Keys.Control | Keys.F, Keys.Control | Keys.S, Keys.Escape, Keys.Alt | Keys.B };
            for (int i = 0; i < defaults.Length; i++)
            {
                Assert.Equal(ClassFuncKeys.eFunctions[i], ClassFuncKeys.CheckKey(k, defaults[i]));
            }
            // An extra modifier does not match.
            Assert.Equal(enumFunction.eFuncNone, ClassFuncKeys.CheckKey(k, Keys.Control | Keys.Alt | Keys.A));
            foreach (enumFunction f in ClassFuncKeys.eFunctions)
            {
                // A fresh set per function, so F2 is never bound to two functions at once.
                k = new ClassFKeys();
                ClassFuncKeys.SetKey(k, f, Keys.F2);
                Assert.Equal(f, ClassFuncKeys.CheckKey(k, Keys.F2));
            }
        }

        /// <summary>Without Lic.xml the licence is FREE with the FREE limits.</summary>
        [Fact]
        public void LicenceWithoutFileIsFree()
        {
            // Precondition: no licence file beside the program.
            Assert.False(System.IO.File.Exists(Application.StartupPath + "\\" + ClassLic.FileName));
            ClassLic.Init();
            FormLic f = new FormLic();
            ListView list = F<ListView>(f, "list");
            // Second column of rows 0, 1 and 5 to 8.
            Assert.Equal(new[] { "FREE", "file not found", "3", "5", "20", "40" },
                new[] { 0, 1, 5, 6, 7, 8 }.Select(i => list.Items[i].SubItems[1].Text));
            // Five upper-case hex groups of 8, 4, 8, 4 and 8 characters.
            Assert.Matches("^[0-9A-F]{8}-[0-9A-F]{4}-[0-9A-F]{8}-[0-9A-F]{4}-[0-9A-F]{8}$", F<TextBox>(f, "txtCode").Text);
        }
    }
}
