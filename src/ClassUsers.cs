using System.Collections.Generic;

namespace Comp
{
	/// <summary>
	/// Класс для работы с пользователями.
	/// </summary>
	public class ClassUsers
	{
		/// <summary>
		/// Список пользователей.
		/// </summary>
		private List<ClassUser> _Users;
		
		/// <summary>
		/// Активный пользователь
		/// </summary>
		private ClassUser _ActiveUser;

		/// <summary>
		/// Список пользователей.
		/// </summary>
		public List<ClassUser> Items
		{
			// The live list is returned, so callers may change it without going through Add or
			// Remove.
			get { return _Users; }
		}
		
		/// <summary>
		/// Количество пользователей.
		/// </summary>
		public int Count
		{
			get { return _Users.Count; }
		}
		
		/// <summary>
		/// Активный пользователь.
		/// </summary>
		public ClassUser ActiveUser
		{
			get { return _ActiveUser; }
			set { _ActiveUser = value; }
		}
		
		/// <summary>
		/// Добавление.
		/// </summary>
		public void Add(ClassUser User)
		{
			_Users.Add(User);
		}
		
		/// <summary>
		/// Удаление.
		/// </summary>
		public void Remove(ClassUser User)
		{
			// Removes by reference; the active user stays set even if removed.
			_Users.Remove(User);
		}
		
		/// <summary>
		/// Очистка.
		/// </summary>
		public void Clear()
		{
			_Users.Clear();
		}
		
		/// <summary>
		/// Установка пользователя по умолчанию.
		/// </summary>
		public void SetDefault()
		{
			// Picks the first user with ID 1; if there is none, ActiveUser keeps its current
			// value.
			for (int i = 0; i < _Users.Count; i++)
			{
				if (_Users[i].IsDefault)
				{
					_ActiveUser = _Users[i];
					break;
				}
			}
		}
		
		/// <summary>
		/// Конструктор.
		/// </summary>
		public ClassUsers()
		{
			_Users = new List<ClassUser>();
		}
	}
}
