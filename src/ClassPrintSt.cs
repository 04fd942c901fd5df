using System;
using System.Windows.Forms;
using System.Drawing.Printing;
using System.ComponentModel;
using System.Drawing;
using Comp;

namespace Comp
{
    /// <summary>
    /// Prints the stock-on-hand sheet for a list of components, with the selection criteria under
    /// the title on the first page.
    /// </summary>
    public class ClassPrintSt : ClassPrint
    {
        private PrintDocument doc;          // объект для печати
        private PrintPreviewDialog dlg;    // диалоговое окно предварительного просмотра

        private string sCriteria;
        private ClassConfig Config;
        private BindingList<ClassComponentEx> Components;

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
            // Reset on every render so the quantity and value totals count each component only
            // once per run.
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
            Graphics f = e.Graphics;
            Millimeters(sender, f);

            Page++;

            int y = 20;
            f.DrawString(Config.DocColon, f8, b, new RectangleF(100, y - 3, 100, 3), sfr);
            f.DrawLine(p, 25, y, 200, y);

            int height = 5;

            // Only page 1 shows the top line, the title and the criteria text.
            if (Page == 1)
            {
                y += 10;
                f.DrawString(Config.DocTop, f8b, b, new RectangleF(100, y, 100, height), sfr);

                y += 10;
                f.DrawString("ВЕДОМОСТЬ НАЛИЧИЯ", f10b, b, 80, y);

                y += 10;
                f.DrawString(sCriteria, f8b, b, new RectangleF(25, y, 80, height), sfl);
            }

            // A 10 mm gap here against 9 mm in the other reports keeps the criteria line clear of
            // the header rule.
            y += 10;
            f.DrawLine(p, 25, y, 200, y);

            y += 3;
            f.DrawString("№ п/п", f8b, b, new RectangleF(25, y, 10, height), sfc);
            f.DrawString("Наименование", f8b, b, new RectangleF(40, y, 60, height), sfl);
            f.DrawString("Производитель", f8b, b, new RectangleF(105, y, 30, height), sfl);
            f.DrawString("Кол-во", f8b, b, new RectangleF(140, y, 15, height), sfc);
            f.DrawString("Цена", f8b, b, new RectangleF(155, y, 15, height), sfr);
            f.DrawString("Склад", f8b, b, new RectangleF(175, y, 20, height), sfl);
            y += 5;
            f.DrawLine(p, 25, y, 200, y);

            y += 6;
            // The row number is the list position plus one, so it stays in sequence across pages.
            for (int i = Index; i < Components.Count; i++)
            {
                f.DrawString((i + 1).ToString(), f8, b, new RectangleF(25, y, 10, height), sfc);
                f.DrawString(Components[i].Name, f8, b, new RectangleF(40, y, 60, height), sfl);
                f.DrawString(Components[i].ManufactName, f8, b, new RectangleF(105, y, 30, height), sfl);
                f.DrawString(Components[i].Num.ToString(), f8, b, new RectangleF(140, y, 15, height), sfc);
                f.DrawString(Components[i].Price.ToString("0.00"), f8, b, new RectangleF(155, y, 15, height), sfr);
                f.DrawString(Components[i].StoreName, f8, b, new RectangleF(175, y, 20, height), sfl);

                Num += Components[i].Num;
                // The total value is quantity times price, while each row shows only the unit
                // price; e.g. 4 at 2.50 adds 10.00.
                Summa += Components[i].Num * Components[i].Price;

                y += 7;
                // Rows are 7 mm high; reaching y 260 ends the page and saves where to resume.
                if (y >= 260 || (i == Components.Count - 1 && y + 19 >= 260))
                {
                    Index = i + 1;
                    e.HasMorePages = true;
                    break;
                }
            }

            if (!e.HasMorePages)
            {
                f.DrawLine(p, 25, y, 200, y);

                y += 4;
                f.DrawString("Итого:", f8b, b, 25, y);
                f.DrawString(Num.ToString(), f8b, b, new RectangleF(140, y, 15, height), sfc);
                // The grand total value is printed in the price column, as there is no amount
                // column.
                f.DrawString(Summa.ToString("0.00"), f8b, b, new RectangleF(155, y, 15, height), sfr);

                y += 15;
                f.DrawString(Config.DocBottom, f8b, b, new RectangleF(100, y, 100, height), sfl);
            }

            y = 270;
            f.DrawLine(p, 25, y, 200, y);

            y += 2;
            f.DrawString("Стр. " + Page.ToString(), f8, b, new RectangleF(180, y, 20, height), sfr);
        }

        /// <summary>
        /// Предварительный просмотр.
        /// </summary>
        /// <returns></returns>
        public bool Preview(string Criteria, BindingList<ClassComponentEx> objComponents)
        {
            sCriteria = Criteria;

            Components = objComponents;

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
        public bool Print(string Criteria, BindingList<ClassComponentEx> objComponents)
        {
            sCriteria = Criteria;

            Components = objComponents;

            PrintDialog dlg = new PrintDialog();
            dlg.Document = doc;
            // Cancel returns true, the same as a completed print.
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
