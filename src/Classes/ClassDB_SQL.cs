/*
 * Implements the ClassDB data layer on SQL Server through one SqlConnection, one reusable
 * SqlDataAdapter and one SqlTransaction field that every method shares. Open must succeed first.
 * LoadData then fills the inherited in-memory lists and trees that the UI binds to. Add and Del on
 * the flat lists (users, manufacturers, providers, units, persons, defects, currencies) also
 * update the cached list, while the store, group, vehicle and component writers only touch the
 * database and leave reloading to the caller. Documents, their records and stock are never cached:
 * they are read on demand into caller-supplied lists, and multi-step writes open the transaction,
 * pass it to each helper command, and commit or roll back as a unit. Failures come back as false
 * or 0 rather than exceptions, except where a query runs outside a try block.
 */
using System;
using Microsoft.SqlServer.Server;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.Collections.Generic;
using System.ComponentModel;

namespace Comp.Classes {
	public class ClassDB_SQL : ClassDB {
		/// <summary>
		/// The single connection every command is created on. It stays null until Open runs, so
		/// Close, IsDBOpen and every loader assume Open has been called first. After a failed Open
		/// it holds a connection object that was never opened.
		/// </summary>
		private SqlConnection Connection = null;
		/// <summary>
		/// The transaction in progress, if any. StoresDel, VehiclesDel, DocsDel, DocAddFull, DocDel
		/// and StockMove store it here, and each helper they call copies it onto its own command.
		/// While it is open, SqlClient rejects a command on this connection that does not carry it,
		/// so any helper called inside one of those flows must set cmd.Transaction too. The field
		/// is not cleared after Commit or Rollback.
		/// </summary>
		private SqlTransaction Transaction = null;
		/// <summary>
		/// One adapter reused by every query: each load overwrites SelectCommand and calls Fill
		/// into a fresh DataSet. Fill reads all rows before the loop starts, so the recursive tree
		/// loaders can reassign SelectCommand for child queries without disturbing the parent's
		/// rows.
		/// </summary>
		private SqlDataAdapter Adapter = null;

		/// <summary>
		/// Exposes the connection through the provider-neutral base type. It is null before Open.
		/// </summary>
		public override System.Data.Common.DbConnection Conn {
			get { return this.Connection; }
		}

		/// <summary>
		/// Creates the adapter and an empty collection for each cached list or tree, so the loaders
		/// can clear them without null checks even before the first load.
		/// </summary>
		public ClassDB_SQL() : base() {
			this.Adapter = new SqlDataAdapter();
			this._Users = new ClassUsers();
			this._Manufacturers = new ClassList<ClassManufacturer>();
			this._Providers = new ClassList<ClassProvider>();
			this._Groups = new ClassGroups();
			this._Vehicles = new ClassVehicles();
			this._Stores = new ClassStores();
			this._Persons = new BindingList<ClassPerson>();
			this._Defects = new BindingList<ClassDefect>();
			this._Units = new ClassList<ClassUnit>();
			this._Currencies = new ClassList<ClassCurrency>();
		}

		public override bool Open() {
			// Builds the connection string from FormMain.Conf. SQLCheck 0 selects Windows
			// authentication, and any other value switches to SQL login with SQLLogin and
			// SQLPassword. Example: SQLServer "srv", SQLCheck 1 and SQLDB "db" give Persist
			// Security Info=False;Server=srv;Integrated Security=False;User
			// ID=...;Password=...;Database=db.
			string connstr = "Persist Security Info=False;" + "Server=" + FormMain.Conf.SQLServer + ";Integrated Security=";

			if (FormMain.Conf.SQLCheck == 0) connstr += "True";
			else connstr += "False;User ID=" + FormMain.Conf.SQLLogin + ";Password=" + FormMain.Conf.SQLPassword;

			connstr += ";Database=" + FormMain.Conf.SQLDB;
			// Each call replaces Connection with a new object. Any earlier connection is not
			// closed here.
			this.Connection = new SqlConnection(connstr);

			try {
				// A failure to connect is swallowed and reported as false. Connection is left
				// pointing at the unopened object, so IsDBOpen then returns false.
				this.Connection.Open();
			}
			catch (Exception e) {
				return false;
			}

			// Sets the session's date order to year-month-day, which governs how character strings
			// are converted to dates on this connection. It is a per-connection setting, so it
			// runs right after Open. If it fails the method returns false, but the connection
			// stays open.
			SqlCommand cmd = new SqlCommand("SET DATEFORMAT YMD", this.Connection);

			try {
				cmd.ExecuteNonQuery();
			}
			catch (Exception e) {
				return false;
			}
			
			return true;
		}

		public override void Close() {
			// Throws if Open was never called, because Connection is still null then.
			this.Connection.Close();
		}

		public override bool IsDBOpen() {
			// Only the Open state counts. Connecting, Broken and Closed all report false.
			if (this.Connection.State == ConnectionState.Open) return true;
			else return false;
		}

		public override void LoadData() {
			// Fills every cache in a fixed order, Info first. The bool results are discarded, so a
			// loader that returns false (for example on a closed connection) leaves its cache
			// empty and the rest still run.
			this.InfoLoad();
			this.UsersLoad();
			this.ManufacturersLoad();
			this.ProvidersLoad();
			this.GroupsLoad();
			this.VehiclesLoad();
			this.StoresLoad();
			this.PersonsLoad();
			this.DefectsLoad();
			this.UnitsLoad();
			this.CurrenciesLoad();
		}

		#region [Info]

		public override bool InfoLoad() {
			// Returns false without touching _Info when the connection is closed or the Info table
			// has no rows. Only the first row is read.
			if (this.Connection.State != ConnectionState.Open) return false;

			SqlCommand cmd = new SqlCommand("SELECT * FROM [Info]", this.Connection);
			// Attaches the stored transaction, so this query is accepted even while one of the
			// transactional methods holds the connection.
			cmd.Transaction = this.Transaction;
			this.Adapter.SelectCommand = cmd;
			DataSet ds = new DataSet();
			this.Adapter.Fill(ds);

			if (ds.Tables[0].Rows.Count == 0) return false;
			else {
				DataRow r = ds.Tables[0].Rows[0];
				this._Info.Version = (int)r["Version"];
				// Version and Login are unboxed without a NULL check. Login has to arrive as a
				// Boolean, which means a bit column.
				this._Info.Login = (Boolean)r["Login"];

				// CurrID is optional. A database whose Info table lacks the column leaves
				// _Info.CurrID at whatever it already held.
				if (ds.Tables[0].Columns.Contains("CurrID")) this._Info.CurrID = (int)r["CurrID"];
				return true;
			}
		}

		public override bool VersionEdit(int newVersion) {
			// There is no WHERE clause, so every Info row gets the new version, which fits
			// InfoLoad reading only the first row. Unlike LoginEdit and InfoEditCurr, this method
			// does not update the cached _Info.
			SqlCommand cmd = new SqlCommand("UPDATE Info SET [Version] = @Version", this.Connection);
			cmd.Parameters.AddWithValue("@Version", newVersion);

			try {
				cmd.ExecuteNonQuery();
			}
			catch (Exception e) {
				return false;
			}

			return true;
		}

		public override bool LoginEdit(bool Login) {
			SqlCommand cmd = new SqlCommand("UPDATE Info SET [Login] = @Login", this.Connection);
			cmd.Parameters.AddWithValue("@Login", Login);

			try {
				cmd.ExecuteNonQuery();
			}
			catch (Exception e) {
				return false;
			}
			// The cache is updated only after the database write succeeds, so a false return
			// leaves _Info.Login as it was.
			this._Info.Login = Login;

			return true;
		}

		public override bool InfoEditCurr(int CurrID) {
			SqlCommand cmd = new SqlCommand("UPDATE [Info] SET [CurrID] = @CurrID", this.Connection);
			cmd.Parameters.AddWithValue("@CurrID", CurrID);

			try {
				cmd.ExecuteNonQuery();
			}
			catch (Exception e) {
				return false;
			}
			// Same order as LoginEdit: the database is written first, then the cached CurrID.
			this._Info.CurrID = CurrID;

			return true;
		}


		#endregion

		#region [Users]

		public override bool UsersLoad() {
			// The cache is cleared before the connection check, so on a closed connection the list
			// ends up empty and false is returned. Every flat-list loader below uses the same
			// clear-then-check order.
			this._Users.Clear();

			if (this.Connection.State != ConnectionState.Open) return false;

			SqlCommand cmd = new SqlCommand("SELECT * FROM [Users] ORDER BY [Name]", this.Connection);
			this.Adapter.SelectCommand = cmd;
			DataSet ds = new DataSet();
			this.Adapter.Fill(ds);

			foreach (DataRow dr in ds.Tables[0].Rows) {
				ClassUser obj = new ClassUser();
				obj.ID = (int)dr["ID"];
				// Name, Password and Grants are cast without a NULL check, so a NULL in any of
				// them throws InvalidCastException out of the load.
				obj.Name = (string)dr["Name"];
				obj.Password = (string)dr["Password"];
				obj.Grants = (int)dr["Grants"];
				this._Users.Add(obj);
			}

			return true;
		}


		public override int UserAdd(ClassUser obj) {
			// Inserts without an ID. The server assigns it, and the follow-up query reads it back.
			SqlCommand cmd = new SqlCommand("INSERT INTO [Users] ([Name], [Password], [Grants]) VALUES (@Name, @Password, @Grants)", this.Connection);
			cmd.Parameters.AddWithValue("@Name", obj.Name);
			cmd.Parameters.AddWithValue("@Password", obj.Password);
			cmd.Parameters.AddWithValue("@Grants", obj.Grants);

			try {
				// A failed insert returns 0, which means "not added": the object gets no ID and is
				// not cached.
				cmd.ExecuteNonQuery();
			}
			catch (Exception e) {
				return 0;
			}

			// The same command object is reused for SELECT @@IDENTITY. Its parameters stay
			// attached but the new text does not use them. @@IDENTITY is the last identity value
			// generated on this connection. This query runs outside the try block, so an error
			// here throws instead of returning 0.
			cmd.CommandText = "SELECT @@IDENTITY";
			object res = cmd.ExecuteScalar();
			if (res == DBNull.Value) return 0;
			int id = Convert.ToInt32(res);
			// An ID of zero counts as failure. Only a nonzero ID is written back to obj and the
			// user appended to the cache.
			if (id == 0) return 0;

			obj.ID = id;
			this._Users.Add(obj);
			return id;
		}


		public override bool UserEdit(ClassUser obj) {
			// Updates the row matching obj.ID and leaves the cached list alone; the object passed
			// in already carries the new field values. Zero matched rows still count as success,
			// because the affected-row count is not checked.
			SqlCommand cmd = new SqlCommand("UPDATE [Users] SET [Name] = @Name, [Password] = @Password, [Grants] = @Grants WHERE [ID] = @ID", this.Connection);
			cmd.Parameters.AddWithValue("@Name", obj.Name);
			cmd.Parameters.AddWithValue("@Password", obj.Password);
			cmd.Parameters.AddWithValue("@Grants", obj.Grants);
			cmd.Parameters.AddWithValue("@ID", obj.ID);

			try {
				cmd.ExecuteNonQuery();
			}
			catch (Exception e) {
				return false;
			}

			return true;
		}


		public override bool UserDel(ClassUser obj) {
			// The database row is removed first, and only then is obj dropped from the cache.
			// Remove locates obj by the list's equality rules, so the instance taken from _Users
			// is the one that matches.
			SqlCommand cmd = new SqlCommand("DELETE FROM [Users] WHERE [ID] = @ID", this.Connection);
			cmd.Parameters.AddWithValue("@ID", obj.ID);

			try {
				cmd.ExecuteNonQuery();
			}
			catch (Exception e) {
				return false;
			}

			this._Users.Remove(obj);
			return true;
		}


		#endregion

		#region [Manufacturers]

		public override bool ManufacturersLoad() {
			this._Manufacturers.Clear();

			if (this.Connection.State != ConnectionState.Open) return false;

			// Manufacturers live in a table named Manufact and come back in name order.
			SqlCommand cmd = new SqlCommand("SELECT * FROM Manufact ORDER BY [Name]", this.Connection);
			this.Adapter.SelectCommand = cmd;
			DataSet ds = new DataSet();
			this.Adapter.Fill(ds);

			foreach (DataRow dr in ds.Tables[0].Rows) {
				ClassManufacturer obj = new ClassManufacturer();
				obj.ID = (int)dr["ID"];
				obj.Name = (string)dr["Name"];
				obj.FullName = (string)dr["FullName"];
				// Site and Note are optional and keep their defaults when NULL. Name and FullName
				// must be non-NULL.
				if (!dr.IsNull("Site")) obj.Site = (string)dr["Site"];
				if (!dr.IsNull("Note")) obj.Note = (string)dr["Note"];

				this._Manufacturers.Add(obj);
			}

			return true;
		}

		public override int ManufacturerAdd(ClassManufacturer obj) {
			// If Site or Note is null, AddWithValue creates a parameter that SqlClient treats as
			// not supplied, so the insert throws inside the try and the method returns 0.
			SqlCommand cmd = new SqlCommand("INSERT INTO Manufact ([Name], [FullName], [Site], [Note]) VALUES (@Name, @FullName, @Site, @Note)", this.Connection);
			cmd.Parameters.AddWithValue("@Name", obj.Name);
			cmd.Parameters.AddWithValue("@FullName", obj.FullName);
			cmd.Parameters.AddWithValue("@Site", obj.Site);
			cmd.Parameters.AddWithValue("@Note", obj.Note);

			try {
				cmd.ExecuteNonQuery();
			}
			catch (Exception e) {
				return 0;
			}

			cmd.CommandText = "SELECT @@IDENTITY";
			object res = cmd.ExecuteScalar();
			if (res == DBNull.Value) return 0;
			int id = Convert.ToInt32(res);
			// A nonzero identity is written to obj and the manufacturer appended to the cache. An
			// identity of 0 is handed back unchanged as the failure value.
			if (id != 0) {
				obj.ID = id;
				this._Manufacturers.Add(obj);
			}

			return id;
		}

