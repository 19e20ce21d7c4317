/*
 * Declares the enums ImportAktion, KontoTyp, LizenzStatus, RechnungsArten, StartModi, ViewTypes,
 * VorgangsStatus, Vorgangsart, WrapperTyp and Zugriffsrechte. KontoTyp, RechnungsArten,
 * Vorgangsart and part of VorgangsStatus use explicit integers. The rest number themselves from 0
 * in declaration order, so inserting a member shifts every later value. Display text comes either
 * from the System.ComponentModel Description attribute or from MultiLang's ml_Description, which
 * takes a number and a text. GenericEnumConverter is attached to RechnungsArten and
 * VorgangsStatus.
 */
using System.ComponentModel;
using VELVORA.Core.ComponentModel;
using MultiLang;

namespace VELVORA.GEObüro.Contracts
{
    /// <summary>
    /// The members are lower-case and implicit: umbenennen is 0 and löschen is 1, so
    /// default(ImportAktion) is umbenennen.
    /// </summary>
    public enum ImportAktion
    {
        umbenennen,
        löschen
    }

    /// <summary>
    /// Values start at 2 and run to 7, with no member for 0 or 1, so default(KontoTyp) or a cast of
    /// 0 or 1 gives a value that Enum.IsDefined rejects. Unlike RechnungsArten and VorgangsStatus,
    /// there is no TypeConverter attribute here.
    /// </summary>
    public enum KontoTyp
    {
        /// <summary>
        /// Description texts can differ from member names: Bank reads as Bankkonto and Kostenkonto
        /// as Aufwandskonto, so a lookup by display text and a lookup by name are not
        /// interchangeable.
        /// </summary>
        [Description("Bankkonto")]
        Bank = 2,

        /// <summary>
        /// Kostenkonto is 3; renaming the member keeps that number, but changing the 3 changes what
        /// any stored 3 maps to.
        /// </summary>
        [Description("Aufwandskonto")]
        Kostenkonto = 3,

        /// <summary>
        /// Erlöskonto is 4 here, while Zugriffsrechte has its own Erlöskonto with an unrelated
        /// implicit value, so convert between the two only by name, never by number.
        /// </summary>
        [Description("Erlöskonto")]
        Erlöskonto = 4,

        [Description("Kreditor")]
        Kreditor = 5,

        [Description("Debitor")]
        Debitor = 6,

        /// <summary>
        /// Anlagen = 7 is the highest value. A new member needs a fresh number, because C# accepts
        /// duplicate values and Enum.ToString then returns one of the matching names with no
        /// guaranteed choice.
        /// </summary>
        [Description("Anlagen")]
        Anlagen = 7,
    }

    /// <summary>
    /// Implicit numbering: Gekauft 0, Demo 1, DemoAbgelaufen 2. Because Gekauft is 0,
    /// default(LizenzStatus) and any zero-initialized field read as Gekauft until they are set.
    /// </summary>
    public enum LizenzStatus
    {
        Gekauft,
        Demo,
        /// <summary>
        /// Appending after DemoAbgelaufen keeps the three existing values; inserting a member
        /// before it shifts them.
        /// </summary>
        DemoAbgelaufen
    }

    /// <summary />
    [TypeConverter(typeof(GenericEnumConverter))]
    public enum RechnungsArten
    {
        /// <summary />
        [ml_Description(4559, "Angebot")]
        Angebot = 0,

        /// <summary />
        [ml_Description(5486, "Auftragsbestätigung")]
        Auftragsbestätigung = 1,

        /// <summary />
        [ml_Description(5487, "Lieferschein")]
        Lieferschein = 2,

        /// <summary />
        [ml_Description(1018, "Dokument")]
        Dokument = 3,

        /// <summary />
        [ml_Description(4562, "Nebenrechnung")]
        Nebenrechnung = 4,

        /// <summary />
        [ml_Description(5488, "Abschlagsrechnung")]
        Abschlagsrechnung = 5,

        /// <summary />
        [ml_Description(4560, "Schlussrechnung")]
        Schlußrechnung = 6,

