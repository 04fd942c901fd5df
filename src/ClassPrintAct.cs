/*
 * Lays out and prints an A4 landscape act that lists the defects found on a piece of equipment and
 * the spare parts and materials requested to fix them, either in a preview window or through a
 * printer dialog. Preview and Print store the act and its records in fields, then hand the shared
 * PrintDocument to a dialog. The document raises BeginPrint once per run and PrintPage once per
 * page. BeginPrint resets the inherited Page and Index counters so each run starts at the first
 * record. PrintPage draws the heading block on page 1 only, the table header on every page, and
 * the signature block after the last row.
 */
namespace Comp
{
    using System.Collections.Generic;
    using System.Drawing;
    using System.Drawing.Printing;
    using System.Windows.Forms;

    /// <summary>
    /// Keeps one PrintDocument and one preview dialog for its whole lifetime; each Preview or Print
    /// call only swaps the act and records they render.
    /// </summary>
    public class ClassPrintAct : ClassPrint
    {
        #region Fields (5)

        private PrintDocument doc;
        private PrintPreviewDialog dlg;
        private ClassConfig Config;
        /// <summary>
        /// Act and Recs are set by Preview or Print before rendering and read by PrintPage, so both
        /// must be assigned before the document is shown; Act is used only on page 1.
        /// </summary>
        private ClassDoc Act;
        private List<ClassRec> Recs;

        #endregion Fields

        #region Constructors (1)

        public ClassPrintAct(ClassConfig objConfig)
        {
            Config = objConfig;

            doc = new PrintDocument();
            doc.BeginPrint += new PrintEventHandler(doc_BeginPrint);
            doc.PrintPage += new PrintPageEventHandler(doc_PrintPage);
            // PaperSize is given in hundredths of an inch, so 826 by 1169 is 8.26 by 11.69 inches,
            // an A4 sheet; in landscape the page is about 210 mm tall, which the 180 mm row limit
            // below stays under.
            doc.DefaultPageSettings.PaperSize = new PaperSize("PaperA4", 826, 1169);
            doc.DefaultPageSettings.Landscape = true;
            doc.DocumentName = "Акт";
            dlg = new PrintPreviewDialog();
            dlg.Width = 950;
            dlg.Height = 670;
            dlg.UseAntiAlias = true;
            dlg.PrintPreviewControl.Zoom = 0.8;
            dlg.Document = doc;
        }

        #endregion Constructors

        #region Methods (4)

        // Private Methods (2) 

        private void doc_BeginPrint(object sender, PrintEventArgs e)
        {
            // Runs at the start of every render, so a preview followed by a print, or printing
            // from inside the preview window, starts again at page 1 and record 0 instead of going
            // on from the last run.
            Page = 0;
            Index = 0;
        }