		public override bool ManufacturerEdit(ClassManufacturer obj) {
			SqlCommand cmd = new SqlCommand("UPDATE Manufact SET [Name] = @Name, [FullName] = @FullName, [Site] = @Site, [Note] = @Note WHERE [ID] = @ID", this.Connection);
			cmd.Parameters.AddWithValue("@Name", obj.Name);
			cmd.Parameters.AddWithValue("@FullName", obj.FullName);
			cmd.Parameters.AddWithValue("@Site", obj.Site);
			cmd.Parameters.AddWithValue("@Note", obj.Note);
			cmd.Parameters.AddWithValue("@ID", obj.ID);

			try {
				cmd.ExecuteNonQuery();
			}
			catch (Exception e) {
				return false;
			}

			return true;
		}

		public override bool ManufacturerDel(ClassManufacturer obj) {
			SqlCommand cmd = new SqlCommand("DELETE FROM Manufact WHERE [ID] = @ID", this.Connection);
			cmd.Parameters.AddWithValue("@ID", obj.ID);

			try {
				cmd.ExecuteNonQuery();
			}
			catch (Exception e) {
				return false;
			}

			this._Manufacturers.Remove(obj);
			return true;
		}

		#endregion

		#region [Providers]

		public override bool ProvidersLoad() {
			this._Providers.Clear();

			if (this.Connection.State != ConnectionState.Open) return false;

			SqlCommand cmd = new SqlCommand("SELECT * FROM Providers ORDER BY [Name]", this.Connection);
			this.Adapter.SelectCommand = cmd;
			DataSet ds = new DataSet();
			this.Adapter.Fill(ds);

			foreach (DataRow dr in ds.Tables[0].Rows) {
				ClassProvider obj = new ClassProvider();
				obj.ID = (int)dr["ID"];
				obj.Name = (string)dr["Name"];
				obj.FullName = (string)dr["FullName"];
				// City, Address and Site are cast directly and must be non-NULL. Mail, Login and
				// Password are optional.
				obj.City = (string)dr["City"];
				obj.Address = (string)dr["Address"];
				if (!dr.IsNull("Mail")) obj.Mail = (string)dr["Mail"];
				obj.Site = (string)dr["Site"];
				if (!dr.IsNull("Login")) obj.Login = (string)dr["Login"];
				if (!dr.IsNull("Password")) obj.Password = (string)dr["Password"];
				// Summa must be an int column for this unboxing to succeed.
				obj.Summa = (int)dr["Summa"];
				this._Providers.Add(obj);
			}

			return true;
		}

		public override bool ProvidersEmpty() {
			// Blanks Login and Password of every provider at once, then reloads the cache so the
			// in-memory providers match. The reload's result becomes the return value.
			SqlCommand cmd = new SqlCommand("UPDATE Providers SET [Login] = '', [Password] = ''", this.Connection);

			try {
				cmd.ExecuteNonQuery();
			}
			catch (Exception e) {
				return false;
			}

			return this.ProvidersLoad();
		}

		public override int ProviderAdd(ClassProvider obj) {
			SqlCommand cmd = new SqlCommand("INSERT INTO Providers ([Name], [FullName], [City], [Address], [Mail], [Site], [Login], [Password], [Summa]) VALUES (@Name, @FullName, @City, @Address, @Mail, @Site, @Login, @Password, @Summa)", this.Connection);
			cmd.Parameters.AddWithValue("@Name", obj.Name);
			cmd.Parameters.AddWithValue("@FullName", obj.FullName);
			cmd.Parameters.AddWithValue("@City", obj.City);
			cmd.Parameters.AddWithValue("@Address", obj.Address);
			cmd.Parameters.AddWithValue("@Mail", obj.Mail);
			cmd.Parameters.AddWithValue("@Site", obj.Site);
			cmd.Parameters.AddWithValue("@Login", obj.Login);
			cmd.Parameters.AddWithValue("@Password", obj.Password);
			cmd.Parameters.AddWithValue("@Summa", obj.Summa);

			try {
				cmd.ExecuteNonQuery();
			}
			catch (Exception e) {
				return 0;
			}
			cmd.CommandText = "SELECT @@IDENTITY";
			object res = cmd.ExecuteScalar();
			if (res == DBNull.Value) return 0;
			int id = Convert.ToInt32(res);
			if (id != 0) {
				obj.ID = id;
				this._Providers.Add(obj);
			}

			return id;
		}

		public override bool ProviderEdit(ClassProvider obj) {
			// Writes all nine columns from obj, including Login and Password. Those values are
			// whatever obj currently holds, for example the blanks left by ProvidersEmpty.
			SqlCommand cmd = new SqlCommand("UPDATE Providers SET [Name] = @Name, [FullName] = @FullName, [City] = @City, [Address] = @Address, [Mail] = @Mail, [Site] = @Site, [Login] = @Login, [Password] = @Password, [Summa] = @Summa WHERE [ID] = @ID", this.Connection);
			cmd.Parameters.AddWithValue("@Name", obj.Name);
			cmd.Parameters.AddWithValue("@FullName", obj.FullName);
			cmd.Parameters.AddWithValue("@City", obj.City);
			cmd.Parameters.AddWithValue("@Address", obj.Address);
			cmd.Parameters.AddWithValue("@Mail", obj.Mail);
			cmd.Parameters.AddWithValue("@Site", obj.Site);
			cmd.Parameters.AddWithValue("@Login", obj.Login);
			cmd.Parameters.AddWithValue("@Password", obj.Password);
			cmd.Parameters.AddWithValue("@Summa", obj.Summa);
			cmd.Parameters.AddWithValue("@ID", obj.ID);

			try {
				cmd.ExecuteNonQuery();
			}
			catch (Exception e) {
				return false;
			}

			return true;
		}

		public override bool ProviderDel(ClassProvider obj) {
			SqlCommand cmd = new SqlCommand("DELETE FROM Providers WHERE [ID] = @ID", this.Connection);
			cmd.Parameters.AddWithValue("@ID", obj.ID);

			try {
				cmd.ExecuteNonQuery();
			}
			catch (Exception e) {
				return false;
			}

			this._Providers.Remove(obj);
			return true;
		}

		#endregion

		#region [Unit]

		public override bool UnitsLoad() {
			this._Units.Clear();

			if (this.Connection.State != ConnectionState.Open) return false;

			// Units load in ID order, not in name order like the other lists.
			SqlCommand cmd = new SqlCommand("SELECT * FROM [Unit] ORDER BY [ID]", this.Connection);
			this.Adapter.SelectCommand = cmd;
			DataSet ds = new DataSet();
			this.Adapter.Fill(ds);

			foreach (DataRow dr in ds.Tables[0].Rows) {
				ClassUnit obj = new ClassUnit();
				obj.ID = (int)dr["ID"];
				obj.Name = (string)dr["Name"];
				obj.Symbol = (string)dr["Symbol"];
				this._Units.Add(obj);
			}

			return true;
		}

		public override int UnitAdd(ClassUnit obj) {
			SqlCommand cmd = new SqlCommand("INSERT INTO [Unit] ([Name], [Symbol]) VALUES (@Name, @Symbol)", this.Connection);
			cmd.Parameters.AddWithValue("@Name", obj.Name);
			cmd.Parameters.AddWithValue("@Symbol", obj.Symbol);

			try {
				cmd.ExecuteNonQuery();
			}
			catch (Exception e) {
				return 0;
			}

			cmd.CommandText = "SELECT @@IDENTITY";
			object res = cmd.ExecuteScalar();
			if (res == DBNull.Value) return 0;
			int id = Convert.ToInt32(res);
			if (id != 0) {
				obj.ID = id;
				// As in ManufacturerAdd, only a nonzero ID is stored on obj and cached.
				this._Units.Add(obj);
			}

			return id;
		}

		public override bool UnitEdit(ClassUnit obj) {
			SqlCommand cmd = new SqlCommand("UPDATE [Unit] SET [Name] = @Name, [Symbol] = @Symbol WHERE [ID] = @ID", this.Connection);
			cmd.Parameters.AddWithValue("@Name", obj.Name);
			cmd.Parameters.AddWithValue("@Symbol", obj.Symbol);
			cmd.Parameters.AddWithValue("@ID", obj.ID);

			try {
				cmd.ExecuteNonQuery();
			}
			catch (Exception e) {
				return false;
			}

			return true;
		}

		public override bool UnitDel(ClassUnit obj) {
			SqlCommand cmd = new SqlCommand("DELETE FROM [Unit] WHERE [ID] = @ID", this.Connection);
			cmd.Parameters.AddWithValue("@ID", obj.ID);

			try {
				cmd.ExecuteNonQuery();
			}
			catch (Exception e) {
				return false;
			}

			this._Units.Remove(obj);
			return true;
		}

		#endregion

		#region [Stores]

		public override bool StoresLoad() {
			// Resets the tree before the connection check: the root node's children are removed
			// and the counter is zeroed. A closed connection therefore leaves an empty tree.
			this._Stores.Node.Nodes.Clear();
			this._Stores.Count = 0;

			if (this.Connection.State != ConnectionState.Open) return false;
			// Top-level stores have Parent 0. StoreLoad walks down from there.
			this.StoreLoad(this._Stores.Node, 0);
			return true;
		}

		public override bool StoresDel() {
			// Both statements share one transaction. Either all components lose their store and
			// all stores are removed, or neither happens.
			this.Transaction = this.Connection.BeginTransaction();

			// Every component's Store reference is set to NULL before the stores are deleted, so
			// no component is left pointing at a removed store.
			SqlCommand cmd = new SqlCommand("UPDATE [Component] SET [Store] = @Store", this.Connection);
			cmd.Transaction = this.Transaction;
			cmd.Parameters.AddWithValue("@Store", DBNull.Value);

			try {
				cmd.ExecuteNonQuery();
			}
			catch (Exception e) {
				this.Transaction.Rollback();
				return false;
			}

			cmd = new SqlCommand("DELETE FROM Store", this.Connection);
			cmd.Transaction = this.Transaction;

			try {
				cmd.ExecuteNonQuery();
			}
			catch (Exception e) {
				this.Transaction.Rollback();
				return false;
			}
			this.Transaction.Commit();

			// The tree is reloaded only after Commit. A false from the reload (closed connection)
			// becomes the result even though the deletion itself was committed.
			if (!this.StoresLoad()) return false;
			return true;
		}

		public override void StoreLoad(TreeNode ParentNode, int ParentID) {
			// Loads the direct children of ParentID, then recurses into each child before moving
			// to the next sibling. The result is a depth-first tree in name order at each level.
			// The Parent links must form a tree: a row reachable from itself would recurse without
			// end.
			SqlCommand cmd = new SqlCommand("SELECT * FROM Store WHERE [Parent] = @Parent ORDER BY [Name]", this.Connection);
			cmd.Parameters.AddWithValue("@Parent", ParentID);
			this.Adapter.SelectCommand = cmd;
			DataSet ds = new DataSet();
			this.Adapter.Fill(ds);

			foreach (DataRow dr in ds.Tables[0].Rows) {
				ClassStore obj = new ClassStore();
				obj.ID = (int)dr["ID"];
				obj.Parent = (int)dr["Parent"];
				obj.Name = (string)dr["Name"];
				// Description, Block and Full are cast directly and must be non-NULL. Volume is
				// optional.
				obj.Description = (string)dr["Description"];
				obj.Block = (Boolean)dr["Block"];
				if (!dr.IsNull("Volume")) obj.Volume = (int)dr["Volume"];
				obj.Full = (Boolean)dr["Full"];

				// _Stores.Add returns the TreeNode that is then passed to the recursive call as
				// the parent for the next level.
				TreeNode Node = this._Stores.Add(ParentNode, obj);
				this.StoreLoad(Node, obj.ID);
			}
		}

		public override void StoreSubset(int StoreID, ref string Subset) {
			// Appends the IDs of all descendants of StoreID to Subset, each preceded by a comma,
			// depth first. The caller seeds Subset with StoreID itself, which gives a list ready
			// for SQL IN (...). Example: seed "3", store 3 has children 5 and 8 in name order, and
			// 5 has child 9; the result is "3,5,9,8".
			SqlCommand cmd = new SqlCommand("SELECT * FROM Store WHERE [Parent] = @ID ORDER BY [Name]", this.Connection);
			cmd.Parameters.AddWithValue("@ID", StoreID);
			this.Adapter.SelectCommand = cmd;
			DataSet ds = new DataSet();
			this.Adapter.Fill(ds);

			foreach (DataRow dr in ds.Tables[0].Rows) {
				int ID = (int)dr["ID"];
				Subset = Subset + "," + ID.ToString();
				this.StoreSubset(ID, ref Subset);
			}
		}

		public override int StoreAdd(ClassStore obj) {
			// Writes the row only. obj.ID is not set and the store tree is not changed, so the
			// caller uses the returned ID (0 on failure) and updates or reloads the tree itself.
			SqlCommand cmd = new SqlCommand("INSERT INTO Store ([Parent], [Name], [Description], [Block], [Volume], [Full]) VALUES (@Parent, @Name, @Description, @Block, @Volume, @Full)", this.Connection);
			cmd.Parameters.AddWithValue("@Parent", obj.Parent);
			cmd.Parameters.AddWithValue("@Name", obj.Name);
			cmd.Parameters.AddWithValue("@Description", obj.Description);
			cmd.Parameters.AddWithValue("@Block", obj.Block);
			cmd.Parameters.AddWithValue("@Volume", obj.Volume);
			cmd.Parameters.AddWithValue("@Full", obj.Full);

			try {
				cmd.ExecuteNonQuery();
			}
			catch (Exception e) {
				return 0;
			}

			cmd.CommandText = "SELECT @@IDENTITY";
			object res = cmd.ExecuteScalar();
			if (res == DBNull.Value) return 0;
			return Convert.ToInt32(res);
		}

		public override bool StoreEdit(ClassStore obj) {
			// Parent is written too, so this can move a store under a different parent. Updating
			// the tree is left to the caller.
			SqlCommand cmd = new SqlCommand("UPDATE Store SET [Parent] = @Parent, [Name] = @Name, [Description] = @Description, [Block] = @Block, [Volume] = @Volume, [Full] = @Full WHERE [ID] = @ID", this.Connection);
			cmd.Parameters.AddWithValue("@Parent", obj.Parent);
			cmd.Parameters.AddWithValue("@Name", obj.Name);
			cmd.Parameters.AddWithValue("@Description", obj.Description);
			cmd.Parameters.AddWithValue("@Block", obj.Block);
			cmd.Parameters.AddWithValue("@Volume", obj.Volume);
			cmd.Parameters.AddWithValue("@Full", obj.Full);
			cmd.Parameters.AddWithValue("@ID", obj.ID);

			try {
				cmd.ExecuteNonQuery();
			}
			catch (Exception e) {
				return false;
			}

			return true;
		}