        /// <summary />
        [ml_Description(2060, "Ansatz")]
        Ansatz = 7,

        /// <summary />
        [Description("Angebot (gerundet)")]
        Angebot_Runden = 8,

        /// <summary />
        [System.ComponentModel.Browsable(false)]
        Stornierung = 9,

        // the further outputs that the program's invoice screen and output list name
        Nix = 10,
        /// <summary>
        /// Like Nix above, ON_Frankfurt through Testdruck have explicit, consecutive values up to
        /// 19 and carry neither Description nor ml_Description, so readers of those attributes find
        /// none on these ten members.
        /// </summary>
        ON_Frankfurt = 11,
        Auftragszettel = 12,
        /// <summary>
        /// Because these values are explicit, reordering the lines would not change Entwurf = 13 or
        /// Kopie = 14, or any stored number.
        /// </summary>
        Entwurf = 13,
        Kopie = 14,
        Kontrolliert = 15,
        Normal = 16,
        Proforma = 17,
        Rueckstand = 18,
        /// <summary>
        /// Testdruck = 19 is the highest RechnungsArten value; a new member must take 20 or above
        /// so it does not share a number with an existing one.
        /// </summary>
        Testdruck = 19
    }

    /// <summary>
    /// Standard is 0 and therefore the default; Tagebucheingabe is 1.
    /// </summary>
    public enum StartModi
    {
        Standard,
        Tagebucheingabe,
    }

    /// <summary>
    /// ViewTypes has no explicit values: Main is 0, Logon 1, Auftrag 2, Adresse 3, and each later
    /// member is one more than the one before it. The #region directives only group lines and do
    /// not affect numbering, so inserting a member anywhere shifts all values after it, while
    /// appending after GridBlz leaves the existing values intact.
    /// </summary>
    public enum ViewTypes
    {
        #region Hauptmenü

        /// <summary />
        Main,

        #endregion Hauptmenü

        #region DateiFormulare

        /// <summary />
        Logon,

        #endregion DateiFormulare

        #region AuftragFormulare

        /// <summary />
        Auftrag,

        /// <summary />
        Adresse,

        /// <summary />
        Vorgänge,

        /// <summary />
        Druckliste,

        /// <summary />
        Rechnungen,

        /// <summary />
        Tagebücher,

        /// <summary />
        TagebuchTruppEingabe,

        /// <summary />
        Grenztermine,

        /// <summary />
        Zeiterfassung,

        /// <summary />
        Suche,

        /// <summary />
        SucheAufträge,

        /// <summary />
        SucheVorgänge,

        /// <summary />
        SucheAdressen,

        /// <summary />
        SucheTagebücher,

        /// <summary />
        SucheTermine,

        /// <summary />
        SucheAktuelleTermine,

        /// <summary />
        SucheGeplanteTermine,

        /// <summary />
        SucheDienstreisen,

        /// <summary />
        Schriftverkehr,

        /// <summary />
        Serienbriefe,

        /// <summary />
        AdressSchriftverkehr,

        /// <summary />
        Aktenbegleitblatt,

        /// <summary />
        RechnungEinfach,

        /// <summary />
        Stornierung,

        /// <summary />
        Vorschuss,

        /// <summary />
        Mahnliste,

        /// <summary />
        Abrechnungsmodule,

        /// <summary />
        Überweisungen,

        /// <summary />
        Kontoauszüge,

        /// <summary />
        Nachkalkulation,

        /// <summary />
        AktenManager,

        /// <summary />
        Geschäftsbuch,

        /// <summary />
        Jahresendstatistik,

        /// <summary />
        Nachkalkulationsübersicht,

        /// <summary />
        Auftragslistenberichte,

        /// <summary />
        Auftragsübersicht,

        /// <summary />
        Gemarkungsstatistik,

        /// <summary />
        Nachbearbeitungen,

        /// <summary />
        Auftragsbestand,

        /// <summary />
        Auftragseingangskontrolle,

        /// <summary />
        Verrechnungsliste,

