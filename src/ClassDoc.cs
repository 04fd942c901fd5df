/*
 * Describes one stock document: an incoming or outgoing document with a date, number, supplier,
 * note, store, person, vehicle and currency. Most properties are plain get/set wrappers with no
 * checks. The constructor fills every reference member with a fresh object, so a new document can
 * be read without null checks. The currency default is taken from FormMain.DBase.BaseCurrency, so
 * that object must be ready before any ClassDoc is created.
 */
namespace Comp
{
    using System;
    using System.Runtime.CompilerServices;

    public class ClassDoc
    {
        private int _ID;
        private enumKind _Kind;
        private DateTime _Data;
        private string _DocN = "";
        /// <summary>
        /// The supplier is stored as a numeric code plus a separate display name; nothing here
        /// keeps the two in step.
        /// </summary>
        private int _Provider;
        private string _ProviderName = "";
        private string _Note = "";
        private ClassStore _Store;
        private ClassPerson _Person;
        private ClassVehicle _Vehicle;
        private string _VehicleParentName = "";
        private ClassCurrency _Curr;

        public int ID
        {
            get { return this._ID; }
            set { this._ID = value; }
        }

        public enumKind Kind
        {
            get { return this._Kind; }
            set { this._Kind = value; }
        }

        public DateTime Data
        {
            get { return this._Data; }
            set { this._Data = value; }
        }

        public string DocN
        {
            get { return this._DocN; }
            set { this._DocN = value; }
        }

        public int Provider
        {
            get { return this._Provider; }
            set { this._Provider = value; }
        }

        public string ProviderName
        {
            get { return this._ProviderName; }
            set { this._ProviderName = value; }
        }

        public string Note
        {
            get { return this._Note; }
            set { this._Note = value; }
        }

        public ClassStore Store
        {
            get { return this._Store; }
            set { this._Store = value; }
        }

        public ClassPerson Person
        {
            get { return this._Person; }
            set { this._Person = value; }
        }

        public ClassVehicle Vehicle
        {
            get { return this._Vehicle; }
            set { this._Vehicle = value; }
        }

        public string VehicleParentName
        {
            get { return this._VehicleParentName; }
            set { this._VehicleParentName = value; }
        }

        public ClassCurrency Curr
        {
            get { return this._Curr; }
            set { this._Curr = value; }
        }

        /// <summary>
        /// Read-only and derived from the vehicle object, so it throws if Vehicle has been set to
        /// null.
        /// </summary>
        public string VehicleName
        {
            get
            {
                return this._Vehicle.Name;
            }
        }

        public ClassDoc()
        {
            // Zero matches neither enumKind member, so a new document has no valid kind until Kind
            // is assigned.
            this._Kind = 0;
            // The date defaults to the current local time when the object is created.
            this._Data = DateTime.Now;
            this._DocN = "";
            this._Provider = 0;
            this._ProviderName = "";
            this._Note = "";
            this._Store = new ClassStore();
            this._Person = new ClassPerson();
            this._Vehicle = new ClassVehicle();
            // The vehicle name is set explicitly so VehicleName returns an empty string on a new
            // document.
            this._Vehicle.Name = "";
            this._VehicleParentName = "";
            // The default currency comes from the shared database object's base currency.
            this._Curr = new ClassCurrency(FormMain.DBase.BaseCurrency);
        }

        /// <summary>
        /// The explicit values start at 1, leaving 0 as the constructor's unset default.
        /// </summary>
        public enum enumKind
        {
            Input = 1,
            Output = 2,
        }
    }
}
