/*
 * Holds the license data that ClassLic serializes to and from its XML file with XmlSerializer. Its
 * Type, Holder, Email, Date and PC entries are the inputs GenerateKey hashes, and Key stores the
 * result that Verify compares against.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Comp
{
    public class ClassLicense
    {
        #region Variables
        string _Type;
        string _Holder;
        string _Email;
        DateTime _Date;
        List<string> _PC;
        string _Key;
        #endregion

        #region Properties
        public string Type { get { return _Type; } set { _Type = value; } }
        public string Holder { get { return _Holder; } set { _Holder = value; } }
        public string Email { get { return _Email; } set { _Email = value; } }

        /// <summary>
        /// DataType "date" writes only the date part, so the time of day is lost; this matches the
        /// yyyy-MM-dd form used in the key hash.
        /// </summary>
        [XmlElement(DataType = "date")]
        public DateTime Date { get { return _Date; } set { _Date = value; } }

        /// <summary>
        /// The property has no setter, so XmlSerializer adds each PC element to the existing list;
        /// the constructor must therefore create that list.
        /// </summary>
        [XmlElement(ElementName = "PC")]
        public List<string> PC { get { return _PC; } }

        public string Key { get { return _Key; } set { _Key = value; } }
        #endregion

        #region Methods
        /// <summary>
        /// The defaults describe an unactivated Free record. Holder and Email come from a phrase
        /// lookup that falls back to an empty string.
        /// </summary>
        public ClassLicense()
        {
            _Type = "FREE";
            _Holder = ClassLoc.S(401048, "");
            _Email = ClassLoc.S(401048, "");
            _Date = DateTime.MinValue;
            _PC = new List<string>();
            _Key = "";
        }
        #endregion
    }
}
