namespace Comp
{
    partial class FormStock
    {
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Освободить все используемые ресурсы.
        /// </summary>
        /// <param name="disposing">истинно, если управляемый ресурс должен быть удален; иначе ложно.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Код, автоматически созданный конструктором форм Windows

        /// <summary>
        /// Обязательный метод для поддержки конструктора - не изменяйте
        /// содержимое данного метода при помощи редактора кода.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormStock));
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolMove = new System.Windows.Forms.ToolStripDropDownButton();
            this.toolMoveAll = new System.Windows.Forms.ToolStripMenuItem();
            this.toolMoveAny = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolFind = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolPhoto = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.toolSelect = new System.Windows.Forms.ToolStripButton();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.statusInfo = new System.Windows.Forms.ToolStripStatusLabel();
            this.statusCount = new System.Windows.Forms.ToolStripStatusLabel();
            this.statusInfo2 = new System.Windows.Forms.ToolStripStatusLabel();
            this.statusCount2 = new System.Windows.Forms.ToolStripStatusLabel();
            this.statusInfo3 = new System.Windows.Forms.ToolStripStatusLabel();
            this.statusCount3 = new System.Windows.Forms.ToolStripStatusLabel();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.tabControl2 = new System.Windows.Forms.TabControl();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.treeS = new System.Windows.Forms.TreeView();
            this.contextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.contextPlus = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMinus = new System.Windows.Forms.ToolStripMenuItem();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.treeG = new System.Windows.Forms.TreeView();
            this.tabParam = new System.Windows.Forms.TabPage();
            this.btnManufact = new System.Windows.Forms.Button();
            this.cbManufact = new System.Windows.Forms.CheckBox();
            this.txtManufact = new System.Windows.Forms.TextBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.cbGroupSub = new System.Windows.Forms.CheckBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.cbStoreSub = new System.Windows.Forms.CheckBox();
            this.txtGroup = new System.Windows.Forms.TextBox();
            this.txtStore = new System.Windows.Forms.TextBox();
            this.cbGroup = new System.Windows.Forms.CheckBox();
            this.txtNumber = new System.Windows.Forms.TextBox();
            this.cbNumber = new System.Windows.Forms.CheckBox();
            this.btnFilter = new System.Windows.Forms.Button();
            this.txtName = new System.Windows.Forms.TextBox();
            this.cbName = new System.Windows.Forms.CheckBox();
            this.cbStore = new System.Windows.Forms.CheckBox();
            this.grid = new System.Windows.Forms.DataGridView();
            this.toolStrip1.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.tabControl2.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.contextMenu.SuspendLayout();
            this.tabPage3.SuspendLayout();
            this.tabParam.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grid)).BeginInit();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.ImageScalingSize = new System.Drawing.Size(32, 32);
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolMove,
            this.toolStripSeparator1,
            this.toolFind,
            this.toolStripSeparator2,
            this.toolPhoto,
            this.toolStripSeparator3,
            this.toolSelect});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(784, 39);
            this.toolStrip1.TabIndex = 3;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // toolMove
            // 
            this.toolMove.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolMove.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolMoveAll,
            this.toolMoveAny});
            this.toolMove.Image = ((System.Drawing.Image)(resources.GetObject("toolMove.Image")));
            this.toolMove.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolMove.Name = "toolMove";
            this.toolMove.Size = new System.Drawing.Size(45, 36);
            this.toolMove.Text = "Переместить запчасть";
            // 
            // toolMoveAll
            // 
            this.toolMoveAll.Name = "toolMoveAll";
            this.toolMoveAll.Size = new System.Drawing.Size(294, 22);
            this.toolMoveAll.Text = "Переместить все доступное количество";
            this.toolMoveAll.Click += new System.EventHandler(this.toolMoveAll_Click);
            // 
            // toolMoveAny
            // 
            this.toolMoveAny.Name = "toolMoveAny";
            this.toolMoveAny.Size = new System.Drawing.Size(294, 22);
            this.toolMoveAny.Text = "Переместить с указанием количества...";
            this.toolMoveAny.Click += new System.EventHandler(this.toolMoveAny_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 39);
            // 
            // toolFind
            // 
            this.toolFind.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolFind.Image = ((System.Drawing.Image)(resources.GetObject("toolFind.Image")));
            this.toolFind.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolFind.Name = "toolFind";
            this.toolFind.Size = new System.Drawing.Size(36, 36);
            this.toolFind.Text = "Поиск...";
            this.toolFind.Click += new System.EventHandler(this.toolFind_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 39);
            // 
            // toolPhoto
            // 
            this.toolPhoto.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolPhoto.Image = ((System.Drawing.Image)(resources.GetObject("toolPhoto.Image")));
            this.toolPhoto.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolPhoto.Name = "toolPhoto";
            this.toolPhoto.Size = new System.Drawing.Size(36, 36);
            this.toolPhoto.Text = "Фото...";
            this.toolPhoto.Click += new System.EventHandler(this.toolPhoto_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 39);
            // 
            // toolSelect
            // 
            this.toolSelect.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolSelect.Image = ((System.Drawing.Image)(resources.GetObject("toolSelect.Image")));
            this.toolSelect.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolSelect.Name = "toolSelect";
            this.toolSelect.Size = new System.Drawing.Size(36, 36);
            this.toolSelect.Text = "Выбрать запчасть";
            this.toolSelect.Click += new System.EventHandler(this.toolSelect_Click);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "b");
            this.imageList1.Images.SetKeyName(1, "m");
            this.imageList1.Images.SetKeyName(2, "p");
            this.imageList1.Images.SetKeyName(3, "s");
            this.imageList1.Images.SetKeyName(4, "z");
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.statusInfo,
            this.statusCount,
            this.statusInfo2,
            this.statusCount2,
            this.statusInfo3,
            this.statusCount3});
            this.statusStrip1.Location = new System.Drawing.Point(0, 398);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(784, 24);
            this.statusStrip1.TabIndex = 10;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // statusInfo
            // 
            this.statusInfo.Name = "statusInfo";
            this.statusInfo.Size = new System.Drawing.Size(128, 19);
            this.statusInfo.Text = "Итого наименований:";
            // 
            // statusCount
            // 
            this.statusCount.Name = "statusCount";
            this.statusCount.Size = new System.Drawing.Size(13, 19);
            this.statusCount.Text = "0";
            // 
            // statusInfo2
            // 
            this.statusInfo2.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Left;
            this.statusInfo2.Name = "statusInfo2";
            this.statusInfo2.Size = new System.Drawing.Size(78, 19);
            this.statusInfo2.Text = "Итого штук:";
            // 
            // statusCount2
            // 
            this.statusCount2.Name = "statusCount2";
            this.statusCount2.Size = new System.Drawing.Size(13, 19);
            this.statusCount2.Text = "0";
            // 
            // statusInfo3
            // 
            this.statusInfo3.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Left;
            this.statusInfo3.Name = "statusInfo3";
            this.statusInfo3.Size = new System.Drawing.Size(102, 19);
            this.statusInfo3.Text = "Итого на сумму:";
            // 
            // statusCount3
            // 
            this.statusCount3.Name = "statusCount3";
            this.statusCount3.Size = new System.Drawing.Size(13, 19);
            this.statusCount3.Text = "0";
            // 
            // splitContainer1
            // 
            this.splitContainer1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer1.Location = new System.Drawing.Point(0, 39);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.tabControl2);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.grid);
            this.splitContainer1.Size = new System.Drawing.Size(784, 359);
            this.splitContainer1.SplitterDistance = 250;
            this.splitContainer1.SplitterWidth = 2;
            this.splitContainer1.TabIndex = 11;
            // 
            // tabControl2
            // 
            this.tabControl2.Controls.Add(this.tabPage2);
            this.tabControl2.Controls.Add(this.tabPage3);
            this.tabControl2.Controls.Add(this.tabParam);
            this.tabControl2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl2.Location = new System.Drawing.Point(0, 0);
            this.tabControl2.Name = "tabControl2";
            this.tabControl2.SelectedIndex = 0;
            this.tabControl2.Size = new System.Drawing.Size(246, 355);
            this.tabControl2.TabIndex = 1;
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.treeS);
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(238, 329);
            this.tabPage2.TabIndex = 0;
            this.tabPage2.Text = "Склад";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // treeS
            // 
            this.treeS.ContextMenuStrip = this.contextMenu;
            this.treeS.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeS.HideSelection = false;
            this.treeS.ImageIndex = 0;
            this.treeS.ImageList = this.imageList1;
            this.treeS.ItemHeight = 18;
            this.treeS.Location = new System.Drawing.Point(3, 3);
            this.treeS.Name = "treeS";
            this.treeS.SelectedImageIndex = 0;
            this.treeS.Size = new System.Drawing.Size(232, 323);
            this.treeS.TabIndex = 4;
            this.treeS.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeS_AfterSelect);
            // 
            // contextMenu
            // 
            this.contextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.contextPlus,
            this.contextMinus});
            this.contextMenu.Name = "contextMenu";
            this.contextMenu.ShowImageMargin = false;
            this.contextMenu.Size = new System.Drawing.Size(132, 48);
            // 
            // contextPlus
            // 
            this.contextPlus.Name = "contextPlus";
            this.contextPlus.Size = new System.Drawing.Size(131, 22);
            this.contextPlus.Text = "Развернуть все";
            this.contextPlus.Click += new System.EventHandler(this.contextPlus_Click);
            // 
            // contextMinus
            // 
            this.contextMinus.Name = "contextMinus";
            this.contextMinus.Size = new System.Drawing.Size(131, 22);
            this.contextMinus.Text = "Свернуть все";
            this.contextMinus.Click += new System.EventHandler(this.contextMinus_Click);
            // 
            // tabPage3
            // 
            this.tabPage3.Controls.Add(this.treeG);
            this.tabPage3.Location = new System.Drawing.Point(4, 22);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage3.Size = new System.Drawing.Size(238, 329);
            this.tabPage3.TabIndex = 1;
            this.tabPage3.Text = "Каталог";
            this.tabPage3.UseVisualStyleBackColor = true;
            // 
            // treeG
            // 
            this.treeG.ContextMenuStrip = this.contextMenu;
            this.treeG.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeG.HideSelection = false;
            this.treeG.ImageIndex = 0;
            this.treeG.ImageList = this.imageList1;
            this.treeG.ItemHeight = 18;
            this.treeG.Location = new System.Drawing.Point(3, 3);
            this.treeG.Name = "treeG";
            this.treeG.SelectedImageIndex = 0;
            this.treeG.Size = new System.Drawing.Size(232, 323);
            this.treeG.TabIndex = 5;
            this.treeG.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeG_AfterSelect);
            // 
            // tabParam
            // 
            this.tabParam.Controls.Add(this.btnManufact);
            this.tabParam.Controls.Add(this.cbManufact);
            this.tabParam.Controls.Add(this.txtManufact);
            this.tabParam.Controls.Add(this.groupBox2);
            this.tabParam.Controls.Add(this.cbGroupSub);
            this.tabParam.Controls.Add(this.groupBox1);
            this.tabParam.Controls.Add(this.cbStoreSub);
            this.tabParam.Controls.Add(this.txtGroup);
            this.tabParam.Controls.Add(this.txtStore);
            this.tabParam.Controls.Add(this.cbGroup);
            this.tabParam.Controls.Add(this.txtNumber);
            this.tabParam.Controls.Add(this.cbNumber);
            this.tabParam.Controls.Add(this.btnFilter);
            this.tabParam.Controls.Add(this.txtName);
            this.tabParam.Controls.Add(this.cbName);
            this.tabParam.Controls.Add(this.cbStore);
            this.tabParam.Location = new System.Drawing.Point(4, 22);
            this.tabParam.Name = "tabParam";
            this.tabParam.Size = new System.Drawing.Size(238, 329);
            this.tabParam.TabIndex = 2;
            this.tabParam.Text = "Параметры";
            this.tabParam.UseVisualStyleBackColor = true;
            this.tabParam.Enter += new System.EventHandler(this.tabParam_Enter);
            // 
            // btnManufact
            // 
            this.btnManufact.Image = ((System.Drawing.Image)(resources.GetObject("btnManufact.Image")));
            this.btnManufact.Location = new System.Drawing.Point(189, 255);
            this.btnManufact.Name = "btnManufact";
            this.btnManufact.Size = new System.Drawing.Size(32, 23);
            this.btnManufact.TabIndex = 41;
            this.btnManufact.Text = "...";
            this.btnManufact.UseVisualStyleBackColor = true;
            this.btnManufact.Click += new System.EventHandler(this.btnManufact_Click);
            // 
            // cbManufact
            // 
            this.cbManufact.AutoSize = true;
            this.cbManufact.Location = new System.Drawing.Point(15, 240);
            this.cbManufact.Name = "cbManufact";
            this.cbManufact.Size = new System.Drawing.Size(108, 17);
            this.cbManufact.TabIndex = 40;
            this.cbManufact.Text = "Производитель:";
            this.cbManufact.UseVisualStyleBackColor = true;
            this.cbManufact.CheckedChanged += new System.EventHandler(this.cbManufact_CheckedChanged);
            // 
            // txtManufact
            // 
            this.txtManufact.Location = new System.Drawing.Point(15, 257);
            this.txtManufact.Name = "txtManufact";
            this.txtManufact.ReadOnly = true;
            this.txtManufact.Size = new System.Drawing.Size(172, 20);
            this.txtManufact.TabIndex = 39;
            this.txtManufact.Text = "<Все производители>";
            // 
            // groupBox2
            // 
            this.groupBox2.Location = new System.Drawing.Point(13, 138);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(208, 10);
            this.groupBox2.TabIndex = 38;
            this.groupBox2.TabStop = false;
            // 
            // cbGroupSub
            // 
            this.cbGroupSub.AutoSize = true;
            this.cbGroupSub.Checked = true;
            this.cbGroupSub.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbGroupSub.Location = new System.Drawing.Point(15, 123);
            this.cbGroupSub.Name = "cbGroupSub";
            this.cbGroupSub.Size = new System.Drawing.Size(186, 17);
            this.cbGroupSub.TabIndex = 37;
            this.cbGroupSub.Text = "Включая вложенные категории";
            this.cbGroupSub.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            this.groupBox1.Location = new System.Drawing.Point(13, 67);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(208, 10);
            this.groupBox1.TabIndex = 36;
            this.groupBox1.TabStop = false;
            // 
            // cbStoreSub
            // 
            this.cbStoreSub.AutoSize = true;
            this.cbStoreSub.Location = new System.Drawing.Point(15, 51);
            this.cbStoreSub.Name = "cbStoreSub";
            this.cbStoreSub.Size = new System.Drawing.Size(170, 17);
            this.cbStoreSub.TabIndex = 35;
            this.cbStoreSub.Text = "Включая вложенные секции";
            this.cbStoreSub.UseVisualStyleBackColor = true;
            // 
            // txtGroup
            // 
            this.txtGroup.Location = new System.Drawing.Point(15, 100);
            this.txtGroup.Name = "txtGroup";
            this.txtGroup.ReadOnly = true;
            this.txtGroup.Size = new System.Drawing.Size(206, 20);
            this.txtGroup.TabIndex = 34;
            // 
            // txtStore
            // 
            this.txtStore.Location = new System.Drawing.Point(15, 28);
            this.txtStore.Name = "txtStore";
            this.txtStore.ReadOnly = true;
            this.txtStore.Size = new System.Drawing.Size(206, 20);
            this.txtStore.TabIndex = 33;
            // 
            // cbGroup
            // 
            this.cbGroup.AutoSize = true;
            this.cbGroup.Location = new System.Drawing.Point(15, 82);
            this.cbGroup.Name = "cbGroup";
            this.cbGroup.Size = new System.Drawing.Size(137, 17);
            this.cbGroup.TabIndex = 32;
            this.cbGroup.Text = "Категория запчастей:";
            this.cbGroup.UseVisualStyleBackColor = true;
            // 
            // txtNumber
            // 
            this.txtNumber.Location = new System.Drawing.Point(15, 214);
            this.txtNumber.Name = "txtNumber";
            this.txtNumber.Size = new System.Drawing.Size(206, 20);
            this.txtNumber.TabIndex = 31;
            // 
            // cbNumber
            // 
            this.cbNumber.AutoSize = true;
            this.cbNumber.Location = new System.Drawing.Point(15, 197);
            this.cbNumber.Name = "cbNumber";
            this.cbNumber.Size = new System.Drawing.Size(126, 17);
            this.cbNumber.TabIndex = 30;
            this.cbNumber.Text = "Номер по каталогу:";
            this.cbNumber.UseVisualStyleBackColor = true;
            // 
            // btnFilter
            // 
            this.btnFilter.Image = ((System.Drawing.Image)(resources.GetObject("btnFilter.Image")));
            this.btnFilter.Location = new System.Drawing.Point(125, 287);
            this.btnFilter.Name = "btnFilter";
            this.btnFilter.Size = new System.Drawing.Size(96, 28);
            this.btnFilter.TabIndex = 29;
            this.btnFilter.Text = "Применить";
            this.btnFilter.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnFilter.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnFilter.UseVisualStyleBackColor = true;
            this.btnFilter.Click += new System.EventHandler(this.btnFilter_Click);
            // 
            // txtName
            // 
            this.txtName.Location = new System.Drawing.Point(15, 171);
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(206, 20);
            this.txtName.TabIndex = 28;
            // 
            // cbName
            // 
            this.cbName.AutoSize = true;
            this.cbName.Location = new System.Drawing.Point(15, 154);
            this.cbName.Name = "cbName";
            this.cbName.Size = new System.Drawing.Size(207, 17);
            this.cbName.TabIndex = 27;
            this.cbName.Text = "Часть наименования или артикула:";
            this.cbName.UseVisualStyleBackColor = true;
            // 
            // cbStore
            // 
            this.cbStore.AutoSize = true;
            this.cbStore.Checked = true;
            this.cbStore.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbStore.Location = new System.Drawing.Point(15, 10);
            this.cbStore.Name = "cbStore";
            this.cbStore.Size = new System.Drawing.Size(105, 17);
            this.cbStore.TabIndex = 26;
            this.cbStore.Text = "Секция склада:";
            this.cbStore.UseVisualStyleBackColor = true;
            // 
            // grid
            // 
            this.grid.AllowUserToAddRows = false;
            this.grid.AllowUserToDeleteRows = false;
            this.grid.AllowUserToResizeRows = false;
            this.grid.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.grid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.grid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grid.Location = new System.Drawing.Point(0, 0);
            this.grid.MultiSelect = false;
            this.grid.Name = "grid";
            this.grid.ReadOnly = true;
            this.grid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.grid.Size = new System.Drawing.Size(528, 355);
            this.grid.TabIndex = 2;
            this.grid.CurrentCellChanged += new System.EventHandler(this.grid_CurrentCellChanged);
            // 
            // FormStock
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(784, 422);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.toolStrip1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormStock";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Наличие запчастей";
            this.Load += new System.EventHandler(this.FormStock_Load);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormStock_FormClosed);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.tabControl2.ResumeLayout(false);
            this.tabPage2.ResumeLayout(false);
            this.contextMenu.ResumeLayout(false);
            this.tabPage3.ResumeLayout(false);
            this.tabParam.ResumeLayout(false);
            this.tabParam.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grid)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
