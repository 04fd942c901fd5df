using System;

namespace Comp
{
	/// <summary>
	/// Класс для работы с записью в отчете.
	/// </summary>
	public class ClassRec
	{
        /// <summary>
        /// Свойства.
        /// </summary>
        private int _SN;
		private int _Num;
		private float _Price;
		private ClassDoc _Doc;
		private ClassComponentEx _Comp;
		private ClassDefect _Defect;
		private int _Action;
        private ClassVehicle _Vehicle;

        /// <summary>
        /// Порядковый номер.
        /// </summary>
        public int SN
		{
            get { return _SN; }
            set { _SN = value; }
		}

        /// <summary>
        /// Количество.
        /// </summary>
        public int Num
		{
			get { return _Num; }
			set { _Num = value; }
		}

        /// <summary>
        /// Цена.
        /// </summary>
        public float Price
		{
			get { return _Price; }
			set { _Price = value; }
		}

        /// <summary>
        /// Цена (текст).
        /// </summary>
        public string sPrice
        {
            // Formatting uses the current culture, so the decimal separator follows system
            // settings.
            get { return _Price.ToString("0.00"); }
        }
	
        /// <summary>
        /// Сумма (текст).
        /// </summary>
        public string sSumma
        {
            // Multiplied in float. Example: 3 pieces at 12.50 give "37.50"; large totals can lose
            // cents.
            get { return (_Num * _Price).ToString("0.00"); }
        }
		
        /// <summary>
        /// Документ.
        /// </summary>
		public ClassDoc Doc
		{
			get { return _Doc; }
			set { _Doc = value; }
		}
		
        /// <summary>
        /// Компонент.
        /// </summary>
		public ClassComponentEx Comp
		{
			get { return _Comp; }
			set { _Comp = value; }
		}
		
        /// <summary>
        /// Неисправность.
        /// </summary>
		public ClassDefect Defect
		{
			get { return _Defect; }
			set { _Defect = value; }
		}

        /// <summary>
        /// Действие.
        /// </summary>
        public int Action
        {
            get { return _Action; }
            set { _Action = value; }
        }

        /// <summary>
        /// Объект.
        /// </summary>
        public ClassVehicle Vehicle
        {
            get { return _Vehicle; }
            set { _Vehicle = value; }
        }

		/// <summary>
		/// Наименование компонента.
		/// </summary>
		public string CompName
		{
			// These pass-through properties read from _Comp, so assigning a null Comp makes them
			// throw.
			get { return _Comp.Name; }
		}

		/// <summary>
		/// Номер детали.
		/// </summary>
		public string PartNumber
		{
			get { return _Comp.PartNumber; }
		}

		/// <summary>
		/// Производитель.
		/// </summary>
		public string Manufact
		{
			get { return _Comp.ManufactName; }
		}

		/// <summary>
		/// Склад.
		/// </summary>
		public string StoreName
		{
			get { return _Comp.StoreName; }
		}

		/// <summary>
		/// ЕИ.
		/// </summary>
		public string sUnit
		{
			get { return _Comp.sUnit; }
		}

		/// <summary>
		/// Действие.
		/// </summary>
		public string ActionName
		{
			get
			{
				// Only 0 means replacement; every other value reads as consumption.
				if (_Action == 0) return "Замена";
				return "Расход";
			}
		}
		
		/// <summary>
		/// Конструктор.
		/// </summary>
		public ClassRec()
		{
			_SN = 0;
			_Num = 0;
			_Price = 0;
			// Related objects are created empty so report columns never hit null on a new record.
			_Doc = new ClassDoc();
			_Comp = new ClassComponentEx();
			_Defect = new ClassDefect();
			_Action = 0;
			_Vehicle = new ClassVehicle();
		}
	}
}
