/*
 * Describes one storage section (section, rack, box or cell) for editing in a property grid, with
 * Parent pointing to another section's ID. ID and Parent are hidden from the grid by
 * Browsable(false); the other five properties sit in one category. Full and Block are shown
 * through ClassConvertBool. Properties are plain field accessors without validation.
 */
using System.ComponentModel;

namespace Comp
{
	/// <summary>
	/// Класс для работы со складом.
	/// </summary>
	public class ClassStore
	{
		/// <summary>
		/// Свойства.
		/// </summary>
		private int _ID;
		private int _Parent;
		private string _Name;
		private string _Description;
		private int _Volume;
		private bool _Full;
        private bool _Block;

        /// <summary>
        /// Уникальный идентификатор.
        /// </summary>
		[Browsable(false)]
		public int ID
		{
			get { return _ID; }
			set { _ID = value; }
		}

        /// <summary>
        /// Уникальный идентификатор родительской секции.
        /// </summary>
		[Browsable(false)]
		public int Parent
		{
			// Parent stores another section's ID as a number; nothing here checks that such a
			// section exists.
			get { return _Parent; }
			set { _Parent = value; }
		}

        /// <summary>
        /// Обозначение секции.
        /// </summary>
		[DisplayName("Обозначение секции")]
		[Description("Обозначение секции/стеллажа/бокса/ячейки")]
		[Category("Общие")]	
		public string Name
		{
			get { return _Name; }
			set { _Name = value; }
		}

        /// <summary>
        /// Назначение.
        /// </summary>
		[DisplayName("Назначение секции")]
		[Description("Назначение/описание секции/стеллажа/бокса/ячейки")]
		[Category("Общие")]	
		public string Description
		{
			get { return _Description; }
			set { _Description = value; }
		}

        /// <summary>
        /// Ограничение вместимости.
        /// </summary>
		[DisplayName("Ограничение вместимости")]
		[Description("Максимальное число хранимых запчастей")]
		[Category("Общие")]				
		public int Volume
		{
            // Volume is a plain int with no range check; 0, the constructor value, and negative
            // numbers are stored as given.
            get { return _Volume; }
            set { _Volume = value; }
		}
		
        /// <summary>
        /// Признак возможности дальнейшего заполнения.
        /// </summary>
		[DisplayName("Секция заполнена")]
		[Description("В секции отсутствует свободное место для размещения запчастей")]
		[Category("Общие")]
        [TypeConverter(typeof(ClassConvertBool))]
		public bool Full
		{
			// Full and Block are independent flags; ClassStores.Edit colours a node light pink for
			// Full and then light grey for Block, so a section with both set shows grey.
			get { return _Full; }
			set { _Full = value; }
		}

        /// <summary>
        /// Признак блокировки секции.
        /// </summary>
        [DisplayName("Секция блокирована")]
        [Description("Определяется возможность размещения запчастей в секции")]
        [Category("Общие")]
        [TypeConverter(typeof(ClassConvertBool))]
        public bool Block
        {
            get { return _Block; }
            set { _Block = value; }
        }

        /// <summary>
        /// Конструктор.
        /// </summary>
        public ClassStore()
		{
			// Both flags start false, so a new section is neither full nor blocked, and ID and
			// Parent start at 0.
			_ID = 0;
			_Parent = 0;
			_Name = "Новая секция";
			_Description = "";
			_Volume = 0;
			_Full = false;
            _Block = false;
		}
	}
}
