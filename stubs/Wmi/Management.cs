// Stand-in for WMI (System.Management) off Windows. It answers "SELECT UUID FROM
// Win32_ComputerSystemProduct" with this machine's own machine id; any other class has no objects.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;

namespace System.Management
{
    public class ManagementObject
    {
        private readonly Dictionary<string, object> properties;

        internal ManagementObject(Dictionary<string, object> properties) { this.properties = properties; }

        public object this[string propertyName] { get { return properties[propertyName]; } }
    }

    public class ManagementObjectCollection : IEnumerable
    {
        private readonly List<ManagementObject> objects;

        internal ManagementObjectCollection(List<ManagementObject> objects) { this.objects = objects; }

        public IEnumerator GetEnumerator() { return objects.GetEnumerator(); }
    }

    public class ManagementObjectSearcher : IDisposable
    {
        private readonly string query;

        public ManagementObjectSearcher(string queryString) { query = queryString; }

        public ManagementObjectCollection Get()
        {
            List<ManagementObject> objects = new List<ManagementObject>();
            // Only the class name is used: the selected properties are ignored and any class but
            // Win32_ComputerSystemProduct gives no objects, whereas real WMI queries the named
            // class and properties.
            Match m = Regex.Match(query, @"^\s*SELECT\s+(.+?)\s+FROM\s+(\w+)\s*$", RegexOptions.IgnoreCase);
            if (m.Success && m.Groups[2].Value.Equals("Win32_ComputerSystemProduct", StringComparison.OrdinalIgnoreCase))
            {
                Dictionary<string, object> product = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
                product["UUID"] = new Guid(File.ReadAllText("/etc/machine-id").Trim()).ToString().ToUpperInvariant();
                objects.Add(new ManagementObject(product));
            }
            return new ManagementObjectCollection(objects);
        }

        public void Dispose() { }
    }
}
