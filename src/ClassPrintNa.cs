namespace Comp
{
    using System.Collections.Generic;
    using System.Drawing;
    using System.Drawing.Printing;
    using System.Windows.Forms;

    /// <summary>
    /// Prints a portrait goods-received invoice. Line sums are Num × Price, and the grand total
    /// accumulates across pages.
    /// </summary>
    public class ClassPrintNa : ClassPrint
    {
        #region Fields (6)

        private PrintDocument doc;
        private PrintPreviewDialog dlg;
        private ClassDoc Nacl;
        private List<ClassRec> Recs;
        private ClassConfig Config;
        private float Summa;

        #endregion Fields

        #region Constructors (1)

        public ClassPrintNa(ClassConfig objConfig)
        {
            Config = objConfig;

            doc = new PrintDocument();
            doc.BeginPrint += new PrintEventHandler(doc_BeginPrint);
            doc.PrintPage += new PrintPageEventHandler(doc_PrintPage);
            doc.DefaultPageSettings.PaperSize = new PaperSize("PaperA4", 826, 1169);
            doc.DefaultPageSettings.Landscape = false;
            doc.DocumentName = "Приходная накладная";
            dlg = new PrintPreviewDialog();
            dlg.Width = 860;
            dlg.Height = 660;
            dlg.UseAntiAlias = true;
            dlg.PrintPreviewControl.Zoom = 1;
            dlg.Document = doc;
        }

        #endregion Constructors

        #region Methods (4)

        // Private Methods (2) 

        private void doc_BeginPrint(object sender, PrintEventArgs e)
        {
            Page = 0;
            Index = 0;
            // Summa accumulates over every page, so it must be cleared per run; otherwise a second
            // preview or print would double the total.
            Summa = 0;
        }

        private void doc_PrintPage(object sender, PrintPageEventArgs e)
        {
            Graphics f = e.Graphics;
            Millimeters(sender, f);

            Page += 1;

            int m = 20;
            f.DrawString(Config.DocColon, f8, b, new RectangleF(100, m - 3, 100, 3), sfr);
            f.DrawLine(p, 25, m, 200, m);

            int q = 5;
            if (Page == 1)
            {
                m += 10;
                f.DrawString(Config.DocTop, f8b, b, new RectangleF(100, m, 100, q), sfr);

                m += 10;
                f.DrawString("ПРИХОДНАЯ НАКЛАДНАЯ №  " + Nacl.DocN, f10b, b, 80, m);
                m += 15;
                f.DrawString("Поставщик: " + Nacl.ProviderName, f8b, b, 25, m);
                f.DrawString("Дата:", f8b, b, 145, m);
                f.DrawString(Nacl.Data.ToShortDateString(), f8b, b, new RectangleF(165, m, 30, q), sfl);
            }

            m += 10;
            f.DrawLine(p, 25, m, 200, m);

            m += 3;
            f.DrawString("№ п/п", f8b, b, new RectangleF(25, m, 10, q), sfc);
            f.DrawString("Наименование", f8b, b, new RectangleF(40, m, 60, q), sfl);
            f.DrawString("Производитель", f8b, b, new RectangleF(100, m, 30, q), sfc);
            f.DrawString("Кол-во", f8b, b, new RectangleF(135, m, 15, q), sfc);
            f.DrawString("Цена", f8b, b, new RectangleF(155, m, 20, q), sfr);
            f.DrawString("Сумма", f8b, b, new RectangleF(175, m, 20, q), sfr);

            m += 5;
            f.DrawLine(p, 25, m, 200, m);

            m += 6;
            for (int i = Index; i < Recs.Count; i++)
            {
                f.DrawString(Recs[i].SN.ToString(), f8, b, new RectangleF(25, m, 10, q), sfc);
                f.DrawString(Recs[i].Comp.Name, f8, b, new RectangleF(40, m, 60, q), sfl);
                f.DrawString(Recs[i].Comp.ManufactName, f8, b, new RectangleF(100, m, 30, q), sfc);
                f.DrawString(Recs[i].Num.ToString(), f8, b, new RectangleF(135, m, 15, q), sfc);
                f.DrawString(Recs[i].Price.ToString("0.00"), f8, b, new RectangleF(155, m, 20, q), sfr);
                // The line sum is computed here rather than taken from the record. For example, 3
                // × 12.50 prints 37.50 and adds 37.50 to Summa.
                float s = Recs[i].Num * Recs[i].Price;
                f.DrawString(s.ToString("0.00"), f8, b, new RectangleF(175, m, 20, q), sfr);
                Summa += s;

                m += 7;
                // The break follows the same 7 mm rows and 260 mm limit as the price report,
                // keeping rows and, after the last row, the closing text above the 270 mm footer.
                if (m >= 260 || (i == Recs.Count - 1 && m + 19 >= 260))
                {
                    Index = i + 1;
                    e.HasMorePages = true;
                    break;
                }
            }

            // The total is printed only after the last row, so it includes the sums from every
            // earlier page.
            if (!e.HasMorePages)
            {
                f.DrawLine(p, 25, m, 200, m);
                m += 4;
                f.DrawString("Итого на сумму:", f8b, b, 25, m);
                f.DrawString(Summa.ToString("0.00"), f8b, b, new RectangleF(175, m, 20, q), sfr);
                m += 15;
                f.DrawString(Config.DocBottom, f8b, b, new RectangleF(100, m, 100, q), sfl);
            }

            m = 270;
            f.DrawLine(p, 25, m, 200, m);
            m += 2;
            f.DrawString("Стр. " + Page.ToString(), f8, b, new RectangleF(180, m, 20, q), sfr);
        }

        /// <summary>
        /// The invoice and record list must be set before preview, because the page handler reads
        /// DocN, ProviderName and Data from the invoice on page 1.
        /// </summary>
        public bool Preview(ClassDoc objNacl, List<ClassRec> objRecs)
        {
            Nacl = objNacl;
            Recs = objRecs;
            try
            {
                if (doc.PrinterSettings.IsValid)
                {
                    dlg.ShowDialog();
                }
                else
                {
                    return false;
                }
            }
            catch
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Cancelling the print dialog returns true. False means only invalid printer settings or
        /// an exception while printing.
        /// </summary>
        public bool Print(ClassDoc objNacl, List<ClassRec> objRecs)
        {
            Nacl = objNacl;
            Recs = objRecs;
            PrintDialog pd = new PrintDialog();
            pd.Document = doc;

            if (pd.ShowDialog() != DialogResult.OK) return true;

            try
            {
                if (doc.PrinterSettings.IsValid)
                {
                    doc.Print();
                }
                else
                {
                    return false;
                }
            }
            catch
            {
                return false;
            }
            return true;
        }

        #endregion Methods
    }
}
