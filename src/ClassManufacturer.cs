/*
 * Holds one parts manufacturer as five plain fields behind properties. Their attributes give a
 * property sheet Russian captions, descriptions and one shared category, and the code is shown
 * read-only. The setters store any value as given, with no checks or trimming.
 */
using System.ComponentModel;

namespace Comp
{
	/// <summary>
	/// Класс для работы с производителем запчастей.
	/// </summary>
	public class ClassManufacturer
	{
		private int _ID;
		private string _Name;
		private string _FullName;
		private string _Site;
		private string _Note;

		/// <summary>
		/// Read-only here limits editing in the property sheet only; the setter stays public, so
		/// code can still assign the code.
		/// </summary>
		[ReadOnly(true)]
		[DisplayName("Код")]
		[Description("Код производителя")]
		[Category("Реквизиты производителя")]
		public int ID
		{
			get { return _ID; }
			set { _ID = value; }
		}

		[DisplayName("Краткое наименование")]
		[Description("Краткое наименование производителя")]
		[Category("Реквизиты производителя")]
		public string Name
		{
			get { return _Name; }
			set { _Name = value; }
		}

		[DisplayName("Полное наименование")]
		[Description("Полное наименование производителя")]
		[Category("Реквизиты производителя")]
		public string FullName
		{
			get { return _FullName; }
			set { _FullName = value; }
		}

		[DisplayName("URL")]
		[Description("URL сайта")]
		[Category("Реквизиты производителя")]
		public string Site
		{
			get { return _Site; }
			set { _Site = value; }
		}

		[DisplayName("Примечание")]
		[Description("Примечание")]
		[Category("Реквизиты производителя")]
		public string Note
		{
			get { return _Note; }
			set { _Note = value; }
		}

		/// <summary>
		/// Конструктор.
		/// </summary>
		public ClassManufacturer()
		{
			// A new manufacturer starts with code 0, and its site and note are empty strings
			// rather than null.
			_ID = 0;
			_Name = "НП";
			_FullName = "Новый производитель";
			_Site = "";
			_Note = "";
		}
	}
}
