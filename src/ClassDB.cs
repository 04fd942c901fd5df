/*
 * Wraps one Jet/OLEDB database for an inventory program: it opens the connection, upgrades the
 * schema step by step to the number in Version, caches the reference lists and the group, store
 * and vehicle trees, and runs the SQL for components, documents, their records and stock balances.
 * Update reads the cached _Info.Version, so InfoLoad has to run before it. All SELECTs go through
 * the single shared Adapter. The document and stock methods share the Transaction field, so the
 * private stock helpers work only inside a transaction begun by DocAddFull or StockMove. Most
 * writes report failure as false or 0, while the loads let database exceptions from Fill
 * propagate.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;
using System.Data.Common;
using System.Windows.Forms;

namespace Comp
{
	public class ClassDB
	{
		/// <summary>
		/// Highest schema version that Update brings a database to. The last block in Update runs
		/// Update12 whenever the stored version is below this constant, so raising it without
		/// adding a matching block would make Update12 run again on a version-12 database.
		/// </summary>
		public const int Version = 12;
		/// <summary>
		/// Open builds the connection string as prefix + configured database path + suffix +
		/// decrypted password, so the path lands right after Data Source and the password after the
		/// Jet database-password key.
		/// </summary>
		const string ConnectionStringPrefix = "Provider=Microsoft.Jet.OLEDB.4.0;" + "Data Source=";
		const string ConnectionStringSuffix = ";Jet OLEDB:Database Password=";

		/// <summary>
		/// The single connection that every command here runs on; each call to Open replaces it.
		/// </summary>
		private OleDbConnection Connection;
		/// <summary>
		/// Set by every method that begins a transaction and read by each helper that has to run
		/// inside one. OleDbCommand will not execute on a connection with a pending local
		/// transaction unless the command's Transaction is set, which is why the helpers copy this
		/// field onto their commands.
		/// </summary>
		private OleDbTransaction Transaction;
		/// <summary>
		/// Shared by every read: each one assigns its own SelectCommand just before Fill. The
		/// recursive tree loaders still work because Fill has copied all rows into that call's
		/// DataSet before the next call replaces the command.
		/// </summary>
		private OleDbDataAdapter Adapter;

		/// <summary>
		/// Cached copy of the single Info row. Because it is a struct held in a field, InfoLoad,
		/// LoginEdit and InfoEditCurr change it in place.
		/// </summary>
		protected structInfo _Info;
		/// <summary>
		/// These collections are created once in the constructor. The load methods Clear and refill
		/// the same instances rather than replacing them, so references obtained through the
		/// properties stay current after a reload.
		/// </summary>
		protected ClassUsers _Users;
		protected ClassList<ClassManufacturer> _Manufacturers;
		protected ClassList<ClassProvider> _Providers;
		protected ClassGroups _Groups;
		protected ClassVehicles _Vehicles;
		protected ClassStores _Stores;
		protected BindingList<ClassPerson> _Persons;
		protected BindingList<ClassDefect> _Defects;
		protected ClassList<ClassUnit> _Units;
		protected ClassList<ClassCurrency> _Currencies;

		/// <summary>
		/// Exposes the live connection through the provider-neutral base type; it is null until
		/// Open has run.
		/// </summary>
		public virtual DbConnection Conn { get { return Connection; } }
		/// <summary>
		/// structInfo is a value type, so callers get a copy. Assigning through the property, for
		/// example Info.Version = 5, does not compile. The cache changes only through InfoLoad,
		/// LoginEdit and InfoEditCurr.
		/// </summary>
		public structInfo Info	{ get { return _Info; } }
		public ClassUsers Users { get { return _Users; } }
		public ClassList<ClassManufacturer> Manufacturers { get { return _Manufacturers; } }
		public ClassList<ClassProvider> Providers { get { return _Providers; } }
		public ClassGroups Groups { get { return _Groups; } }
		public ClassVehicles Vehicles { get { return _Vehicles; } }
		public ClassStores Stores { get { return _Stores; } }
		public BindingList<ClassPerson> Persons { get { return _Persons; } }
		public BindingList<ClassDefect> Defects { get { return _Defects; } }
		public ClassList<ClassUnit> Units { get { return _Units; } }
		public ClassList<ClassCurrency> Currencies { get { return _Currencies; } }

		/// <summary>
		/// Finds the currency whose ID equals the cached Info.CurrID by a linear scan over the
		/// loaded list. When none matches, for instance while CurrID is still 0 on a database older
		/// than step 11, it falls back to the first currency in the list, which CurrenciesLoad
		/// orders by name.
		/// </summary>
		public ClassCurrency BaseCurrency
		{
			get
			{
				foreach (ClassCurrency obj in _Currencies)
				{
					if (obj.ID == _Info.CurrID)
					{
						return obj;
					}
				}
				return _Currencies[0];
			}
		}

		/// <summary>
		/// Builds the shared adapter and the empty collections but does not connect. Connection is
		/// still null here, so Open must run before any query or state check.
		/// </summary>
		public ClassDB()
		{
			Adapter = new OleDbDataAdapter();

			_Users = new ClassUsers();
			_Manufacturers = new ClassList<ClassManufacturer>();
			_Providers = new ClassList<ClassProvider>();
			_Groups = new ClassGroups();
			_Vehicles = new ClassVehicles();
			_Stores = new ClassStores();
			_Persons = new BindingList<ClassPerson>();
			_Defects = new BindingList<ClassDefect>();
			_Units = new ClassList<ClassUnit>();
			_Currencies = new ClassList<ClassCurrency>();
		}

		/// <summary>
		/// Decrypts the stored password with ClassCrypt and joins it with the configured path from
		/// FormMain.Conf. Any exception from Open is swallowed and reported as false. The new
		/// connection object stays assigned even then, so IsDBOpen afterwards reports false instead
		/// of failing on null.
		/// </summary>
		public virtual bool Open()
		{
			string pass = ClassCrypt.DecryptString(FormMain.Conf.PassDB);
			string connstr = ConnectionStringPrefix + FormMain.Conf.PathDB + ConnectionStringSuffix + pass;
			Connection = new OleDbConnection(connstr);
			try
			{
				Connection.Open();
			}
			catch
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Closes the connection but keeps the object, so IsDBOpen keeps working and a later Open
		/// can replace it.
		/// </summary>
		public virtual void Close()
		{
			Connection.Close();
		}

		public virtual bool IsDBOpen()
		{
			if (Connection.State == ConnectionState.Open) return true; else return false;
		}

		/// <summary>
		/// Refills every cache in a fixed order, starting with Info. The boolean results are
		/// discarded. On a closed connection InfoLoad returns early and each list and tree loader
		/// clears its collection before returning false, so the caches simply end up empty.
		/// </summary>
		public virtual void LoadData()
		{
			InfoLoad();
			UsersLoad();
			ManufacturersLoad();
			ProvidersLoad();
			GroupsLoad();
			VehiclesLoad();
			StoresLoad();
			PersonsLoad();
			DefectsLoad();
			UnitsLoad();
			CurrenciesLoad();
		}

		// Обновление базы данных
		public bool Update()
		{
			// Runs each missing upgrade step in ascending order and writes the new version to the
			// database after each success. The in-memory _Info.Version is left unchanged, but each
			// test only asks whether it is below the next step, so all later steps still run. For
			// example, a database at version 9 runs Update10, Update11 and Update12, writing 10,
			// 11 and 12. A failing step returns false at once, leaving the stored version at the
			// last finished step, so the next call resumes there.
			if (_Info.Version < 2)
			{
				if (!Update2()) return false;
				VersionEdit(2);
			}
			if (_Info.Version < 3)
			{
				if (!Update3()) return false;
				VersionEdit(3);
			}
			if (_Info.Version < 4)
			{
				if (!Update4()) return false;
				VersionEdit(4);
			}
			if (_Info.Version < 5)
			{
				if (!Update5()) return false;
				VersionEdit(5);
			}
			if (_Info.Version < 6)
			{
				if (!Update6()) return false;
				VersionEdit(6);
			}
			if (_Info.Version < 7)
			{
				if (!Update7()) return false;
				VersionEdit(7);
			}
			if (_Info.Version < 8)
			{
				if (!Update8()) return false;
				VersionEdit(8);
			}
			if (_Info.Version < 9)
			{
				if (!Update9()) return false;
				VersionEdit(9);
			}
			if (_Info.Version < 10)
			{
				if (!Update10()) return false;
				VersionEdit(10);
			}
			if (_Info.Version < 11)
			{
				if (!Update11()) return false;
				VersionEdit(11);
			}
			if (_Info.Version < Version)
			{
				if (!Update12()) return false;
				VersionEdit(Version);
			}
			return true;
		}

		// 2) Провайдер: добавляется адрес эл. почты, расширяются строки форматируемого текста
		public bool Update2()
		{
			// Each step executes its statements one after another on one reused command and stops
			// at the first failure. The statements are not wrapped in a transaction, so a failure
			// midway leaves the step's earlier statements applied while the stored version still
			// names the previous step.
			string sql = "ALTER TABLE [Providers] ADD [Mail] text(30)";
			OleDbCommand Command = new OleDbCommand(sql, Connection);
			try { Command.ExecuteNonQuery(); } catch { return false; }

			sql = "ALTER TABLE [Component] ALTER COLUMN [Name] text(50)";
			Command.CommandText = sql;
			try { Command.ExecuteNonQuery(); } catch { return false; }

			sql = "ALTER TABLE [Component] ALTER COLUMN [Description] text(60)";
			Command.CommandText = sql;
			try { Command.ExecuteNonQuery(); } catch { return false; }

			return true;
		}

		// 3) Расширяются данные ТС: год выпуска, объем двигателя, владелец, телефон
		public bool Update3()
		{
			// Jet accepts several columns in one ADD COLUMN clause, so this step adds all four
			// vehicle columns in a single statement. Existing vehicles get no value in them, which
			// is why VehicleLoad reads them only when not null.
			OleDbCommand Command = new OleDbCommand("ALTER TABLE [Vehicle] ADD COLUMN [Year] text(4), [Volume] text(4), [Owner] text(30), [Phone] text(20)", Connection);
			try { Command.ExecuteNonQuery(); } catch { return false; }
			return true;
		}

		// 4) Внутренние документы: список людей и список неисправностей. Соответствующие поля таблиц Doc и Rec
		public bool Update4()
		{
			// The two new tables have to exist before the constraints below can reference them.
			// The key columns have to be added to Doc and Rec before the constraints are created.
			// Reordering these six statements would make the constraint statements fail.
			string sql = "CREATE TABLE [Person] ([ID] AUTOINCREMENT PRIMARY KEY, [FIO] text(20), [Position] text(20))";
			OleDbCommand Command = new OleDbCommand(sql, Connection);
			try { Command.ExecuteNonQuery(); } catch { return false; }

			sql = "CREATE TABLE [Defects] ([ID] AUTOINCREMENT PRIMARY KEY, [Name] text(20), [Description] text(40))";
			Command.CommandText = sql;
			try { Command.ExecuteNonQuery(); } catch { return false; }

			sql = "ALTER TABLE [Doc] ADD COLUMN [PersonID] int";
			Command.CommandText = sql;
			try { Command.ExecuteNonQuery(); } catch { return false; }

			sql = "ALTER TABLE [Rec] ADD COLUMN [DefectID] int";
			Command.CommandText = sql;
			try { Command.ExecuteNonQuery(); } catch { return false; }

			sql = "ALTER TABLE [Doc] ADD CONSTRAINT [FK_Doc_Person] FOREIGN KEY (PersonID) REFERENCES [Person] (ID)";
			Command.CommandText = sql;
			try { Command.ExecuteNonQuery(); } catch { return false; }

			sql = "ALTER TABLE [Rec] ADD CONSTRAINT [FK_Rec_Defects] FOREIGN KEY (DefectID) REFERENCES [Defects] (ID)";
			Command.CommandText = sql;
			try { Command.ExecuteNonQuery(); } catch { return false; }

			return true;
		}

		// 5) Внутренние документы: действие (списания, приемка) и единицы измерения. Соответствующие поля таблиц Doc, Rec и Component
		public bool Update5()
		{
			// Both new columns start empty on existing rows. Step 10 later maps the numeric codes
			// stored in Component.Unit onto rows of the new Unit table.
			string sql = "ALTER TABLE [Component] ADD COLUMN [Unit] int";
			OleDbCommand Command = new OleDbCommand(sql, Connection);
			try { Command.ExecuteNonQuery(); } catch { return false; }

			sql = "ALTER TABLE [Rec] ADD COLUMN [Action] int";
			Command.CommandText = sql;
			try { Command.ExecuteNonQuery(); } catch { return false; }

			return true;
		}

		// 6) Заводской каталожный номер детали
		public bool Update6()
		{
			OleDbCommand Command = new OleDbCommand("ALTER TABLE [Component] ADD COLUMN [VendorCode] text(25)", Connection);
			try { Command.ExecuteNonQuery(); } catch { return false; }
			return true;
		}

		// 7) Пользователи программы, права доступа
		public bool Update7()
		{
			// Creates Users with a required, unique name and seeds one account with grants value
			// 255. Only after that insert succeeds is Password dropped from Info, so if the seed
			// fails, the Info column stays in place.
			string sql = "CREATE TABLE [Users] ([ID] AUTOINCREMENT PRIMARY KEY, [Name] text(20) NOT NULL UNIQUE, [Password] text(10), Grants int)";
			OleDbCommand Command = new OleDbCommand(sql, Connection);
			try { Command.ExecuteNonQuery(); } catch { return false; }

			sql = "INSERT INTO [Users] ([Name], [Password], [Grants]) VALUES ('Admin', '123456', 255)";
			Command.CommandText = sql;
			try { Command.ExecuteNonQuery(); } catch { return false; }

			sql = "ALTER TABLE [Info] DROP COLUMN [Password]";
			Command.CommandText = sql;
			try { Command.ExecuteNonQuery(); } catch { return false; }

			return true;
		}

		// 8) Минимальное количество на складе (для наличия)
		public bool Update8()
		{
			// The new column is empty on existing rows; every loader reads MinQty only when it is
			// not null.
			OleDbCommand Command = new OleDbCommand("ALTER TABLE [Component] ADD [MinQty] int", Connection);
			try { Command.ExecuteNonQuery(); } catch { return false; }
			return true;
		}

		// 9) Справочник валют
		public bool Update9()
		{
			// Name, Symbol and Code are each unique, so running these inserts again on a seeded
			// table fails at the first duplicate. On a newly created table the four rows get IDs 1
			// to 4 in insert order, and step 11 relies on ID 1 existing when it sets Info.CurrID.
			string sql = "CREATE TABLE [Curr] ([ID] AUTOINCREMENT PRIMARY KEY, [Name] text(20) NOT NULL UNIQUE, [Symbol] text(3) NOT NULL UNIQUE, [Code] text(3) NOT NULL UNIQUE, [Rate] single)";
			OleDbCommand Command = new OleDbCommand(sql, Connection);
			try { Command.ExecuteNonQuery(); } catch { return false; }

			sql = "INSERT INTO [Curr] ([Name], [Symbol], [Code], [Rate]) VALUES ('Российский рубль', 'RUB', '643', 1)";
			Command.CommandText = sql;
			try { Command.ExecuteNonQuery(); } catch { return false; }

			sql = "INSERT INTO [Curr] ([Name], [Symbol], [Code], [Rate]) VALUES ('Белорусский рубль', 'BYN', '933', 1)";
			Command.CommandText = sql;
			try { Command.ExecuteNonQuery(); } catch { return false; }

			sql = "INSERT INTO [Curr] ([Name], [Symbol], [Code], [Rate]) VALUES ('Евро', 'EUR', '978', 1)";
			Command.CommandText = sql;
			try { Command.ExecuteNonQuery(); } catch { return false; }

			sql = "INSERT INTO [Curr] ([Name], [Symbol], [Code], [Rate]) VALUES ('Доллар США', 'USD', '840', 1)";
			Command.CommandText = sql;
			try { Command.ExecuteNonQuery(); } catch { return false; }

			return true;
		}

		// 10) Справочник единиц измерения
		public bool Update10()
		{
			// On the newly created table the six units receive IDs 1 to 6 in the order inserted
			// here, and the two UPDATEs below depend on that numbering.
			string sql = "CREATE TABLE [Unit] ([ID] AUTOINCREMENT PRIMARY KEY, [Name] text(20) NOT NULL UNIQUE, [Symbol] text(5) NOT NULL UNIQUE)";
			OleDbCommand Command = new OleDbCommand(sql, Connection);
			try { Command.ExecuteNonQuery(); } catch { return false; }

			sql = "INSERT INTO [Unit] ([Name], [Symbol]) VALUES ('Штука', 'шт')";
			Command.CommandText = sql;
			try { Command.ExecuteNonQuery(); } catch { return false; }

			sql = "INSERT INTO [Unit] ([Name], [Symbol]) VALUES ('Комплект', 'к-кт')";
			Command.CommandText = sql;
			try { Command.ExecuteNonQuery(); } catch { return false; }

			sql = "INSERT INTO [Unit] ([Name], [Symbol]) VALUES ('Упаковка', 'упак')";
			Command.CommandText = sql;
			try { Command.ExecuteNonQuery(); } catch { return false; }

			sql = "INSERT INTO [Unit] ([Name], [Symbol]) VALUES ('Метр', 'м')";
			Command.CommandText = sql;
			try { Command.ExecuteNonQuery(); } catch { return false; }

			sql = "INSERT INTO [Unit] ([Name], [Symbol]) VALUES ('Килограмм', 'кг')";
			Command.CommandText = sql;
			try { Command.ExecuteNonQuery(); } catch { return false; }

			sql = "INSERT INTO [Unit] ([Name], [Symbol]) VALUES ('Литр', 'л')";
			Command.CommandText = sql;
			try { Command.ExecuteNonQuery(); } catch { return false; }

			// Remaps the unit codes from step 5 onto the new IDs: code 1 becomes 4, the fourth row
			// inserted above, and code 0 becomes 1, the first. The 1-to-4 update has to run first.
			// Swapped, rows holding 0 would become 1 and then be moved on to 4.
			sql = "UPDATE [Component] SET [Unit] = 4 WHERE [Unit] = 1";
			Command.CommandText = sql;
			try { Command.ExecuteNonQuery(); } catch { return false; }

			sql = "UPDATE [Component] SET [Unit] = 1 WHERE [Unit] = 0";
			Command.CommandText = sql;
			try { Command.ExecuteNonQuery(); } catch { return false; }

			sql = "ALTER TABLE [Component] ADD CONSTRAINT [FK_Comp_Unit] FOREIGN KEY (Unit) REFERENCES [Unit] (ID)";
			Command.CommandText = sql;
			try { Command.ExecuteNonQuery(); } catch { return false; }

			return true;
		}

		// 11) В таблице Info появляется основная валюта. В таблице Doc появляется валюта документа
		public bool Update11()
		{
			// The column is added empty, then every Info row is pointed at currency 1 from step 9.
			// Only then is the foreign key created, so the existing data already satisfies it.
			string sql = "ALTER TABLE [Info] ADD COLUMN [CurrID] int";
			OleDbCommand Command = new OleDbCommand(sql, Connection);
			try { Command.ExecuteNonQuery(); } catch { return false; }

			sql = "UPDATE [Info] SET [CurrID] = 1";
			Command.CommandText = sql;
			try { Command.ExecuteNonQuery(); } catch { return false; }

			sql = "ALTER TABLE [Info] ADD CONSTRAINT [FK_Info_Curr] FOREIGN KEY (CurrID) REFERENCES [Curr] (ID)";
			Command.CommandText = sql;
			try { Command.ExecuteNonQuery(); } catch { return false; }

			// Existing documents get an empty CurrID. From here on DocAdd and DocEdit write DBNull
			// when a document has no currency.
			sql = "ALTER TABLE [Doc] ADD COLUMN [CurrID] int";
			Command.CommandText = sql;
			try { Command.ExecuteNonQuery(); } catch { return false; }

			sql = "ALTER TABLE [Doc] ADD CONSTRAINT [FK_Doc_Curr] FOREIGN KEY (CurrID) REFERENCES [Doc] (ID)";
			Command.CommandText = sql;
			try { Command.ExecuteNonQuery(); } catch { return false; }

			return true;
		}

		// 12) Коррекция таблицы документов (зависимость от валюты и увелиение длины примечания)
		public bool Update12()
		{
			// Drops the FK_Doc_Curr constraint created in step 11 and creates it again under the
			// same name, referencing Curr(ID). The drop has to come first because constraint names
			// must be unique. The last statement widens Note to 50 characters.
			string sql = "ALTER TABLE [Doc] DROP CONSTRAINT [FK_Doc_Curr]";
			OleDbCommand Command = new OleDbCommand(sql, Connection);
			try { Command.ExecuteNonQuery(); } catch { return false; }

			sql = "ALTER TABLE [Doc] ADD CONSTRAINT [FK_Doc_Curr] FOREIGN KEY (CurrID) REFERENCES [Curr] (ID)";
			Command.CommandText = sql;
			try { Command.ExecuteNonQuery(); } catch { return false; }

			sql = "ALTER TABLE [Doc] ALTER COLUMN [Note] TEXT(50)";
			Command.CommandText = sql;
			try { Command.ExecuteNonQuery(); } catch { return false; }

			return true;
		}

		//
		// Служба информации
		//
		public virtual bool InfoLoad()
		{
			// Reads only the first row of Info; an empty table yields false and leaves the cache
			// unchanged. Version and Login are cast directly, so a null in either throws
			// InvalidCastException.
			if (Connection.State != ConnectionState.Open) return false;
			
			OleDbCommand Command = new OleDbCommand("SELECT * FROM Info", Connection);
			Adapter.SelectCommand = Command;
			DataSet ds = new DataSet();
			Adapter.Fill(ds);
			if (ds.Tables[0].Rows.Count == 0) return false;

			DataRow row = ds.Tables[0].Rows[0];
			_Info.Version = (int)row["Version"];
			_Info.Login = (bool)row["Login"];

			// CurrID is read only when the column exists, which before step 11 it does not. This
			// lets InfoLoad run on an old database before Update. Once the column exists, a null
			// in it still throws on the cast.
			if (ds.Tables[0].Columns.Contains("CurrID")) _Info.CurrID = (int)row["CurrID"];

			return true;
		}

		public virtual bool VersionEdit(int  newVersion)
		{
			// The UPDATE has no WHERE, so every Info row gets the new number. The cached
			// _Info.Version keeps the old number until InfoLoad runs again.
			OleDbCommand Command = new OleDbCommand("UPDATE Info SET [Version] = @Version", Connection);
			Command.Parameters.AddWithValue("@Version", newVersion);
			try { Command.ExecuteNonQuery(); } catch { return false; }
			return true;
		}

		public virtual bool LoginEdit(bool Login)
		{
			// Writes to every Info row and updates the cached flag only after the write succeeded,
			// so on failure the cache and the database still agree.
			OleDbCommand Command = new OleDbCommand("UPDATE Info SET [Login] = @Login", Connection);
			Command.Parameters.AddWithValue("@Login", Login);
			try { Command.ExecuteNonQuery(); } catch { return false; }

			_Info.Login = Login;

			return true;
		}

		public virtual bool InfoEditCurr(int CurrID)
		{
			// Changes which currency BaseCurrency returns. The cache is updated only after the
			// write succeeds, and BaseCurrency reads the cache on every access.
			OleDbCommand Command = new OleDbCommand("UPDATE [Info] SET [CurrID] = @CurrID", Connection);
			Command.Parameters.AddWithValue("@CurrID", CurrID);
			try { Command.ExecuteNonQuery(); } catch { return false; }

			_Info.CurrID = CurrID;

			return true;
		}

		//
		// Пользователи
		//
		public virtual bool UsersLoad()
		{
			// The list is cleared before the connection check, so on a closed connection it ends
			// empty and false comes back. Name, Password and Grants are cast without null checks,
			// so a row with a null Password or Grants throws.
			_Users.Clear();
			if (Connection.State != ConnectionState.Open) return false;

			OleDbCommand Command = new OleDbCommand("SELECT * FROM [Users] ORDER BY [Name]", Connection);
			Adapter.SelectCommand = Command;
			DataSet ds = new DataSet();
			Adapter.Fill(ds);

			foreach (DataRow row in ds.Tables[0].Rows)
			{
				ClassUser obj = new ClassUser();
				obj.ID = (int)row["ID"];
				obj.Name = (string)row["Name"];
				obj.Password = (string)row["Password"];
				obj.Grants = (int)row["Grants"];
				_Users.Add(obj);
			}
			return true;
		}

		public virtual int UserAdd(ClassUser obj)
		{
			// Returns the new ID, or 0 when the insert fails or no identity comes back. Only on
			// success is the ID written into obj and obj appended to _Users, so added users sit at
			// the end rather than in the name order UsersLoad produces.
			OleDbCommand Command = new OleDbCommand("INSERT INTO [Users] ([Name], [Password], [Grants]) VALUES (@Name, @Password, @Grants)", Connection);
			// OleDb ignores parameter names and binds values in the order they are added. In every
			// command here the AddWithValue calls must therefore follow the order in which the
			// placeholders appear in the SQL.
			Command.Parameters.AddWithValue("@Name", obj.Name);
			Command.Parameters.AddWithValue("@Password", obj.Password);
			Command.Parameters.AddWithValue("@Grants", obj.Grants);
			try { Command.ExecuteNonQuery(); } catch { return 0; }

			// The same command, and so the same connection, asks for @@IDENTITY right after the
			// insert. Jet keeps that value per connection, so it is the AutoNumber this insert
			// produced.
			Command.CommandText = "SELECT @@IDENTITY";
			int id = (int)Command.ExecuteScalar();
			if (id == 0) return 0;

			obj.ID = id;
			_Users.Add(obj);

			return id;
		}

		/// <summary>
		/// Writes the fields back by ID and leaves _Users untouched. A name already used by another
		/// user violates the UNIQUE constraint from step 7, so the update fails and false is
		/// returned.
		/// </summary>
		public virtual bool UserEdit(ClassUser obj)
		{
			OleDbCommand Command = new OleDbCommand("UPDATE [Users] SET [Name] = @Name, [Password] = @Password, [Grants] = @Grants WHERE [ID] = @ID", Connection);
			Command.Parameters.AddWithValue("@Name", obj.Name);
			Command.Parameters.AddWithValue("@Password", obj.Password);
			Command.Parameters.AddWithValue("@Grants", obj.Grants);
			Command.Parameters.AddWithValue("@ID", obj.ID);
			try { Command.ExecuteNonQuery(); } catch { return false; }

			return true;
		}

		/// <summary>
		/// The object is removed from the cache only after the database delete succeeded, so a
		/// failed delete leaves list and table in step. The other Del methods that take an object
		/// follow the same order.
		/// </summary>
		public virtual bool UserDel(ClassUser obj)
		{
			OleDbCommand Command = new OleDbCommand("DELETE FROM [Users] WHERE [ID] = @ID", Connection);
			Command.Parameters.AddWithValue("@ID", obj.ID);
			try { Command.ExecuteNonQuery(); } catch { return false; }

			_Users.Remove(obj);

			return true;
		}

		//
		// Производители
		//
		public virtual bool ManufacturersLoad()
		{
			// Name and FullName are required here because a null throws on the cast. Site and Note
			// keep the object's defaults when null.
			_Manufacturers.Clear();
			if (Connection.State != ConnectionState.Open) return false;

			OleDbCommand Command = new OleDbCommand("SELECT * FROM Manufact ORDER BY [Name]", Connection);
			Adapter.SelectCommand = Command;
			DataSet ds = new DataSet();
			Adapter.Fill(ds);

			foreach (DataRow row in ds.Tables[0].Rows)
			{
				ClassManufacturer obj = new ClassManufacturer();
				obj.ID = (int)row["ID"];
				obj.Name = (string)row["Name"];
				obj.FullName = (string)row["FullName"];
				if (!row.IsNull("Site")) obj.Site = (string)row["Site"];
				if (!row.IsNull("Note")) obj.Note = (string)row["Note"];
				_Manufacturers.Add(obj);
			}

			return true;
		}

		/// <summary>
		/// Follows the UserAdd pattern, except that the ID is returned even when it is 0, which
		/// then means nothing was cached.
		/// </summary>
		public virtual int ManufacturerAdd(ClassManufacturer obj)
		{
			OleDbCommand Command = new OleDbCommand("INSERT INTO Manufact ([Name], [FullName], [Site], [Note]) VALUES (@Name, @FullName, @Site, @Note)", Connection);
			Command.Parameters.AddWithValue("@Name", obj.Name);
			Command.Parameters.AddWithValue("@FullName", obj.FullName);
			Command.Parameters.AddWithValue("@Site", obj.Site);
			Command.Parameters.AddWithValue("@Note", obj.Note);
			try { Command.ExecuteNonQuery(); } catch { return 0; }

			Command.CommandText = "SELECT @@IDENTITY";
			int id = (int)Command.ExecuteScalar();
			if (id != 0)
			{
				obj.ID = id;
				_Manufacturers.Add(obj);
			}
			return id;
		}

		public virtual bool ManufacturerEdit(ClassManufacturer obj)
		{
			OleDbCommand Command = new OleDbCommand("UPDATE Manufact SET [Name] = @Name, [FullName] = @FullName, [Site] = @Site, [Note] = @Note WHERE [ID] = @ID", Connection);
			Command.Parameters.AddWithValue("@Name", obj.Name);
			Command.Parameters.AddWithValue("@FullName", obj.FullName);
			Command.Parameters.AddWithValue("@Site", obj.Site);
			Command.Parameters.AddWithValue("@Note", obj.Note);
			Command.Parameters.AddWithValue("@ID", obj.ID);
			try { Command.ExecuteNonQuery(); } catch { return false; }

			return true;
		}

		public virtual bool ManufacturerDel(ClassManufacturer obj)
		{
			OleDbCommand Command = new OleDbCommand("DELETE FROM Manufact WHERE [ID] = @ID", Connection);
			Command.Parameters.AddWithValue("@ID", obj.ID);
			try { Command.ExecuteNonQuery(); } catch { return false; }

			_Manufacturers.Remove(obj);

			return true;
		}

		//
		// Поставщики
		//
		public virtual bool ProvidersLoad()
		{
			_Providers.Clear();
			if (Connection.State != ConnectionState.Open) return false;

			OleDbCommand Command = new OleDbCommand("SELECT * FROM Providers ORDER BY [Name]", Connection);
			Adapter.SelectCommand = Command;
			DataSet ds = new DataSet();
			Adapter.Fill(ds);

			// FullName, City, Address, Site and Summa are cast unguarded, so they must be non-null
			// in every row. Mail, Login and Password are optional; Mail has to be, because step 2
			// added it to existing providers without a value.
			foreach (DataRow row in ds.Tables[0].Rows)
			{
				ClassProvider obj = new ClassProvider();
				obj.ID = (int)row["ID"];
				obj.Name = (string)row["Name"];
				obj.FullName = (string)row["FullName"];
				obj.City = (string)row["City"];
				obj.Address = (string)row["Address"];
				if (!row.IsNull("Mail")) obj.Mail = (string)row["Mail"]; 
				obj.Site = (string)row["Site"];
				if (!row.IsNull("Login")) obj.Login = (string)row["Login"];
				if (!row.IsNull("Password")) obj.Password = (string)row["Password"];
				obj.Summa = (int)row["Summa"];
				_Providers.Add(obj);
			}
			return true;
		}

		/// <summary>
		/// Overwrites Login and Password of every provider with empty strings rather than nulls. It
		/// then reloads, so _Providers holds fresh objects with the cleared values. The result is
		/// that of the reload.
		/// </summary>
		public virtual bool ProvidersEmpty()
		{
			OleDbCommand Command = new OleDbCommand("UPDATE Providers SET [Login] = '', [Password] = ''", Connection);
			try { Command.ExecuteNonQuery(); } catch { return false; }

			return ProvidersLoad();
		}

		public virtual int ProviderAdd(ClassProvider obj)
		{
			// Nine values are added in exactly the column order of the INSERT; a new column needs
			// its parameter at the matching position.
			OleDbCommand Command = new OleDbCommand("INSERT INTO Providers ([Name], [FullName], [City], [Address], [Mail], [Site], [Login], [Password], [Summa]) VALUES (@Name, @FullName, @City, @Address, @Mail, @Site, @Login, @Password, @Summa)", Connection);
			Command.Parameters.AddWithValue("@Name", obj.Name);
			Command.Parameters.AddWithValue("@FullName", obj.FullName);
			Command.Parameters.AddWithValue("@City", obj.City);
			Command.Parameters.AddWithValue("@Address", obj.Address);
			Command.Parameters.AddWithValue("@Mail", obj.Mail);
			Command.Parameters.AddWithValue("@Site", obj.Site);
			Command.Parameters.AddWithValue("@Login", obj.Login);
			Command.Parameters.AddWithValue("@Password", obj.Password);
			Command.Parameters.AddWithValue("@Summa", obj.Summa);
			try { Command.ExecuteNonQuery(); } catch { return 0; }

			Command.CommandText = "SELECT @@IDENTITY";
			int id = (int)Command.ExecuteScalar();
			if (id != 0)
			{
				obj.ID = id;
				_Providers.Add(obj);
			}
			return id;
		}

		public virtual bool ProviderEdit(ClassProvider obj)
		{
			OleDbCommand Command = new OleDbCommand("UPDATE Providers SET [Name] = @Name, [FullName] = @FullName, [City] = @City, [Address] = @Address, [Mail] = @Mail, [Site] = @Site, [Login] = @Login, [Password] = @Password, [Summa] = @Summa WHERE [ID] = @ID", Connection);
			Command.Parameters.AddWithValue("@Name", obj.Name);
			Command.Parameters.AddWithValue("@FullName", obj.FullName);
			Command.Parameters.AddWithValue("@City", obj.City);
			Command.Parameters.AddWithValue("@Address", obj.Address);
			Command.Parameters.AddWithValue("@Mail", obj.Mail);
			Command.Parameters.AddWithValue("@Site", obj.Site);
			Command.Parameters.AddWithValue("@Login", obj.Login);
			Command.Parameters.AddWithValue("@Password", obj.Password);
			Command.Parameters.AddWithValue("@Summa", obj.Summa);
			Command.Parameters.AddWithValue("@ID", obj.ID);
			try { Command.ExecuteNonQuery(); } catch { return false; }

			return true;
		}

		public virtual bool ProviderDel(ClassProvider obj)
		{
			OleDbCommand Command = new OleDbCommand("DELETE FROM Providers WHERE [ID] = @ID", Connection);
			Command.Parameters.AddWithValue("@ID", obj.ID);
			try { Command.ExecuteNonQuery(); } catch { return false; }

			_Providers.Remove(obj);

			return true;
		}

		//
		// Единицы измерения
		//
		public virtual bool UnitsLoad()
		{
			// Ordered by ID rather than by name, so the seeded units from step 10 keep their
			// insert order. Name and Symbol must be non-null.
			_Units.Clear();
			if (Connection.State != ConnectionState.Open) return false;

			OleDbCommand Command = new OleDbCommand("SELECT * FROM [Unit] ORDER BY [ID]", Connection);
			Adapter.SelectCommand = Command;
			DataSet ds = new DataSet();
			Adapter.Fill(ds);

			foreach (DataRow row in ds.Tables[0].Rows)
			{
				ClassUnit obj = new ClassUnit();
				obj.ID = (int)row["ID"];
				obj.Name = (string)row["Name"];
				obj.Symbol = (string)row["Symbol"];
				_Units.Add(obj);
			}
			return true;
		}

		public virtual int UnitAdd(ClassUnit obj)
		{
			OleDbCommand Command = new OleDbCommand("INSERT INTO [Unit] ([Name], [Symbol]) VALUES (@Name, @Symbol)", Connection);
			Command.Parameters.AddWithValue("@Name", obj.Name);
			Command.Parameters.AddWithValue("@Symbol", obj.Symbol);
			try { Command.ExecuteNonQuery(); } catch { return 0; }

			Command.CommandText = "SELECT @@IDENTITY";
			int id = (int)Command.ExecuteScalar();
			if (id != 0)
			{
				obj.ID = id;
				_Units.Add(obj);
			}
			return id;
		}

		public virtual bool UnitEdit(ClassUnit obj)
		{
			OleDbCommand Command = new OleDbCommand("UPDATE [Unit] SET [Name] = @Name, [Symbol] = @Symbol WHERE [ID] = @ID", Connection);
			Command.Parameters.AddWithValue("@Name", obj.Name);
			Command.Parameters.AddWithValue("@Symbol", obj.Symbol);
			Command.Parameters.AddWithValue("@ID", obj.ID);
			try { Command.ExecuteNonQuery(); } catch { return false; }

			return true;
		}

		public virtual bool UnitDel(ClassUnit obj)
		{
			OleDbCommand Command = new OleDbCommand("DELETE FROM [Unit] WHERE [ID] = @ID", Connection);
			Command.Parameters.AddWithValue("@ID", obj.ID);
			try { Command.ExecuteNonQuery(); } catch { return false; }

			_Units.Remove(obj);

			return true;
		}

		//
		// Место хранения
		//
		public virtual bool StoresLoad()
		{
			// Resets the tree under _Stores.Node and its counter before the connection check. It
			// then rebuilds the tree depth first from the rows whose Parent is 0, which this code
			// treats as the top level.
			_Stores.Node.Nodes.Clear();
			_Stores.Count = 0;
			if (Connection.State != ConnectionState.Open) return false;
			StoreLoad(_Stores.Node, 0);
			return true;
		}

		public virtual bool StoresDel()
		{
			// Clears every component's Store reference and then deletes all stores inside one
			// transaction, so either both happen or neither does. The references are cleared first
			// so no component is left pointing at a removed store. The tree is rebuilt afterwards
			// and comes out empty.
			Transaction = Connection.BeginTransaction();

			OleDbCommand Command = new OleDbCommand("UPDATE [Component] SET [Store] = @Store", Connection);
			Command.Transaction = Transaction;
			Command.Parameters.AddWithValue("@Store", DBNull.Value);
			try { Command.ExecuteNonQuery(); } catch { Transaction.Rollback(); return false; }

			Command = new OleDbCommand("DELETE * FROM Store", Connection);
			Command.Transaction = Transaction;
			try { Command.ExecuteNonQuery(); } catch { Transaction.Rollback(); return false; }

			Transaction.Commit();
			if (!StoresLoad()) return false;
			return true;
		}

		/// <summary>
		/// Runs one query per node. It loads the children of ParentID sorted by name, adds each
		/// under ParentNode through _Stores.Add, and recurses with the child's ID. The recursive
		/// call reassigns the shared Adapter, which does no harm because Fill has already copied
		/// all rows into this call's DataSet. Parent links must form a tree; a row that is its own
		/// ancestor would recurse without end.
		/// </summary>
		public virtual void StoreLoad(TreeNode ParentNode, int ParentID)
		{
			OleDbCommand Command = new OleDbCommand("SELECT * FROM Store WHERE [Parent] = @Parent ORDER BY [Name]", Connection);
			Command.Parameters.AddWithValue("@Parent", ParentID);
			Adapter.SelectCommand = Command;
			DataSet ds = new DataSet();
			Adapter.Fill(ds);

			foreach (DataRow row in ds.Tables[0].Rows)
			{
				ClassStore obj = new ClassStore();
				obj.ID = (int)row["ID"];
				obj.Parent = (int)row["Parent"];
				obj.Name = (string)row["Name"];
				obj.Description = (string)row["Description"];
				obj.Block = (bool)row["Block"];
				if (!row.IsNull("Volume")) obj.Volume = (int)row["Volume"];
				obj.Full = (bool)row["Full"];

				TreeNode Node = _Stores.Add(ParentNode, obj);
				StoreLoad(Node, obj.ID);
			}
		}

		/// <summary>
		/// Appends the IDs of all descendants of StoreID, depth first and in name order, each
		/// preceded by a comma; the caller seeds Subset with StoreID itself. For example, store 3
		/// with children 5 and 7, and 9 under 5, turns "3" into "3,5,9,7" when 5 sorts before 7.
		/// The text only ever holds integers read from the ID column and is spliced into an IN
		/// list.
		/// </summary>
		public virtual void StoreSubset(int StoreID, ref string Subset)
		{
			OleDbCommand Command = new OleDbCommand("SELECT * FROM Store WHERE [Parent] = @ID ORDER BY [Name]", Connection);
			Command.Parameters.AddWithValue("@ID", StoreID);
			Adapter.SelectCommand = Command;
			DataSet ds = new DataSet();
			Adapter.Fill(ds);

			foreach (DataRow row in ds.Tables[0].Rows)
			{
				int ID = (int)row["ID"];
				Subset += "," + ID;
				StoreSubset(ID, ref Subset);
			}
		}

		/// <summary>
		/// Returns the new ID, or 0 on failure. Unlike the list-based adds, it does not update
		/// _Stores, so the caller has to place the node in the tree or reload it.
		/// </summary>
		public virtual int StoreAdd(ClassStore obj)
		{
			OleDbCommand Command = new OleDbCommand("INSERT INTO Store ([Parent], [Name], [Description], [Block], [Volume], [Full]) VALUES (@Parent, @Name, @Description, @Block, @Volume, @Full)");
			Command.Connection = Connection;
			Command.Parameters.AddWithValue("@Parent", obj.Parent);
			Command.Parameters.AddWithValue("@Name", obj.Name);
			Command.Parameters.AddWithValue("@Description", obj.Description);
			Command.Parameters.AddWithValue("@Block", obj.Block);
			Command.Parameters.AddWithValue("@Volume", obj.Volume);
			Command.Parameters.AddWithValue("@Full", obj.Full);
			try { Command.ExecuteNonQuery(); } catch { return 0; }

			Command.CommandText = "SELECT @@IDENTITY";
			return (int)Command.ExecuteScalar();
		}

		public virtual bool StoreEdit(ClassStore obj)
		{
			OleDbCommand Command = new OleDbCommand("UPDATE Store SET [Parent] = @Parent, [Name] = @Name, [Description] = @Description, [Block] = @Block, [Volume] = @Volume, [Full] = @Full WHERE [ID] = @ID", Connection);
			Command.Parameters.AddWithValue("@Parent", obj.Parent);
			Command.Parameters.AddWithValue("@Name", obj.Name);
			Command.Parameters.AddWithValue("@Description", obj.Description);
			Command.Parameters.AddWithValue("@Block", obj.Block);
			Command.Parameters.AddWithValue("@Volume", obj.Volume);
			Command.Parameters.AddWithValue("@Full", obj.Full);
			Command.Parameters.AddWithValue("@ID", obj.ID);
			try { Command.ExecuteNonQuery(); } catch { return false; }

			return true;
		}

		/// <summary>
		/// Deletes this one row only. Child stores keep their Parent value, and component or stock
		/// rows that name the store are not changed here.
		/// </summary>
		public virtual bool StoreDel(int ID)
		{
			OleDbCommand Command = new OleDbCommand("DELETE FROM Store WHERE [ID] = @ID", Connection);
			Command.Parameters.AddWithValue("@ID", ID);
			try { Command.ExecuteNonQuery(); } catch { return false; }

			return true;
		}

		//
		// Люди (внутренние документы)
		//
		public virtual bool PersonsLoad()
		{
			// Clears the list and reloads it sorted by FIO. FIO and Position are cast directly, so
			// both must be non-null.
			_Persons.Clear();
			if (Connection.State != ConnectionState.Open) return false;

			OleDbCommand Command = new OleDbCommand("SELECT * FROM [Person] ORDER BY [FIO]", Connection);
			Adapter.SelectCommand = Command;
			DataSet ds = new DataSet();
			Adapter.Fill(ds);

			foreach (DataRow row in ds.Tables[0].Rows)
			{
				ClassPerson obj = new ClassPerson();
				obj.ID = (int)row["ID"];
				obj.FIO = (string)row["FIO"];
				obj.Position = (string)row["Position"];
				_Persons.Add(obj);
			}
			return true;
		}

		public virtual int PersonAdd(ClassPerson obj)
		{
			OleDbCommand Command = new OleDbCommand("INSERT INTO [Person] ([FIO], [Position]) VALUES (@FIO, @Position)", Connection);
			Command.Parameters.AddWithValue("@FIO", obj.FIO);
			Command.Parameters.AddWithValue("@Position", obj.Position);
			try { Command.ExecuteNonQuery(); } catch { return 0; }

			Command.CommandText = "SELECT @@IDENTITY";
			int id = (int)Command.ExecuteScalar();
			if (id != 0)
			{
				obj.ID = id;
				_Persons.Add(obj);
			}
			return id;
		}

		public virtual bool PersonEdit(ClassPerson obj)
		{
			OleDbCommand Command = new OleDbCommand("UPDATE [Person] SET [FIO] = @FIO, [Position] = @Position WHERE [ID] = @ID", Connection);
			Command.Parameters.AddWithValue("@FIO", obj.FIO);
			Command.Parameters.AddWithValue("@Position", obj.Position);
			Command.Parameters.AddWithValue("@ID", obj.ID);
			try { Command.ExecuteNonQuery(); } catch { return false; }

			return true;
		}

		public virtual bool PersonDel(ClassPerson obj)
		{
			OleDbCommand Command = new OleDbCommand("DELETE FROM [Person] WHERE [ID] = @ID", Connection);
			Command.Parameters.AddWithValue("@ID", obj.ID);
			try { Command.ExecuteNonQuery(); } catch { return false; }

			_Persons.Remove(obj);

			return true;
		}

		//
		// Неисправности (внутренние документы)
		//
		public virtual bool DefectsLoad()
		{
			// Same pattern as PersonsLoad, sorted by name; Name and Description must be non-null.
			_Defects.Clear();
			if (Connection.State != ConnectionState.Open) return false;

			OleDbCommand Command = new OleDbCommand("SELECT * FROM [Defects] ORDER BY [Name]", Connection);
			Adapter.SelectCommand = Command;
			DataSet ds = new DataSet();
			Adapter.Fill(ds);

			foreach (DataRow row in ds.Tables[0].Rows)
			{
				ClassDefect obj = new ClassDefect();
				obj.ID = (int)row["ID"];
				obj.Name = (string)row["Name"];
				obj.Description = (string)row["Description"];
				_Defects.Add(obj);
			}
			return true;
		}

		public virtual int DefectAdd(ClassDefect obj)
		{
			OleDbCommand Command = new OleDbCommand("INSERT INTO [Defects] ([Name], [Description]) VALUES (@Name, @Description)", Connection);
			Command.Parameters.AddWithValue("@Name", obj.Name);
			Command.Parameters.AddWithValue("@Description", obj.Description);
			try { Command.ExecuteNonQuery(); } catch { return 0; }

			Command.CommandText = "SELECT @@IDENTITY";
			int id = (int)Command.ExecuteScalar();
			if (id != 0)
			{
				obj.ID = id;
				_Defects.Add(obj);
			}
			return id;
		}

		public virtual bool DefectEdit(ClassDefect obj)
		{
			OleDbCommand Command = new OleDbCommand("UPDATE [Defects] SET [Name] = @Name, [Description] = @Description WHERE [ID] = @ID", Connection);
			Command.Parameters.AddWithValue("@Name", obj.Name);
			Command.Parameters.AddWithValue("@Description", obj.Description);
			Command.Parameters.AddWithValue("@ID", obj.ID);
			try { Command.ExecuteNonQuery(); } catch { return false; }

			return true;
		}

		public virtual bool DefectDel(ClassDefect obj)
		{
			OleDbCommand Command = new OleDbCommand("DELETE FROM [Defects] WHERE [ID] = @ID", Connection);
			Command.Parameters.AddWithValue("@ID", obj.ID);
			try { Command.ExecuteNonQuery(); } catch { return false; }

			_Defects.Remove(obj);

			return true;
		}

		//
		// Группы
		//
		public virtual bool GroupsLoad()
		{
			// Same reset-and-rebuild as StoresLoad, starting from the groups whose Parent is 0.
			_Groups.Node.Nodes.Clear();
			_Groups.Count = 0;
			if (Connection.State != ConnectionState.Open) return false;
			GroupLoad(_Groups.Node, 0);
			return true;
		}

		/// <summary>
		/// Builds the tree nodes itself instead of going through _Groups. Each node is keyed "z"
		/// plus the group ID, so group 14 becomes "z14"; it shows the name, carries the ClassGroup
		/// in Tag and uses image key "z". _Groups.Count rises once per node, so after GroupsLoad it
		/// equals the number of groups reachable from Parent 0.
		/// </summary>
		public virtual void GroupLoad(TreeNode ParentNode, int ParentID)
		{
			OleDbCommand Command = new OleDbCommand("SELECT * FROM Groups WHERE [Parent] = @Parent ORDER BY [Name]", Connection);
			Command.Parameters.AddWithValue("@Parent", ParentID);
			Adapter.SelectCommand = Command;
			DataSet ds = new DataSet();
			Adapter.Fill(ds);

			foreach (DataRow row in ds.Tables[0].Rows)
			{
				ClassGroup obj = new ClassGroup();
				obj.ID = (int)row["ID"];
				obj.Parent = (int)row["Parent"];
				obj.Name = (string)row["Name"];
				obj.Description = (string)row["Description"];

				TreeNode Node = new TreeNode();
				Node.Name = "z" + obj.ID;
				Node.Text = obj.Name;
				Node.Tag = obj;
				Node.ImageKey = "z";
				Node.SelectedImageKey = "z";
				ParentNode.Nodes.Add(Node);
				_Groups.Count++;
				GroupLoad(Node, obj.ID);
			}
		}

		/// <summary>
		/// Runs the same descendant walk as StoreSubset over Groups. StocksLoadByFilter uses it to
		/// widen a group filter to the whole branch.
		/// </summary>
		public virtual void GroupSubset(int GroupID, ref string Subset)
		{
			OleDbCommand Command = new OleDbCommand("SELECT * FROM Groups WHERE [Parent] = @ID ORDER BY [Name]", Connection);
			Command.Parameters.AddWithValue("@ID", GroupID);
			Adapter.SelectCommand = Command;
			DataSet ds = new DataSet();
			Adapter.Fill(ds);

			foreach (DataRow row in ds.Tables[0].Rows)
			{
				int ID = (int)row["ID"];
				Subset += "," + ID;
				GroupSubset(ID, ref Subset);
			}
		}

		/// <summary>
		/// Returns the new ID, or 0 on failure. The group tree is not updated here.
		/// </summary>
		public virtual int GroupAdd(ClassGroup obj)
		{
			OleDbCommand Command = new OleDbCommand("INSERT INTO Groups ([Parent], [Name], [Description]) VALUES (@Parent, @Name, @Description)");
			Command.Connection = Connection;
			Command.Parameters.AddWithValue("@Parent", obj.Parent);
			Command.Parameters.AddWithValue("@Name", obj.Name);
			Command.Parameters.AddWithValue("@Description", obj.Description);
			try { Command.ExecuteNonQuery(); } catch { return 0; }

			Command.CommandText = "SELECT @@IDENTITY";
			return (int)Command.ExecuteScalar();
		}

		public virtual bool GroupEdit(ClassGroup obj)
		{
			OleDbCommand Command = new OleDbCommand("UPDATE Groups SET [Parent] = @Parent, [Name] = @Name, [Description] = @Description WHERE [ID] = @ID", Connection);
			Command.Parameters.AddWithValue("@Parent", obj.Parent);
			Command.Parameters.AddWithValue("@Name", obj.Name);
			Command.Parameters.AddWithValue("@Description", obj.Description);
			Command.Parameters.AddWithValue("@ID", obj.ID);
			try { Command.ExecuteNonQuery(); } catch { return false; }

			return true;
		}

		/// <summary>
		/// Deletes this one group only. Child groups and components that name it are not changed
		/// here.
		/// </summary>
		public virtual bool GroupDel(int ID)
		{
			OleDbCommand Command = new OleDbCommand("DELETE FROM Groups WHERE [ID] = @ID", Connection);
			Command.Parameters.AddWithValue("@ID", ID);
			try { Command.ExecuteNonQuery(); } catch { return false; }

			return true;
		}

		/// <summary>
		/// Counts by loading every Component row, photos included, into a DataSet and taking the
		/// row count, so the cost grows with the whole table.
		/// </summary>
		public virtual int ComponentsCount()
		{
			OleDbCommand Command = new OleDbCommand("SELECT * FROM Component", Connection);
			Adapter.SelectCommand = Command;
			DataSet ds = new DataSet();
			Adapter.Fill(ds);
			return ds.Tables[0].Rows.Count;
		}

		// Загрузка комплектующих по родителю без учета фильтра
		public virtual bool ComponentsLoadByParent(int ParentID, BindingList<ClassComponent> Components)
		{
			// Walks the group tree below ParentID depth first. For each child group it appends
			// that group's components through ComponentsLoad and then descends into the child.
			// Components of ParentID itself are not loaded, and Components is never cleared, so
			// results accumulate. Example: parent 0 with child A, which has child A1, yields A's
			// components, then A1's, then those of A's next sibling.
			if (Connection.State != ConnectionState.Open) return false;

			OleDbCommand Command = new OleDbCommand("SELECT * FROM Groups WHERE [Parent] = @Parent ORDER BY [Name]", Connection);
			Command.Parameters.AddWithValue("@Parent", ParentID);
			Adapter.SelectCommand = Command;
			DataSet ds = new DataSet();
			Adapter.Fill(ds);

			foreach (DataRow row in ds.Tables[0].Rows)
			{
				int GroupID = (int)row["ID"];
				ClassFilter Filter = new ClassFilter();
				Filter.IsGroup = true;
				Filter.GroupID = GroupID;
				if (!ComponentsLoad(Filter, Components)) return false;
				ComponentsLoadByParent(GroupID, Components);
			}
			return true;
		}

		public virtual bool ComponentsLoad(ClassFilter Filter, BindingList<ClassComponent> Components)
		{
			if (Connection.State != ConnectionState.Open) return false;

			// The WHERE starts with 1 = 1 so every optional filter below can be appended the same
			// way with AND. Group and manufacturer IDs are integers pasted into the text, while
			// the two text searches use parameters.
			string sql = "SELECT Component.*, Manufact.Name, [Unit.Symbol], Store.Name FROM Component, Manufact, Unit, Store, Component LEFT JOIN Manufact ON (Component.Manufact = Manufact.ID), Component LEFT JOIN Unit ON (Component.Unit = Unit.ID), Component LEFT JOIN Store ON (Component.Store = Store.ID) WHERE 1 = 1";
			if (Filter.IsName) sql += " AND [Component.Name] LIKE @CompName";
			if (Filter.IsGroup) sql += " AND [Group] = " + Filter.GroupID;
			if (Filter.IsNameOrVendorCode) sql += " AND ([Component.Name] LIKE @NameOr OR [VendorCode] LIKE @VendorCode)";
			if (Filter.Manufact != null) sql += " AND [Component.Manufact] = " + Filter.Manufact.ID;
			// Any OrderBy value not listed adds no ORDER BY, so rows come back in whatever order
			// Jet returns them.
			switch (Filter.OrderBy)
			{
				case ClassFilter.enumOrder.Name: sql += " ORDER BY [Component.Name]"; break;
				case ClassFilter.enumOrder.Number: sql += " ORDER BY [PartNumber]"; break;
				case ClassFilter.enumOrder.Manufact: sql += " ORDER BY [Manufact.Name]"; break;
			}

			OleDbCommand Command = new OleDbCommand(sql, Connection);
			// Parameters are added in the order of their placeholders above: CompName, then NameOr
			// and VendorCode. Both placeholders of the name-or-code filter get the same pattern,
			// so "abc" becomes "%abc%" and matches names or vendor codes containing it anywhere.
			if (Filter.IsName) Command.Parameters.AddWithValue("@CompName", "%" + Filter.CompName + "%");
			if (Filter.IsNameOrVendorCode)
			{
				Command.Parameters.AddWithValue("@NameOr", "%" + Filter.CompName + "%");
				Command.Parameters.AddWithValue("@VendorCode", "%" + Filter.CompName + "%");
			}
			Adapter.SelectCommand = Command;
			DataSet ds = new DataSet();
			Adapter.Fill(ds);

			// Components is not cleared, so repeated calls append. ID, Group, Component.Name,
			// Description and Manufact must be non-null. The joined names and optional columns are
			// read only when present, under table-qualified keys such as Component.Name where two
			// tables share a column name.
			foreach (DataRow row in ds.Tables[0].Rows)
			{
				ClassComponent obj = new ClassComponent();
				obj.ID = (int)row["ID"];
				obj.Group = (int)row["Group"];
				obj.Name = (string)row["Component.Name"];
				obj.Description = (string)row["Description"];
				if (!row.IsNull("PartNumber")) obj.PartNumber = (string)row["PartNumber"];
				obj.ManufacturerID = (int)row["Manufact"];
				if (!row.IsNull("Manufact.Name")) obj.ManufactName = (string)row["Manufact.Name"];
				if (!row.IsNull("Store")) obj.Store.ID = (int)row["Store"];
				if (!row.IsNull("Store.Name")) obj.Store.Name = (string)row["Store.Name"];
				// PriceMethod is stored as an integer and cast to the enum, which does not check
				// that the value is defined. PriceValue is a Jet single and arrives as float.
				if (!row.IsNull("PriceMethod")) obj.PriceMethod = (ClassComponent.ePriceMethod)row["PriceMethod"];
				if (!row.IsNull("PriceValue")) obj.PriceValue = (float)row["PriceValue"];
				if (!row.IsNull("Unit")) obj.Unit.ID = (int)row["Unit"];
				if (!row.IsNull("Unit.Symbol")) obj.Unit.Symbol = (string)row["Unit.Symbol"];
				if (!row.IsNull("VendorCode")) obj.VendorCode = (string)row["VendorCode"];
				if (!row.IsNull("Photo")) obj.olePhoto = (byte[])row["Photo"];
				if (!row.IsNull("MinQty")) obj.MinQty = (int)row["MinQty"];
				Components.Add(obj);
			}

			return true;
		}

		/// <summary>
		/// Fills the given object from the row with that ID and returns false, leaving obj
		/// untouched, when no such row exists. Only the fields read here are set. Store name,
		/// pricing and photo are not read, so they keep whatever obj held before.
		/// </summary>
		public virtual bool ComponentLoad(int ComponentID, ClassComponent obj)
		{
			if (Connection.State != ConnectionState.Open) return false;

			string sql = "SELECT Component.*, Manufact.Name, [Unit.Symbol] FROM Component, Manufact, Unit, Component LEFT JOIN Manufact ON (Component.Manufact = Manufact.ID), Component LEFT JOIN Unit ON (Component.Unit = Unit.ID) WHERE [Component.ID] = @ID";
			OleDbCommand Command = new OleDbCommand(sql, Connection);
			Command.Parameters.AddWithValue("@ID", ComponentID);
			Adapter.SelectCommand = Command;
			DataSet ds = new DataSet();
			Adapter.Fill(ds);
			if (ds.Tables[0].Rows.Count == 0) return false;

			DataRow row = ds.Tables[0].Rows[0];
			obj.ID = (int)row["ID"];
			obj.Group = (int)row["Group"];
			obj.Name = (string)row["Component.Name"];
			if (!row.IsNull("PartNumber")) obj.PartNumber = (string)row["PartNumber"];
			obj.ManufacturerID = (int)row["Manufact"];
			if (!row.IsNull("Manufact.Name")) obj.ManufactName = (string)row["Manufact.Name"];
			if (!row.IsNull("Store")) obj.Store.ID = (int)row["Store"];
			obj.Description = (string)row["Description"];
			if (!row.IsNull("Unit")) obj.Unit.ID = (int)row["Unit"];
			if (!row.IsNull("Unit.Symbol")) obj.Unit.Symbol = (string)row["Unit.Symbol"];
			if (!row.IsNull("VendorCode")) obj.VendorCode = (string)row["VendorCode"];
			if (!row.IsNull("MinQty")) obj.MinQty = (int)row["MinQty"];

			return true;
		}

		/// <summary>
		/// A store or unit ID of 0 means none and is written as DBNull, so the column stays empty
		/// rather than holding 0, which names no row. The photo is not part of the insert;
		/// ComponentPhotoSave writes it separately. The method returns the new ID, or 0 on failure,
		/// and updates no cache.
		/// </summary>
		public virtual int ComponentAdd(ClassComponent obj)
		{
			OleDbCommand Command = new OleDbCommand("INSERT INTO Component ([Group], [Name], [PartNumber], [Manufact], [Store], [Description], [PriceMethod], [PriceValue], [Unit], [VendorCode], [MinQty]) VALUES (@Group, @Name, @PartNumber, @Manufact, @Store, @Description, @PriceMethod, @PriceValue, @Unit, @VendorCode, @MinQty)", Connection);
			Command.Parameters.AddWithValue("@Group", obj.Group);
			Command.Parameters.AddWithValue("@Name", obj.Name);
			Command.Parameters.AddWithValue("@PartNumber", obj.PartNumber);
			Command.Parameters.AddWithValue("@Manufact", obj.ManufacturerID);
			if (obj.Store.ID != 0) Command.Parameters.AddWithValue("@Store", obj.Store.ID); else Command.Parameters.AddWithValue("@Store", DBNull.Value);
			Command.Parameters.AddWithValue("@Description", obj.Description);
			Command.Parameters.AddWithValue("@PriceMethod", obj.PriceMethod);
			Command.Parameters.AddWithValue("@PriceValue", obj.PriceValue);
			if (obj.Unit.ID != 0) Command.Parameters.AddWithValue("@Unit", obj.Unit.ID); else Command.Parameters.AddWithValue("@Unit", DBNull.Value);
			Command.Parameters.AddWithValue("@VendorCode", obj.VendorCode);
			Command.Parameters.AddWithValue("@MinQty", obj.MinQty);
			try { Command.ExecuteNonQuery(); } catch { return 0; }

			Command.CommandText = "SELECT @@IDENTITY";
			return (int)Command.ExecuteScalar();
		}

		/// <summary>
		/// Eleven values and then the ID are added in exactly the order of the SET list and WHERE.
		/// Store and Unit follow the same zero-means-DBNull rule as ComponentAdd.
		/// </summary>
		public virtual bool ComponentEdit(ClassComponent obj)
		{
			OleDbCommand Command = new OleDbCommand("UPDATE Component SET [Group] = @Group, [Name] = @Name, [PartNumber] = @PartNumber, [Manufact] = @Manufact, [Store] = @Store, [Description] = @Description, [PriceMethod] = @PriceMethod, [PriceValue] = @PriceValue, [Unit] = @Unit, [VendorCode] = @VendorCode, [MinQty] = @MinQty WHERE [ID] = @ID", Connection);
			Command.Parameters.AddWithValue("@Group", obj.Group);
			Command.Parameters.AddWithValue("@Name", obj.Name);
			Command.Parameters.AddWithValue("@PartNumber", obj.PartNumber);
			Command.Parameters.AddWithValue("@Manufact", obj.ManufacturerID);
			if (obj.Store.ID != 0) Command.Parameters.AddWithValue("@Store", obj.Store.ID); else Command.Parameters.AddWithValue("@Store", DBNull.Value);
			Command.Parameters.AddWithValue("@Description", obj.Description);
			Command.Parameters.AddWithValue("@PriceMethod", obj.PriceMethod);
			Command.Parameters.AddWithValue("@PriceValue", obj.PriceValue);
			if (obj.Unit.ID != 0) Command.Parameters.AddWithValue("@Unit", obj.Unit.ID); else Command.Parameters.AddWithValue("@Unit", DBNull.Value);
			Command.Parameters.AddWithValue("@VendorCode", obj.VendorCode);
			Command.Parameters.AddWithValue("@MinQty", obj.MinQty);
			Command.Parameters.AddWithValue("@ID", obj.ID);
			try { Command.ExecuteNonQuery(); } catch { return false; }

			return true;
		}

		/// <summary>
		/// Deletes only the component row. Stock and record rows naming it are not changed here.
		/// </summary>
		public virtual bool ComponentDel(int ID)
		{
			OleDbCommand Command = new OleDbCommand("DELETE FROM Component WHERE [ID] = @ID", Connection);
			Command.Parameters.AddWithValue("@ID", ID);
			try { Command.ExecuteNonQuery(); } catch { return false; }
			return true;
		}

		/// <summary>
		/// Duplicate check: returns true when some other component, one with a different ID, has
		/// the same name, manufacturer and part number. Passing an object with ID 0, as for one not
		/// yet saved, compares against every row. All matching rows are fetched only to test
		/// whether any came back.
		/// </summary>
		public virtual bool ComponentFind(ClassComponent obj)
		{
			OleDbCommand Command = new OleDbCommand("SELECT Component.*, Manufact.Name FROM Component, Manufact, Component LEFT JOIN Manufact ON (Component.Manufact = Manufact.ID) WHERE [Component.ID] <> @ID AND [Component.Name] = @Name AND [Component.Manufact] = @Manufact AND [Component.PartNumber] = @PartNumber");
			Command.Connection = Connection;
			Command.Parameters.AddWithValue("@ID", obj.ID);
			Command.Parameters.AddWithValue("@Name", obj.Name);
			Command.Parameters.AddWithValue("@Manufact", obj.ManufacturerID);
			Command.Parameters.AddWithValue("@PartNumber", obj.PartNumber);
			Adapter.SelectCommand = Command;
			DataSet ds = new DataSet();
			Adapter.Fill(ds);
			if (ds.Tables[0].Rows.Count == 0) return false;
			return true;
		}

		/// <summary>
		/// A non-null Photo replaces Img, and a null Photo leaves Img as passed in. When no row has
		/// that ID, ExecuteScalar returns null, which passes the DBNull test and sets Img to null.
		/// Any database error yields false.
		/// </summary>
		public virtual bool ComponentPhotoLoad(int ID, ref byte[] Img)
		{
			OleDbCommand Command = new OleDbCommand("SELECT [Photo] FROM Component WHERE [ID] = @ID", Connection);
			Command.Parameters.AddWithValue("@ID", ID);
			try
			{
				object res = Command.ExecuteScalar();
				if (res != DBNull.Value) Img = (byte[])res;
			}
			catch
			{
				return false;
			}
			return true;
		}

		public virtual bool ComponentPhotoSave(int ID, byte[] Img)
		{
			OleDbCommand Command = new OleDbCommand("UPDATE Component SET [Photo] = @Img WHERE [ID] = @ID", Connection);
			// The parameter is declared VarBinary explicitly so a byte array binds as binary data,
			// and a null Img, sent as DBNull, clears the stored photo. @Img is added before @ID to
			// match the placeholder order.
			Command.Parameters.Add("@Img", OleDbType.VarBinary);
			if (Img != null) Command.Parameters["@Img"].Value = Img; else Command.Parameters["@Img"].Value = DBNull.Value;
			Command.Parameters.AddWithValue("@ID", ID);
			try { Command.ExecuteNonQuery(); } catch { return false; }
			return true;
		}

		//
		// Техника
		//
		public virtual bool VehiclesLoad()
		{
			// Same reset-and-rebuild as StoresLoad, starting from the vehicles whose Parent is 0.
			_Vehicles.Node.Nodes.Clear();
			_Vehicles.Count = 0;
			if (Connection.State != ConnectionState.Open) return false;
			VehicleLoad(_Vehicles.Node, 0);
			return true;
		}

		/// <summary>
		/// Builds nodes exactly as GroupLoad does: key "z" plus ID, image key "z", the ClassVehicle
		/// in Tag, and one Count increment per node. Name and Description are required. Year,
		/// Volume, Owner and Phone are optional because step 3 added them empty to existing
		/// vehicles.
		/// </summary>
		private void VehicleLoad(TreeNode ParentNode, int ParentID)
		{
			OleDbCommand Command = new OleDbCommand("SELECT * FROM Vehicle WHERE [Parent] = @Parent ORDER BY [Name]", Connection);
			Command.Parameters.AddWithValue("@Parent", ParentID);
			Adapter.SelectCommand = Command;
			DataSet ds = new DataSet();
			Adapter.Fill(ds);

			foreach (DataRow row in ds.Tables[0].Rows)
			{
				ClassVehicle obj = new ClassVehicle();
				obj.ID = (int)row["ID"];
				obj.Parent = (int)row["Parent"];
				obj.Name = (string)row["Name"];
				obj.Description = (string)row["Description"];
				if (!row.IsNull("Year")) obj.Year = (string)row["Year"];
				if (!row.IsNull("Volume")) obj.Volume = (string)row["Volume"];
				if (!row.IsNull("Owner")) obj.Owner = (string)row["Owner"];
				if (!row.IsNull("Phone")) obj.Phone = (string)row["Phone"];

				TreeNode Node = new TreeNode();
				Node.Name = "z" + obj.ID;
				Node.Text = obj.Name;
				Node.Tag = obj;
				Node.ImageKey = "z";
				Node.SelectedImageKey = "z";
				ParentNode.Nodes.Add(Node);
				_Vehicles.Count++;
				VehicleLoad(Node, obj.ID);
			}
		}

		/// <summary>
		/// Returns the vehicle's name, or an empty string both when no row has that ID and when its
		/// name is null; callers cannot tell these two cases apart from the result.
		/// </summary>
		public virtual string VehicleLoadName(int VehicleID)
		{
			OleDbCommand Command = new OleDbCommand("SELECT * FROM [Vehicle] WHERE [ID] = @VehicleID", Connection);
			Command.Parameters.AddWithValue("@VehicleID", VehicleID);
			Adapter.SelectCommand = Command;
			DataSet ds = new DataSet();
			Adapter.Fill(ds);

			if (ds.Tables[0].Rows.Count == 0) return "";
			DataRow row = ds.Tables[0].Rows[0];
			if (!row.IsNull("Name")) return (string)row["Name"]; else return "";
		}

		/// <summary>
		/// Runs the same descendant walk as StoreSubset over Vehicle, for RecsLoadByVehicle. OleDb
		/// binds by position, so the single value added here fills the query's one placeholder
		/// whatever its name.
		/// </summary>
		private void VehicleSubset(int VehicleID, ref string Subset)
		{
			OleDbCommand Command = new OleDbCommand("SELECT * FROM Vehicle WHERE [Parent] = @VehicleID ORDER BY [Name]", Connection);
			Command.Parameters.AddWithValue("@ParentID", VehicleID);
			Adapter.SelectCommand = Command;
			DataSet ds = new DataSet();
			Adapter.Fill(ds);

			foreach (DataRow row in ds.Tables[0].Rows)
			{
				int ID = (int)row["ID"];
				Subset += "," + ID;
				VehicleSubset(ID, ref Subset);
			}
		}

		public virtual int VehicleAdd(ClassVehicle obj)
		{
			OleDbCommand Command = new OleDbCommand("INSERT INTO Vehicle ([Parent], [Name], [Description], [Year], [Volume], [Owner], [Phone]) VALUES (@Parent, @Name, @Description, @Year, @Volume, @Owner, @Phone)");
			Command.Connection = Connection;
			Command.Parameters.AddWithValue("@Parent", obj.Parent);
			Command.Parameters.AddWithValue("@Name", obj.Name);
			Command.Parameters.AddWithValue("@Description", obj.Description);
			Command.Parameters.AddWithValue("@Year", obj.Year);
			Command.Parameters.AddWithValue("@Volume", obj.Volume);
			Command.Parameters.AddWithValue("@Owner", obj.Owner);
			Command.Parameters.AddWithValue("@Phone", obj.Phone);
			try { Command.ExecuteNonQuery(); } catch { return 0; }

			Command.CommandText = "SELECT @@IDENTITY";
			return (int)Command.ExecuteScalar();
		}

		public virtual bool VehicleEdit(ClassVehicle obj)
		{
			OleDbCommand Command = new OleDbCommand("UPDATE Vehicle SET [Parent] = @Parent, [Name] = @Name, [Description] = @Description, [Year] = @Year, [Volume] = @Volume, [Owner] = @Owner, [Phone] = @Phone WHERE [ID] = @ID", Connection);
			Command.Parameters.AddWithValue("@Parent", obj.Parent);
			Command.Parameters.AddWithValue("@Name", obj.Name);
			Command.Parameters.AddWithValue("@Description", obj.Description);
			Command.Parameters.AddWithValue("@Year", obj.Year);
			Command.Parameters.AddWithValue("@Volume", obj.Volume);
			Command.Parameters.AddWithValue("@Owner", obj.Owner);
			Command.Parameters.AddWithValue("@Phone", obj.Phone);
			Command.Parameters.AddWithValue("@ID", obj.ID);
			try { Command.ExecuteNonQuery(); } catch { return false; }

			return true;
		}

		/// <summary>
		/// Deletes every vehicle in one transaction and rebuilds the now empty tree. Documents that
		/// refer to vehicles are not changed here.
		/// </summary>
		public virtual bool VehiclesDel()
		{
			Transaction = Connection.BeginTransaction();

			OleDbCommand Command = new OleDbCommand("DELETE * FROM Vehicle", Connection);
			Command.Transaction = Transaction;
			try { Command.ExecuteNonQuery(); } catch { Transaction.Rollback(); return false; }

			Transaction.Commit();
			if (!VehiclesLoad()) return false;
			return true;
		}

		public virtual bool VehicleDel(int ID)
		{
			OleDbCommand Command = new OleDbCommand("DELETE FROM Vehicle WHERE [ID] = @ID", Connection);
			Command.Parameters.AddWithValue("@ID", ID);
			try { Command.ExecuteNonQuery(); } catch { return false; }
			return true;
		}

		//
		// Валюты
		//
		public virtual bool CurrenciesLoad()
		{
			// Sorted by name, which is also the order BaseCurrency falls back on. Rate is a Jet
			// single read as float, and all five columns must be non-null.
			_Currencies.Clear();
			if (Connection.State != ConnectionState.Open) return false;

			OleDbCommand Command = new OleDbCommand("SELECT * FROM Curr ORDER BY [Name]", Connection);
			Adapter.SelectCommand = Command;
			DataSet ds = new DataSet();
			Adapter.Fill(ds);

			foreach (DataRow row in ds.Tables[0].Rows)
			{
				ClassCurrency obj = new ClassCurrency();
				obj.ID = (int)row["ID"];
				obj.Name = (string)row["Name"];
				obj.Symbol = (string)row["Symbol"];
				obj.Code = (string)row["Code"];
				obj.Rate = (float)row["Rate"];
				_Currencies.Add(obj);
			}
			return true;
		}

		/// <summary>
		/// Name, Symbol and Code are unique since step 9, so a duplicate in any of them makes the
		/// insert fail and 0 is returned. On success the new currency is appended at the end of the
		/// cache.
		/// </summary>
		public virtual int CurrencyAdd(ClassCurrency obj)
		{
			OleDbCommand Command = new OleDbCommand("INSERT INTO Curr ([Name], [Symbol], [Code], [Rate]) VALUES (@Name, @Symbol, @Code, @Rate)", Connection);
			Command.Parameters.AddWithValue("@Name", obj.Name);
			Command.Parameters.AddWithValue("@Symbol", obj.Symbol);
			Command.Parameters.AddWithValue("@Code", obj.Code);
			Command.Parameters.AddWithValue("@Rate", obj.Rate);
			try { Command.ExecuteNonQuery(); } catch { return 0; }

			Command.CommandText = "SELECT @@IDENTITY";
			int id = (int)Command.ExecuteScalar();
			if (id != 0)
			{
				obj.ID = id;
				_Currencies.Add(obj);
			}
			return id;
		}

		public virtual bool CurrencyEdit(ClassCurrency obj)
		{
			OleDbCommand Command = new OleDbCommand("UPDATE Curr SET [Name] = @Name, [Symbol] = @Symbol, [Code] = @Code, [Rate] = @Rate WHERE [ID] = @ID", Connection);
			Command.Parameters.AddWithValue("@Name", obj.Name);
			Command.Parameters.AddWithValue("@Symbol", obj.Symbol);
			Command.Parameters.AddWithValue("@Code", obj.Code);
			Command.Parameters.AddWithValue("@Rate", obj.Rate);
			Command.Parameters.AddWithValue("@ID", obj.ID);
			try { Command.ExecuteNonQuery(); } catch { return false; }

			return true;
		}

		/// <summary>
		/// Deletes every currency in one statement and empties the cache only if that succeeds.
		/// While Info or documents still point at a currency through the foreign keys from steps 11
		/// and 12, the delete is rejected and false is returned.
		/// </summary>
		public virtual bool CurrencyDelAll()
		{
			OleDbCommand Command = new OleDbCommand("DELETE FROM Curr", Connection);
			try { Command.ExecuteNonQuery(); } catch { return false; }

			_Currencies.Clear();

			return true;
		}

		public virtual bool CurrencyDel(ClassCurrency obj)
		{
			OleDbCommand Command = new OleDbCommand("DELETE FROM Curr WHERE [ID] = @ID", Connection);
			Command.Parameters.AddWithValue("@ID", obj.ID);
			try { Command.ExecuteNonQuery(); } catch { return false; }

			_Currencies.Remove(obj);

			return true;
		}

		//
		// Документы
		//
		public virtual int DocsCount()
		{
			// Counts documents by loading every Doc row into a DataSet, as ComponentsCount does
			// for components.
			OleDbCommand Command = new OleDbCommand("SELECT * FROM Doc", Connection);
			Adapter.SelectCommand = Command;
			DataSet ds = new DataSet();
			Adapter.Fill(ds);
			return ds.Tables[0].Rows.Count;
		}

		/// <summary>
		/// Proposes the next number for a kind by reading DocN of the newest document of that kind,
		/// the one with the highest ID, and adding 1. "41" gives 42. A number that does not parse,
		/// such as "A-7", leaves DocNo at 0 and gives 1. With no documents, ExecuteScalar returns
		/// null, which passes the DBNull test, fails TryParse and also gives 1.
		/// </summary>
		public virtual int DocsGetAutoNo(ClassDoc.enumKind Kind)
		{
			int DocNo = 0;
			OleDbCommand Command = new OleDbCommand("SELECT TOP 1 [DocN] FROM [Doc] WHERE [Kind] = @Kind ORDER BY [ID] DESC", Connection);
			Command.Parameters.AddWithValue("@Kind", (int)Kind);
			object res = Command.ExecuteScalar();
			if (res != DBNull.Value) int.TryParse((string)res, out DocNo);
			DocNo++;
			return DocNo;
		}

		/// <summary>
		/// Clears Docs and loads one kind of document, newest first. Input documents join
		/// Providers; every other kind joins Vehicle and Person instead, so the rows carry
		/// different columns and the reading loop branches on the same Kind. Currency comes from a
		/// left join, so documents without one still appear, with obj.Curr left at its defaults.
		/// </summary>
		public virtual bool DocsLoad(ClassDoc.enumKind Kind, BindingList<ClassDoc> Docs)
		{
			Docs.Clear();
			if (Connection.State != ConnectionState.Open) return false;

			string sql = "SELECT Doc.*, [Curr.ID], [Curr.Name],";
			if (Kind == ClassDoc.enumKind.Input) sql += " Providers.Name FROM Doc, Curr, Providers, Doc LEFT JOIN Providers ON (Doc.Provider = Providers.ID),";
			else sql += " Vehicle.Name, Vehicle.Parent, Person.FIO, [Person.Position] FROM Doc, Curr, Vehicle, Person, Doc LEFT JOIN Vehicle ON (Doc.Vehicle = Vehicle.ID), Doc LEFT JOIN Person ON (Doc.PersonID = Person.ID),";
			sql += " Doc LEFT JOIN Curr ON (Doc.CurrID = Curr.ID) WHERE [Kind] = @Kind ORDER BY [Data] DESC";

			OleDbCommand Command = new OleDbCommand(sql, Connection);
			Command.Parameters.AddWithValue("@Kind", (int)Kind);
			Adapter.SelectCommand = Command;
			DataSet ds = new DataSet();
			Adapter.Fill(ds);

			foreach (DataRow row in ds.Tables[0].Rows)
			{
				ClassDoc obj = new ClassDoc();
				obj.ID = (int)row["ID"];
				obj.Kind = (ClassDoc.enumKind)row["Kind"];
				obj.Data = (DateTime)row["Data"];
				obj.DocN = (string)row["DocN"];
				if (Kind == ClassDoc.enumKind.Input)
				{
					if (!row.IsNull("Provider")) obj.Provider = (int)row["Provider"];
					if (!row.IsNull("Name")) obj.ProviderName = (string)row["Name"];
				}
				else
				{
					if (!row.IsNull("Vehicle")) obj.Vehicle.ID = (int)row["Vehicle"];
					if (!row.IsNull("Name")) obj.Vehicle.Name = (string)row["Name"];
					if (!row.IsNull("Parent")) obj.Vehicle.Parent = (int)row["Parent"];
					if (!row.IsNull("FIO")) obj.Person.FIO = (string)row["FIO"];
					if (!row.IsNull("Person.Position")) obj.Person.Position = (string)row["Person.Position"];
				}
				if (!row.IsNull("Curr.ID")) obj.Curr.ID = (int)row["Curr.ID"]; 
				if (!row.IsNull("Curr.Name")) obj.Curr.Name = (string)row["Curr.Name"]; 
				if (!row.IsNull("Note")) obj.Note = (string)row["Note"];

				Docs.Add(obj);
			}
			return true;
		}

		public virtual bool DocsDel()
		{
			// In one transaction, deletes all records first and then all documents. An empty
			// filter makes RecsDel delete every Rec row, so no record is left pointing at a
			// removed document. Stock balances are not changed.
			Transaction = Connection.BeginTransaction();

			ClassFilterRec Filter = new ClassFilterRec();
			if (!RecsDel(Filter)) { Transaction.Rollback(); return false; }

			OleDbCommand Command = new OleDbCommand("DELETE * FROM Doc", Connection);
			Command.Transaction = Transaction;
			try { Command.ExecuteNonQuery(); } catch { Transaction.Rollback(); return false; }

			Transaction.Commit();
			return true;
		}

		public virtual bool DocAddFull(ClassDoc Doc, BindingList<ClassRec> Recs)
		{
			// Saves a document with its records as one transaction. A document with ID 0 is
			// inserted first; an existing one keeps its ID and gets the records appended. Each
			// record is inserted and then stock is adjusted. Any failure rolls back everything,
			// including the document insert: if the second of three output records asks for more
			// than its stock row holds, nothing is saved. With no records, only the document is
			// written.
			Transaction = Connection.BeginTransaction();

			// Если новый документ, то добавляем
			int DocID = 0;
			if (Doc.ID == 0)
			{
				DocID = DocAdd(Doc);
				if (DocID == 0) { Transaction.Rollback(); return false; }
			}
			else
			{
				DocID = Doc.ID;
			}

			// Добавляем записи и корректируем остатки на складе
			for (int i = 0; i < Recs.Count; i++)
			{
				if (!RecAdd(DocID, Recs[i])) { Transaction.Rollback(); return false; }
				bool Res = false;
				switch (Doc.Kind)
				{
					// Input adds to the document's store at the record's price, which overwrites
					// an existing row's price when positive. Output subtracts from the stock row
					// the record names and ignores price. A record on a document of any other kind
					// leaves Res false and rolls everything back.
					case ClassDoc.enumKind.Input: Res = StockAdd(Doc.Store.ID, Recs[i].Comp.ID, Recs[i].Num, Recs[i].Price); break;
					case ClassDoc.enumKind.Output: Res = StockSub(Recs[i].Comp.StockID, Recs[i].Num); break;
				}
				if (!Res) { Transaction.Rollback(); return false; }
			}

			Transaction.Commit();
			return true;
		}

		/// <summary>
		/// Runs inside DocAddFull's transaction. Depending on Kind, only one of Provider and
		/// Vehicle is filled and the other is written as DBNull. A zero provider, vehicle, currency
		/// or person ID also becomes DBNull, so those columns stay empty. Returns the new ID, or 0.
		/// </summary>
		private int DocAdd(ClassDoc Doc)
		{
			OleDbCommand Command = new OleDbCommand("INSERT INTO Doc ([Kind], [Data], [DocN], [Provider], [Vehicle], [CurrID], [Note], [PersonID]) VALUES (@Kind, @Data, @DocN, @Provider, @Vehicle, @CurrID, @Note, @PersonID)", Connection);
			Command.Transaction = Transaction;
			Command.Parameters.AddWithValue("@Kind", Doc.Kind);
			Command.Parameters.AddWithValue("@Data", Doc.Data);
			Command.Parameters.AddWithValue("@DocN", Doc.DocN);
			if (Doc.Kind == ClassDoc.enumKind.Input)
			{
				if (Doc.Provider != 0) Command.Parameters.AddWithValue("@Provider", Doc.Provider); else Command.Parameters.AddWithValue("@Provider", DBNull.Value);
				Command.Parameters.AddWithValue("@Vehicle", DBNull.Value);
			}
			else
			{
				Command.Parameters.AddWithValue("@Provider", DBNull.Value);
				if (Doc.Vehicle.ID != 0) Command.Parameters.AddWithValue("@Vehicle", Doc.Vehicle.ID); else Command.Parameters.AddWithValue("@Vehicle", DBNull.Value);
			}
			if (Doc.Curr.ID != 0) Command.Parameters.AddWithValue("@CurrID", Doc.Curr.ID); else Command.Parameters.AddWithValue("@CurrID", DBNull.Value);
			Command.Parameters.AddWithValue("@Note", Doc.Note);
			if (Doc.Person.ID != 0) Command.Parameters.AddWithValue("@PersonID", Doc.Person.ID); else Command.Parameters.AddWithValue("@PersonID", DBNull.Value);
			try { Command.ExecuteNonQuery(); } catch { return 0; }

			Command.CommandText = "SELECT @@IDENTITY";
			return (int)Command.ExecuteScalar();
		}

		/// <summary>
		/// Builds the SET list for the document's kind: input documents update Provider, all others
		/// Vehicle. The parameter adds below branch on the same test to keep positions aligned.
		/// Records and stock are not changed.
		/// </summary>
		public virtual bool DocEdit(ClassDoc Doc)
		{
			string sql = "UPDATE Doc SET [Data] = @Data, [DocN] = @DocN";
			if (Doc.Kind == ClassDoc.enumKind.Input) sql += ", [Provider] = @Provider"; else sql += ", [Vehicle] = @Vehicle";
			sql += " , [CurrID] = @CurrID, [Note] = @Note";
			sql += " WHERE [ID] = @ID";

			OleDbCommand Command = new OleDbCommand(sql, Connection);
			Command.Transaction = Transaction;
			Command.Parameters.AddWithValue("@Data", Doc.Data);
			Command.Parameters.AddWithValue("@DocN", Doc.DocN);
			if (Doc.Kind == ClassDoc.enumKind.Input)
			{
				if (Doc.Provider != 0) Command.Parameters.AddWithValue("@Provider", Doc.Provider); else Command.Parameters.AddWithValue("@Provider", DBNull.Value);
			}
			else
			{
				if (Doc.Vehicle.ID != 0) Command.Parameters.AddWithValue("@Vehicle", Doc.Vehicle.ID); else Command.Parameters.AddWithValue("@Vehicle", DBNull.Value);
			}
			if (Doc.Curr.ID != 0) Command.Parameters.AddWithValue("@CurrID", Doc.Curr.ID); else Command.Parameters.AddWithValue("@CurrID", DBNull.Value);
			Command.Parameters.AddWithValue("@Note", Doc.Note);
			Command.Parameters.AddWithValue("@ID", Doc.ID);
			try { Command.ExecuteNonQuery(); } catch { return false; }

			return true;
		}

		public virtual bool DocDel(int DocID)
		{
			// Removes the document's records and then the document in one transaction. The stock
			// changes made when the records were saved are not reversed.
			Transaction = Connection.BeginTransaction();
			ClassFilterRec Filter = new ClassFilterRec();
			Filter.DocID = DocID;
			if (!RecsDel(Filter)) { Transaction.Rollback(); return false; }

			// Удаляем запись
			OleDbCommand Command = new OleDbCommand("DELETE FROM Doc WHERE [ID] = @ID", Connection);
			Command.Transaction = Transaction;
			Command.Parameters.AddWithValue("@ID", DocID);
			try { Command.ExecuteNonQuery(); } catch { Transaction.Rollback(); return false; }

			Transaction.Commit();

			return true;
		}

		//
		// Записи
		//
		public virtual bool RecsLoad(int DocID, List<ClassRec> Recs)
		{
			// Clears Recs and loads one document's records in ID order, numbering them 1, 2, 3 in
			// SN. Component name, Num and Price are required; the rest come from left joins and
			// are read only when present. The record's own Store goes into obj.Comp.Store, the
			// same place RecAdd reads it from.
			Recs.Clear();
			if (Connection.State != ConnectionState.Open) return false;

			string sql = "SELECT Rec.*, Component.Name, Component.PartNumber, Component.VendorCode, Manufact.Name, [Unit.ID], [Unit.Symbol], Store.Name, Defects.Name FROM Rec, Component, Manufact, Unit, Store, Defects, Rec LEFT JOIN Component ON (Rec.Comp = Component.ID), Component LEFT JOIN Manufact ON (Component.Manufact = Manufact.ID), Component LEFT JOIN Unit ON (Component.Unit = Unit.ID), Rec LEFT JOIN Store ON (Rec.Store = Store.ID), Rec LEFT JOIN Defects ON (Rec.DefectID = Defects.ID) WHERE [Doc] = @Doc ORDER BY [Rec.ID]";

			OleDbCommand Command = new OleDbCommand(sql, Connection);
			Command.Parameters.AddWithValue("@Doc", DocID);
			Adapter.SelectCommand = Command;
			DataSet ds = new DataSet();
			Adapter.Fill(ds);

			int n = 0;
			foreach (DataRow row in ds.Tables[0].Rows)
			{
				n++;
				ClassRec obj = new ClassRec();
				obj.SN = n;
				obj.Comp.Name = (string)row["Component.Name"];
				if (!row.IsNull("PartNumber")) obj.Comp.PartNumber = (string)row["PartNumber"];
				if (!row.IsNull("Unit.ID")) obj.Comp.Unit.ID = (int)row["Unit.ID"];
				if (!row.IsNull("Unit.Symbol")) obj.Comp.Unit.Symbol = (string)row["Unit.Symbol"];
				if (!row.IsNull("VendorCode")) obj.Comp.VendorCode = (string)row["VendorCode"];
				if (!row.IsNull("Manufact.Name")) obj.Comp.ManufactName = (string)row["Manufact.Name"];
				obj.Num = (int)row["Num"];
				obj.Price = (float)row["Price"];
				if (!row.IsNull("Store")) obj.Comp.Store.ID = (int)row["Store"];
				if (!row.IsNull("Store.Name")) obj.Comp.Store.Name = (string)row["Store.Name"];
				if (!row.IsNull("Defects.Name")) obj.Defect.Name = (string)row["Defects.Name"];
				if (!row.IsNull("Action")) obj.Action = (int)row["Action"];
				Recs.Add(obj);
			}

			return true;
		}

		public virtual bool RecsLoadByProviders(DateTime dtBegin, DateTime dtEnd, List<ClassRec> Recs)
		{
			Recs.Clear();
			if (Connection.State != ConnectionState.Open) return false;

			// Returns one row per provider name over documents of kind 1 dated within the range. X
			// counts records, Y sums quantities and Z sums quantity times price; they land in SN,
			// Num and Price, so SN holds a record count here. Example: records of 2 at 10 and 3 at
			// 5 give SN 2, Num 5, Price 35. Convert copes with whichever numeric type each
			// aggregate comes back as.
			string sql = "SELECT COUNT([Rec.Comp]) AS X, SUM([Rec.Num]) AS Y, SUM([Rec.Num] * [Rec.Price]) AS Z, Providers.Name FROM Rec, Doc, Providers, Rec LEFT JOIN Doc ON (Rec.Doc = Doc.ID), Doc LEFT JOIN Providers ON (Doc.Provider = Providers.ID) WHERE [Doc.Kind] = 1 AND [Doc.Data] >= @Begin AND [Doc.Data] <= @End GROUP BY [Providers.Name] ORDER BY [Providers.Name]";

			OleDbCommand Command = new OleDbCommand(sql, Connection);
			// Both bounds are cut to midnight with Date, so the range includes dtEnd only for
			// documents whose stored date carries no later time of day. The other date-range
			// reports here truncate their bounds the same way.
			Command.Parameters.AddWithValue("@Begin", dtBegin.Date);
			Command.Parameters.AddWithValue("@End", dtEnd.Date);
			Adapter.SelectCommand = Command;
			DataSet ds = new DataSet();
			Adapter.Fill(ds);

			int n = 0;
			foreach (DataRow row in ds.Tables[0].Rows)
			{
				n++;
				ClassRec obj = new ClassRec();
				obj.SN = (int)row["X"];
				if (!row.IsNull("Name")) obj.Doc.ProviderName = (string)row["Name"];
				obj.Num = Convert.ToInt32(row["Y"]);
				obj.Price = Convert.ToSingle(row["Z"]);
				Recs.Add(obj);
			}

			return true;
		}

		public virtual bool RecsLoadByProvider(int ProviderID, DateTime dtBegin, DateTime dtEnd, List<ClassRec> Recs)
		{
			Recs.Clear();
			if (Connection.State != ConnectionState.Open) return false;

			// Lists the records of one provider's kind-1 documents within the range, sorted by
			// component name and then record ID, and numbered from 1.
			string sql = "SELECT Rec.*, Component.Name, [Unit.ID], [Unit.Symbol] FROM Rec, Doc, Component, Unit, Rec LEFT JOIN Doc ON (Rec.Doc = Doc.ID), Rec LEFT JOIN Component ON (Rec.Comp = Component.ID), Component LEFT JOIN Unit ON (Component.Unit = Unit.ID) WHERE [Doc.Kind] = 1 AND [Doc.Provider] = @ProviderID AND [Doc.Data] >= @Begin AND [Doc.Data] <= @End ORDER BY [Component.Name], [Rec.ID]";

			OleDbCommand Command = new OleDbCommand(sql, Connection);
			Command.Parameters.AddWithValue("@ProviderID", ProviderID);
			Command.Parameters.AddWithValue("@Begin", dtBegin.Date);
			Command.Parameters.AddWithValue("@End", dtEnd.Date);
			Adapter.SelectCommand = Command;
			DataSet ds = new DataSet();
			Adapter.Fill(ds);

			int n = 0;
			foreach (DataRow row in ds.Tables[0].Rows)
			{
				n++;
				ClassRec obj = new ClassRec();
				obj.SN = n;
				obj.Comp.Name = (string)row["Name"];
				obj.Num = (int)row["Num"];
				obj.Price = (float)row["Price"];
				if (!row.IsNull("Unit.ID")) obj.Comp.Unit.ID = (int)row["Unit.ID"];
				if (!row.IsNull("Unit.Symbol")) obj.Comp.Unit.Symbol = (string)row["Unit.Symbol"];
				Recs.Add(obj);
			}

			return true;
		}

		public virtual bool RecsLoadByComponents(DateTime dtBegin, DateTime dtEnd, List<ClassRec> Recs)
		{
			Recs.Clear();
			if (Connection.State != ConnectionState.Open) return false;

			// Lists every record of any kind within the range, copying the document kind into
			// obj.Doc.Kind so callers can tell the kinds apart. Records are numbered in
			// component-name order.
			string sql = "SELECT Rec.*, Doc.Kind, Component.Name, [Unit.ID], [Unit.Symbol] FROM Rec, Doc, Component, Unit, Rec LEFT JOIN Doc ON (Rec.Doc = Doc.ID), Rec LEFT JOIN Component ON (Rec.Comp = Component.ID), Component LEFT JOIN Unit ON (Component.Unit = Unit.ID) WHERE [Doc.Data] >= @Begin AND [Doc.Data] <= @End ORDER BY [Component.Name]";

			OleDbCommand Command = new OleDbCommand(sql, Connection);
			Command.Parameters.AddWithValue("@Begin", dtBegin.Date);
			Command.Parameters.AddWithValue("@End", dtEnd.Date);
			Adapter.SelectCommand = Command;
			DataSet ds = new DataSet();
			Adapter.Fill(ds);

			int n = 0;
			foreach (DataRow row in ds.Tables[0].Rows)
			{
				n++;
				ClassRec obj = new ClassRec();
				obj.SN = n;
				obj.Comp.Name = (string)row["Name"];
				if (!row.IsNull("Unit.ID")) obj.Comp.Unit.ID = (int)row["Unit.ID"];
				if (!row.IsNull("Unit.Symbol")) obj.Comp.Unit.Symbol = (string)row["Unit.Symbol"];
				obj.Doc.Kind = (ClassDoc.enumKind)row["Kind"];
				obj.Num = (int)row["Num"];
				obj.Price = (float)row["Price"];
				Recs.Add(obj);
			}

			return true;
		}

		public virtual bool RecsLoadByComponent(ClassFilterRec Filter, List<ClassRec> Recs)
		{
			Recs.Clear();
			if (Connection.State != ConnectionState.Open) return false;

			// Lists the kind-1 records of one component, optionally limited to the filter's
			// period. The date condition and its two parameters are added only when IsPeriod is
			// set, which keeps placeholders and values aligned.
			string sql = "SELECT Rec.*, Doc.Data, Providers.Name, [Unit.ID], [Unit.Symbol] FROM Rec, Doc, Component, Providers, Unit, Rec LEFT JOIN Doc ON (Rec.Doc = Doc.ID), Rec LEFT JOIN Component ON (Rec.Comp = Component.ID), Doc LEFT JOIN Providers ON (Doc.Provider = Providers.ID), Component LEFT JOIN Unit ON (Component.Unit = Unit.ID) WHERE [Doc.Kind] = 1 AND [Rec.Comp] = @ComponentID";
			if (Filter.IsPeriod) sql += " AND [Doc.Data] >= @Begin AND [Doc.Data] <= @End";
			sql += " ORDER BY [Doc.Data], [Providers.Name]";

			OleDbCommand Command = new OleDbCommand(sql, Connection);
			Command.Parameters.AddWithValue("@ComponentID", Filter.CompID);
			if (Filter.IsPeriod)
			{
				Command.Parameters.AddWithValue("@Begin", Filter.DTBegin.Date);
				Command.Parameters.AddWithValue("@End", Filter.DTEnd.Date);
			}
			Adapter.SelectCommand = Command;
			DataSet ds = new DataSet();
			Adapter.Fill(ds);

			int n = 0;
			foreach (DataRow row in ds.Tables[0].Rows)
			{
				n++;
				ClassRec obj = new ClassRec();
				obj.SN = n;
				obj.Doc.Data = (DateTime)row["Data"];
				if (!row.IsNull("Name")) obj.Doc.ProviderName = (string)row["Name"];
				obj.Num = (int)row["Num"];
				obj.Price = (float)row["Price"];
				if (!row.IsNull("Unit.ID")) obj.Comp.Unit.ID = (int)row["Unit.ID"];
				if (!row.IsNull("Unit.Symbol")) obj.Comp.Unit.Symbol = (string)row["Unit.Symbol"];
				Recs.Add(obj);
			}

			return true;
		}

		public virtual bool RecsLoadByVehicles(DateTime dtBegin, DateTime dtEnd, List<ClassRec> Recs)
		{
			Recs.Clear();
			if (Connection.State != ConnectionState.Open) return false;

			// Totals per vehicle over kind-2 documents: X sums quantities and Y sums quantity
			// times price, stored in Num and Price. Documents without a vehicle fall into one
			// group with null ID, Parent and Name, which leaves obj.Doc.Vehicle at its defaults.
			string sql = "SELECT SUM([Rec.Num]) AS X, SUM([Rec.Num] * [Rec.Price]) AS Y, Vehicle.ID, Vehicle.Parent, Vehicle.Name FROM Rec, Doc, Vehicle, Rec LEFT JOIN Doc ON (Rec.Doc = Doc.ID), Doc LEFT JOIN Vehicle ON (Doc.Vehicle = Vehicle.ID) WHERE [Doc.Kind] = 2 AND [Doc.Data] >= @Begin AND [Doc.Data] <= @End GROUP BY [Vehicle.ID], [Vehicle.Parent], [Vehicle.Name] ORDER BY [Vehicle.Name]";

			OleDbCommand Command = new OleDbCommand(sql, Connection);
			Command.Parameters.AddWithValue("@Begin", dtBegin.Date);
			Command.Parameters.AddWithValue("@End", dtEnd.Date);
			Adapter.SelectCommand = Command;
			DataSet ds = new DataSet();
			Adapter.Fill(ds);

			int n = 0;
			foreach (DataRow row in ds.Tables[0].Rows)
			{
				n++;
				ClassRec obj = new ClassRec();
				obj.SN = n;
				if (!row.IsNull("ID")) obj.Doc.Vehicle.ID = (int)row["ID"];
				if (!row.IsNull("Parent")) obj.Doc.Vehicle.Parent = (int)row["Parent"];
				if (!row.IsNull("Name")) obj.Doc.Vehicle.Name = (string)row["Name"];
				obj.Num = Convert.ToInt32(row["X"]);
				obj.Price = Convert.ToSingle(row["Y"]);
				Recs.Add(obj);
			}

			return true;
		}

		public virtual bool RecsLoadByCompVeh(DateTime dtBegin, DateTime dtEnd, int CompID, List<ClassRecPrim> Recs)
		{
			Recs.Clear();
			if (Connection.State != ConnectionState.Open) return false;

			// Totals per component and vehicle over kind-2 documents. A CompID of 0 or less drops
			// both the component condition and its parameter, so all components are covered.
			// Component.Name is cast unguarded, so a record whose component row is absent from the
			// join throws.
			string sql = "SELECT SUM([Rec.Num]) AS X, SUM([Rec.Num] * [Rec.Price]) AS Y, [Component.Name], [Unit.Symbol], [Vehicle.ID], [Vehicle.Parent], [Vehicle.Name] FROM Rec, Doc, Component, Unit, Vehicle, Rec LEFT JOIN Doc ON (Rec.Doc = Doc.ID), Rec LEFT JOIN Component ON (Rec.Comp = Component.ID), Doc LEFT JOIN Vehicle ON (Doc.Vehicle = Vehicle.ID), Component LEFT JOIN Unit ON (Component.Unit = Unit.ID) WHERE [Doc.Kind] = 2 AND [Doc.Data] >= @Begin AND [Doc.Data] <= @End";
			if (CompID > 0) sql += " AND [Rec.Comp] = @CompID";
			sql += " GROUP BY [Component.Name], [Unit.Symbol], [Vehicle.ID], [Vehicle.Parent], [Vehicle.Name] ORDER BY [Component.Name], [Vehicle.Name]";

			OleDbCommand Command = new OleDbCommand(sql, Connection);
			Command.Parameters.AddWithValue("@Begin", dtBegin.Date);
			Command.Parameters.AddWithValue("@End", dtEnd.Date);
			if (CompID > 0) Command.Parameters.AddWithValue("@CompID", CompID);
			Adapter.SelectCommand = Command;
			DataSet ds = new DataSet();
			Adapter.Fill(ds);

			foreach (DataRow row in ds.Tables[0].Rows)
			{
				ClassRecPrim obj = new ClassRecPrim();
				obj.CompName = (string)row["Component.Name"];
				if (!row.IsNull("Unit.Symbol")) obj.UnitName = (string)row["Unit.Symbol"];
				if (!row.IsNull("Vehicle.ID")) obj.Vehicle.ID = (int)row["Vehicle.ID"];
				if (!row.IsNull("Vehicle.Parent")) obj.Vehicle.Parent = (int)row["Vehicle.Parent"];
				if (!row.IsNull("Vehicle.Name")) obj.Vehicle.Name = (string)row["Vehicle.Name"];
				obj.Count = Convert.ToInt32(row["X"]);
				obj.Summa = Convert.ToSingle(row["Y"]);
				Recs.Add(obj);
			}

			return true;
		}

		public virtual bool RecsLoadByVehicle(DateTime dtBegin, DateTime dtEnd, int VehicleID, List<ClassRec> Recs)
		{
			Recs.Clear();
			if (Connection.State != ConnectionState.Open) return false;

			// Формируем список всех подчиненных элементов дерева в виде строки, разделенной запятыми
			string Subset = VehicleID.ToString();
			// Covers the vehicle and every vehicle under it: Subset starts with VehicleID and
			// VehicleSubset appends descendants, giving for example "4,8,11" for the IN list. The
			// date parameters still line up because the IN list is literal text, not placeholders.
			VehicleSubset(VehicleID, ref Subset);

			OleDbCommand Command = new OleDbCommand("SELECT Rec.*, Doc.Data, [Doc.Vehicle], Component.Name, Component.PartNumber, Manufact.Name, [Vehicle.Name], [Vehicle.Parent] FROM Rec, Doc, Component, Manufact, Vehicle, Rec LEFT JOIN Doc ON (Rec.Doc = Doc.ID), Rec LEFT JOIN Component ON (Rec.Comp = Component.ID), Component LEFT JOIN Manufact ON (Component.Manufact = Manufact.ID), Doc LEFT JOIN Vehicle ON (Doc.Vehicle = Vehicle.ID) WHERE [Doc.Kind] = 2 AND [Doc.Data] >= @Begin AND [Doc.Data] <= @End AND [Doc.Vehicle] IN (" + Subset + ") ORDER BY [Vehicle.Name], [Doc.Data], [Component.Name]");
			Command.Connection = Connection;
			Command.Parameters.AddWithValue("@Begin", dtBegin.Date);
			Command.Parameters.AddWithValue("@End", dtEnd.Date);
			Adapter.SelectCommand = Command;
			DataSet ds = new DataSet();
			Adapter.Fill(ds);

			int n = 0;
			foreach (DataRow row in ds.Tables[0].Rows)
			{
				n++;
				ClassRec obj = new ClassRec();
				obj.SN = n;
				obj.Doc.Data = (DateTime)row["Data"];
				if (!row.IsNull("Component.Name")) obj.Comp.Name = (string)row["Component.Name"];
				if (!row.IsNull("PartNumber")) obj.Comp.PartNumber = (string)row["PartNumber"];
				if (!row.IsNull("Manufact.Name")) obj.Comp.ManufactName = (string)row["Manufact.Name"];
				obj.Num = (int)row["Num"];
				obj.Price = (float)row["Price"];
				if (!row.IsNull("Doc.Vehicle")) obj.Vehicle.ID = (int)row["Doc.Vehicle"];
				if (!row.IsNull("Vehicle.Name")) obj.Vehicle.Name = (string)row["Vehicle.Name"];
				if (!row.IsNull("Vehicle.Parent")) obj.Vehicle.Parent = (int)row["Vehicle.Parent"];
				Recs.Add(obj);
			}

			return true;
		}

		public virtual bool RecsDel(ClassFilterRec Filter)
		{
			// Without a DocID or CompID the statement has no WHERE and deletes every record, which
			// DocsDel relies on; with a DocID it deletes one document's records. It takes the
			// shared Transaction so it can run inside DocDel and DocsDel.
			string sql = "DELETE * FROM Rec";
			if (Filter.DocID != 0) sql += " WHERE [Doc] = @Doc";
			if (Filter.CompID != 0) sql += " WHERE [Comp] = @Comp";

			OleDbCommand Command = new OleDbCommand(sql, Connection);
			Command.Transaction = Transaction;

			if (Filter.DocID != 0) Command.Parameters.AddWithValue("@Doc", Filter.DocID);
			if (Filter.CompID != 0) Command.Parameters.AddWithValue("@Comp", Filter.CompID);

			try { Command.ExecuteNonQuery(); } catch { return false; }

			return true;
		}

		public virtual bool RecLastLoad(int ComponentID, int ProviderID, ClassRec obj)
		{
			if (Connection.State != ConnectionState.Open) return false;

			// Finds the newest kind-1 record for a component, optionally from one provider only; a
			// ProviderID of 0 means any provider. It sorts by Rec.ID descending, takes the first
			// row, and copies its price and provider name into obj. It returns false when there is
			// no such record.
			string sql = "SELECT Rec.*, Doc.Data, Providers.Name FROM Rec, Doc, Providers, Rec LEFT JOIN Doc ON (Rec.Doc = Doc.ID), Doc LEFT JOIN Providers ON (Doc.Provider = Providers.ID) WHERE [Comp] = @Comp AND [Doc.Kind] = 1";
			if (ProviderID != 0)
			{
				sql += " AND [Providers.ID] = @Provider";
			}
			sql += " ORDER BY [Rec.ID] DESC";

			OleDbCommand Command = new OleDbCommand(sql, Connection);
			Command.Parameters.AddWithValue("@Comp", ComponentID);
			if (ProviderID != 0) Command.Parameters.AddWithValue("@Provider", ProviderID);
			Adapter.SelectCommand = Command;
			DataSet ds = new DataSet();
			Adapter.Fill(ds);

			if (ds.Tables[0].Rows.Count == 0) return false;
			DataRow row = ds.Tables[0].Rows[0];
			obj.Price = (float)row["Price"];
			if (!row.IsNull("Name")) obj.Comp.ProviderName = (string)row["Name"];
			return true;
		}

		/// <summary>
		/// Runs inside DocAddFull's transaction. The record's store comes from Rec.Comp.Store. A
		/// null Defect and a defect with ID 0 both write DBNull. Failure is returned as false so
		/// the caller can roll back.
		/// </summary>
		private bool RecAdd(int DocID, ClassRec Rec)
		{
			OleDbCommand Command = new OleDbCommand("INSERT INTO Rec ([Doc], [Comp], [Num], [Price], [Store], [DefectID], [Action]) VALUES (@Doc, @Comp, @Num, @Price, @Store, @DefectID, @Action)", Connection);
			Command.Transaction = Transaction;
			Command.Parameters.AddWithValue("@Doc", DocID);
			Command.Parameters.AddWithValue("@Comp", Rec.Comp.ID);
			Command.Parameters.AddWithValue("@Num", Rec.Num);
			Command.Parameters.AddWithValue("@Price", Rec.Price);
			if (Rec.Comp.Store.ID != 0) Command.Parameters.AddWithValue("@Store", Rec.Comp.Store.ID); else Command.Parameters.AddWithValue("@Store", DBNull.Value);
			if (Rec.Defect != null) { if (Rec.Defect.ID != 0) Command.Parameters.AddWithValue("@DefectID", Rec.Defect.ID); else Command.Parameters.AddWithValue("@DefectID", DBNull.Value); }
			else Command.Parameters.AddWithValue("@DefectID", DBNull.Value);
			Command.Parameters.AddWithValue("@Action", Rec.Action);

			try { Command.ExecuteNonQuery(); } catch { return false; }

			return true;
		}


		//
		// Склад
		//

		public virtual int StockComps()
		{
			// Groups the stock rows by component and counts the groups. The result is the number
			// of distinct components with at least one stock row, whatever their quantities.
			OleDbCommand Command = new OleDbCommand("SELECT COUNT (*) FROM Stock GROUP BY [Comp]");
			Command.Connection = Connection;
			Adapter.SelectCommand = Command;
			DataSet ds = new DataSet();
			Adapter.Fill(ds);
			return ds.Tables[0].Rows.Count;
		}

		public virtual int StockCount()
		{
			int Count = 0;
			// SUM over an empty table is null, which arrives as DBNull and is reported as 0; the
			// per-store overload below behaves the same for a store with no rows.
			OleDbCommand Command = new OleDbCommand("SELECT SUM ([Num]) FROM Stock");
			Command.Connection = Connection;
			object res = Command.ExecuteScalar();
			if (res != DBNull.Value) Count = Convert.ToInt32(res);
			return Count;
		}

		public virtual int StockCount(int StoreID)
		{
			int Count = 0;
			OleDbCommand Command = new OleDbCommand("SELECT SUM ([Num]) FROM Stock WHERE [Store] = @Store", Connection);
			Command.Parameters.AddWithValue("@Store", StoreID);
			object res = Command.ExecuteScalar();
			if (res != DBNull.Value) Count = Convert.ToInt32(res);
			return Count;
		}

		public virtual int StockSumma()
		{
			int sum = 0;
			// Convert.ToInt32 rounds the summed value to the nearest integer, with halves going to
			// the even neighbour: 10.5 gives 10 and 11.5 gives 12.
			OleDbCommand Command = new OleDbCommand("SELECT SUM ([Num] * [Price]) FROM Stock");
			Command.Connection = Connection;
			object res = Command.ExecuteScalar();
			if (res != DBNull.Value) sum = Convert.ToInt32(res);
			return sum;
		}

		// Загрузка остатков с учетом параметров фильтра
		public virtual bool StocksLoadByFilter(ClassFilter Filter, BindingList<ClassComponentEx> Stocks)
		{
			// Appends to Stocks, without clearing it, the stock rows with positive quantity that
			// pass the filter, numbered from 1. Stock.Store is where the quantity lies and fills
			// obj.Store. Component.Store is the component's own store and goes into
			// PrioritySection.
			if (Connection.State != ConnectionState.Open) return false;

			string sql = "SELECT Stock.*, Component.ID, Component.Name, Component.Store, Component.PriceMethod, Component.PriceValue, Component.PartNumber, Component.Unit, Component.VendorCode, Component.Photo, Manufact.Name, [Unit.Symbol], Store.ID, Store.Name FROM Stock, Component, Manufact, Unit, Groups, Store, Stock LEFT JOIN Component ON (Stock.Comp = Component.ID), Component LEFT JOIN Manufact ON (Component.Manufact = Manufact.ID), Component LEFT JOIN Unit ON (Component.Unit = Unit.ID), Component LEFT JOIN Groups ON (Component.Group = Groups.ID), Stock LEFT JOIN Store ON (Stock.Store = Store.ID) WHERE [Num] > 0";
			if (Filter.IsName) sql += " AND [Component.Name] LIKE @CompName";
			// Component, group, store and manufacturer IDs are integers pasted into the text; only
			// the text searches use parameters.
			if (Filter.IsComp) sql += " AND [Component.ID] = " + Filter.CompID;
			if (Filter.IsNumber) sql += " AND [Component.PartNumber] LIKE @PartNumber";
			if (Filter.IsGroup)
			{
				// With GroupSubset set, the filter covers the group and all its descendants
				// through GroupSubset. A GroupID of 0 then adds no condition, so every group
				// matches. Without it, only rows whose Groups.ID equals GroupID match.
				if (Filter.GroupSubset)
				{
					if (Filter.GroupID != 0)
					{
						string Subset = Filter.GroupID.ToString();
						GroupSubset(Filter.GroupID, ref Subset);
						sql += " AND [Groups.ID] IN (" + Subset + ")";
					}
				}
				else
				{
					sql += " AND [Groups.ID] = " + Filter.GroupID;
				}
			}
			// Store filtering mirrors the group case, testing the stock row's store: a subset
			// covers the store's whole branch, and StoreID 0 with a subset adds no condition.
			if (Filter.IsStore)
			{
				if (Filter.StoreSubset)
				{
					if (Filter.StoreID != 0)
					{
						string Subset = Filter.StoreID.ToString();
						StoreSubset(Filter.StoreID, ref Subset);
						sql += " AND [Stock.Store] IN (" + Subset + ")";
					}
				}
				else
				{
					sql += " AND [Stock.Store] = " + Filter.StoreID;
				}
			}
			if (Filter.Manufact != null) sql += " AND [Component.Manufact] = " + Filter.Manufact.ID;
			if (Filter.IsNameOrVendorCode) sql += " AND ([Component.Name] LIKE @NameOr OR [VendorCode] LIKE @VendorCode)";

			switch (Filter.OrderBy)
			{
				case ClassFilter.enumOrder.Name: sql += " ORDER BY [Component.Name]"; break;
				case ClassFilter.enumOrder.Number: sql += " ORDER BY [PartNumber]"; break;
				case ClassFilter.enumOrder.Manufact: sql += " ORDER BY [Manufact.Name]"; break;
			}

			OleDbCommand Command = new OleDbCommand(sql, Connection);
			// Added in the order of their placeholders above: name, then part number, then the
			// name-or-code pair. The part number is trimmed before being wrapped in %.
			if (Filter.IsName) Command.Parameters.AddWithValue("@CompName", "%" + Filter.CompName + "%");
			if (Filter.IsNumber) Command.Parameters.AddWithValue("@PartNumber", "%" + Filter.PartNumber.Trim() + "%");
			if (Filter.IsNameOrVendorCode)
			{
				Command.Parameters.AddWithValue("@NameOr", "%" + Filter.CompName + "%");
				Command.Parameters.AddWithValue("@VendorCode", "%" + Filter.CompName + "%");
			}
			Adapter.SelectCommand = Command;
			DataSet ds = new DataSet();
			Adapter.Fill(ds);

			int n = 0;
			foreach (DataRow row in ds.Tables[0].Rows)
			{
				n++;
				ClassComponentEx obj = new ClassComponentEx();
				obj.SN = n;
				obj.StockID = (int)row["Stock.ID"];
				obj.ID = (int)row["Component.ID"];
				obj.Name = (string)row["Component.Name"];
				if (!row.IsNull("Component.Store")) obj.PrioritySection = (int)row["Component.Store"];
				if (!row.IsNull("PartNumber")) obj.PartNumber = (string)row["PartNumber"];
				if (!row.IsNull("Manufact.Name")) obj.ManufactName = (string)row["Manufact.Name"];
				obj.Num = (int)row["Num"];
				obj.Price = (float)row["Price"];
				if (!row.IsNull("PriceMethod")) obj.PriceMethod = (ClassComponent.ePriceMethod)row["PriceMethod"];
				if (!row.IsNull("PriceValue")) obj.PriceValue = (float)row["PriceValue"];
				if (!row.IsNull("Store.ID")) obj.Store.ID = (int)row["Store.ID"];
				if (!row.IsNull("Store.Name")) obj.Store.Name = (string)row["Store.Name"];
				if (!row.IsNull("Unit")) obj.Unit.ID = (int)row["Unit"];
				if (!row.IsNull("Unit.Symbol")) obj.Unit.Symbol = (string)row["Unit.Symbol"];
				if (!row.IsNull("VendorCode")) obj.VendorCode = (string)row["VendorCode"];
				if (!row.IsNull("Photo")) obj.olePhoto = (byte[])row["Photo"];
				Stocks.Add(obj);
			}

			return true;
		}

		// Загрузка остатков по всем комплектующим независимо от количества
		public virtual bool StocksLoadAllComps(BindingList<ClassComponentEx> Stocks)
		{
			// Starts from Component and left joins Stock, so every component appears. There is one
			// entry per stock row, or one entry with StockID, Num and Price at defaults when the
			// component has no stock. A component held in two stores therefore appears twice.
			// Stocks is not cleared.
			if (Connection.State != ConnectionState.Open) return false;

			string sql = "SELECT Stock.*, Component.*, Manufact.Name, [Unit.Symbol], Store.ID, Store.Name FROM Stock, Component, Manufact, Unit, Store, [Component] LEFT JOIN [Stock] ON (Component.ID = Stock.Comp), Component LEFT JOIN Manufact ON (Component.Manufact = Manufact.ID), Component LEFT JOIN Unit ON (Component.Unit = Unit.ID), Stock LEFT JOIN Store ON (Stock.Store = Store.ID) ORDER BY [Component.Name]";

			OleDbCommand Command = new OleDbCommand(sql, Connection);
			Adapter.SelectCommand = Command;
			DataSet ds = new DataSet();
			Adapter.Fill(ds);

			int n = 0;
			foreach (DataRow row in ds.Tables[0].Rows)
			{
				n++;
				ClassComponentEx obj = new ClassComponentEx();
				obj.SN = n;
				if (!row.IsNull("Stock.ID")) obj.StockID = (int)row["Stock.ID"];
				obj.ID = (int)row["Component.ID"];
				obj.Name = (string)row["Component.Name"];
				if (!row.IsNull("Group")) obj.Group = (int)row["Group"];
				if (!row.IsNull("Component.Store")) obj.PrioritySection = (int)row["Component.Store"];
				if (!row.IsNull("Manufact.Name")) obj.ManufactName = (string)row["Manufact.Name"];
				if (!row.IsNull("Num")) obj.Num = (int)row["Num"];
				if (!row.IsNull("Price")) obj.Price = (float)row["Price"];
				if (!row.IsNull("PriceMethod")) obj.PriceMethod = (ClassComponent.ePriceMethod)row["PriceMethod"];
				if (!row.IsNull("PriceValue")) obj.PriceValue = (float)row["PriceValue"];
				if (!row.IsNull("Store.ID")) obj.Store.ID = (int)row["Store.ID"];
				if (!row.IsNull("Store.Name")) obj.Store.Name = (string)row["Store.Name"];
				if (!row.IsNull("PartNumber")) obj.PartNumber = (string)row["PartNumber"];
				if (!row.IsNull("VendorCode")) obj.VendorCode = (string)row["VendorCode"];
				if (!row.IsNull("Photo")) obj.olePhoto = (byte[])row["Photo"];
				if (!row.IsNull("MinQty")) obj.MinQty = (int)row["MinQty"];
				if (!row.IsNull("Unit")) obj.Unit.ID = (int)row["Unit"];
				if (!row.IsNull("Unit.Symbol")) obj.Unit.Symbol = (string)row["Unit.Symbol"];
				Stocks.Add(obj);
			}

			return true;
		}

		// Удалить остатки
		public virtual bool StocksDel()
		{
			// Deletes every stock row outside any transaction. Component, record and document rows
			// are left as they are.
			OleDbCommand Command = new OleDbCommand("DELETE * FROM Stock", Connection);
			try { Command.ExecuteNonQuery(); } catch { return false; }
			return true;
		}

		// Добавление в остатки
		private bool StockInsert(int StoreID, int CompID, int Num, float Price)
		{
			// Enlists in the shared Transaction, so it works only inside a transaction begun by
			// DocAddFull or StockMove. It returns false instead of throwing so the caller can roll
			// back.
			OleDbCommand Command = new OleDbCommand("INSERT INTO Stock ([Store], [Comp], [Num], [Price]) VALUES (@Store, @Comp, @Num, @Price)");
			Command.Connection = Connection;
			Command.Transaction = Transaction;
			Command.Parameters.AddWithValue("@Store", StoreID);
			Command.Parameters.AddWithValue("@Comp", CompID);
			Command.Parameters.AddWithValue("@Num", Num);
			Command.Parameters.AddWithValue("@Price", Price);

			try
			{
				Command.ExecuteNonQuery();
			}
			catch
			{
				return false;
			}

			return true;
		}

		// Изменение количества в остатках
		private bool StockUpdate(int ID, bool Plus, int DeltaNum, float Price)
		{
			// Adds or subtracts DeltaNum on one stock row. A positive Price replaces the stored
			// price rather than averaging it: adding 5 at 12.5 to a row holding 3 at 10 leaves 8
			// at 12.5. A Price of 0 leaves the price alone, which StockSub relies on. The SQL and
			// the parameter adds branch on the same Price test, so placeholders and values stay
			// aligned.
			string sql = "UPDATE Stock";
			if (Plus) sql += " SET [Num] = [Num] + @Num"; else sql += " SET [Num] = [Num] - @Num";
			if (Price > 0.0f) sql += ", [Price] = @Price";
			sql += " WHERE [ID] = @ID";

			OleDbCommand Command = new OleDbCommand(sql);
			Command.Connection = Connection;
			Command.Transaction = Transaction;
			Command.Parameters.AddWithValue("@Num", DeltaNum);
			if (Price > 0.0f) Command.Parameters.AddWithValue("@Price", Price);
			Command.Parameters.AddWithValue("@ID", ID);

			try
			{
				Command.ExecuteNonQuery();
			}
			catch
			{
				return false;
			}

			return true;
		}

		// Удаление из остатков
		private bool StockDelete(int ID)
		{
			// Deletes one stock row inside the caller's transaction; StockSub calls it when a
			// subtraction would leave exactly zero.
			OleDbCommand Command = new OleDbCommand("DELETE FROM Stock WHERE [ID] = @ID");
			Command.Connection = Connection;
			Command.Transaction = Transaction;
			Command.Parameters.AddWithValue("@ID", ID);

			try
			{
				Command.ExecuteNonQuery();
			}
			catch
			{
				return false;
			}

			return true;
		}

		// Добавить остаток (если есть - увеличивается количество, если нет - добавляется запись).
		private bool StockAdd(int StoreID, int CompID, int Num, float Price)
		{
			// Looks for a row with the same store and component inside the transaction. If one
			// exists, the first such row is increased; otherwise a new row is inserted with the
			// given quantity and price. The SELECT carries the transaction too, since OleDb will
			// not run it on the connection while the transaction is pending otherwise.
			OleDbCommand Command = new OleDbCommand("SELECT * FROM Stock WHERE [Store] = @Store AND [Comp] = @Comp");
			Command.Connection = Connection;
			Command.Transaction = Transaction;
			Command.Parameters.AddWithValue("@Store", StoreID);
			Command.Parameters.AddWithValue("@Comp", CompID);
			Adapter.SelectCommand = Command;
			DataSet ds = new DataSet();
			Adapter.Fill(ds);

			bool Res;
			if (ds.Tables[0].Rows.Count > 0)
			{
				int ID = (int)ds.Tables[0].Rows[0]["ID"];
				Res = StockUpdate(ID, true, Num, Price);
			}
			else
			{
				Res = StockInsert(StoreID, CompID, Num, Price);
			}
			return Res;
		}

		// Убавить остаток (если остается 0 - запись удаляется).
		private bool StockSub(int StockID, int SubNum)
		{
			// Reads the stock row's current quantity and returns false when the row is missing or
			// holds less than SubNum. Otherwise it subtracts, or deletes the row when nothing
			// would remain. With 5 in stock, taking 3 leaves 2, taking 5 removes the row, and
			// taking 6 fails.
			OleDbCommand Command = new OleDbCommand("SELECT [Num] FROM Stock WHERE [ID] = @ID");
			Command.Connection = Connection;
			Command.Transaction = Transaction;
			Command.Parameters.AddWithValue("@ID", StockID);
			object res = Command.ExecuteScalar();
			if (res == null || res == DBNull.Value || Convert.ToInt32(res) < SubNum) return false;

			bool Result;
			if (Convert.ToInt32(res) > SubNum)
			{
				Result = StockUpdate(StockID, false, SubNum, 0.0f);
			}
			else
			{
				Result = StockDelete(StockID);
			}

			return Result;
		}

		// Переместить из одного хранилища в другое
		public virtual bool StockMove(int newStoreID, ClassComponentEx obj, int Num)
		{
			// Moves Num units of one stock row to another store in a single transaction. It first
			// takes them from obj.StockID, then adds them at newStoreID at the component's price,
			// which overwrites the target row's price when positive. If the add fails, the
			// subtraction is rolled back too. Moving the whole quantity deletes the source row.
			Transaction = Connection.BeginTransaction();

			// Убавляем в старом месте хранения
			if (!StockSub(obj.StockID, Num)) { Transaction.Rollback(); return false; }

			// Добавляем в новом месте хранения
			if (!StockAdd(newStoreID, obj.ID, Num, obj.Price)) { Transaction.Rollback(); return false; }

			Transaction.Commit();

			return true;
		}

		// Структура информации о базе данных
		public struct structInfo
		{
			public int Version;	//Версия БД
			public bool Login;	// Запрашивать пароль при входе
			public int CurrID;	// ID основной валюты
		}

	}
}
