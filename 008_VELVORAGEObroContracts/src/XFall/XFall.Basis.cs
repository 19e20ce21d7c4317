/*
 * Declares partial classes of the xfall_daten 4.0.0 schema. Each is tied to that XML namespace by
 * XmlType, so XmlSerializer matches their elements there. Being partial, they can be extended by
 * other declarations of the same classes. Only Anschrift has members here: street, number,
 * addition, postcode and town as strings.
 */
namespace XFall
{
    using System.Xml.Serialization;

    // Types of the xfall_daten schema that the generated classes beside this file name; they carry
    // only the members the program reads.

    [XmlType(Namespace = "http://xoev.de/schemata/xfall_daten/4_0_0")]
    public partial class Identifikator
    {
    }

    [XmlType(Namespace = "http://xoev.de/schemata/xfall_daten/4_0_0")]
    public partial class Anschrift
    {
        public string strasse { get; set; }
        public string nummer { get; set; }
        public string zusatz { get; set; }
        public string plz { get; set; }
        public string ort { get; set; }
    }

    [XmlType(TypeName = "Code.Staat", Namespace = "http://xoev.de/schemata/xfall_daten/4_0_0")]
    public partial class CodeStaat : Code
    {
    }

    [XmlType(Namespace = "http://xoev.de/schemata/xfall_daten/4_0_0")]
    public partial class Staat
    {
    }

    [XmlType(Namespace = "http://xoev.de/schemata/xfall_daten/4_0_0")]
    public partial class Betrieb
    {
    }

    [XmlType(Namespace = "http://xoev.de/schemata/xfall_daten/4_0_0")]
    public partial class Genehmigung
    {
    }

    [XmlType(Namespace = "http://xoev.de/schemata/xfall_daten/4_0_0")]
    public partial class Folgenachricht
    {
    }
}