        /// <summary />
        Abgleich,

        /// <summary />
        Tagegeldbescheinigung,

        /// <summary />
        Personalmonatsliste,

        /// <summary />
        Stundennachweis,

        /// <summary />
        Stundenliste,

        /// <summary />
        Stundenübersicht,

        /// <summary />
        Tagebuchübersicht,

        /// <summary />
        Überstunden,

        /// <summary />
        Tagebuchdifferenz,

        /// <summary />
        Kurzarbeitübersicht,

        /// <summary />
        Forderungsliste,

        /// <summary />
        Auslagenliste,

        /// <summary />
        Umsatzstatistik,

        /// <summary />
        Terminplan,

        /// <summary />
        Laufzeiten,

        /// <summary />
        Aufgabenliste,

        /// <summary />
        Terminkalender,

        /// <summary />
        Einsatzplanung,

        /// <summary />
        Länderdaten,

        /// <summary />
        AbrechnungsmodulImport,

        /// <summary />
        AbrechnungsmodulExport,

        /// <summary />
        ListeFürDasKatasteramt,

        /// <summary />
        Fälligkeitsliste,

        /// <summary />
        Lohndaten,

        /// <summary />
        Rechnungsbuch,

        /// <summary />
        Datenpflege,

        /// <summary />
        AdressDubletten,

        /// <summary />
        Outlooksynchronisierung,

        /// <summary />
        TagebücherLöschen,

        /// <summary />
        ZusätzlicheAuftragsdaten,

        /// <summary />
        Auftragsliste,

        /// <summary />
        Projekt,

        #endregion

        #region EinstellungenFormulare

        /// <summary />
        Benutzer,

        /// <summary />
        Auftragsart,

        /// <summary />
        Gemarkung,

        /// <summary />
        Nebenkostenart,

        /// <summary />
        Nebenkostengruppe,

        /// <summary />
        Adressliste,

        /// <summary />
        Adresstyp,

        /// <summary />
        Titel,

        /// <summary />
        Funktion,

        /// <summary />
        ZusätzlicheAdressdaten,

        /// <summary />
        Benutzereinstellungen,

        /// <summary />
        Zugangssteuerung,

        /// <summary />
        Rechtegruppe,

        /// <summary />
        PasswortÄndern,

        /// <summary />
        Abteilung,

        /// <summary />
        Mitarbeiter,

        /// <summary />
        Mitarbeitergruppe,

        /// <summary />
        Tagegeldtarif,

        /// <summary />
        Tätigkeitsart,

        /// <summary />
        Trupp,

        /// <summary />
        ZusätzlicheMitarbeiterdaten,

        /// <summary />
        Erlösart,

        /// <summary />
        Artikelkonto,

        /// <summary />
        Kontenplan,

        /// <summary />
        Kostenstelle,

        /// <summary />
        Artikelstamm,

        /// <summary />
        StatistikKurzname,

        /// <summary />
        Bemerkungsart,

        /// <summary />
        Computer,

        /// <summary />
        Druckart,

        /// <summary />
        Firma,

        /// <summary />
        Vorgangsart,

        /// <summary />
        Reiseart,

        /// <summary />
        Begründung,

        /// <summary />
        BeginnEndeOrt,

        /// <summary />
        Auslagenart,

        /// <summary />
        Ressource,

        /// <summary />
        Termingruppe,

        /// <summary />
        Terminart,

        /// <summary />
        Kraftfahrzeug,

        /// <summary />
        Instrument,

        #endregion

        #region Export und Import
        /// <summary />
        DatenbankExportieren,

        /// <summary />
        DatenbankImportieren,

        /// <summary />
        GemarkungenExportieren,

        /// <summary />
        GemarkungenImportieren,

        /// <summary />
        Vorlagen,
        #endregion

        /// <summary />
        Log,

        /// <summary />
        Optionen,

        #region Dienstreisen

        /// <summary />
        Dienstplan,

        /// <summary />
        DienstplanDienstreiseMitarbeiter,

