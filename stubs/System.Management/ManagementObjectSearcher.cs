// Stands in for WMI (System.Management), which does not run under Mono, with only what the
// Installation Check Tool calls. A query "SELECT * FROM <class> [WHERE <property> = '<value>']" is
// answered from the stand-in machine's instances of <class>, read anew from the file <class>.txt
// in the folder that WMI_STAND_IN_DIR names: "Property=Value" lines, a blank line between instances.
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;

namespace System.Management
{
    /// <summary>
    /// Runs a WQL query over the stand-in machine's instances.
    /// </summary>
    public class ManagementObjectSearcher
    {
        private static readonly Regex _select = new Regex(
            @"^\s*SELECT\s+\*\s+FROM\s+(\w+)(\s+WHERE\s+(\w+)\s*=\s*'([^']*)')?\s*$", RegexOptions.IgnoreCase);
        private string _query;

        public ManagementObjectSearcher(string query)
        {
            _query = query;
        }

        /// <summary>
        /// The stand-in has one namespace, so the scope is not read.
        /// </summary>
        public ManagementObjectSearcher(string scope, string query)
            : this(query)
        { }

        /// <summary>
        /// The instances of the query's class that meet its WHERE clause; WQL compares strings
        /// without regard to case. A class with no file has no instances.
        /// </summary>
        public ManagementObjectCollection Get()
        {
            Match query = _select.Match(_query);
            if (!query.Success)
                throw new ArgumentException("Invalid query: " + _query);

            List<ManagementObject> instances = new List<ManagementObject>();
            string file = Path.Combine(Environment.GetEnvironmentVariable("WMI_STAND_IN_DIR") ?? "", query.Groups[1].Value + ".txt");
            if (!File.Exists(file))
                return new ManagementObjectCollection(instances);

            foreach (string text in File.ReadAllText(file).Replace("\r", "").Split(new[] { "\n\n" }, StringSplitOptions.RemoveEmptyEntries))
            {
                if (text.Trim() == "")
                    continue;
                ManagementObject instance = new ManagementObject(text);
                if (!query.Groups[2].Success ||
                    String.Equals(instance[query.Groups[3].Value] as string, query.Groups[4].Value, StringComparison.OrdinalIgnoreCase))
                    instances.Add(instance);
            }
            return new ManagementObjectCollection(instances);
        }
    }

    /// <summary>
    /// The instances a query found.
    /// </summary>
    public class ManagementObjectCollection : IEnumerable
    {
        private List<ManagementObject> _instances;

        internal ManagementObjectCollection(List<ManagementObject> instances)
        {
            _instances = instances;
        }

        public IEnumerator GetEnumerator()
        {
            return _instances.GetEnumerator();
        }
    }

    /// <summary>
    /// One instance: its properties by name, without regard to case.
    /// </summary>
    public class ManagementObject
    {
        private Dictionary<string, object> _properties = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

        internal ManagementObject(string text)
        {
            foreach (string line in text.Split('\n'))
            {
                int equals = line.IndexOf('=');
                if (equals > 0)
                    _properties[line.Substring(0, equals).Trim()] = line.Substring(equals + 1).Trim();
            }
        }

        /// <summary>
        /// The property's value, or null where the instance lacks it.
        /// </summary>
        public object this[string propertyName]
        {
            get
            {
                object value;
                return _properties.TryGetValue(propertyName, out value) ? value : null;
            }
        }
    }
}