		public override bool StoreDel(int ID) {
			// Deletes only this row. Child stores keep their Parent value, and components
			// referring to this store are not changed here.
			SqlCommand cmd = new SqlCommand("DELETE FROM Store WHERE [ID] = @ID", this.Connection);
			cmd.Parameters.AddWithValue("@ID", ID);

			try {
				cmd.ExecuteNonQuery();
			}
			catch (Exception e) {
				return false;
			}

			return true;
		}

		#endregion

		#region [Persons]

		public override bool PersonsLoad() {
			this._Persons.Clear();

			if (this.Connection.State != ConnectionState.Open) return false;

			// Persons are ordered by the FIO column. FIO and Position must be non-NULL.
			SqlCommand cmd = new SqlCommand("SELECT * FROM [Person] ORDER BY [FIO]", this.Connection);
			this.Adapter.SelectCommand = cmd;
			DataSet ds = new DataSet();
			this.Adapter.Fill(ds);

			foreach (DataRow dr in ds.Tables[0].Rows) {
				ClassPerson obj = new ClassPerson();
				obj.ID = (int)dr["ID"];
				obj.FIO = (string)dr["FIO"];
				obj.Position = (string)dr["Position"];
				this._Persons.Add(obj);
			}

			return true;
		}
		public override int PersonAdd(ClassPerson obj) {
			SqlCommand cmd = new SqlCommand("INSERT INTO [Person] ([FIO], [Position]) VALUES (@FIO, @Position)", this.Connection);
			cmd.Parameters.AddWithValue("@FIO", obj.FIO);
			cmd.Parameters.AddWithValue("@Position", obj.Position);

			try {
				cmd.ExecuteNonQuery();
			}
			catch (Exception e) {
				return 0;
			}
			cmd.CommandText = "SELECT @@IDENTITY";
			object res = cmd.ExecuteScalar();
			if (res == DBNull.Value) return 0;
			int id = Convert.ToInt32(res);
			if (id != 0) {
				obj.ID = id;
				this._Persons.Add(obj);
			}

			return id;
		}
		public override bool PersonEdit(ClassPerson obj) {
			SqlCommand cmd = new SqlCommand("UPDATE [Person] SET [FIO] = @FIO, [Position] = @Position WHERE [ID] = @ID", this.Connection);
			cmd.Parameters.AddWithValue("@FIO", obj.FIO);
			cmd.Parameters.AddWithValue("@Position", obj.Position);
			cmd.Parameters.AddWithValue("@ID", obj.ID);

			try {
				cmd.ExecuteNonQuery();
			}
			catch (Exception e) {
				return false;
			}

			return true;
		}
		public override bool PersonDel(ClassPerson obj) {
			SqlCommand cmd = new SqlCommand("DELETE FROM [Person] WHERE [ID] = @ID", this.Connection);
			cmd.Parameters.AddWithValue("@ID", obj.ID);

			try {
				cmd.ExecuteNonQuery();
			}
			catch (Exception e) {
				return false;
			}

			this._Persons.Remove(obj);
			return true;
		}

		#endregion

		#region [Defects]

		public override bool DefectsLoad() {
			this._Defects.Clear();

			if (this.Connection.State != ConnectionState.Open) return false;

			SqlCommand cmd = new SqlCommand("SELECT * FROM [Defects] ORDER BY [Name]", this.Connection);
			this.Adapter.SelectCommand = cmd;
			DataSet ds = new DataSet();
			this.Adapter.Fill(ds);

			foreach (DataRow dr in ds.Tables[0].Rows) {
				ClassDefect obj = new ClassDefect();
				obj.ID = (int)dr["ID"];
				obj.Name = (string)dr["Name"];
				// Description is cast directly here, unlike in GroupLoad where it is optional.
				obj.Description = (string)dr["Description"];
				this._Defects.Add(obj);
			}

			return true;
		}
		public override int DefectAdd(ClassDefect obj) {
			SqlCommand cmd = new SqlCommand("INSERT INTO [Defects] ([Name], [Description]) VALUES (@Name, @Description)", this.Connection);
			cmd.Parameters.AddWithValue("@Name", obj.Name);
			cmd.Parameters.AddWithValue("@Description", obj.Description);

			try {
				cmd.ExecuteNonQuery();
			}
			catch (Exception e) {
				return 0;
			}

			cmd.CommandText = "SELECT @@IDENTITY";
			object res = cmd.ExecuteScalar();
			if (res == DBNull.Value) return 0;
			int id = Convert.ToInt32(res);
			if (id != 0) {
				obj.ID = id;
				this._Defects.Add(obj);
			}

			return id;
		}
		public override bool DefectEdit(ClassDefect obj) {
			SqlCommand cmd = new SqlCommand("UPDATE [Defects] SET [Name] = @Name, [Description] = @Description WHERE [ID] = @ID", this.Connection);
			cmd.Parameters.AddWithValue("@Name", obj.Name);
			cmd.Parameters.AddWithValue("@Description", obj.Description);
			cmd.Parameters.AddWithValue("@ID", obj.ID);

			try {
				cmd.ExecuteNonQuery();
			}
			catch (Exception e) {
				return false;
			}

			return true;
		}
		public override bool DefectDel(ClassDefect obj) {
			SqlCommand cmd = new SqlCommand("DELETE FROM [Defects] WHERE [ID] = @ID", this.Connection);
			cmd.Parameters.AddWithValue("@ID", obj.ID);

			try {
				cmd.ExecuteNonQuery();
			}
			catch (Exception e) {
				return false;
			}

			this._Defects.Remove(obj);
			return true;
		}


		#endregion

		#region [Groups]

		public override bool GroupsLoad() {
			// Same reset-then-load pattern as StoresLoad, but GroupLoad builds the TreeNodes
			// itself.
			this._Groups.Node.Nodes.Clear();
			this._Groups.Count = 0;

			if (this.Connection.State != ConnectionState.Open) return false;
			this.GroupLoad(this._Groups.Node, 0);
			return true;
		}

		public override void GroupLoad(TreeNode ParentNode, int ParentID) {
			// Depth-first load of the child groups of ParentID, ordered by name at each level.
			// Root groups have Parent 0.
			SqlCommand cmd = new SqlCommand("SELECT * FROM Groups WHERE [Parent] = @Parent ORDER BY [Name]", this.Connection);
			cmd.Parameters.AddWithValue("@Parent", ParentID);
			this.Adapter.SelectCommand = cmd;
			DataSet ds = new DataSet();
			this.Adapter.Fill(ds);

			foreach (DataRow dr in ds.Tables[0].Rows) {
				ClassGroup obj = new ClassGroup();
				obj.ID = (int)dr["ID"];
				obj.Parent = (int)dr["Parent"];
				obj.Name = (string)dr["Name"];
				if (!dr.IsNull("Description")) obj.Description = (string)dr["Description"];

				TreeNode Node = new TreeNode();
				// Each node's key is "z" followed by the group ID, so group 12 becomes "z12".
				// Callers can find it with Nodes.Find or the string indexer. Tag holds the
				// ClassGroup, so a selected node leads back to its data.
				Node.Name = "z" + obj.ID;
				Node.Text = obj.Name;
				Node.Tag = obj;
				Node.ImageKey = "z";
				Node.SelectedImageKey = "z";
				ParentNode.Nodes.Add(Node);
				// Count is the total number of group nodes across all levels, not just the
				// children of one parent.
				this._Groups.Count++;

				this.GroupLoad(Node, obj.ID);
			}
		}

		public override void GroupSubset(int GroupID, ref string Subset) {
			// Works like StoreSubset over the Groups table. StocksLoadByFilter uses it to expand a
			// group into itself plus all its subgroups.
			SqlCommand cmd = new SqlCommand("SELECT * FROM Groups WHERE [Parent] = @ID ORDER BY [Name]", this.Connection);
			cmd.Parameters.AddWithValue("@ID", GroupID);
			this.Adapter.SelectCommand = cmd;
			DataSet ds = new DataSet();
			this.Adapter.Fill(ds);

			foreach (DataRow dr in ds.Tables[0].Rows) {
				int ID = (int)dr["ID"];
				Subset = Subset + "," + ID.ToString();
				this.GroupSubset(ID, ref Subset);
			}
		}

		public override int GroupAdd(ClassGroup obj) {
			// Like StoreAdd: returns the new ID, or 0 on failure, and leaves obj.ID and the tree
			// alone.
			SqlCommand cmd = new SqlCommand("INSERT INTO Groups ([Parent], [Name], [Description]) VALUES (@Parent, @Name, @Description)", this.Connection);
			cmd.Parameters.AddWithValue("@Parent", obj.Parent);
			cmd.Parameters.AddWithValue("@Name", obj.Name);
			cmd.Parameters.AddWithValue("@Description", obj.Description);

			try {
				cmd.ExecuteNonQuery();
			}
			catch (Exception e) {
				return 0;
			}

			cmd.CommandText = "SELECT @@IDENTITY";
			object res = cmd.ExecuteScalar();
			if (res == DBNull.Value) return 0;
			return Convert.ToInt32(res);
		}

		public override bool GroupEdit(ClassGroup obj) {
			SqlCommand cmd = new SqlCommand("UPDATE Groups SET [Parent] = @Parent, [Name] = @Name, [Description] = @Description WHERE [ID] = @ID", this.Connection);
			cmd.Parameters.AddWithValue("@Parent", obj.Parent);
			cmd.Parameters.AddWithValue("@Name", obj.Name);
			cmd.Parameters.AddWithValue("@Description", obj.Description);
			cmd.Parameters.AddWithValue("@ID", obj.ID);

			try {
				cmd.ExecuteNonQuery();
			}
			catch (Exception e) {
				return false;
			}

			return true;
		}

		public override bool GroupDel(int ID) {
			// Deletes only this group row. Subgroups and components that reference it are not
			// changed.
			SqlCommand cmd = new SqlCommand("DELETE FROM Groups WHERE [ID] = @ID", this.Connection);
			cmd.Parameters.AddWithValue("@ID", ID);

			try {
				cmd.ExecuteNonQuery();
			}
			catch (Exception e) {
				return false;
			}

			return true;
		}

		#endregion

		#region [Components]

		public override int ComponentsCount() {
			// Counts components by reading every row into a DataSet and taking the row count.
			SqlCommand cmd = new SqlCommand("SELECT * FROM Component", this.Connection);
			this.Adapter.SelectCommand = cmd;
			DataSet ds = new DataSet();
			this.Adapter.Fill(ds);
			return ds.Tables[0].Rows.Count;
		}

		/// <summary>
		/// Appends to Components, without clearing it, the components of every descendant group of
		/// ParentID, depth first: each child group's components are followed by those of its own
		/// subgroups. Components filed directly under ParentID are not included. A false from
		/// ComponentsLoad stops the walk, but the recursive call's result is not checked.
		/// </summary>
		public override bool ComponentsLoadByParent(int ParentID, BindingList<ClassComponent> Components) {
			if (this.Connection.State != ConnectionState.Open) return false;

			SqlCommand cmd = new SqlCommand("SELECT * FROM Groups WHERE [Parent] = @Parent ORDER BY [Name]", this.Connection);
			cmd.Parameters.AddWithValue("@Parent", ParentID);
			this.Adapter.SelectCommand = cmd;
			DataSet ds = new DataSet();
			this.Adapter.Fill(ds);

			foreach (DataRow dr in ds.Tables[0].Rows) {
				int GroupID = (int)dr["ID"];

				// A fresh filter for each group carries only the group condition. Name,
				// manufacturer and ordering stay at ClassFilter's defaults.
				ClassFilter Filter = new ClassFilter();
				Filter.IsGroup = true;
				Filter.GroupID = GroupID;
				if (!this.ComponentsLoad(Filter, Components)) return false;
				this.ComponentsLoadByParent(GroupID, Components);
			}

			return true;
		}

		public override bool ComponentsLoad(ClassFilter Filter, BindingList<ClassComponent> Components) {
			if (this.Connection.State != ConnectionState.Open) return false;

			// WHERE 1 = 1 lets every optional condition be appended as " AND ..." without tracking
			// which one comes first. The LEFT JOINs keep components whose manufacturer, unit or
			// store is NULL; for those, the joined names come back NULL.
			string sql = "SELECT x.*, Manufact.Name AS m_name, Unit.Symbol AS u_sym, Store.Name AS s_name FROM Component AS x LEFT JOIN Manufact ON (x.Manufact = Manufact.ID) LEFT JOIN Unit ON (x.Unit = Unit.ID) LEFT JOIN Store ON (x.Store = Store.ID) WHERE 1 = 1";
			if (Filter.IsName) sql += " AND x.Name LIKE '%' + @CompName + '%'";
			if (Filter.IsGroup) sql += " AND [Group] = " + Filter.GroupID.ToString();
			// IsName and IsNameOrVendorCode share the @CompName parameter. When both are set, the
			// name must match and then either the name or the vendor code must match, which
			// reduces to the name test alone.
			if (Filter.IsNameOrVendorCode) sql += " AND (x.Name LIKE '%' + @CompName + '%' OR [VendorCode] LIKE '%' + @CompName + '%')";
			if (Filter.Manufact != null) sql += " AND x.Manufact = " + Filter.Manufact.ID.ToString();
			// An OrderBy value outside these three adds no ORDER BY clause, so row order is up to
			// the server.
			switch (Filter.OrderBy) {
				case ClassFilter.enumOrder.Name:
					sql += " ORDER BY x.Name";
					break;
				case ClassFilter.enumOrder.Number:
					sql += " ORDER BY [PartNumber]";
					break;
				case ClassFilter.enumOrder.Manufact:
					sql += " ORDER BY Manufact.Name";
					break;
			}

			SqlCommand cmd = new SqlCommand(sql, this.Connection);
			// The parameter is added once even when both name conditions are used. A null CompName
			// becomes "", and LIKE '%' + '' + '%' matches every non-NULL value.
			if (Filter.IsName || Filter.IsNameOrVendorCode) cmd.Parameters.AddWithValue("@CompName", Filter.CompName ?? "");
			this.Adapter.SelectCommand = cmd;
			DataSet ds = new DataSet();
			this.Adapter.Fill(ds);

			foreach (DataRow dr in ds.Tables[0].Rows) {
				ClassComponent obj = new ClassComponent();
				obj.ID = (int)dr["ID"];
				obj.Group = (int)dr["Group"];
				obj.Name = (string)dr["Name"];
				// Name and Description must be non-NULL. Every other column is optional and leaves
				// its property at the default when NULL.
				obj.Description = (string)dr["Description"];
				if (!dr.IsNull("PartNumber")) obj.PartNumber = (string)dr["PartNumber"];
				if (!dr.IsNull("Manufact")) obj.ManufacturerID = (int)dr["Manufact"];
				if (!dr.IsNull("m_name")) obj.ManufactName = (string)dr["m_name"];
				if (!dr.IsNull("Store")) obj.Store.ID = (int)dr["Store"];
				if (!dr.IsNull("s_name")) obj.Store.Name = (string)dr["s_name"];
				// PriceMethod is unboxed straight into the enum, so the column's CLR type has to
				// match the enum's underlying type. PriceValue goes through Convert.ToSingle and
				// accepts any numeric column type.
				if (!dr.IsNull("PriceMethod")) obj.PriceMethod = (ClassComponent.ePriceMethod)dr["PriceMethod"];
				if (!dr.IsNull("PriceValue")) obj.PriceValue = Convert.ToSingle(dr["PriceValue"]);
				if (!dr.IsNull("Unit")) obj.Unit.ID = (int)dr["Unit"];
				if (!dr.IsNull("u_sym")) obj.Unit.Symbol = (string)dr["u_sym"];
				if (!dr.IsNull("VendorCode")) obj.VendorCode = (string)dr["VendorCode"];
				// Here the photo bytes are loaded with every component. ComponentPhotoLoad fetches
				// a single photo on its own.
				if (!dr.IsNull("Photo")) obj.olePhoto = (byte[])dr["Photo"];
				if (!dr.IsNull("MinQty")) obj.MinQty = (int)dr["MinQty"];
				Components.Add(obj);
			}

			return true;
		}

