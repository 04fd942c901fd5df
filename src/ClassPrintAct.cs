namespace Comp
{
    using System.Collections.Generic;
    using System.Drawing;
    using System.Drawing.Printing;
    using System.Windows.Forms;

    /// <summary>
    /// Prints a landscape defect-and-repair act with a header block on page 1, a column header on
    /// every page, and one 10 mm row per record; signatures follow only after the last row.
    /// </summary>
    public class ClassPrintAct : ClassPrint
    {
        #region Fields (5)

        private PrintDocument doc;
        private PrintPreviewDialog dlg;
        private ClassConfig Config;
        private ClassDoc Act;
        private List<ClassRec> Recs;

        #endregion Fields

        #region Constructors (1)

        /// <summary>
        /// Builds one PrintDocument and one preview dialog per instance, so Preview and Print both
        /// reuse the same page handlers and paging state.
        /// </summary>
        public ClassPrintAct(ClassConfig objConfig)
        {
            Config = objConfig;

            doc = new PrintDocument();
            doc.BeginPrint += new PrintEventHandler(doc_BeginPrint);
            doc.PrintPage += new PrintPageEventHandler(doc_PrintPage);
            // PaperSize takes hundredths of an inch, so 826 x 1169 is A4; with Landscape set, the
            // drawable width is about 297 mm.
            doc.DefaultPageSettings.PaperSize = new PaperSize("PaperA4", 826, 1169);
            doc.DefaultPageSettings.Landscape = true;
            doc.DocumentName = "Акт";
            dlg = new PrintPreviewDialog();
            dlg.Width = 950;
            dlg.Height = 670;
            dlg.UseAntiAlias = true;
            // At zoom 0.8 a landscape A4 page fits roughly within the 950 x 670 dialog.
            dlg.PrintPreviewControl.Zoom = 0.8;
            dlg.Document = doc;
        }

        #endregion Constructors

        #region Methods (4)

        // Private Methods (2) 

        private void doc_BeginPrint(object sender, PrintEventArgs e)
        {
            // Page and Index persist between PrintPage calls, so they must be reset here;
            // otherwise a second preview or print would resume from the previous run's last row.
            Page = 0;
            Index = 0;
        }

        private void doc_PrintPage(object sender, PrintPageEventArgs e)
        {
            Graphics f = e.Graphics;
            // All coordinates below are in millimetres from the page origin.
            Millimeters(sender, f);

            // Page is incremented before drawing, so the first page is 1 and the header block
            // draws only there.
            Page += 1;

            // m is the running vertical position in mm, and q is the height of the current text
            // box.
            int m = 5;
            int q = 5;
            if (Page == 1)
            {
                f.DrawLine(p, 170, m, 250, m);
                f.DrawLine(p, 170, m + 5, 250, m + 5);
                f.DrawLine(p, 170, m + 10, 195, m + 10);
                f.DrawLine(p, 170, m, 170, m + 10);
                f.DrawLine(p, 195, m, 195, m + 10);
                f.DrawLine(p, 225, m, 225, m + 5);
                f.DrawLine(p, 250, m, 250, m + 5);
                f.DrawString("№ документа", f9, b, new RectangleF(170, m, 25, q), sfcc);
                f.DrawString("Дата запроса", f9b, b, new RectangleF(195, m, 30, q), sfcc);
                f.DrawString(Act.Data.ToShortDateString(), f9b, b, new RectangleF(225, m, 25, q), sfcc);

                m += 6;
                f.DrawString("АКТ", f10b, b, 140, m);

                m += 8;
                f.DrawString("о выявленных дефектах (поломки) оборудования", f10b, b, 70, m);

                m += 10;
                f.DrawString("Подразделение-заказчик МЦ:", f9, b, 25, m);
                f.DrawString("СТМ", f9b, b, 90, m);
                f.DrawLine(p, 90, m + 4, 120, m + 4);
                f.DrawString("Склад отправитель:", f9, b, 130, m);
                f.DrawString("ОГМ", f9b, b, 190, m);
                f.DrawLine(p, 190, m + 4, 250, m + 4);

                m += 10;
                f.DrawString("При осмотре основного средства:  линия", f9, b, 25, m);
                f.DrawString(Act.VehicleParentName, f9b, b, new RectangleF(90, m, 70, q), sfc);
                f.DrawString("вид оборудования", f9, b, 170, m);
                f.DrawString(Act.Vehicle.Name, f9b, b, new RectangleF(205, m, 45, q), sfc);

                m += 10;
                f.DrawString(Act.Person.Position, f9b, b, new RectangleF(25, m, 85, q), sfc);
                f.DrawString(Act.Person.FIO, f9b, b, new RectangleF(110, m, 180, q), sfl);
                m += 4;
                f.DrawString("должность инициатора ремонта", f8, b, 25, m);
                f.DrawString("ФИО инициатора ремонта", f8, b, 110, m);

                m += 7;
                f.DrawString("выявил следующие недостатки / дефекты", f8, b, 25, m);
                f.DrawLine(p, 25, m + 5, 250, m + 5);

                m += 10;
                f.DrawString("Для их устранения были запрошены, получены на складе и фактически израсходованы следующие запчасти и расходные материалы:", f9, b, 25, m);
            }

            // The two-tier column header is repeated on every page. Its top starts 8 mm below the
            // header block on page 1, or at 13 mm on later pages.
            m += 8;
            q = 15;
            f.DrawLine(p, 25, m, 280, m);
            f.DrawLine(p, 200, m + 5, 280, m + 5);

            f.DrawLine(p, 25, m + q, 280, m + q);
            f.DrawLine(p, 25, m, 25, m + q);
            f.DrawLine(p, 110, m, 110, m + q);
            f.DrawLine(p, 120, m, 120, m + q);
            f.DrawLine(p, 170, m, 170, m + q);
            f.DrawLine(p, 200, m, 200, m + q);
            f.DrawLine(p, 220, m + 5, 220, m + q);
            f.DrawLine(p, 240, m + 5, 240, m + q);
            f.DrawLine(p, 260, m + 5, 260, m + q);
            f.DrawLine(p, 280, m, 280, m + q);

            f.DrawString("Наименование запчастей", f8b, b, new RectangleF(25, m, 85, q), sfcw);
            f.DrawString("Ед. измерения", f8b, b, new RectangleF(110, m, 10, q), sfcw);
            f.DrawString("Обнаруженные дефекты", f8b, b, new RectangleF(120, m, 50, q), sfcw);
            f.DrawString("Меры для их устранения", f8b, b, new RectangleF(170, m, 30, q), sfcw);
            f.DrawString("количество ТМЦ", f8b, b, new RectangleF(200, m, 80, 5), sfcw);
            f.DrawString("запрошено на складе", f8b, b, new RectangleF(200, m + 5, 20, 10), sfcw);
            f.DrawString("фактически получено", f8b, b, new RectangleF(220, m + 5, 20, 10), sfcw);
            f.DrawString("израсходовано на ремонт", f8b, b, new RectangleF(240, m + 5, 20, 10), sfcw);
            f.DrawString("возвращено на склад", f8b, b, new RectangleF(260, m + 5, 20, 10), sfcw);

            m += 15;
            q = 10;
            // Rows resume at Index, which is the first record not yet printed on an earlier page.
            for (int i = Index; i < Recs.Count; i++)
            {
                f.DrawLine(p, 25, m + q, 280, m + q);
                f.DrawLine(p, 25, m, 25, m + q);
                f.DrawLine(p, 110, m, 110, m + q);
                f.DrawLine(p, 120, m, 120, m + q);
                f.DrawLine(p, 170, m, 170, m + q);
                f.DrawLine(p, 200, m, 200, m + q);
                f.DrawLine(p, 220, m, 220, m + q);
                f.DrawLine(p, 240, m, 240, m + q);
                f.DrawLine(p, 260, m, 260, m + q);
                f.DrawLine(p, 280, m, 280, m + q);

                string s = Recs[i].Comp.Name;
                // When ActPartNum is set, the part number follows the name in the same 83 mm cell,
                // so long names may wrap within the 10 mm row.
                if (Config.ActPartNum)
                {
                    s += " " + Recs[i].Comp.PartNumber;
                }

                f.DrawString(s, f9b, b, new RectangleF(27, m, 83, q), sflw);
                f.DrawString(Recs[i].Comp.sUnit, f9b, b, new RectangleF(110, m, 10, q), sfcw);
                f.DrawString(Recs[i].Defect.Name, f9b, b, new RectangleF(120, m, 50, q), sfcw);
                f.DrawString(Recs[i].ActionName, f9b, b, new RectangleF(170, m, 30, q), sfcw);
                // Only the "requested" quantity column (200–220 mm) is filled; the other quantity
                // columns stay blank.
                f.DrawString(Recs[i].Num.ToString(), f9b, b, new RectangleF(200, m, 20, q), sfcw);

                m += 10;
                // The page break fires once a row ends at or beyond 180 mm. The next page restarts
                // after record i, so no row is printed twice. If the last record triggers the
                // break, a following page still prints with only the header and the signature
                // block.
                if (m >= 180)
                {
                    Index = i + 1;
                    e.HasMorePages = true;
                    break;
                }
            }

            // The signature block is drawn only on the page where the list finished, which takes
            // about 45 mm below the last row. The 180 mm limit leaves room for it on a 210 mm
            // landscape height.
            if (!e.HasMorePages)
            {
                m += 6;
                f.DrawString("Вышеназванные материальные ценности", f8, b, 25, m);

                m += 8;
                f.DrawString("Получил", f8, b, 25, m);
                f.DrawString("Передал со склада", f8, b, 200, m);
                m += 3;
                f.DrawLine(p, 50, m, 120, m);
                f.DrawLine(p, 140, m, 190, m);
                f.DrawLine(p, 230, m, 280, m);
                f.DrawString("(подпись)", f7, b, 80, m);
                f.DrawString("(расшифровка подписи)", f7, b, 150, m);
                f.DrawString("(подпись)", f7, b, 230, m);
                f.DrawString("(расшифровка подписи)", f7, b, 250, m);
                m += 8;
                f.DrawString("Факт расхода на ремонт утвердил", f8, b, 25, m);
                m += 4;
                f.DrawString("руководитель подразделения", f8, b, 25, m);
                m += 1;
                f.DrawLine(p, 140, m, 190, m);
                f.DrawLine(p, 200, m, 250, m);
                f.DrawString("(подпись)", f7, b, 160, m);
                f.DrawString("(расшифровка подписи)", f7, b, 210, m);
                m += 6;
                f.DrawLine(p, 25, m, 280, m);
            }
        }

        /// <summary>
        /// Returns false when the printer settings are invalid or the preview throws, and true
        /// otherwise. The document and record list must be non-null, because the page handler
        /// dereferences them.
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
        /// When the user cancels the print dialog, the method returns true, so a false result means
        /// only an invalid printer or a failure during printing.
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
