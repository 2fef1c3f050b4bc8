// Stand-in for the SNMP library (see Data.cs): names of OIDs read from the MIB modules in a folder.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace Lextm.SharpSnmpLib.Mib
{
    public sealed class MIBObjectRegistry
    {
        private static readonly Regex Comment = new Regex("--.*$", RegexOptions.Multiline);
        private static readonly Regex Definition = new Regex(
            @"(?<name>[a-zA-Z][\w-]*)\s+(?:OBJECT\s+IDENTIFIER|OBJECT-TYPE|NOTIFICATION-TYPE|MODULE-IDENTITY|OBJECT-IDENTITY)\b(?!\s*(?:,|FROM\b))" +
            @"(?:(?!::=).)*::=\s*\{\s*(?<parent>[a-zA-Z][\w-]*)\s+(?<number>\d+)\s*\}", RegexOptions.Singleline);

        private readonly Dictionary<string, string> names = new Dictionary<string, string>();

        public MIBObjectRegistry(string folder)
        {
            Dictionary<string, string> oids = new Dictionary<string, string>
            {
                { "iso", "1" }, { "org", "1.3" }, { "dod", "1.3.6" }, { "internet", "1.3.6.1" },
                { "directory", "1.3.6.1.1" }, { "mgmt", "1.3.6.1.2" }, { "mib-2", "1.3.6.1.2.1" },
                { "transmission", "1.3.6.1.2.1.10" }, { "experimental", "1.3.6.1.3" }, { "private", "1.3.6.1.4" },
                { "enterprises", "1.3.6.1.4.1" }, { "security", "1.3.6.1.5" }, { "snmpV2", "1.3.6.1.6" },
                { "snmpDomains", "1.3.6.1.6.1" }, { "snmpProxys", "1.3.6.1.6.2" }, { "snmpModules", "1.3.6.1.6.3" }
            };
            List<Match> pending = Directory.GetFiles(folder)
                .SelectMany(file => Definition.Matches(Comment.Replace(File.ReadAllText(file), "")).Cast<Match>())
                .ToList();
            // A definition may name a parent defined further on or in another file.
            bool resolved = true;
            while (resolved)
            {
                resolved = false;
                foreach (Match m in pending.ToList())
                {
                    string parent;
                    if (oids.TryGetValue(m.Groups["parent"].Value, out parent))
                    {
                        oids[m.Groups["name"].Value] = parent + "." + m.Groups["number"].Value;
                        pending.Remove(m);
                        resolved = true;
                    }
                }
            }
            foreach (KeyValuePair<string, string> oid in oids)
                names[oid.Value] = oid.Key;
        }

        /// <summary>The name of a known OID, else the OID in dotted form.</summary>
        public string GetDescription(uint[] id)
        {
            string dotted = string.Join(".", id);
            string name;
            return names.TryGetValue(dotted, out name) ? name : dotted;
        }
    }
}
