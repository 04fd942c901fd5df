/*
 * Prints or previews a parts write-off list grouped by repair object. Page 1 shows the filter's
 * object and date range, then each group gets a name header, its rows and a subtotal, and a grand
 * total follows the last row. A group ends whenever the vehicle ID changes from one record to the
 * next. Preview and Print store the filter and records; BeginPrint clears the index and the three
 * running totals, and PrintPage resumes from the saved index, carrying the group subtotal across
 * page breaks.
 */
using System;
using System.Windows.Forms;
using System.Drawing.Printing;
using System.Collections.Generic;
using System.Drawing;

namespace Comp
{
    public class ClassPrintSpP : ClassPrint
    {
        private PrintDocument doc;          // объект для печати
        private PrintPreviewDialog dlg;    // диалоговое окно предварительного просмотра

        private ClassConfig Config;
        private ClassFilterRec Filter;
        private List<ClassRec> Recs;

        private int Count;
        private float Summa;
        /// <summary>
        /// Subsumma holds the current group's sum and is cleared when its subtotal is drawn; Summa
        /// and Count cover the whole report.
        /// </summary>
        private float Subsumma;

        // Constructors...
        /// <summary>
        /// Конструктор аналитики
        /// </summary>
        /// <param name="objConfig"></param>
        public ClassPrintSpP(ClassConfig objConfig)
        {
            Config = objConfig;

            doc = new PrintDocument();
            doc.BeginPrint += new PrintEventHandler(doc_BeginPrint);
            doc.PrintPage += new PrintPageEventHandler(doc_PrintPage);
            doc.DefaultPageSettings.PaperSize = new PaperSize("PaperA4", 826, 1169);
            doc.DefaultPageSettings.Landscape = false;
            doc.DocumentName = "Списание запчастей";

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
            Page = 0;
            Index = 0;

            Count = 0;
            Summa = 0;
            // Subsumma must start at 0, because the first group test reads Recs[i - 1] only when
            // Subsumma is above 0, which keeps i = 0 from indexing -1.
            Subsumma = 0;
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

            int Y = 20;
            g.DrawString(Config.DocColon, f8, b, new RectangleF(100, Y - 3, 100, 3), sfr);
            g.DrawLine(p, 25, Y, 200, Y);

            int hRec = 5;

            if (Page == 1)
            {
                Y += 10;
                g.DrawString(Config.DocTop, f8b, b, new RectangleF(100, Y, 100, hRec), sfr);

                Y += 10;
                g.DrawString("СПИСАНИЕ ЗАПЧАСТЕЙ", f10b, b, 90, Y);

                // Page 1 puts the first group header at Y 73; later pages put it at Y 43.
                Y += 10;
                g.DrawString("Объект ремонта: " + Filter.Criteria, f8b, b, new RectangleF(25, Y, 75, hRec), sfl);
                g.DrawString("Период с " + Filter.DTBegin.ToShortDateString() + " по " + Filter.DTEnd.ToShortDateString(), f8b, b, new RectangleF(100, Y, 100, hRec), sfr);
            }

            Y += 9;
            g.DrawLine(p, 25, Y, 200, Y);

            Y += 3;
            g.DrawString("№ п/п", f8b, b, new RectangleF(25, Y, 15, hRec), sfc);
            g.DrawString("Дата", f8b, b, new RectangleF(40, Y, 20, hRec), sfc);
            g.DrawString("Наименование запчасти", f8b, b, new RectangleF(60, Y, 50, hRec), sfl);
            g.DrawString("Производитель", f8b, b, new RectangleF(110, Y, 30, hRec), sfl);
            g.DrawString("Кол-во", f8b, b, new RectangleF(140, Y, 15, hRec), sfc);
            g.DrawString("Цена", f8b, b, new RectangleF(155, Y, 20, hRec), sfr);
            g.DrawString("Сумма", f8b, b, new RectangleF(175, Y, 20, hRec), sfr);
            Y += 5;
            g.DrawLine(p, 25, Y, 200, Y);

            Y += 6;
            // ID is local, so each new page repeats the current object's name as a group header;
            // Subsumma runs on across a page break.
            int ID = 0;     // ID последнего объекта ремонта
            for (int i = Index; i < Recs.Count; i++)
            {
                // A change of vehicle ID closes the previous group and opens a new one, so one
                // object's records must be adjacent to print as a single group.
                if (Recs[i].Vehicle.ID != ID)
                {
                    // A group whose sum is zero gets no subtotal line, nor does a group that goes on
                    // from the previous page.
                    if (Subsumma > 0 && Recs[i - 1].Vehicle.ID != Recs[i].Vehicle.ID)
                    {
                        // Example: rows of 2 × 10.00 and 1 × 5.50 for one object give a subtotal
                        // of 25.50, drawn under the Сумма column before the next header.
                        g.DrawString(Subsumma.ToString("0.00"), f8b, b, new RectangleF(175, Y, 20, hRec), sfr);
                        Y += 7;
                        Subsumma = 0;
                    }

                    // The group header and its first record go to the next page when the record
                    // would start below the break line.
                    if (Y + 7 >= 260)
                    {
                        // Index stays at i, not i + 1, so this record is drawn on the next page
                        // with its header; the subtotal above was already cleared, so it is not
                        // repeated.
                        Index = i;
                        e.HasMorePages = true;
                        break;
                    }

                    g.DrawString(Recs[i].Vehicle.Name, f8b, b, new RectangleF(40, Y, 50, hRec), sfl);
                    Y += 7;
                    ID = Recs[i].Vehicle.ID;
                }

                g.DrawString(Recs[i].SN.ToString(), f8, b, new RectangleF(25, Y, 15, hRec), sfc);
                g.DrawString(Recs[i].Doc.Data.ToShortDateString(), f8, b, new RectangleF(40, Y, 20, hRec), sfc);
                g.DrawString(Recs[i].Comp.Name, f8, b, new RectangleF(60, Y, 50, hRec), sfl);
                g.DrawString(Recs[i].Comp.ManufactName, f8, b, new RectangleF(110, Y, 30, hRec), sfl);
                g.DrawString(Recs[i].Num.ToString(), f8, b, new RectangleF(140, Y, 15, hRec), sfc);
                // The price and sum cells print the record's own strings, while the totals below
                // are computed from Num and Price.
                g.DrawString(Recs[i].sPrice, f8, b, new RectangleF(155, Y, 20, hRec), sfr);
                g.DrawString(Recs[i].sSumma, f8, b, new RectangleF(175, Y, 20, hRec), sfr);

                // Accrued is Num × Price, for example 3 × 12.50 = 37.50, added to both the group
                // sum and the report sum.
                float Accrued = Recs[i].Num * Recs[i].Price;
                Count += Recs[i].Num;
                Subsumma += Accrued;
                Summa += Accrued;

                Y += 7;
                // The last record always closes its group with a subtotal, even one of 0, taking
                // one more 7-unit line.
                if (i == Recs.Count - 1)
                {
                    g.DrawString(Subsumma.ToString("0.00"), f8b, b, new RectangleF(175, Y, 20, hRec), sfr);
                    Y += 7;
                }

                // The last-row test sees Y after the final subtotal, so the 19-unit totals block
                // moves to an extra page once that Y reaches 241.
                if (Y >= 260 || (i == Recs.Count - 1 && Y + 19 >= 260))
                {
                    // A page broken here may end just before a new object's records; the next page
                    // then draws the old group's subtotal at its top, before the new header.
                    Index = i + 1;
                    e.HasMorePages = true;
                    break;
                }
            }

            // Only the final page reaches here, with HasMorePages still false.
            if (!e.HasMorePages)
            {
                g.DrawLine(p, 25, Y, 200, Y);

                Y += 4;
                g.DrawString("Итого:", f8b, b, 25, Y);
                g.DrawString(Count.ToString(), f8b, b, new RectangleF(140, Y, 15, hRec), sfc);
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
        /// Предварительный просмотр.
        /// </summary>
        /// <returns></returns>
        public bool Preview(ClassFilterRec objFilter, List<ClassRec> objRecs)
        {
            Filter = objFilter;
            Recs = objRecs;

            try
            {
                // False means an invalid printer or an exception; true means the preview ran.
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
        public bool Print(ClassFilterRec objFilter, List<ClassRec> objRecs)
        {
            Filter = objFilter;
            Recs = objRecs;

            PrintDialog dlg = new PrintDialog();
            dlg.Document = doc;
            // A cancelled dialog returns true, like a finished print.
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
