/*
 * Holds one employee for a property sheet: a read-only code and two text properties whose setters
 * keep only the first 20 characters of a value. The fields start as empty strings, and the
 * constructor assigns through the setters, so the cap holds from the start.
 */
namespace Comp
{
    using System.ComponentModel;

    /// <summary>
    /// Employee shown in a property sheet; FIO and Position are capped at 20 characters, the
    /// widths of the Person table.
    /// </summary>
    public class ClassPerson
    {
        private int _ID;
        private string _FIO = "";
        private string _Position = "";

        [Category("Сотрудник"), DisplayName("Код"), Description("Код сотрудника"), ReadOnly(true)]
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

        [Category("Сотрудник"), DisplayName("ФИО"), Description("Фамилия и инициалы сотрудника")]
        public string FIO
        {
            get
            {
                return _FIO;
            }
            set
            {
                _FIO = value;
                // Example: a 25-character value keeps characters 0 to 19; a value of 20 characters
                // or fewer is stored unchanged.
                if (_FIO.Length > 20)
                {
                    _FIO = _FIO.Remove(20);
                }
            }
        }

        [Category("Сотрудник"), DisplayName("Должность"), Description("Должность сотрудника")]
        public string Position
        {
            get
            {
                return _Position;
            }
            set
            {
                _Position = value;
                if (_Position.Length > 20)
                {
                    _Position = _Position.Remove(20);
                }
            }
        }

        public ClassPerson()
        {
            _ID = 0;
            // Assigned through the properties rather than the fields, so the defaults pass the
            // same 20-character cap.
            FIO = "Новый сотрудник";
            Position = "";
        }
    }
}
