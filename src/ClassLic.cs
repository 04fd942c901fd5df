/*
 * Works out this machine's activation code from its hardware, loads the license record from an XML
 * file next to the executable, and checks it to set the current edition and state. Init drives the
 * steps in order: it builds the activation code, calls Load, and runs CheckKey only when Load left
 * the state at Unknown. CheckKey requires the machine code to appear among the record's PC
 * entries, applies the cancel list, recomputes the MD5 key with GenerateKey, maps Type to an
 * edition, and then applies the trial and update-period limits. Every limit and Can property
 * switches on that edition, so until Init has run they report the default edition, Free.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using System.Reflection;
using System.Net.Http;

namespace Comp
{
    public static class ClassLic
    {
        #region Variables
        /// <summary>
        /// Load and Save both build the full path by joining Application.StartupPath, a backslash
        /// and this name.
        /// </summary>
        public const string FileName = "Lic.xml";
        /// <summary>
        /// Revoked keys or activation codes; Verify and CheckKey reject any value found here.
        /// </summary>
        private static List<string> _Cancels = new List<string>();
        /// <summary>
        /// Stays Unknown until Init runs; Load may set a file error, and Init runs CheckKey only
        /// while the value is still Unknown.
        /// </summary>
        private static eState _State;
        /// <summary>
        /// Every limit and feature property switches on this field; its default is Free, the first
        /// enum member, until CheckKey assigns an edition.
        /// </summary>
        private static eLic _Lic;
        /// <summary>
        /// Starts as the default record (Type "FREE", empty PC list) and is replaced by whatever
        /// Load deserializes.
        /// </summary>
        private static ClassLicense _License = new ClassLicense();        
        /// <summary>
        /// Set by Init through GenerateCode, then matched against the license's PC entries in
        /// CheckKey.
        /// </summary>
        private static string _ActivationCode;
        #endregion

        #region Properties
        public static eState State { get { return _State; } }
        public static eLic Lic { get { return _Lic; } }             
        public static ClassLicense License { get { return _License; } }
        public static string ActivationCode { get { return _ActivationCode; } }
                
        /// <summary>
        /// Any edition not listed falls back to the text "FREE".
        /// </summary>
        public static string LicName
        {
            get
            {
                switch (_Lic)
                {
                    case eLic.Free: return "FREE";
                    case eLic.Lite: return "LITE";
                    case eLic.Pro: return "PRO";
                    case eLic.Corp: return "CORP";
                    case eLic.Trial: return "TRIAL";
                    default: return "FREE";
                }
            }
        }

        /// <summary>
        /// Unknown, like any value not listed, yields "unknown".
        /// </summary>
        public static string StateName
        {
            get
            {
                switch (_State)
                {
                    case eState.LicFileNo: return "file not found";
                    case eState.LicFileErr: return "file is damaged";
                    case eState.FaultCode: return "code is not activated";
                    case eState.CancelKey: return "canceled";
                    case eState.FaultKey: return "key is not applicable";
                    case eState.TrialExpired: return "trial period expired";
                    case eState.UpdateExpired: return "update period expired";
                    case eState.OK: return "actual";
                    default: return "unknown";
                }
            }
        }

        public enum eLic
        {
            Free,
            Lite,
            Pro,
            Corp,
            Trial
        }

        /// <summary>
        /// LicFileNo and LicFileErr come from Load; FaultCode, CancelKey, FaultKey, TrialExpired,
        /// UpdateExpired and OK come from CheckKey.
        /// </summary>
        public enum eState
        {
            Unknown,
            LicFileNo,
            LicFileErr,
            FaultCode,
            CancelKey,
            FaultKey,
            TrialExpired,
            UpdateExpired,
            OK
        }
        #endregion

        #region Methods
        /// <summary>
        /// int.MaxValue works as no practical cap; an edition not listed gets 0, which would allow
        /// no stores at all.
        /// </summary>
        public static int MaxStores
        {
            get
            {
                switch (_Lic)
                {
                    case eLic.Free: return 3;
                    case eLic.Lite: return 10;
                    case eLic.Pro: return int.MaxValue;
                    case eLic.Corp: return int.MaxValue;
                    case eLic.Trial: return int.MaxValue;
                    default: return 0;
                }
            }
        }

        /// <summary>
        /// Uses the same per-edition pattern as MaxStores, with Free at 5 and Lite at 10.
        /// </summary>
        public static int MaxVehicles
        {
            get
            {
                switch (_Lic)
                {
                    case eLic.Free: return 5;
                    case eLic.Lite: return 10;
                    case eLic.Pro: return int.MaxValue;
                    case eLic.Corp: return int.MaxValue;
                    case eLic.Trial: return int.MaxValue;
                    default: return 0;
                }
            }
        }

        public static int MaxStockComps
        {
            get
            {
                switch (_Lic)
                {
                    case eLic.Free: return 20;
                    case eLic.Lite: return 100;
                    case eLic.Pro: return int.MaxValue;
                    case eLic.Corp: return int.MaxValue;
                    case eLic.Trial: return int.MaxValue;
                    default: return 0;
                }
            }
        }

        public static int MaxStockCount
        {
            get
            {
                switch (_Lic)
                {
                    case eLic.Free: return 40;
                    case eLic.Lite: return 1000;
                    case eLic.Pro: return int.MaxValue;
                    case eLic.Corp: return int.MaxValue;
                    case eLic.Trial: return int.MaxValue;
                    default: return 0;
                }
            }
        }

        /// <summary>
        /// Only Free, and any edition not listed, shows advertisements.
        /// </summary>
        public static bool IsShowAdvertisement
        {
            get
            {
                switch (_Lic)
                {
                    case eLic.Free: return true;
                    case eLic.Lite: return false;
                    case eLic.Pro: return false;
                    case eLic.Corp: return false;
                    case eLic.Trial: return false;
                    default: return true;
                }
            }
        }

        /// <summary>
        /// Import, Export and Barcode are open to Pro, Corp and Trial only.
        /// </summary>
        public static bool CanImport
        {
            get
            {
                switch (_Lic)
                {
                    case eLic.Free: return false;
                    case eLic.Lite: return false;
                    case eLic.Pro: return true;
                    case eLic.Corp: return true;
                    case eLic.Trial: return true;
                    default: return false;
                }
            }
        }

        public static bool CanExport
        {
            get
            {
                switch (_Lic)
                {
                    case eLic.Free: return false;
                    case eLic.Lite: return false;
                    case eLic.Pro: return true;
                    case eLic.Corp: return true;
                    case eLic.Trial: return true;
                    default: return false;
                }
            }
        }

        public static bool CanBarcode
        {
            get
            {
                switch (_Lic)
                {
                    case eLic.Free: return false;
                    case eLic.Lite: return false;
                    case eLic.Pro: return true;
                    case eLic.Corp: return true;
                    case eLic.Trial: return true;
                    default: return false;
                }
            }
        }

        /// <summary>
        /// Scanner, Server and Task need Corp or Trial.
        /// </summary>
        public static bool CanScanner
        {
            get
            {
                switch (_Lic)
                {
                    case eLic.Free: return false;
                    case eLic.Lite: return false;
                    case eLic.Pro: return false;
                    case eLic.Corp: return true;
                    case eLic.Trial: return true;
                    default: return false;
                }
            }
        }

        public static bool CanServer
        {
            get
            {
                switch (_Lic)
                {
                    case eLic.Free: return false;
                    case eLic.Lite: return false;
                    case eLic.Pro: return false;
                    case eLic.Corp: return true;
                    case eLic.Trial: return true;
                    default: return false;
                }
            }
        }

        public static bool CanTask
        {
            get
            {
                switch (_Lic)
                {
                    case eLic.Free: return false;
                    case eLic.Lite: return false;
                    case eLic.Pro: return false;
                    case eLic.Corp:
                    {
                        return true;
                    }
                    case eLic.Trial:
                    {
                        return true;
                    }
                    default: return false;
                }
            }
        }

        /// <summary>
        /// Inventory is the one feature granted to Corp alone; Trial does not get it.
        /// </summary>
        public static bool CanInventory
        {
            get
            {
                switch (_Lic)
                {
                    case eLic.Free: return false;
                    case eLic.Lite: return false;
                    case eLic.Pro: return false;
                    case eLic.Corp: return true;
                    case eLic.Trial: return false;
                    default: return false;
                }
            }
        }

        /// <summary>
        /// Joins four hardware identifiers into one string, hashes it with ClassMD5.GetHash, and
        /// inserts dashes into the hash, so the code stays the same while the hardware stays the
        /// same.
        /// </summary>
        private static string GenerateCode()
        {
            string s_BIOS = ClassHardware.GetBIOSSerialNumber();
            string s_CPU = ClassHardware.GetProcessorID();
            string s_Board = ClassHardware.GetBoardSN();
            string s_Volume = ClassHardware.GetVolumeSerialNumber();

            string h = ClassMD5.GetHash(s_BIOS + s_CPU + s_Board + s_Volume);

            string s = "";
            // i counts from 1, so the dash goes after characters 8, 12, 20 and 24. A 32-character
            // hash therefore comes out in groups of 8-4-8-4-8.
            for (int i = 1; i <= h.Length; i++)
            {
                s += h.Substring(i - 1, 1);
                switch (i)
                {
                    case 8: 
                    case 12: 
                    case 20: 
                    case 24: s += "-";  break;
                }
            }
            return s;
        }
                
        /// <summary>
        /// The key depends on Type, Holder, Email, Date formatted as yyyy-MM-dd, and every PC entry
        /// in list order, all hashed with MD5 over UTF-8. Changing any field, the date format, or
        /// the order of the PC entries gives a different key.
        /// </summary>
        public static string GenerateKey(ClassLicense License)
        {
            string s = License.Type + License.Holder + License.Email + License.Date.ToString("yyyy-MM-dd");
            for (int i = 0; i < License.PC.Count; i++)
            {
                s += License.PC[i];
            }

            MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();

            byte[] buffer = Encoding.UTF8.GetBytes(s);
            byte[] hash = md5.ComputeHash(buffer);

            string key = "";
            // MD5 gives 16 bytes, each written as two uppercase hex digits. Dashes after bytes 4,
            // 8 and 12 produce four groups of 8 characters, 35 characters in all.
            for (int i = 1; i <= hash.Length; i++)
            {
                key += hash[i - 1].ToString("X2");
                switch (i)
                {
                    case 4:
                    case 8:
                    case 12: key += "-"; break;
                }
            }

            return key;
        }
                
        /// <summary>
        /// Recomputes the key from the loaded record and compares it to Key ignoring case, so a
        /// lowercase copy still matches. A matching key that is on the cancel list still fails.
        /// </summary>
        public static bool Verify(string Key)
        {
            string buffer = GenerateKey(_License);

            if (StringComparer.OrdinalIgnoreCase.Compare(buffer, Key) != 0)
            {
                return false;
            }

            if (_Cancels.Contains(Key))
            {
                return false;
            }

            return true;
        }
                
        /// <summary>
        /// A missing file sets LicFileNo and returns false. A file that fails to deserialize sets
        /// LicFileErr but still returns true, so only State tells the two outcomes apart.
        /// </summary>
        private static bool Load()
        {
            string fileName = FileName;
            fileName = Application.StartupPath + "\\" + fileName;

            if (!File.Exists(fileName))
            {
                _State = eState.LicFileNo;
                return false;
            }

            XmlSerializer serializer = new XmlSerializer(typeof(ClassLicense));
            TextReader t = new StreamReader(fileName);
            try
            {
                _License = serializer.Deserialize(t) as ClassLicense;
            }
            catch
            {
                // The exception is thrown before the assignment, so _License keeps its previous
                // value, which at startup is the default record.
                _State = eState.LicFileErr;
            }
            t.Close();

            return true;
        }

        /// <summary>
        /// Overwrites the same file that Load reads; any exception while writing returns false.
        /// </summary>
        public static bool Save()
        {
            try
            {
                XmlSerializer serializer = new XmlSerializer(typeof(ClassLicense));
                TextWriter w = new StreamWriter(Application.StartupPath + "\\" + FileName);
                serializer.Serialize(w, License);
                w.Close();
            }
            catch
            {
                return false;
            }

            return true;
        }
                
        /// <summary>
        /// Returns the first failure in a fixed order: machine code listed, machine not cancelled,
        /// key not cancelled, key matches, then the date limits for the edition. _Lic changes only
        /// after all the key checks have passed.
        /// </summary>
        public static eState CheckKey()
        {
            bool IsPC = false;

            // There is no early exit; one matching entry is enough.
            for (int i = 0; i < _License.PC.Count; i++)
            {
                if (_License.PC[i] == _ActivationCode) //computer key is valid
                {
                    IsPC = true;
                }
            }

            if (!IsPC) //computer key is invalid
            {
                return eState.FaultCode; //machine is not activated
            }

            if (_Cancels.Contains(_ActivationCode))
            {
                return eState.CancelKey; //pc is canceled
            }

            if (_Cancels.Contains(_License.Key))
            {
                return eState.CancelKey; //license key canceled
            }

            if (!Verify(_License.Key))
            {
                return eState.FaultKey; //license key is invalid
            }

            // The match is case-sensitive; any other Type, including lowercase "pro", becomes
            // Free.
            switch (_License.Type)
            {
                case "FREE":
                    {
                        _Lic = eLic.Free;
                        break;
                    }
                case "LITE":
                    {
                        _Lic = eLic.Lite;
                        break;
                    }
                case "PRO":
                    {
                        _Lic = eLic.Pro;
                        break;
                    }
                case "CORP":
                    {
                        _Lic = eLic.Corp;
                        break;
                    }
                case "TRIAL":
                    {
                        _Lic = eLic.Trial;
                        break;
                    }
                default:
                    {
                        _Lic = eLic.Free;
                        break;
                    }
            }

            // A trial is valid from License.Date up to Date plus 14 days, checked against network
            // time rather than the local clock. If no time can be fetched, the trial counts as
            // expired, and a time even one second past Date plus 14 days fails.
            if (_Lic == eLic.Trial)
            {
                DateTime? RealTime = ClassLic.GetRealTime();

                if (RealTime == null || (RealTime > License.Date.AddDays(14)) || (RealTime < License.Date))
                {
                    // Falls back to Free so the limit properties use Free values while State
                    // records the reason.
                    _Lic = eLic.Free;
                    return eState.TrialExpired; //test time is over
                }
            }

            // For paid editions, compares the creation time of the executable file with
            // License.Date plus one year. A file created after that point yields UpdateExpired and
            // the Free limits.
            if (_Lic == eLic.Lite || _Lic == eLic.Pro || _Lic == eLic.Corp)
            {
                DateTime CreationTime = System.IO.File.GetCreationTime(Assembly.GetExecutingAssembly().Location);
                if (CreationTime > License.Date.AddYears(1))
                {
                    _Lic = eLic.Free;
                    return eState.UpdateExpired; //the update time is over	
                }
            }

            return eState.OK; //everything is fine
        }

        /// <summary>
        /// Call this before reading any property, because CheckKey needs both _ActivationCode and
        /// the loaded record. A second call regenerates the code and reloads the file but skips
        /// CheckKey, since State is no longer Unknown.
        /// </summary>
        public static void Init()
        {
            _ActivationCode = GenerateCode();
            Load();
            if (_State == eState.Unknown)
            {
                _State = CheckKey();
            }
        }

        /// <summary>
        /// Returns true for any edition other than Free whose executable was created within one
        /// year of License.Date. Lic must already have been set by Init.
        /// </summary>
        public static bool CanUpdate()
        {
            if (Lic == eLic.Free)
            {
                return false;
            }

            DateTime CreationTime = File.GetCreationTime(Assembly.GetExecutingAssembly().Location);
            if (CreationTime > License.Date.AddYears(1))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Reads a date-time string from a web service, strips the double quotes around a JSON
        /// string value, and parses it with the current culture. Any network or parse failure
        /// returns null, and .Result blocks the calling thread until the reply arrives.
        /// </summary>
        public static DateTime? GetRealTime() //need internet connection
        {
            HttpClient httpClient = new HttpClient();

            try
            {                
                if (DateTime.TryParse(
                    httpClient.GetStringAsync("https://licensing.example/api/datetime").Result.Replace("\"", ""),
                    out DateTime dt))
                {
                    return dt;
                }                

                return null;
            }
            catch
            {
                return null;
            }
        }

        #endregion


    }
}
