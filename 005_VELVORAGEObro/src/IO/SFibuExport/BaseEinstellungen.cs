using System.ComponentModel;
using VELVORA.Core.ComponentModel;

namespace VELVORA.GEObüro.IO.SFibuExport
{
    /// <summary>Die Basisklasse von Konfigurationen einzelner Übergabewege.</summary>
    [TypeConverter(typeof(ExtendedPropertyConverter))]
    public class BaseEinstellungen
    {
        /// <summary>
        /// Empty text keeps the property grid from showing the type name in the collapsed row of an
        /// expandable settings object.
        /// </summary>
        public override string ToString()
        {
            return "";
        }

        /// <summary>HopsiFox-Konvertierung. Liest einen fehlenden Wert aus(hop_parameter) aus und überschreibt diesen.</summary>
        /// <param name="s">Der Wert des Übergabewegs.</param>
        /// <param name="name">Der Name des Parameter-Schlüssels.</param>
        protected void evtlConvert(ref string s, string name)
        {
            // Only null triggers the read; an empty string counts as a value, so the parameter is
            // fetched at most once per field.
            if (s == null)
                s = Parameter.ReadInstallation(name, false);
        }
    }
}