        /// <summary />
        Dienstreiseliste,

        /// <summary />
        Reisekosten,

        /// <summary />
        Dienstreise,

        /// <summary />
        KfzEinsatz,

        /// <summary />
        Außendiensttage,

        /// <summary />
        PkwKm,

        #endregion

        /// <summary />
        ManagementCockpit,

        /// <summary />
        DienstreiseEinstellungen,

        /// <summary />
        OutlookTermineSync,

        /// <summary />
        ZipImportParameter,

        /// <summary />
        DocumentExportParameter,

        /// <summary />
        PrintManager,

        /// <summary />
        DokumentÄnderungsVerlauf,

        /// <summary />
        Blz,

        /// <summary />
        DokumentBemerkung,

        /// <summary />
        Namenszusatz,

        /// <summary />
        Konto,

        /// <summary />
        Tagebuch,

        /// <summary />
        GEOgrafHistorie,

        /// <summary />
        Aktenfinder,

        /// <summary />
        AuftragAuftragsliste,

        /// <summary />
        Terminliste,

        /// <summary />
        LagerortHistorie,

        /// <summary />
        Bemerkung,

        /// <summary />
        Neuigkeiten,

        /// <summary />
        AuftragNebenkosten,

        /// <summary />
        Tagezeile,

        /// <summary />
        AuftragAdresse,

        /// <summary />
        Ladungen,

        /// <summary />
        AdresseAdressliste,

        /// <summary />
        Umsätze,

        /// <summary />
        VorgangAdressliste,

        /// <summary />
        XRechnungEditor,

        /// <summary />
        DokumentAuswahl,

        /// <summary />
        PLZPrüfung,

        /// <summary />
        Visualisieren,

        /// <summary />
        Aufgaben,

        /// <summary>
        /// Aufgabe and AufgabenGruppe follow Aufgaben directly, each one above its predecessor, so
        /// Aufgaben and Aufgabe are separate values.
        /// </summary>
        Aufgabe,
        AufgabenGruppe,
        /// <summary>
        /// Auftragsboard also appears in Zugriffsrechte, but the two enums are numbered
        /// independently, so a ViewTypes value cast to Zugriffsrechte lands on whatever member
        /// holds that integer there.
        /// </summary>
        Auftragsboard,

        VorgangsartGruppe,
        /// <summary>
        /// Nebenkosten sits apart from the earlier AuftragNebenkosten; they are distinct members
        /// with distinct values, so a switch must list each one it handles.
        /// </summary>
        Nebenkosten,
        /// <summary>
        /// Auskunft here and Zugriffsrechte.Auskunft share only a name; the two enums are counted
        /// separately, so equal names do not imply equal integers.
        /// </summary>
        Auskunft,

        AuftragsübersichtWizard,

        Kontaktdaten,

        /// <summary>
        /// Flurstücksinfo is also the last Zugriffsrechte member; map between the enums by name,
        /// for example Enum.Parse on ToString(), not by casting.
        /// </summary>
        Flurstücksinfo,

        Fachamtskennnummer,

        ProjektAufträge,

        Honorartafel,

        #region Stammdatenlisten

        /// <summary>
        /// GBAbteilung is a separate member from the earlier Abteilung; the GB- and Grid-prefixed
        /// names below are values of their own, not aliases of the settings entries.
        /// </summary>
        GBAbteilung,

        /// <summary>
        /// GBComputer is likewise distinct from Computer, and GBAufträgeListe from Auftragsliste.
        /// </summary>
        GBComputer,

        GBAufträgeListe,

        /// <summary>
        /// GridBeginnEndeOrt, GridBegründung, GridBemerkungsart and GridBlz mirror BeginnEndeOrt,
        /// Begründung, Bemerkungsart and Blz by name, but each has its own integer.
        /// </summary>
        GridBeginnEndeOrt,

        GridBegründung,

        GridBemerkungsart,

        /// <summary>
        /// GridBlz is the highest ViewTypes value; new members appended after it keep every earlier
        /// value unchanged.
        /// </summary>
        GridBlz,

