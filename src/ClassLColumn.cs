/*
 * Holds a list column's name, width and display order, with no visibility flag; width starts at
 * 100.
 */
namespace Comp
{
    public class ClassLColumn
    {
        public string Name { get; set; }
        public int Width { get; set; }
        public int DisplayIndex { get; set; }

        /// <summary>
        /// Конструктор
        /// </summary>
        public ClassLColumn()
        {
            Width = 100;
        }
    }
}
