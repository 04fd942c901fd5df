using System;
using System.Windows.Forms;

namespace Comp
{
    /// <summary>
    /// Классификатор валют and the choice of the base currency (Info.CurrID). Every new document
    /// copies DB.BaseCurrency, which falls back to the first currency, so the base currency is never
    /// deleted and the list never becomes empty.
    /// </summary>
    public class FormCurrencies : FormList<ClassCurrency>
    {
        private ToolStripButton toolBase;
        private ToolStripLabel labelBase;

        public FormCurrencies(ClassDB objDB, ClassConfig objConfig)
            : base(objDB, "Классификатор валют", objDB.Currencies, objDB.CurrencyAdd, objDB.CurrencyEdit, objDB.CurrencyDel, false,
                  "Name", "Наименование", "Symbol", "Обозначение", "Code", "Код", "Rate", "Курс")
        {
            toolBase = new ToolStripButton("Сделать основной", null, new EventHandler(toolBase_Click), "toolBase");
            labelBase = new ToolStripLabel();
            toolStrip1.Items.AddRange(new ToolStripItem[] { new ToolStripSeparator(), toolBase, labelBase });
            this.ClientSize = new System.Drawing.Size(640, 360);
            ShowBase();
        }

        public override string CantDelete(ClassCurrency obj)
        {
            return obj == DB.BaseCurrency ? "Основная валюта не может быть удалена" : null;
        }

        private void ShowBase()
        {
            labelBase.Text = "Основная валюта: " + DB.BaseCurrency.Name;
        }

        private void toolBase_Click(object sender, EventArgs e)
        {
            if (!DB.InfoEditCurr(Current.ID))
                MessageBox.Show("Сбой при сохранении", "Основная валюта", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            ShowBase();
        }
    }
}
