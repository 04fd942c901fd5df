/*
 * Drives part receipts, moves, write-offs, catalogue edits and searches, and licence limits
 * through ClassDB, running most Theories once per backend (dbms 0 and 1). Part, Recs, Receive and
 * Stock are the shared helpers: Part adds a catalogue card, Recs turns (part, count) pairs into
 * document lines priced 10, Receive saves them as an incoming document into one section, and Stock
 * reads back the part's stock rows. Several tests reach private form members by reflection and
 * call the forms' own handlers, with a Windows Forms timer closing the modal boxes those handlers
 * open.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace Comp.Tests
{
    /// <summary>The parts' life in the store through ClassDB as the forms call it, and the rules.</summary>
    public class PartsTests
    {
        private static ClassComponent Part(ClassDB db, string name, int minQty = 0)
        {
            // Adds a manufacturer only for the first part in a database; ManufacturerAdd is relied
            // on to put it into db.Manufacturers so that index 0 exists.
            if (db.Manufacturers.Count == 0) db.ManufacturerAdd(new ClassManufacturer { Name = "Bosch" });
            // Every part goes into group 1, and its part number is built from the name, so two
            // parts with the same name also share a part number.
            ClassComponent c = new ClassComponent { Group = 1, Name = name, PartNumber = "PN-" + name, ManufacturerID = db.Manufacturers[0].ID, MinQty = minQty };
            c.ID = db.ComponentAdd(c);
            return c;
        }

        private static BindingList<ClassRec> Recs(params (ClassComponent c, int num)[] lines)
        {
            // The fixed price 10 is the last price that ReceiptRaisesStockAndGivesTheLastPrice
            // expects back.
            return new BindingList<ClassRec>(lines.Select(l => new ClassRec { Comp = new ClassComponentEx(l.c), Num = l.num, Price = 10 }).ToList());
        }

        /// <summary>FormInputs' save: a new incoming document whose lines all go into its section.</summary>
        private static void Receive(ClassDB db, int store, int provider, params (ClassComponent c, int num)[] lines)
        {
            ClassDoc doc = new ClassDoc { Kind = ClassDoc.enumKind.Input, DocN = "1", Provider = provider };
            // doc.Store already exists on a new ClassDoc; only its ID is set.
            doc.Store.ID = store;
            Assert.True(db.DocAddFull(doc, Recs(lines)));
        }

        private static BindingList<ClassComponentEx> Stock(ClassDB db, ClassComponent c)
        {
            BindingList<ClassComponentEx> list = new BindingList<ClassComponentEx>();
            // The return value is ignored; a failed load shows up as an empty list in the caller's
            // asserts.
            db.StocksLoadByFilter(new ClassFilter { IsComp = true, CompID = c.ID }, list);
            return list;
        }

        [Theory, InlineData(0), InlineData(1)]
        public void PartAddEditWithPhoto(int dbms)
        {
            ClassDB db = TestDb.Open(dbms);
            ClassComponent c = Part(db, "Фильтр");
            c.Name = "Фильтр масляный";
            // An 8 by 6 bitmap; the width read back later shows the photo survived the save.
            c.Photo = new Bitmap(8, 6);
            Assert.True(db.ComponentEdit(c));
            // The photo goes in through its own call after ComponentEdit, taken from the card's
            // olePhoto.
            Assert.True(db.ComponentPhotoSave(c.ID, c.olePhoto));
            ClassList<ClassComponent> list = new ClassList<ClassComponent>();
            // Reloads through the group filter, so the name and photo come from the database and
            // not from c.
            db.ComponentsLoad(new ClassFilter { IsGroup = true, GroupID = 1 }, list);
            Assert.Equal("Фильтр масляный", list.Single().Name);
            Assert.Equal(8, list.Single().Photo.Width);
        }

        [Theory, InlineData(0), InlineData(1)]
        public void ReceiptRaisesStockAndGivesTheLastPrice(int dbms)
        {
            ClassDB db = TestDb.Open(dbms);
            int s = db.StoreAdd(new ClassStore { Name = "A" });
            int p = db.ProviderAdd(new ClassProvider { Name = "Поставщик" });
            ClassComponent a = Part(db, "A"), b = Part(db, "B");
            // Section s gets A 3 and then 1 more, and B 2: 6 pieces in all, with A's 4 on a single
            // row.
            Receive(db, s, p, (a, 3), (b, 2));
            Receive(db, s, p, (a, 1));
            Assert.Equal(6, db.StockCount(s));
            // Single shows the second receipt added to A's existing row in s instead of opening
            // another.
            Assert.Equal(4, Stock(db, a).Single().Num);
            ClassRec rec = new ClassRec { Comp = new ClassComponentEx(a) };
            // Fills rec from the part's latest receipt from provider p; every line costs 10.
            Assert.True(db.RecLastLoad(a.ID, p, rec));
            Assert.Equal(10, rec.Price);
            // The last receipt has no provider: "any provider" (0) still gives its price.
            Receive(db, s, 0, (a, 1));
            // Only success is checked here, not the price.
            Assert.True(db.RecLastLoad(a.ID, 0, rec));
        }

        /// <summary>FormInputs' save: a line records the section it went into, and the card keeps its priority section.</summary>
        [Theory, InlineData(0), InlineData(1)]
        public void ReceiptLineKeepsTheChosenSection(int dbms)
        {
            ClassDB db = TestDb.Open(dbms);
            int a = db.StoreAdd(new ClassStore { Name = "A" }), b = db.StoreAdd(new ClassStore { Name = "B" });
            ClassComponent c = Part(db, "A");
            // Sets the card's priority section in memory only; the last assert checks that the
            // form's save leaves it at a.
            c.Store = new ClassStore { ID = a, Name = "A" };
            BindingFlags bf = BindingFlags.NonPublic | BindingFlags.Instance;
            // A Windows Forms timer ticks on the message loop that the modal message box runs, so
            // it fires while Save is still waiting on that box and closes it.
            using (FormInputs f = new FormInputs(db, FormMain.Conf))
            using (Timer ok = new Timer { Interval = 200, Enabled = true })
            {
                // Closes the "Накладная успешно сохранена" message.
                ok.Tick += (s, e) => { foreach (Form m in Application.OpenForms) if (m != f) { m.Close(); break; } };
                // The section chosen in the form is b, unlike the card's a.
                typeof(FormInputs).GetField("_Store", bf).SetValue(f, new ClassStore { ID = b, Name = "B" });
                ((BindingList<ClassRec>)typeof(FormInputs).GetField("Recs", bf).GetValue(f)).Add(new ClassRec { Comp = new ClassComponentEx(c), Num = 1, Price = 10 });
                // Runs the private save with a new Input document whose only line is the one added
                // above.
                typeof(FormInputs).GetMethod("Save", bf).Invoke(f, new object[] { new ClassDoc { Kind = ClassDoc.enumKind.Input, DocN = "1" } });
            }
            List<ClassRec> recs = new List<ClassRec>();
            // Document 1 is the one just saved, the first in this database.
            Assert.True(db.RecsLoad(1, recs));
            // The line records section b, where it went, not the card's section.
            Assert.Equal("B", recs.Single().Comp.StoreName);
            Assert.Equal(b, Stock(db, c).Single().Store.ID);
            Assert.Equal(a, c.Store.ID);
        }

        [Theory, InlineData(0), InlineData(1)]
        public void MoveSplitsStockBetweenSections(int dbms)
        {
            ClassDB db = TestDb.Open(dbms);
            int s1 = db.StoreAdd(new ClassStore { Name = "A" }), s2 = db.StoreAdd(new ClassStore { Name = "B" });
            ClassComponent a = Part(db, "A");
            Receive(db, s1, 0, (a, 5));
            // Moves 2 of the 5 pieces from s1's row to s2: 3 stay in s1 and 2 land in s2.
            Assert.True(db.StockMove(s2, Stock(db, a).Single(), 2));
            Assert.Equal(3, db.StockCount(s1));
            Assert.Equal(2, db.StockCount(s2));
        }

        /// <summary>Moving more than the row holds, or writing off a part without a stock row (StockID 0), fails and changes nothing.</summary>
        [Theory, InlineData(0), InlineData(1)]
        public void TakingMoreThanStockFails(int dbms)
        {
            ClassDB db = TestDb.Open(dbms);
            int s1 = db.StoreAdd(new ClassStore { Name = "A" }), s2 = db.StoreAdd(new ClassStore { Name = "B" });
            ClassComponent a = Part(db, "A"), b = Part(db, "B");
            Receive(db, s1, 0, (a, 5));
            // 6 is more than the row's 5, so the move fails.
            Assert.False(db.StockMove(s2, Stock(db, a).Single(), 6));
            // StockCount with no section counts every section: still 5.
            Assert.Equal(5, db.StockCount());
            BindingList<ClassComponentEx> all = new BindingList<ClassComponentEx>();
            // Lists every part, including B, which was never received and so has StockID 0.
            db.StocksLoadAllComps(all);
            ClassDoc doc = new ClassDoc { Kind = ClassDoc.enumKind.Output, DocN = "1" };
            Assert.False(db.DocAddFull(doc, new BindingList<ClassRec> { new ClassRec { Comp = all.Single(x => x.ID == b.ID), Num = 1 } }));
            // Only the receipt exists: the failed write-off left no document behind.
            Assert.Equal(1, db.DocsCount());
        }

        /// <summary>When the new section's stock row cannot be written, the move fails and the source keeps its stock.</summary>
        [Theory, InlineData(0), InlineData(1)]
        public void MoveFailsWholeWhenStockInsertFails(int dbms)
        {
            ClassDB db = TestDb.Open(dbms);
            int s1 = db.StoreAdd(new ClassStore { Name = "A" }), s2 = db.StoreAdd(new ClassStore { Name = "B" });
            ClassComponent a = Part(db, "A");
            Receive(db, s1, 0, (a, 5));
            // From here inserts into Stock fail, so s2's new row cannot be written.
            TestDb.Refuse("INSERT ON Stock");
            Assert.False(db.StockMove(s2, Stock(db, a).Single(), 2));
            // s1 still holds all 5: the source's decrease is not kept when the insert fails.
            Assert.Equal(5, db.StockCount(s1));
        }

        /// <summary>FormComponents' search by name or vendor code among one manufacturer's parts.</summary>
        [Theory, InlineData(0), InlineData(1)]
        public void CatalogueFilteredByNameAndManufacturer(int dbms)
        {
            ClassDB db = TestDb.Open(dbms);
            Part(db, "Фильтр масляный");
            ClassManufacturer m = new ClassManufacturer { Name = "Mann" };
            m.ID = db.ManufacturerAdd(m);
            // Another manufacturer's part whose name also holds the search word; it has no part
            // number.
            db.ComponentAdd(new ClassComponent { Group = 1, Name = "Фильтр воздушный", ManufacturerID = m.ID });
            foreach (ClassFilter f in new[] { new ClassFilter { IsName = true }, new ClassFilter { IsNameOrVendorCode = true } })
            {
                // Lower-case search text against capitalised names, so matching must ignore case.
                f.CompName = "фильтр";
                // The manufacturer filter excludes the first part, so both search modes must
                // return only the second.
                f.Manufact = m;
                ClassList<ClassComponent> list = new ClassList<ClassComponent>();
                Assert.True(db.ComponentsLoad(f, list));
                Assert.Equal("Фильтр воздушный", list.Single().Name);
            }
        }

        /// <summary>FormComponents' delete outside a transaction: records that cannot be deleted are reported as a failure.</summary>
        [Theory, InlineData(0), InlineData(1)]
        public void PartRecordsThatCannotGoFailTheDelete(int dbms)
        {
            ClassDB db = TestDb.Open(dbms);
            ClassComponent a = Part(db, "A");
            Receive(db, db.StoreAdd(new ClassStore { Name = "A" }), 0, (a, 1));
            // Deletes on Rec are refused after the receipt line exists.
            TestDb.Refuse("DELETE ON Rec");
            // RecsDel has to report the refusal as false.
            Assert.False(db.RecsDel(new ClassFilterRec { CompID = a.ID }));
        }

        /// <summary>A write-off as FormOutput saves it, then its MinCalc check for the order.</summary>
        [Theory, InlineData(0), InlineData(1)]
        public void WriteOffLowersStockAndBelowMinimumIsOrdered(int dbms)
        {
            ClassDB db = TestDb.Open(dbms);
            int s = db.StoreAdd(new ClassStore { Name = "A" });
            // Minimum stock: A 4, B 1.
            ClassComponent a = Part(db, "A", 4), b = Part(db, "B", 1);
            Receive(db, s, 0, (a, 5), (b, 2));
            ClassDoc doc = new ClassDoc { Kind = ClassDoc.enumKind.Output, DocN = "1" };
            // The line's part is A's stock row, which gives the write-off the row it draws from.
            ClassRec rec = new ClassRec { Comp = Stock(db, a).Single(), Num = 3, Price = 12 };
            Assert.True(db.DocAddFull(doc, new BindingList<ClassRec> { rec }));
            Assert.Equal(2, Stock(db, a).Single().Num);
            List<ClassRecPrim> order = new List<ClassRecPrim>();
            // CalcMinQty fills order with parts below their minimum: A has 2 against 4, so it is
            // ordered 4 − 2 = 2; B has 2 against 1 and is left out.
            using (FormOutput f = new FormOutput(db, FormMain.Conf))
                typeof(FormOutput).GetMethod("CalcMinQty", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(f, new object[] { order });
            Assert.Equal("A", order.Single().CompName);
            Assert.Equal(2, order.Single().OrderCount);
        }

        [Fact]
        public void QuantityPastStockRefused()
        {
            ClassComponentEx row = new ClassComponentEx { Num = 3 };
            // InStock accepts 1 up to the row's Num: 3 of 3 passes, 4 is past it and 0 is refused.
            Assert.True(FormCount.InStock(row, 3));
            Assert.False(FormCount.InStock(row, 4));
            Assert.False(FormCount.InStock(row, 0));
        }

        [Theory, InlineData(0), InlineData(1)]
        public void DuplicatePartFound(int dbms)
        {
            ClassDB db = TestDb.Open(dbms);
            ClassComponent a = Part(db, "A");
            // A copy with ID 0 acts as a new card with the same name, part number and
            // manufacturer.
            ClassComponent copy = new ClassComponent(a) { ID = 0 };
            Assert.True(db.ComponentFind(copy));
            // The saved card is not reported as its own duplicate.
            Assert.False(db.ComponentFind(a));
            copy.PartNumber = "PN-other";
            // With another part number the copy no longer matches, so the check includes the part
            // number.
            Assert.False(db.ComponentFind(copy));
        }

        /// <summary>FREE: at most 20 different parts and 40 pieces in stock.</summary>
        [Theory, InlineData(0), InlineData(1)]
        public void LicenceLimitsReceipts(int dbms)
        {
            ClassDB db = TestDb.Open(dbms);
            int s = db.StoreAdd(new ClassStore { Name = "A" });
            // 21 parts, one more than FREE allows.
            List<ClassComponent> parts = Enumerable.Range(1, 21).Select(i => Part(db, "P" + i)).ToList();
            // Receives the first 20 parts, one piece each: 20 parts and 20 pieces in stock.
            Receive(db, s, 0, parts.Take(20).Select(c => (c, 1)).ToArray());
            // 20 more of a part already in stock make 40 pieces, the limit itself, so this is
            // allowed.
            Assert.True(FormInputs.LicAllows(db, Recs((parts[0], 20))));
            // 21 more would make 41 pieces.
            Assert.False(FormInputs.LicAllows(db, Recs((parts[0], 21))));
            // One piece of the 21st part: only 21 pieces, but 21 different parts.
            Assert.False(FormInputs.LicAllows(db, Recs((parts[20], 1))));
        }

        [Theory, InlineData(0), InlineData(1)]
        public void StockRootListsEverySection(int dbms)
        {
            ClassDB db = TestDb.Open(dbms);
            int s1 = db.StoreAdd(new ClassStore { Name = "A" }), s2 = db.StoreAdd(new ClassStore { Name = "B" });
            Receive(db, s1, 0, (Part(db, "A"), 1));
            Receive(db, s2, 0, (Part(db, "B"), 2));
            using (Form owner = new Form())
            using (FormStock f = new FormStock(db, FormMain.Conf))
            {
                // Showing the form fills its private Stocks list, read below.
                owner.Show();
                f.Show(owner);
                IList<ClassComponentEx> rows = (IList<ClassComponentEx>)typeof(FormStock).GetField("Stocks", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f);
                // Sorted before comparing, so the form's row order does not matter.
                Assert.Equal(new[] { "A", "B" }, rows.Select(r => r.StoreName).OrderBy(n => n));
            }
        }

        /// <summary>The stock window's find makes the found row current: move and select take that part.</summary>
        [Fact]
        public void StockFindMakesThePartCurrent()
        {
            ClassDB db = TestDb.Open();
            Receive(db, db.StoreAdd(new ClassStore { Name = "A" }), 0, (Part(db, "A"), 1), (Part(db, "B"), 2));
            BindingFlags bf = BindingFlags.NonPublic | BindingFlags.Instance;
            using (Form owner = new Form())
            using (FormStock f = new FormStock(db, FormMain.Conf))
            {
                owner.Show();
                f.Show(owner);
                // The name of the form's last row, so the find has to move off the first row.
                string last = ((IList<ClassComponentEx>)typeof(FormStock).GetField("Stocks", bf).GetValue(f)).Last().Name;
                typeof(FormStock).GetMethod("SelectRow", bf).Invoke(f, new object[] { last });
                // SelectRow must also set moveObj, the row a move would take.
                Assert.Equal(last, ((ClassComponentEx)typeof(FormStock).GetField("moveObj", bf).GetValue(f)).Name);
                // The handler is called with null sender and arguments; it has to work from the
                // current row.
                typeof(FormStock).GetMethod("toolSelect_Click", bf).Invoke(f, new object[] { null, null });
                Assert.Equal(last, f.SelectedObj.Name);
            }
        }

        [Fact]
        public void WhereSelectWithNoRowsChoosesNothing()
        {
            // Opened only for its setup; the form gets its own empty list.
            TestDb.Open();
            using (FormWhere f = new FormWhere(new BindingList<ClassComponentEx>()))
            {
                f.Show();
                typeof(FormWhere).GetMethod("toolSelect_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(f, new object[] { null, null });
                // With no row to choose, the handler leaves DialogResult short of OK and StoreID
                // at 0.
                Assert.NotEqual(DialogResult.OK, f.DialogResult);
                Assert.Equal(0, f.StoreID);
            }
        }

        /// <summary>Once the catalogue's last listed part is deleted no row is current, so the row actions go off.</summary>
        [Fact]
        public void CatalogueRowActionsOffAfterTheLastPartIsDeleted()
        {
            ClassDB db = TestDb.Open();
            // Group G is expected to get ID 1, which Part assigns; GroupsLoad rebuilds the tree
            // the form shows.
            db.GroupAdd(new ClassGroup { Name = "G", Description = "" });
            db.GroupsLoad();
            Part(db, "A");
            BindingFlags bf = BindingFlags.NonPublic | BindingFlags.Instance;
            // Answers Yes to the delete's confirmation.
            Timer t = new Timer { Interval = 50 };
            // Each tick answers Yes to every open modal form; ToList copies them first, since
            // closing a form changes OpenForms.
            t.Tick += (s, e) => { foreach (Form m in Application.OpenForms.Cast<Form>().Where(m => m.Modal).ToList()) m.DialogResult = DialogResult.Yes; };
            using (Form owner = new Form())
            using (FormComponents f = new FormComponents(db, FormMain.Conf))
            {
                owner.Show();
                f.Show(owner);
                ((TreeView)typeof(FormComponents).GetField("tree", bf).GetValue(f)).SelectedNode = db.Groups.Node.Nodes[0];
                // With the group's node selected, the grid lists its one part; setting the first
                // cell makes that row current.
                DataGridView grid = (DataGridView)typeof(FormComponents).GetField("grid", bf).GetValue(f);
                grid.CurrentCell = grid.Rows[0].Cells[0];
                ToolStripItem del = (ToolStripItem)typeof(FormComponents).GetField("toolDel", bf).GetValue(f);
                // The timer runs only around the click, so it answers the confirmation box alone.
                t.Start();
                del.PerformClick();
                t.Stop();
                // The grid is empty, and the delete button is off because no row is current.
                Assert.Equal(0, grid.RowCount);
                Assert.False(del.Enabled);
            }
        }
    }
}
