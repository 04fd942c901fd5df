namespace Comp
{
    /// <summary>
    /// Неисправности. A defect named in a write-off cannot be deleted (FK_Rec_Defects); the refusal is
    /// reported.
    /// </summary>
    public class FormDefects : FormList<ClassDefect>
    {
        public FormDefects(ClassDB objDB)
            : base(objDB, "Неисправности", objDB.Defects, objDB.DefectAdd, objDB.DefectEdit, objDB.DefectDel, true,
                  "Name", "Название", "Description", "Описание")
        {
        }
    }
}
