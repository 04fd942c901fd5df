namespace Comp
{
    /// <summary>
    /// Производители запчастей. Opened from another form than FormMain it is also a picker: OK comes
    /// only with a manufacturer chosen by toolSelect.
    /// </summary>
    public class FormManufact : FormList<ClassManufacturer>
    {
        public ClassManufacturer SelectedManufact => Selected;

        public FormManufact(ClassDB objDB)
            : base(objDB, "Производители запчастей", objDB.Manufacturers, objDB.ManufacturerAdd, objDB.ManufacturerEdit,
                  objDB.ManufacturerDel, true, "Name", "Наименование", "FullName", "Полное наименование")
        {
        }
    }
}
