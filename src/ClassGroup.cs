/*
 * Describes one component category, with System.ComponentModel attributes that control how a
 * property editor such as PropertyGrid shows it. ID is shown read-only, Parent is hidden, and Name
 * and Description are editable under the same "Общие" heading.
 */
using System.ComponentModel;

namespace Comp
{
    /// <summary>
    /// Класс категории
    /// </summary>
    public class ClassGroup
    {
        private int _ID;
        /// <summary>
        /// Идентификатор
        /// </summary>
        [ReadOnly(true)]
        [DisplayName("Идентификатор")]
        [Description("Идентификатор категории")]
        [Category("Общие")]
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        /// <summary>
        /// Parent links categories into a tree by ID. Browsable(false) keeps it out of property
        /// editors, so it changes only through code.
        /// </summary>
        private int _Parent;
        /// <summary>
        /// Идентификатор родительской категории
        /// </summary>
        [Browsable(false)]
        public int Parent
        {
            get { return _Parent; }
            set { _Parent = value; }
        }

        private string _Name;
        /// <summary>
        /// Наименование
        /// </summary>
        [DisplayName("Наименование")]
        [Description("Наименование категории")]
        [Category("Общие")]
        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }

        private string _Description;
        /// <summary>
        /// Описание
        /// </summary>
        [DisplayName("Описание")]
        [Description("Описание категории")]
        [Category("Общие")]
        public string Description
        {
            get { return _Description; }
            set { _Description = value; }
        }

        /// <summary>
        /// Конструктор класса
        /// </summary>
        public ClassGroup()
        {
            // ID and Parent start at 0, and Name gets a placeholder text so a new category never
            // appears blank in the editor.
            _ID = 0;
            _Parent = 0;
            _Name = "Новая категория";
            _Description = "";
        }

    }//Конец класса
}
