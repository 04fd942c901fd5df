namespace Comp
{
	/// <summary>
	/// Класс для работы с записями в отчете.
	/// </summary>
	public class ClassRecPrim
	{
		/// <summary>
		/// Свойства.
		/// </summary>
		private string _CompName;
		private int _Count;
		private float _Summa;
        /// <summary>
        /// Aggregated report row per part; the vehicle groups rows by repair object.
        /// </summary>
        private ClassVehicle _Vehicle;

        /// <summary>
        /// Номер детали.
        /// </summary>
        public string PartNumber { get; set; }

        /// <summary>
        /// Единица измерения.
        /// </summary>
        public string UnitName { get; set; }

        /// <summary>
        /// Выдано.
        /// </summary>
        public int OrderCount { get; set; }

		/// <summary>
		/// Наименование детали.
		/// </summary>
		public string CompName
		{
			get { return _CompName; }
			set { _CompName = value; }
		}

		/// <summary>
		/// Количество.
		/// </summary>
		public int Count
		{
			get { return _Count; }
			set { _Count = value; }
		}

		/// <summary>
		/// Сумма.
		/// </summary>
		public float Summa
		{
			get { return _Summa; }
			set { _Summa = value; }
		}

        /// <summary>
        /// Обьект ремонта.
        /// </summary>
        public ClassVehicle Vehicle
        {
            get { return _Vehicle; }
            set { _Vehicle = value; }
        }

		/// <summary>
		/// Конструктор.
		/// </summary>
		public ClassRecPrim()
		{
			_CompName = "";
			_Count = 0;
			_Summa = 0;
            // Set through the property, unlike the other fields; the unit defaults to pieces.
            Vehicle = new ClassVehicle();
            UnitName = "шт.";
		}
	}
}
