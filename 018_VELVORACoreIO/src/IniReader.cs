using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace VELVORA.Core.IO
{
    /// <summary>
    /// Reads an ini file: "[Abschnitt]" lines open a section, "name=wert" lines fill it, and
    /// empty lines and lines starting with ';' are skipped. Names and sections ignore case.
    /// </summary>
    public class IniReader
    {
        private readonly Dictionary<string, List<IniFile.NameWertPaar>> abschnitte =
            new Dictionary<string, List<IniFile.NameWertPaar>>(StringComparer.OrdinalIgnoreCase);

        public IniReader(string iniDatei)
        {
            List<IniFile.NameWertPaar> abschnitt = null;
            foreach (string zeile in File.ReadAllLines(iniDatei, Encoding.Default))
            {
                string line = zeile.Trim();
                if (line.Length == 0 || line.StartsWith(";"))
                    continue;
                if (line.StartsWith("[") && line.EndsWith("]"))
                {
                    string name = line.Substring(1, line.Length - 2).Trim();
                    if (!abschnitte.TryGetValue(name, out abschnitt))
                        abschnitte.Add(name, abschnitt = new List<IniFile.NameWertPaar>());
                    continue;
                }
                if (abschnitt == null)
                    continue;
                checkWertePaarFormat(line);
                int i = line.IndexOf('=');
                abschnitt.Add(new IniFile.NameWertPaar(line.Substring(0, i).Trim(), line.Substring(i + 1).Trim()));
            }
        }

        /// <summary>
        /// A line in a section must hold a name before its '='.
        /// </summary>
        protected virtual void checkWertePaarFormat(String line)
        {
            if (line.IndexOf('=') <= 0)
                throw new FormatException(string.Format("Das Wertepaar '{0}' hat nicht das richtige Format.", line));
        }

        /// <summary>
        /// The value of the first entry of that name, or null when the section or name is missing.
        /// </summary>
        public string getValue(string abschnitt, string name)
        {
            return GetPaare(abschnitt).FirstOrDefault(p => string.Equals(p.name, name, StringComparison.OrdinalIgnoreCase))?.wert;
        }

        public string[] GetKeys(string abschnitt)
        {
            return GetPaare(abschnitt).Select(p => p.name).ToArray();
        }

        private IEnumerable<IniFile.NameWertPaar> GetPaare(string abschnitt)
        {
            return abschnitte.TryGetValue(abschnitt, out var paare) ? paare : Enumerable.Empty<IniFile.NameWertPaar>();
        }
    }
}
