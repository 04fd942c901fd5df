/*
 * Holds the settings of a component query as plain mutable state: each criterion is a bool flag
 * paired with its value (name, component ID, part number, group, store), plus a sort order, a
 * name-or-vendor-code flag and a manufacturer object. The class has no logic of its own;
 * properties read and write their backing fields directly, and the constructor starts every
 * criterion switched off.
 */
namespace Comp
{
    /// <summary>
    /// Класс запроса компонентов
    /// </summary>
    public class ClassFilter
    {
        private bool _IsName;
        private string _CompName;
        private bool _IsComp;
        private int _CompID;
        private bool _IsNumber;
        private string _PartNumber;
        /// <summary>
        /// The group criterion has four parts: the flag, the group's ID and name, and GroupSubset.
        /// The class itself never checks that these agree with each other.
        /// </summary>
        private bool _IsGroup;
        private int _GroupID;
        private string _GroupName;
        private bool _GroupSubset;
        /// <summary>
        /// The store criterion has the same four-part shape as the group criterion.
        /// </summary>
        private bool _IsStore;
        private int _StoreID;
        private string _StoreName;
        private bool _StoreSubset;
        /// <summary>
        /// Defaults to Name, the enum's zero value, so a freshly built filter asks for ordering by
        /// Name.
        /// </summary>
        private enumOrder _OrderBy;
        private bool _IsNameOrVendorCode;
        private ClassManufacturer _Manufact;

        public bool IsName
        {
            get { return _IsName; }
            set { _IsName = value; }
        }

        public string CompName
        {
            get { return _CompName; }
            set { _CompName = value; }
        }

        public bool IsComp
        {
            get { return _IsComp; }
            set { _IsComp = value; }
        }
        public int CompID
        {
            get { return _CompID; }
            set { _CompID = value; }
        }

        public bool IsNumber
        {
            get { return _IsNumber; }
            set { _IsNumber = value; }
        }

        public string PartNumber
        {
            get { return _PartNumber; }
            set { _PartNumber = value; }
        }

        public bool IsGroup
        {
            get { return _IsGroup; }
            set { _IsGroup = value; }
        }
        public int GroupID
        {
            get { return _GroupID; }
            set { _GroupID = value; }
        }
        public string GroupName
        {
            get { return _GroupName; }
            set { _GroupName = value; }
        }
        public bool GroupSubset
        {
            get { return _GroupSubset; }
            set { _GroupSubset = value; }
        }
        public bool IsStore
        {
            get { return _IsStore; }
            set { _IsStore = value; }
        }
        public int StoreID
        {
            get { return _StoreID; }
            set { _StoreID = value; }
        }
        public string StoreName
        {
            get { return _StoreName; }
            set { _StoreName = value; }
        }
        public bool StoreSubset
        {
            get { return _StoreSubset; }
            set { _StoreSubset = value; }
        }

        /// <summary>
        /// The members are fixed at 0, 1 and 2, so code that stores or compares the order as an int
        /// keeps the same meaning even if the members are reordered.
        /// </summary>
        public enum enumOrder
        {
            Name = 0,
            Number = 1,
            Manufact = 2
        }

        public enumOrder OrderBy
        {
            get { return _OrderBy; }
            set { _OrderBy = value; }
        }

        public bool IsNameOrVendorCode
        {
            get { return _IsNameOrVendorCode; }
            set { _IsNameOrVendorCode = value; }
        }

        public ClassManufacturer Manufact
        {
            get { return _Manufact; }
            set { _Manufact = value; }
        }

        /// <summary>
        /// Конструктор класса
        /// </summary>
        public ClassFilter()
        {
            //Значения по умолчанию.
            _IsName = false;
            // Strings start empty rather than null, so reading CompName, PartNumber, GroupName or
            // StoreName from a fresh filter never gives null.
            _CompName = "";
            _IsComp = false;
            _CompID = 0;
            _IsNumber = false;
            _PartNumber = "";
            _IsGroup = false;
            _GroupID = 0;
            _GroupName = "";
            _GroupSubset = false;
            _IsStore = false;
            _StoreID = 0;
            _StoreName = "";
            _StoreSubset = false;
            _OrderBy = enumOrder.Name;
            _IsNameOrVendorCode = false;
            // Manufact stays null until a caller sets it, so anything reading it must allow for a
            // filter with no manufacturer.
            _Manufact = null;
        }


    }//Конец класса
}