		public override bool ComponentLoad(int ComponentID, ClassComponent obj) {
			if (this.Connection.State != ConnectionState.Open) return false;

			// Fills the caller's object in place from one row. Unlike ComponentsLoad, it reads no
			// store name, price method, price value or photo, so those properties keep whatever
			// obj already held. Returns false on a closed connection or an unknown ID.
			SqlCommand cmd = new SqlCommand("SELECT x.*, Manufact.Name AS m_name, Unit.Symbol AS u_sym FROM Component AS x LEFT JOIN Manufact ON (x.Manufact = Manufact.ID) LEFT JOIN Unit ON (x.Unit = Unit.ID) WHERE x.ID = @ID", this.Connection);
			cmd.Parameters.AddWithValue("@ID", ComponentID);
			this.Adapter.SelectCommand = cmd;
			DataSet ds = new DataSet();
			this.Adapter.Fill(ds);

			if (ds.Tables[0].Rows.Count == 0) return false;
			DataRow dr = ds.Tables[0].Rows[0];

			obj.ID = (int)dr["ID"];
			obj.Group = (int)dr["Group"];
			obj.Name = (string)dr["Name"];
			if (!dr.IsNull("PartNumber")) obj.PartNumber = (string)dr["PartNumber"];
			if (!dr.IsNull("Manufact")) obj.ManufacturerID = (int)dr["Manufact"];
			if (!dr.IsNull("m_name")) obj.ManufactName = (string)dr["m_name"];
			if (!dr.IsNull("Store")) obj.Store.ID = (int)dr["Store"];
			obj.Description = (string)dr["Description"];
			if (!dr.IsNull("Unit")) obj.Unit.ID = (int)dr["Unit"];
			if (!dr.IsNull("u_sym")) obj.Unit.Symbol = (string)dr["u_sym"];
			if (!dr.IsNull("VendorCode")) obj.VendorCode = (string)dr["VendorCode"];
			if (!dr.IsNull("MinQty")) obj.MinQty = (int)dr["MinQty"];
			return true;
		}

		public override int ComponentAdd(ClassComponent obj) {
			// Inserts without the Photo column; ComponentPhotoSave writes pictures separately. As
			// in StoreAdd, obj.ID is not set and only the returned ID reports the new row.
			SqlCommand cmd = new SqlCommand("INSERT INTO Component ([Group], [Name], [PartNumber], [Manufact], [Store], [Description], [PriceMethod], [PriceValue], [Unit], [VendorCode], [MinQty]) VALUES (@Group, @Name, @PartNumber, @Manufact, @Store, @Description, @PriceMethod, @PriceValue, @Unit, @VendorCode, @MinQty)", this.Connection);
			cmd.Parameters.AddWithValue("@Group", obj.Group);
			cmd.Parameters.AddWithValue("@Name", obj.Name);
			cmd.Parameters.AddWithValue("@PartNumber", obj.PartNumber);
			// A manufacturer, store or unit ID of 0 is stored as NULL. ComponentsLoad skips NULL
			// on the way back, so the property stays at its default.
			if (obj.ManufacturerID != 0) cmd.Parameters.AddWithValue("@Manufact", obj.ManufacturerID);
			else cmd.Parameters.AddWithValue("@Manufact", DBNull.Value);
			if (obj.Store.ID != 0) cmd.Parameters.AddWithValue("@Store", obj.Store.ID);
			else cmd.Parameters.AddWithValue("@Store", DBNull.Value);
			cmd.Parameters.AddWithValue("@Description", obj.Description);
			cmd.Parameters.AddWithValue("@PriceMethod", obj.PriceMethod);
			cmd.Parameters.AddWithValue("@PriceValue", obj.PriceValue);
			if (obj.Unit.ID != 0) cmd.Parameters.AddWithValue("@Unit", obj.Unit.ID);
			else cmd.Parameters.AddWithValue("@Unit", DBNull.Value);
			cmd.Parameters.AddWithValue("@VendorCode", obj.VendorCode);
			cmd.Parameters.AddWithValue("@MinQty", obj.MinQty);

			try {
				cmd.ExecuteNonQuery();
			}
			catch (Exception e) {
				return 0;
			}

			cmd.CommandText = "SELECT @@IDENTITY";
			object res = cmd.ExecuteScalar();
			if (res == DBNull.Value) return 0;
			return Convert.ToInt32(res);
		}

		public override bool ComponentEdit(ClassComponent obj) {
			// Rewrites every column except Photo, using the same 0-to-NULL rule as ComponentAdd.
			SqlCommand cmd = new SqlCommand("UPDATE Component SET [Group] = @Group, [Name] = @Name, [PartNumber] = @PartNumber, [Manufact] = @Manufact, [Store] = @Store, [Description] = @Description, [PriceMethod] = @PriceMethod, [PriceValue] = @PriceValue, [Unit] = @Unit, [VendorCode] = @VendorCode, [MinQty] = @MinQty WHERE [ID] = @ID", this.Connection);
			cmd.Parameters.AddWithValue("@Group", obj.Group);
			cmd.Parameters.AddWithValue("@Name", obj.Name);
			cmd.Parameters.AddWithValue("@PartNumber", obj.PartNumber);
			if (obj.ManufacturerID != 0) cmd.Parameters.AddWithValue("@Manufact", obj.ManufacturerID);
			else cmd.Parameters.AddWithValue("@Manufact", DBNull.Value);
			if (obj.Store.ID != 0) cmd.Parameters.AddWithValue("@Store", obj.Store.ID);
			else cmd.Parameters.AddWithValue("@Store", DBNull.Value);
			cmd.Parameters.AddWithValue("@Description", obj.Description);
			cmd.Parameters.AddWithValue("@PriceMethod", obj.PriceMethod);
			cmd.Parameters.AddWithValue("@PriceValue", obj.PriceValue);
			if (obj.Unit.ID != 0) cmd.Parameters.AddWithValue("@Unit", obj.Unit.ID);
			else cmd.Parameters.AddWithValue("@Unit", DBNull.Value);
			cmd.Parameters.AddWithValue("@VendorCode", obj.VendorCode);
			cmd.Parameters.AddWithValue("@MinQty", obj.MinQty);
			cmd.Parameters.AddWithValue("@ID", obj.ID);

			try {
				cmd.ExecuteNonQuery();
			}
			catch (Exception e) {
				return false;
			}

			return true;
		}

		public override bool ComponentDel(int ID) {
			// Deletes only the component row. Rec and Stock rows that reference it are not changed
			// here.
			SqlCommand cmd = new SqlCommand("DELETE FROM Component WHERE [ID] = @ID", this.Connection);
			cmd.Parameters.AddWithValue("@ID", ID);

			try {
				cmd.ExecuteNonQuery();
			}
			catch (Exception e) {
				return false;
			}

			return true;
		}

		public override bool ComponentFind(ClassComponent obj) {
			// Returns true when a different component (ID not equal to obj.ID) already has the
			// same Name, manufacturer and PartNumber. Because = never matches NULL, components
			// with a NULL Manufact or PartNumber are never reported, and a ManufacturerID of 0
			// matches no row whose Manufact is NULL. An obj.ID of 0 compares against every
			// component, as for a new one.
			SqlCommand cmd = new SqlCommand("SELECT x.*, Manufact.Name AS m_name FROM Component AS x LEFT JOIN Manufact ON (x.Manufact = Manufact.ID) WHERE x.ID <> @ID AND x.Name = @Name AND x.Manufact = @Manufact AND x.PartNumber = @PartNumber", this.Connection);
			cmd.Parameters.AddWithValue("@ID", obj.ID);
			cmd.Parameters.AddWithValue("@Name", obj.Name);
			cmd.Parameters.AddWithValue("@Manufact", obj.ManufacturerID);
			cmd.Parameters.AddWithValue("@PartNumber", obj.PartNumber);

			this.Adapter.SelectCommand = cmd;
			DataSet ds = new DataSet();
			this.Adapter.Fill(ds);

			if (ds.Tables[0].Rows.Count == 0) return false;
			return true;
		}

		public override bool ComponentPhotoLoad(int ID, ref byte[] Img) {
			SqlCommand cmd = new SqlCommand("SELECT [Photo] FROM Component WHERE [ID] = @ID", this.Connection);
			cmd.Parameters.AddWithValue("@ID", ID);

			try {
				// ExecuteScalar returns DBNull for a NULL photo, which leaves Img untouched. It
				// returns null when no row matches; that casts to a null array and sets Img to
				// null.
				object res = cmd.ExecuteScalar();
				if (res != DBNull.Value) Img = (byte[])res;
			}
			catch (Exception e) {
				return false;
			}

			return true;
		}

		public override bool ComponentPhotoSave(int ID, byte[] Img) {
			SqlCommand cmd = new SqlCommand("UPDATE Component SET [Photo] = @Img WHERE [ID] = @ID", this.Connection);
			// The parameter type is fixed to VarBinary so that DBNull.Value, which carries no type
			// of its own, is accepted. A null Img clears the stored photo.
			cmd.Parameters.Add("@Img", SqlDbType.VarBinary);
			if (Img != null) cmd.Parameters["@Img"].Value = Img;
			else cmd.Parameters["@Img"].Value = DBNull.Value;
			cmd.Parameters.AddWithValue("@ID", ID);

			try {
				cmd.ExecuteNonQuery();
			}
			catch (Exception e) {
				return false;
			}

			return true;
		}
		#endregion

		#region [Vehicles]

		public override bool VehiclesLoad() {
			// Same reset-then-load pattern as GroupsLoad, over the Vehicle table.
			this._Vehicles.Node.Nodes.Clear();
			this._Vehicles.Count = 0;

			if (this.Connection.State != ConnectionState.Open) return false;
			this.VehicleLoad(this._Vehicles.Node, 0);
			return true;
		}

		private void VehicleLoad(TreeNode ParentNode, int ParentID) {
			// Depth-first load like GroupLoad, with nodes keyed "z" plus the vehicle ID.
			// Description must be non-NULL. Year, Volume, Owner and Phone are optional strings.
			SqlCommand cmd = new SqlCommand("SELECT * FROM Vehicle WHERE [Parent] = @Parent ORDER BY [Name]", this.Connection);
			cmd.Parameters.AddWithValue("@Parent", ParentID);
			this.Adapter.SelectCommand = cmd;
			DataSet ds = new DataSet();
			this.Adapter.Fill(ds);

			foreach (DataRow dr in ds.Tables[0].Rows) {
				ClassVehicle obj = new ClassVehicle();
				obj.ID = (int)dr["ID"];
				obj.Parent = (int)dr["Parent"];
				obj.Name = (string)dr["Name"];
				obj.Description = (string)dr["Description"];
				if (!dr.IsNull("Year")) obj.Year = (string)dr["Year"];
				if (!dr.IsNull("Volume")) obj.Volume = (string)dr["Volume"];
				if (!dr.IsNull("Owner")) obj.Owner = (string)dr["Owner"];
				if (!dr.IsNull("Phone")) obj.Phone = (string)dr["Phone"];

				TreeNode Node = new TreeNode();
				Node.Name = "z" + obj.ID;
				Node.Text = obj.Name;
				Node.Tag = obj;
				Node.ImageKey = "z";
				Node.SelectedImageKey = "z";
				ParentNode.Nodes.Add(Node);
				this._Vehicles.Count++;

				this.VehicleLoad(Node, obj.ID);
			}
		}

		public override string VehicleLoadName(int VehicleID) {
			// Returns "" both for an unknown ID and for a NULL Name, so callers cannot tell the
			// two apart.
			SqlCommand cmd = new SqlCommand("SELECT * FROM [Vehicle] WHERE [ID] = @VehicleID", this.Connection);
			cmd.Parameters.AddWithValue("@VehicleID", VehicleID);
			this.Adapter.SelectCommand = cmd;
			DataSet ds = new DataSet();
			this.Adapter.Fill(ds);

			if (ds.Tables[0].Rows.Count == 0) return "";
			DataRow dr = ds.Tables[0].Rows[0];
			if (!dr.IsNull("Name")) return (string)dr["Name"];
			return "";
		}

		/// <summary>
		/// Same comma-list walk as StoreSubset, over vehicles. RecsLoadByVehicle uses it to widen
		/// one vehicle to its whole subtree.
		/// </summary>
		private void VehicleSubset(int VehicleID, ref string Subset) {
			SqlCommand cmd = new SqlCommand("SELECT * FROM Vehicle WHERE [Parent] = @VehicleID ORDER BY [Name]", this.Connection);
			cmd.Parameters.AddWithValue("@VehicleID", VehicleID);
			this.Adapter.SelectCommand = cmd;
			DataSet ds = new DataSet();
			this.Adapter.Fill(ds);

			foreach (DataRow dr in ds.Tables[0].Rows) {
				int ID = (int)dr["ID"];
				Subset = Subset + "," + ID.ToString();
				this.VehicleSubset(ID, ref Subset);
			}
		}

