/*
 * Holds the ZUGFeRD version, profile and syntax format detected for one e-invoice XML file.
 */
using s2industries.ZUGFeRD;

namespace VELVORA.GEObüro.IO.ERechnungen
{
    public class ERechnungFileDefinition
    {
        public ZUGFeRDVersion Version { get; set; }
        public Profile Profile { get; set; }
        public ZUGFeRDFormats Format { get; set; }
    }
}
