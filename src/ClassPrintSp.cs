/*
 * Prints or previews a write-off statistics report: a period caption on page 1, then one row per
 * record with its number, repair object, quantity and price, and totals after the last row. The
 * PrintDocument, shared with the preview dialog, raises BeginPrint once per run and PrintPage once
 * per page; Preview and Print store the caption and records before starting it. PrintPage resumes
 * from the inherited Index, and the totals live in fields across pages and are cleared in
 * BeginPrint.
 */
using System;
using System.Windows.Forms;
using System.Drawing.Printing;
using System.Collections.Generic;
using System.Drawing;

namespace Comp
{
    public class ClassPrintSp : ClassPrint
    {
        private PrintDocument doc;          // объект для печати
        private PrintPreviewDialog dlg;    // диалоговое окно предварительного просмотра

        private ClassConfig Config;
        private List<ClassRec> Recs;

        /// <summary>
        /// Shown once, under the title on page 1.
        /// </summary>
        private string CaptionPeriod;

        /// <summary>
        /// Count sums Num and Summa sums Price over every printed row.
        /// </summary>
        private int Count;
        private float Summa;

        // Constructors...
        /// <summary>
        /// Конструктор аналитики
        /// </summary>
        /// <param name="objConfig"></param>
        public ClassPrintSp(ClassConfig objConfig)
        {
            Config = objConfig;

            doc = new PrintDocument();
            doc.BeginPrint += new PrintEventHandler(doc_BeginPrint);
            doc.PrintPage += new PrintPageEventHandler(doc_PrintPage);
            doc.DefaultPageSettings.PaperSize = new PaperSize("PaperA4", 826, 1169);
            doc.DefaultPageSettings.Landscape = false;
            doc.DocumentName = "Статистика списаний";

            dlg = new PrintPreviewDialog();
            dlg.Width = 860;
            dlg.Height = 660;
            dlg.UseAntiAlias = true;
            dlg.PrintPreviewControl.Zoom = 1;
            dlg.Document = doc;
        }

        /// <summary>
        /// Начало печати
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void doc_BeginPrint(object sender, PrintEventArgs e)
        {
            // Reset per run, because the preview dialog and a later print reuse this document and
            // these fields.
            Page = 0;
            Index = 0;

            Count = 0;
            Summa = 0;
        }

        /// <summary>
        /// Печать страницы. Совместно используется при печати и предварительном просмотре
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void doc_PrintPage(object sender, PrintPageEventArgs e)
        {
            Graphics g = e.Graphics;
            Millimeters(sender, g);

            Page++;

            // Page 1 adds DocTop, the title and the caption, putting the first row at Y 73; later
            // pages start rows at Y 43.
            int Y = 20;
            g.DrawString(Config.DocColon, f8, b, new RectangleF(100, Y - 3, 100, 3), sfr);
            g.DrawLine(p, 25, Y, 200, Y);

            int hRec = 5;

            if (Page == 1)
            {
                Y += 10;
                g.DrawString(Config.DocTop, f8b, b, new RectangleF(100, Y, 100, hRec), sfr);

                Y += 10;
                g.DrawString("СТАТИСТИКА СПИСАНИЙ", f10b, b, 80, Y);

                Y += 10;
                g.DrawString(CaptionPeriod, f8b, b, 25, Y);
            }

            Y += 9;
            g.DrawLine(p, 25, Y, 200, Y);

            Y += 3;
            g.DrawString("№ п/п", f8b, b, new RectangleF(25, Y, 15, hRec), sfc);
            g.DrawString("Объект ремонта", f8b, b, new RectangleF(45, Y, 50, hRec), sfl);
            g.DrawString("Кол-во", f8b, b, new RectangleF(115, Y, 15, hRec), sfc);
            g.DrawString("Сумма", f8b, b, new RectangleF(135, Y, 20, hRec), sfr);
            Y += 5;
            g.DrawLine(p, 25, Y, 200, Y);

            Y += 6;
            // With an empty list no rows are drawn and page 1 shows zero totals.
            for (int i = Index; i < Recs.Count; i++)
            {
                // The row number is the record's SN, not its list position.
                g.DrawString(Recs[i].SN.ToString(), f8, b, new RectangleF(25, Y, 15, hRec), sfc);
                g.DrawString(Recs[i].Doc.Vehicle.ReportName, f8, b, new RectangleF(45, Y, 50, hRec), sfl);
                g.DrawString(Recs[i].Num.ToString(), f8, b, new RectangleF(115, Y, 15, hRec), sfc);
                // Price fills the Сумма column and is added to Summa as it stands.
                g.DrawString(Recs[i].Price.ToString("0.00"), f8, b, new RectangleF(135, Y, 20, hRec), sfr);

                Count += Recs[i].Num;
                Summa += Recs[i].Price;

                Y += 7;
                // At 7 mm per row the page breaks once Y reaches 260, leaving room above the
                // footer at 270.
                if (Y >= 260 || (i == Recs.Count - 1 && Y + 19 >= 260))
                {
                    // From Y 73, 27 rows fit on page 1 (73 + 27 × 7 = 262), and from Y 43, 31 rows
                    // fit on later pages. On the last record, a Y of 241 or more leaves under 19
                    // units for the totals, so they move to an extra page with no rows.
                    Index = i + 1;
                    e.HasMorePages = true;
                    break;
                }
            }

            // Runs only on the final page, where HasMorePages kept its default false.
            if (!e.HasMorePages)
            {
                g.DrawLine(p, 25, Y, 200, Y);

                Y += 4;
                g.DrawString("Итого:", f8b, b, 25, Y);
                g.DrawString(Count.ToString(), f8b, b, new RectangleF(115, Y, 15, hRec), sfc);
                g.DrawString(Summa.ToString("0.00"), f8b, b, new RectangleF(135, Y, 20, hRec), sfr);

                Y += 15;
                g.DrawString(Config.DocBottom, f8b, b, new RectangleF(100, Y, 100, hRec), sfl);
            }

            // Rows and the DocBottom line all start above Y 260, so the fixed footer at 270 stays
            // clear of them.
            Y = 270;
            g.DrawLine(p, 25, Y, 200, Y);

            Y += 2;
            g.DrawString("Стр. " + Page.ToString(), f8, b, new RectangleF(180, Y, 20, hRec), sfr);
        }

        /// <summary>
        /// Предварительный просмотр.
        /// </summary>
        /// <returns></returns>
        public bool Preview(string newCaptionPeriod, List<ClassRec> objRecs)
        {
            // The caption and records must be stored before the dialog triggers rendering.
            CaptionPeriod = newCaptionPeriod;
            Recs = objRecs;

            try
            {
                // False means an invalid printer or an exception; true means the preview was
                // shown.
                if (doc.PrinterSettings.IsValid)
                    dlg.ShowDialog();
                else
                    return false;
            }
            catch
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Печать.
        /// </summary>
        /// <returns></returns>
        public bool Print(string newCaptionPeriod, List<ClassRec> objRecs)
        {
            CaptionPeriod = newCaptionPeriod;
            Recs = objRecs;

            PrintDialog dlg = new PrintDialog();
            dlg.Document = doc;
            // Cancel returns true, the same as success.
            if (dlg.ShowDialog() != DialogResult.OK)
                return true;

            try
            {
                if (doc.PrinterSettings.IsValid)
                    doc.Print();
                else
                    return false;
            }
            catch
            {
                return false;
            }

            return true;
        }
    }
}
