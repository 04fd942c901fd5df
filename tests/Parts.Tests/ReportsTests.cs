/*
 * Builds a small parts database through ClassDB, then checks each report's loaded records, its
 * totals and its page count, and for some reports the cells of the exported .xls. The constructor
 * adds providers, repair objects, part groups, two parts and a section with a sub-section, then
 * saves seven documents through Doc, so every test starts from the same data. Pages and Printed
 * set the report's private fields by name, take its own PrintDocument and print it either into
 * memory or to a PostScript file that Ghostscript turns back into positioned texts. The subclass
 * reruns every inherited test on database kind 1.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using Xunit;

namespace Comp.Tests
{
    /// <summary>
    /// The reports over March 2024. In it: a receipt from Альфа (Болт 10 × 5, Фильтр 4 × 100) and
    /// one from Бета (Болт 5 × 6); write-offs to Камаз (Болт 2 × 5), to its sub-object Двигатель
    /// (Болт 3 × 6, Фильтр 1 × 100) and to Газель (Фильтр 1 × 100). Outside it: a receipt in
    /// February (Болт 3 × 4 from Альфа) and a write-off in April (Болт 1 × 5 to Камаз).
    /// </summary>
    public class ReportsTests
    {
        /// <summary>
        /// The period of most tests: documents of 5, 10, 12, 15 and 20 March fall inside it, those
        /// of 15 February and 10 April outside.
        /// </summary>
        static readonly DateTime B = new DateTime(2024, 3, 1), E = new DateTime(2024, 3, 31);
        readonly ClassDB db;
        /// <summary>
        /// Ids returned by the Add calls; group is the top part group and store the top section.
        /// </summary>
        readonly int alpha, beta, kamaz, engine, gazel, bolt, filter, group, store;

        /// <summary>
        /// Runs on database kind 0; the subclass passes 1.
        /// </summary>
        public ReportsTests() : this(0) { }

        protected ReportsTests(int dbms)
        {
            db = TestDb.Open(dbms);
            alpha = db.ProviderAdd(new ClassProvider { Name = "Альфа" });
            beta = db.ProviderAdd(new ClassProvider { Name = "Бета" });
            kamaz = db.VehicleAdd(new ClassVehicle { Name = "Камаз" });
            engine = db.VehicleAdd(new ClassVehicle { Name = "Двигатель", Parent = kamaz });
            gazel = db.VehicleAdd(new ClassVehicle { Name = "Газель" });
            group = db.GroupAdd(new ClassGroup { Name = "Крепеж" });
            // Болт sits in Болты, a child of Крепеж, so a group filter with subsets reaches it;
            // Фильтр gets no group.
            bolt = db.ComponentAdd(new ClassComponent { Name = "Болт", Group = db.GroupAdd(new ClassGroup { Name = "Болты", Parent = group }) });
            filter = db.ComponentAdd(new ClassComponent { Name = "Фильтр" });
            store = db.StoreAdd(new ClassStore { Name = "Склад" });
            // All receipts go to Полка, a child of Склад, so the stock statement for Склад finds
            // them only when sub-sections are included.
            int shelf = db.StoreAdd(new ClassStore { Name = "Полка", Parent = store });

            // Receipts name a provider and Полка; write-offs name a repair object and pass 0 as
            // the section.
            Doc(ClassDoc.enumKind.Input, new DateTime(2024, 2, 15), alpha, shelf, (bolt, 3, 4f));
            Doc(ClassDoc.enumKind.Input, new DateTime(2024, 3, 5), alpha, shelf, (bolt, 10, 5f), (filter, 4, 100f));
            Doc(ClassDoc.enumKind.Input, new DateTime(2024, 3, 10), beta, shelf, (bolt, 5, 6f));
            Doc(ClassDoc.enumKind.Output, new DateTime(2024, 3, 12), kamaz, 0, (bolt, 2, 5f));
            Doc(ClassDoc.enumKind.Output, new DateTime(2024, 3, 15), engine, 0, (bolt, 3, 6f), (filter, 1, 100f));
            Doc(ClassDoc.enumKind.Output, new DateTime(2024, 3, 20), gazel, 0, (filter, 1, 100f));
            Doc(ClassDoc.enumKind.Output, new DateTime(2024, 4, 10), kamaz, 0, (bolt, 1, 5f));
        }

        /// <summary>A receipt from a provider to a section, or a write-off from stock to a repair object, as the forms save them.</summary>
        void Doc(ClassDoc.enumKind kind, DateTime data, int to, int shelf, params (int comp, int num, float price)[] rows)
        {
            // The one id is stored both as Provider and as Vehicle, so the same helper serves both
            // kinds of document.
            ClassDoc doc = new ClassDoc { Kind = kind, Data = data, Provider = to };
            doc.Store.ID = shelf;
            doc.Vehicle.ID = to;
            BindingList<ClassRec> recs = new BindingList<ClassRec>();
            foreach (var r in rows)
            {
                ClassRec rec = new ClassRec { Num = r.num, Price = r.price };
                BindingList<ClassComponentEx> stock = new BindingList<ClassComponentEx>();
                // Looks up the part's current stock; the first match supplies the StockID the row
                // draws from. At a part's first receipt nothing is in stock yet, and StockID stays
                // unset.
                db.StocksLoadByFilter(new ClassFilter { IsComp = true, CompID = r.comp }, stock);
                rec.Comp.ID = r.comp;
                if (stock.Count > 0) rec.Comp.StockID = stock[0].StockID;
                recs.Add(rec);
            }
            // A failed save stops the constructor, so no test runs on half-built data.
            Assert.True(db.DocAddFull(doc, recs));
        }

        static object Field(object o, string name)
        {
            // Reads a private instance field; a misspelled name makes GetField return null and the
            // call throw.
            return o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
        }

        /// <summary>
        /// Gives the report its data as Preview does (name, value pairs of its fields), lays the
        /// pages out through its own PrintDocument with no dialog and returns the page count.
        /// </summary>
        static int Pages(ClassPrint report, params object[] fields)
        {
            // This controller renders the pages into memory; GetPreviewPageInfo holds one entry
            // per page laid out.
            PreviewPrintController c = new PreviewPrintController();
            Print(report, c, fields).Print();
            return c.GetPreviewPageInfo().Length;
        }

        static PrintDocument Print(ClassPrint report, PrintController c, object[] fields)
        {
            // fields alternates name and value, so i steps by two; an odd length would read past
            // the end.
            for (int i = 0; i < fields.Length; i += 2)
                report.GetType().GetField((string)fields[i], BindingFlags.NonPublic | BindingFlags.Instance).SetValue(report, fields[i + 1]);
            // The report's private PrintDocument; its controller decides where the pages go.
            PrintDocument doc = (PrintDocument)Field(report, "doc");
            doc.PrintController = c;
            return doc;
        }

        /// <summary>
        /// Prints the report as Pages lays it out, but to the printer's PostScript file, and reads its texts
        /// back with Ghostscript: page, left edge and baseline in mm, text.
        /// </summary>
        internal static List<(int Page, float X, float Y, string Text)> Printed(ClassPrint report, params object[] fields)
        {
            PrintDocument doc = Print(report, new StandardPrintController(), fields);
            // With PrintToFile set, the job goes to PrintFileName, a new name in TestDb.Dir for
            // each call.
            doc.PrinterSettings.PrintToFile = true;
            doc.PrinterSettings.PrintFileName = Path.Combine(TestDb.Dir, Guid.NewGuid().ToString("N") + ".ps");
            doc.Print();
            // txtwrite with TextFormat=1 writes to standard output page elements whose span
            // elements carry a bbox and one char element per character.
            ProcessStartInfo gs = new ProcessStartInfo("gs", "-q -dNOPAUSE -dBATCH -sDEVICE=txtwrite -dTextFormat=1 -sOutputFile=- " + doc.PrinterSettings.PrintFileName)
                { RedirectStandardOutput = true, UseShellExecute = false };
            // The output holds several page elements, so it is wrapped in one root before parsing.
            XElement pages = XElement.Parse("<doc>" + Process.Start(gs).StandardOutput.ReadToEnd() + "</doc>");
            // n counts pages from 0, hence n + 1.
            return pages.Elements("page").SelectMany((page, n) => page.Descendants("span").Select(span =>
            {
                // bbox values are in points of 1/72 inch; × 25.4 / 72 gives mm, so 72 points
                // become 25.4 mm.
                float[] box = span.Attribute("bbox").Value.Split(' ').Select(v => float.Parse(v) * 25.4f / 72).ToArray();
                // The span's text is the c attributes of its char elements, joined in order.
                return (n + 1, box[0], box[1], string.Concat(span.Elements("char").Select(c => c.Attribute("c").Value)));
            })).ToList();
        }

        /// <summary>The texts of all cells of an exported .xls.</summary>
        static List<string> Cells(string file)
        {
            using (FileStream s = File.OpenRead(file))
            {
                ISheet sheet = new HSSFWorkbook(s).GetSheetAt(0);
                // Rows run from 0 to LastRowNum inclusive; GetRow gives null for a row that was
                // never created, and those are skipped.
                return Enumerable.Range(0, sheet.LastRowNum + 1).Select(sheet.GetRow).Where(r => r != null)
                    .SelectMany(r => r.Cells).Select(c => c.ToString()).ToList();
            }
        }

        static string Xls()
        {
            // A new file name per call keeps the exports of different tests apart.
            return Path.Combine(TestDb.Dir, Guid.NewGuid().ToString("N") + ".xls");
        }

        [Fact]
        public void TurnoverGroupsEachPartWithItsReceiptsAndWriteOffsOfThePeriod()
        {
            List<ClassRec> recs = new List<ClassRec>();
            db.RecsLoadByComponents(B, E, recs);
            // Inside March: three receipt rows (Альфа Болт and Фильтр, Бета Болт) and four
            // write-off rows (Камаз, Двигатель twice, Газель).
            Assert.Equal(7, recs.Count);

            ClassPrintOb ob = new ClassPrintOb(FormMain.Conf);
            // The private Report method turns the records into structRecs and the totals before
            // printing.
            typeof(ClassPrintOb).GetMethod("Report", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(ob, new object[] { recs });
            Assert.Equal(1, Pages(ob, "CaptionPeriod", "Период"));
            // Each structRecs row becomes its public fields Name, CountIn, SummaIn, CountOut and
            // SummaOut joined by spaces.
            var rows = ((System.Collections.IList)Field(ob, "structRecs")).Cast<object>()
                .Select(r => string.Join(" ", "Name CountIn SummaIn CountOut SummaOut".Split(' ').Select(n => r.GetType().GetField(n).GetValue(r)))).ToList();
            // Болт: in 10 + 5 = 15 worth 10 × 5 + 5 × 6 = 80, out 2 + 3 = 5 worth 2 × 5 + 3 × 6 =
            // 28; Фильтр: in 4 × 100, out 2 × 100.
            Assert.Equal(new[] { "Болт 15 80 5 28", "Фильтр 4 400 2 200" }, rows);
            // Totals: 15 + 4 = 19, 80 + 400 = 480, 5 + 2 = 7, 28 + 200 = 228.
            Assert.Equal(new object[] { 19, 480f, 7, 228f }, new[] { "CountIn", "SummaIn", "CountOut", "SummaOut" }.Select(n => Field(ob, n)));
        }

        [Fact]
        public void ReceiptsByProviderAndNomenclatureOfOneProvider()
        {
            List<ClassRec> recs = new List<ClassRec>();
            db.RecsLoadByProviders(B, E, recs);
            // One row per provider, with SN as the row count, Num as the quantity and Price as the
            // sum: Альфа has 2 rows, 10 + 4 = 14 pieces, 50 + 400 = 450.
            Assert.Equal(new[] { "Альфа 2 14 450", "Бета 1 5 30" }, recs.Select(r => $"{r.Doc.ProviderName} {r.SN} {r.Num} {r.Price}"));
            ClassPrintPo po = new ClassPrintPo(FormMain.Conf);
            Assert.Equal(1, Pages(po, "CaptionPeriod", "Период", "Recs", recs));
            // 450 + 30.
            Assert.Equal(480f, Field(po, "Summa"));

            // The same list is passed again; the assertion expects only Альфа's two rows in it.
            db.RecsLoadByProvider(alpha, B, E, recs);
            Assert.Equal(new[] { "Болт 10 5", "Фильтр 4 100" }, recs.Select(r => $"{r.Comp.Name} {r.Num} {r.Price}"));
            ClassPrintNo no = new ClassPrintNo(FormMain.Conf);
            Assert.Equal(1, Pages(no, "CaptionPeriod", "Период", "CaptionProvider", "Альфа", "Recs", recs));
            // Positions counts the rows; Summa = 10 × 5 + 4 × 100 = 450.
            Assert.Equal(new object[] { 2, 450f }, new[] { Field(no, "Positions"), Field(no, "Summa") });
        }

        [Fact]
        public void WriteOffStatisticsPrintsTheFullNameOfEachRepairObject()
        {
            List<ClassRec> recs = new List<ClassRec>();
            db.RecsLoadByVehicles(B, E, recs);
            // As FormOborot fills them for FullNameVehicle.
            foreach (ClassRec r in recs) r.Doc.Vehicle.ParentName = db.VehicleLoadName(r.Doc.Vehicle.Parent);
            // A static switch read by ReportName; the finally resets it, so later tests see plain
            // names.
            ClassConfig.glFullNameVehicle = true;
            try
            {
                // Двигатель's write-off rows join into one: 3 + 1 = 4 pieces, 3 × 6 + 100 = 118.
                Assert.Equal(new[] { "Газель 1 100", "Камаз / Двигатель 4 118", "Камаз 2 10" },
                    recs.Select(r => $"{r.Doc.Vehicle.ReportName} {r.Num} {r.Price}"));
            }
            finally { ClassConfig.glFullNameVehicle = false; }
            ClassPrintSp sp = new ClassPrintSp(FormMain.Conf);
            Assert.Equal(1, Pages(sp, "CaptionPeriod", "Период", "Recs", recs));
            // 1 + 4 + 2 = 7 pieces and 100 + 118 + 10 = 228.
            Assert.Equal(new object[] { 7, 228f }, new[] { Field(sp, "Count"), Field(sp, "Summa") });
        }

        [Fact]
        public void WriteOffsToARepairObjectIncludeItsSubObjects()
        {
            List<ClassRec> recs = new List<ClassRec>();
            // Двигатель alone: its Болт and Фильтр rows.
            db.RecsLoadByVehicle(B, E, engine, recs);
            Assert.Equal(2, recs.Count);

            // Камаз brings in its sub-object's two rows besides its own; the April write-off lies
            // outside the period.
            db.RecsLoadByVehicle(B, E, kamaz, recs);
            Assert.Equal(new[] { "Двигатель Болт 3", "Двигатель Фильтр 1", "Камаз Болт 2" }, recs.Select(r => $"{r.Vehicle.Name} {r.Comp.Name} {r.Num}"));
            ClassFilterRec f = new ClassFilterRec { Criteria = "Камаз", DTBegin = B, DTEnd = E, IsPeriod = true };
            ClassPrintSpP spp = new ClassPrintSpP(FormMain.Conf);
            Assert.Equal(1, Pages(spp, "Filter", f, "Recs", recs));
            // 3 + 1 + 2 = 6 pieces, 18 + 100 + 10 = 128.
            Assert.Equal(new object[] { 6, 128f }, new[] { Field(spp, "Count"), Field(spp, "Summa") });

            string file = Xls();
            Assert.True(new ClassExcel().ExportSpis(file, f, recs));
            // One part-name cell per exported row.
            Assert.Equal(3, Cells(file).Count(c => c == "Болт" || c == "Фильтр"));
        }

        [Fact]
        public void WriteOffsOfRepairObjectsRunOverPages()
        {
            List<ClassRec> recs = new List<ClassRec>();
            db.RecsLoadByVehicle(B, E, kamaz, recs);
            // 25 rows of Двигатель (3 × 6) end just above the break line; 35 of Камаз (2 × 5), 350.00, follow on two pages.
            recs = Enumerable.Repeat(recs[0], 25).Concat(Enumerable.Repeat(recs[2], 35)).ToList();
            var texts = Printed(new ClassPrintSpP(FormMain.Conf), "Filter", new ClassFilterRec { Criteria = "Камаз", DTBegin = B, DTEnd = E }, "Recs", recs);
            // 35 × 10 = 350 must appear as a printed text.
            Assert.Contains(350f.ToString("0.00"), texts.Select(t => t.Text));
            // Below the footer line stands only the page number.
            Assert.Equal(new[] { "Стр. 1", "Стр. 2", "Стр. 3" }, texts.Where(t => t.Y > 270).GroupBy(t => t.Page).Select(g => string.Join(" ", g.Select(t => t.Text))));
        }

        [Fact]
        public void PriceDynamicsIsTheSpreadOfReceiptPrices()
        {
            List<ClassRec> recs = new List<ClassRec>();
            db.RecsLoadByComponent(new ClassFilterRec { CompID = bolt, IsPeriod = true, DTBegin = B, DTEnd = E }, recs);
            // Only receipts, inside the period: Альфа at 5 and Бета at 6.
            Assert.Equal(new[] { "Альфа 5", "Бета 6" }, recs.Select(r => $"{r.Doc.ProviderName} {r.Price}"));
            ClassPrintDy dy = new ClassPrintDy(FormMain.Conf);
            Assert.Equal(1, Pages(dy, "CaptionPeriod", "Период", "CaptionComponent", "Болт", "Recs", recs));
            // 6 − 5 = 1.
            Assert.Equal(1f, (float)Field(dy, "PriceMax") - (float)Field(dy, "PriceMin"));

            // Without the period the February price 4 widens it.
            db.RecsLoadByComponent(new ClassFilterRec { CompID = bolt }, recs);
            // Only Recs is set; the captions stay from the call before, as dy is the same object.
            Pages(dy, "Recs", recs);
            // 6 − 4 = 2.
            Assert.Equal(2f, (float)Field(dy, "PriceMax") - (float)Field(dy, "PriceMin"));
        }

        [Fact]
        public void PartsUsageSumsEachPartPerRepairObject()
        {
            List<ClassRecPrim> recs = new List<ClassRecPrim>();
            db.RecsLoadByCompVeh(B, E, filter, recs);
            // Двигатель gets its own row and is not merged into Камаз.
            Assert.Equal(new[] { "Газель 1 100", "Двигатель 1 100" }, recs.Select(r => $"{r.Vehicle.Name} {r.Count} {r.Summa}"));

            db.RecsLoadByCompVeh(B, E, 0, recs);
            // With part 0 the assertion expects four rows: Камаз Болт, Двигатель Болт and Фильтр,
            // Газель Фильтр.
            Assert.Equal(4, recs.Count);
            ClassPrintPr pr = new ClassPrintPr(FormMain.Conf);
            Assert.Equal(1, Pages(pr, "Recs", recs));
            // 2 + 3 + 1 + 1 = 7 and 10 + 18 + 100 + 100 = 228.
            Assert.Equal(new object[] { 7, 228f }, new[] { Field(pr, "Count"), Field(pr, "Summa") });

            string file = Xls();
            Assert.True(new ClassExcel().ExportPrim(file, recs));
            Assert.Equal(4, Cells(file).Count(c => c == "Болт" || c == "Фильтр"));
        }

        [Fact]
        public void StockStatementBySectionWithSubSectionsAndByCategory()
        {
            BindingList<ClassComponentEx> stocks = new BindingList<ClassComponentEx>();
            db.StocksLoadByFilter(new ClassFilter { IsStore = true, StoreID = store, StoreSubset = true }, stocks);
            // The stock counts every document, not only March: Болт 3 + 10 + 5 − 2 − 3 − 1 = 12,
            // Фильтр 4 − 1 − 1 = 2.
            Assert.Equal(new[] { "Болт 12", "Фильтр 2" }, stocks.Select(s => $"{s.Name} {s.Num}"));
            ClassPrintSt st = new ClassPrintSt(FormMain.Conf);
            Assert.Equal(1, Pages(st, "sCriteria", "Секция склада: Склад", "Components", stocks));
            // 14 = 12 + 2; 272 matches 2 × 100 for Фильтр plus 12 × 6 for Болт.
            Assert.Equal(new object[] { 14, 272f }, new[] { Field(st, "Num"), Field(st, "Summa") });
            string file = Xls();
            Assert.True(new ClassExcel().ExportVedNal(file, stocks.ToList()));
            Assert.Equal(2, Cells(file).Count(c => c == "Болт" || c == "Фильтр"));

            stocks.Clear();
            db.StocksLoadByFilter(new ClassFilter { IsGroup = true, GroupID = group, GroupSubset = true }, stocks);
            // Only Болт, through its sub-group Болты; Фильтр has no group.
            Assert.Equal("Болт", stocks.Single().Name);
        }
    }

    /// <summary>The same reports on SQL Server (ClassDB_SQL).</summary>
    public class ReportsOnSqlServerTests : ReportsTests
    {
        public ReportsOnSqlServerTests() : base(1) { }
    }
}
