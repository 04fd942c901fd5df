using System.Xml.Serialization;
using System.Windows.Forms;
using System.IO;

namespace Comp
{
    //Параметры конфигурации
	public class ClassConfig
	{
		//---------- Закрытые переменные --------------
		private string _PathDB;       //Путь к БД
		private string _PassDB;       //Пароль доступа к БД

        protected string _FileName;   //Имя файла конфигурации

		private bool   _StoreEx;      //Формат описания ячейки хранения
        /// <summary>
        /// The gl… statics mirror instance settings for code that has no ClassConfig at hand. They
        /// change only through SetStatic (constructor, Save, Load), not when a property alone is
        /// set.
        /// </summary>
        public static bool glStoreEx;

		private int    _PriceProcent; //Процент наценки по умолчанию

		private int    _PriceMethod;  //Метод расчета цены

		//Печать документов
		private string _DocColon;     //Имя и адрес фирмы в шапке накладной
		private string _DocTop;       //Текст в шапке накладной
		private string _DocBottom;    //Текст в подвале накладной

		private bool   _BannerShow;   //Показывать или нет начальное окно

		private string _Code;         //Код

		//Ключ
		private string _Key;          //Ключ
		
		//Код при заказе: печатать или заменять каталожный номер на него
		private bool   _ActPartNum;

		//Проверка, введены ли необходимые параметры перед сохранением новой запчасти
		private bool   _ReqVendor;

        //Высота строки
        private int    _RowH;
        /// <summary>
        /// Read by ClassComponent.miniPhoto to size photo thumbnails.
        /// </summary>
        public static int glRowH;

        //Ширина колонки с фото
        private int    _RowW;
        public static int glRowW;

        //Автоматическая генерация номера документа
        private bool   _AutoNo;

        //Использовать полное наименование автомобиля
        public static bool glFullNameVehicle;
        /// <summary>
        /// Public read/write properties are written by XmlSerializer; static fields and the
        /// protected _FileName are not.
        /// </summary>
        public bool FullNameVehicle
        {
            get;
            set;
        }

        //При расчёте цен выводить минимальную цену
        public bool MinCalc
        {
            get;
            set;
        }

		//Параметры почты для рассылки заказов
        public ClassMailParam pMail
		{
			get;
			set;
		}

		//Папка, в которую программа будет сохранять создаваемые файлы
		public string SendFolder 
		{
			get;
			set;
		}

		//Режим только заказа
		public bool OrderOnly
		{
			get;
			set;
		}

		public bool HeadersSizeManual
        {
            get;
            set;
        }

        //СУБД
        public int DBMS
        {
            get;
            set;
        }

        //Имя сервера
        public string SQLServer
        {
            get;
            set;
        }

        //Аутентификация : 0 - Windows, 1 - SQL-сервер
        public int SQLCheck
        {
            get;
            set;
        }

        //Имя пользователя
        public string SQLLogin
        {
            get;
            set;
        }

        //Пароль
        public string SQLPassword
        {
            get;
            set;
        }

        //Имя БД
        public string SQLDB
        {
            get;
            set;
        }

        //Фиксация горячей клавиши
        public ClassFKeys FKeys
        {
            get;
            set;
        }

		//-----------  Открытые свойства  --------
		
		//Путь к БД
		public string PathDB
		{
			get { return _PathDB; }
			set { _PathDB = value; }
		}

		//Пароль доступа к БД
		public string PassDB
		{
			get { return _PassDB; }
			set { _PassDB = value; }
		}

		//Формат описания ячейки хранения
		public bool StoreEx
		{
			get { return _StoreEx; }
			set { _StoreEx = value; }
		}

		//Процент наценки по умолчанию
		public int PriceProcent
		{
			get { return _PriceProcent; }
			set { _PriceProcent = value; }
		}

		//Метод расчета цены
		public int PriceMethod
		{
			get { return _PriceMethod; }
			set { _PriceMethod = value; }
		}

		//Имя и адрес фирмы в шапке накладной
		public string DocColon
		{
			get { return _DocColon; }
			set { _DocColon = value; }
		}

		//Текст в шапке накладной
		public string DocTop
		{
			get { return _DocTop; }
			set { _DocTop = value; }
		}

		//Текст в подвале накладной
		public string DocBottom
		{
			get { return _DocBottom; }
			set { _DocBottom = value; }
		}

		//Показывать или нет начальное окно
		public bool BannerShow
		{
			get { return _BannerShow; }
			set { _BannerShow = value; }
		}

		//Код
		public string Code
		{
			get { return _Code; }
			set { _Code = value; }
		}

		//Ключ
		public string Key
		{
			get { return _Key; }
			set { _Key = value; }
		}

		//Код при заказе: печатать или заменять каталожный номер на него
		public bool ActPartNum
		{
			get { return _ActPartNum; }
			set { _ActPartNum = value; }
		}

		//Проверка, введены ли необходимые параметры перед сохранением новой запчасти
		public bool ReqVendor
		{
			get { return _ReqVendor; }
			set { _ReqVendor = value; }
		}

