/*
 * Checks ClassDB_SQL, opened through TestDb.Open(1), on a name search, a filter that matches name
 * or vendor code, opening a remote server and the version update.
 */
using System.ComponentModel;
using Xunit;

namespace Comp.Tests
{
    /// <summary>The SQL Server stand-in (stubs/SqlClient.cs) where ClassDB_SQL differs from ClassDB.</summary>
    public class SqlServerTests
    {
        [Fact]
        public void ReceiptIsFoundByTheLikeFilterBuiltWithPlus()
        {
            // StocksLoadByFilter: Component.Name LIKE '%' + @CompName + '%'; ComponentAdd reads SELECT @@IDENTITY.
            ClassComponentEx s = JetStandInTests.Receive(TestDb.Open(1), "Масло моторное", 4);
            // Receive adds the part and a receipt of 4; the stock row found carries the section,
            // the unit and the price 12.5.
            Assert.Equal(("Масло моторное", "Полка 1", "шт", 4, 12.5f), (s.Name, s.Store.Name, s.Unit.Symbol, s.Num, s.Price));
        }

        [Fact]
        public void ParametersBindByNameSoOneServesTwice()
        {
            ClassDB db = TestDb.Open(1);
            db.ComponentAdd(new ClassComponent { Name = "Свеча", VendorCode = "A1" });
            db.ComponentAdd(new ClassComponent { Name = "Ремень", VendorCode = "СВЕЧА-2" });
            db.ComponentAdd(new ClassComponent { Name = "Фильтр", VendorCode = "B2" });
            BindingList<ClassComponent> list = new BindingList<ClassComponent>();
            Assert.True(db.ComponentsLoad(new ClassFilter { IsNameOrVendorCode = true, CompName = "свеча" }, list));
            // свеча matches Свеча by name and Ремень by its vendor code СВЕЧА-2, whatever the
            // case; Фильтр matches neither.
            Assert.Equal(new[] { "Ремень", "Свеча" }, new[] { list[0].Name, list[1].Name });
        }

        [Fact]
        public void RemoteServerFailsOpen()
        {
            ClassDB db = TestDb.Open(1);
            // A named remote server must make Open fail.
            FormMain.Conf.SQLServer = "db-server\\SQLEXPRESS";
            Assert.False(db.Open());
        }

        [Fact]
        public void JetUpdateOnSqlServerFailsWithoutChange()
        {
            // ClassDB.Update runs its Jet DDL on ClassDB's own connection, which the SQL Server path never opens.
            ClassDB db = TestDb.Open(1);
            db.VersionEdit(11);
            db.InfoLoad();
            Assert.False(db.Update());
            db.InfoLoad();
            // The version stays 11 after the failed update.
            Assert.Equal(11, db.Info.Version);
        }
    }
}
