namespace Comp
{
	/// <summary>
	/// Класс для работы с пользователем.
	/// </summary>
	public class ClassUser
	{
		/// <summary>
		/// Свойства.
		/// </summary>
		private int _ID;
		private string _Name;
		private string _Password;
		private int _Grants;

		/// <summary>
		/// Уникальный идентификатор пользователя.
		/// </summary>
		public int ID
		{
			get { return _ID; }
			set { _ID = value; }
		}

		/// <summary>
		/// Имя пользователя.
		/// </summary>
		public string Name
		{
			get { return _Name; }
			set { _Name = value; }
		}

		/// <summary>
		/// Пароль пользователя.
		/// </summary>
		public string Password
		{
			get { return _Password; }
			set { _Password = value; }
		}

		/// <summary>
		/// Уровень доступа пользователя.
		/// </summary>
		public int Grants
		{
			get { return _Grants; }
			set { _Grants = value; }
		}

		/// <summary>
		/// У пользователя по умолчанию разрешены все операции.
		/// </summary>
		public bool IsDefault
		{
			get
			{
				// The user with ID 1 counts as the default user whatever the Grants value is.
				if (_ID == 1) return true;
				return false;
			}
		}

		/// <summary>
		/// Добавление.
		/// </summary>
		public bool GrantAdd
		{
			get
			{
				// Grants is a bit mask: 1 add, 2 delete, 4 edit, 8 administration. Example: 5
				// allows add and edit only.
				if ((_Grants & 1) != 0) return true;
				return false;
			}
		}

		/// <summary>
		/// Удаление.
		/// </summary>
		public bool GrantDel
		{
			get
			{
				if ((_Grants & 2) != 0) return true;
				return false;
			}
		}

		/// <summary>
		/// Редактирование.
		/// </summary>
		public bool GrantEdit
		{
			get
			{
				if ((_Grants & 4) != 0) return true;
				return false;
			}
		}

		/// <summary>
		/// Администрирование.
		/// </summary>
		public bool GrantAdm
		{
			get
			{
				if ((_Grants & 8) != 0) return true;
				return false;
			}
		}
		
		/// <summary>
		/// Конструктор.
		/// </summary>
		public ClassUser()
		{
			_ID = 0;
			_Name = "";
			_Password = "";
			// A new user has no rights until bits are set.
			_Grants = 0;
		}
	}
}
