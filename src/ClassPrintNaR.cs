/*
 * Prints a document header and a priced table of that document's records, either in an on-screen
 * preview or after a printer dialog. Preview and Print store the document and record list in
 * fields and then start the job. The framework raises BeginPrint once per job, which resets the
 * page, row and total counters. It then raises PrintPage once per page until HasMorePages stays
 * false. Index carries the next undrawn row from page to page, and Summa carries the running total
 * so that only the last page draws it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace Comp
{
    public class ClassPrintNaR : ClassPrint
    {
        PrintDocument doc;
        PrintPreviewDialog dlg;

        ClassDoc Nacl;
        List<ClassRec> Recs;

        ClassConfig Config;
        float Summa;

        public ClassPrintNaR(ClassConfig objConfig)
        {
            Config = objConfig;

            doc = new PrintDocument();
            doc.BeginPrint += new PrintEventHandler(doc_BeginPrint);
            doc.PrintPage += new PrintPageEventHandler(doc_PrintPage);
            // PaperSize takes hundredths of an inch, so 826 by 1169 gives an 8.26 by 11.69 inch
            // portrait sheet.
            doc.DefaultPageSettings.PaperSize = new PaperSize("PaperA4", 826, 1169);
            doc.DefaultPageSettings.Landscape = false;
            doc.DocumentName = "Расходная накладная";
            dlg = new PrintPreviewDialog();

            dlg.Width = 860;
            dlg.Height = 660;
            dlg.UseAntiAlias = true;
            dlg.PrintPreviewControl.Zoom = 1.0;
            dlg.Document = doc;
        }

        /// <summary>
        /// Runs at the start of every job, preview included, so the same object can be previewed
        /// and then printed without totals carrying over from the earlier run.
        /// </summary>
        private void doc_BeginPrint(Object sender, PrintEventArgs e)
        {
            Page = 0;
            Index = 0;
            Summa = 0.0F;
        }

        private void doc_PrintPage(Object sender, PrintPageEventArgs e)
        {
            Graphics g = e.Graphics;
            // Called before any drawing, so the coordinates below (25 to 200 across, up to 270
            // down) are in the units it sets.
            Millimeters(sender, g);

            Page++;

            int Y = 20;
            g.DrawString(Config.DocColon, f8, b, new RectangleF(100, Y - 3, 100, 3), sfr);
            g.DrawLine(p, 25, Y, 200, Y);

            int hRec = 5;

            // Only the first page gets the title block; later pages start with the column header
            // at once, which leaves room for more rows.
            if (Page == 1)
            {         
                Y += 10;

                g.DrawString(Config.DocTop, f8b, b, new RectangleF(100, Y, 100, hRec), sfr);

                Y += 10;

                g.DrawString("РАСХОДНАЯ НАКЛАДНАЯ №  " + Nacl.DocN, f10b, b, 80, Y);
                Y += 15;
                g.DrawString("ТС: " + Nacl.Vehicle.Name, f8b, b, 25, Y);

                g.DrawString("Дата:", f8b, b, 145, Y);
                g.DrawString(Nacl.Data.ToShortDateString(), f8b, b, new RectangleF(165, Y, 30, hRec), sfl);
            }

            Y += 10;
            g.DrawLine(p, 25, Y, 200, Y);
            Y += 3;

            g.DrawString("№ п/п", f8b, b, new RectangleF(25, Y, 10, hRec), sfc);
            g.DrawString("Наименование", f8b, b, new RectangleF(40, Y, 50, hRec), sfl);
            g.DrawString("Производитель", f8b, b, new RectangleF(90, Y, 30, hRec), sfc);
            g.DrawString("Склад", f8b, b, new RectangleF(120, Y, 25, hRec), sfc);
            g.DrawString("Кол-во", f8b, b, new RectangleF(145, Y, 12, hRec), sfc);
            g.DrawString("Цена", f8b, b, new RectangleF(157, Y, 18, hRec), sfr);
            g.DrawString("Сумма", f8b, b, new RectangleF(175, Y, 20, hRec), sfr);

            Y += 5;
            g.DrawLine(p, 25, Y, 200, Y);
            Y += 6;

            // Starts at Index, the first row not drawn on an earlier page. At 7 units per row,
            // page 1 starts rows at Y = 79 and breaks after 26 rows (79 + 26 × 7 = 261); later
            // pages start at 44 and hold 31 rows.
            for (int i = Index; i < Recs.Count; i++)
            {
                g.DrawString(Recs[i].SN.ToString(), f8, b, new RectangleF(25, Y, 10, hRec), sfc);
                g.DrawString(Recs[i].Comp.Name, f8, b, new RectangleF(40, Y, 50, hRec), sfl);
                g.DrawString(Recs[i].Comp.ManufactName, f8, b, new RectangleF(90, Y, 30, hRec), sfc);
                g.DrawString(Recs[i].Comp.StoreName, f8, b, new RectangleF(120, Y, 25, hRec), sfc);
                g.DrawString(Recs[i].Num.ToString(), f8, b, new RectangleF(145, Y, 12, hRec), sfc);
                g.DrawString(Recs[i].Price.ToString("0.00"), f8, b, new RectangleF(157, Y, 18, hRec), sfr);
                float Accrued = Recs[i].Num * Recs[i].Price;
                g.DrawString(Accrued.ToString("0.00"), f8, b, new RectangleF(175, Y, 20, hRec), sfr);

                // Summa runs over all pages, so the grand total covers every row, not just this
                // page's rows.
                Summa += Accrued;

                Y += 7;

                // Breaks when the page is full, or when the last row leaves under 19 units for the
                // total line and closing text (4 + 15). In the second case Index becomes
                // Recs.Count, so the next page draws no rows, only header, total and footer.
                if (Y >= 260 || (i == Recs.Count - 1 && Y + 19 >= 260))
                {
                    Index = i + 1;
                    e.HasMorePages = true;
                    break;
                }
            }

            // HasMorePages is false at the start of each page and is set only by the break above,
            // so the total appears once, on the final page. An empty list gives a single page with
            // 0.00.
            if (!e.HasMorePages)
            {
                g.DrawLine(p, 25, Y, 200, Y);
                Y += 4;
                g.DrawString("Итого на сумму:", f8b, b, 25, Y);
                g.DrawString(Summa.ToString("0.00"), f8b, b, new RectangleF(175, Y, 20, hRec), sfr);

                Y += 15;
                g.DrawString(Config.DocBottom, f8b, b, new RectangleF(100, Y, 100, hRec), sfl);
            }

            // The page number is drawn at a fixed position, however far the table reached.
            Y = 270;
            g.DrawLine(p, 25, Y, 200, Y);
            Y += 2;
            g.DrawString("Стр. " + Page.ToString(), f8, b, new RectangleF(180, Y, 20, hRec), sfr);
        }

        public bool Preview(ClassDoc objNacl, List<ClassRec> objRecs)
        {
            Nacl = objNacl;
            Recs = objRecs;

            // Returns false if the printer settings are invalid or the preview throws; otherwise
            // returns true once the window closes, whatever the user did in it.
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

        public bool Print(ClassDoc objNacl, List<ClassRec> objRecs)
        {
            Nacl = objNacl;
            Recs = objRecs;

            // This local dialog hides the preview dialog field inside this method.
            PrintDialog dlg = new PrintDialog();
            dlg.Document = doc;

            // Cancelling the dialog returns true without printing.
            if (dlg.ShowDialog() != DialogResult.OK)
                return true;

            // doc.Print raises BeginPrint and PrintPage for the printer job; any exception turns
            // into a false result.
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
