/*
 * Holds a spare part's catalog record and, in the derived class, one stock receipt of that part.
 * Attributes on the properties decide how a PropertyGrid shows them: hidden, read-only, or grouped
 * under a Russian caption. Several getters derive display values instead of storing them: a
 * row-height thumbnail, a byte-array form of the photo, fallback names for the store cell and the
 * unit, and two-decimal price and amount strings.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;

namespace Comp
{
	//Описание запчасти
	public class ClassComponent
	{
		//---------- Закрытые переменные --------------
		private int                 _ID;              //Код
		private int                 _Group;           //Группа
		private string              _Name;            //Наименование
		private int                 _ManufacturerID;  //Код производителя
		private string              _ManufactName;    //Производитель
		private string              _Description;     //Описание
		private ePriceMethod        _PriceMethod;     //Метод расчета цены
		private float               _PriceValue;      //Значение, зависящее от метода расчета цены
		private string              _PartNumber;      //Каталожный номер
		private ClassStore          _Store;           //Ячейка хранения
        private ClassUnit           _Unit;            //Ед. измерения
		private string              _VendorCode;      //Код при заказе
		private Image               _Photo;           //Фотография
		private int                 _MinQty;          //Минимальное количество

		//-----------  Открытые свойства  --------

        //Код
		[ReadOnly(true)]
		[DisplayName("Код")]
		[Category("Общие")]
		public int ID
		{
			get { return _ID; }
			set { _ID = value; }
		}

        //Группа
        [Browsable(false)]
        public int Group
		{
			get { return _Group; }
			set { _Group = value; }
		}

        //Наименование
		[DisplayName("Наименование")]
		[Category("Общие")]
        public string Name
		{
			get { return _Name; }
			set { _Name = value; }
		}

        //Код производителя
        [Browsable(false)]
        public int ManufacturerID
		{
			get { return _ManufacturerID; }
			set { _ManufacturerID = value; }
		}

        //Производитель
		[DisplayName("Производитель")]
		[Category("Общие")]
        public string ManufactName
		{
			get { return _ManufactName; }
			set { _ManufactName = value; }
		}

        //Описание
		[DisplayName("Описание")]
		[Category("Общие")]
        public string Description
		{
			get { return _Description; }
			set { _Description = value; }
		}

        //Метод формирования цены
        [Browsable(false)]
        public ePriceMethod PriceMethod
		{
			get { return _PriceMethod; }
			set { _PriceMethod = value; }
		}

        //Значение, зависящее от метода расчета цены
        [Browsable(false)]
        public float PriceValue
		{
			get { return _PriceValue; }
			set { _PriceValue = value; }
		}

		//Каталожный номер
		[DisplayName("Каталожный номер")]
		[Description("Номер по каталогу")]
		[Category("Общие")]
		public string PartNumber
		{
			get { return _PartNumber; }
			set { _PartNumber = value; }
		}

		//Ячейка хранения
		[Browsable(false)]
		public ClassStore Store
		{
			get { return _Store; }
			set { _Store = value; }
		}

		//Ед. измерения
		public ClassUnit Unit
		{
			get { return _Unit; }
			set { _Unit = value; }
		}

		//Код при заказе
		public string VendorCode
		{
			get { return _VendorCode; }
			set { _VendorCode = value; }
		}

		//Фото
		public Image Photo
		{
			get { return _Photo; }
			set { _Photo = value; }
		}

		/// <summary>
		/// Builds a new thumbnail on every read, sized to fit a grid row. Height is the shared row
		/// height ClassConfig.glRowH minus 2, and width keeps the aspect ratio using integer math
		/// that multiplies before dividing. With the default row height 22 and a 400x300 photo, iH
		/// = 20 and iW = 20*400/300 = 26. Returns null when there is no photo.
		/// </summary>
		public Image miniPhoto
		{
			get
			{
				if (_Photo != null)
				{
					int iH = ClassConfig.glRowH - 2;						
					int iW = iH * _Photo.Width / _Photo.Height;
					return _Photo.GetThumbnailImage(iW, iH, null, IntPtr.Zero);
				}
				else
					return null;
			}
		}

		/// <summary>
		/// Converts between the photo and a byte array using ImageConverter; setting null clears
		/// the photo.
		/// </summary>
		public byte[] olePhoto
		{
			get
			{
				ImageConverter ic = new ImageConverter();
				return (byte[])ic.ConvertTo(_Photo, typeof(byte[]));
			}
			set
			{
				if (value != null)
				{
					// The MemoryStream is not disposed because Image.FromStream needs its stream
					// to stay open for as long as the image is used.
					MemoryStream ms = new MemoryStream(value);
					_Photo = Image.FromStream(ms);
				}
				else
					_Photo = null;
			}
		}

		/// <summary>
		/// A store cell with ID 0 counts as unassigned, so an empty name is returned. _Store must
		/// not be null here; the default constructor creates one for this reason.
		/// </summary>
		public string StoreName
		{
			get
			{
				if (_Store.ID != 0)
					return _Store.Name;
				else
					return "";
			}
		}

		public int MinQty
		{
			get { return _MinQty; }
			set { _MinQty = value; }
		}

		/// <summary>
		/// A unit with ID 0 counts as unset and falls back to the piece symbol "шт."; as with
		/// StoreName, _Unit must not be null.
		/// </summary>
		public string sUnit
		{
			get 
            {
                if (_Unit.ID != 0)
                    return _Unit.Symbol;
                else
                    return "шт.";
            }
		}

		//-------------  Конструкторы  ---------------
		public ClassComponent()
		{
			_ID               = 0;
			_Group            = 0;
			_Name             = "Новая запчасть";
			_ManufacturerID   = 0;
			_ManufactName     = "";
			_Description      = "";
			_PriceMethod      = ePriceMethod.StandardProcent;
			_PriceValue       = 0;
			_PartNumber       = "";
			// Store and Unit get fresh objects so that StoreName and sUnit can read their IDs
			// without a null check.
			_Store            = new ClassStore();
            _Unit             = new ClassUnit();
			_VendorCode       = "";
			_Photo            = null;
			_MinQty           = 0;
		}

        /// <summary>
        /// Copies field by field. Store, Unit and Photo are reference types, so the copy and the
        /// original share them, and a change made through one is seen by the other.
        /// </summary>
        public ClassComponent(ClassComponent obj)
        {
			_ID               = obj.ID;
			_Group            = obj.Group;
			_Name             = obj.Name;
			_ManufacturerID   = obj.ManufacturerID;
			_ManufactName     = obj.ManufactName;
			_Description      = obj.Description;
			_PriceMethod      = obj.PriceMethod;
			_PriceValue       = obj.PriceValue;
			_PartNumber       = obj.PartNumber;
			_Store            = obj.Store;
			_Unit             = obj.Unit;
			_VendorCode       = obj.VendorCode;
			_Photo            = obj.Photo;
			_MinQty           = obj.MinQty;
        }

		//--------------  Типы  ---------------
		//Типы расчета цены
        public enum ePriceMethod
		{
			/// <summary>
			/// The explicit 0 makes the default-percentage method the enum's default value; the
			/// others follow as 1 and 2.
			/// </summary>
			StandardProcent = 0,  //С использованием процента по умолчанию
			SpecialProcent,       //С использованием индивидуального процента
			FixPrice              //Фиксированная цена
		}
	}

	//Расширенное описание запчасти
	public class ClassComponentEx : ClassComponent
	{
		//---------- Закрытые переменные --------------
		private int                   _SN;               //Серийный номер прихода
		private int                   _StockID;          //Отсек хранения
		private int                   _Num;              //Количество
		private float                 _Price;            //Цена покупки
		private DateTime              _Data;             //Дата прихода
		private string                _ProviderName;     //Наименование поставщика
		private int                   _PrioritySection;  //Приоритетность этого отсека хранения

		//-----------  Открытые свойства  --------
		//Номер прихода
		public int SN
		{
			get { return _SN; }
			set { _SN = value; }
		}

		//Код отсека хранения
		public int StockID
		{
			get { return _StockID; }
			set { _StockID = value; }
		}

		//Количество
		public int Num
		{
			get { return _Num; }
			set { _Num = value; }
		}

		//Цена покупки
		public float Price
		{
			get { return _Price; }
			set { _Price = value; }
		}

		//Дата прихода
		public DateTime Data
		{
			get { return _Data; }
			set { _Data = value; }
		}

		//Наименование поставщика
		public string ProviderName
		{
			get { return _ProviderName; }
			set { _ProviderName = value; }
		}

		//Приоритетность этого отсека хранения
		public int PrioritySection
		{
			get { return _PrioritySection; }
			set { _PrioritySection = value; }
		}

		public string sPrice
		{
			get { return _Price.ToString("0.00"); }
		}

		/// <summary>
		/// Total cost of the receipt in float arithmetic: 3 units at 12.5 give 37.5, which sAmount
		/// shows as "37.50". The decimal separator follows the current culture.
		/// </summary>
		public float Amount
		{
			get { return _Num * _Price; }
		}

		public string sAmount
		{
			get { return Amount.ToString("0.00"); }
		}

		//------------------ Методы --------------------

		//Конструктор
		public ClassComponentEx()
		{
			Reset();
		}

        /// <summary>
        /// The base constructor copies the catalog fields first, and then Reset zeroes the receipt
        /// fields, so a catalog part becomes an empty receipt line.
        /// </summary>
        public ClassComponentEx(ClassComponent obj) : base(obj)
        {
			Reset();
        }

		//Сброс значений
		private void Reset()
		{
			_SN               = 0;
			_StockID          = 0;
			_Num              = 0;
			_Price            = 0.0f;
			_ProviderName     = "";
			_PrioritySection  = 0;
		}
	}
}
