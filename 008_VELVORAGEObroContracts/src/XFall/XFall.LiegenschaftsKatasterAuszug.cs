/*
 * Maps the portal's application for a land-registry extract onto classes for XmlSerializer. The
 * root element liegenschaftsKatasterAuszug.beantragen is named by XmlRoot because its dot cannot
 * appear in a C# name. It wraps one LiegenschaftsKatasterAuszug with the applicant, the cost
 * bearer, a note to the clerk and the parcels. Each parcel names itself through
 * GrundstuecksAuswahl and states what is wanted through BeantragungsTyp. Attached files travel as
 * Dokument with base64 content. Two choice members keep the element name in a separate
 * ItemElementName property.
 */
namespace XFall
{
    using System.Xml.Serialization;

    // The application for a land-registry extract as the portal sends it; members as
    // ServiceBwFileRepository (GEObüro.Data) reads them.

    [XmlType(AnonymousType = true, Namespace = "http://xoev.de/schemata/xfall_daten/4_0_0")]
    [XmlRoot("liegenschaftsKatasterauszug.beantragen", Namespace = "http://xoev.de/schemata/xfall_daten/4_0_0", IsNullable = false)]
    public partial class liegenschaftsKatasterauszugbeantragen
    {
        /// <summary>
        /// The only child of the root; XmlSerializer leaves it null when the element is missing.
        /// </summary>
        public LiegenschaftsKatasterAuszug liegenschaftsKatasterAuszug { get; set; }
    }

    [XmlType(Namespace = "http://xoev.de/schemata/xfall_daten/4_0_0")]
    public partial class LiegenschaftsKatasterAuszug : XFallDatensatz
    {
        /// <summary>
        /// XmlSerializer maps each property to a child element of the same name in the xfall
        /// namespace, so renaming a property stops it from being read.
        /// </summary>
        public string prozessId { get; set; }
        /// <summary>
        /// Applicant and invoice recipient share PersoenlicheAngaben, so name, organisation, phone
        /// and postal address are read the same way for both.
        /// </summary>
        public PersoenlicheAngaben antragsteller { get; set; }
        public Kostenuebernahme kostenuebernahme { get; set; }
        public string mitteilungAnSachbearbeiter { get; set; }

        /// <summary>
        /// XmlElement without a wrapper element makes each grundstueck a repeated direct child; an
        /// application naming two parcels gives an array of length two.
        /// </summary>
        [XmlElement("grundstueck")]
        public Grundstueck[] grundstueck { get; set; }
    }

    [XmlType(Namespace = "http://xoev.de/schemata/xfall_daten/4_0_0")]
    public partial class PersoenlicheAngaben
    {
        public string vorname { get; set; }
        public string name { get; set; }
        public string organisation { get; set; }
        /// <summary>
        /// Kontaktdaten holds only the phone number; XmlSerializer skips other contact elements as
        /// unknown.
        /// </summary>
        public Kontaktdaten kontaktdaten { get; set; }
        /// <summary>
        /// Anschrift is the postal address type of the basis file.
        /// </summary>
        public Anschrift anschrift { get; set; }
    }

    [XmlType(Namespace = "http://xoev.de/schemata/xfall_daten/4_0_0")]
    public partial class Kontaktdaten
    {
        public string telefonnummer { get; set; }
    }

    [XmlType(Namespace = "http://xoev.de/schemata/xfall_daten/4_0_0")]
    public partial class Kostenuebernahme
    {
        public PersoenlicheAngaben rechnungsEmpfaenger { get; set; }
        /// <summary>
        /// The signed declaration of cost acceptance, as an attached file.
        /// </summary>
        public Dokument kostenuebernahmeErklaerung { get; set; }
    }

    /// <summary>
    /// An attached file, its content base64-encoded in the XML.
    /// </summary>
    [XmlType(Namespace = "http://xoev.de/schemata/xfall_daten/4_0_0")]
    public partial class Dokument
    {
        public string dateiname { get; set; }

