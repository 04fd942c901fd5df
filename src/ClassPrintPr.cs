using System;
using System.Windows.Forms;
using System.Drawing.Printing;
using System.Collections.Generic;
using System.Drawing;
using Comp;

namespace Comp
{
    /// <summary>
    /// Prints the part-usage report on A4 portrait, shared by preview and print; Page and Index
    /// come from ClassPrint and carry state between PrintPage calls.
    /// </summary>
    public class ClassPrintPr : ClassPrint
    {
        private PrintDocument doc;          // объект для печати
        private PrintPreviewDialog dlg;    // диалоговое окно предварительного просмотра

        private ClassConfig Config;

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
            // PaperSize takes hundredths of an inch, so 826 x 1169 is about 210 x 297 mm, i.e. A4.
            doc.DefaultPageSettings.PaperSize = new PaperSize("PaperA4", 826, 1169);
            doc.DefaultPageSettings.Landscape = false;
            doc.DocumentName = "Применение запчастей";

            dlg = new PrintPreviewDialog();
            dlg.Width = 860;
            dlg.Height = 660;
            dlg.UseAntiAlias = true;
            // Zoom 1 shows the page at full size rather than fitted to the window.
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
            // BeginPrint fires for each preview render and each real print, so the page counter,
            // the row cursor and the totals must restart here or a second run would continue from
            // the first.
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
            Graphics f = e.Graphics;
            // All coordinates below are millimetres from the page corner; the layout spans x 25 to
            // 200 and rows stop before the footer line at y 270.
            Millimeters(sender, f);

            Page++;

            int y = 20;
            f.DrawString(Config.DocColon, f8, b, new RectangleF(100, y - 3, 100, 3), sfr);
            f.DrawLine(p, 25, y, 200, y);

            int height = 5;

            // The document top line and the title appear only on the first page; later pages start
            // the column header right under the top rule.
            if (Page == 1)
            {
                y += 10;
                f.DrawString(Config.DocTop, f8b, b, new RectangleF(100, y, 100, height), sfr);

                y += 10;
                f.DrawString("ПРИМЕНЕНИЕ ЗАПАСНЫХ ЧАСТЕЙ", f10b, b, 70, y);
            }

            y += 9;
            f.DrawLine(p, 25, y, 200, y);

            y += 3;
            f.DrawString("№ п/п", f8b, b, new RectangleF(25, y, 10, height), sfc);
            f.DrawString("Наименование запчасти", f8b, b, new RectangleF(40, y, 55, height), sfl);
            f.DrawString("Объект ремонта", f8b, b, new RectangleF(100, y, 45, height), sfl);
            f.DrawString("Ед. изм.", f8b, b, new RectangleF(145, y, 15, height), sfc);
            f.DrawString("Кол-во", f8b, b, new RectangleF(160, y, 15, height), sfr);
            f.DrawString("Сумма", f8b, b, new RectangleF(175, y, 20, height), sfr);
            y += 5;
            f.DrawLine(p, 25, y, 200, y);

            y += 6;
            // Rows resume at Index, the first record not drawn on the previous page.
            for (int i = Index; i < Recs.Count; i++)
            {
                f.DrawString((i + 1).ToString(), f8, b, new RectangleF(25, y, 10, height), sfc);
                f.DrawString(Recs[i].CompName, f8, b, new RectangleF(40, y, 55, height), sfl);
                f.DrawString(Recs[i].Vehicle.ReportName, f8, b, new RectangleF(100, y, 50, height), sfl);
                f.DrawString(Recs[i].UnitName, f8, b, new RectangleF(145, y, 15, height), sfc);
                f.DrawString(Recs[i].Count.ToString(), f8, b, new RectangleF(160, y, 15, height), sfr);
                f.DrawString(Recs[i].Summa.ToString("0.00"), f8, b, new RectangleF(175, y, 20, height), sfr);

                // Totals grow while rows are drawn, so they are right only when pages are rendered
                // in order from BeginPrint.
                Count += Recs[i].Count;
                Summa += Recs[i].Summa;

                y += 7;
                // Each row takes 7 mm; once y reaches 260 the page is full. Starting at y 73 on
                // page 1, that gives 27 rows before the break.
                if (y >= 260 || (i == Recs.Count - 1 && y + 19 >= 260))
                {
                    // Index points past the last drawn row, so the next PrintPage call continues
                    // from the following record.
                    Index = i + 1;
                    e.HasMorePages = true;
                    break;
                }
            }

            // The totals and the bottom text are printed only on the last page, after every row
            // has been added.
            if (!e.HasMorePages)
            {
                f.DrawLine(p, 25, y, 200, y);

                y += 4;
                f.DrawString("Итого:", f8b, b, 25, y);
                f.DrawString(Count.ToString(), f8b, b, new RectangleF(160, y, 15, height), sfr);
                f.DrawString(Summa.ToString("0.00"), f8b, b, new RectangleF(175, y, 20, height), sfr);

                y += 15;
                f.DrawString(Config.DocBottom, f8b, b, new RectangleF(100, y, 100, height), sfl);
            }

            // The footer sits at a fixed y regardless of how far the rows reached.
            y = 270;
            f.DrawLine(p, 25, y, 200, y);

            y += 2;
            f.DrawString("Стр. " + Page.ToString(), f8, b, new RectangleF(180, y, 20, height), sfr);
        }

        /// <summary>
        /// Предварительный просмотр.
        /// </summary>
        /// <returns></returns>
        public bool Preview(List<ClassRecPrim> objRecs)
        {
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
            // Cancelling the printer choice counts as success, so the caller shows no error.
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
