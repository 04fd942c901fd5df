namespace Comp
{
    /// <summary>
    /// Сотрудники. An employee named in a document cannot be deleted (FK_Doc_Person); the refusal is
    /// reported.
    /// </summary>
    public class FormPersons : FormList<ClassPerson>
    {
        public FormPersons(ClassDB objDB)
            : base(objDB, "Сотрудники", objDB.Persons, objDB.PersonAdd, objDB.PersonEdit, objDB.PersonDel, true,
                  "FIO", "ФИО", "Position", "Должность")
        {
        }
    }
}
