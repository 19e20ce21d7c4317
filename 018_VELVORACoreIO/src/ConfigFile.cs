/*
 * Keeps a case-insensitive map of source paths to target paths in an XML file whose root holds
 * Path elements with key and value attributes. Every lookup or update rereads the whole file, and
 * AddOrUpdatePathMapping then rewrites it in full.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace VELVORA.Core.IO
{
    public class ConfigFile
    {
        public static Dictionary<string, string> ReadPathMappings(string configFile)
        {
            var mappings = new Dictionary<string, string>(System.StringComparer.OrdinalIgnoreCase);
            // A missing file gives an empty map rather than an error.
            if (!File.Exists(configFile)) return mappings;

            try
            {
                var doc = XDocument.Load(configFile);
                var pathEntries = doc.Root?.Elements("Path");

                if (pathEntries == null)
                    return mappings;

                foreach (var entry in pathEntries)
                {
                    var key = entry.Attribute("key")?.Value;
                    var value = entry.Attribute("value")?.Value;

                    // Entries with a missing or empty key or value are skipped; a later key equal
                    // to an earlier one, ignoring case, overwrites it.
                    if (!string.IsNullOrEmpty(key) && !string.IsNullOrEmpty(value))
                        mappings[key] = value;
                }
            }
            catch (System.Exception) { }

            return mappings;
        }
        public static void WritePathMappings(string configFile, Dictionary<string, string> mappings)
        {
            // The root name written here is not checked on reading, where only the Path children
            // count.
            var doc = new XDocument(
                new XElement("PathMappings",
                    from kvp in mappings
                    select new XElement("Path",
                        new XAttribute("key", kvp.Key),
                        new XAttribute("value", kvp.Value)
                    )
                )
            );

            var directory = Path.GetDirectoryName(configFile);
            // A bare file name has no directory part, so no directory is created.
            if (!string.IsNullOrEmpty(directory) && !Directory.Exists(directory))
            {
                Directory.CreateDirectory(directory);
            }

            doc.Save(configFile);
        }

        public static void AddOrUpdatePathMapping(string configFile, string sourcePath, string targetPath)
        {
            var mappings = ReadPathMappings(configFile);
            // A key matching sourcePath ignoring case gets the new target, while the key keeps its
            // earlier spelling.
            mappings[sourcePath] = targetPath;
            WritePathMappings(configFile, mappings);
        }

        public static string GetTargetPath(string configFile, string sourcePath)
        {
            var mappings = ReadPathMappings(configFile);
            // Returns null when no mapping exists.
            return mappings.TryGetValue(sourcePath, out var targetPath) ? targetPath : null;
        }
    }
}
