/*
 * Supplier list: FormList receives ClassDB's providers, their add, edit and delete methods, and
 * the Name and City columns.
 */
namespace Comp
{
    /// <summary>
    /// Поставщики запчастей.
    /// </summary>
    public class FormProvider : FormList<ClassProvider>
    {
        public FormProvider(ClassDB objDB)
            : base(objDB, "Поставщики запчастей", objDB.Providers, objDB.ProviderAdd, objDB.ProviderEdit, objDB.ProviderDel, true,
                  "Name", "Наименование", "City", "Город")
        {
        }
    }
}
