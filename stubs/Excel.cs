// Stand-in for Microsoft.Office.Interop.Excel (Excel's COM automation, which does not exist on
// this platform). Only the members ClassExcel uses; each call is carried out on a real .xls
// workbook through NPOI's HSSF, so the exports write files Excel and LibreOffice open.
namespace Microsoft.Office.Interop.Excel
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using NPOI.HSSF.UserModel;
    using NPOI.SS.UserModel;
    using NPOI.SS.Util;

    public enum XlHAlign { xlHAlignCenter = -4108, xlHAlignLeft = -4131, xlHAlignRight = -4152 }
    public enum XlBordersIndex { xlEdgeTop = 8, xlEdgeBottom = 9 }
    public enum XlBorderWeight { xlThin = 2 }
    public enum XlLineStyle { xlContinuous = 1 }
    public enum XlPlatform { xlWindows = 2 }

    public class Application
    {
        public bool Visible { get; set; }
        public int SheetsInNewWorkbook { get; set; } = 1;
        public Workbooks Workbooks { get; }
        public ErrorCheckingOptions ErrorCheckingOptions { get; } = new ErrorCheckingOptions();

        public Application()
        {
            Workbooks = new Workbooks(this);
        }

        /// <summary>
        /// Quit does nothing in this stub, while Excel's Quit ends the Excel application.
        /// </summary>
        public void Quit()
        {
        }
    }

    public class ErrorCheckingOptions
    {
        public bool NumberAsText { get; set; }
        public bool OmittedCells { get; set; }
    }

    public class Workbooks
    {
        private readonly Application app;

        internal Workbooks(Application app)
        {
            this.app = app;
        }

        public Workbook Add(object template)
        {
            HSSFWorkbook book = new HSSFWorkbook();
            for (int i = 1; i <= Math.Max(1, app.SheetsInNewWorkbook); i++)
            {
                book.CreateSheet("Лист" + i);
            }
            return new Workbook(book);
        }

        /// <summary>
        /// Only fileName is used here, and it must be an .xls that HSSF reads. In Excel the other
        /// arguments set read-only mode, passwords and more.
        /// </summary>
        public Workbook Open(string fileName, object updateLinks, object readOnly, object format, object password,
            object writeResPassword, object ignoreReadOnlyRecommended, object origin, object delimiter, object editable,
            object notify, object converter, object addToMru, object local, object corruptLoad)
        {
            using (FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read))
            {
                return new Workbook(new HSSFWorkbook(fs));
            }
        }

        public void Close()
        {
        }
    }

    public class Workbook
    {
        internal readonly HSSFWorkbook Book;
        internal readonly Dictionary<string, ICellStyle> Styles = new Dictionary<string, ICellStyle>();
        internal readonly Dictionary<string, IFont> Fonts = new Dictionary<string, IFont>();

        internal Workbook(HSSFWorkbook book)
        {
            Book = book;
        }

        public Sheets Worksheets => new Sheets(this);

        public void SaveCopyAs(string fileName)
        {
            using (FileStream fs = new FileStream(fileName, FileMode.Create, FileAccess.Write))
            {
                Book.Write(fs);
            }
        }

        /// <summary>
        /// Close ignores saveChanges and fileName, unlike Excel, which can save on closing; only
        /// SaveCopyAs writes a file here.
        /// </summary>
        public void Close(object saveChanges, object fileName, object routeWorkbook)
        {
        }
    }

    public class Sheets
    {
        private readonly Workbook book;

        internal Sheets(Workbook book)
        {
            this.book = book;
        }

        /// <summary>Sheets are numbered from 1, as in Excel.</summary>
        public object this[object index] => new Worksheet(book, book.Book.GetSheetAt(Convert.ToInt32(index) - 1));
    }

    public class Worksheet
    {
        internal readonly Workbook Book;
        internal readonly ISheet Sheet;

        internal Worksheet(Workbook book, ISheet sheet)
        {
            Book = book;
            Sheet = sheet;
        }

        /// <summary>WS.Range["A1", "F1"]: Excel's indexed property, written as an indexer here.</summary>
        public RangeIndexer Range => new RangeIndexer(this);
    }

    public class RangeIndexer
    {
        private readonly Worksheet ws;

        internal RangeIndexer(Worksheet ws)
        {
            this.ws = ws;
        }

        public Range this[object cell1, object cell2] => new Range(ws, cell1.ToString(), (cell2 ?? cell1).ToString());
    }

    public class Range
    {
        private readonly Worksheet ws;
        private readonly int r1, c1, r2, c2;

        internal Range(Worksheet ws, string a, string b)
        {
            this.ws = ws;
            Parse(a, out int ra, out int ca);
            Parse(b, out int rb, out int cb);
            r1 = Math.Min(ra, rb); r2 = Math.Max(ra, rb);
            c1 = Math.Min(ca, cb); c2 = Math.Max(ca, cb);
        }

        private static void Parse(string address, out int row, out int col)
        {
            col = 0;
            int i = 0;
            string s = address.Replace("$", "").ToUpperInvariant();
            while (i < s.Length && char.IsLetter(s[i]))
            {
                col = col * 26 + (s[i] - 'A' + 1);
                i++;
            }
            col -= 1;
            row = int.Parse(s.Substring(i)) - 1;
        }

        private IEnumerable<ICell> Cells(int fromRow, int toRow)
        {
            for (int r = fromRow; r <= toRow; r++)
            {
                IRow row = ws.Sheet.GetRow(r) ?? ws.Sheet.CreateRow(r);
                for (int c = c1; c <= c2; c++)
                {
                    yield return row.GetCell(c) ?? row.CreateCell(c);
                }
            }
        }

        /// <summary>Gives every cell of the rows a style that differs from its own in one attribute;
        /// equal styles are shared, since an .xls holds a limited number of them.</summary>
        internal void Restyle(int fromRow, int toRow, Action<StyleKey> change)
        {
            foreach (ICell cell in Cells(fromRow, toRow))
            {
                StyleKey k = new StyleKey(cell.CellStyle, ws.Book.Book);
                change(k);
                cell.CellStyle = k.Get(ws.Book);
            }
        }

        public object MergeCells
        {
            // Always false here, where Excel reports whether the range is merged.
            get { return false; }
            set
            {
                if (Convert.ToBoolean(value) && (r1 != r2 || c1 != c2))
                {
                    ws.Sheet.AddMergedRegion(new CellRangeAddress(r1, r2, c1, c2));
                }
            }
        }

        public object HorizontalAlignment
        {
            // This stub's formatting getters give null, not the range's setting as in Excel. Any
            // value but center or right becomes left.
            get { return null; }
            set
            {
                HorizontalAlignment a;
                switch ((XlHAlign)value)
                {
                    case XlHAlign.xlHAlignCenter: a = NPOI.SS.UserModel.HorizontalAlignment.Center; break;
                    case XlHAlign.xlHAlignRight: a = NPOI.SS.UserModel.HorizontalAlignment.Right; break;
                    default: a = NPOI.SS.UserModel.HorizontalAlignment.Left; break;
                }
                Restyle(r1, r2, k => k.Align = a);
            }
        }

        public Font Font => new Font(this, r1, r2);

        public Borders Borders => new Borders(this, r1, r2);

        public object Value2
        {
            get
            {
                // Only the top-left cell is read, while Excel gives a two-dimensional array for a
                // range of several cells.
                ICell cell = ws.Sheet.GetRow(r1)?.GetCell(c1);
                if (cell == null) return null;
                if (cell.CellType == CellType.Numeric) return cell.NumericCellValue;
                return cell.StringCellValue;
            }
            set
            {
                foreach (ICell cell in Cells(r1, r2))
                {
                    // Any value that is neither null nor a string is stored as a number, so true
                    // becomes 1, where Excel stores a boolean.
                    if (value == null) cell.SetBlank();
                    else if (value is string s) cell.SetCellValue(s);
                    else cell.SetCellValue(Convert.ToDouble(value));
                }
            }
        }

        public object ColumnWidth
        {
            get { return ws.Sheet.GetColumnWidth(c1) / 256.0; }
            set
            {
                for (int c = c1; c <= c2; c++)
                {
                    ws.Sheet.SetColumnWidth(c, (int)(Convert.ToDouble(value) * 256));
                }
            }
        }

        public object RowHeight
        {
            get { return (ws.Sheet.GetRow(r1) ?? ws.Sheet.CreateRow(r1)).HeightInPoints; }
            set
            {
                for (int r = r1; r <= r2; r++)
                {
                    (ws.Sheet.GetRow(r) ?? ws.Sheet.CreateRow(r)).HeightInPoints = Convert.ToSingle(value);
                }
            }
        }

        public object NumberFormat
        {
            get { return null; }
            set
            {
                short f = ws.Book.Book.CreateDataFormat().GetFormat(value.ToString());
                Restyle(r1, r2, k => k.Format = f);
            }
        }

        public object WrapText
        {
            get { return null; }
            set { Restyle(r1, r2, k => k.Wrap = Convert.ToBoolean(value)); }
        }
    }

    public class Font
    {
        private readonly Range range;
        private readonly int r1, r2;

        internal Font(Range range, int r1, int r2)
        {
            this.range = range;
            this.r1 = r1;
            this.r2 = r2;
        }

        public object Bold
        {
            get { return null; }
            set { range.Restyle(r1, r2, k => k.Bold = Convert.ToBoolean(value)); }
        }

        public object Size
        {
            get { return null; }
            set { range.Restyle(r1, r2, k => k.Size = Convert.ToDouble(value)); }
        }

        public object Underline
        {
            get { return null; }
            set { range.Restyle(r1, r2, k => k.Underline = Convert.ToBoolean(value)); }
        }
    }

    public class Borders
    {
        private readonly Range range;
        private readonly int r1, r2;

        internal Borders(Range range, int r1, int r2)
        {
            this.range = range;
            this.r1 = r1;
            this.r2 = r2;
        }

        public Border this[XlBordersIndex index] => new Border(range, index == XlBordersIndex.xlEdgeTop ? r1 : r2, index == XlBordersIndex.xlEdgeTop);
    }

    public class Border
    {
        private readonly Range range;
        private readonly int row;
        private readonly bool top;

        internal Border(Range range, int row, bool top)
        {
            this.range = range;
            this.row = row;
            this.top = top;
        }

        private void SetThin()
        {
            range.Restyle(row, row, k => { if (top) k.Top = BorderStyle.Thin; else k.Bottom = BorderStyle.Thin; });
        }

        public object Weight
        {
            get { return null; }
            // Weight and LineStyle both draw a thin line whatever value is given, unlike Excel,
            // which applies the given weight or style.
            set { SetThin(); }
        }

        public object LineStyle
        {
            get { return null; }
            set { SetThin(); }
        }
    }

    /// <summary>The attributes of a cell style that ClassExcel changes.</summary>
    internal class StyleKey
    {
        public bool Bold, Underline, Wrap;
        public double Size;
        public NPOI.SS.UserModel.HorizontalAlignment Align;
        public short Format;
        public BorderStyle Top, Bottom;

        public StyleKey(ICellStyle s, HSSFWorkbook book)
        {
            IFont f = s.GetFont(book);
            Bold = f.IsBold;
            Underline = f.Underline != FontUnderlineType.None;
            Size = f.FontHeightInPoints;
            Wrap = s.WrapText;
            Align = s.Alignment;
            Format = s.DataFormat;
            Top = s.BorderTop;
            Bottom = s.BorderBottom;
        }

        public ICellStyle Get(Workbook wb)
        {
            string key = string.Join("|", Bold, Underline, Wrap, Size, Align, Format, Top, Bottom);
            if (wb.Styles.TryGetValue(key, out ICellStyle style)) return style;
            string fkey = string.Join("|", Bold, Underline, Size);
            if (!wb.Fonts.TryGetValue(fkey, out IFont font))
            {
                font = wb.Book.CreateFont();
                // Every restyled cell gets Arial, whereas Excel keeps the font name when bold,
                // size or underline changes.
                font.FontName = "Arial";
                font.IsBold = Bold;
                font.Underline = Underline ? FontUnderlineType.Single : FontUnderlineType.None;
                font.FontHeightInPoints = Size;
                wb.Fonts[fkey] = font;
            }
            style = wb.Book.CreateCellStyle();
            style.SetFont(font);
            style.WrapText = Wrap;
            style.Alignment = Align;
            style.DataFormat = Format;
            style.BorderTop = Top;
            style.BorderBottom = Bottom;
            wb.Styles[key] = style;
            return style;
        }
    }
}
