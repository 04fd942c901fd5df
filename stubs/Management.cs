// Stand-in for System.Management (WMI), whose queries throw NotImplementedException on Mono.
// Only the classes ClassHardware uses; each Win32_* class it queries is answered from this
// machine's /proc, /sys and /etc/machine-id, with an empty string where a file is missing or
// unreadable.
namespace System.Management
{
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Text.RegularExpressions;

    public class ManagementObject
    {
        private readonly string path;
        private Dictionary<string, object> props = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

        internal ManagementObject(Dictionary<string, object> props)
        {
            foreach (KeyValuePair<string, object> p in props) this.props[p.Key] = p.Value;
        }

        /// <summary>An object named by its WMI path, such as win32_logicaldisk.deviceid='C:'.</summary>
        public ManagementObject(string path)
        {
            this.path = path;
        }

        /// <summary>
        /// Only logical-disk paths get properties here; WMI's Get loads the object for any class
        /// path.
        /// </summary>
        public void Get()
        {
            if (path.StartsWith("win32_logicaldisk", StringComparison.OrdinalIgnoreCase))
            {
                // The system volume's serial: eight hex digits, taken from the machine id.
                string id = Wmi.Read("/etc/machine-id");
                props["VolumeSerialNumber"] = id.Length >= 8 ? id.Substring(0, 8).ToUpperInvariant() : id;
            }
        }

        /// <summary>
        /// An unknown property name gives null here; in System.Management the indexer throws a
        /// ManagementException.
        /// </summary>
        public object this[string name] => props.TryGetValue(name, out object v) ? v : null;
    }

    public class ManagementObjectCollection : List<ManagementObject>
    {
    }

    public class ManagementObjectSearcher
    {
        private readonly string query;

        public ManagementObjectSearcher(string query)
        {
            this.query = query;
        }

        public ManagementObjectCollection Get()
        {
            Match m = Regex.Match(query, @"FROM\s+(\w+)(?:\s+WHERE\s+(.*))?", RegexOptions.IgnoreCase);
            List<Dictionary<string, object>> rows = Wmi.Rows(m.Groups[1].Value);
            ManagementObjectCollection result = new ManagementObjectCollection();
            foreach (Dictionary<string, object> row in rows)
            {
                if (!m.Groups[2].Success || Wmi.Matches(row, m.Groups[2].Value))
                {
                    result.Add(new ManagementObject(row));
                }
            }
            return result;
        }
    }

    internal static class Wmi
    {
        internal static string Read(string file)
        {
            try
            {
                return File.ReadAllText(file).Trim();
            }
            catch
            {
                return "";
            }
        }

        private static string[] Dirs(string dir)
        {
            try
            {
                return Directory.GetDirectories(dir).OrderBy(d => d).ToArray();
            }
            catch
            {
                return new string[0];
            }
        }

        private static string CpuInfo(string key)
        {
            foreach (string line in Read("/proc/cpuinfo").Split('\n'))
            {
                int i = line.IndexOf(':');
                if (i > 0 && line.Substring(0, i).Trim() == key) return line.Substring(i + 1).Trim();
            }
            return "";
        }

        private static string MemInfo(string key)
        {
            Match m = Regex.Match(Read("/proc/meminfo"), key + @":\s+(\d+)");
            return m.Success ? m.Groups[1].Value : "";
        }

        private static Dictionary<string, object> Row(params object[] pairs)
        {
            Dictionary<string, object> row = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
            for (int i = 0; i < pairs.Length; i += 2) row[(string)pairs[i]] = pairs[i + 1];
            return row;
        }

