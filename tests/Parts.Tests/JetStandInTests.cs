/*
 * Exercises ClassDB's data access on four paths: a receipt written and read back through the
 * joined stock list, parameter binding in the vehicle query, a refused open of a missing file, and
 * the schema update from version 1 to 12. Receive is the shared helper; it creates a section, a
 * part and an incoming document, and returns the part's stock row for the other tests to build on.
 * Every test calls TestDb.Open first, and the last two then point the shared FormMain.Conf.PathDB
 * elsewhere before calling db.Open again.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using Mono.Data.Sqlite;
using Xunit;

namespace Comp.Tests
{
    /// <summary>The Jet stand-in (stubs/OleDb.cs) as ClassDB meets it.</summary>
    public class JetStandInTests
    {
        /// <summary>A receipt of one part into a section; returns the part as the stock list shows it.</summary>
        internal static ClassComponentEx Receive(ClassDB db, string name, int num)
        {
            // Each call adds its own section, so a second Receive in the same database does not
            // reuse the first section.
            ClassStore store = new ClassStore { Name = "Полка 1" };
            store.ID = db.StoreAdd(store);
            ClassComponentEx comp = new ClassComponentEx { Name = name, Store = store };
            // Unit 1 must already exist; the read-back test expects its symbol to be "шт".
            comp.Unit.ID = 1;
            comp.ID = db.ComponentAdd(comp);
            // An Input document raises stock in doc.Store; its one line carries num pieces at
            // price 12.5, which the tests read back.
            ClassDoc doc = new ClassDoc { Kind = ClassDoc.enumKind.Input, DocN = "1", Store = store };
            Assert.True(db.DocAddFull(doc, new BindingList<ClassRec> { new ClassRec { Comp = comp, Num = num, Price = 12.5f } }));
            BindingList<ClassComponentEx> stock = new BindingList<ClassComponentEx>();
            // The name is searched upper-cased, so the match must ignore case, Cyrillic letters
            // included; otherwise no row comes back and Assert.Single fails.
            Assert.True(db.StocksLoadByFilter(new ClassFilter { IsName = true, CompName = name.ToUpper() }, stock));
            // Assert.Single also fails if the receipt produced two stock rows for one part.
            ClassComponentEx s = Assert.Single(stock);
            Assert.Equal(comp.ID, s.ID);   // the ID that SELECT @@IDENTITY gave after the insert
            return s;
        }

        [Fact]
        public void ReceiptIsReadBackThroughTheJoinListByTableColumnNames()
        {
            ClassDB db = TestDb.Open();
            ClassComponentEx s = Receive(db, "Масло моторное", 4);
            // A positive StockID shows the row came from the Stock table, not only from the
            // component card.
            Assert.True(s.StockID > 0);
            Assert.Equal(("Масло моторное", "Полка 1", "шт", 4, 12.5f), (s.Name, s.Store.Name, s.Unit.Symbol, s.Num, s.Price));
            // Receive gave the part's card this section, so its priority section equals the
            // section's ID.
            Assert.Equal(s.Store.ID, s.PrioritySection);
        }

        [Fact]
        public void ParametersBindByPosition()
        {
            // VehicleSubset names @ParentID for the marker @VehicleID: only positional binding finds the child.
            ClassDB db = TestDb.Open();
            ClassComponentEx s = Receive(db, "Фильтр", 3);
            // The first vehicle keeps the default Parent and becomes the truck's parent.
            int car = db.VehicleAdd(new ClassVehicle { Name = "Гараж", Description = "" });
            ClassVehicle truck = new ClassVehicle { Parent = car, Name = "КамАЗ", Description = "" };
            truck.ID = db.VehicleAdd(truck);
            ClassDoc doc = new ClassDoc { Kind = ClassDoc.enumKind.Output, DocN = "1", Vehicle = truck };
            // The line takes its part from the stock row Receive returned, so the write-off draws
            // on that row.
            Assert.True(db.DocAddFull(doc, new BindingList<ClassRec> { new ClassRec { Comp = s, Num = 1, Price = 20f } }));
            List<ClassRec> recs = new List<ClassRec>();
            // Asks for the parent car, not the truck; the window of today to tomorrow is expected
            // to cover the document just saved.
            Assert.True(db.RecsLoadByVehicle(DateTime.Today, DateTime.Today.AddDays(1), car, recs));
            // The record comes back with the truck as its vehicle and car as the truck's parent.
            Assert.Equal(("Фильтр", "КамАЗ", car), (Assert.Single(recs).Comp.Name, recs[0].Vehicle.Name, recs[0].Vehicle.Parent));
        }

        [Fact]
        public void MissingFileFailsOpen()
        {
            ClassDB db = TestDb.Open();
            // db.Open reads its file path from this shared setting, here a folder that does not
            // exist.
            FormMain.Conf.PathDB = Path.Combine(TestDb.Dir, "absent", "Parts.mdb");
            Assert.False(db.Open());
            // A failed open must not create the file.
            Assert.False(File.Exists(FormMain.Conf.PathDB));
        }

        /// <summary>The base tables before Update2, with the Info row of version 1.</summary>
        private const string Version1 = @"
CREATE TABLE Info (Version INT NOT NULL, Login BIT NOT NULL, Password TEXT);
CREATE TABLE Manufact (ID INTEGER PRIMARY KEY AUTOINCREMENT, Name TEXT NOT NULL, FullName TEXT NOT NULL, Site TEXT, Note TEXT);
CREATE TABLE Providers (ID INTEGER PRIMARY KEY AUTOINCREMENT, Name TEXT NOT NULL, FullName TEXT NOT NULL, City TEXT NOT NULL,
  Address TEXT NOT NULL, Site TEXT NOT NULL, Login TEXT, Password TEXT, Summa INT NOT NULL);
CREATE TABLE Store (ID INTEGER PRIMARY KEY AUTOINCREMENT, Parent INT NOT NULL, Name TEXT NOT NULL, Description TEXT NOT NULL,
  Block BIT NOT NULL, Volume INT, [Full] BIT NOT NULL);
CREATE TABLE Groups (ID INTEGER PRIMARY KEY AUTOINCREMENT, Parent INT NOT NULL, Name TEXT NOT NULL, Description TEXT NOT NULL);
CREATE TABLE Vehicle (ID INTEGER PRIMARY KEY AUTOINCREMENT, Parent INT NOT NULL, Name TEXT NOT NULL, Description TEXT NOT NULL);
CREATE TABLE Component (ID INTEGER PRIMARY KEY AUTOINCREMENT, [Group] INT NOT NULL, Name TEXT NOT NULL, PartNumber TEXT,
  Manufact INT, Store INT, Description TEXT NOT NULL, PriceMethod INT, PriceValue REAL, Photo BLOB);
CREATE TABLE Doc (ID INTEGER PRIMARY KEY AUTOINCREMENT, Kind INT NOT NULL, Data DATETIME NOT NULL, DocN TEXT NOT NULL,
  Provider INT, Vehicle INT, Note TEXT);
CREATE TABLE Rec (ID INTEGER PRIMARY KEY AUTOINCREMENT, Doc INT NOT NULL, Comp INT NOT NULL, Num INT NOT NULL, Price REAL NOT NULL, Store INT);
CREATE TABLE Stock (ID INTEGER PRIMARY KEY AUTOINCREMENT, Store INT NOT NULL, Comp INT NOT NULL, Num INT NOT NULL, Price REAL NOT NULL);
INSERT INTO Info VALUES (1, 0, '');";

        [Fact]
        public void UpdateBringsVersion1To12()
        {
            ClassDB db = TestDb.Open();
            // A new name per run (a Guid in N format, 32 hex digits) keeps this file apart from
            // any other database in TestDb.Dir.
            string path = Path.Combine(TestDb.Dir, "v1" + Guid.NewGuid().ToString("N") + ".mdb");
            using (SqliteConnection c = new SqliteConnection("Data Source=" + path))
            {
                c.Open();
                // Runs the whole Version1 script as one command: every base table plus the Info
                // row with version 1.
                new SqliteCommand(Version1, c).ExecuteNonQuery();
            }
            // The using block has already closed the SQLite connection, so ClassDB opens the file
            // on its own.
            FormMain.Conf.PathDB = path;
            Assert.True(db.Open());
            Assert.True(db.InfoLoad());
            Assert.Equal(1, db.Info.Version);
            // Update must take the file from version 1 to the current schema; LoadData then fills
            // the lists the next asserts read.
            Assert.True(db.Update());
            db.LoadData();
            // After the update: version 12, base currency 1, one user named Admin, four currencies
            // and six units.
            Assert.Equal((12, 1, "Admin", 4, 6), (db.Info.Version, db.Info.CurrID, Assert.Single(db.Users.Items).Name, db.Currencies.Count, db.Units.Count));
            Assert.Equal(1.0f, db.BaseCurrency.Rate);
            // The constraints Update10-12 add hold: a unit in use cannot be deleted.
            Assert.Equal("Фильтр", Receive(db, "Фильтр", 1).Name);
            Assert.False(db.UnitDel(db.Units[0]));
        }
    }
}
