/*
 * Prints an A4 portrait price history for one spare part: a numbered list of receipts with date,
 * supplier, quantity, price and sum, followed by the spread between the highest and lowest price.
 * Preview and Print store the captions and records. The PrintDocument then calls BeginPrint once
 * and PrintPage for each page. BeginPrint resets the page and record counters and the running
 * minimum and maximum price. PrintPage updates those extremes row by row, so the last page can
 * print the change.
 */
namespace Comp
{
    using System.Collections.Generic;
    using System.Drawing;
    using System.Drawing.Printing;
    using System.Windows.Forms;

    public class ClassPrintDy : ClassPrint
    {
        #region Fields (8)

        private PrintDocument doc;
        private PrintPreviewDialog dlg;
        private ClassConfig Config;
        private List<ClassRec> Recs;
        private string CaptionComponent;
        private string CaptionPeriod;
        /// <summary>
        /// PriceMin and PriceMax hold the lowest and highest Price among the rows drawn so far in
        /// this run; starting at int.MaxValue and 0 lets the first positive price below that bound
        /// set both.
        /// </summary>
        private float PriceMin;
        private float PriceMax;

        #endregion Fields

        #region Constructors (1)

        public ClassPrintDy(ClassConfig objConfig)
        {
            Config = objConfig;

            doc = new PrintDocument();
            doc.BeginPrint += new PrintEventHandler(doc_BeginPrint);
            doc.PrintPage += new PrintPageEventHandler(doc_PrintPage);
            doc.DefaultPageSettings.PaperSize = new PaperSize("PaperA4", 826, 1169);
            doc.DefaultPageSettings.Landscape = false;
            doc.DocumentName = "Динамика цен";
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
            // Resetting here means every preview or print recomputes the extremes from scratch
            // instead of mixing them with an earlier run.
            PriceMin = int.MaxValue;
            PriceMax = 0;
        }

        private void doc_PrintPage(object sender, PrintPageEventArgs e)
        {
            Graphics g = e.Graphics;
            Millimeters(sender, g);

            Page += 1;

            // Every page starts with the DocColon text right-aligned just above a rule at 20 mm.
            int Y = 20;
            g.DrawString(Config.DocColon, f8, b, new RectangleF(100, Y - 3, 100, 3), sfr);
            g.DrawLine(p, 25, Y, 200, Y);

            int hRec = 5;
            // Page 1 trace: Y goes 20, 30, 40 and 50, then 59 for the rule, so the first row sits
            // at 73 mm; later pages put the rule at 29 mm and start rows at 43 mm.
            if (Page == 1)
            {
                Y += 10;
                g.DrawString(Config.DocTop, f8b, b, new RectangleF(100, Y, 100, hRec), sfr);

                Y += 10;
                g.DrawString("ДИНАМИКА ЦЕН", f10b, b, 90, Y);

                Y += 10;
                g.DrawString("Запчасть: " + CaptionComponent, f8b, b, new RectangleF(25, Y, 75, hRec), sfl);
                g.DrawString(CaptionPeriod, f8b, b, new RectangleF(100, Y, 100, hRec), sfr);
            }

            Y += 9;
            g.DrawLine(p, 25, Y, 200, Y);

            Y += 3;
            g.DrawString("№ п/п", f8b, b, new RectangleF(25, Y, 15, hRec), sfc);
            g.DrawString("Дата", f8b, b, new RectangleF(45, Y, 20, hRec), sfl);
            g.DrawString("Поставщик", f8b, b, new RectangleF(70, Y, 50, hRec), sfl);
            g.DrawString("Кол-во", f8b, b, new RectangleF(125, Y, 15, hRec), sfc);
            g.DrawString("Цена", f8b, b, new RectangleF(145, Y, 20, hRec), sfr);
            g.DrawString("Сумма", f8b, b, new RectangleF(170, Y, 20, hRec), sfr);

            Y += 5;
            g.DrawLine(p, 25, Y, 200, Y);

            Y += 6;
            for (int i = Index; i < Recs.Count; i++)
            {
                g.DrawString(Recs[i].SN.ToString(), f8, b, new RectangleF(25, Y, 15, hRec), sfc);
                g.DrawString(Recs[i].Doc.Data.ToShortDateString(), f8, b, new RectangleF(45, Y, 20, hRec), sfl);
                g.DrawString(Recs[i].Doc.ProviderName, f8, b, new RectangleF(70, Y, 50, hRec), sfl);
                g.DrawString(Recs[i].Num.ToString(), f8, b, new RectangleF(125, Y, 15, hRec), sfc);
                g.DrawString(Recs[i].sPrice, f8, b, new RectangleF(145, Y, 20, hRec), sfr);
                g.DrawString(Recs[i].sSumma, f8, b, new RectangleF(170, Y, 20, hRec), sfr);

                // The extremes are gathered while drawing, so by the last page they cover every
                // record.
                if (Recs[i].Price < PriceMin) PriceMin = Recs[i].Price;
                if (Recs[i].Price > PriceMax) PriceMax = Recs[i].Price;

                Y += 7;
                // Rows are 7 mm apart. The break at 260 mm keeps the list above the footer line at
                // 270 mm; the closing text, 19 mm below the last row, must start above 260 mm too.
                if (Y >= 260 || (i == Recs.Count - 1 && Y + 19 >= 260))
                {
                    // Page 1 fits 27 rows (73 + 27 × 7 = 262) and later pages 31 (43 + 31 × 7 =
                    // 260). When only the closing text lacks room, as when the last row leaves Y
                    // at 248 (248 + 19 = 267), Index equals Recs.Count and the next page holds
                    // just the column header, the change line and DocBottom.
                    Index = i + 1;
                    e.HasMorePages = true;
                    break;
                }
            }

            if (!e.HasMorePages)
            {
                g.DrawLine(p, 25, Y, 200, Y);
                Y += 4;
                float d = 0f;
                // d stays 0 for a single record, for equal prices, and for an empty list, where
                // PriceMin is still int.MaxValue and PriceMax is 0. Example: prices 11.00, 12.50
                // and 15.00 give 15.00 − 11.00 = 4.00.
                if (PriceMax > PriceMin) d = PriceMax - PriceMin;
                g.DrawString("Изменение цены:", f8b, b, 25, Y);
                g.DrawString(d.ToString("0.00"), f8b, b, new RectangleF(145, Y, 20, hRec), sfr);
                // The DocBottom text is drawn 15 mm below the change line, still above 260 mm.
                Y += 15;
                g.DrawString(Config.DocBottom, f8b, b, new RectangleF(100, Y, 100, hRec), sfl);
            }

            // The footer rule at 270 mm and the page number are drawn on every page, the last one
            // included.
            Y = 270;
            g.DrawLine(p, 25, Y, 200, Y);
            Y += 2;
            g.DrawString("Стр. " + Page.ToString(), f8, b, new RectangleF(180, Y, 20, hRec), sfr);
        }

        /// <summary>
        /// Stores the captions and records for PrintPage, then opens the modal preview; returns
        /// false when the printer settings are invalid or the window throws.
        /// </summary>
        public bool Preview(string newCaptionPeriod, string newCaptionComponent, List<ClassRec> objRecs)
        {
            CaptionPeriod = newCaptionPeriod;
            CaptionComponent = newCaptionComponent;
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
        /// Follows the same steps through the printer dialog; cancelling that dialog returns true
        /// without printing.
        /// </summary>
        public bool Print(string newCaptionPeriod, string newCaptionComponent, List<ClassRec> objRecs)
        {
            CaptionPeriod = newCaptionPeriod;
            CaptionComponent = newCaptionComponent;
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
