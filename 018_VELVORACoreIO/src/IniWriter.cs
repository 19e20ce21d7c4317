using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace VELVORA.Core.IO
{
    /// <summary>
    /// Writes an ini file in the form IniReader reads: a "[Abschnitt]" line per section, in the
    /// order the sections were first used, followed by its "name=wert" lines.
    /// </summary>
    public class IniWriter
    {
        private readonly List<KeyValuePair<string, List<IniFile.NameWertPaar>>> abschnitte =
            new List<KeyValuePair<string, List<IniFile.NameWertPaar>>>();

        public void AddKeyValue(string abschnitt, string name, string wert)
        {
            var paare = abschnitte.FirstOrDefault(a => string.Equals(a.Key, abschnitt, StringComparison.OrdinalIgnoreCase)).Value;
            if (paare == null)
                abschnitte.Add(new KeyValuePair<string, List<IniFile.NameWertPaar>>(abschnitt, paare = new List<IniFile.NameWertPaar>()));
            paare.Add(new IniFile.NameWertPaar(name, wert));
        }

        public void Write(string iniDatei)
        {
            var text = new StringBuilder();
            foreach (var abschnitt in abschnitte)
            {
                text.AppendLine("[" + abschnitt.Key + "]");
                foreach (var paar in abschnitt.Value)
                    text.AppendLine(paar.name + "=" + paar.wert);
            }
            File.WriteAllText(iniDatei, text.ToString(), Encoding.Default);
        }
    }
}
