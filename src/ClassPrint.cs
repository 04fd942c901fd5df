namespace Comp
{
    using System.Drawing;

    /// <summary>
    /// Common drawing tools of the printed reports: black brush and thin pen, the fonts in points,
    /// the string formats (l/c/r is the horizontal alignment, a second c also centres vertically,
    /// w allows wrapping) and the paging state Page and Index.
    /// </summary>
    public class ClassPrint
    {
        protected Brush b = Brushes.Black;
        protected Pen p = new Pen(Color.Black, 0.2f);

        protected Font f7 = new Font("Arial", 7);
        protected Font f8 = new Font("Arial", 8);
        protected Font f8b = new Font("Arial", 8, FontStyle.Bold);
        protected Font f9 = new Font("Arial", 9);
        protected Font f9b = new Font("Arial", 9, FontStyle.Bold);
        protected Font f10b = new Font("Arial", 10, FontStyle.Bold);

        protected StringFormat sfl = new StringFormat(StringFormatFlags.NoWrap) { Alignment = StringAlignment.Near };
        protected StringFormat sfc = new StringFormat(StringFormatFlags.NoWrap) { Alignment = StringAlignment.Center };
        protected StringFormat sfr = new StringFormat(StringFormatFlags.NoWrap) { Alignment = StringAlignment.Far };
        protected StringFormat sfcc = new StringFormat(StringFormatFlags.NoWrap) { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center };
        protected StringFormat sfcw = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center };
        protected StringFormat sflw = new StringFormat { Alignment = StringAlignment.Near, LineAlignment = StringAlignment.Center };

        /// <summary>
        /// Номер текущей страницы
        /// </summary>
        protected int Page;

        /// <summary>
        /// Первая еще не напечатанная запись
        /// </summary>
        protected int Index;
    }
}
