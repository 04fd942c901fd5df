namespace Comp
{
	/// <summary>
	/// Класс для работы с единицей измерения комплектующего изделия.
	/// </summary>
	public class ClassUnit
	{
        /// <summary>
        /// Свойства.
        /// </summary>
		private int _ID;
		private string _Name;
		private string _Symbol;

        /// <summary>
        /// Уникальный идентификатор.
        /// </summary>
		public int ID
		{
			get { return _ID; }
			set { _ID = value; }
		}

        /// <summary>
        /// Полное наименование.
        /// </summary>
		public string Name
		{
			get { return _Name; }
			set
			{
				_Name = value;
				// Name is limited to 20 characters; a longer value is cut. Assigning null throws
				// here.
				if (_Name.Length > 20) _Name = _Name.Remove(20);
			}
		}

        /// <summary>
        /// Краткое обозначение.
        /// </summary>
		public string Symbol
		{
			get { return _Symbol; }
			set
			{
				_Symbol = value;
				// Symbol is limited to 5 characters, so "метров" is stored as "метро".
				if (_Symbol.Length > 5) _Symbol = _Symbol.Remove(5);
			}
		}

		/// <summary>
		/// Конструктор.
		/// </summary>
		public ClassUnit()
		{
			_ID = 0;
			_Name = "Новая ЕИ";
			_Symbol = "A";
		}
	}
}