		public override int VehicleAdd(ClassVehicle obj) {
			// Like StoreAdd: returns the new ID, or 0 on failure, and leaves obj.ID and the tree
			// alone.
			SqlCommand cmd = new SqlCommand("INSERT INTO Vehicle ([Parent], [Name], [Description], [Year], [Volume], [Owner], [Phone]) VALUES (@Parent, @Name, @Description, @Year, @Volume, @Owner, @Phone)", this.Connection);
			cmd.Parameters.AddWithValue("@Parent", obj.Parent);
			cmd.Parameters.AddWithValue("@Name", obj.Name);
			cmd.Parameters.AddWithValue("@Description", obj.Description);
			cmd.Parameters.AddWithValue("@Year", obj.Year);
			cmd.Parameters.AddWithValue("@Volume", obj.Volume);
			cmd.Parameters.AddWithValue("@Owner", obj.Owner);
			cmd.Parameters.AddWithValue("@Phone", obj.Phone);

			try {
				cmd.ExecuteNonQuery();
			}
			catch (Exception e) {
				return 0;
			}

			cmd.CommandText = "SELECT @@IDENTITY";
			object res = cmd.ExecuteScalar();
			if (res == DBNull.Value) return 0;
			return Convert.ToInt32(res);
		}

		public override bool VehicleEdit(ClassVehicle obj) {
			SqlCommand cmd = new SqlCommand("UPDATE Vehicle SET [Parent] = @Parent, [Name] = @Name, [Description] = @Description, [Year] = @Year, [Volume] = @Volume, [Owner] = @Owner, [Phone] = @Phone WHERE [ID] = @ID", this.Connection);
			cmd.Parameters.AddWithValue("@Parent", obj.Parent);
			cmd.Parameters.AddWithValue("@Name", obj.Name);
			cmd.Parameters.AddWithValue("@Description", obj.Description);
			cmd.Parameters.AddWithValue("@Year", obj.Year);
			cmd.Parameters.AddWithValue("@Volume", obj.Volume);
			cmd.Parameters.AddWithValue("@Owner", obj.Owner);
			cmd.Parameters.AddWithValue("@Phone", obj.Phone);
			cmd.Parameters.AddWithValue("@ID", obj.ID);

			try {
				cmd.ExecuteNonQuery();
			}
			catch (Exception e) {
				return false;
			}

			return true;
		}

		public override bool VehiclesDel() {
			// Deletes every vehicle in a transaction and reloads the now empty tree after Commit.
			// Documents keep their Vehicle IDs, which DocsLoad's LEFT JOIN then resolves to no
			// name.
			this.Transaction = this.Connection.BeginTransaction();

			SqlCommand cmd = new SqlCommand("DELETE FROM Vehicle", this.Connection);
			cmd.Transaction = this.Transaction;

			try {
				cmd.ExecuteNonQuery();
			}
			catch (Exception e) {
				this.Transaction.Rollback();
				return false;
			}
			this.Transaction.Commit();

			if (!this.VehiclesLoad()) return false;
			return true;
		}

		public override bool VehicleDel(int ID) {
			SqlCommand cmd = new SqlCommand("DELETE FROM Vehicle WHERE [ID] = @ID", this.Connection);
			cmd.Parameters.AddWithValue("@ID", ID);

			try {
				cmd.ExecuteNonQuery();
			}
			catch (Exception e) {
				return false;
			}

			return true;
		}

		#endregion

		#region [Currencies]

		public override bool CurrenciesLoad() {
			this._Currencies.Clear();

			if (this.Connection.State != ConnectionState.Open) return false;

			// Currencies live in a table named Curr and load in name order.
			SqlCommand cmd = new SqlCommand("SELECT * FROM Curr ORDER BY [Name]", this.Connection);
			this.Adapter.SelectCommand = cmd;
			DataSet ds = new DataSet();
			this.Adapter.Fill(ds);

			foreach (DataRow dr in ds.Tables[0].Rows) {
				ClassCurrency obj = new ClassCurrency();
				obj.ID = (int)dr["ID"];
				obj.Name = (string)dr["Name"];
				obj.Symbol = (string)dr["Symbol"];
				obj.Code = (string)dr["Code"];
				// Rate is unboxed directly to float, so the column must arrive as System.Single
				// (SQL real). Other numeric reads in this class use Convert.ToSingle instead.
				if (!dr.IsNull("Rate")) obj.Rate = (float)dr["Rate"];
				this._Currencies.Add(obj);
			}

			return true;
		}

		public override int CurrencyAdd(ClassCurrency obj) {
			SqlCommand cmd = new SqlCommand("INSERT INTO Curr ([Name], [Symbol], [Code], [Rate]) VALUES (@Name, @Symbol, @Code, @Rate)", this.Connection);
			cmd.Parameters.AddWithValue("@Name", obj.Name);
			cmd.Parameters.AddWithValue("@Symbol", obj.Symbol);
			cmd.Parameters.AddWithValue("@Code", obj.Code);
			cmd.Parameters.AddWithValue("@Rate", obj.Rate);

			try {
				cmd.ExecuteNonQuery();
			}
			catch (Exception e) {
				return 0;
			}

			cmd.CommandText = "SELECT @@IDENTITY";
			object res = cmd.ExecuteScalar();
			if (res == DBNull.Value) return 0;
			int id = Convert.ToInt32(res);
			if (id != 0) {
				obj.ID = id;
				this._Currencies.Add(obj);
			}
		
			return id;
		}

		public override bool CurrencyEdit(ClassCurrency obj) {
			SqlCommand cmd = new SqlCommand("UPDATE Curr SET [Name] = @Name, [Symbol] = @Symbol, [Code] = @Code, [Rate] = @Rate WHERE [ID] = @ID", this.Connection);
			cmd.Parameters.AddWithValue("@Name", obj.Name);
			cmd.Parameters.AddWithValue("@Symbol", obj.Symbol);
			cmd.Parameters.AddWithValue("@Code", obj.Code);
			cmd.Parameters.AddWithValue("@Rate", obj.Rate);
			cmd.Parameters.AddWithValue("@ID", obj.ID);

			try {
				cmd.ExecuteNonQuery();
			}
			catch (Exception e) {
				return false;
			}

			return true;
		}

		public override bool CurrencyDelAll() {
			// Removes every currency row and empties the cache only if that succeeds. Documents
			// keep their CurrID values.
			SqlCommand cmd = new SqlCommand("DELETE FROM Curr", this.Connection);

			try {
				cmd.ExecuteNonQuery();
			}
			catch (Exception e) {
				return false;
			}

			this._Currencies.Clear();
			return true;
		}

		public override bool CurrencyDel(ClassCurrency obj) {
			SqlCommand cmd = new SqlCommand("DELETE FROM Curr WHERE [ID] = @ID", this.Connection);
			cmd.Parameters.AddWithValue("@ID", obj.ID);

			try {
				cmd.ExecuteNonQuery();
			}
			catch (Exception e) {
				return false;
			}

			this._Currencies.Remove(obj);
			return true;
		}
		#endregion

		#region [Doc]

		public override int DocsCount() {
			// Counts documents by filling every Doc row into a DataSet.
			SqlCommand cmd = new SqlCommand("SELECT * FROM Doc", this.Connection);
			this.Adapter.SelectCommand = cmd;
			DataSet ds = new DataSet();
			this.Adapter.Fill(ds);
			return ds.Tables[0].Rows.Count;
		}

		//Получение автоматического номера документа
		public override int DocsGetAutoNo(ClassDoc.enumKind Kind) {
			// Takes the DocN of the most recently inserted document of this Kind (highest ID),
			// parses it as an integer and adds one. Example: a last DocN of "17" gives 18. A DocN
			// that is not a plain integer, such as "A-17", fails TryParse, leaves DocNo at 0 and
			// gives 1. With no document of this Kind, ExecuteScalar returns null, the cast yields
			// a null string, TryParse fails and the result is also 1.
			int DocNo = 0;
			SqlCommand cmd = new SqlCommand("SELECT TOP 1 [DocN] FROM [Doc] WHERE [Kind] = @Kind ORDER BY [ID] DESC", this.Connection);
			cmd.Parameters.AddWithValue("@Kind", (int)Kind);
			object res = cmd.ExecuteScalar();
			if (res != DBNull.Value) int.TryParse((string)res, out DocNo);
			DocNo++;
			return DocNo;
		}

		public override bool DocsLoad(ClassDoc.enumKind Kind, BindingList<ClassDoc> Docs) {
			// The list is cleared before the connection check, so a closed connection returns
			// false with Docs empty.
			Docs.Clear();
			if (this.Connection.State != ConnectionState.Open) return false;

			string sql = "SELECT d.*, Curr.ID AS cid, Curr.Name AS c_name,";
			// The join depends on Kind. Input documents join Providers for a name; every other
			// kind joins Vehicle and Person instead. The row mapping below reads only the columns
			// of the branch taken here, so the two must change together.
			if (Kind == ClassDoc.enumKind.Input) sql += " Providers.Name AS p_name FROM Doc AS d LEFT JOIN Providers ON (d.Provider = Providers.ID)";
			else sql += " Vehicle.Name AS v_name, Vehicle.Parent AS v_parent, Person.FIO AS p_fio, Person.Position AS p_pos FROM Doc AS d LEFT JOIN Vehicle ON (d.Vehicle = Vehicle.ID) LEFT JOIN Person ON (d.PersonID = Person.ID)";
			// Curr is joined for both branches. Documents come newest Data first.
			sql += " LEFT JOIN Curr ON (d.CurrID = Curr.ID) WHERE [Kind] = @Kind ORDER BY [Data] DESC";

			SqlCommand cmd = new SqlCommand(sql, this.Connection);
			cmd.Parameters.AddWithValue("@Kind", (int)Kind);
			this.Adapter.SelectCommand = cmd;
			DataSet ds = new DataSet();
			this.Adapter.Fill(ds);

			foreach (DataRow dr in ds.Tables[0].Rows) {
				ClassDoc obj = new ClassDoc();
				obj.ID = (int)dr["ID"];
				// Kind is unboxed straight into the enum. ID, Kind, Data and DocN must be
				// non-NULL.
				obj.Kind = (ClassDoc.enumKind)dr["Kind"];
				obj.Data = (DateTime)dr["Data"];
				obj.DocN = (string)dr["DocN"];

				if (Kind == ClassDoc.enumKind.Input) {
					if (!dr.IsNull("Provider")) obj.Provider = (int)dr["Provider"];
					if (!dr.IsNull("p_name")) obj.ProviderName = (string)dr["p_name"];
				}
				else {
					if (!dr.IsNull("Vehicle")) obj.Vehicle.ID = (int)dr["Vehicle"];
					if (!dr.IsNull("v_name")) obj.Vehicle.Name = (string)dr["v_name"];
					if (!dr.IsNull("v_parent")) obj.Vehicle.Parent = (int)dr["v_parent"];		
					if (!dr.IsNull("p_fio")) obj.Person.FIO = (string)dr["p_fio"];
					if (!dr.IsNull("p_pos")) obj.Person.Position = (string)dr["p_pos"];
				}

				if (!dr.IsNull("cid")) obj.Curr.ID = (int)dr["cid"];
				if (!dr.IsNull("c_name")) obj.Curr.Name = (string)dr["c_name"];
				if (!dr.IsNull("Note")) obj.Note = (string)dr["Note"];
		
				Docs.Add(obj);
			}

			return true;
		}

		public override bool DocsDel() {
			// Deletes all records and then all documents in one transaction. Records go first, so
			// no record is left pointing at a removed document. Stock rows are not touched.
			this.Transaction = this.Connection.BeginTransaction();

			// An empty filter makes RecsDel delete every record. RecsDel picks up
			// this.Transaction, so on failure that deletion rolls back with the rest.
			ClassFilterRec Filter = new ClassFilterRec();
			if (!this.RecsDel(Filter)) {
				this.Transaction.Rollback();
				return false;
			}

			SqlCommand cmd = new SqlCommand("DELETE FROM Doc", this.Connection);
			cmd.Transaction = this.Transaction;

			try {
				cmd.ExecuteNonQuery();
			}
			catch (Exception e) {
				this.Transaction.Rollback();
				return false;
			}
			this.Transaction.Commit();

			return true;
		}

		public override bool DocAddFull(ClassDoc Doc, BindingList<ClassRec> Recs) {
			// Writes a document and its records, and moves stock for each record, all in one
			// transaction. Any failed step rolls back everything, including a newly inserted Doc
			// row.
			this.Transaction = this.Connection.BeginTransaction();

			int DocID = 0;
			// A Doc.ID of 0 means a new document, inserted here. A nonzero ID appends these
			// records to that existing document without changing its header. The new ID is not
			// written back to Doc.
			if (Doc.ID == 0) {
				DocID = this.DocAdd(Doc);
				if (DocID == 0) {
					this.Transaction.Rollback();
					return false;
				}
			}
			else DocID = Doc.ID;

			// For each record, the Rec row is written before stock changes, so a stock failure
			// undoes that record as well.
			for (int i = 0; i < Recs.Count; i++) {
				if (!this.RecAdd(DocID, Recs[i])) {
					this.Transaction.Rollback();
					return false;
				}

				bool Res = true;
				// Input adds Num at Price to the document's store, merging into an existing stock
				// row for the same store and component. Output takes Num from the stock row named
				// by the record's Comp.StockID and fails if that row holds fewer. Any other Kind
				// records the line without moving stock. Example: an Output of 3 from a row
				// holding 5 leaves 2; an Output of 6 rolls back the whole document.
				switch (Doc.Kind) {
					case ClassDoc.enumKind.Input:
						Res = this.StockAdd(Doc.Store.ID, Recs[i].Comp.ID, Recs[i].Num, Recs[i].Price);
						break;
					case ClassDoc.enumKind.Output:
						Res = this.StockSub(Recs[i].Comp.StockID, Recs[i].Num);
						break;
				}

				if (!Res) {
					this.Transaction.Rollback();
					return false;
				}
			}
			
			this.Transaction.Commit();

			return true;
		}

