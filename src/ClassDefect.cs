/*
 * Holds one defect record: an integer code, a name capped at 20 characters and a description
 * capped at 40. Each setter trims an over-long value instead of rejecting it. The attributes group
 * all three properties under one category with display names and descriptions for a property grid.
 */
namespace Comp
{
    using System.ComponentModel;
    using System.Runtime.CompilerServices;

    public class ClassDefect
    {
        private int _ID;
        private string _Name = "";
        private string _Description = "";

        /// <summary>
        /// ReadOnly(true) only stops property-grid editing; code can still set ID through the
        /// public setter.
        /// </summary>
        [Category("Информация о неисправности"), DisplayName("Код"), Description("Код неисправности"), ReadOnly(true)]
        public int ID
        {
            get
            {
                return _ID;
            }
            set
            {
                _ID = value;
            }
        }

        [Category("Информация о неисправности"), DisplayName("Название"), Description("Название неисправности")]
        public string Name
        {
            get
            {
                return _Name;
            }
            set
            {
                _Name = value;
                // Over-long names are cut to the first 20 characters, so a 26-character name keeps
                // 20. A null value throws on Length.
                if (_Name.Length > 20)
                {
                    _Name = _Name.Remove(20);
                }
            }
        }

        [Category("Информация о неисправности"), DisplayName("Описание"), Description("Описание неисправности")]
        public string Description
        {
            get
            {
                return _Description;
            }
            set
            {
                _Description = value;
                // Descriptions follow the same rule with a 40-character limit, and a null value
                // also throws here.
                if (_Description.Length > 40)
                {
                    _Description = _Description.Remove(40);
                }
            }
        }

        public ClassDefect()
        {
            _ID = 0;
            // Assigning through the properties rather than the fields runs the length checks on
            // the defaults.
            Name = "Новый дефект";
            Description = "";
        }
    }
}
