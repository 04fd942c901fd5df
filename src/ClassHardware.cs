/*
 * Reads identifying details of the local machine through WMI queries in System.Management. Start
 * fills seven read-only string properties in one pass by calling the matching Get methods, and
 * until then those properties hold empty strings. The remaining static methods each query one WMI
 * class and return text on demand without touching instance state. Exceptions propagate from every
 * method except GetMACAddressFirst, which catches them and returns an empty string.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Management; // Для получения УИД

namespace Comp
{
    /// <summary>
    /// Компонемт аппаратной части компьютера
    /// </summary>
    public class ClassHardware
    {
        /// <summary>
        /// All seven fields have getters only; they are set solely in the constructor and in Start.
        /// </summary>
        private string _DiskSerialNumber;
        public string DiskSerialNumber
        {
            get { return _DiskSerialNumber; }
        }

        private string _VolumeSerialNumber;
        public string VolumeSerialNumber
        {
            get { return _VolumeSerialNumber; }
        }

        private string _DiskDriveSignature;
        public string DiskDriveSignature
        {
            get { return _DiskDriveSignature; }
        }

        private string _ProcessorID;
        public string ProcessorID
        {
            get { return _ProcessorID; }
        }

        private string _BIOSSerialNumber;
        public string BIOSSerialNumber
        {
            get { return _BIOSSerialNumber; }
        }

        private string _BIOSReleaseDate;
        public string BIOSReleaseDate
        {
            get { return _BIOSReleaseDate; }
        }

        private string _MACAddress;
        public string MACAddress
        {
            get { return _MACAddress; }
        }

        /// <summary>
        /// Конструктор класса
        /// </summary>
        public ClassHardware()
        {
            // Empty strings rather than null, so reading a property before Start gives text.
            _DiskSerialNumber = "";
            _VolumeSerialNumber = "";
            _DiskDriveSignature = "";
            _ProcessorID = "";
            _BIOSSerialNumber = "";
            _BIOSReleaseDate = "";
            _MACAddress = "";
        }
        /// <summary>
        /// Собрать данные об аппаратной части
        /// </summary>
        public void Start()
        {
            // Each call runs its own WMI query. If one throws, Start stops there: the fields
            // assigned before it keep their new values and the later ones keep their old ones.
            this._DiskSerialNumber = this.GetDiskSerialNumber();
            this._VolumeSerialNumber = ClassHardware.GetVolumeSerialNumber();
            this._DiskDriveSignature = ClassHardware.GetDiskDriveSignature();
            this._ProcessorID = ClassHardware.GetProcessorID();
            this._BIOSSerialNumber = ClassHardware.GetBIOSSerialNumber();
            this._BIOSReleaseDate = ClassHardware.GetBIOSReleaseDate();
            this._MACAddress = this.GetMACAddress();
        }

        /// <summary>
        /// Получить серийный номер жесткого диска
        /// </summary>
        public string GetDiskSerialNumber()
        {
            string sn = "";
            int i = 0;
            // Takes the first medium with a non-null SerialNumber and stops. i counts the media
            // seen up to and including that one, or all of them when none has a serial.
            ManagementObjectSearcher searcherSerialNumHDD = new ManagementObjectSearcher("SELECT * FROM Win32_PhysicalMedia");
            foreach (ManagementObject mo in searcherSerialNumHDD.Get())
            {
                i++;
                if (mo["SerialNumber"] != null)
                {
                    sn = mo["SerialNumber"].ToString();
                    break;
                }
            }
            // The count is appended to the serial. For example, serial "XYZ" found on the second
            // medium gives "XYZ-2", and three media with no serial give "-3".
            return (sn + "-" + i.ToString());
        }

        /// <summary>
        /// Получить серийный номер системного тома
        /// </summary>
        public static string GetVolumeSerialNumber()
        {
            // The first character of the system folder path is the system drive letter, for
            // example "C"; "C" also where the path is empty, as on Mono.
            string drive = (Environment.GetFolderPath(Environment.SpecialFolder.System) + "C").Substring(0, 1);
            // The WMI object path selects the Win32_LogicalDisk instance whose DeviceID is the
            // drive letter plus a colon, such as C:.
            ManagementObject dsk = new ManagementObject(@"win32_logicaldisk.deviceid='" + drive + @":'");
            dsk.Get();
            return (dsk["VolumeSerialNumber"].ToString());
        }

        /// <summary>
        /// Получить сигнатуру жесткого диска
        /// </summary>
        public static string GetDiskDriveSignature()
        {
            string dss = "";
            int i = 0;
            // Uses the same scheme as GetDiskSerialNumber, over Win32_DiskDrive: the first
            // non-null Signature, then "-" and the count of drives read, for example "12345-1".
            ManagementObjectSearcher searcherSerialHDD = new ManagementObjectSearcher("SELECT * FROM Win32_DiskDrive");
            foreach (ManagementObject mo in searcherSerialHDD.Get())
            {
                i++;
                if (mo["Signature"] != null)
                {
                    dss = mo["Signature"].ToString();
                    break;
                }
            }
            return (dss + "-" + i.ToString());
        }

        /// <summary>
        /// Получить наименование процессора
        /// </summary>
        public static string GetProcessorName()
        {
            string vname = "";
            ManagementObjectSearcher searcherSerialCPU = new ManagementObjectSearcher("SELECT * FROM Win32_Processor");
            foreach (ManagementObject mo in searcherSerialCPU.Get())
            {
                // Each processor overwrites vname, so the last one enumerated wins; when there are
                // no rows the result is an empty string.
                vname = mo["Name"].ToString();
            }
            return vname;
        }

        /// <summary>
        /// Получить уникальный идентификатор процессора
        /// </summary>
        public static string GetProcessorID()
        {
            string vname = "";
            ManagementObjectSearcher searcherSerialCPU = new ManagementObjectSearcher("SELECT * FROM Win32_Processor");
            foreach (ManagementObject mo in searcherSerialCPU.Get())
            {
                // Uses the same last-wins loop as GetProcessorName, reading ProcessorID instead of
                // Name.
                vname = mo["ProcessorID"].ToString();
            }
            return vname;
        }

        /// <summary>
        /// Получить серийный номер BIOS
        /// </summary>
        public static string GetBIOSSerialNumber()
        {
            string sn = "";
            ManagementObjectSearcher searcherSerialBIOS = new ManagementObjectSearcher("SELECT * FROM Win32_BIOS");
            foreach (ManagementObject mo in searcherSerialBIOS.Get())
            {
                // A later BIOS entry with a serial overwrites an earlier one, while an entry with
                // a null serial keeps the previous value.
                if (mo["SerialNumber"] != null)
                {
                    sn = mo["SerialNumber"].ToString();
                }
            }
            return sn;
        }

        /// <summary>
        /// Получить дату версии BIOS
        /// </summary>
        public static string GetBIOSReleaseDate()
        {
            string dt = "";
            ManagementObjectSearcher searcherSerialBIOS = new ManagementObjectSearcher("SELECT * FROM Win32_BIOS");
            foreach (ManagementObject mo in searcherSerialBIOS.Get())
            {
                if (mo["ReleaseDate"] != null)
                {
                    dt = mo["ReleaseDate"].ToString();
                    // WMI datetime strings begin with the date as yyyymmdd, so cutting to eight
                    // characters drops the time and offset that follow.
                    if (dt.Length > 8) dt = dt.Substring(0, 8);
                }
            }
            return dt;
        }

        /// <summary>
        /// Получить MAC-адрес сетевой карты
        /// </summary>
        public string GetMACAddress()
        {
            string mac = "";
            ManagementObjectSearcher searcherSerialDevice = new ManagementObjectSearcher("SELECT * FROM Win32_NetworkAdapter");
            // Every adapter with a MAC overwrites mac, so the last such adapter in WMI's
            // enumeration order is returned. The query has no physical-adapter filter, so that
            // adapter may be virtual.
            foreach (ManagementObject mo in searcherSerialDevice.Get())
            {
                if (mo["MACAddress"] != null)
                {
                    mac = mo["MACAddress"].ToString();
                }
            }
            return mac;
        }

        /// <summary>
        /// Получить MAC-адрес первой проводной, беспроводной или VPN сети (проверенный метод)
        /// </summary>
        public static string GetMACAddressFirst()
        {
            // Three queries run in turn, each limited to physical adapters with AdapterTypeId 0,
            // then 9, then 10. The first adapter with a non-null MAC in that order is returned at
            // once.
            try
            {
                ManagementObjectSearcher searcherSerialDevice = new ManagementObjectSearcher("SELECT * FROM Win32_NetworkAdapter WHERE PhysicalAdapter = true AND AdapterTypeId = 0");
                foreach (ManagementObject mo in searcherSerialDevice.Get())
                {
                    if (mo["MACAddress"] != null)
                    {
                        return mo["MACAddress"].ToString();
                    }
                }
                ManagementObjectSearcher searcherSerial = new ManagementObjectSearcher("SELECT * FROM Win32_NetworkAdapter WHERE PhysicalAdapter = true AND AdapterTypeId = 9");
                foreach (ManagementObject mo in searcherSerial.Get())
                {
                    if (mo["MACAddress"] != null)
                    {
                        return mo["MACAddress"].ToString();
                    }
                }
                ManagementObjectSearcher searcher = new ManagementObjectSearcher("SELECT * FROM Win32_NetworkAdapter WHERE PhysicalAdapter = true AND AdapterTypeId = 10");
                foreach (ManagementObject mo in searcher.Get())
                {
                    if (mo["MACAddress"] != null)
                    {
                        return mo["MACAddress"].ToString();
                    }
                }
            }
            catch
            {
            }
            // Reached when no adapter matched or any WMI call threw, since the empty catch turns
            // every failure into this empty result.
            return "";
        }

        /// <summary>
        /// Получить список MAC-адресов всех сетевых карт
        /// </summary>
        public static void GetMACAddressList(List<string> MACList)
        {
            // Appends to the caller's list instead of replacing its contents, so calling twice
            // with the same list adds every address again. MACList must not be null.
            ManagementObjectSearcher searcherSerialDevice = new ManagementObjectSearcher("SELECT * FROM Win32_NetworkAdapter");
            foreach (ManagementObject mo in searcherSerialDevice.Get())
            {
                if (mo["MACAddress"] != null)
                {
                    string mac = mo["MACAddress"].ToString();
                    MACList.Add(mac);
                }
            }
        }

        /// <summary>
        /// Получить производителя материнской платы
        /// </summary>
        public static string GetBoardManufacturer()
        {
            string mn = "";
            ManagementObjectSearcher searcherSerialDevice = new ManagementObjectSearcher("SELECT * FROM Win32_BaseBoard");
            // The board, video and memory getters share one pattern: each WMI row overwrites the
            // result, so the last row wins and an empty result set gives an empty string.
            foreach (ManagementObject mo in searcherSerialDevice.Get())
            {
                mn = mo["Manufacturer"].ToString();
            }
            return mn;
        }

        /// <summary>
        /// Получить модель материнской платы
        /// </summary>
        public static string GetBoardModel()
        {
            string mn = "";
            ManagementObjectSearcher searcherSerialDevice = new ManagementObjectSearcher("SELECT * FROM Win32_BaseBoard");
            foreach (ManagementObject mo in searcherSerialDevice.Get())
            {
                mn = mo["Product"].ToString();
            }
            return mn;
        }

        /// <summary>
        /// Получить серийный номер материнской платы
        /// </summary>
        public static string GetBoardSN()
        {
            string mn = "";
            ManagementObjectSearcher searcherSerialDevice = new ManagementObjectSearcher("SELECT * FROM Win32_BaseBoard");
            foreach (ManagementObject mo in searcherSerialDevice.Get())
            {
                mn = mo["SerialNumber"].ToString();
            }
            return mn;
        }

        /// <summary>
        /// Получить информацию о видеокарте
        /// </summary>
        public static string GetVideoCard()
        {
            string mn = "";
            // When there are several video controllers, only the last one's Caption is returned.
            ManagementObjectSearcher searcherSerialDevice = new ManagementObjectSearcher("SELECT * FROM Win32_VideoController");
            foreach (ManagementObject mo in searcherSerialDevice.Get())
            {
                mn = mo["Caption"].ToString();
            }
            return mn;
        }

        /// <summary>
        /// Получить общий объем памяти
        /// </summary>
        public static string GetMemoryTotal()
        {
            string mn = "";
            ManagementObjectSearcher searcherSerialDevice = new ManagementObjectSearcher("SELECT * FROM Win32_OperatingSystem");
            foreach (ManagementObject mo in searcherSerialDevice.Get())
            {
                // Returns the raw number WMI reports, as text, with no unit conversion.
                mn = mo["TotalVisibleMemorySize"].ToString();
            }
            return mn;
        }

        /// <summary>
        /// Получить доступный объем памяти
        /// </summary>
        public static string GetMemoryFree()
        {
            string mn = "";
            ManagementObjectSearcher searcherSerialDevice = new ManagementObjectSearcher("SELECT * FROM Win32_OperatingSystem");
            foreach (ManagementObject mo in searcherSerialDevice.Get())
            {
                // Read at call time, so repeated calls can differ. Like the total, it is the raw
                // WMI number as text.
                mn = mo["FreePhysicalMemory"].ToString();
            }
            return mn;
        }

        /// <summary>
        /// Reads two hex digits at a time and turns each pair into one char; for example "4142"
        /// becomes "AB". A trailing odd digit is ignored because the loop stops at Length - 2, and
        /// a non-hex pair makes Int32.Parse throw.
        /// </summary>
        private static string HexToString(string hex)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            for (int i = 0; i <= hex.Length - 2; i += 2)
            {
                sb.Append(Convert.ToString(Convert.ToChar(Int32.Parse(hex.Substring(i, 2), System.Globalization.NumberStyles.HexNumber))));
            }
            return sb.ToString();
        }
    }//Конец класса
}
