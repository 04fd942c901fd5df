/*
 * Runs each reference list through the ClassDB calls its form makes (add, rename, reload, delete),
 * plus the forms' CantDelete and CantAdd rules for the base currency, the group and section trees
 * and vehicles. RoundTrip takes a list and its methods as delegates, so one body serves every list
 * type. RefsOnSqlServerTests inherits every Fact and only sets Dbms to 1, so the same tests run a
 * second time on that backend.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Comp.Tests
{
    /// <summary>
    /// Reference lists: each list through the ClassDB methods its form calls, and the rules
    /// the forms keep.
    /// </summary>
    public class RefsTests
    {
        /// <summary>
        /// Every test passes this to TestDb.Open; it is 0 unless a derived constructor sets it.
        /// xUnit builds a new instance for each test, so that constructor has run before any test
        /// body.
        /// </summary>
        protected int Dbms;

        /// <summary>
        /// Adds a row, renames it, reloads the list and deletes the row, as FormList does.
        /// </summary>
        private static void RoundTrip<T>(BindingList<T> list, Func<T, int> add, Func<T, bool> edit, Func<bool> load,
            Func<T, bool> del, Func<T, string> name, Action<T, string> rename) where T : class, new()
        {
            // add must accept a default-constructed object and return its nonzero ID.
            T obj = new T();
            Assert.NotEqual(0, add(obj));
            // add puts this same object into the bound list.
            Assert.Contains(obj, list);
            rename(obj, "Тест");
            Assert.True(edit(obj));
            Assert.True(load());
            // Single fails unless exactly one reloaded row carries the new name, so the rename
            // reached the database once.
            Assert.True(del(list.Single(x => name(x) == "Тест")));
            Assert.True(load());
            // The second reload shows the delete reached the database.
            Assert.DoesNotContain(list, x => name(x) == "Тест");
        }

        [Fact]
        public void Manufacturers()
        {
            ClassDB db = TestDb.Open(Dbms);
            RoundTrip(db.Manufacturers, db.ManufacturerAdd, db.ManufacturerEdit, db.ManufacturersLoad, db.ManufacturerDel, x => x.Name, (x, s) => x.Name = s);
        }

        [Fact]
        public void Providers()
        {
            ClassDB db = TestDb.Open(Dbms);
            RoundTrip(db.Providers, db.ProviderAdd, db.ProviderEdit, db.ProvidersLoad, db.ProviderDel, x => x.Name, (x, s) => x.Name = s);
        }

        [Fact]
        public void Units()
        {
            ClassDB db = TestDb.Open(Dbms);
            RoundTrip(db.Units, db.UnitAdd, db.UnitEdit, db.UnitsLoad, db.UnitDel, x => x.Name, (x, s) => x.Name = s);
        }

        [Fact]
        public void Persons()
        {
            ClassDB db = TestDb.Open(Dbms);
            // Persons are named by FIO.
            RoundTrip(db.Persons, db.PersonAdd, db.PersonEdit, db.PersonsLoad, db.PersonDel, x => x.FIO, (x, s) => x.FIO = s);
        }

        [Fact]
        public void Defects()
        {
            ClassDB db = TestDb.Open(Dbms);
            RoundTrip(db.Defects, db.DefectAdd, db.DefectEdit, db.DefectsLoad, db.DefectDel, x => x.Name, (x, s) => x.Name = s);
        }

        [Fact]
        public void Currencies()
        {
            ClassDB db = TestDb.Open(Dbms);
            RoundTrip(db.Currencies, db.CurrencyAdd, db.CurrencyEdit, db.CurrenciesLoad, db.CurrencyDel, x => x.Name, (x, s) => x.Name = s);
        }

        [Fact]
        public void BaseCurrencyIsNotDeleted()
        {
            ClassDB db = TestDb.Open(Dbms);
            using (FormCurrencies form = new FormCurrencies(db, FormMain.Conf))
            {
                ClassCurrency other = db.Currencies.First(x => x != db.BaseCurrency);
                // A non-null result blocks the delete; null allows it.
                Assert.NotNull(form.CantDelete(db.BaseCurrency));
                Assert.Null(form.CantDelete(other));
                // Choosing another base currency moves the rule to it.
                Assert.True(db.InfoEditCurr(other.ID));
                Assert.NotNull(form.CantDelete(other));
            }
        }

        [Fact]
        public void GroupWithSubcategoryIsNotDeleted()
        {
            ClassDB db = TestDb.Open(Dbms);
            using (FormGroup form = new FormGroup(db))
            {
                // Insert adds a group under the given node and returns its tree node, whose Tag
                // holds the ClassGroup.
                TreeNode parent = form.Insert(db.Groups.Node);
                TreeNode child = form.Insert(parent);
                ClassGroup obj = (ClassGroup)child.Tag;
                obj.Name = "Тест";
                Assert.True(db.GroupEdit(obj));
                // The group with a child cannot be deleted; the leaf can.
                Assert.NotNull(form.CantDelete(parent));
                Assert.Null(form.CantDelete(child));
                Assert.True(db.GroupsLoad());
                Assert.Equal(2, db.Groups.Count);
                // After reload, the renamed child sits under the root's first node.
                Assert.Equal("Тест", db.Groups.Node.Nodes[0].Nodes[0].Text);
                Assert.True(db.GroupDel(obj.ID));
            }
        }

        [Fact]
        public void StoresStopAtLicenceLimit()
        {
            ClassDB db = TestDb.Open(Dbms);
            using (FormStore form = new FormStore(db))
            {
                TreeNode parent = form.Insert(db.Stores.Node);
                TreeNode child = form.Insert(parent);
                Assert.NotNull(form.CantDelete(parent));
                Assert.Null(form.CantDelete(child));
                // Two sections so far, so adding is still allowed.
                Assert.Null(form.CantAdd());
                form.Insert(db.Stores.Node);
                // FREE allows 3 sections.
                Assert.NotNull(form.CantAdd());
                Assert.True(db.StoreDel(((ClassStore)child.Tag).ID));
                Assert.True(db.StoresLoad());
                // The parent and the third section remain.
                Assert.Equal(2, db.Stores.Count);
            }
        }

        [Fact]
        public void VehiclesStopAtLicenceLimitAndAreFoundByPhone()
        {
            ClassDB db = TestDb.Open(Dbms);
            using (FormVehicles form = new FormVehicles(db, FormMain.Conf))
            {
                TreeNode parent = form.Insert(db.Vehicles.Node);
                // The parent plus four children make five vehicles; each child has no children and
                // can be deleted.
                for (int i = 0; i < 4; i++) Assert.Null(form.CantDelete(form.Insert(parent)));
                Assert.NotNull(form.CantDelete(parent));
                // FREE allows 5 objects.
                Assert.NotNull(form.CantAdd());
                // The third child.
                ClassVehicle obj = (ClassVehicle)parent.Nodes[2].Tag;
                obj.Phone = "+7 912 345";
                Assert.True(db.VehicleEdit(obj));
                Assert.True(db.VehiclesLoad());
                // The search starts at the root's top-level nodes yet finds a child of parent, so
                // it descends the tree; a fragment of the number is enough.
                Assert.Equal(obj.ID, ((ClassVehicle)FormVehicles.FindByPhone(db.Vehicles.Node.Nodes, "912").Tag).ID);
                Assert.True(db.VehicleDel(obj.ID));
            }
        }
    }

    /// <summary>The same lists on SQL Server (ClassDB_SQL).</summary>
    public class RefsOnSqlServerTests : RefsTests
    {
        /// <summary>
        /// Switches every inherited test to Dbms 1.
        /// </summary>
        public RefsOnSqlServerTests() { Dbms = 1; }
    }
}
