using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Comp
{
    /// <summary>
    /// Parts usage: the write-offs of a period summed per part and repair object, for one part
    /// or all parts; previewed, printed or exported to Excel.
    /// </summary>
    public class FormPrim : FormPeriod
    {
        private RadioButton rbAll;
        private RadioButton rbComp;

        public FormPrim(ClassDB db, ClassConfig config)
            : base(db, config, "Применение запчастей")
        {
            toolExport.Visible = true;
        }

        /// <summary>
        /// All parts need no pick; one part needs a part chosen in the picker.
        /// </summary>
        protected override void Selection_Changed(object sender, EventArgs e)
        {
            btnSelect.Enabled = rbComp.Checked;
            toolView.Enabled = toolPrint.Enabled = toolExport.Enabled = rbAll.Checked || objComp != null;
        }

        /// <summary>
        /// Sums of the period per part and repair object; ID 0 loads all parts.
        /// </summary>
        private List<ClassRecPrim> LoadRecs()
        {
            List<ClassRecPrim> Recs = new List<ClassRecPrim>();
            DB.RecsLoadByCompVeh(dtBegin.Value, dtEnd.Value, rbComp.Checked ? objComp.ID : 0, Recs);
            // The full name of a repair object (FullNameVehicle) is "parent / name".
            foreach (ClassRecPrim r in Recs) r.Vehicle.ParentName = DB.VehicleLoadName(r.Vehicle.Parent);
            return Recs;
        }

        protected override bool Report(bool print)
        {
            ClassPrintPr Pr = new ClassPrintPr(Config);
            return print ? Pr.Print(LoadRecs()) : Pr.Preview(LoadRecs());
        }

        protected override void Export()
        {
            List<ClassRecPrim> Recs = LoadRecs();
            SaveXls("Применение.xls", file => new ClassExcel().ExportPrim(file, Recs));
        }

        protected override GroupBox InitializeGroup()
        {
            this.rbAll = new RadioButton();
            this.rbComp = new RadioButton();
            // 
            // rbAll
            // 
            this.rbAll.AutoSize = true;
            this.rbAll.Checked = true;
            this.rbAll.Location = new Point(20, 19);
            this.rbAll.Name = "rbAll";
            this.rbAll.TabIndex = 0;
            this.rbAll.TabStop = true;
            this.rbAll.Text = "Все запчасти";
            this.rbAll.CheckedChanged += new EventHandler(this.Selection_Changed);
            // 
            // rbComp
            // 
            this.rbComp.AutoSize = true;
            this.rbComp.Location = new Point(20, 42);
            this.rbComp.Name = "rbComp";
            this.rbComp.TabIndex = 1;
            this.rbComp.Text = "Запчасть";
            this.rbComp.CheckedChanged += new EventHandler(this.Selection_Changed);
            // 
            // txtObject, btnSelect
            // 
            InitializePart(65, 2);
            this.btnSelect.Enabled = false;
            // 
            // groupBox2
            // 
            return Group("Запчасти", 96, this.rbAll, this.rbComp, this.txtObject, this.btnSelect);
        }
    }
}