        #endregion
    }

    /// <summary />
    [TypeConverter(typeof(GenericEnumConverter))]
    public enum VorgangsStatus
    {
        /// <summary />
        [ml_Description(1720, "wartet")]
        wartet,

        /// <summary />
        [ml_Description(2807, "geschlossen")]
        geschlossen,

        /// <summary />
        [ml_Description(2808, "überschritten")]
        überschritten,

        /// <summary />
        [ml_Description(1722, "einfach")]
        einfach = 3,

        /// <summary />
        [ml_Description(1723, "geplant")]
        geplant = 4,
    }

    /// <summary />
    public enum Vorgangsart
    {
        /// <summary>
        /// No member has the value 0, so default(Vorgangsart) is unnamed. AuftragAngelegt starts at
        /// 1, and the first block runs consecutively to AuftragFertig = 10.
        /// </summary>
        AuftragAngelegt = 1,
        Vorschussanforderung = 2,
        Abschlaganforderung = 3,
        /// <summary>
        /// Rechnung = 4 belongs to this enum alone: Vorgangsart.Stornierung is 5 but
        /// RechnungsArten.Stornierung is 9, so the two enums cannot be converted by casting.
        /// </summary>
        Rechnung = 4,
        Stornierung = 5,
        /// <summary>
        /// Mahnung1 to Mahnung4 are consecutive from 6 to 9, so stage n has the value n + 5
        /// (Mahnung3 = 3 + 5 = 8); stepping to the next stage by adding 1 holds only while they
        /// stay consecutive.
        /// </summary>
        Mahnung1 = 6,
        Mahnung2 = 7,
        Mahnung3 = 8,
        Mahnung4 = 9,
        AuftragFertig = 10,
        /// <summary>
        /// Angebot = 256 leaves 11 to 255 unnamed, and this Angebot differs from
        /// RechnungsArten.Angebot, which is 0.
        /// </summary>
        Angebot = 256,
        /// <summary>
        /// NAS = 10000 opens a second block: NAS through ZUGFeRD run consecutively from 10000 to
        /// 10006, well apart from the 1 to 10 range and 256.
        /// </summary>
        NAS = 10000,
        Rechnungsdaten = 10001,
        XmlSchriftverkehr = 10002,
        GEOgrafExport = 10003,
        DruckErgebnis = 10004,
        /// <summary>
        /// XRechnung 10005 and ZUGFeRD 10006 are the highest values; another member in this block
        /// would take 10007.
        /// </summary>
        XRechnung = 10005,
        ZUGFeRD = 10006,
    }

    /// <summary>
    /// Implicit numbering from None = 0 to DokumenteInBearbeitung = 8, so None is the default and
    /// inserting a member shifts every member after it.
    /// </summary>
    public enum WrapperTyp
    {
        None,
        Auftragsfilter,
        Firma,
        Druckauftrag,
        TechnischeDaten,
        ExterneProgramme,
        /// <summary>
        /// Rechnung is 6 in WrapperTyp but 4 in Vorgangsart: the same name with unrelated numbers.
        /// </summary>
        Rechnung,
        IndivStatistik,
        DokumenteInBearbeitung
    }

    /// <summary />
    public enum Zugriffsrechte
    {
        /// <summary />
        Druckliste,

        /// <summary />
        Suche,

        /// <summary />
        [ml_Description(5714, "DB Export")]
        DBExport,

        /// <summary />
        [ml_Description(5715, "DB Import")]
        DBImport,

        /// <summary />
        Import,

        /// <summary />
        [ml_Description(5716, "Benutzer abmelden")]
        BenutzerAbmelden,

        /// <summary />
        Auftrag,

        /// <summary />
        Auftrag_Vorgang,

        /// <summary />
        Auftrag_Controlling,

        /// <summary />
        Auftrag_GEOgraf,

        /// <summary />
        Auftrag_AuftragGemarkung,

        /// <summary />
        Auftrag_AuftragAdresse,

        /// <summary />
        Auftrag_AuftragAuftragsliste,

