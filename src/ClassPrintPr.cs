/*
 * Prints or previews a parts-usage report on A4 portrait paper: numbered rows of part, repair
 * object, unit, quantity and sum, with totals after the last row. One PrintDocument, shared with
 * the preview dialog, raises BeginPrint once per run and PrintPage once per page. Preview and
 * Print only store the records and start the run. PrintPage draws from a saved index until the
 * page fills and keeps running totals in fields, so BeginPrint must reset them.
 */
using System;
using System.Windows.Forms;
using System.Drawing.Printing;
using System.Collections.Generic;
using System.Drawing;

namespace Comp
{
    public class ClassPrintPr : ClassPrint
    {
        private PrintDocument doc;          // объект для печати
        private PrintPreviewDialog dlg;    // диалоговое окно предварительного просмотра

        private ClassConfig Config;

        /// <summary>
        /// Set by Preview or Print before each run and read on every page.
        /// </summary>
        private List<ClassRecPrim> Recs;

        private int Count;
        private float Summa;

        // Constructors...
        /// <summary>
        /// Конструктор аналитики
        /// </summary>
        /// <param name="objConfig"></param>
        public ClassPrintPr(ClassConfig objConfig)
        {
            Config = objConfig;

            doc = new PrintDocument();
            doc.BeginPrint += new PrintEventHandler(doc_BeginPrint);
            doc.PrintPage += new PrintPageEventHandler(doc_PrintPage);
            // 826 by 1169 hundredths of an inch is A4.
            doc.DefaultPageSettings.PaperSize = new PaperSize("PaperA4", 826, 1169);
            doc.DefaultPageSettings.Landscape = false;
            doc.DocumentName = "Применение запчастей";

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
            // Preview and print replay the same document, so without this reset a second run would
            // start at the old index and add to the old totals.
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
            // Called with the page's Graphics before anything is drawn, so whatever it sets up on
            // g applies to all coordinates below.
            Millimeters(sender, g);

            Page++;

            // On page 1 the title block brings the first row to Y 63, so 29 rows fit before Y
            // reaches 260; later pages start rows at Y 43 and fit 31.
            int Y = 20;
            g.DrawString(Config.DocColon, f8, b, new RectangleF(100, Y - 3, 100, 3), sfr);
            g.DrawLine(p, 25, Y, 200, Y);

            int hRec = 5;

            if (Page == 1)
            {
                Y += 10;
                g.DrawString(Config.DocTop, f8b, b, new RectangleF(100, Y, 100, hRec), sfr);

                Y += 10;
                g.DrawString("ПРИМЕНЕНИЕ ЗАПАСНЫХ ЧАСТЕЙ", f10b, b, 70, Y);
            }

            Y += 9;
            g.DrawLine(p, 25, Y, 200, Y);

            Y += 3;
            g.DrawString("№ п/п", f8b, b, new RectangleF(25, Y, 10, hRec), sfc);
            g.DrawString("Наименование запчасти", f8b, b, new RectangleF(40, Y, 55, hRec), sfl);
            g.DrawString("Объект ремонта", f8b, b, new RectangleF(100, Y, 45, hRec), sfl);
            g.DrawString("Ед. изм.", f8b, b, new RectangleF(145, Y, 15, hRec), sfc);
            g.DrawString("Кол-во", f8b, b, new RectangleF(160, Y, 15, hRec), sfr);
            g.DrawString("Сумма", f8b, b, new RectangleF(175, Y, 20, hRec), sfr);
            Y += 5;
            g.DrawLine(p, 25, Y, 200, Y);

            Y += 6;
            for (int i = Index; i < Recs.Count; i++)
            {
                // Numbering uses the list position, so it continues across pages.
                g.DrawString((i + 1).ToString(), f8, b, new RectangleF(25, Y, 10, hRec), sfc);
                g.DrawString(Recs[i].CompName, f8, b, new RectangleF(40, Y, 55, hRec), sfl);
                g.DrawString(Recs[i].Vehicle.ReportName, f8, b, new RectangleF(100, Y, 50, hRec), sfl);
                g.DrawString(Recs[i].UnitName, f8, b, new RectangleF(145, Y, 15, hRec), sfc);
                g.DrawString(Recs[i].Count.ToString(), f8, b, new RectangleF(160, Y, 15, hRec), sfr);
                g.DrawString(Recs[i].Summa.ToString("0.00"), f8, b, new RectangleF(175, Y, 20, hRec), sfr);

                Count += Recs[i].Count;
                Summa += Recs[i].Summa;

                Y += 7;
                // Each row takes 7 mm; once Y reaches 260 the page is full. Starting at Y 73 on
                // page 1, that gives 27 rows before the break.
                if (Y >= 260 || (i == Recs.Count - 1 && Y + 19 >= 260))
                {
                    // The second test moves the totals, which need 19 more units, to a new page.
                    // If the last row leaves Y at 245, then 264 passes 260, so one more page is
                    // added; it prints only column titles and totals, because Index now equals
                    // Recs.Count.
                    Index = i + 1;
                    e.HasMorePages = true;
                    break;
                }
            }

            // HasMorePages starts false on each page, so totals print only on the page where the
            // loop ran out without a break; an empty list gets them on page 1 as zeros.
            if (!e.HasMorePages)
            {
                g.DrawLine(p, 25, Y, 200, Y);

                Y += 4;
                g.DrawString("Итого:", f8b, b, 25, Y);
                g.DrawString(Count.ToString(), f8b, b, new RectangleF(160, Y, 15, hRec), sfr);
                g.DrawString(Summa.ToString("0.00"), f8b, b, new RectangleF(175, Y, 20, hRec), sfr);

                Y += 15;
                g.DrawString(Config.DocBottom, f8b, b, new RectangleF(100, Y, 100, hRec), sfl);
            }

            // The footer sits at a fixed Y regardless of how far the rows reached.
            Y = 270;
            g.DrawLine(p, 25, Y, 200, Y);

            Y += 2;
            g.DrawString("Стр. " + Page.ToString(), f8, b, new RectangleF(180, Y, 20, hRec), sfr);
        }

        /// <summary>
        /// Предварительный просмотр.
        /// </summary>
        /// <returns></returns>
        public bool Preview(List<ClassRecPrim> objRecs)
        {
            // Returns false for an invalid printer or an exception from the dialog, and true once
            // the preview closes.
            Recs = objRecs;

            try
            {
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
        public bool Print(List<ClassRecPrim> objRecs)
        {
            Recs = objRecs;

            PrintDialog dlg = new PrintDialog();
            dlg.Document = doc;
            // Cancelling returns true like a finished print, so false means only an invalid
            // printer or an exception.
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