		private int DocAdd(ClassDoc Doc) {
			// Runs inside DocAddFull's transaction. Only one of Provider and Vehicle is stored,
			// chosen by Kind, and the other is written as NULL. Zero IDs for provider, vehicle,
			// currency and person become NULL.
			SqlCommand cmd = new SqlCommand("INSERT INTO Doc ([Kind], [Data], [DocN], [Provider], [Vehicle], [CurrID], [Note], [PersonID]) VALUES (@Kind, @Data, @DocN, @Provider, @Vehicle, @CurrID, @Note, @PersonID)", this.Connection);
			cmd.Transaction = this.Transaction;

			cmd.Parameters.AddWithValue("@Kind", Doc.Kind);
			cmd.Parameters.AddWithValue("@Data", Doc.Data);
			cmd.Parameters.AddWithValue("@DocN", Doc.DocN);
			if (Doc.Kind == ClassDoc.enumKind.Input) {
				if (Doc.Provider != 0) cmd.Parameters.AddWithValue("@Provider", Doc.Provider);
				else cmd.Parameters.AddWithValue("@Provider", DBNull.Value);
				cmd.Parameters.AddWithValue("@Vehicle", DBNull.Value);
			}
			else {
				cmd.Parameters.AddWithValue("@Provider", DBNull.Value);
				if (Doc.Vehicle.ID != 0) cmd.Parameters.AddWithValue("@Vehicle", Doc.Vehicle.ID);
				else cmd.Parameters.AddWithValue("@Vehicle", DBNull.Value);
			}
			if (Doc.Curr.ID != 0) cmd.Parameters.AddWithValue("@CurrID", Doc.Curr.ID);
			else cmd.Parameters.AddWithValue("@CurrID", DBNull.Value);
			cmd.Parameters.AddWithValue("@Note", Doc.Note);

			if (Doc.Person.ID != 0) cmd.Parameters.AddWithValue("@PersonID", Doc.Person.ID);
			else cmd.Parameters.AddWithValue("@PersonID", DBNull.Value);

			try {
				cmd.ExecuteNonQuery();
			}
			catch (Exception e) {
				return 0;
			}

			// The identity query reuses the command, and with it the transaction, so it sees the
			// Doc row just inserted.
			cmd.CommandText = "SELECT @@IDENTITY";
			object res = cmd.ExecuteScalar();
			if (res == DBNull.Value) return 0;
			return Convert.ToInt32(res);
		}

		public override bool DocEdit(ClassDoc Doc) {
			// Builds the UPDATE from Kind: Input documents get Provider updated, all others get
			// Vehicle. Kind and PersonID are not in the statement, so this method leaves them as
			// stored.
			string sql = "UPDATE Doc SET [Data] = @Data, [DocN] = @DocN";
			if (Doc.Kind == ClassDoc.enumKind.Input) sql += ", [Provider] = @Provider";
			else sql += ", [Vehicle] = @Vehicle";
			sql += " , [CurrID] = @CurrID, [Note] = @Note";
			sql += " WHERE [ID] = @ID";
			SqlCommand cmd = new SqlCommand(sql, this.Connection);
			cmd.Transaction = this.Transaction;
		
			cmd.Parameters.AddWithValue("@Data", Doc.Data);
			cmd.Parameters.AddWithValue("@DocN", Doc.DocN);
			if (Doc.Kind == ClassDoc.enumKind.Input) {
				if (Doc.Provider != 0) cmd.Parameters.AddWithValue("@Provider", Doc.Provider);
				else cmd.Parameters.AddWithValue("@Provider", DBNull.Value);
			}
			else {
				if (Doc.Vehicle.ID != 0) cmd.Parameters.AddWithValue("@Vehicle", Doc.Vehicle.ID);
				else cmd.Parameters.AddWithValue("@Vehicle", DBNull.Value);
			}
			if (Doc.Curr.ID != 0) cmd.Parameters.AddWithValue("@CurrID", Doc.Curr.ID);
			else cmd.Parameters.AddWithValue("@CurrID", DBNull.Value);
			cmd.Parameters.AddWithValue("@Note", Doc.Note);
			cmd.Parameters.AddWithValue("@ID", Doc.ID);

			try {
				cmd.ExecuteNonQuery();
			}
			catch (Exception e) {
				return false;
			}

			return true;
		}
		
		public override bool DocDel(int DocID) {
			// Deletes one document's records, then the document, in one transaction. Stock
			// quantities changed when the document was added stay as they are.
			this.Transaction = this.Connection.BeginTransaction();

			ClassFilterRec Filter = new ClassFilterRec();
			Filter.DocID = DocID;
			if (!this.RecsDel(Filter)) {
				this.Transaction.Rollback();
				return false;
			}

			SqlCommand cmd = new SqlCommand("DELETE FROM Doc WHERE [ID] = @ID", this.Connection);
			cmd.Transaction = this.Transaction;
			cmd.Parameters.AddWithValue("@ID", DocID);

			try {
				cmd.ExecuteNonQuery();
			}
			catch (Exception e) {
				this.Transaction.Rollback();
				return false;
			}
			this.Transaction.Commit();

			return true;
		}

		#endregion
		#region [Rec]

		public override bool RecsLoad(int DocID, List<ClassRec> Recs) {
			// SN numbers the records 1, 2, 3 and so on by their position in Rec.ID order, not by
			// their stored IDs.
			Recs.Clear();

			if (this.Connection.State != ConnectionState.Open) return false;

			// Each record's component is resolved through LEFT JOINs to its name, part number,
			// vendor code, manufacturer and unit. c_name is cast without a NULL check, so a record
			// whose component row no longer exists makes the load throw.
			SqlCommand cmd = new SqlCommand("SELECT Rec.*, Component.Name AS c_name, Component.PartNumber, Component.VendorCode, Manufact.Name AS m_name, Unit.ID AS uid, Unit.Symbol AS u_sym, Store.Name AS s_name, Defects.Name AS d_name FROM Rec LEFT JOIN Store ON (Rec.Store = Store.ID) LEFT JOIN Defects ON (Rec.DefectID = Defects.ID) LEFT JOIN Component ON (Rec.Comp = Component.ID) LEFT JOIN Manufact ON (Component.Manufact = Manufact.ID) LEFT JOIN Unit ON (Component.Unit = Unit.ID) WHERE [Doc] = @Doc ORDER BY Rec.ID", this.Connection);
			cmd.Parameters.AddWithValue("@Doc", DocID);
			this.Adapter.SelectCommand = cmd;
			DataSet ds = new DataSet();
			this.Adapter.Fill(ds);

			int n = 0;
			foreach (DataRow dr in ds.Tables[0].Rows) {
				n++;
				ClassRec obj = new ClassRec();
				obj.SN = n;
				obj.Comp.Name = (string)dr["c_name"];
				if (!dr.IsNull("PartNumber")) obj.Comp.PartNumber = (string)dr["PartNumber"];
				if (!dr.IsNull("uid")) obj.Comp.Unit.ID = (int)dr["uid"];
				if (!dr.IsNull("u_sym")) obj.Comp.Unit.Symbol = (string)dr["u_sym"];
				if (!dr.IsNull("VendorCode")) obj.Comp.VendorCode = (string)dr["VendorCode"];
				if (!dr.IsNull("m_name")) obj.Comp.ManufactName = (string)dr["m_name"];
				obj.Num = (int)dr["Num"];
				obj.Price = Convert.ToSingle(dr["Price"]);
				// This is the store saved on the record itself (Rec.Store), placed on
				// obj.Comp.Store.
				if (!dr.IsNull("Store")) obj.Comp.Store.ID = (int)dr["Store"];
				if (!dr.IsNull("s_name")) obj.Comp.Store.Name = (string)dr["s_name"];
				if (!dr.IsNull("d_name")) obj.Defect.Name = (string)dr["d_name"];
				if (!dr.IsNull("Action")) obj.Action = (int)dr["Action"];
				Recs.Add(obj);
			}

			return true;
		}

		public override bool RecsLoadByProviders(DateTime dtBegin, DateTime dtEnd, List<ClassRec> Recs) {
			Recs.Clear();

			if (this.Connection.State != ConnectionState.Open) return false;

			// Aggregates documents of Kind 1 per provider name within the date range. X counts
			// records, Y sums quantities, and Z sums quantity times price. Documents without a
			// provider form one group under a NULL name. Example: one provider with records 3 at
			// 2.5 and 4 at 1.0 gives X 2, Y 7, Z 11.5.
			SqlCommand cmd = new SqlCommand("SELECT COUNT(Rec.Comp) AS X, SUM(Rec.Num) AS Y, SUM(Rec.Num * Rec.Price) AS Z, Providers.Name FROM Rec LEFT JOIN Doc ON (Rec.Doc = Doc.ID) LEFT JOIN Providers ON (Doc.Provider = Providers.ID) WHERE Doc.Kind = 1 AND Doc.Data >= @Begin AND Doc.Data <= @End GROUP BY Providers.Name ORDER BY Providers.Name", this.Connection);
			// Both bounds are cut to midnight. If Data carries a time part, a document later than
			// midnight on the end day falls outside the range, while any time on the begin day
			// qualifies.
			cmd.Parameters.AddWithValue("@Begin", dtBegin.Date);
			cmd.Parameters.AddWithValue("@End", dtEnd.Date);
			this.Adapter.SelectCommand = cmd;
			DataSet ds = new DataSet();
			this.Adapter.Fill(ds);

			int n = 0;
			foreach (DataRow dr in ds.Tables[0].Rows) {
				n++;
				ClassRec obj = new ClassRec();
				// SN, Num and Price carry the three totals here rather than a position, a quantity
				// and a unit price. ProviderName goes on obj.Doc.
				obj.SN = (int)dr["X"];
				if (!dr.IsNull("Name")) obj.Doc.ProviderName = (string)dr["Name"];
				obj.Num = Convert.ToInt32(dr["Y"]);
				obj.Price = Convert.ToSingle(dr["Z"]);

				Recs.Add(obj);
			}

			return true;
		}

		public override bool RecsLoadByProvider(int ProviderID, DateTime dtBegin, DateTime dtEnd, List<ClassRec> Recs) {
			Recs.Clear();

			if (this.Connection.State != ConnectionState.Open) return false;

			// Lists each Kind 1 record from one provider within the range, ordered by component
			// name and then insertion order, numbered in SN.
			SqlCommand cmd = new SqlCommand("SELECT Rec.*, Component.Name, Unit.ID AS uid, Unit.Symbol FROM Rec LEFT JOIN Doc ON (Rec.Doc = Doc.ID) LEFT JOIN Component ON (Rec.Comp = Component.ID) LEFT JOIN Unit ON (Component.Unit = Unit.ID) WHERE Doc.Kind = 1 AND Doc.Provider = @ProviderID AND Doc.Data >= @Begin AND Doc.Data <= @End ORDER BY Component.Name, Rec.ID", this.Connection);

			cmd.Parameters.AddWithValue("@ProviderID", ProviderID);
			cmd.Parameters.AddWithValue("@Begin", dtBegin.Date);
			cmd.Parameters.AddWithValue("@End", dtEnd.Date);
			this.Adapter.SelectCommand = cmd;
			DataSet ds = new DataSet();
			this.Adapter.Fill(ds);

			int n = 0;
			foreach (DataRow dr in ds.Tables[0].Rows) {
				n++;
				ClassRec obj = new ClassRec();
				obj.SN = n;
				obj.Comp.Name = (string)dr["Name"];
				obj.Num = (int)dr["Num"];
				obj.Price = Convert.ToSingle(dr["Price"]);
				if (!dr.IsNull("uid")) obj.Comp.Unit.ID = (int)dr["uid"];
				if (!dr.IsNull("Symbol")) obj.Comp.Unit.Symbol = (string)dr["Symbol"];
				Recs.Add(obj);
			}

			return true;
		}

		public override bool RecsLoadByComponents(DateTime dtBegin, DateTime dtEnd, List<ClassRec> Recs) {
			Recs.Clear();

			if (this.Connection.State != ConnectionState.Open) return false;

			// Returns every record of any Kind within the range and carries the document's Kind on
			// obj.Doc, so the caller can separate the records by Kind.
			SqlCommand cmd = new SqlCommand("SELECT Rec.*, Doc.Kind, Component.Name, Unit.ID AS uid, Unit.Symbol FROM Rec LEFT JOIN Doc ON (Rec.Doc = Doc.ID) LEFT JOIN Component ON (Rec.Comp = Component.ID) LEFT JOIN Unit ON (Component.Unit = Unit.ID) WHERE Doc.Data >= @Begin AND Doc.Data <= @End ORDER BY Component.Name", this.Connection);
			cmd.Parameters.AddWithValue("@Begin", dtBegin.Date);
			cmd.Parameters.AddWithValue("@End", dtEnd.Date);
			this.Adapter.SelectCommand = cmd;
			DataSet ds = new DataSet();
			this.Adapter.Fill(ds);

			int n = 0;
			foreach (DataRow dr in ds.Tables[0].Rows) {
				n++;
				ClassRec obj = new ClassRec();
				obj.SN = n;
				obj.Comp.Name = (string)dr["Name"];
				if (!dr.IsNull("uid")) obj.Comp.Unit.ID = (int)dr["uid"];
				if (!dr.IsNull("Symbol")) obj.Comp.Unit.Symbol = (string)dr["Symbol"];
				obj.Doc.Kind = (ClassDoc.enumKind)dr["Kind"];
				obj.Num = (int)dr["Num"];
				obj.Price = Convert.ToSingle(dr["Price"]);
				Recs.Add(obj);
			}

			return true;
		}

		public override bool RecsLoadByComponent(ClassFilterRec Filter, List<ClassRec> Recs) {
			Recs.Clear();

			if (this.Connection.State != ConnectionState.Open) return false;
			// History of Kind 1 records for one component, oldest document first. The period test
			// is added only when Filter.IsPeriod is set; otherwise all dates qualify.
			string sql = "SELECT Rec.*, Doc.Data, Providers.Name, Unit.ID AS uid, Unit.Symbol FROM Rec LEFT JOIN Doc ON (Rec.Doc = Doc.ID) LEFT JOIN Component ON (Rec.Comp = Component.ID) LEFT JOIN Providers ON (Doc.Provider = Providers.ID) LEFT JOIN Unit ON (Component.Unit = Unit.ID) WHERE Doc.Kind = 1 AND Rec.Comp = @ComponentID";
			if (Filter.IsPeriod) sql += " AND Doc.Data >= @Begin AND Doc.Data <= @End";
			sql += " ORDER BY Doc.Data, Providers.Name";

			SqlCommand cmd = new SqlCommand(sql, this.Connection);
			cmd.Parameters.AddWithValue("@ComponentID", Filter.CompID);
			if (Filter.IsPeriod) {
				cmd.Parameters.AddWithValue("@Begin", Filter.DTBegin.Date);
				cmd.Parameters.AddWithValue("@End", Filter.DTEnd.Date);
			}

			this.Adapter.SelectCommand = cmd;
			DataSet ds = new DataSet();
			this.Adapter.Fill(ds);

			int n = 0;
			foreach (DataRow dr in ds.Tables[0].Rows) {
				n++;
				ClassRec obj = new ClassRec();
				obj.SN = n;
				obj.Doc.Data = (DateTime)dr["Data"];
				if (!dr.IsNull("Name")) obj.Doc.ProviderName = (string)dr["Name"];
				obj.Num = (int)dr["Num"];
				obj.Price = Convert.ToSingle(dr["Price"]);
				if (!dr.IsNull("uid")) obj.Comp.Unit.ID = (int)dr["uid"];
				if (!dr.IsNull("Symbol")) obj.Comp.Unit.Symbol = (string)dr["Symbol"];
				Recs.Add(obj);
			}

			return true;
		}

