using VELVORA.PortalSnExport.Model.PortalSn;
using System.Xml.Serialization;

namespace PortalSNExport.Model.PortalSn
{
    public interface IangabenVerwaltungsaktTypeRowItem : IEmptyCheckProperties
    {
        bool? keinVerwaltungakt { get; }
        string bestandskraftVerwaltungsakt { get; }
        bool? offenlegung { get; }
        bool? rechtsbehelfEingelegt { get; }
        bool? verzichtAufRechtsbehelf { get; }
    }

    public interface IanlagenType : IEmptyCheckProperties
    {
        string abweichungNameAdresse { get; set; }
        string ap { get; set; }
        string bda { get; set; }
        string strittigeGrenze { get; set; }
        string strittigeGrenzeHinweis { get; set; }
        string katasterfehler { get; set; }
        string katasterfehlerHinweis { get; set; }
        string ffa { get; set; }
        string ffUebersicht { get; set; }
        string sonstiges { get; set; }
    }

    public interface IaufnahmeNutzungFlurstueckRowItem : IEmptyCheckProperties
    {
        string[] flurstuecke { get; set; }
        string hinweis { get; }
    }

    public interface IauftragsGebietType : IEmptyCheckProperties
    {
        string wkt { get; set; }
    }

    public interface IausfuehrendeStelleType : IEmptyCheckProperties
    {
        string geschaeftsbuchNummer { get; set; }
        string geschaeftsbuchNummerLfdNr { get; set; }
        kontaktType kontakt { get; set; }
        string schluessel { get; set; }
    }

    public interface IbevollmaechtigterItemType : IEmptyCheckProperties
    {
        string[] flurstuecke { get; set; }
        string[] vertreteneEigentuemer { get; set; }
    }

    public enum UebernahmegebuehrenElementType
    {
        [XmlEnum("abmarkungGrenzpunkte")]
        AbmarkungGrenzpunkte,

        [XmlEnum("aufnahmeGebaeude")]
        AufnahmeGebaeude,

        [XmlEnum("aufnahmeNutzungFlurstueck")]
        AufnahmeNutzungFlurstueck,

        [XmlEnum("grenzwiederherstellung")]
        Grenzwiederherstellung,

        [XmlEnum("langgestreckteAnlage")]
        LanggestreckteAnlage,

        [XmlEnum("flurstuecksBildung")]
        FlurstuecksBildung,

        [XmlEnum("sicherungGrenzmarken")]
        SicherungGrenzmarken,

        [XmlEnum("sonderung")]
        Sonderung,
    }

    public interface IkontaktType : IEmptyCheckProperties
    {
        adresseType adresse { get; set; }
        string email { get; set; }
        string hinweis { get; set; }
        string name { get; set; }
        string organisation { get; set; }
        string telefon { get; set; }
        string vorname { get; set; }
    }

    public interface IkostenschuldnerItemType : IEmptyCheckProperties
    {
        angabeUebernahmegebuehrenType angabeUebernahmegebuehren { get; set; }
    }

    public interface IuebernehmendeStelleType : IEmptyCheckProperties
    {
        string geschaeftsbuchNummer { get; set; }
        kontaktType kontakt { get; set; }
        string schluessel { get; set; }
    }

    [System.Serializable()]
    [System.CodeDom.Compiler.GeneratedCode("xsd", "4.8.3928.0")]
    [System.Xml.Serialization.XmlType(Namespace = "https://svn.landesvermessung.sachsen.de/dms-karibu/auftrag/v0.7")]
    public enum flurstuecksDichteType
    {
        [System.Xml.Serialization.XmlEnum("bis 5")]
        bis5,

        [System.Xml.Serialization.XmlEnum("über 5 bis 15")]
        über5bis15,

        [System.Xml.Serialization.XmlEnum("über 15")]
        über15,
    }

    [System.Serializable()]
    [System.CodeDom.Compiler.GeneratedCode("xsd", "4.8.3928.0")]
    [System.Xml.Serialization.XmlType(Namespace = "https://svn.landesvermessung.sachsen.de/dms-karibu/auftrag/v0.7")]
    public enum flurstuecksBildungKategorieType
    {
        I,

        II,

        III,

        IV,
    }

    [System.Serializable()]
    [System.CodeDom.Compiler.GeneratedCode("xsd", "4.8.3928.0")]
    [System.Xml.Serialization.XmlType(Namespace = "https://svn.landesvermessung.sachsen.de/dms-karibu/auftrag/v0.7")]
    public enum anlageLangKategorieType
    {
        I,

        II,

        III,
    }
}