		//Высота строки
		public int RowH
		{
			get { return _RowH; }
			set { _RowH = value; }
		}

        //Ширина колонки с фото
        public int RowW
        {
            get { return _RowW; }
            set { _RowW = value; }
        }

		//Автоматическая генерация номера документа
		public bool AutoNo
		{
			get { return _AutoNo; }
			set { _AutoNo = value; }
		}

		//-------------  Конструкторы  ---------------
		public ClassConfig()
		{
			// Both files default to the application's start folder.
			_FileName        = Application.StartupPath + "\\Parts.xml";
			_PathDB          = Application.StartupPath + "\\Parts.mdb";
			// PassDB holds Base64 text from ClassCrypt.EncryptString; read it back with
			// DecryptString.
			_PassDB			 = ClassCrypt.EncryptString("DB_PASSWORD_PLACEHOLDER");
			_StoreEx		 = false;
			_PriceProcent	 = 0;
			_PriceMethod	 = 0;
			_DocColon		 = "";
			_DocTop			 = "";
			_DocBottom		 = "";
			_BannerShow		 = false;
			_Code			 = "";
			_Key			 = "";
			_ActPartNum		 = false;
			_ReqVendor		 = false;
			// Row height 22 gives 20-pixel photo thumbnails.
			_RowH			 = 22;
			_RowW			 = 40;
			_AutoNo			 = false;

            FullNameVehicle = false;
            MinCalc         = false;
            pMail           = new ClassMailParam();
            SendFolder      = Application.StartupPath;
            OrderOnly       = false;
            DBMS            = 0;
            SQLServer       = "localhost\\SQLEXPRESS";
            SQLCheck        = 0;
            SQLLogin        = "sa";
            SQLPassword     = "";
            SQLDB           = "parts";
            FKeys           = new ClassFKeys();
            // Called last, so the statics show these defaults before any Load.
            SetStatic();
		}

		private void SetStatic()
		{
			glStoreEx         = _StoreEx;
			glRowH            = _RowH;
			glRowW            = _RowW;
			glFullNameVehicle = FullNameVehicle;
		}

		//Сохранение
		public bool Save()
		{
			// SetStatic runs even when writing fails, so the statics follow the in-memory values
			// either way.
			bool saved = SaveAs(_FileName);
			SetStatic();
			return saved;
		}

		//Сохранение под другим именем
		public bool SaveAs(string FileName)
		{
			// Any exception while writing is reported only as false.
			try
			{	
				XmlSerializer x   = new XmlSerializer(typeof(ClassConfig));
				TextWriter    w   = new StreamWriter(FileName);
				x.Serialize(w, this);
				w.Close();
			}
			catch
			{
				return false;
			}
			return true;
		}

		//Загрузка
		public bool Load(string FileName)
		{
			// A missing file gives false. A file that does not deserialize makes Create throw, and
			// Load passes that on. Each new setting must be copied here, or loading leaves its
			// current value.
			ClassConfig obj = Create(FileName);
			//Если не получилось - уходим
			if (obj == null) return false;
			//Если получилось - копируем данные
			_PathDB          = obj.PathDB;
			_PassDB          = obj.PassDB;

			_StoreEx         = obj.StoreEx;

			_PriceProcent    = obj.PriceProcent;
			_PriceMethod     = obj.PriceMethod;

			_DocColon        = obj.DocColon;
			_DocTop          = obj.DocTop;
			_DocBottom       = obj.DocBottom;

			_BannerShow      = obj.BannerShow;

			_Code            = obj.Code;
		
			_Key             = obj.Key;

			_ActPartNum      = obj.ActPartNum;
			_ReqVendor       = obj.ReqVendor;

			_RowH            = obj.RowH;
			_RowW			 = obj.RowW;

			_AutoNo          = obj.AutoNo;

            FullNameVehicle  = obj.FullNameVehicle;
            MinCalc          = obj.MinCalc;

			pMail            = obj.pMail;

            SendFolder       = obj.SendFolder;

            OrderOnly        = obj.OrderOnly;
            HeadersSizeManual = obj.HeadersSizeManual;
            FKeys            = obj.FKeys;

            DBMS             = obj.DBMS;
            SQLServer        = obj.SQLServer;
            SQLCheck         = obj.SQLCheck;
            SQLLogin         = obj.SQLLogin;
            SQLPassword      = obj.SQLPassword;
            SQLDB            = obj.SQLDB;

			// Done after copying, so the statics take the loaded values.
			SetStatic();

			return true;
		}

		//Создание и выдача экземпляра класса по имени файла
		public static ClassConfig Create(string FileName)
		{
			// Returns null for a missing file, and the `as` cast also gives null when the file
			// does not hold a ClassConfig.
			if (!File.Exists(FileName)) return null;
			XmlSerializer x = new XmlSerializer(typeof(ClassConfig));
			using TextReader r = new StreamReader(FileName);
			ClassConfig obj = x.Deserialize(r) as ClassConfig;
			r.Close();
			return obj;
		}
	}
}
