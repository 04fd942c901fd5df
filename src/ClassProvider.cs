/*
 * Holds one supplier's requisites and website account data as plain get/set properties with no
 * validation. The ComponentModel attributes only shape how a property grid shows the object:
 * DisplayName and Description supply the captions, Category splits the fields into a requisites
 * group and a site group, and ReadOnly locks ID there. A new instance starts with ID 0,
 * placeholder names and empty text.
 */
using System.ComponentModel;

namespace Comp
{
	/// <summary>
	/// Класс для работы с поставщиком.
	/// </summary>
	public class ClassProvider
	{
        /// <summary>
        /// Свойства.
        /// </summary>
		private int _ID;
		/// <summary>
		/// Backing fields; each public property below reads and writes its own field directly, with
		/// no checks or side effects.
		/// </summary>
		private string _Name;
		private string _FullName;
		private string _City;
		private string _Address;
		private string _Mail;
		private string _Site;
		private string _Login;
		private string _Password;
		private int _Summa;

        /// <summary>
        /// Уникальный идентификатор.
        /// </summary>
		[ReadOnly(true)]
		[DisplayName("Код")]
		[Description("Код поставщика")]
		[Category("Реквизиты поставщика")]
		public int ID
		{
			// ReadOnly(true) blocks editing only in the property grid; code can still assign ID
			// through this setter.
			get { return _ID; }
			set { _ID = value; }
		}
		
        /// <summary>
        /// Краткое наименование.
        /// </summary>
		[DisplayName("Краткое наименование")]
		[Description("Краткое наименование поставщика")]
		[Category("Реквизиты поставщика")]
		public string Name
		{
			get { return _Name; }
			set { _Name = value; }
		}

        /// <summary>
        /// Полное наименование.
        /// </summary>
		[DisplayName("Полное наименование")]
		[Description("Полное наименование поставщика")]
		[Category("Реквизиты поставщика")]
		public string FullName
		{
			get { return _FullName; }
			set { _FullName = value; }
		}
		
        /// <summary>
        /// Город.
        /// </summary>
		[DisplayName("Город")]
		[Description("Город")]
		[Category("Реквизиты поставщика")]
		public string City
		{
			get { return _City; }
			set { _City = value; }
		}

        /// <summary>
        /// Адрес.
        /// </summary>
		[DisplayName("Адрес")]
		[Description("Адрес местонахождения")]
		[Category("Реквизиты поставщика")]
		public string Address
		{
			get { return _Address; }
			set { _Address = value; }
		}
		
        /// <summary>
        /// Электронная почта.
        /// </summary>
		[DisplayName("Электронная почта")]
		[Description("Адрес электронной почты")]
		[Category("Реквизиты поставщика")]
		public string Mail
		{
			get { return _Mail; }
			set { _Mail = value; }
		}

        /// <summary>
        /// Сайт.
        /// </summary>
		[DisplayName("URL")]
		[Description("URL сайта")]
		[Category("Сайт")]
		public string Site
		{
			// Site, Login, Password and Summa share the second grid category, so they appear apart
			// from the requisites.
			get { return _Site; }
			set { _Site = value; }
		}

        /// <summary>
        /// Логин.
        /// </summary>
		[DisplayName("Логин")]
		[Description("Логин")]
		[Category("Сайт")]
		public string Login
		{
			get { return _Login; }
			set { _Login = value; }
		}

        /// <summary>
        /// Пароль.
        /// </summary>
		[DisplayName("Пароль")]
		[Description("Пароль")]
		[Category("Сайт")]
		public string Password
		{
			get { return _Password; }
			set { _Password = value; }
		}

        /// <summary>
        /// Минимальная сумма заказа.
        /// </summary>
		[DisplayName("Сумма заказа")]
		[Description("Минимальная сумма заказа")]
		[Category("Сайт")]
		public int Summa
		{
			// Summa is a whole number, so the minimum order amount carries no fractional part, and
			// any int value, including 0 or negative ones, is stored as given.
			get { return _Summa; }
			set { _Summa = value; }
		}
		
		/// <summary>
		/// Конструктор.
		/// </summary>
		public ClassProvider()
		{
			// Every string field starts as a placeholder or an empty string rather than null, so a
			// fresh object shows values in the grid and string operations on it see text.
			_ID = 0;
			_Name = "НП";
			_FullName = "Новый поставщик";
			_City = "";
			_Address = "";
			_Mail = "";
			_Site = "";
			_Login = "";
			_Password = "";
			_Summa = 0;
		}
	}
}
