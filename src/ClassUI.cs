/*
 * Persists each form's bounds, splitter positions, grid header height and column layout in an XML
 * file in the application's startup folder, keyed by Form.Name. AdjustForm hooks three events:
 * Load rereads the file, finds the saved entry, keeps the form inside the bounding box of all
 * screens and applies grid and list columns; Shown applies splitter distances; FormClosing reads
 * the current layout back into the entry and rewrites the file. The handlers pass state through
 * the static fields pFormLoaded, pGridLoaded and pListLoaded, so Shown uses whatever the latest
 * Load left there.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace Comp
{
	/// <summary>
	/// Класс для работы с параметрами форм интерфейса.
	/// </summary>
	public class ClassUI
	{
		/// <summary>
		/// Имя файла с параметрами форм.
		/// </summary>
		private const string FileName = "CompUI.xml";

		/// <summary>
		/// Параметры форм.
		/// </summary>
		public static ClassForms UI { get; set; }

		/// <summary>
		/// Форма.
		/// </summary>
		private static ClassForm pFormLoaded;

		/// <summary>
		/// Таблица.
		/// </summary>
		private static DataGridView pGridLoaded;

		/// <summary>
		/// Таблица.
		/// </summary>
		private static ListView pListLoaded;

		/// <summary>
		/// UI is non-null from first use, even when Load is never called or finds no file.
		/// </summary>
		static ClassUI()
		{
			UI = new ClassForms();
		}

		/// <summary>
		/// Загрузка параметров форм из файла.
		/// </summary>
		public static bool Load()
		{
			// A missing file returns false and keeps the current UI.
			if (!File.Exists(Application.StartupPath + "\\" + FileName))
			{
				return false;
			}
			XmlSerializer xml = new XmlSerializer(typeof(ClassForms));
			TextReader read = new StreamReader(Application.StartupPath + "\\" + FileName);
			try
			{
				// A deserialization exception is swallowed and UI keeps its previous value; a null
				// result is replaced below by an empty ClassForms. Either way the method returns
				// true because the file exists.
				UI = (xml.Deserialize(read) as ClassForms);
			}
			catch
			{
			}
			read.Close();
			if (UI == null)
			{
				UI = new ClassForms();
			}
			return true;
		}

		/// <summary>
		/// Сохранение параметров форм в файл.
		/// </summary>
		public static bool Save()
		{
			try
			{
				XmlSerializer xml = new XmlSerializer(typeof(ClassForms));
				// StreamWriter overwrites the whole file; any exception from opening, serializing
				// or closing makes Save return false.
				TextWriter write = new StreamWriter(Application.StartupPath + "\\" + FileName);
				xml.Serialize(write, UI);
				write.Close();
			}
			catch
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Поиск контролов типа SplitContainer на форме.
		/// </summary>
		private static void FindSplitters(Control.ControlCollection Controls, List<SplitContainer> Splitters)
		{
			// Depth-first walk: every child control is searched too, so nested SplitContainers are
			// collected in control order.
			foreach (Control ctrl in Controls)
			{
				if (ctrl is SplitContainer)
				{
					SplitContainer spt = ctrl as SplitContainer;
					if (spt != null) Splitters.Add(spt);
				}
				if (ctrl.HasChildren)
				{
					FindSplitters(ctrl.Controls, Splitters);
				}
			}
		}

		/// <summary>
		/// Поиск контролов типа табличек на форме.
		/// </summary>
		private static void FindTables(Control.ControlCollection Controls)
		{
			// Keeps only the last DataGridView and the last ListView met in the depth-first walk;
			// a form with two grids ends with the later one.
			foreach (Control ctrl in Controls)
			{
				if (ctrl is DataGridView)
				{
					DataGridView grid = ctrl as DataGridView;
					if (grid != null) pGridLoaded = grid;
				}
				if (ctrl is ListView)
				{
					ListView view = ctrl as ListView;
					if (view != null) pListLoaded = view;
				}
				if (ctrl.HasChildren)
				{
					FindTables(ctrl.Controls);
				}
			}
		}

		/// <summary>
		/// Поиск контролов типа DataGridView и ListView на форме.
		/// </summary>
		private static void FindColumns(Control.ControlCollection Controls, ClassForm Frm)
		{
			// Columns are appended to Frm, so the caller clears Frm.Columns and Frm.LColumns
			// first; with two grids, both sets of columns go into one list.
			foreach (Control ctrl in Controls)
			{
				if (ctrl is DataGridView)
				{
					DataGridView grid = ctrl as DataGridView;
					if (grid != null)
					{
						pGridLoaded = grid;
						foreach(DataGridViewColumn col in grid.Columns)
						{
							ClassColumn colx = new ClassColumn();
							colx.Name = col.Name;
							colx.Width = col.Width;
							colx.DisplayIndex = col.DisplayIndex;
							colx.Visible = col.Visible;
							Frm.Columns.Add(colx);
						}
					}
				}
				if (ctrl is ListView)
				{
					ListView view = ctrl as ListView;
					if (view != null)
					{
						pListLoaded = view;
						foreach (ColumnHeader col in view.Columns)
						{
							ClassLColumn colx = new ClassLColumn();
							colx.Name = col.Name;
							colx.Width = col.Width;
							colx.DisplayIndex = col.DisplayIndex;
							Frm.LColumns.Add(colx);
						}
					}
				}
				if (ctrl.HasChildren)
				{
					FindColumns(ctrl.Controls, Frm);
				}
			}
		}

		/// <summary>
		/// Поиск формы по заданному критерию.
		/// </summary>
		private static ClassForm FindForm(Form obj)
		{
			for (int i = 0; i < UI.Forms.Count; i++)
			{
				// Match is by Form.Name; if the list holds duplicates, the first entry wins.
				if (UI.Forms[i].Name == obj.Name) return UI.Forms[i];
			}
			return null;
		}

		/// <summary>
		/// Загрузка параметров колонок.
		/// </summary>
		private static void LoadColumns(DataGridView grid)
		{
			if (pFormLoaded == null) return;
			foreach(DataGridViewColumn col in grid.Columns)
			{
				for (int i = 0; i < pFormLoaded.Columns.Count; i++)
				{
					// Saved columns are matched by Name; a grid column with no saved entry keeps
					// its designer settings.
					if (col.Name == pFormLoaded.Columns[i].Name)
					{
						col.Visible = pFormLoaded.Columns[i].Visible;
						col.Width = pFormLoaded.Columns[i].Width;
						// An index beyond the range would be rejected by the DisplayIndex setter,
						// so it is clamped: a saved 7 on a 5-column grid becomes 4.
						if (pFormLoaded.Columns[i].DisplayIndex < grid.Columns.Count)
						{
							col.DisplayIndex = pFormLoaded.Columns[i].DisplayIndex;
						}
						else
						{
							col.DisplayIndex = grid.Columns.Count-1;
						}
						break;
					}
				}
			}
		}

		/// <summary>
		/// Загрузка параметров колонок.
		/// </summary>
		private static void LoadLColumns(ListView view)
		{
			if (pFormLoaded == null) return;
			foreach (ColumnHeader col in view.Columns)
			{
				for (int i = 0; i < pFormLoaded.LColumns.Count; i++)
				{
					if (col.Name == pFormLoaded.LColumns[i].Name)
					{
						// ListView columns carry no Visible flag, so only width and order are
						// restored.
						col.Width = pFormLoaded.LColumns[i].Width;
						if (pFormLoaded.LColumns[i].DisplayIndex < view.Columns.Count)
						{
							col.DisplayIndex = pFormLoaded.LColumns[i].DisplayIndex;
						}
						else
						{
							col.DisplayIndex = view.Columns.Count - 1;
						}
						break;
					}
				}
			}
		}

		/// <summary>
		/// Настройка формы.
		/// </summary>
		public static void AdjustForm(Form obj)
		{
			// The Load event fires when the form is first shown, so these handlers are registered
			// before that.
			obj.Load += new EventHandler(obj_Load);
			obj.Shown += new EventHandler(obj_Shown);
			obj.FormClosing += new FormClosingEventHandler(obj_FormClosing);
		}

		/// <summary>
		/// Загрузка формы.
		/// </summary>
		static void obj_Load(object sender, EventArgs e)
		{
			// LoadForm sets pGridLoaded, pListLoaded and pFormLoaded for this form before they are
			// read here.
			LoadForm((Form)sender);
			if (pGridLoaded != null)
			{
				LoadColumns(pGridLoaded);

				// Меняем ручками высоту заголовка таблицы

				if (FormMain.Conf.HeadersSizeManual && pFormLoaded != null)
				{
					pGridLoaded.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.EnableResizing;
					// A stored height of 20 or less falls back to 40: 0 from an entry that never
					// stored a height gives 40, while 25 stays 25.
					pGridLoaded.ColumnHeadersHeight = (pFormLoaded.HeadersSize > 20) ? pFormLoaded.HeadersSize : 40;
				}
			}
			// A form named FormTimeSummary keeps its list columns as designed.
			if (pListLoaded != null && ((Form)sender).Name != "FormTimeSummary")
			{
				LoadLColumns(pListLoaded);
			}
		}
		
		/// <summary>
		/// Показ формы.
		/// </summary>
		static void obj_Shown(object sender, EventArgs e)
		{
			// Without a saved entry there are no splitter positions to apply.
			if (pFormLoaded == null) return;
			List<SplitContainer> Splitters = new List<SplitContainer>();
			FindSplitters(((Form)sender).Controls, Splitters);
			foreach (SplitContainer spt in Splitters)
			{
				// Every horizontal splitter gets the one SplitDistH and every vertical one
				// SplitDistV; a stored 0 leaves the designer distance.
				if (spt.Orientation == Orientation.Horizontal && pFormLoaded.SplitDistH > 0)
				{
					spt.SplitterDistance = pFormLoaded.SplitDistH;
				}
				if (spt.Orientation == Orientation.Vertical && pFormLoaded.SplitDistV > 0)
				{
					spt.SplitterDistance = pFormLoaded.SplitDistV;
				}
			}
		}
		
		/// <summary>
		/// Закрытие формы.
		/// </summary>
		static void obj_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Each closing writes the whole settings file through SaveForm.
			SaveForm((Form)sender);
		}

		/// <summary>
		/// Загрузка формы в соответствии с именем класса.
		/// </summary>
		private static void LoadForm(Form obj)
		{
			// Перезагружаем параметры для работы с несколькими пользователями одновременно
			Load();
			// The table references are cleared first, so an unknown form leaves none from a
			// previous form.
			pGridLoaded = null;
			pListLoaded = null;
			ClassForm frm = FindForm(obj);
			if (frm == null)
			{
				pFormLoaded = null;
				return;
			}
			obj.Left = frm.Left;
			obj.Top = frm.Top;
			obj.Width = frm.Width;
			obj.Height = frm.Height;
			// Bounding box of all monitors; starting at 0 keeps the primary screen's origin inside
			// it.
			int xmin = 0, ymin = 0, xmax = 0, ymax = 0;
			foreach (Screen screen in Screen.AllScreens)
			{
				int xt = screen.Bounds.Left + screen.Bounds.Width;
				int yt = screen.Bounds.Top + screen.Bounds.Height;
				if (xt > xmax)
				{
					xmax = xt;
				}
				if (yt > ymax)
				{
					ymax = yt;
				}
				if (screen.Bounds.Left < xmin)
				{
					xmin = screen.Bounds.Left;
				}
				if (screen.Bounds.Top < ymin)
				{
					ymin = screen.Bounds.Top;
				}
			}
			// A form left of or above every screen moves to the edge; one past the right or bottom
			// edge goes to 0. With screens spanning x from -1920 to 1920, Left -2500 becomes -1920
			// and Left 2000 becomes 0.
			if (obj.Left < xmin) obj.Left = xmin;
			if (obj.Top < ymin) obj.Top = ymin;
			if (obj.Left >= xmax) obj.Left = 0;
			if (obj.Top >= ymax) obj.Top = 0;
			FindTables(obj.Controls);
			// pFormLoaded is set only after the tables are found, and stays null for an unknown
			// form.
			pFormLoaded = frm;
		}

		/// <summary>
		/// Сохранение формы в соответствии с именем класса.
		/// </summary>
		private static void SaveForm(Form obj)
		{
			ClassForm frm = FindForm(obj);
			if (frm == null)
			{
				// A form never saved before gets a new entry keyed by its Name.
				frm = new ClassForm();
				frm.Name = obj.Name;
				UI.Forms.Add(frm);
			}
			frm.Left = obj.Left;
			frm.Top = obj.Top;
			frm.Width = obj.Width;
			frm.Height = obj.Height;
			List<SplitContainer> Splitters = new List<SplitContainer>();
			FindSplitters(obj.Controls, Splitters);
			foreach (SplitContainer spt in Splitters)
			{
				if (spt.Orientation == Orientation.Horizontal)
				{
					// With several splitters of one orientation, the last one found overwrites the
					// value.
					frm.SplitDistH = spt.SplitterDistance;
				}
				if (spt.Orientation == Orientation.Vertical)
				{
					frm.SplitDistV = spt.SplitterDistance;
				}
			}
			// The grid of the form being closed, not of the form loaded most recently.
			pGridLoaded = null;
			FindTables(obj.Controls);
			if (pGridLoaded!=null)
			{
				frm.HeadersSize = pGridLoaded.ColumnHeadersHeight;
			}
			// Column lists are rebuilt from scratch because FindColumns only appends.
			frm.Columns.Clear();
			frm.LColumns.Clear();
			FindColumns(obj.Controls, frm);
			// The whole file is rewritten, including entries of other forms as read by the latest
			// Load.
			Save();
		}
	}
}
