/*
 * One period form serves three reports. The kind given to the constructor picks the title, the
 * group caption and the visible selector: a provider list, a copy of the repair-object tree, or
 * the base form's part picker. Selection_Changed enables the tool buttons only when that selector
 * holds a usable choice. Report loads the records of the chosen object and period and hands them
 * to the matching print class. Export serves only write-offs and uses the same loader as their
 * report.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Comp
{
    /// <summary>
    /// Period reports on one selected object: the supply nomenclature of a provider
    /// (Nomenclatura), the parts written off to a repair object and its sub-objects (PartsToAuto,
    /// also exported to Excel) and the price dynamics of a part (Dynamic).
    /// </summary>
    public class FormAnalitic : FormPeriod
    {
        /// <summary>
        /// The member order indexes the title and caption arrays in the constructor; for example,
        /// PartsToAuto is 1 and takes the second string of each. A new kind needs an entry in both
        /// arrays.
        /// </summary>
        public enum enumKind { Nomenclatura, PartsToAuto, Dynamic }

        private enumKind Kind;

        private GroupBox groupBox2;
        private ComboBox cbProvider;
        private TreeView tree;

        public FormAnalitic(enumKind kind, ClassDB db, ClassConfig config)
            : base(db, config, new string[] { "Номенклатура поставок", "Списание запчастей", "Динамика цен" }[(int)kind])
        {
            Kind = kind;
            groupBox2.Text = new string[] { "Поставщик", "Объект ремонта", "Запчасть" }[(int)kind];
            cbProvider.Visible = kind == enumKind.Nomenclatura;
            // Only the write-off report has an export, so the export button is hidden for the
            // other kinds, although Selection_Changed also enables it for them.
            tree.Visible = toolExport.Visible = kind == enumKind.PartsToAuto;
            txtObject.Visible = btnSelect.Visible = kind == enumKind.Dynamic;
            if (kind == enumKind.Nomenclatura) cbProvider.DataSource = DB.Providers;
            if (kind == enumKind.PartsToAuto)
            {
                // A TreeNode lives in one TreeView only, so the shared tree is copied.
                ClassTree.CopyNode(DB.Vehicles.Node, tree.Nodes);
                // The root is expanded so the first level of repair objects is visible at once.
                tree.Nodes[0].Expand();
                // The form grows by 150 to give the tree room.
                Height += 150;
            }
        }

        private void FormAnalitic_Load(object sender, EventArgs e)
        {
            // Runs once on load so the buttons match the initial selection before any selection
            // event fires.
            Selection_Changed(null, null);
        }

        /// <summary>
        /// The reports need a provider, a repair object (the root has no Tag) or a part.
        /// </summary>
        protected override void Selection_Changed(object sender, EventArgs e)
        {
            // A tree node's Tag holds its ClassVehicle. The root has no Tag, so selecting the root
            // keeps the buttons off. For Dynamic the part is objComp, set by the part picker.
            bool b = (Kind == enumKind.Nomenclatura && cbProvider.SelectedItem != null)
                || (Kind == enumKind.PartsToAuto && tree.SelectedNode != null && tree.SelectedNode.Tag != null)
                || (Kind == enumKind.Dynamic && objComp != null);
            toolView.Enabled = b;
            toolPrint.Enabled = b;
            toolExport.Enabled = b;
        }

        protected override bool Report(bool print)
        {
            // A fresh list on each call, so the report reflects the period and selection at the
            // moment of the click.
            List<ClassRec> Recs = new List<ClassRec>();
            switch (Kind)
            {
                case enumKind.Nomenclatura:
                    ClassProvider objProvider = (ClassProvider)cbProvider.SelectedItem;
                    DB.RecsLoadByProvider(objProvider.ID, dtBegin.Value, dtEnd.Value, Recs);
                    ClassPrintNo No = new ClassPrintNo(Config);
                    return print ? No.Print(Period, objProvider.Name, Recs) : No.Preview(Period, objProvider.Name, Recs);
                case enumKind.PartsToAuto:
                    ClassFilterRec Filter = LoadSpis(Recs);
                    ClassPrintSpP SpP = new ClassPrintSpP(Config);
                    return print ? SpP.Print(Filter, Recs) : SpP.Preview(Filter, Recs);
                default: // Dynamic
                    ClassFilterRec f = new ClassFilterRec { CompID = objComp.ID, IsPeriod = true, DTBegin = dtBegin.Value, DTEnd = dtEnd.Value };
                    DB.RecsLoadByComponent(f, Recs);
                    ClassPrintDy Dy = new ClassPrintDy(Config);
                    return print ? Dy.Print(Period, objComp.Name, Recs) : Dy.Preview(Period, objComp.Name, Recs);
            }
        }

        /// <summary>
        /// Write-offs of the period to the selected repair object and its sub-objects.
        /// </summary>
        private ClassFilterRec LoadSpis(List<ClassRec> Recs)
        {
            // The cast depends on Selection_Changed enabling the buttons only for a node that has
            // a Tag.
            ClassVehicle v = (ClassVehicle)tree.SelectedNode.Tag;
            DB.RecsLoadByVehicle(dtBegin.Value, dtEnd.Value, v.ID, Recs);
            // The returned filter only describes the selection, with its name and period, for the
            // print and export classes; the records are already in Recs.
            return new ClassFilterRec { Criteria = v.Name, DTBegin = dtBegin.Value, DTEnd = dtEnd.Value, IsPeriod = true };
        }

        protected override void Export()
        {
            List<ClassRec> Recs = new List<ClassRec>();
            ClassFilterRec Filter = LoadSpis(Recs);
            // The records are loaded before the file is asked for; the lambda writes them once
            // SaveXls has a file name.
            SaveXls("Списание.xls", file => new ClassExcel().ExportSpis(file, Filter, Recs));
        }

        protected override GroupBox InitializeGroup()
        {
            this.cbProvider = new ComboBox();
            this.tree = new TreeView();
            // 
            // cbProvider
            // 
            this.cbProvider.DisplayMember = "Name";
            this.cbProvider.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbProvider.Location = new Point(10, 20);
            this.cbProvider.Name = "cbProvider";
            this.cbProvider.Size = new Size(217, 21);
            this.cbProvider.TabIndex = 0;
            this.cbProvider.SelectedIndexChanged += new EventHandler(this.Selection_Changed);
            // 
            // tree
            // 
            this.tree.Dock = DockStyle.Fill;
            this.tree.HideSelection = false;
            this.tree.Name = "tree";
            this.tree.TabIndex = 0;
            this.tree.AfterSelect += new TreeViewEventHandler(this.Selection_Changed);
            // 
            // txtObject, btnSelect
            // 
            InitializePart(20, 0);
            // 
            // groupBox2 (its text is the kind's)
            // 
            this.groupBox2 = Group(null, 52, this.cbProvider, this.tree, this.txtObject, this.btnSelect);
            // Anchored on all sides, so the group and the tree docked inside it grow with the
            // form.
            this.groupBox2.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.Load += new EventHandler(this.FormAnalitic_Load);
            return this.groupBox2;
        }
    }
}
