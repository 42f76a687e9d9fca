// Stand-in for WMI, System.Management (Mono's throws NotImplementedException): it answers the
// two classes pseutil asks for, Win32_Processor and Win32_BaseBoard, from this machine's own
// identity (/proc/cpuinfo, /sys/class/dmi/id, /etc/machine-id), the same answers each time.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace System.Management
{
    public class SelectQuery
    {
        public SelectQuery(string className)
        {
            ClassName = className;
        }

        public string ClassName { get; }
    }

    public class ManagementPath
    {
        public ManagementPath(string path)
        {
            // "Win32_BaseBoard.Tag=\"Base Board\"": the class is the part before the key.
            ClassName = path.Split('.')[0];
        }

        public string ClassName { get; }
    }

    public class ObjectGetOptions
    {
    }

    public class ManagementScope
    {
        /// <summary>
        /// The path is ignored and Connect does nothing; System.Management connects to the WMI
        /// namespace and throws when it cannot.
        /// </summary>
        public ManagementScope(string path)
        {
        }

        public void Connect()
        {
        }
    }

    public class PropertyData
    {
        internal PropertyData(string name, object value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; }

        public object Value { get; }
    }

    public class ManagementObject
    {
        readonly Dictionary<string, object> properties = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

        internal ManagementObject(string className)
        {
            if (className.Equals("Win32_Processor", StringComparison.OrdinalIgnoreCase))
                properties["ProcessorId"] = ProcessorId();
            else if (className.Equals("Win32_BaseBoard", StringComparison.OrdinalIgnoreCase))
                properties["SerialNumber"] = BoardSerial();
        }

        public ManagementObject(ManagementScope scope, ManagementPath path, ObjectGetOptions options)
            : this(path.ClassName)
        {
        }

        public object this[string propertyName]
        {
            // An absent property throws KeyNotFoundException here, where System.Management throws
            // ManagementException.
            get { return properties[propertyName]; }
        }

        public IEnumerable<PropertyData> Properties
        {
            get { return properties.Select(p => new PropertyData(p.Key, p.Value)); }
        }

        // The first processor's vendor, family, model and stepping, as CPUID reports them.
        static string ProcessorId()
        {
            string[] keys = { "vendor_id", "cpu family", "model", "stepping" };
            string[] lines = File.ReadAllLines("/proc/cpuinfo");
            return string.Join("-", keys.Select(k => lines.Where(l => l.Split(':')[0].Trim() == k)
                                                          .Select(l => l.Split(':')[1].Trim())
                                                          .FirstOrDefault()));
        }

        static string BoardSerial()
        {
            foreach (string file in new[] { "/sys/class/dmi/id/board_serial", "/etc/machine-id" })
            {
                try
                {
                    string serial = File.ReadAllText(file).Trim();
                    if (serial.Length > 0)
                        return serial;
                }
                catch (Exception)
                {
                }
            }
            return "";
        }
    }

    public class ManagementObjectSearcher
    {
        readonly SelectQuery query;

        public ManagementObjectSearcher(SelectQuery query)
        {
            this.query = query;
        }

        public IEnumerable<ManagementObject> Get()
        {
            // Always one object, for any class; WMI gives one per instance, such as one per
            // processor.
            return new[] { new ManagementObject(query.ClassName) };
        }
    }
}
