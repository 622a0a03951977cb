// Stand-in for WMI (System.Management), which these machines lack and Mono does not implement.
// It answers the detector's queries from the JSON machine description named by WMI_DATA: an object
// of WMI namespaces, each an object of class names, each an array of instances (property name to
// value). Only the members that src/Program.cs calls are here.
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using System.Web.Script.Serialization;

namespace System.Management
{
    public class ManagementObjectSearcher : IDisposable
    {
        // SELECT * or SELECT P1, P2, FROM one class, with an optional WHERE Prop = value.
        private static readonly Regex Wql = new Regex(@"^\s*SELECT\s+.+?\s+FROM\s+(\w+)(?:\s+WHERE\s+(\w+)\s*=\s*('[^']*'|""[^""]*""|\w+))?\s*$", RegexOptions.IgnoreCase);
        private readonly string scope;
        private readonly string query;

        public ManagementObjectSearcher(string queryString) : this(@"root\cimv2", queryString) { }

        public ManagementObjectSearcher(string scope, string queryString)
        {
            this.scope = scope;
            query = queryString;
        }

        public ManagementObjectCollection Get()
        {
            Match match = Wql.Match(query);
            if (!match.Success) throw new ArgumentException("Invalid query: " + query);
            string path = Environment.GetEnvironmentVariable("WMI_DATA");
            if (string.IsNullOrEmpty(path)) throw new InvalidOperationException("WMI_DATA names no machine description.");
            var machine = (IDictionary<string, object>)new JavaScriptSerializer().DeserializeObject(File.ReadAllText(path));
            var classes = Find(machine, scope) as IDictionary<string, object>;
            if (classes == null) throw new ArgumentException("Invalid namespace: " + scope);
            var instances = Find(classes, match.Groups[1].Value) as object[];
            if (instances == null) throw new ArgumentException("Invalid class: " + match.Groups[1].Value);
            var results = new List<ManagementObject>();
            foreach (IDictionary<string, object> instance in instances)
            {
                // The value is compared as text without regard to case: 'C:' matches C:, True matches true.
                if (match.Groups[2].Success && !string.Equals(Convert.ToString(Find(instance, match.Groups[2].Value), CultureInfo.InvariantCulture), match.Groups[3].Value.Trim('\'', '"'), StringComparison.OrdinalIgnoreCase))
                    continue;
                results.Add(new ManagementObject(instance));
            }
            return new ManagementObjectCollection(results);
        }

        public void Dispose() { }

        // Namespaces, classes and properties match without regard to case; a missing name gives null.
        internal static object Find(IDictionary<string, object> values, string name)
        {
            foreach (var pair in values)
                if (string.Equals(pair.Key, name, StringComparison.OrdinalIgnoreCase))
                    return pair.Value;
            return null;
        }
    }

    public class ManagementObjectCollection : IEnumerable, IDisposable
    {
        private readonly List<ManagementObject> items;

        internal ManagementObjectCollection(List<ManagementObject> items)
        {
            this.items = items;
        }

        public IEnumerator GetEnumerator()
        {
            return items.GetEnumerator();
        }

        public void Dispose() { }
    }

    public class ManagementObject : IDisposable
    {
        private readonly IDictionary<string, object> properties;

        internal ManagementObject(IDictionary<string, object> properties)
        {
            this.properties = properties;
        }

        public object this[string propertyName]
        {
            get { return ManagementObjectSearcher.Find(properties, propertyName); }
        }

        public void Dispose() { }
    }

    public static class ManagementDateTimeConverter
    {
        // DMTF text: yyyyMMddHHmmss.ffffff, then the UTC offset in minutes with its sign (+000).
        public static DateTime ToDateTime(string dmtfDate)
        {
            DateTime time = DateTime.ParseExact(dmtfDate.Substring(0, 21), "yyyyMMddHHmmss.ffffff", CultureInfo.InvariantCulture);
            int offset = int.Parse(dmtfDate.Substring(21), NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture);
            return DateTime.SpecifyKind(time.AddMinutes(-offset), DateTimeKind.Utc).ToLocalTime();
        }
    }
}
