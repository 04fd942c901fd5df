namespace Comp
{
    using System.Drawing;

    /// <summary>
    /// Common drawing tools of the printed reports: black brush and thin pen, the fonts (points, given in mm),
    /// the string formats (l/c/r is the horizontal alignment, a second c also centres vertically,
    /// w allows wrapping) and the paging state Page and Index.
    /// </summary>
    public class ClassPrint
    {
        protected Brush b = Brushes.Black;
        protected Pen p = new Pen(Color.Black, 0.2f);

        protected Font f7 = new Font("Arial", 7 * 25.4f / 72, FontStyle.Regular, GraphicsUnit.World);
        protected Font f8 = new Font("Arial", 8 * 25.4f / 72, FontStyle.Regular, GraphicsUnit.World);
        protected Font f8b = new Font("Arial", 8 * 25.4f / 72, FontStyle.Bold, GraphicsUnit.World);
        protected Font f9 = new Font("Arial", 9 * 25.4f / 72, FontStyle.Regular, GraphicsUnit.World);
        protected Font f9b = new Font("Arial", 9 * 25.4f / 72, FontStyle.Bold, GraphicsUnit.World);
        protected Font f10b = new Font("Arial", 10 * 25.4f / 72, FontStyle.Bold, GraphicsUnit.World);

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

        /// <summary>
        /// Makes page coordinates millimetres. Instead of PageUnit = Millimeter it scales the world, with
        /// the fonts in world units (mm), because libgdiplus places and sizes text in device units
        /// whatever PageUnit is; the device unit of its print surface is the point, of a preview page the pixel.
        /// Mono's preview page keeps the paper's portrait width for a landscape page, so the page is scaled
        /// down to fit it there.
        /// </summary>
        protected static void Millimeters(object sender, Graphics g)
        {
            System.Drawing.Printing.PrintDocument doc = (System.Drawing.Printing.PrintDocument)sender;
            bool preview = doc.PrintController.IsPreview;
            g.ResetTransform();
            g.PageUnit = preview ? GraphicsUnit.Pixel : GraphicsUnit.Point;
            float k = (preview ? g.DpiX : 72) / 25.4f;
            System.Drawing.Printing.PageSettings ps = doc.DefaultPageSettings;
            float width = (ps.Landscape ? ps.PaperSize.Height : ps.PaperSize.Width) * 0.254f * k;
            if (preview && g.VisibleClipBounds.Width < width)
            {
                k *= g.VisibleClipBounds.Width / width;
            }
            g.ScaleTransform(k, k);
        }
    }
}
