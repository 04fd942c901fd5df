namespace Comp
{
    /// <summary>
    /// Единицы измерения. The cells are edited in place. A unit that a part uses cannot be deleted
    /// (FK_Comp_Unit); the refusal is reported.
    /// </summary>
    public class FormUnits : FormList<ClassUnit>
    {
        public FormUnits(ClassDB objDB)
            : base(objDB, "Единицы измерения", objDB.Units, objDB.UnitAdd, objDB.UnitEdit, objDB.UnitDel, false,
                  "Name", "Наименование", "Symbol", "Обозначение")
        {
        }
    }
}
