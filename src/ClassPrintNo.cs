/*
 * Prints a list of records under a provider caption and a period caption, ending with a line that
 * gives a position count and a grand total. Preview and Print store the captions and records in
 * fields before starting the job. BeginPrint clears the page, row, position and sum counters.
 * PrintPage then draws one page per call, keeping the next row in Index, until the last page adds
 * the totals and the closing text.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace Comp
{
    public class ClassPrintNo : ClassPrint
    {
        PrintDocument doc;
        PrintPreviewDialog dlg;

        ClassConfig Config;

        List<ClassRec> Recs;

        string CaptionProvider;
        /// <summary>
        /// Both captions are set by each Preview or Print call and are read only on the first page.
        /// </summary>
        string CaptionPeriod;

        int Positions;
        /// <summary>
        /// Positions and Summa accumulate across pages and are drawn only with the totals.
        /// </summary>
        float Summa;

        public ClassPrintNo(ClassConfig objConfig)
        {
            Config = objConfig;

            doc = new PrintDocument();
            doc.BeginPrint += new PrintEventHandler(doc_BeginPrint);
            doc.PrintPage += new PrintPageEventHandler(doc_PrintPage);
            doc.DefaultPageSettings.PaperSize = new PaperSize("PaperA4", 826, 1169);
            doc.DefaultPageSettings.Landscape = false;
            doc.DocumentName = "Номенклатура поставок";
            dlg = new PrintPreviewDialog();

            dlg.Width = 860;
            dlg.Height = 660;
            dlg.UseAntiAlias = true;
            dlg.PrintPreviewControl.Zoom = 1.0;
            dlg.Document = doc;
        }

        /// <summary>
        /// Runs at the start of every job, so each repeated preview or print starts from zero.
        /// </summary>
        private void doc_BeginPrint(Object sender, PrintEventArgs e)
        {
            Page = 0;
            Index = 0;
            Positions = 0;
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

            // Only page 1 carries the title and captions. The provider caption is clipped to a
            // 75-wide box on the left, and the period caption fills a 100-wide box on the right.
            if (Page == 1)
            {         
                Y += 10;

                g.DrawString(Config.DocTop, f8b, b, new RectangleF(100, Y, 100, hRec), sfr);

                Y += 10;

                g.DrawString("НОМЕНКЛАТУРА ПОСТАВОК", f10b, b, 80, Y);
                Y += 10;
                g.DrawString("Поставщик: " + CaptionProvider, f8b, b, new RectangleF(25, Y, 75, hRec), sfl);
                g.DrawString(CaptionPeriod, f8b, b, new RectangleF(100, Y, 100, hRec), sfr);
            }

            Y += 9;
            g.DrawLine(p, 25, Y, 200, Y);
            Y += 3;

            g.DrawString("№ п/п", f8b, b, new RectangleF(25, Y, 15, hRec), sfc);
            g.DrawString("Наименование", f8b, b, new RectangleF(45, Y, 60, hRec), sfl);
            g.DrawString("Ед. изм.", f8b, b, new RectangleF(110, Y, 15, hRec), sfc);
            g.DrawString("Кол-во", f8b, b, new RectangleF(130, Y, 15, hRec), sfr);
            g.DrawString("Цена", f8b, b, new RectangleF(150, Y, 20, hRec), sfr);
            g.DrawString("Сумма", f8b, b, new RectangleF(175, Y, 20, hRec), sfr);

            Y += 5;
            g.DrawLine(p, 25, Y, 200, Y);
            Y += 6;

            // Holds the previous row's name for the position count; it starts afresh on each page.
            string CompName = "";

            // Rows start at Y = 73 on page 1 and break after 27 rows (73 + 27 × 7 = 262); later
            // pages start at 43 and hold 31 rows.
            for (int i = Index; i < Recs.Count; i++)
            {
                g.DrawString(Recs[i].SN.ToString(), f8, b, new RectangleF(25, Y, 15, hRec), sfc);
                g.DrawString(Recs[i].Comp.Name, f8, b, new RectangleF(45, Y, 60, hRec), sfl);
                // The unit, price and sum columns print the record's ready-made strings, while the
                // total below is computed from Num and Price.
                g.DrawString(Recs[i].sUnit, f8, b, new RectangleF(110, Y, 15, hRec), sfc);
                g.DrawString(Recs[i].Num.ToString(), f8, b, new RectangleF(130, Y, 15, hRec), sfr);
                g.DrawString(Recs[i].sPrice, f8, b, new RectangleF(150, Y, 20, hRec), sfr);
                g.DrawString(Recs[i].sSumma, f8, b, new RectangleF(175, Y, 20, hRec), sfr);

                // A position is counted each time the name differs from the previous row's name.
                // Rows named A, A, B, A therefore count as 3, so the count equals the number of
                // distinct names only when same-named rows are adjacent.
                if (Recs[i].Comp.Name != CompName)
                {
                    CompName = Recs[i].Comp.Name;
                    Positions++;
                }

                // The total takes Num times Price for each row, independently of the drawn sSumma
                // text.
                Summa += Recs[i].Num * Recs[i].Price;
                Y += 7;

                // Breaks on a full page, or when the last row leaves under 19 units for the total
                // line and closing text. In that case Index equals Recs.Count and the totals go
                // alone onto a new page.
                if (Y >= 260 || (i == Recs.Count - 1 && Y + 19 >= 260))
                {
                    Index = i + 1;
                    e.HasMorePages = true;
                    break;
                }
            }

            // Drawn once, on the page where the loop ended without a break; an empty list gives
            // one page with 0 positions and 0.00.
            if (!e.HasMorePages)
            {
                g.DrawLine(p, 25, Y, 200, Y);
                Y += 4;
                g.DrawString("Итого:", f8b, b, 25, Y);
                g.DrawString(Positions.ToString() + " поз.", f8b, b, new RectangleF(45, Y, 60, hRec), sfl);
                g.DrawString(Summa.ToString("0.00"), f8b, b, new RectangleF(175, Y, 20, hRec), sfr);

                Y += 15;
                g.DrawString(Config.DocBottom, f8b, b, new RectangleF(100, Y, 100, hRec), sfl);
            }

            Y = 270;
            g.DrawLine(p, 25, Y, 200, Y);
            Y += 2;
            g.DrawString("Стр. " + Page.ToString(), f8, b, new RectangleF(180, Y, 20, hRec), sfr);
        }

        /// <summary>
        /// Returns false when the printer settings are invalid or showing the preview throws;
        /// otherwise returns true after the window closes.
        /// </summary>
        public bool Preview(string newCaptionPeriod, string newCaptionProvider, List<ClassRec> objRecs)
        {
            CaptionPeriod = newCaptionPeriod;
            CaptionProvider = newCaptionProvider;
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

        public bool Print(string newCaptionPeriod, string newCaptionProvider, List<ClassRec> objRecs)
        {
            CaptionPeriod = newCaptionPeriod;
            CaptionProvider = newCaptionProvider;
            Recs = objRecs;

            PrintDialog dlg = new PrintDialog();
            dlg.Document = doc;

            // A cancelled printer dialog returns true and prints nothing.
            if (dlg.ShowDialog() != DialogResult.OK)
                return true;

            try
            {
                // Invalid settings or an exception while printing give false.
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