		public override bool RecsLoadByVehicles(DateTime dtBegin, DateTime dtEnd, List<ClassRec> Recs) {
			Recs.Clear();

			if (this.Connection.State != ConnectionState.Open) return false;

			// Totals of Kind 2 records per vehicle within the range: X is the summed quantity and
			// Y the summed quantity times price. Documents with no vehicle form one group whose
			// ID, Parent and Name come back NULL and stay unset.
			SqlCommand cmd = new SqlCommand("SELECT SUM(Rec.Num) AS X, SUM(Rec.Num * Rec.Price) AS Y, Vehicle.ID, Vehicle.Parent, Vehicle.Name FROM Rec LEFT JOIN Doc ON (Rec.Doc = Doc.ID) LEFT JOIN Vehicle ON (Doc.Vehicle = Vehicle.ID) WHERE Doc.Kind = 2 AND Doc.Data >= @Begin AND Doc.Data <= @End GROUP BY Vehicle.ID, Vehicle.Parent, Vehicle.Name ORDER BY Vehicle.Name", this.Connection);
			cmd.Parameters.AddWithValue("@Begin", dtBegin.Date);
			cmd.Parameters.AddWithValue("@End", dtEnd.Date);
			this.Adapter.SelectCommand = cmd;

			DataSet ds = new DataSet();
			this.Adapter.Fill(ds);

			int n = 0;
			foreach (DataRow dr in ds.Tables[0].Rows) {
				n++;
				ClassRec obj = new ClassRec();
				obj.SN = n;
				if (!dr.IsNull("ID")) obj.Doc.Vehicle.ID = (int)dr["ID"];
				if (!dr.IsNull("Parent")) obj.Doc.Vehicle.Parent = (int)dr["Parent"];
				if (!dr.IsNull("Name")) obj.Doc.Vehicle.Name = (string)dr["Name"];
				obj.Num = Convert.ToInt32(dr["X"]);
				// Num carries the total quantity and Price the total value, not a unit price.
				obj.Price = Convert.ToSingle(dr["Y"]);
				Recs.Add(obj);
			}

			return true;
		}

		public override bool RecsLoadByCompVeh(DateTime dtBegin, DateTime dtEnd, int CompID, List<ClassRecPrim> Recs) {
			Recs.Clear();

			if (this.Connection.State != ConnectionState.Open) return false;

			// Totals of Kind 2 records per component and vehicle. A CompID of 0 or less drops the
			// component filter, so every component is reported. The condition and its parameter
			// sit under the same test, so they stay in step.
			string sql = "SELECT SUM(Rec.Num) AS X, SUM(Rec.Num * Rec.Price) AS Y, Component.Name AS c_name, Unit.Symbol, Vehicle.ID AS vid, Vehicle.Parent, Vehicle.Name AS v_name FROM Rec LEFT JOIN Doc ON (Rec.Doc = Doc.ID) LEFT JOIN Component ON (Rec.Comp = Component.ID) LEFT JOIN Vehicle ON (Doc.Vehicle = Vehicle.ID) LEFT JOIN Unit ON (Component.Unit = Unit.ID) WHERE Doc.Kind = 2 AND Doc.Data >= @Begin AND Doc.Data <= @End";
			if (CompID > 0) sql += " AND Rec.Comp = @CompID";
			sql += " GROUP BY Component.Name, Unit.Symbol, Vehicle.ID, Vehicle.Parent, Vehicle.Name ORDER BY Component.Name, Vehicle.Name";
			SqlCommand cmd = new SqlCommand(sql, this.Connection);
			cmd.Parameters.AddWithValue("@Begin", dtBegin.Date);
			cmd.Parameters.AddWithValue("@End", dtEnd.Date);
			if (CompID > 0) cmd.Parameters.AddWithValue("@CompID", CompID);
			this.Adapter.SelectCommand = cmd;

			DataSet ds = new DataSet();
			this.Adapter.Fill(ds);

			foreach (DataRow dr in ds.Tables[0].Rows) {
				ClassRecPrim obj = new ClassRecPrim();
				// c_name is cast without a NULL check. Count and Summa receive the X and Y totals.
				obj.CompName = (string)dr["c_name"];
				if (!dr.IsNull("Symbol")) obj.UnitName = (string)dr["Symbol"];
				if (!dr.IsNull("vid")) obj.Vehicle.ID = (int)dr["vid"];
				if (!dr.IsNull("Parent")) obj.Vehicle.Parent = (int)dr["Parent"];
				if (!dr.IsNull("v_name")) obj.Vehicle.Name = (string)dr["v_name"];
				obj.Count = Convert.ToInt32(dr["X"]);
				obj.Summa = Convert.ToSingle(dr["Y"]);
				Recs.Add(obj);
			}

			return true;
		}

		public override bool RecsLoadByVehicle(DateTime dtBegin, DateTime dtEnd, int VehicleID, List<ClassRec> Recs) {
			Recs.Clear();

			if (this.Connection.State != ConnectionState.Open) return false;

			// Seeds the ID list with the vehicle itself and adds all its descendants, so documents
			// for any vehicle in the subtree qualify. Example: vehicle 4 with children 6 and 7
			// gives "4,6,7" and the clause Doc.Vehicle IN (4,6,7).
			string Subset = VehicleID.ToString();
			this.VehicleSubset(VehicleID, ref Subset);

			// Rows are ordered by vehicle name, then document date, then component name.
			SqlCommand cmd = new SqlCommand("SELECT Rec.*, Doc.Data, Doc.Vehicle, Component.Name AS c_name, Component.PartNumber, Manufact.Name AS m_name, Vehicle.Name AS v_name, Vehicle.Parent FROM Rec LEFT JOIN Doc ON (Rec.Doc = Doc.ID) LEFT JOIN Component ON (Rec.Comp = Component.ID) LEFT JOIN Manufact ON (Component.Manufact = Manufact.ID) LEFT JOIN Vehicle ON (Doc.Vehicle = Vehicle.ID) WHERE Doc.Kind = 2 AND Doc.Data >= @Begin AND Doc.Data <= @End AND Doc.Vehicle IN (" + Subset + ") ORDER BY Vehicle.Name, Doc.Data, Component.Name", this.Connection);
			cmd.Parameters.AddWithValue("@Begin", dtBegin.Date);
			cmd.Parameters.AddWithValue("@End", dtEnd.Date);
			this.Adapter.SelectCommand = cmd;
			DataSet ds = new DataSet();
			this.Adapter.Fill(ds);

			int n = 0;
			foreach (DataRow dr in ds.Tables[0].Rows) {
				n++;
				ClassRec obj = new ClassRec();
				obj.SN = n;
				obj.Doc.Data = (DateTime)dr["Data"];
				if (!dr.IsNull("c_name")) obj.Comp.Name = (string)dr["c_name"];
				if (!dr.IsNull("PartNumber")) obj.Comp.PartNumber = (string)dr["PartNumber"];
				if (!dr.IsNull("m_name")) obj.Comp.ManufactName = (string)dr["m_name"];
				obj.Num = (int)dr["Num"];
				obj.Price = Convert.ToSingle(dr["Price"]);
				if (!dr.IsNull("Vehicle")) obj.Vehicle.ID = (int)dr["Vehicle"];
				if (!dr.IsNull("v_name")) obj.Vehicle.Name = (string)dr["v_name"];
				if (!dr.IsNull("Parent")) obj.Vehicle.Parent = (int)dr["Parent"];
				Recs.Add(obj);
			}

			return true;
		}

		public override bool RecsDel(ClassFilterRec Filter) {
			// With neither DocID nor CompID set, every record is deleted, which DocsDel relies on.
			// DocID limits the delete to one document, as DocDel uses, and CompID limits it to one
			// component.
			string sql = "DELETE FROM Rec";
			if (Filter.DocID != 0) sql += " WHERE [Doc] = @Doc";
			if (Filter.CompID != 0) sql += " WHERE [Comp] = @Comp";

			SqlCommand cmd = new SqlCommand(sql, this.Connection);
			// Uses the stored transaction so that DocsDel and DocDel can roll this delete back
			// together with the Doc deletion.
			cmd.Transaction = this.Transaction;
			if (Filter.DocID != 0) cmd.Parameters.AddWithValue("@Doc", Filter.DocID);
			if (Filter.CompID != 0) cmd.Parameters.AddWithValue("@Comp", Filter.CompID);

			try {
				cmd.ExecuteNonQuery();
			}
			catch (Exception e) {
				return false;
			}

			return true;
		}

		public override bool RecLastLoad(int ComponentID, int ProviderID, ClassRec obj) {
			if (this.Connection.State != ConnectionState.Open) return false;

			// Finds the newest Kind 1 record (highest Rec.ID) for the component, optionally only
			// from one provider, and copies its price and provider name into obj. Returns false
			// when there is none, leaving obj unchanged.
			string sql = "SELECT Rec.*, Doc.Data, Providers.Name FROM Rec LEFT JOIN Doc ON (Rec.Doc = Doc.ID) LEFT JOIN Providers ON (Doc.Provider = Providers.ID) WHERE [Comp] = @Comp AND Doc.Kind = 1";
			if (ProviderID != 0) sql += " AND Providers.ID = @Provider";
			sql += " ORDER BY Rec.ID DESC";

			SqlCommand cmd = new SqlCommand(sql, this.Connection);
			cmd.Parameters.AddWithValue("@Comp", ComponentID);
			if (ProviderID != 0) cmd.Parameters.AddWithValue("@Provider", ProviderID);
			this.Adapter.SelectCommand = cmd;
			DataSet ds = new DataSet();
			this.Adapter.Fill(ds);

			if (ds.Tables[0].Rows.Count == 0) { return false; }

			DataRow dr = ds.Tables[0].Rows[0];
			obj.Price = Convert.ToSingle(dr["Price"]);
			if (!dr.IsNull("Name")) obj.Comp.ProviderName = (string)dr["Name"];
			return true;
		}

		private bool RecAdd(int DocID, ClassRec Rec) {
			// Runs inside DocAddFull's transaction. A store ID of 0 and a null or zero-ID defect
			// are written as NULL.
			SqlCommand cmd = new SqlCommand("INSERT INTO Rec ([Doc], [Comp], [Num], [Price], [Store], [DefectID], [Action]) VALUES (@Doc, @Comp, @Num, @Price, @Store, @DefectID, @Action)", this.Connection);
			cmd.Transaction = this.Transaction;

			cmd.Parameters.AddWithValue("@Doc", DocID);
			cmd.Parameters.AddWithValue("@Comp", Rec.Comp.ID);
			cmd.Parameters.AddWithValue("@Num", Rec.Num);
			cmd.Parameters.AddWithValue("@Price", Rec.Price);
			if (Rec.Comp.Store.ID != 0) cmd.Parameters.AddWithValue("@Store", Rec.Comp.Store.ID);
			else cmd.Parameters.AddWithValue("@Store", DBNull.Value);
			if (Rec.Defect != null) {
				if (Rec.Defect.ID != 0) cmd.Parameters.AddWithValue("@DefectID", Rec.Defect.ID);
				else  cmd.Parameters.AddWithValue("@DefectID", DBNull.Value);
			} else cmd.Parameters.AddWithValue("@DefectID", DBNull.Value);
			cmd.Parameters.AddWithValue("@Action", Rec.Action);

			try {
				cmd.ExecuteNonQuery();
			}
			catch (Exception e) {
				return false;
			}

			return true;
		}
		#endregion
		#region [Stock]

		public override int StockComps() {
			// Returns one row per distinct component in Stock, so the row count is the number of
			// different components held, however many stores hold each.
			SqlCommand cmd = new SqlCommand("SELECT COUNT (*) FROM Stock GROUP BY [Comp]", this.Connection);
			this.Adapter.SelectCommand = cmd;
			DataSet ds = new DataSet();
			this.Adapter.Fill(ds);
			return ds.Tables[0].Rows.Count;
		}

		public override int StockCount() {
			int Count = 0;

			// SUM over no rows gives a single NULL, which is reported as 0.
			SqlCommand cmd = new SqlCommand("SELECT SUM ([Num]) FROM Stock", this.Connection);
			object res = cmd.ExecuteScalar();
			if (res != DBNull.Value) Count = Convert.ToInt32(res);
			return Count;
		}

		public override int StockCount(int StoreID) {
			int Count = 0;
			SqlCommand cmd = new SqlCommand("SELECT SUM ([Num]) FROM Stock WHERE [Store] = @Store", this.Connection);
			cmd.Parameters.AddWithValue("@Store", StoreID);
			object res = cmd.ExecuteScalar();
			if (res != DBNull.Value) Count = Convert.ToInt32(res);
			return Count;
		}

		public override int StockSumma() {
			int sum = 0;

			// The total value goes through Convert.ToInt32, which rounds to the nearest integer
			// and sends halves to the even neighbour: 10.5 becomes 10 and 11.5 becomes 12. An
			// empty Stock table gives 0.
			SqlCommand cmd = new SqlCommand("SELECT SUM ([Num] * [Price]) FROM Stock", this.Connection);
			object res = cmd.ExecuteScalar();
			if (res != DBNull.Value) sum = Convert.ToInt32(res);
			return sum;
		}

