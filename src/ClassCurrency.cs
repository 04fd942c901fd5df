/*
 * Holds one currency with its exchange rate. The setters cut Symbol and Code to three characters,
 * and sRate shows the rate with two decimals.
 */
using System.ComponentModel;

namespace Comp
{
	//Описание валюты
	public class ClassCurrency
	{
		//---------- Закрытые переменные --------------
		private int     _ID;      //Код
		private string  _Name;    //Название
		private string  _Symbol;  //Условный знак
		private string  _Code;    //Код
		private float   _Rate;    //Курс

		//-----------  Открытые свойства  --------
		//Код
		[ReadOnly(true)]
		public int ID
		{
			get { return _ID; }
			set { _ID = value; }
		}

		//Наименование
		public string Name
		{
			get { return _Name; }
			set { _Name = value; }
		}

		//Обозначение (не более 3 символов)
		public string Symbol
		{
			get { return _Symbol; }
			set 
			{ 
				_Symbol = value;
				// Remove(3) keeps the first three characters, so "EURO" becomes "EUR"; a null
				// value throws at the Length check.
				if (_Symbol.Length > 3) _Symbol = _Symbol.Remove(3);
			}
		}

		//Код валюты (не более 3 символов)
		public string Code
		{
			get { return _Code; }
			set 
			{ 
				_Code = value;
				if (_Code.Length > 3) _Code = _Code.Remove(3);
			}
		}

		//Курс
		public float Rate
		{
			get { return _Rate; }
			set { _Rate = value; }
		}

		public string sRate
		{
			get { return _Rate.ToString("0.00"); }
		}

		//-------------  Конструкторы  ---------------
        public ClassCurrency()
		{
			_ID      = 0;
			_Name    = "Новая валюта";
			_Symbol  = "AAA";
			_Code    = "000";
			_Rate    = 1;
		}

		//Создание копии
        public ClassCurrency(ClassCurrency obj)
        {
			// The copy reads through the getters but writes the fields directly, so the source
			// values, already cut by the setters or set by the defaults, are taken as they are.
			_ID      = obj.ID;
			_Name    = obj.Name;
			_Symbol  = obj.Symbol;
			_Code    = obj.Code;
			_Rate    = obj.Rate;
        }
	}
}
