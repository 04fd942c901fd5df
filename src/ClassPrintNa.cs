/*
 * Prints an A4 portrait goods-receipt note. It has a header with the note number, supplier and
 * date, then a table of parts with manufacturer, quantity, price and line amount, and a grand
 * total on the last page. The PrintDocument calls BeginPrint once per run and PrintPage once per
 * page. BeginPrint zeroes the page, the record index and the running total. PrintPage adds each
 * row's amount to the total as it draws the row. Preview and Print set the note and its records
 * before any rendering.
 */
namespace Comp
{
    using System.Collections.Generic;
    using System.Drawing;
    using System.Drawing.Printing;
    using System.Windows.Forms;

    public class ClassPrintNa : ClassPrint
    {
        #region Fields (6)

        private PrintDocument doc;
        private PrintPreviewDialog dlg;
        private ClassDoc Nacl;
        private List<ClassRec> Recs;
        private ClassConfig Config;
        /// <summary>
        /// Running sum of Num × Price over the rows drawn in the current run; it is read only when
        /// the last page prints the total.
        /// </summary>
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
            // Zeroing here stops a print started from the preview from adding onto the total the
            // preview already built.
            Summa = 0;
        }

        private void doc_PrintPage(object sender, PrintPageEventArgs e)
        {
            Graphics g = e.Graphics;
            Millimeters(sender, g);

            Page += 1;

            int Y = 20;
            g.DrawString(Config.DocColon, f8, b, new RectangleF(100, Y - 3, 100, 3), sfr);
            g.DrawLine(p, 25, Y, 200, Y);

            int hRec = 5;
            // Page 1 trace: Y goes 20, 30, 40 and 55, then 65 for the rule, so rows start at 79 mm
            // and 26 fit (79 + 26 × 7 = 261); later pages start rows at 44 mm and fit 31 (44 + 31
            // × 7 = 261).
            if (Page == 1)
            {
                Y += 10;
                g.DrawString(Config.DocTop, f8b, b, new RectangleF(100, Y, 100, hRec), sfr);

                Y += 10;
                g.DrawString("ПРИХОДНАЯ НАКЛАДНАЯ №  " + Nacl.DocN, f10b, b, 80, Y);
                Y += 15;
                g.DrawString("Поставщик: " + Nacl.ProviderName, f8b, b, 25, Y);
                g.DrawString("Дата:", f8b, b, 145, Y);
                g.DrawString(Nacl.Data.ToShortDateString(), f8b, b, new RectangleF(165, Y, 30, hRec), sfl);
            }

            Y += 10;
            g.DrawLine(p, 25, Y, 200, Y);

            Y += 3;
            g.DrawString("№ п/п", f8b, b, new RectangleF(25, Y, 10, hRec), sfc);
            g.DrawString("Наименование", f8b, b, new RectangleF(40, Y, 60, hRec), sfl);
            g.DrawString("Производитель", f8b, b, new RectangleF(100, Y, 30, hRec), sfc);
            g.DrawString("Кол-во", f8b, b, new RectangleF(135, Y, 15, hRec), sfc);
            g.DrawString("Цена", f8b, b, new RectangleF(155, Y, 20, hRec), sfr);
            g.DrawString("Сумма", f8b, b, new RectangleF(175, Y, 20, hRec), sfr);

            Y += 5;
            g.DrawLine(p, 25, Y, 200, Y);

            Y += 6;
            for (int i = Index; i < Recs.Count; i++)
            {
                g.DrawString(Recs[i].SN.ToString(), f8, b, new RectangleF(25, Y, 10, hRec), sfc);
                g.DrawString(Recs[i].Comp.Name, f8, b, new RectangleF(40, Y, 60, hRec), sfl);
                g.DrawString(Recs[i].Comp.ManufactName, f8, b, new RectangleF(100, Y, 30, hRec), sfc);
                g.DrawString(Recs[i].Num.ToString(), f8, b, new RectangleF(135, Y, 15, hRec), sfc);
                g.DrawString(Recs[i].Price.ToString("0.00"), f8, b, new RectangleF(155, Y, 20, hRec), sfr);
                // The line amount is computed here from quantity and price; for example Num 3 and
                // Price 12.50 give 37.50, which is printed and added to Summa.
                float Accrued = Recs[i].Num * Recs[i].Price;
                g.DrawString(Accrued.ToString("0.00"), f8, b, new RectangleF(175, Y, 20, hRec), sfr);
                Summa += Accrued;

                Y += 7;
                // The break follows the same 7 mm rows and 260 mm limit as the price report,
                // keeping rows and, after the last row, the closing text above the 270 mm footer.
                if (Y >= 260 || (i == Recs.Count - 1 && Y + 19 >= 260))
                {
                    // If the last record breaks only because the total lacks room, the next page
                    // has no rows, and the total and DocBottom appear under its column header.
                    Index = i + 1;
                    e.HasMorePages = true;
                    break;
                }
            }

            // Summa covers every record at this point, since this branch runs only on the page
            // where the loop reached the end.
            if (!e.HasMorePages)
            {
                g.DrawLine(p, 25, Y, 200, Y);
                Y += 4;
                g.DrawString("Итого на сумму:", f8b, b, 25, Y);
                g.DrawString(Summa.ToString("0.00"), f8b, b, new RectangleF(175, Y, 20, hRec), sfr);
                Y += 15;
                g.DrawString(Config.DocBottom, f8b, b, new RectangleF(100, Y, 100, hRec), sfl);
            }

            // The footer rule at 270 mm and the page number appear on every page.
            Y = 270;
            g.DrawLine(p, 25, Y, 200, Y);
            Y += 2;
            g.DrawString("Стр. " + Page.ToString(), f8, b, new RectangleF(180, Y, 20, hRec), sfr);
        }

        /// <summary>
        /// Returns false when the printer settings are invalid or the preview window throws;
        /// otherwise true after the modal window closes.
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
        /// Cancelling the printer dialog returns true without printing; false comes only from
        /// invalid settings or an exception during printing.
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