        /// <summary />
        Auftrag_Tagezeile,

        /// <summary />
        Auftrag_Nebenkosten,

        /// <summary />
        Auftrag_Bemerkung,

        /// <summary />
        Auftrag_Schätzung,

        /// <summary />
        Auftrag_Grafik,

        /// <summary />
        Auftrag_LagerortHistorie,

        /// <summary />
        Auftrag_Termin,

        /// <summary />
        Auftrag_Aufträge,

        /// <summary />
        Auftragsliste,

        /// <summary />
        Projekt,

        /// <summary />
        Schriftverkehr,

        /// <summary />
        Serienbriefe,

        /// <summary />
        FormExpressSchriftverkehr,

        /// <summary />
        Aktenbegleitblatt,

        /// <summary />
        Nebenkosten,

        /// <summary />
        Aktenfinder,

        /// <summary />
        Nachkalkulation,

        /// <summary />
        Visualisieren,

        /// <summary />
        DokumentBemerkung,

        /// <summary />
        Adresse,

        /// <summary />
        Adresse_Extras,

        /// <summary />
        Adresse_Vorgang,

        /// <summary />
        Adresse_AuftragAdresse,

        /// <summary />
        Adresse_AdresseAdressliste,

        /// <summary />
        Adresse_AuftragGemarkung,

        /// <summary />
        Adresse_Umsätze,

        /// <summary />
        Adressliste,

        /// <summary />
        AdressSchriftverkehr,

        /// <summary />
        Telefonbuch,

        /// <summary />
        AdressDubletten,

        /// <summary />
        OutlookSyncForm,

        /// <summary />
        Vorgangsetzen,

        /// <summary />
        Vorgang,

        /// <summary />
        Grenztermine,

        /// <summary />
        Terminplan,

        /// <summary />
        VorgangAdressliste,

        /// <summary />
        Laufzeiten,

        /// <summary />
        Scan,

        /// <summary />
        AufgabenListe,

        /// <summary />
        TagebuchTruppEingabe,

        /// <summary />
        Tagebuch,

        /// <summary />
        TagebücherLöschen,

        /// <summary />
        Tagegeldbescheinigung,

        /// <summary />
        Personalmonatsliste,

        /// <summary />
        Stundennachweis,

        /// <summary />
        Stundenliste,

        /// <summary />
        Stundenübersicht,

        /// <summary />
        Tagebuchübersicht,

        /// <summary />
        Überstunden,

        /// <summary />
        Tagebuchdifferenz,

        /// <summary />
        Kurzarbeitübersicht,

        /// <summary />
        Zeiterfassung,

        /// <summary />
        Tagebuchabgleich,

        /// <summary />
        Lohndaten,

        /// <summary />
        Terminkalender,

        /// <summary />
        Einsatzplanung,

        /// <summary />
        GeplanteTermine,

        /// <summary />
        AktuelleTermine,

        /// <summary />
        Dienstreisen,

        /// <summary />
        Dienstreise,

        /// <summary />
        Reisekosten,

        /// <summary />
        Dienstreiseliste,

        /// <summary />
        Dienstplan,

        /// <summary />
        [ml_Description(5717, "Kfz-Einsatz")]
        KfzEinsatz,

        /// <summary />
        Außendiensttage,

        /// <summary />
        [ml_Description(5718, "Pkw-Km")]
        PkwKm,

        /// <summary />
        Abrechnungsmodule,

        /// <summary />
        Kostenordnungen,

        /// <summary />
        RechnungEinfach,

        /// <summary />
        Rechnung,

        /// <summary />
        Eingangsrechnung,

        /// <summary />
        Rechnungsbuch,

        /// <summary />
        Forderungsliste,

        /// <summary />
        Fälligkeitsliste,

        /// <summary />
        Auslagenliste,

        /// <summary />
        Vorschuss,

        /// <summary />
        Stornierung,

        /// <summary />
        Mahnliste,

        /// <summary />
        Kontoauszüge,

        /// <summary />
        Überweisungen,