        internal static List<Dictionary<string, object>> Rows(string cls)
        {
            List<Dictionary<string, object>> rows = new List<Dictionary<string, object>>();
            const string dmi = "/sys/class/dmi/id/";
            // A class not listed below gives an empty result here, while WMI rejects an unknown
            // class with a ManagementException.
            switch (cls.ToLowerInvariant())
            {
                case "win32_physicalmedia":
                case "win32_diskdrive":
                    foreach (string d in Dirs("/sys/block").Where(d => Directory.Exists(d + "/device")))
                    {
                        string serial = Read(d + "/device/serial");
                        if (serial == "") serial = Read(d + "/device/wwid");
                        rows.Add(Row("SerialNumber", serial, "Signature", Read(d + "/device/wwid"), "Model", Read(d + "/device/model")));
                    }
                    break;
                case "win32_processor":
                    int family, model, stepping;
                    int.TryParse(CpuInfo("cpu family"), out family);
                    int.TryParse(CpuInfo("model"), out model);
                    int.TryParse(CpuInfo("stepping"), out stepping);
                    // The processor signature as CPUID leaf 1 gives it: stepping, model and family
                    // with their extended parts.
                    int sig = (stepping & 0xF) | ((model & 0xF) << 4) | ((Math.Min(family, 15) & 0xF) << 8) | ((model >> 4) << 16) | ((family > 15 ? family - 15 : 0) << 20);
                    rows.Add(Row("Name", CpuInfo("model name"), "ProcessorID", CpuInfo("vendor_id") == "" ? "" : sig.ToString("X16")));
                    break;
                case "win32_bios":
                    string date = Read(dmi + "bios_date");
                    DateTime dt;
                    string release = DateTime.TryParseExact(date, "MM/dd/yyyy", null, Globalization.DateTimeStyles.None, out dt) ? dt.ToString("yyyyMMdd") + "000000.000000+000" : "";
                    rows.Add(Row("SerialNumber", Read(dmi + "product_serial"), "ReleaseDate", release));
                    break;
                case "win32_baseboard":
                    rows.Add(Row("Manufacturer", Read(dmi + "board_vendor"), "Product", Read(dmi + "board_name"), "SerialNumber", Read(dmi + "board_serial")));
                    break;
                case "win32_networkadapter":
                    foreach (string d in Dirs("/sys/class/net"))
                    {
                        string mac = Read(d + "/address").ToUpperInvariant();
                        bool physical = Directory.Exists(d + "/device");
                        int type = Directory.Exists(d + "/wireless") ? 9 : (Read(d + "/type") == "1" ? 0 : 10);
                        rows.Add(Row("Name", Path.GetFileName(d), "MACAddress", physical || mac.Trim('0', ':') != "" ? mac : null, "PhysicalAdapter", physical, "AdapterTypeId", type));
                    }
                    break;
                case "win32_videocontroller":
                    foreach (string d in Dirs("/sys/class/drm").Where(d => Regex.IsMatch(Path.GetFileName(d), @"^card\d+$")))
                    {
                        Match id = Regex.Match(Read(d + "/device/uevent"), @"PCI_ID=(\S+)");
                        Match drv = Regex.Match(Read(d + "/device/uevent"), @"DRIVER=(\S+)");
                        rows.Add(Row("Caption", (drv.Groups[1].Value + " " + id.Groups[1].Value).Trim()));
                    }
                    break;
                case "win32_operatingsystem":
                    // Both values are strings of the kB counts from /proc/meminfo here, where WMI
                    // gives unsigned 64-bit numbers.
                    rows.Add(Row("TotalVisibleMemorySize", MemInfo("MemTotal"), "FreePhysicalMemory", MemInfo("MemFree")));
                    break;
            }
            return rows;
        }

        /// <summary>Conditions "Name = value" joined by AND, as ClassHardware writes them.</summary>
        internal static bool Matches(Dictionary<string, object> row, string where)
        {
            // Only equality tests joined by AND are understood here; WQL also allows OR, LIKE,
            // comparisons and more.
            foreach (string cond in Regex.Split(where, @"\s+AND\s+", RegexOptions.IgnoreCase))
            {
                string[] kv = cond.Split('=');
                object v;
                if (kv.Length != 2 || !row.TryGetValue(kv[0].Trim(), out v) || v == null) return false;
                if (!string.Equals(v.ToString(), kv[1].Trim().Trim('\''), StringComparison.OrdinalIgnoreCase)) return false;
            }
            return true;
        }
    }
}
