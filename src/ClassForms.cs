using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace Comp
{
	/// <summary>
	/// Класс для параметров форм.
	/// </summary>
	public class ClassForms
	{
		/// <summary>
		/// Коллекция форм.
		/// </summary>
		public List<ClassForm> Forms;

		/// <summary>
		/// Язык интерфейса.
		/// </summary>
		public int Lang { get; set; }

		/// <summary>
		/// Пользователь.
		/// </summary>
		public int User { get; set; }

		/// <summary>
		/// Конструктор.
		/// </summary>
		public ClassForms()
		{
			// The list is created here so a fresh instance and a deserialized file both have a
			// collection to add to; XmlSerializer fills it from the file.
			Forms = new List<ClassForm>();
		}
	}
}
