using System.Windows.Forms;

namespace Comp
{
    /// <summary>
    /// Обработка горячих клавиш
    /// </summary>
    public static class ClassKeyPressed
    {
        private static ClassConfig config;
        private static Form _Form;
        /// <summary>
        /// Получение конфигурации, формы и нажатой комбинации
        /// </summary>
        public static void ControlForm(ClassConfig objConfig, Form frm)
        {
            config = objConfig;
            _Form = frm;
            // KeyPreview lets the form see keys before the focused control does.
            frm.KeyPreview = true;

            // Each call adds one more handler, so a form should be registered once.
            frm.KeyDown += new KeyEventHandler(frm_KeyDown);
        }
        /// <summary>
        /// Обработка нажатия горячей клавиши
        /// </summary>
        private static void frm_KeyDown(object sender, KeyEventArgs e)
        {
            // _Form is reset from the form raising the event, so the last key press decides which
            // form it points to.
            _Form = (Form)sender;
            // The key goes down as an argument: a dialog opened by a button below takes keys of
            // its own, and they must not reach this form's buttons when it closes.
            FindControls(((Form)sender).Controls, e.KeyData);
        }

        /// <summary>
        /// Поиск выполняемых функций
        /// </summary>
        private static void FindControls(Control.ControlCollection Controls, Keys key)
        {
            ToolStripItem btnView = null;
            ToolStripItem btnAdd = null;
            ToolStripItem btnFind = null;
            ToolStripItem btnSelect = null;
            // The search goes into nested containers. The checks below run at every level, using
            // the buttons found at that level and deeper.
            foreach (Control ctrl in Controls)
            {
                if (ctrl is ToolStrip)
                {
                    ToolStrip tsBar = ctrl as ToolStrip;
                    if (tsBar != null)
                    {
                        for (int i = 0; i < tsBar.Items.Count; i++)
                        {
                            ToolStripItem objBtn = (ToolStripItem)(tsBar.Items[i] as ToolStripButton) ?? tsBar.Items[i] as ToolStripDropDownButton;
                            if (objBtn != null)
                            {
                                // Buttons are matched by their exact item name. Renaming a button
                                // in the designer breaks its hotkey.
                                if (tsBar.Items[i].Name == "toolView") btnView = objBtn;
                                if (tsBar.Items[i].Name == "toolAdd") btnAdd = objBtn;
                                if (tsBar.Items[i].Name == "toolFind") btnFind = objBtn;
                                if (tsBar.Items[i].Name == "toolSelect") btnSelect = objBtn;
                            }//if
                        }//for
                    }//if
                }//if

                //Рекурсия
                if (ctrl.HasChildren) FindControls(ctrl.Controls, key);
            }//foreach

            // A button is clicked only when it was found and is Enabled.
            if (ClassFuncKeys.CheckKey(config.FKeys, key) == enumFunction.eFuncMenuView)
                if (btnView != null)
                    if (btnView.Enabled) btnView.PerformClick();
            if (ClassFuncKeys.CheckKey(config.FKeys, key) == enumFunction.eFuncMenuAdd)
                if (btnAdd != null)
                    // A drop-down button, as the catalogue's Add, runs its first item.
                    if (btnAdd.Enabled) ((btnAdd as ToolStripDropDownItem)?.DropDownItems[0] ?? btnAdd).PerformClick();
            if (ClassFuncKeys.CheckKey(config.FKeys, key) == enumFunction.eFuncMenuFind)
                if (btnFind != null)
                    if (btnFind.Enabled) btnFind.PerformClick();
            if (ClassFuncKeys.CheckKey(config.FKeys, key) == enumFunction.eFuncMenuSelect)
                if (btnSelect != null)
                    if (btnSelect.Enabled) btnSelect.PerformClick();
            // Closing needs no button; it runs once, at the form's own level, after the nested
            // containers have been searched.
            if (ClassFuncKeys.CheckKey(config.FKeys, key) == enumFunction.eFuncMenuClose && Controls.Owner == _Form)
            {
                _Form.Close();
                return;
            }
        }//-----------------------------------
    }//Конец класса
}
