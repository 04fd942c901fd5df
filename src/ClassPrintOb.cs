/*
 * Builds a turnover summary from a list of records and prints it. Report collapses each run of
 * consecutive records with the same component name into one row, keeping separate incoming and
 * outgoing counts and sums according to the document kind. Preview and Print run Report first,
 * replacing structRecs, and then start the job, so the printed rows always come from the list
 * passed to that call. BeginPrint clears the page, row and four total fields. PrintPage draws one
 * page per call, advances Index and adds each row into the totals, which only the last page draws.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace Comp
{
    public class ClassPrintOb : ClassPrint
    {
        PrintDocument doc;
        PrintPreviewDialog dlg;

        ClassConfig Config;

        string CaptionPeriod;
        /// <summary>
        /// Filled by Report with one entry per run of same-named records, in input order.
        /// </summary>
        List<structRec> structRecs;

        /// <summary>
        /// A value type, so reading an entry from the list yields a copy; this is why Report writes
        /// the changed copy back.
        /// </summary>
        struct structRec
        {
            public string Name;
            public string sUnit;
            public int CountIn;
            public float SummaIn;
            public int CountOut;
            public float SummaOut;
        }

        /// <summary>
        /// Grand totals across all pages, reset by BeginPrint.
        /// </summary>
        int CountIn;
        float SummaIn;

        int CountOut;
        float SummaOut;

        public ClassPrintOb(ClassConfig objConfig)
        {
            Config = objConfig;

            doc = new PrintDocument();
            doc.BeginPrint += new PrintEventHandler(doc_BeginPrint);
            doc.PrintPage += new PrintPageEventHandler(doc_PrintPage);
            doc.DefaultPageSettings.PaperSize = new PaperSize("PaperA4", 826, 1169);
            doc.DefaultPageSettings.Landscape = false;
            doc.DocumentName = "Оборотная ведомость";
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

            CountIn = 0;
            SummaIn = 0.0F;

            CountOut = 0;
            SummaOut = 0.0F;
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
                g.DrawString("ОБОРОТНАЯ ВЕДОМОСТЬ", f10b, b, 80, Y);
                
                Y += 10;
                g.DrawString(CaptionPeriod, f8b, b, 25, Y);
            }

            // The two group captions sit above the count and sum column pairs they span, and the
            // column titles follow 4 units lower.
            Y += 9;
            g.DrawLine(p, 25, Y, 200, Y);
            Y += 2;

            g.DrawString("Приход", f8b, b, new RectangleF(110, Y, 45, hRec), sfc);
            g.DrawString("Расход", f8b, b, new RectangleF(155, Y, 45, hRec), sfc);

            Y += 4;

            g.DrawString("№ п/п", f8b, b, new RectangleF(25, Y, 10, hRec), sfc);
            g.DrawString("Наименование", f8b, b, new RectangleF(40, Y, 50, hRec), sfl);
            g.DrawString("Ед. изм.", f8b, b, new RectangleF(95, Y, 15, hRec), sfc);
            g.DrawString("Кол-во", f8b, b, new RectangleF(110, Y, 15, hRec), sfr);
            g.DrawString("Сумма", f8b, b, new RectangleF(130, Y, 20, hRec), sfr);
            g.DrawString("Кол-во", f8b, b, new RectangleF(155, Y, 15, hRec), sfr);
            g.DrawString("Сумма", f8b, b, new RectangleF(175, Y, 20, hRec), sfr);

            Y += 5;
            g.DrawLine(p, 25, Y, 200, Y);
            Y += 6;

            // Rows start at Y = 76 on page 1 and break after 27 rows (76 + 27 × 7 = 265); later
            // pages start at 46 and hold 31 rows.
            for (int i = Index; i < structRecs.Count; i++)
            {
                // Rows are numbered by their position in structRecs, i + 1, since the grouped
                // entries carry no number of their own.
                g.DrawString((i + 1).ToString(), f8, b, new RectangleF(25, Y, 10, hRec), sfc);
                g.DrawString(structRecs[i].Name, f8, b, new RectangleF(40, Y, 50, hRec), sfl);
                g.DrawString(structRecs[i].sUnit, f8, b, new RectangleF(95, Y, 15, hRec), sfc);

                g.DrawString(structRecs[i].CountIn.ToString(), f8, b, new RectangleF(110, Y, 15, hRec), sfr);
                g.DrawString(structRecs[i].SummaIn.ToString("0.00"), f8, b, new RectangleF(130, Y, 20, hRec), sfr);
                g.DrawString(structRecs[i].CountOut.ToString(), f8, b, new RectangleF(155, Y, 15, hRec), sfr);
                g.DrawString(structRecs[i].SummaOut.ToString("0.00"), f8, b, new RectangleF(175, Y, 20, hRec), sfr);

                // The totals add the grouped values, so they equal the sums over every input
                // record.
                CountIn += structRecs[i].CountIn;
                SummaIn += structRecs[i].SummaIn;

                CountOut += structRecs[i].CountOut;
                SummaOut += structRecs[i].SummaOut;
                
                Y += 7;

                // Breaks on a full page, or when the last row leaves under 19 units for the total
                // line and closing text. Index then equals the entry count, and the next page
                // holds only header, totals and footer.
                if (Y >= 260 || (i == structRecs.Count - 1 && Y + 19 >= 260))
                {
                    Index = i + 1;
                    e.HasMorePages = true;
                    break;
                }
            }

            // Drawn only on the final page. Empty input gives one page with a header and all-zero
            // totals.
            if (!e.HasMorePages)
            {
                g.DrawLine(p, 25, Y, 200, Y);
                Y += 4;
                g.DrawString("Итого:", f8b, b, 25, Y);

                g.DrawString(CountIn.ToString(), f8b, b, new RectangleF(110, Y, 15, hRec), sfr);
                g.DrawString(SummaIn.ToString("0.00"), f8b, b, new RectangleF(130, Y, 20, hRec), sfr);
                g.DrawString(CountOut.ToString(), f8b, b, new RectangleF(155, Y, 15, hRec), sfr);
                g.DrawString(SummaOut.ToString("0.00"), f8b, b, new RectangleF(175, Y, 20, hRec), sfr);

                Y += 15;
                g.DrawString(Config.DocBottom, f8b, b, new RectangleF(100, Y, 100, hRec), sfl);
            }

            Y = 270;
            g.DrawLine(p, 25, Y, 200, Y);
            Y += 2;
            g.DrawString("Стр. " + Page.ToString(), f8, b, new RectangleF(180, Y, 20, hRec), sfr);
        }

        /// <summary>
        /// Groups only neighbouring records: names in the order A, A, B, A yield three rows, with A
        /// appearing twice. Kind Input goes to the incoming side and every other kind to the
        /// outgoing side. For A Input 2 × 10.00, A other 1 × 12.00 and B Input 5 × 3.00, the rows
        /// are A (in 2, 20.00; out 1, 12.00) and B (in 5, 15.00; out 0, 0.00).
        /// </summary>
        private void Report(List<ClassRec> objRecs)
        {
            structRecs = new List<structRec>();

            string CompName = "";

            for (int i = 0; i < objRecs.Count; i++)
            {
                // The Count check makes the first record open a group regardless of CompName's
                // starting value.
                if (structRecs.Count == 0 || objRecs[i].Comp.Name != CompName)
                {
                    structRec newRec;

                    // Name and unit come from the group's first record; later records in the same
                    // run only add to the counts and sums.
                    newRec.Name = objRecs[i].Comp.Name;
                    newRec.sUnit = objRecs[i].Comp.sUnit;

                    if (objRecs[i].Doc.Kind == ClassDoc.enumKind.Input)
                    {
                        newRec.CountIn = objRecs[i].Num;
                        newRec.SummaIn = objRecs[i].Num * objRecs[i].Price;

                        newRec.CountOut = 0;
                        newRec.SummaOut = 0.0F;
                    }
                    else
                    {
                        newRec.CountIn = 0;
                        newRec.SummaIn = 0.0F;

                        newRec.CountOut = objRecs[i].Num;
                        newRec.SummaOut = objRecs[i].Num * objRecs[i].Price;
                    }

                    structRecs.Add(newRec);
                    CompName = objRecs[i].Comp.Name;
                }
                else
                {
                    // Continues the open group, which is always the last entry in the list.
                    int ind = structRecs.Count - 1;

                    structRec newRec = structRecs[ind];

                    if (objRecs[i].Doc.Kind == ClassDoc.enumKind.Input)
                    {
                        newRec.CountIn += objRecs[i].Num;
                        newRec.SummaIn += objRecs[i].Num * objRecs[i].Price;
                    }
                    else
                    {
                        newRec.CountOut += objRecs[i].Num;
                        newRec.SummaOut += objRecs[i].Num * objRecs[i].Price;
                    }

                    // Required because newRec is a copy of the struct; without this store the
                    // additions would be lost.
                    structRecs[ind] = newRec;
                }
            }
        }

        /// <summary>
        /// Report runs before the printer check, so structRecs is rebuilt even when this method
        /// returns false.
        /// </summary>
        public bool Preview(string newCaptionPeriod, List<ClassRec> objRecs)
        {
            CaptionPeriod = newCaptionPeriod;
            Report(objRecs);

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
            Report(objRecs);

            PrintDialog dlg = new PrintDialog();
            dlg.Document = doc;

            // Cancelling the dialog returns true with nothing printed.
            if (dlg.ShowDialog() != DialogResult.OK)
                return true;

            // Invalid printer settings or an exception while printing return false.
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