		public override bool StocksLoadByFilter(ClassFilter Filter, BindingList<ClassComponentEx> Stocks) {
			if (this.Connection.State != ConnectionState.Open) return false;

			// Only stock rows with Num above 0 are returned, and each becomes one entry, so a
			// component held in two stores appears twice. Stock is joined to Store, Component,
			// Manufact, Unit and Groups so the optional conditions below can test any of them.
			string sql = "SELECT Stock.*, Component.ID AS cid, Component.Name AS c_name, Component.Store AS c_store, Component.PriceMethod, Component.PriceValue, Component.PartNumber, Component.Unit, Component.VendorCode, Component.Photo, Manufact.Name AS m_name, Unit.Symbol, Store.ID AS sid, Store.Name AS s_name FROM Stock LEFT JOIN Store ON (Stock.Store = Store.ID) LEFT JOIN Component ON (Stock.Comp = Component.ID) LEFT JOIN Manufact ON (Component.Manufact = Manufact.ID) LEFT JOIN Unit ON (Component.Unit = Unit.ID) LEFT JOIN Groups ON (Component.[Group] = Groups.ID) WHERE [Num] > 0";
			if (Filter.IsName) sql += " AND Component.Name LIKE '%' + @CompName + '%'";
			if (Filter.IsComp) sql += " AND Component.ID = " + Filter.CompID.ToString();
			if (Filter.IsNumber) sql += " AND Component.PartNumber LIKE '%' + @PartNumber + '%'";
			// With GroupSubset set, a group expands to itself plus all its subgroups, and a
			// GroupID of 0 adds no group condition at all. Without GroupSubset, the exact GroupID
			// is required. Example: group 3 with subgroup 5 gives Groups.ID IN (3,5).
			if (Filter.IsGroup) {
				if (Filter.GroupSubset) {
					if (Filter.GroupID != 0) {
						string Subset = Filter.GroupID.ToString();
						this.GroupSubset(Filter.GroupID, ref Subset);
						sql += " AND Groups.ID IN (" + Subset + ")";
					}
				} else sql += " AND Groups.ID = " + Filter.GroupID.ToString();
			}
			// Same rule for stores, using StoreSubset and Stock.Store: a StoreID of 0 with
			// StoreSubset set means any store.
			if (Filter.IsStore) {
				if (Filter.StoreSubset) {
					if (Filter.StoreID != 0) {
						string Subset = Filter.StoreID.ToString();
						this.StoreSubset(Filter.StoreID, ref Subset);
						sql += " AND Stock.Store IN (" + Subset + ")";
					}
				} else sql += " AND Stock.Store = " + Filter.StoreID.ToString();
			}
			if (Filter.Manufact != null) sql += " AND Component.Manufact = " + Filter.Manufact.ID.ToString();
			if (Filter.IsNameOrVendorCode) sql += " AND (Component.Name LIKE '%' + @CompName + '%' OR [VendorCode] LIKE '%' + @CompName + '%')";
			switch (Filter.OrderBy) {
				case ClassFilter.enumOrder.Name:
					sql += " ORDER BY Component.Name";
					break;
				case ClassFilter.enumOrder.Number:
					sql += " ORDER BY [PartNumber]";
					break;
				case ClassFilter.enumOrder.Manufact:
					sql += " ORDER BY Manufact.Name";
					break;
			}

			SqlCommand cmd = new SqlCommand(sql, this.Connection);
			if (Filter.IsName || Filter.IsNameOrVendorCode) cmd.Parameters.AddWithValue("@CompName", Filter.CompName ?? "");
			// PartNumber is trimmed before matching, so Filter.PartNumber must not be null when
			// IsNumber is set.
			if (Filter.IsNumber) cmd.Parameters.AddWithValue("@PartNumber", Filter.PartNumber.Trim());
			this.Adapter.SelectCommand = cmd;
			DataSet ds = new DataSet();
			this.Adapter.Fill(ds);

			int n = 0;
			foreach (DataRow dr in ds.Tables[0].Rows) {
				n++;
				ClassComponentEx obj = new ClassComponentEx();
				obj.SN = n;
				// StockID identifies the stock row and ID the component; StockSub and StockMove
				// later act on StockID. PrioritySection comes from the component's own Store
				// column, while Store is the store this stock row sits in.
				obj.StockID = (int)dr["ID"];
				obj.ID = (int)dr["cid"];
				obj.Name = (string)dr["c_name"];
				if (!dr.IsNull("c_store")) obj.PrioritySection = (int)dr["c_store"];
				if (!dr.IsNull("PartNumber")) obj.PartNumber = (string)dr["PartNumber"];
				if (!dr.IsNull("m_name")) obj.ManufactName = (string)dr["m_name"];
				obj.Num = (int)dr["Num"];
				obj.Price = Convert.ToSingle(dr["Price"]);
				if (!dr.IsNull("PriceMethod")) obj.PriceMethod = (ClassComponent.ePriceMethod)dr["PriceMethod"];
				if (!dr.IsNull("PriceValue")) obj.PriceValue = Convert.ToSingle(dr["PriceValue"]);
				if (!dr.IsNull("sid")) obj.Store.ID = (int)dr["sid"];
				if (!dr.IsNull("s_name")) obj.Store.Name = (string)dr["s_name"];
				if (!dr.IsNull("Unit")) obj.Unit.ID = (int)dr["Unit"];
				if (!dr.IsNull("Symbol")) obj.Unit.Symbol = (string)dr["Symbol"];
				if (!dr.IsNull("VendorCode")) obj.VendorCode = (string)dr["VendorCode"];
				if (!dr.IsNull("Photo")) obj.olePhoto = (byte[])dr["Photo"];
				Stocks.Add(obj);
			}

			return true;
		}

		public override bool StocksLoadAllComps(BindingList<ClassComponentEx> Stocks) {
			if (this.Connection.State != ConnectionState.Open) return false;

			// The query is driven from Component with a LEFT JOIN to Stock, so every component is
			// listed: once per stock row it has, or once with no stock data when it has none. The
			// list is ordered by component name and numbered in SN.
			SqlCommand cmd = new SqlCommand("SELECT Component.*, Stock.ID AS sid, Stock.Num, Stock.Price, Manufact.Name AS m_name, Unit.Symbol, Store.ID AS s_id, Store.Name AS s_name FROM Component LEFT JOIN [Stock] ON (Component.ID = Stock.Comp) LEFT JOIN Manufact ON (Component.Manufact = Manufact.ID) LEFT JOIN Unit ON (Component.Unit = Unit.ID) LEFT JOIN Store ON (Stock.Store = Store.ID) ORDER BY Component.Name", this.Connection);
			this.Adapter.SelectCommand = cmd;
			DataSet ds = new DataSet();
			this.Adapter.Fill(ds);

			int n = 0;
			foreach (DataRow dr in ds.Tables[0].Rows) {
				n++;
				ClassComponentEx obj = new ClassComponentEx();
				obj.SN = n;
				// For a component without stock, StockID, Num, Price and Store stay at their
				// defaults.
				if (!dr.IsNull("sid")) obj.StockID = (int)dr["sid"];
				obj.ID = (int)dr["ID"];
				obj.Name = (string)dr["Name"];
				if (!dr.IsNull("Group")) obj.Group = (int)dr["Group"];
				if (!dr.IsNull("Store")) obj.PrioritySection = (int)dr["Store"];
				if (!dr.IsNull("m_name")) obj.ManufactName = (string)dr["m_name"];
				if (!dr.IsNull("Num")) obj.Num = (int)dr["Num"];
				if (!dr.IsNull("Price")) obj.Price = Convert.ToSingle(dr["Price"]);
				if (!dr.IsNull("PriceMethod")) obj.PriceMethod = (ClassComponent.ePriceMethod)dr["PriceMethod"];
				if (!dr.IsNull("PriceValue")) obj.PriceValue = Convert.ToSingle(dr["PriceValue"]);
				if (!dr.IsNull("s_id")) obj.Store.ID = (int)dr["s_id"];
				if (!dr.IsNull("s_name")) obj.Store.Name = (string)dr["s_name"];
				if (!dr.IsNull("PartNumber")) obj.PartNumber = (string)dr["PartNumber"];
				if (!dr.IsNull("VendorCode")) obj.VendorCode = (string)dr["VendorCode"];
				if (!dr.IsNull("Photo")) obj.olePhoto = (byte[])dr["Photo"];
				if (!dr.IsNull("MinQty")) obj.MinQty = (int)dr["MinQty"];
				if (!dr.IsNull("Unit")) obj.Unit.ID = (int)dr["Unit"];
				if (!dr.IsNull("Symbol")) obj.Unit.Symbol = (string)dr["Symbol"];
				Stocks.Add(obj);
			}

			return true;
		}

		public override bool StocksDel() {
			// Removes every stock row outside any transaction. Components and records are not
			// touched.
			SqlCommand cmd = new SqlCommand("DELETE FROM Stock", this.Connection);

			try {
				cmd.ExecuteNonQuery();
			}
			catch (Exception e) {
				return false;
			}

			return true;
		}

		/// <summary>
		/// Runs in the current transaction. On failure the caller rolls that transaction back.
		/// </summary>
		private bool StockInsert(int StoreID, int CompID, int Num, float Price) {
			// Adds a new stock row with the given quantity and unit price. StockAdd calls it only
			// when no row exists yet for that store and component.
			SqlCommand cmd = new SqlCommand("INSERT INTO Stock ([Store], [Comp], [Num], [Price]) VALUES (@Store, @Comp, @Num, @Price)", this.Connection);
			cmd.Transaction = this.Transaction;
			cmd.Parameters.AddWithValue("@Store", StoreID);
			cmd.Parameters.AddWithValue("@Comp", CompID);
			cmd.Parameters.AddWithValue("@Num", Num);
			cmd.Parameters.AddWithValue("@Price", Price);

			try {
				cmd.ExecuteNonQuery();
			}
			catch (Exception e) {
				return false;
			}

			return true;
		}

		private bool StockUpdate(int ID, bool Plus, int DeltaNum, float Price) {
			// Plus adds DeltaNum to the stored quantity; otherwise DeltaNum is subtracted. A Price
			// above 0 replaces the stored price outright, with no averaging, while 0 or less keeps
			// it; that is how StockSub issues stock without touching the price. Example: a row
			// with 6 at 2.0, updated with Plus, 4 and 2.5, becomes 10 at 2.5.
			string sql = "UPDATE Stock";
			if (Plus) sql += " SET [Num] = [Num] + @Num";
			else sql += " SET [Num] = [Num] - @Num";
			if (Price > 0) sql += ", [Price] = @Price";
			sql += " WHERE [ID] = @ID";

			SqlCommand cmd = new SqlCommand(sql, this.Connection);
			cmd.Transaction = this.Transaction;
			cmd.Parameters.AddWithValue("@Num", DeltaNum);
			if (Price > 0) cmd.Parameters.AddWithValue("@Price", Price);
			cmd.Parameters.AddWithValue("@ID", ID);

			try {
				cmd.ExecuteNonQuery();
			}
			catch (Exception e) {
				return false;
			}

			return true;
		}

		private bool StockDelete(int ID) {
			// Removes one stock row inside the current transaction. StockSub calls it when the
			// whole quantity is issued.
			SqlCommand cmd = new SqlCommand("DELETE FROM Stock WHERE [ID] = @ID", this.Connection);
			cmd.Transaction = this.Transaction;
			cmd.Parameters.AddWithValue("@ID", ID);

			try {
				cmd.ExecuteNonQuery();
			}
			catch (Exception e) {
				return false;
			}

			return true;
		}
		
		private bool StockAdd(int StoreID, int CompID, int Num, float Price) {
			// Looks for the stock row that holds this component in this store. The transaction
			// must be on the command, because Fill runs it on the connection while the transaction
			// is open.
			SqlCommand cmd = new SqlCommand("SELECT * FROM Stock WHERE [Store] = @Store AND [Comp] = @Comp", this.Connection);
			cmd.Transaction = this.Transaction;
			cmd.Parameters.AddWithValue("@Store", StoreID);
			cmd.Parameters.AddWithValue("@Comp", CompID);
			this.Adapter.SelectCommand = cmd;
			DataSet ds = new DataSet();
			this.Adapter.Fill(ds);

			bool Res = false;

			// If a row exists, the quantity is merged into it, keeping one row per store and
			// component; when several rows match, only the first is updated. Otherwise a new row
			// is inserted.
			if (ds.Tables[0].Rows.Count > 0) {
				int ID = (int)ds.Tables[0].Rows[0]["ID"];
				Res = this.StockUpdate(ID, true, Num, Price);
			}
			else Res = this.StockInsert(StoreID, CompID, Num, Price);

			if (!Res) return false;
			return true;
		}

		/// <summary>
		/// Stock on hand greater than SubNum is reduced and equal stock deletes the row. Smaller
		/// stock, or no row, fails. Example: 5 on hand, issue 3, leaves 2. Issue 5 and the row is
		/// removed; issue 6 and nothing changes.
		/// </summary>
		private bool StockSub(int StockID, int SubNum) {
			SqlCommand cmd = new SqlCommand("SELECT [Num] FROM Stock WHERE [ID] = @ID", this.Connection);
			cmd.Transaction = this.Transaction;
			cmd.Parameters.AddWithValue("@ID", StockID);
			object res = cmd.ExecuteScalar();

			// The null and DBNull tests come first so that Convert.ToInt32 is only applied to a
			// real quantity.
			if (res == null || res == DBNull.Value || Convert.ToInt32(res) < SubNum) return false;
			bool Result = false;
			// StockUpdate receives Price 0, so the remaining stock keeps its stored unit price.
			if (Convert.ToInt32(res) > SubNum) Result = this.StockUpdate(StockID, false, SubNum, 0);
			else Result = this.StockDelete(StockID);
			if (!Result) return false;

			return true;
		}

		public override bool StockMove(int newStoreID, ClassComponentEx obj, int Num) {
			// Moves Num units from the stock row obj.StockID to newStoreID in one transaction.
			// Subtracting first means a shortfall fails before anything is added. Example: 5 in
			// store 2, moved in full to store 4 which holds 1; the source row is deleted and store
			// 4 ends with 6.
			this.Transaction = this.Connection.BeginTransaction();
			
			if (!this.StockSub(obj.StockID, Num)) {
				this.Transaction.Rollback();
				return false;
			}

			// The target takes obj.Price. A price above 0 overwrites an existing target row's
			// price, and a new row is created at that price.
			if (!this.StockAdd(newStoreID, obj.ID, Num, obj.Price)) {
				this.Transaction.Rollback();
				return false;
			}

			this.Transaction.Commit();
			return true;
		}



		#endregion
	}
}
