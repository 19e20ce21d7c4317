/*
 * Fills the given dictionary with the default grid layouts for the "Auftrag" and "Adresse" views.
 * Each layout is read as text from an embedded XML resource and deserialized into grid control
 * settings. Entries already in the dictionary are cleared first.
 */
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using VELVORA.Core.Forms.Settings;
using VELVORA.Core.Xml;

namespace VELVORA.GEObüro.Suche.Initializers
{
    public class DefaultBarSettingsInitializer
    {
        public DefaultBarSettingsInitializer(Dictionary<string, object> defaultBarSettings)
        {
            defaultBarSettings.Clear();

            defaultBarSettings.Add("Auftrag", this.GetGridSettings("Auftrag.xml"));
            defaultBarSettings.Add("Adresse", this.GetGridSettings("Adresse.xml"));
        }

        private object GetGridSettings(string fileName)
        {
            return Serializer.XmlTo(this.GetFileContent(fileName),
                typeof(GridControlSettings<GridControlSettings<string>[]>));
        }

        private string GetFileContent(string xmlFileName)
        {
            // Looks the resource up in this class's assembly under
            // "VELVORA.GEObüro.Suche.DefaultAnsichten." plus the file name. When none is found, an
            // empty string is returned.
            Stream reader = Assembly.GetAssembly(this.GetType()).GetManifestResourceStream("VELVORA.GEObüro.Suche.DefaultAnsichten." + xmlFileName);

            string ret = string.Empty;
            if (reader != null)
            {
                using (StreamReader s = new StreamReader(reader))
                {
                    ret = s.ReadToEnd();
                }
            }

            return ret;
        }
    }
}