        /// <summary>
        /// Draws one page and decides whether another follows: rows are taken from Index onward,
        /// and when a row pushes Y to 180 mm or more, Index moves to the next record and
        /// HasMorePages requests another call.
        /// </summary>
        private void doc_PrintPage(object sender, PrintPageEventArgs e)
        {
            Graphics g = e.Graphics;
            Millimeters(sender, g);

            // Page becomes 1 on the first call after BeginPrint, and that value selects the
            // heading block below.
            Page += 1;

            // Y is the running vertical position in mm, and hRec is the height of the current text
            // box.
            int Y = 5;
            int hRec = 5;
            // Page 1 trace: Y goes 5, 11, 19, 29, 39, 49, 53, 60 and 70, so the table header
            // starts at 78 mm and the rows at 93 mm; later pages skip this block, so their table
            // header starts at 13 mm.
            if (Page == 1)
            {
                // Draws the boxes for document number and request date at the top right; only the
                // date cell is filled, from Act.Data.
                g.DrawLine(p, 170, Y, 250, Y);
                g.DrawLine(p, 170, Y + 5, 250, Y + 5);
                g.DrawLine(p, 170, Y + 10, 195, Y + 10);
                g.DrawLine(p, 170, Y, 170, Y + 10);
                g.DrawLine(p, 195, Y, 195, Y + 10);
                g.DrawLine(p, 225, Y, 225, Y + 5);
                g.DrawLine(p, 250, Y, 250, Y + 5);
                g.DrawString("№ документа", f9, b, new RectangleF(170, Y, 25, hRec), sfcc);
                g.DrawString("Дата запроса", f9b, b, new RectangleF(195, Y, 30, hRec), sfcc);
                g.DrawString(Act.Data.ToShortDateString(), f9b, b, new RectangleF(225, Y, 25, hRec), sfcc);

                Y += 6;
                g.DrawString("АКТ", f10b, b, 140, Y);

                Y += 8;
                g.DrawString("о выявленных дефектах (поломки) оборудования", f10b, b, 70, Y);

                Y += 10;
                g.DrawString("Подразделение-заказчик МЦ:", f9, b, 25, Y);
                g.DrawString("СТМ", f9b, b, 90, Y);
                g.DrawLine(p, 90, Y + 4, 120, Y + 4);
                g.DrawString("Склад отправитель:", f9, b, 130, Y);
                g.DrawString("ОГМ", f9b, b, 190, Y);
                g.DrawLine(p, 190, Y + 4, 250, Y + 4);

                Y += 10;
                g.DrawString("При осмотре основного средства:  линия", f9, b, 25, Y);
                g.DrawString(Act.VehicleParentName, f9b, b, new RectangleF(90, Y, 70, hRec), sfc);
                g.DrawString("вид оборудования", f9, b, 170, Y);
                g.DrawString(Act.Vehicle.Name, f9b, b, new RectangleF(205, Y, 45, hRec), sfc);

                Y += 10;
                g.DrawString(Act.Person.Position, f9b, b, new RectangleF(25, Y, 85, hRec), sfc);
                g.DrawString(Act.Person.FIO, f9b, b, new RectangleF(110, Y, 180, hRec), sfl);
                Y += 4;
                g.DrawString("должность инициатора ремонта", f8, b, 25, Y);
                g.DrawString("ФИО инициатора ремонта", f8, b, 110, Y);

                Y += 7;
                g.DrawString("выявил следующие недостатки / дефекты", f8, b, 25, Y);
                g.DrawLine(p, 25, Y + 5, 250, Y + 5);

                Y += 10;
                g.DrawString("Для их устранения были запрошены, получены на складе и фактически израсходованы следующие запчасти и расходные материалы:", f9, b, 25, Y);
            }

            // The 15 mm table header is repeated on every page; the rule at Y + 5 and the short
            // verticals at 220, 240 and 260 mm split the quantity column into four sub-columns
            // under one caption.
            Y += 8;
            hRec = 15;
            g.DrawLine(p, 25, Y, 280, Y);
            g.DrawLine(p, 200, Y + 5, 280, Y + 5);

            g.DrawLine(p, 25, Y + hRec, 280, Y + hRec);
            g.DrawLine(p, 25, Y, 25, Y + hRec);
            g.DrawLine(p, 110, Y, 110, Y + hRec);
            g.DrawLine(p, 120, Y, 120, Y + hRec);
            g.DrawLine(p, 170, Y, 170, Y + hRec);
            g.DrawLine(p, 200, Y, 200, Y + hRec);
            g.DrawLine(p, 220, Y + 5, 220, Y + hRec);
            g.DrawLine(p, 240, Y + 5, 240, Y + hRec);
            g.DrawLine(p, 260, Y + 5, 260, Y + hRec);
            g.DrawLine(p, 280, Y, 280, Y + hRec);

            g.DrawString("Наименование запчастей", f8b, b, new RectangleF(25, Y, 85, hRec), sfcw);
            g.DrawString("Ед. измерения", f8b, b, new RectangleF(110, Y, 10, hRec), sfcw);
            g.DrawString("Обнаруженные дефекты", f8b, b, new RectangleF(120, Y, 50, hRec), sfcw);
            g.DrawString("Меры для их устранения", f8b, b, new RectangleF(170, Y, 30, hRec), sfcw);
            g.DrawString("количество ТМЦ", f8b, b, new RectangleF(200, Y, 80, 5), sfcw);
            g.DrawString("запрошено на складе", f8b, b, new RectangleF(200, Y + 5, 20, 10), sfcw);
            g.DrawString("фактически получено", f8b, b, new RectangleF(220, Y + 5, 20, 10), sfcw);
            g.DrawString("израсходовано на ремонт", f8b, b, new RectangleF(240, Y + 5, 20, 10), sfcw);
            g.DrawString("возвращено на склад", f8b, b, new RectangleF(260, Y + 5, 20, 10), sfcw);

            // Rows are 10 mm tall and repeat the header's column edges, so every cell lines up
            // under its caption.
            Y += 15;
            hRec = 10;
            // Starts from the first record not yet printed; Index changes only on a page break.
            for (int i = Index; i < Recs.Count; i++)
            {
                g.DrawLine(p, 25, Y + hRec, 280, Y + hRec);
                g.DrawLine(p, 25, Y, 25, Y + hRec);
                g.DrawLine(p, 110, Y, 110, Y + hRec);
                g.DrawLine(p, 120, Y, 120, Y + hRec);
                g.DrawLine(p, 170, Y, 170, Y + hRec);
                g.DrawLine(p, 200, Y, 200, Y + hRec);
                g.DrawLine(p, 220, Y, 220, Y + hRec);
                g.DrawLine(p, 240, Y, 240, Y + hRec);
                g.DrawLine(p, 260, Y, 260, Y + hRec);
                g.DrawLine(p, 280, Y, 280, Y + hRec);

                string s = Recs[i].Comp.Name;
                // With the ActPartNum option on, the part number follows the name in the same
                // cell, after a space.
                if (Config.ActPartNum)
                {
                    s += " " + Recs[i].Comp.PartNumber;
                }

                g.DrawString(s, f9b, b, new RectangleF(27, Y, 83, hRec), sflw);
                g.DrawString(Recs[i].Comp.sUnit, f9b, b, new RectangleF(110, Y, 10, hRec), sfcw);
                g.DrawString(Recs[i].Defect.Name, f9b, b, new RectangleF(120, Y, 50, hRec), sfcw);
                g.DrawString(Recs[i].ActionName, f9b, b, new RectangleF(170, Y, 30, hRec), sfcw);
                // Only the "requested" quantity column (200–220 mm) is filled; the other quantity
                // columns stay blank.
                g.DrawString(Recs[i].Num.ToString(), f9b, b, new RectangleF(200, Y, 20, hRec), sfcw);

                Y += 10;
                // Break trace: page 1 rows start at 93 mm, so the ninth row ends at 183 and
                // breaks, giving 9 rows; later pages start at 28 mm and fit 16 rows (28 + 160 =
                // 188). If the break falls on the last record, Index equals Recs.Count and the
                // next page shows only the table header and the signature block.
                if (Y >= 180)
                {
                    Index = i + 1;
                    e.HasMorePages = true;
                    break;
                }
            }

            // The signature block is drawn only on the page where the loop reached the end without
            // a break; with no records at all, one page is produced with the headings, an empty
            // table header and this block.
            if (!e.HasMorePages)
            {
                Y += 6;
                g.DrawString("Вышеназванные материальные ценности", f8, b, 25, Y);

                Y += 8;
                g.DrawString("Получил", f8, b, 25, Y);
                g.DrawString("Передал со склада", f8, b, 200, Y);
                Y += 3;
                g.DrawLine(p, 50, Y, 120, Y);
                g.DrawLine(p, 140, Y, 190, Y);
                g.DrawLine(p, 230, Y, 280, Y);
                g.DrawString("(подпись)", f7, b, 80, Y);
                g.DrawString("(расшифровка подписи)", f7, b, 150, Y);
                g.DrawString("(подпись)", f7, b, 230, Y);
                g.DrawString("(расшифровка подписи)", f7, b, 250, Y);
                Y += 8;
                g.DrawString("Факт расхода на ремонт утвердил", f8, b, 25, Y);
                Y += 4;
                g.DrawString("руководитель подразделения", f8, b, 25, Y);
                Y += 1;
                g.DrawLine(p, 140, Y, 190, Y);
                g.DrawLine(p, 200, Y, 250, Y);
                g.DrawString("(подпись)", f7, b, 160, Y);
                g.DrawString("(расшифровка подписи)", f7, b, 210, Y);
                Y += 6;
                g.DrawLine(p, 25, Y, 280, Y);
            }
        }