        /// <summary />
        Überweisungsliste,

        /// <summary />
        Buchungen,

        /// <summary />
        Saldenprüfung,

        /// <summary />
        Umsatzstatistik,

        /// <summary />
        Amtshandlungen,

        /// <summary />
        Geschäftsbuch,

        /// <summary />
        Nachkalkulationsübersicht,

        /// <summary />
        Auftragsübersicht,

        /// <summary />
        Auftragslistenberichte,

        /// <summary />
        Jahresendstatistik,

        /// <summary />
        Gemarkungsstatistik,

        /// <summary />
        Nachbearbeitungen,

        /// <summary />
        Auftragsbestand,

        /// <summary />
        Auftragseingangskontrolle,

        /// <summary />
        Individuelle_Statistik,

        /// <summary />
        Verrechnungsliste,

        /// <summary />
        ManagementCockpit,

        /// <summary />
        Vorlagen,

        /// <summary />
        Datenpflege,

        /// <summary />
        Rechtegruppe,

        /// <summary />
        [ml_Description(5719, "Anpassen...")]
        Anpassen,

        /// <summary />
        ZusätzlicheAdressdaten,

        /// <summary />
        ZusätzlicheAuftragsdaten,

        /// <summary />
        ZusätzlicheMitarbeiterdaten,

        /// <summary />
        Log,

        /// <summary />
        [ml_Description(5720, "GEObüro-Einstellungen")]
        GEObüroEinstellungen,

        /// <summary />
        Benutzereinstellungen,

        /// <summary />
        Abteilung,

        /// <summary />
        Adresstyp,

        /// <summary />
        Artikelstamm,

        /// <summary />
        Computer,

        /// <summary />
        Auftragsart,

        /// <summary />
        Abgabeart,

        /// <summary />
        Bemerkungsart,

        /// <summary />
        Benutzer,

        /// <summary />
        Druckart,

        /// <summary />
        Erlösart,

        /// <summary />
        Erlöskonto,

        /// <summary />
        Funktion,

        /// <summary />
        Firma,

        /// <summary />
        Gemarkung,

        /// <summary />
        Konto,

        /// <summary />
        Kostenstelle,

        /// <summary />
        Mitarbeiter,

        /// <summary />
        Mitarbeitergruppe,

        /// <summary />
        Nebenkostenart,

        /// <summary />
        Nebenkostengruppe,

        /// <summary />
        Titel,

        /// <summary />
        Tagegeldtarif,

        /// <summary />
        Tätigkeitsart,

        /// <summary />
        Trupp,

        /// <summary />
        Vorgangsart,

        /// <summary />
        StatistikKurzname,

        /// <summary />
        Reiseart,

        /// <summary />
        Kraftfahrzeug,

        /// <summary />
        Begründung,

        /// <summary />
        Instrument,

        /// <summary />
        BeginnEndeOrt,

        /// <summary />
        Auslagenart,

        /// <summary />
        Termingruppe,

        /// <summary />
        Terminart,

        /// <summary />
        Ressource,

        /// <summary />
        Erinnerungen,

        /// <summary />
        UpdateSuche,

        /// <summary />
        OutlookTermineSync,

        /// <summary />
        PrintManager,

        /// <summary />
        DokumentÄnderungsVerlauf,

        /// <summary />
        Blz,

        /// <summary />
        Namenszusatz,

        /// <summary />
        Aufgabe,

        /// <summary />
        Auftragsboard,

        /// <summary />
        AuftragsübersichtAnsicht,

        /// <summary>
        /// Auskunft and Flurstücksinfo close Zugriffsrechte, which numbers itself from Druckliste =
        /// 0; adding rights after Flurstücksinfo keeps the existing values, while inserting earlier
        /// shifts every following right.
        /// </summary>
        Auskunft,

        /// <summary>
        /// Unlike members such as DBExport or KfzEinsatz, these two carry no ml_Description, so no
        /// numbered display text is attached to them here.
        /// </summary>
        Flurstücksinfo
    }
}