        /// <summary>
        /// DataType base64Binary makes XmlSerializer decode the element text into bytes when
        /// reading and encode them when writing.
        /// </summary>
        [XmlElement(DataType = "base64Binary")]
        public byte[] datei { get; set; }
    }

    [XmlType(Namespace = "http://xoev.de/schemata/xfall_daten/4_0_0")]
    public partial class Grundstueck
    {
        public string verwendungszweck { get; set; }
        public GrundstuecksAuswahl grundstuecksAuswahl { get; set; }
        public BeantragungsTyp beantragungsTyp { get; set; }
    }

    /// <summary>
    /// The parcel is named by one of address, parcel number or map section.
    /// </summary>
    [XmlType(Namespace = "http://xoev.de/schemata/xfall_daten/4_0_0")]
    public partial class GrundstuecksAuswahl
    {
        /// <summary>
        /// Three XmlElement attributes on one object member form a choice in which the element name
        /// picks the runtime type. Callers therefore test Item for Adresse, FlurstuecksNummer or
        /// Kartenauszug. No choice identifier is needed, since each name maps to its own type.
        /// </summary>
        [XmlElement("adresse", typeof(Adresse))]
        [XmlElement("flurstuecksNummer", typeof(FlurstuecksNummer))]
        [XmlElement("kartenauszug", typeof(Kartenauszug))]
        public object Item { get; set; }
    }

    [XmlType(Namespace = "http://xoev.de/schemata/xfall_daten/4_0_0")]
    public partial class Adresse
    {
        /// <summary>
        /// Same members as Anschrift but a separate type, so a parcel address and a person's postal
        /// address do not convert into each other.
        /// </summary>
        public string strasse { get; set; }
        public string nummer { get; set; }
        public string zusatz { get; set; }
        public string plz { get; set; }
        public string ort { get; set; }
    }

    [XmlType(Namespace = "http://xoev.de/schemata/xfall_daten/4_0_0")]
    public partial class FlurstuecksNummer
    {
        /// <summary>
        /// weitereFlurstuecksNummern is one string, not an array, so several further parcel numbers
        /// arrive as a single text.
        /// </summary>
        public string flurstuecksNummer { get; set; }
        public Gemarkung gemarkung { get; set; }
        public string weitereFlurstuecksNummern { get; set; }
    }

    [XmlType(Namespace = "http://xoev.de/schemata/xfall_daten/4_0_0")]
    public partial class Gemarkung
    {
        public string nummer { get; set; }
        public string bezeichnung { get; set; }
    }

    [XmlType(Namespace = "http://xoev.de/schemata/xfall_daten/4_0_0")]
    public partial class Kartenauszug
    {
        /// <summary>
        /// A map section used as the parcel selection arrives as an attached file with a note.
        /// </summary>
        public Dokument kartenausschnitt { get; set; }
        public string anmerkung { get; set; }
    }

    [XmlType(Namespace = "http://xoev.de/schemata/xfall_daten/4_0_0")]
    public partial class BeantragungsTyp
    {
        /// <summary>
        /// Each kind of request is its own property, so an application may carry a text extract, a
        /// map or both; a kind not asked for stays null.
        /// </summary>
        public TextAuszugBeantragung textAuszug { get; set; }
        public KartenBeantragung karte { get; set; }
    }

    [XmlType(Namespace = "http://xoev.de/schemata/xfall_daten/4_0_0")]
    public partial class TextAuszugBeantragung
    {
        /// <summary>
        /// Each flag is a plain bool, so an element missing from the XML reads as false, the same
        /// as one sent as false.
        /// </summary>
        public bool bestandsNachweis { get; set; }
        public bool flurstuecksNachweis { get; set; }
        public bool flurstuecksNachweisMitBodenschaetzung { get; set; }
        public bool flurstuecksUndEigentumsNachweis { get; set; }
        public bool flurstuecksUndEigentumsNachweisMitBodenschaetzung { get; set; }
        public bool grundstuecksNachweis { get; set; }
        /// <summary>
        /// Text extract and map request each carry their own justification.
        /// </summary>
        public BerechtigtesInteresseOderVollmacht berechtigtesInteresseOderVollmacht { get; set; }
    }

