/*
 * Builds one small stock history per test and checks it through the journal forms, the printed
 * reports and the Excel exports. Fill opens the db field and writes an incoming and an outgoing
 * invoice, so every test calls it before anything else. Doc then reads back the first document of
 * a kind and its lines. The helper methods do the rest: forms are shown and their grids found by
 * control name, and reports are laid out page by page after their private fields are set by
 * reflection. Exports go to fresh .xls files that NPOI reads back. The Dbms value is passed to
 * TestDb.Open, and the derived class at the end runs every fact again with it set to 1.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.SS.Util;
using Xunit;

namespace Comp.Tests
{
    /// <summary>
    /// Document journals (FormNacl, FormActs), their printing (ClassPrintNa/NaR/Act) and Excel exports.
    /// </summary>
    public class DocsTests
    {
        /// <summary>
        /// Stays 0 in this class; DocsOnSqlServerTests sets it in its constructor, before xUnit
        /// runs any inherited fact.
        /// </summary>
        protected int Dbms;
        ClassDB db;
        ClassConfig config = new ClassConfig();

        /// <summary>
        /// Receives n parts (part i: i + 2 pieces at 10.50) from a provider into a section as incoming
        /// invoice 1, then writes one piece of each of the first m off to "Пресс" of "Линия 1" as outgoing
        /// invoice 1.
        /// </summary>
        void Fill(int n, int m)
        {
            // The database comes from TestDb.Open, and each test calls Fill, so a test starts from
            // only the rows written below.
            db = TestDb.Open(Dbms);
            int store = db.StoreAdd(new ClassStore { Name = "Секция 1" });
            int line = db.VehicleAdd(new ClassVehicle { Name = "Линия 1" });
            ClassDoc input = new ClassDoc { Kind = ClassDoc.enumKind.Input, DocN = "1", Provider = db.ProviderAdd(new ClassProvider { Name = "Поставщик" }) };
            input.Store.ID = store;
            BindingList<ClassRec> recs = new BindingList<ClassRec>();
            for (int i = 0; i < n; i++)
            {
                ClassComponent c = new ClassComponent { Group = 0, Name = "Деталь " + i, PartNumber = "PN" + i, VendorCode = "V" + i };
                c.Unit.ID = 1;
                c.ID = db.ComponentAdd(c);
                // Quantities rise with the index, so totals can be checked by hand: with n = 2 the
                // lines are 2 × 10.50 = 21.00 and 3 × 10.50 = 31.50, together 52.50.
                recs.Add(new ClassRec { Comp = new ClassComponentEx(c), Num = i + 2, Price = 10.5f });
            }
            Assert.True(db.DocAddFull(input, recs));

            ClassDoc output = new ClassDoc { Kind = ClassDoc.enumKind.Output, DocN = "1" };
            output.Vehicle.ID = db.VehicleAdd(new ClassVehicle { Name = "Пресс", Parent = line });
            output.Person.ID = db.PersonAdd(new ClassPerson { FIO = "Иванов И.И.", Position = "Мастер" });
            ClassDefect defect = new ClassDefect { Name = "Износ" };
            defect.ID = db.DefectAdd(defect);
            BindingList<ClassComponentEx> stocks = new BindingList<ClassComponentEx>();
            db.StocksLoadAllComps(stocks);
            recs.Clear();
            // Only components that now have a stock row are taken, in id order, so with m = 0 the
            // outgoing invoice has no lines and with m = n every received part goes out once at
            // 20.00.
            foreach (ClassComponentEx s in stocks.Where(s => s.StockID != 0).OrderBy(s => s.ID).Take(m))
            {
                recs.Add(new ClassRec { Comp = s, Num = 1, Price = 20f, Defect = defect, Action = 1 });
            }
            Assert.True(db.DocAddFull(output, recs));
        }

        ClassDoc Doc(ClassDoc.enumKind kind, out List<ClassRec> recs)
        {
            BindingList<ClassDoc> docs = new BindingList<ClassDoc>();
            db.DocsLoad(kind, docs);
            recs = new List<ClassRec>();
            // docs[0] throws when no document of this kind exists. The recs list is created anew
            // here, so a caller's earlier list is not reused.
            db.RecsLoad(docs[0].ID, recs);
            return docs[0];
        }

        static DataGridView Grid(Form f, string name)
        {
            // Searches all nested controls. Indexing [0] throws when no control has that name, so
            // a renamed grid fails the test here.
            return (DataGridView)f.Controls.Find(name, true)[0];
        }

        static string Cell(ISheet sheet, string address)
        {
            CellReference r = new CellReference(address);
            // CellReference turns an address such as B7 into zero-based row 6, column 1. A missing
            // row or cell gives null instead of throwing, so an empty cell fails the assertion
            // rather than the helper.
            return sheet.GetRow(r.Row)?.GetCell(r.Col)?.StringCellValue;
        }

        static ISheet Read(string file)
        {
            // Only the first sheet is returned. HSSFWorkbook reads the whole stream while it is
            // built, so the sheet stays usable after the stream is closed.
            using (FileStream fs = File.OpenRead(file)) return new HSSFWorkbook(fs).GetSheetAt(0);
        }

        /// <summary>
        /// Lays the report's pages out through its own PrintDocument with a preview controller (no dialog);
        /// returns the number of pages.
        /// </summary>
        static int Pages(ClassPrint print, string docField, ClassDoc doc, List<ClassRec> recs)
        {
            Type t = print.GetType();
            BindingFlags bf = BindingFlags.NonPublic | BindingFlags.Instance;
            // The field names must match the report's private instance fields exactly; GetField
            // gives null for a renamed field and the SetValue call then throws.
            t.GetField(docField, bf).SetValue(print, doc);
            t.GetField("Recs", bf).SetValue(print, recs);
            PrintDocument pd = (PrintDocument)t.GetField("doc", bf).GetValue(print);
            // A preview controller renders the pages into memory, so Print shows no dialog and
            // reaches no printer, and each laid-out page yields one preview page entry.
            PreviewPrintController c = new PreviewPrintController();
            pd.PrintController = c;
            pd.Print();
            return c.GetPreviewPageInfo().Length;
        }

        [Fact]
        public void InputJournalListsDocumentWithItsLines()
        {
            Fill(2, 0);
            // The false here and the true in the next test select the two modes; only the picking
            // test clicks toolSelect and reads SelectedDoc.
            using (FormNacl f = new FormNacl(db, config, ClassDoc.enumKind.Input, false))
            {
                f.Show();
                DataGridView docs = Grid(f, "gridDocs"), recs = Grid(f, "gridRecs");
                Assert.Equal("Поставщик", docs.Rows.Cast<DataGridViewRow>().Single().Cells["ProviderName"].Value);
                Assert.Equal(new[] { "Деталь 0", "Деталь 1" }, recs.Rows.Cast<DataGridViewRow>().Select(r => r.Cells["CompName"].Value));
                Assert.Equal(31.5f.ToString("0.00"), recs.Rows[1].Cells["sSumma"].Value);
            }
        }

        [Fact]
        public void OutputJournalPicksDocumentAndShowsLinesAddedToIt()
        {
            // Three parts arrive and two go out, so the outgoing invoice lists two lines. The
            // third part, Деталь 2, stays in stock for the line added below.
            Fill(3, 2);
            ClassDoc picked;
            using (FormNacl f = new FormNacl(db, config, ClassDoc.enumKind.Output, true))
            {
                f.Show();
                Assert.Equal("Пресс", Grid(f, "gridDocs").Rows[0].Cells["VehicleName"].Value);
                Assert.Equal(2, Grid(f, "gridRecs").Rows.Count);
                ((ToolStrip)f.Controls.Find("toolStrip1", true)[0]).Items["toolSelect"].PerformClick();
                Assert.Equal(DialogResult.OK, f.DialogResult);
                picked = f.SelectedDoc;
            }
            // As FormOutput.Save does with the picked document: the lines go to the existing one.
            BindingList<ClassComponentEx> stocks = new BindingList<ClassComponentEx>();
            db.StocksLoadAllComps(stocks);
            Assert.True(db.DocAddFull(picked, new BindingList<ClassRec> { new ClassRec { Comp = stocks.First(s => s.Name == "Деталь 2"), Num = 1 } }));
            using (FormNacl f = new FormNacl(db, config, ClassDoc.enumKind.Output, false))
            {
                f.Show();
                // Still one outgoing document, now with a third line at index 2. This shows the
                // added line went into the picked document and no new one was created.
                Assert.Equal(1, Grid(f, "gridDocs").Rows.Count);
                Assert.Equal("Деталь 2", Grid(f, "gridRecs").Rows[2].Cells["CompName"].Value);
            }
        }

        [Fact]
        public void DeletedDocumentIsGoneWithItsLines()
        {
            Fill(2, 1);
            ClassDoc doc = Doc(ClassDoc.enumKind.Output, out List<ClassRec> recs);
            Assert.True(db.DocDel(doc.ID));
            BindingList<ClassDoc> docs = new BindingList<ClassDoc>();
            db.DocsLoad(ClassDoc.enumKind.Output, docs);
            // recs still holds the line Doc loaded. The Empty check below therefore also expects
            // RecsLoad to clear the list before filling it.
            db.RecsLoad(doc.ID, recs);
            Assert.Empty(docs);
            Assert.Empty(recs);
        }

        [Fact]
        public void ActsJournalShowsParentPersonDefectAndAction()
        {
            Fill(1, 1);
            using (FormActs f = new FormActs(db, config))
            {
                f.Show();
                DataGridViewRow doc = Grid(f, "gridDocs").Rows[0], rec = Grid(f, "gridRecs").Rows[0];
                Assert.Equal("Линия 1", doc.Cells["VehicleParentName"].Value);
                // The person cell's formatted value is expected as position, then name. ActionName
                // is expected to read Расход for the Action value 1 that Fill sets.
                Assert.Equal("Мастер Иванов И.И.", doc.Cells["Person"].FormattedValue);
                Assert.Equal("Износ", rec.Cells["Defect"].FormattedValue);
                Assert.Equal("Расход", rec.Cells["ActionName"].Value);
            }
        }

        [Fact]
        public void IncomingInvoiceTotalRunsAcrossPages()
        {
            // 26 lines fit on page 1, so 30 lines take two pages; the total printed on the last one is
            // the sum of all lines, and a second run starts it again from zero.
            Fill(30, 0);
            ClassDoc doc = Doc(ClassDoc.enumKind.Input, out List<ClassRec> recs);
            ClassPrintNa print = new ClassPrintNa(config);
            // With 30 lines the sum is 10.50 × (2 + 3 + … + 31) = 10.50 × 495 = 5197.50.
            float expected = recs.Sum(r => r.Num * r.Price);
            for (int run = 0; run < 2; run++)
            {
                Assert.Equal(2, Pages(print, "Nacl", doc, recs));
                // The total is compared to two decimal places, so float rounding in the report's
                // running sum does not fail the check.
                Assert.Equal(expected, (float)typeof(ClassPrintNa).GetField("Summa", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(print), 2);
            }
        }

        [Fact]
        public void OutgoingInvoicePrintsOnePage()
        {
            Fill(2, 2);
            ClassDoc doc = Doc(ClassDoc.enumKind.Output, out List<ClassRec> recs);
            Assert.Equal(1, Pages(new ClassPrintNaR(config), "Nacl", doc, recs));
        }

        [Fact]
        public void ActBreaksAfterNineLines()
        {
            // Ten lines go out, one more than fit on the act's first page by the test's name, so
            // two pages are expected.
            Fill(10, 10);
            ClassDoc doc = Doc(ClassDoc.enumKind.Output, out List<ClassRec> recs);
            // The parent vehicle's name is looked up by id and set on the document before it
            // reaches the act, which the act test and the export test both do.
            doc.VehicleParentName = db.VehicleLoadName(doc.Vehicle.Parent);
            Assert.Equal(2, Pages(new ClassPrintAct(config), "Act", doc, recs));
        }

        [Fact]
        public void ActPrintsQuantityUnderRequested()
        {
            Fill(1, 1);
            ClassDoc doc = Doc(ClassDoc.enumKind.Output, out List<ClassRec> recs);
            doc.VehicleParentName = db.VehicleLoadName(doc.Vehicle.Parent);
            // The quantity 1 stands under "запрошено на складе", 200 to 220 mm.
            Assert.InRange(ReportsTests.Printed(new ClassPrintAct(config), "Act", doc, "Recs", recs).Single(t => t.Text == "1").X, 200, 220);
        }

        [Fact]
        public void ExportNaPWritesLinesAndTotal()
        {
            Fill(2, 0);
            ClassDoc doc = Doc(ClassDoc.enumKind.Input, out List<ClassRec> recs);
            // A new GUID name per export keeps runs and repeated tests from reading one another's
            // files.
            string file = Path.Combine(TestDb.Dir, Guid.NewGuid() + ".xls");
            Assert.True(new ClassExcel().ExportNaP(file, doc, recs));
            ISheet s = Read(file);
            Assert.Equal("Поставщик: Поставщик", Cell(s, "A3"));
            Assert.Equal("Деталь 1", Cell(s, "B7"));
            // F8 is the row after the two lines in B6 and B7, holding their total 21.00 + 31.50 =
            // 52.50, expected as text.
            Assert.Equal(52.5f.ToString("0.00"), Cell(s, "F8"));
        }

        [Fact]
        public void ExportNaRWritesLinesWithStore()
        {
            Fill(2, 2);
            ClassDoc doc = Doc(ClassDoc.enumKind.Output, out List<ClassRec> recs);
            string file = Path.Combine(TestDb.Dir, Guid.NewGuid() + ".xls");
            Assert.True(new ClassExcel().ExportNaR(file, doc, recs));
            ISheet s = Read(file);
            Assert.Equal("ТС: Пресс", Cell(s, "A3"));
            Assert.Equal("Деталь 0", Cell(s, "B6"));
            Assert.Equal("Секция 1", Cell(s, "D6"));
            // Both outgoing lines are 1 × 20.00, so the total in G8 is 40.00. D6 carries the
            // section the part was received into.
            Assert.Equal(40f.ToString("0.00"), Cell(s, "G8"));
        }

        [Fact]
        public void ExportActFillsTemplateAndPartNumberFollowsActPartNum()
        {
            Fill(1, 1);
            ClassDoc doc = Doc(ClassDoc.enumKind.Output, out List<ClassRec> recs);
            doc.VehicleParentName = db.VehicleLoadName(doc.Vehicle.Parent);
            // ExportAct opens BlankAct.xls beside the program; under the test host that is the host's folder.
            string blank = Path.Combine(Application.StartupPath, "BlankAct.xls");
            // The template is copied only when absent, so one already beside the test host is used
            // as it stands.
            if (!File.Exists(blank)) File.Copy(Path.Combine(TestDb.Dir, "BlankAct.xls"), blank);
            foreach (bool partNum in new[] { false, true })
            {
                string file = Path.Combine(TestDb.Dir, Guid.NewGuid() + ".xls");
                Assert.True(new ClassExcel().ExportAct(file, doc, recs, partNum));
                ISheet s = Read(file);
                Assert.Equal(new[] { "Линия 1", "Пресс", "Мастер", "Иванов И.И." }, new[] { "K6", "T6", "B7", "K7" }.Select(a => Cell(s, a)));
                Assert.Equal("Наименование запчастей", Cell(s, "B15"));
                // With partNum set, the part number follows the name after a space; the other
                // cells of the row are the same either way.
                Assert.Equal(partNum ? "Деталь 0 PN0" : "Деталь 0", Cell(s, "B16"));
                // The quantity is expected as the text 1, and AC16 holds the vendor code V0 from
                // Fill.
                Assert.Equal(new[] { "шт", "Износ", "Расход", "1", "V0" }, new[] { "K16", "M16", "P16", "V16", "AC16" }.Select(a => Cell(s, a)));
            }
        }
    }

    /// <summary>The same journals, prints and exports on SQL Server (ClassDB_SQL).</summary>
    public class DocsOnSqlServerTests : DocsTests
    {
        public DocsOnSqlServerTests() { Dbms = 1; }
    }
}
