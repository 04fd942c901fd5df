/*
 * Prints or previews a stock statement. Page 1 shows the criteria text under the title, then there
 * is one numbered row per component with name, manufacturer, quantity, price and store, and totals
 * of quantity and value follow the last row. Preview and Print store the criteria and the bound
 * component list. The shared PrintDocument then raises BeginPrint, which zeroes the page, index
 * and totals, and raises PrintPage once per page, which resumes from the saved index.
 */
using System;
using System.Windows.Forms;
using System.Drawing.Printing;
using System.ComponentModel;
using System.Drawing;

namespace Comp
{
    public class ClassPrintSt : ClassPrint
    {
        private PrintDocument doc;          // объект для печати
        private PrintPreviewDialog dlg;    // диалоговое окно предварительного просмотра

        /// <summary>
        /// Free text shown under the title on page 1 only.
        /// </summary>
        private string sCriteria;
        private ClassConfig Config;
        /// <summary>
        /// Read by position on each page; the resume index assumes the list keeps its order and
        /// length for the whole run.
        /// </summary>
        private BindingList<ClassComponentEx> Components;

        /// <summary>
        /// Num sums quantities and Summa sums quantity times price, so a row of 4 at 2.50 adds
        /// 10.00 to the value total while the Цена column shows 2.50.
        /// </summary>
        private int Num;
        private float Summa;

        // Constructors...
        /// <summary>
        /// Конструктор печати ведомости
        /// </summary>
        /// <param name="objConfig"></param>
        public ClassPrintSt(ClassConfig objConfig)
        {
            Config = objConfig;

            doc = new PrintDocument();
            doc.BeginPrint += new PrintEventHandler(doc_BeginPrint);
            doc.PrintPage += new PrintPageEventHandler(doc_PrintPage);
            doc.DefaultPageSettings.PaperSize = new PaperSize("PaperA4", 826, 1169);
            doc.DefaultPageSettings.Landscape = false;
            doc.DocumentName = "Ведомость наличия";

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
            // Reset is needed because the preview and any print started from it replay the same
            // document and these fields.
            Page = 0;
            Index = 0;

            Num = 0;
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
            // Called on each page before drawing, so its setup on g covers all coordinates below.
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
                g.DrawString("ВЕДОМОСТЬ НАЛИЧИЯ", f10b, b, 80, Y);

                Y += 10;
                g.DrawString(sCriteria, f8b, b, new RectangleF(25, Y, 80, hRec), sfl);
            }

            // A 10-unit gap here puts the first row at Y 74 on page 1 and at Y 44 on later pages.
            Y += 10;
            g.DrawLine(p, 25, Y, 200, Y);

            Y += 3;
            g.DrawString("№ п/п", f8b, b, new RectangleF(25, Y, 10, hRec), sfc);
            g.DrawString("Наименование", f8b, b, new RectangleF(40, Y, 60, hRec), sfl);
            g.DrawString("Производитель", f8b, b, new RectangleF(105, Y, 30, hRec), sfl);
            g.DrawString("Кол-во", f8b, b, new RectangleF(140, Y, 15, hRec), sfc);
            g.DrawString("Цена", f8b, b, new RectangleF(155, Y, 15, hRec), sfr);
            g.DrawString("Склад", f8b, b, new RectangleF(175, Y, 20, hRec), sfl);
            Y += 5;
            g.DrawLine(p, 25, Y, 200, Y);

            Y += 6;
            for (int i = Index; i < Components.Count; i++)
            {
                // Row numbers are list positions plus one, continuing across pages.
                g.DrawString((i + 1).ToString(), f8, b, new RectangleF(25, Y, 10, hRec), sfc);
                g.DrawString(Components[i].Name, f8, b, new RectangleF(40, Y, 60, hRec), sfl);
                g.DrawString(Components[i].ManufactName, f8, b, new RectangleF(105, Y, 30, hRec), sfl);
                g.DrawString(Components[i].Num.ToString(), f8, b, new RectangleF(140, Y, 15, hRec), sfc);
                g.DrawString(Components[i].Price.ToString("0.00"), f8, b, new RectangleF(155, Y, 15, hRec), sfr);
                g.DrawString(Components[i].StoreName, f8, b, new RectangleF(175, Y, 20, hRec), sfl);

                Num += Components[i].Num;
                Summa += Components[i].Num * Components[i].Price;

                Y += 7;
                // Rows are 7 mm high; reaching Y 260 ends the page and saves where to resume.
                if (Y >= 260 || (i == Components.Count - 1 && Y + 19 >= 260))
                {
                    // From Y 74, 27 rows fit on page 1 (74 + 27 × 7 = 263), and from Y 44, 31 rows
                    // fit on later pages (44 + 31 × 7 = 261). When the last row leaves Y at 241 or
                    // more, the 19 units of totals go to an extra page that shows only column
                    // titles and totals.
                    Index = i + 1;
                    e.HasMorePages = true;
                    break;
                }
            }

            // Reached only on the final page, where HasMorePages was never set; an empty list
            // prints zero totals on page 1.
            if (!e.HasMorePages)
            {
                g.DrawLine(p, 25, Y, 200, Y);

                Y += 4;
                g.DrawString("Итого:", f8b, b, 25, Y);
                g.DrawString(Num.ToString(), f8b, b, new RectangleF(140, Y, 15, hRec), sfc);
                // The value total is printed in the Цена column.
                g.DrawString(Summa.ToString("0.00"), f8b, b, new RectangleF(155, Y, 15, hRec), sfr);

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
        public bool Preview(string Criteria, BindingList<ClassComponentEx> objComponents)
        {
            // Both values must be stored before the dialog renders pages.
            sCriteria = Criteria;

            Components = objComponents;

            try
            {
                // False for an invalid printer or any exception; true after the preview closes.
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
        public bool Print(string Criteria, BindingList<ClassComponentEx> objComponents)
        {
            sCriteria = Criteria;

            Components = objComponents;

            PrintDialog dlg = new PrintDialog();
            dlg.Document = doc;
            // Cancel also returns true.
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
