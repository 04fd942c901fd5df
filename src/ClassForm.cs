using System.Collections.Generic;

namespace Comp
{
    /// <summary>
    /// Класс для хранения параметров формы (координат окна и столбцов таблицы)
    /// </summary>
    public class ClassForm
    {
        /// <summary>
        /// Both lists are created in the constructor, so a new instance has empty lists rather than
        /// null ones.
        /// </summary>
        public List<ClassColumn> Columns;           // список столбцов в таблице
        public List<ClassLColumn> LColumns;         // список столбцов в списке
        public string Name { get; set; }            // название формы
        public int Left { get; set; }               // левая координата окна
        public int Top { get; set; }                // верхняя координата окна
        public int Width { get; set; }              // ширина окна
        public int Height { get; set; }             // высота окна
        public int SplitDistH { get; set; }         // дистанция горизонтального разделителя
        public int SplitDistV { get; set; }         // дистанция вертикального разделителя
        public int HeadersSize { get; set; }        // высота заголовков списка

        /// <summary>
        /// Конструктор
        /// </summary>
        public ClassForm()
        {
            Columns = new List<ClassColumn>();
            LColumns = new List<ClassLColumn>();
        }
    }
}