        /// <summary>
        /// Returns false when the printer settings are invalid or showing the window throws, and
        /// true once the modal preview closes; the preview renders through doc, so BeginPrint and
        /// PrintPage run inside ShowDialog.
        /// </summary>
        public bool Preview(ClassDoc objDoc, List<ClassRec> objRecs)
        {
            Act = objDoc;
            Recs = objRecs;
            try
            {
                if (doc.PrinterSettings.IsValid)
                {
                    dlg.ShowDialog();
                }
                else
                {
                    return false;
                }
            }
            catch
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Attaching doc to the print dialog puts the chosen printer into doc.PrinterSettings,
        /// which is checked before printing. A cancelled dialog returns true without printing, the
        /// same as a finished print; false comes only from invalid settings or an exception.
        /// </summary>
        public bool Print(ClassDoc objDoc, List<ClassRec> objRecs)
        {
            Act = objDoc;
            Recs = objRecs;
            PrintDialog pd = new PrintDialog();
            pd.Document = doc;

            if (pd.ShowDialog() != DialogResult.OK) return true;

            try
            {
                if (doc.PrinterSettings.IsValid)
                {
                    doc.Print();
                }
                else
                {
                    return false;
                }
            }
            catch
            {
                return false;
            }
            return true;
        }

        #endregion Methods
    }
}
