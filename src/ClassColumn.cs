/*
 * Holds a column's name, width, display order and visibility; a new column starts visible.
 */
namespace Comp
{
    public class ClassColumn
    {
        public string Name { get; set; }
        public int Width { get; set; }
        public int DisplayIndex { get; set; }
        public bool Visible { get; set; }

        public ClassColumn()
        {
            Visible = true;
        }
    }
}