    [XmlType(Namespace = "http://xoev.de/schemata/xfall_daten/4_0_0")]
    public partial class KartenBeantragung
    {
        public LiegenschaftsKarte liegenschaftsKarte { get; set; }
        public Ergaenzung ergaenzung { get; set; }
        public BerechtigtesInteresseOderVollmacht berechtigtesInteresseOderVollmacht { get; set; }
    }

    /// <summary>
    /// The chosen element (ItemElementName) names the output format; its content is the map section
    /// needed.
    /// </summary>
    [XmlType(Namespace = "http://xoev.de/schemata/xfall_daten/4_0_0")]
    public partial class LiegenschaftsKarte
    {
        /// <summary>
        /// All five element names map to the same type, so the type alone cannot tell them apart.
        /// XmlChoiceIdentifier makes the serializer keep the name in ItemElementName. For example,
        /// a pdf element sets ItemElementName to the pdf member of ItemChoiceType1 and Item to a
        /// LiegenschaftsKarteBenoetigterKartenausschnitt.
        /// </summary>
        [XmlElement("dxf", typeof(LiegenschaftsKarteBenoetigterKartenausschnitt))]
        [XmlElement("nas", typeof(LiegenschaftsKarteBenoetigterKartenausschnitt))]
        [XmlElement("nasMitEigentuemerDaten", typeof(LiegenschaftsKarteBenoetigterKartenausschnitt))]
        [XmlElement("papier", typeof(LiegenschaftsKarteBenoetigterKartenausschnitt))]
        [XmlElement("pdf", typeof(LiegenschaftsKarteBenoetigterKartenausschnitt))]
        [XmlChoiceIdentifier("ItemElementName")]
        public object Item { get; set; }

        /// <summary>
        /// XmlIgnore keeps this tag out of the XML; when writing, the serializer takes the element
        /// name from it, so it must be set to the format wanted.
        /// </summary>
        [XmlIgnore]
        public ItemChoiceType1 ItemElementName { get; set; }
    }

    [XmlType(Namespace = "http://xoev.de/schemata/xfall_daten/4_0_0")]
    public partial class LiegenschaftsKarteBenoetigterKartenausschnitt
    {
        public Dokument benoetigterKartenausschnitt { get; set; }
    }

    [XmlType(Namespace = "http://xoev.de/schemata/xfall_daten/4_0_0")]
    public partial class Ergaenzung
    {
        public string weitereAngaben { get; set; }
        public Dokument ergaenzendesDokument { get; set; }
    }

    /// <summary>
    /// The chosen element (ItemElementName) names the reason; a power of attorney carries its
    /// document, the other reasons a text.
    /// </summary>
    [XmlType(Namespace = "http://xoev.de/schemata/xfall_daten/4_0_0")]
    public partial class BerechtigtesInteresseOderVollmacht
    {
        /// <summary>
        /// Five names map to string and only vollmacht to Vollmacht. For the string reasons, only
        /// ItemElementName tells which reason the text belongs to, and Item is a Vollmacht only
        /// when ItemElementName names vollmacht.
        /// </summary>
        [XmlElement("eigentuemer", typeof(string))]
        [XmlElement("erbbauberechtigt", typeof(string))]
        [XmlElement("gefahrFuerGrundstueck", typeof(string))]
        [XmlElement("sonstiges", typeof(string))]
        [XmlElement("vollmacht", typeof(Vollmacht))]
        [XmlElement("vorhandenerEintrag", typeof(string))]
        [XmlChoiceIdentifier("ItemElementName")]
        public object Item { get; set; }

        /// <summary>
        /// A choice enum of its own, separate from ItemChoiceType1 used by LiegenschaftsKarte.
        /// </summary>
        [XmlIgnore]
        public ItemChoiceType ItemElementName { get; set; }
    }

    [XmlType(Namespace = "http://xoev.de/schemata/xfall_daten/4_0_0")]
    public partial class Vollmacht
    {
        /// <summary>
        /// The power of attorney arrives as an attached file with base64 content.
        /// </summary>
        public Dokument vollmachtDokument { get; set; }
    }
}
