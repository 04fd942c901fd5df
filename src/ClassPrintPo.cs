/*
 * Prints a table with one row per record, showing the provider name, two counts and an amount,
 * followed by a total line. Preview and Print store the period caption and records in fields and
 * then start the job. BeginPrint resets the page, row and total counters. PrintPage draws one page
 * per call, carrying the next row in Index and adding each row into Count and Summa, which only
 * the last page prints.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;


namespace Comp
{
    public class ClassPrintPo : ClassPrint
    {
        PrintDocument doc;
        PrintPreviewDialog dlg;

        ClassConfig Config;

        List<ClassRec> Recs;

        string CaptionPeriod;

        /// <summary>
        /// Running totals over all pages, reset by BeginPrint.
        /// </summary>
        int Count;
        float Summa;

        public ClassPrintPo(ClassConfig objConfig)
        {
            Config = objConfig;

            doc = new PrintDocument();
            doc.BeginPrint += new PrintEventHandler(doc_BeginPrint);
            doc.PrintPage += new PrintPageEventHandler(doc_PrintPage);
            doc.DefaultPageSettings.PaperSize = new PaperSize("PaperA4", 826, 1169);
            doc.DefaultPageSettings.Landscape = false;
            doc.DocumentName = "Поступления от поставщиков";
            dlg = new PrintPreviewDialog();

            dlg.Width = 860;
            dlg.Height = 660;
            dlg.UseAntiAlias = true;
            dlg.PrintPreviewControl.Zoom = 1.0;
            dlg.Document = doc;
        }

        private void doc_BeginPrint(Object sender, PrintEventArgs e)
        {
            Page = 0;
            Index = 0;
            Count = 0;
            Summa = 0.0F;
        }

        private void doc_PrintPage(Object sender, PrintPageEventArgs e)
        {
            Graphics g = e.Graphics;
            Millimeters(sender, g);

            Page++;

            int Y = 20;
            g.DrawString(Config.DocColon, f8, b, new RectangleF(100, Y - 3, 100, 3), sfr);
            g.DrawLine(p, 25, Y, 200, Y);

            int hRec = 5;

            if (Page == 1)
            {         
                Y += 10;

                g.DrawString(Config.DocTop, f8b, b, new RectangleF(100, Y, 100, hRec), sfr);

                Y += 10;
                // This longer title starts further left, at 60 rather than 80.
                g.DrawString("ПОСТУПЛЕНИЯ ЗАПЧАСТЕЙ ОТ ПОСТАВЩИКОВ", f10b, b, 60, Y);
                
                Y += 10;
                g.DrawString(CaptionPeriod, f8b, b, 25, Y);
            }

            Y += 9;
            g.DrawLine(p, 25, Y, 200, Y);
            Y += 3;

            g.DrawString("№ п/п", f8b, b, new RectangleF(25, Y, 15, hRec), sfc);
            g.DrawString("Поставщик", f8b, b, new RectangleF(45, Y, 50, hRec), sfl);
            g.DrawString("Позиций", f8b, b, new RectangleF(100, Y, 20, hRec), sfc);
            g.DrawString("Кол-во", f8b, b, new RectangleF(135, Y, 15, hRec), sfc);
            g.DrawString("Сумма", f8b, b, new RectangleF(155, Y, 20, hRec), sfr);

            Y += 5;
            g.DrawLine(p, 25, Y, 200, Y);
            Y += 6;

            // Rows start at Y = 73 on page 1 and break after 27 rows (73 + 27 × 7 = 262); later
            // pages start at 43 and hold 31 rows.
            for (int i = Index; i < Recs.Count; i++)
            {
                g.DrawString((i + 1).ToString(), f8, b, new RectangleF(25, Y, 15, hRec), sfc);
                g.DrawString(Recs[i].Doc.ProviderName, f8, b, new RectangleF(45, Y, 50, hRec), sfl);
                // The third column shows each record's SN and the last column its Price as given;
                // no per-row product is formed here.
                g.DrawString(Recs[i].SN.ToString(), f8, b, new RectangleF(100, Y, 20, hRec), sfc);
                g.DrawString(Recs[i].Num.ToString(), f8, b, new RectangleF(135, Y, 15, hRec), sfc);
                g.DrawString(Recs[i].Price.ToString("0.00"), f8, b, new RectangleF(155, Y, 20, hRec), sfr);
                
                Count += Recs[i].Num;
                // Summa adds Price directly, without multiplying by Num, so each record's Price is
                // treated as its whole amount; Count sums Num.
                Summa += Recs[i].Price;

                Y += 7;

                // Breaks on a full page, or when the last row leaves under 19 units for the total
                // and closing text, which then go onto a page of their own.
                if (Y >= 260 || (i == Recs.Count - 1 && Y + 19 >= 260))
                {
                    Index = i + 1;
                    e.HasMorePages = true;
                    break;
                }
            }

            // Only the final page prints the totals; an empty list gives one page showing 0 and
            // 0.00.
            if (!e.HasMorePages)
            {
                g.DrawLine(p, 25, Y, 200, Y);
                Y += 4;
                g.DrawString("Итого:", f8b, b, 25, Y);
                g.DrawString(Count.ToString(), f8b, b, new RectangleF(135, Y, 15, hRec), sfc);
                g.DrawString(Summa.ToString("0.00"), f8b, b, new RectangleF(155, Y, 20, hRec), sfr);

                Y += 15;
                g.DrawString(Config.DocBottom, f8b, b, new RectangleF(100, Y, 100, hRec), sfl);
            }

            Y = 270;
            g.DrawLine(p, 25, Y, 200, Y);
            Y += 2;
            g.DrawString("Стр. " + Page.ToString(), f8, b, new RectangleF(180, Y, 20, hRec), sfr);
        }

        /// <summary>
        /// Returns false for invalid printer settings or an exception from the preview; otherwise
        /// returns true after the window closes.
        /// </summary>
        public bool Preview(string newCaptionPeriod, List<ClassRec> objRecs)
        {
            CaptionPeriod = newCaptionPeriod;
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

        public bool Print(string newCaptionPeriod, List<ClassRec> objRecs)
        {
            CaptionPeriod = newCaptionPeriod;
            Recs = objRecs;

            PrintDialog dlg = new PrintDialog();
            dlg.Document = doc;

            // Cancelling the printer dialog returns true without printing.
            if (dlg.ShowDialog() != DialogResult.OK)
                return true;

            try
            {
                // Invalid settings or an exception while printing return false.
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
