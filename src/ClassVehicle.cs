using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;

namespace Comp
{
	/// <summary>
	/// Класс для работы с объектом ремонта.
	/// </summary>
	public class ClassVehicle
	{
		/// <summary>
		/// Свойства.
		/// </summary>
		private int _ID;
		private int _Parent;
		private string _Name;
		private string _Description;
		private string _Year;
		private string _Volume;
		private string _Owner;
		private string _Phone;
		private string _ParentName;

		/// <summary>
		/// Уникальный идентификатор объекта ремонта.
		/// </summary>
		[Browsable(false)]
		[DisplayName("Идентификатор")]
		[Description("Идентификатор объекта ремонта")]
		[Category("Общие")]
		public int ID
		{
			get { return _ID; }
			set { _ID = value; }
		}

		/// <summary>
		/// Уникальный идентификатор родительского объекта ремонта.
		/// </summary>
		[Browsable(false)]
		public int Parent
		{
			get { return _Parent; }
			set { _Parent = value; }
		}
		
		/// <summary>
		/// Наименование объекта ремонта.
		/// </summary>
		[DisplayName("Наименование")]
		[Description("Наименование объекта ремонта")]
		[Category("Общие")]
		public string Name
		{
			get { return _Name; }
			set { _Name = value; }
		}

		/// <summary>
		/// Год выпуска объекта ремонта.
		/// </summary>
		[Browsable(false)]
		[DisplayName("Год выпуска")]
		[Description("Год выпуска объекта ремонта")]
		[Category("Общие")]
		public string Year
		{
			get { return _Year; }
			set { _Year = value; }
		}

		/// <summary>
		/// Объем двигателя объекта ремонта.
		/// </summary>
		[Browsable(false)]
		[DisplayName("Объем двигателя")]
		[Description("Объем двигателя объекта ремонта")]
		[Category("Общие")]
		public string Volume
		{
			get { return _Volume; }
			set { _Volume = value; }
		}

		/// <summary>
		/// Примечания по объекту.
		/// </summary>
		[DisplayName("Примечание")]
		[Description("Примечание/Комментарии")]
		[Category("Общие")]
		public string Description
		{
			get { return _Description; }
			set { _Description = value; }
		}

		/// <summary>
		/// Фамилия владельца объекта ремонта.
		/// </summary>
		[Browsable(false)]
		[DisplayName("Владелец")]
		[Description("Владелец объекта ремонта")]
		[Category("Собственник")]
		public string Owner
		{
			get { return _Owner; }
			set { _Owner = value; }
		}

		/// <summary>
		/// Номер телефона владельца объекта ремонта.
		/// </summary>
		[Browsable(false)]
		[DisplayName("Телефон")]
		[Description("Номер телефона")]
		[Category("Собственник")]
		public string Phone
		{
			get { return _Phone; }
			set { _Phone = value; }
		}

		/// <summary>
		/// Наименование родительского объекта ремонта.
		/// </summary>
		[Browsable(false)]
		public string ParentName
		{
			get { return _ParentName; }
			set { _ParentName = value; }
		}

		/// <summary>
		/// Полное наименование.
		/// </summary>
		[Browsable(false)]
		public string ReportName
		{
			get
			{
				// An unsaved object with ID 0 prints as an empty name in reports.
				if (_ID == 0) return "";
				// The global setting decides whether the parent name is prefixed. Example: parent
				// "Camry" and name "Engine" give "Camry / Engine".
				if (!ClassConfig.glFullNameVehicle) return _Name;
				// A parent name that was never set (null) counts as empty.
				if (string.IsNullOrEmpty(_ParentName)) return _Name;
				return _ParentName + " / " + _Name;
			}
		}
		
		/// <summary>
		/// Конструктор.
		/// </summary>
		public ClassVehicle()
		{
			_ID = 0;
			_Parent = 0;
			_Name = "Новый объект ремонта";
			_Description = "";
			_Year = "";
			_Volume = "";
			_Owner = "";
			_Phone = "";
            // Устанавливаем видимость свойств
            setBrowsableProperty("Year",    ClassU.ObjectYearVisible);
            setBrowsableProperty("Volume",  ClassU.ObjectVolumeVisible);
            setBrowsableProperty("Owner",   ClassU.ObjectOwnerVisible);
            setBrowsableProperty("Phone",   ClassU.ObjectPhoneVisible);
		}

        /// <summary>
        /// Установка признака видимости свойств.
        /// </summary>
        private void setBrowsableProperty(string strPropertyName, bool bIsBrowsable)
        {
            // TypeDescriptor caches attributes per type, so this change affects every ClassVehicle
            // shown in a property grid, not just this instance.
            BrowsableAttribute attr = (BrowsableAttribute)TypeDescriptor.GetProperties(GetType())[strPropertyName].Attributes[typeof(BrowsableAttribute)];

            // The private field of BrowsableAttribute is set by reflection because the attribute
            // has no setter. Mono names it "<Browsable>k__BackingField".
            (attr.GetType().GetField("Browsable", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.IgnoreCase) ?? attr.GetType().GetField("<Browsable>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance)).SetValue(attr, bIsBrowsable);
        }
	}
}
