using VELVORA.Core.ComponentModel;
using VELVORA.GEObüro.Contracts.SFibu.IO;
using VELVORA.GEObüro.ML;
using static VELVORA.GEObüro.Parameter.GEObüroEinstellungen;
using VELVORA.GEObüro.Windows.Forms.Design;
using System.ComponentModel;
using System.Drawing.Design;

#nullable disable
namespace VELVORA.GEObüro.IO.SFibuExport;

/// <summary>
/// Beinhaltet die Parameter für einen Export im Infoma-Kassenformat.
/// </summary>
public class INFOMADOPPIKEinstellungen : BaseEinstellungen, IINFOMADOPPIKEinstellungen
{
  /// <summary>
  /// Backing fields for the properties whose getters pass the stored value through evtlConvert. The
  /// getters hand these fields over by ref, so a read can replace the stored value as well as
  /// return it.
  /// </summary>
  private string abgabenArt;
  private string kostenstelle;
  private string kostenträgernummer;
  private string gemeindeNr;
  private string sachkonto;
  private string dateiNr;
  /// <summary>
  /// Kept null until StammDaten is first read. Read this field only through the property, because
  /// the getter is what creates it.
  /// </summary>
  private InfomaEinstellungStammdaten stammDaten;

  /// <summary>[F46] Ergänzung hinter Umsatzsteuerangaben.</summary>
  [DisplayName("Umsatzsteuergesetz 2B")]
  [Description("[F46] Ergänzung hinter Umsatzsteuerangaben.")]
  public string Umsatzsteuergesetz2B { get; set; }

  /// <summary>
  /// Hier sollte die Vorgangsart definiert werden, deren Vorgänge die Rechnungen enthalten. Diese werden dann zur Auswertung verwendet.
  /// </summary>
  [DisplayName("Rechnungs-Vorgangsart")]
  [Description("Hier sollte die Vorgangsart definiert werden, deren Vorgänge die Rechnungen enthalten. Diese werden dann zur Auswertung verwendet.")]
  [Editor(typeof (UIVorgangsartTypeEditor2), typeof (UITypeEditor))]
  [DefaultValue(null)]
  public string RechnungsVorgangsartKurzname { get; set; }

  /// <summary>[F8] Hier sollte die Vorgangsart definiert werden, deren Vorgänge das Buchungsdatum definieren.</summary>
  [DisplayName("Buchungsdatum-Vorgangsart")]
  [Description("[F8] Hier sollte die Vorgangsart definiert werden, deren Vorgänge das Buchungsdatum definieren.")]
  [Editor(typeof (UIVorgangsartTypeEditor2), typeof (UITypeEditor))]
  [DefaultValue(null)]
  public string BuchungsdatumVorgangsartKurzname { get; set; }

  /// <summary>
  /// [F5] Hier sollte die Vorgangsart definiert werden, deren Vorgänge die Rechnungen enthalten. Diese werden dann zur Auswertung verwendet.
  /// </summary>
  [DisplayName("Externe Belegnummer Format")]
  [Description("[F5] Hier sollte die Vorgangsart definiert werden, deren Vorgänge die Rechnungen enthalten. Diese werden dann zur Auswertung verwendet.")]
  [DefaultValue(ExterneBelegnummerFormate.Standard)]
  public ExterneBelegnummerFormate ExterneBelegnummerFormat { get; set; }

  /// <summary>
  /// [F11] Gibt an, ob in Feld 11 des Finanzbuchhaltungssatzes die Externe Belegnummer ausgegeben werden soll.
  /// </summary>
  [DisplayName("Feld 11 - Externe Kontonummer")]
  [Description("[F11] Gibt an, ob in Feld 11 des Finanzbuchhaltungssatzes die Externe Belegnummer ausgegeben werden soll.")]
  [DefaultValue(ExterneBelegnummerAusgabe.Standard)]
  public ExterneBelegnummerAusgabe ExterneKontonummer { get; set; }

  /// <summary>Kopfsatz Feld 1: Extern-ID</summary>
  [ml_Category(4942, "Kopfsatz")]
  [ml_DisplayName(4943, "Abgabenart")]
  [ml_Description(5662, "Kopfsatz Feld 1:\nExtern-ID")]
  [PropertyOrder(0)]
  public string AbgabenArt
  {
    // evtlConvert runs on every read, not once at load time. Whatever it writes back into the
    // field becomes the stored value, and later reads and any save of these settings will see that
    // value.
    get
    {
      // The field must go by ref so a converted value replaces the stored one. The string names
      // this setting for evtlConvert; keep it unchanged unless the receiving side is changed to
      // match.
      this.evtlConvert(ref this.abgabenArt, "ABGABENART");
      return this.abgabenArt;
    }
    // The setter stores the value as given. Any conversion happens on the next read, not here.
    set => this.abgabenArt = value;
  }

  /// <summary>
  /// Diese Einstellung steuert, ob bei einer zu überschreibenden Rechnung das zuvor gesetzte Buchzeichen erhalten bleibt oder ein neues Buchzeichen generiert wird.
  /// </summary>
  [DisplayName("Buchzeichen neu vergeben")]
  [Description("Diese Einstellung steuert, ob bei einer zu überschreibenden Rechnung das zuvor gesetzte Buchzeichen erhalten bleibt oder ein neues Buchzeichen generiert wird.")]
  [PropertyOrder(5)]
  [DefaultValue(false)]
  [TypeConverter(typeof (JaNeinConverter))]
  public bool BuchzeichenNeuVergeben { get; set; }

  /// <summary>
  /// Finanzbuchhaltungssatz Feld 26/ Gegenkontosatz Feld 13: Kostenstelle
  /// </summary>
  [ml_DisplayName(1261, "Kostenstelle")]
  [ml_Description(4954, "Finanzbuchhaltungssatz Feld 26/ Gegenkontosatz Feld 13:\nKostenstelle")]
  [PropertyOrder(5)]
  public string Kostenstelle
  {
    // Same read pattern as AbgabenArt: the stored value may be rewritten by evtlConvert on each
    // get.
    get
    {
      // The key string is passed together with the field reference. Changing one without the other
      // changes which setting evtlConvert treats this value as.
      this.evtlConvert(ref this.kostenstelle, "KOSTENSTELLE");
      return this.kostenstelle;
    }
    // No validation here. Null and empty values are stored unchanged and reach evtlConvert on the
    // next read.
    set => this.kostenstelle = value;
  }

  /// <summary>
  /// Finanzbuchhaltungssatz Feld 27/ Gegenkontosatz Feld 14: Kostenträgercode
  /// </summary>
  [ml_DisplayName(4955, "Kostenträgernummer")]
  [ml_Description(4956, "Finanzbuchhaltungssatz Feld 27/ Gegenkontosatz Feld 14:\nKostenträgercode")]
  [PropertyOrder(6)]
  public string Kostenträgernummer
  {
    // Same read pattern as the other string settings. The value returned is whatever evtlConvert
    // leaves in the field.
    get
    {
      // The key string decides how evtlConvert treats this field. Compare it with the key in the
      // Kostenstelle getter before changing either one.
      this.evtlConvert(ref this.kostenträgernummer, "KOSTENSTELLE");
      return this.kostenträgernummer;
    }
    // The value is stored raw. The description promises a cost unit code, but nothing here checks
    // its format.
    set => this.kostenträgernummer = value;
  }

  /// <summary>
  /// Finanzbuchhaltungssatz Feld 30: Gibt an ob im Feld 'Zusatzinfotext' das aktuelle Datum und die aktuelle Uhrzeit vermerkt wird.
  /// </summary>
  [ml_DisplayName(4957, "Zeitstempel")]
  [ml_Description(4958, "Finanzbuchhaltungssatz Feld 30:\nGibt an ob im Feld 'Zusatzinfotext' das aktuelle Datum und die aktuelle Uhrzeit vermerkt wird.")]
  [DefaultValue(false)]
  [TypeConverter(typeof (JaNeinConverter))]
  [PropertyOrder(7)]
  public bool Zeitstempel { get; set; }

  /// <summary>
  /// Finanzbuchhaltungssatz Feld 31/Gegenkontosatz Feld 18: Gemeindenummer(4-stellig)
  /// </summary>
  [ml_DisplayName(4959, "Gemeindenummer")]
  [ml_Description(4960, "Finanzbuchhaltungssatz Feld 31/Gegenkontosatz Feld 18:\nGemeindenummer(4-stellig)")]
  [PropertyOrder(8)]
  public string GemeindeNr
  {
    // Same read pattern. The description asks for a four-digit number, but the getter neither pads
    // nor checks length; only evtlConvert touches the value.
    get
    {
      // The stored municipality number may be rewritten in place here, so the first read after
      // loading can change what a later save writes.
      this.evtlConvert(ref this.gemeindeNr, "GEMEINDENR");
      return this.gemeindeNr;
    }
    // No length or digit check, so "12" or "12345" are stored as entered.
    set => this.gemeindeNr = value;
  }

  /// <summary>
  /// Finanzbuchhaltungssatz Feld 35/Gegenkontosatz Feld 22: Veranlagungsjahr
  /// </summary>
  [ml_DisplayName(4963, "Veranlagungsjahr")]
  [ml_Description(4964, "Finanzbuchhaltungssatz Feld 35/Gegenkontosatz Feld 22:\nVeranlagungsjahr")]
  [PropertyOrder(10)]
  public int Veranlagungsjahr { get; set; }

  /// <summary>
  /// Finanzbuchhaltungssatz Feld 40/Gegenkontosatz Feld 27/Stammdatensatz Feld 27: ZahlungsformCode
  /// </summary>
  [ml_DisplayName(4965, "Zahlungsformcode")]
  [ml_Description(4966, "Finanzbuchhaltungssatz Feld 40:\nGegenkontosatz Feld 27:\nStammdatensatz Feld 27:\nZahlungsformcode")]
  [DefaultValue("")]
  [PropertyOrder(11)]
  public string Zahlungsformcode { get; set; }

  /// <summary>
  /// Gegenkontosatz Feld 7: Bei Verwendung eines '/'-Trennzeichens wird bei der Übergabe zwischen nicht öffentlich rechtlichen und öffentlich rechtlichen Forderungen unterschieden. [Sachkonto]/[Sachkonto ÖRF]
  /// </summary>
  [ml_DisplayName(4969, "Sachkonto")]
  [ml_Description(4970, "Gegenkontosatz Feld 7:\nBei Verwendung eines '/'-Trennzeichens wird bei der Übergabe zwischen nicht öffentlich rechtlichen und öffentlich rechtlichen Forderungen unterschieden.\n [Sachkonto]/[Sachkonto ÖRF]")]
  [PropertyOrder(13)]
  public string Sachkonto
  {
    // Same read pattern. The value may contain a '/' separating the general account from the
    // public-law account, for example "4711/4712". Splitting happens wherever this value is used,
    // not here.
    get
    {
      // Conversion runs on the whole string, including the '/' part. The two account halves are
      // never converted separately here.
      this.evtlConvert(ref this.sachkonto, "SACHKONTO");
      return this.sachkonto;
    }
    // Stored unchanged. A missing or doubled '/' is not caught at this point.
    set => this.sachkonto = value;
  }

  /// <summary>
  /// steuert den variablen Teil des Dateinamens für die erzeugte Importdatei.
  /// </summary>
  [ml_DisplayName(4971, "Dateinummer")]
  [ml_Description(4972, "steuert den variablen Teil des Dateinamens für die erzeugte Importdatei.")]
  [PropertyOrder(14)]
  public string DateiNr
  {
    // Same read pattern. The value forms the variable part of the import file name, after
    // DateiNamePräfix.
    get
    {
      // Because conversion can rewrite the field on each read, the file number seen by the export
      // is the converted value, not necessarily what the user typed.
      this.evtlConvert(ref this.dateiNr, "DATEINR");
      return this.dateiNr;
    }
    // No check for characters that are invalid in file names.
    set => this.dateiNr = value;
  }

  /// <summary>
  /// Wenn ja, besteht das Buchungszeichen lediglich aus einer sechstelligen laufenden Nummer, die aus der Abgabeart der Auftragsart abgeleitet wird.
  /// </summary>
  [ml_DisplayName(4975, "Einfaches Buchungszeichen")]
  [ml_Description(4976, "Wenn ja, besteht das Buchungszeichen lediglich aus einer sechstelligen laufenden Nummer, die aus der Abgabeart der Auftragsart abgeleitet wird.")]
  [TypeConverter(typeof (JaNeinConverter))]
  [PropertyOrder(16)]
  [DefaultValue(false)]
  public bool EinfachesBuchungszeichen { get; set; }

  /// <summary>
  /// Gegenkontosatz Feld 7/14: Wenn aktiv, dann wird der Kontoname ausgewertet um die Felder Konto(Feld 7) und Kostenträgercode(Feld 14) zu füllen.\nDie Syntax des Namen des Kontos lautet [Beschreibung]/[Konto]/[Kostenträgercode].
  /// </summary>
  [ml_DisplayName(4977, "Kontonamen auswerten")]
  [ml_Description(4978, "Gegenkontosatz Feld 7/14:\nWenn aktiv, dann wird der Kontoname ausgewertet um die Felder Konto(Feld 7) und Kostenträgercode(Feld 14) zu füllen.\nDie Syntax des Namen des Kontos lautet [Beschreibung]/[Konto]/[Kostenträgercode].")]
  [TypeConverter(typeof (JaNeinConverter))]
  [PropertyOrder(17)]
  [DefaultValue(false)]
  public bool KontonamenAuswerten { get; set; }

  /// <summary>
  /// Beim Abschluss des Erzeugens der Übergabedatei wird eine Kontrolliste generiert und in der Druckerwarteschlange abgelegt.
  /// </summary>
  [ml_DisplayName(4979, "Kontrollliste erzeugen")]
  [ml_Description(4980, "Beim Abschluss des Erzeugens der Übergabedatei wird eine Kontrolliste generiert und in der Druckerwarteschlange abgelegt.")]
  [TypeConverter(typeof (JaNeinConverter))]
  [PropertyOrder(18)]
  [DefaultValue(false)]
  public bool KontrolllisteErzeugen { get; set; }

  /// <summary>
  /// Finanzbuchhaltungssatz Feld 10/11: Stammdatensatz Feld 4/5: Gibt an ob das Feld 'Kontonummer' oder das Feld 'Kontonummer Extern' gefüllt werden soll
  /// </summary>
  [ml_DisplayName(4983, "Kontonummer extern")]
  [ml_Description(4984, "Finanzbuchhaltungssatz Feld 10/11:\nStammdatensatz Feld 4/5:\nGibt an ob das Feld 'Kontonummer' oder das Feld 'Kontonummer Extern' gefüllt werden soll ")]
  [TypeConverter(typeof (JaNeinConverter))]
  [DefaultValue(false)]
  [PropertyOrder(20)]
  public bool KontonummerExtern { get; set; }

  /// <summary>
  /// Finanzbuchhaltungssatz Feld 24: Gibt an ob die Ausgabe von 'Ausgleich mit Belegnr.' unterdrückt werden soll.
  /// </summary>
  [ml_DisplayName(4985, "Ausgleich mit Belegnr. unterdrücken")]
  [ml_Description(4986, "Finanzbuchhaltungssatz Feld 24:\nGibt an ob die Ausgabe von 'Ausgleich mit Belegnr.' unterdrückt werden soll.")]
  [TypeConverter(typeof (JaNeinConverter))]
  [DefaultValue(false)]
  [PropertyOrder(21)]
  public bool AusgleichBelegnrUnterdrücken { get; set; }

  /// <summary>
  /// Enthält alle Variablen der Stammdatenübergabe
  /// </summary>
  [ml_DisplayName(4987, "Stammdatensatz")]
  [ml_Description(4988, "Enthält alle Variablen der Stammdatenübergabe")]
  [PropertyOrder(22)]
  public InfomaEinstellungStammdaten StammDaten
  {
    // Lazy creation means this getter never returns null, so callers and the property grid can
    // expand the master-data settings without a null check.
    get
    {
      // This also covers an explicit null from the setter or from a loader. The next read replaces
      // it with a fresh instance that has default values, so earlier master-data settings are not
      // recovered.
      if (this.stammDaten == null)
        this.stammDaten = new InfomaEinstellungStammdaten();
      // Every read returns the same instance until the setter replaces it, so changes made through
      // the grid and through Stammdaten reach one object.
      return this.stammDaten;
    }
    // Accepts null without complaint. The getter above turns that into a new default instance on
    // the next read.
    set => this.stammDaten = value;
  }

  /// <summary>
  /// Stellt ein, ob die Protokoll-Datei Kostenstelle, Kostenträger und Sachkonto enthält
  /// </summary>
  [ml_DisplayName(4989, "Protokoll erweitert")]
  [ml_Description(4990, "Stellt ein, ob die Protokoll-Datei Kostenstelle, Kostenträger und Sachkonto enthält")]
  [DefaultValue(false)]
  [PropertyOrder(23)]
  [TypeConverter(typeof (JaNeinConverter))]
  public bool ProtokollErweitert { get; set; }

  /// <summary>
  /// Interface view of the same object that StammDaten returns, so it shares the lazy creation and
  /// never returns null. It is hidden from the grid so the master-data settings are not shown
  /// twice. The name differs from StammDaten only by case, so anything that matches member names
  /// without regard to case cannot tell the two apart.
  /// </summary>
  [Browsable(false)]
  public IInfomaEinstellungStammdaten Stammdaten => this.StammDaten;

  /// <summary>
  /// Finanzbuchhaltungssatz Feld 13: Wenn ja wird im Feld 13 Finanzbuchhaltungssatz keine Mwst ausgegeben.
  /// </summary>
  [DisplayName("Mwst nicht ausgeben")]
  [Description("Finanzbuchhaltungssatz Feld 13:\nWenn ja wird im Feld 13 Finanzbuchhaltungssatz keine Mwst ausgegeben.")]
  [DefaultValue(false)]
  [PropertyOrder(24)]
  [TypeConverter(typeof (JaNeinConverter))]
  public bool OhneMwst { get; set; }

  /// <summary>
  /// Finanzbuchhaltungssatz Feld 14: Wenn ja wird im Feld 14 Finanzbuchhaltungssatz die Berechnungsart der Mwst nicht ausgegeben.
  /// </summary>
  [DisplayName("Mwst-Berechnungsart nicht ausgeben")]
  [Description("Finanzbuchhaltungssatz Feld 14:\nWenn ja wird im Feld 14 Finanzbuchhaltungssatz die Berechnungsart der Mwst nicht ausgegeben.")]
  [DefaultValue(false)]
  [PropertyOrder(25)]
  [TypeConverter(typeof (JaNeinConverter))]
  public bool OhneMwstBerechnungsart { get; set; }

  /// <summary>
  /// Finanzbuchhaltungssatz Feld 16, Gegenkontosatz Feld 12: Hier kann ein Text für Feld 16 Finanzbuchhaltungssatz bzw. Feld 12 Gegenbuchungssatz definiert werden, wenn der Standard nicht verwendet werden soll. $r wird bei der Ausgabe mit der Rechnungsnummer ersetzt.
  /// </summary>
  [DisplayName("Beschreibung")]
  [Description("Finanzbuchhaltungssatz Feld 16, Gegenkontosatz Feld 12:\nHier kann ein Text für Feld 16 Finanzbuchhaltungssatz bzw. Feld 12 Gegenbuchungssatz definiert werden, wenn der Standard nicht verwendet werden soll. $r wird bei der Ausgabe mit der Rechnungsnummer ersetzt.")]
  [DefaultValue(null)]
  [PropertyOrder(26)]
  public string Beschreibung { get; set; }

  /// <summary>
  /// Finanzbuchhaltungssatz Feld 33, Gegenkontosatz Feld 20: Steuert, ob die Bezeichnung der Abgabeart, das Buchungszeichen der Abgabeart oder nichts ausgegeben wird.
  /// </summary>
  [DisplayName("Abgabeart ausgeben")]
  [Description("Finanzbuchhaltungssatz Feld 33, Gegenkontosatz Feld 20: Steuert, ob die Bezeichnung der Abgabeart, das Buchungszeichen der Abgabeart oder nichts ausgegeben wird.")]
  [DefaultValue(AbgabeartAusgabe.Nein)]
  [PropertyOrder(27)]
  [TypeConverter(typeof (GenericEnumConverter))]
  public AbgabeartAusgabe AbgabeartAusgeben { get; set; }

  /// <summary>
  /// Gegenkontosatz Feld 45: Wenn ja wird im Feld 45 Gegenbuchungssatz nur dann die Geschäftsbuchgruppe ausgegeben, wenn die Buchung Ust-pflichtig ist.
  /// </summary>
  [DisplayName("Geschäftsbuchungsgruppe nur bei Mwst")]
  [Description("Gegenkontosatz Feld 45:\nWenn ja wird im Feld 45 Gegenbuchungssatz nur dann die Geschäftsbuchgruppe ausgegeben, wenn die Buchung Ust-pflichtig ist.")]
  [DefaultValue(false)]
  [PropertyOrder(30)]
  [TypeConverter(typeof (JaNeinConverter))]
  public bool GeschäftsBuchungsgruppeNurMitUst { get; set; }

  /// <summary>
  /// Gegenkontosatz Feld 46: Wenn ja wird im Feld 46 Gegenbuchungssatz nur das Wort OHNE ausgegeben, wenn die Buchung Ustfrei ist.
  /// </summary>
  [DisplayName("OHNE ausgeben für Ustfrei")]
  [Description("Gegenkontosatz Feld 46:\nWenn ja wird im Feld 46 Gegenbuchungssatz nur das Wort OHNE ausgegeben, wenn die Buchung Ustfrei ist.")]
  [DefaultValue(false)]
  [PropertyOrder(31)]
  [TypeConverter(typeof (JaNeinConverter))]
  public bool UstSatzOhneAusgeben { get; set; }

  /// <summary>
  /// Stammdatensatz Feld 17/7: Wenn ja wird im Feld 14 Stammdatensatz (bzw. Optional Feld 7) der Firmenkontakt mit &lt;Vorname&gt; &lt;Nachname&gt; ausgegeben.
  /// </summary>
  [DisplayName("Firmenkontakt beginnt mit Vorname")]
  [Description("Stammdatensatz Feld 17/7:\nWenn ja wird im Feld 14 Stammdatensatz (bzw. Optional Feld 7) der Firmenkontakt mit <Vorname> <Nachname> ausgegeben.")]
  [DefaultValue(false)]
  [PropertyOrder(32)]
  [TypeConverter(typeof (JaNeinConverter))]
  public bool KontaktVornameZuerst { get; set; }

  /// <summary>
  /// Stammdatensatz Feld 7: Wenn ja wird im Feld 7 Stammdatensatz der Firmenkontakt ausgegeben.
  /// </summary>
  [DisplayName("Kontakt als Name2 ausgeben")]
  [Description("Stammdatensatz Feld 7:\nWenn ja wird im Feld 7 Stammdatensatz der Firmenkontakt ausgegeben.")]
  [DefaultValue(false)]
  [PropertyOrder(33)]
  [TypeConverter(typeof (JaNeinConverter))]
  public bool KontaktAlsName2 { get; set; }

  /// <summary>
  /// Stammdatensatz Feld 7: Wenn ja wird im Feld 7 Stammdatensatz bei Personen der/die Name(n) aus Feld 6 fortgesetzt, falls diese(r) in das Feld 6 nicht vollständig rein passen sollte.
  /// </summary>
  [DisplayName("Wert aus Name in Name2 fortsetzen")]
  [Description("Stammdatensatz Feld 7:\nWenn ja wird im Feld 7 Stammdatensatz bei Personen der/die Name(n) aus Feld 6 fortgesetzt, falls diese(r) in das Feld 6 nicht vollständig rein passen sollte.")]
  [DefaultValue(false)]
  [PropertyOrder(34)]
  [TypeConverter(typeof (JaNeinConverter))]
  public bool NameInName2Fortsetzen { get; set; }

  /// <summary>
  /// Stammdatensatz Feld 8/32/33: Wenn ja wird im Feld 8 Stammdatensatz die Straße inkl. Hausnummer und Hausnummernzusatz ausgegeben. In den Feldern 32 und 33 wird in diesem Fall nichts ausgegeben.
  /// </summary>
  [DisplayName("Strasse mit Hausnr ergänzen")]
  [Description("Stammdatensatz Feld 8/32/33:\nWenn ja wird im Feld 8 Stammdatensatz die Straße inkl. Hausnummer und Hausnummernzusatz ausgegeben. In den Feldern 32 und 33 wird in diesem Fall nichts ausgegeben.")]
  [DefaultValue(false)]
  [PropertyOrder(35)]
  [TypeConverter(typeof (JaNeinConverter))]
  public bool StrasseInklHausNummer { get; set; }

  /// <summary>
  /// Stammdatensatz Feld 21: Wenn ja wird im Feld 21 Stammdatensatz der Währungscode EUR nicht ausgegeben.
  /// </summary>
  [DisplayName("Währung nicht ausgeben")]
  [Description("Stammdatensatz Feld 21:\nWenn ja wird im Feld 21 Stammdatensatz der Währungscode EUR nicht ausgegeben.")]
  [DefaultValue(false)]
  [PropertyOrder(36)]
  [TypeConverter(typeof (JaNeinConverter))]
  public bool KeinenWährungsCodeAusgeben { get; set; }

  /// <summary>
  /// [F44] Ausgabe des Anredecodes, entsprechend der definierten Anreden in der Adresse.
  /// </summary>
  [DisplayName("Anrede Codes")]
  [Description("[F44] Ausgabe des Anredecodes, entsprechend der definierten Anreden in der Adresse.")]
  [TypeConverter(typeof (GenericExpandableObjectConverter<AnredeCodes>))]
  public AnredeCodes Anreden { get; set; } = new AnredeCodes();

  /// <summary>
  /// Gibt an, ob in Feld 27 des Finanzbuchhaltungssatz der Kostenträger-Code ausgegeben werden soll.
  /// </summary>
  [DisplayName("Feld 27 - Ausgabe der Kostenträgernummer im Finanzbuchhaltungssatz")]
  [Description("Gibt an, ob in Feld 27 des Finanzbuchhaltungssatz der Kostenträger-Code ausgegeben werden soll.")]
  [DefaultValue(true)]
  [TypeConverter(typeof (JaNeinConverter))]
  public bool Feld27Ausgeben { get; set; } = true;

  /// <summary>
  /// [F23] Hier sollte definiert werden, welche Zahl bei einer Storno/Gutschrift ausgegeben werden soll.
  /// </summary>
  [DisplayName("Storno-Nr")]
  [Description("[F23] Hier sollte definiert werden, welche Zahl bei einer Storno/Gutschrift ausgegeben werden soll.")]
  [DefaultValue(2)]
  public int StornoNr { get; set; } = 2;

  /// <summary>
  /// Kopfsatz Feld 6: Gibt die Art der Adressfortschreibung an.\nAutomatisch: 0\nManuell: 1\nImmer Neu: 2\nNur Prüfung: 3
  /// </summary>
  [ml_Category(4942, "Kopfsatz")]
  [ml_DisplayName(4944, "Art der Adressfortschreibung")]
  [ml_Description(4945, "Kopfsatz Feld 6:\nGibt die Art der Adressfortschreibung an.\n\tAutomatisch: 0\n\tManuell: 1\n\tImmer Neu: 2\n\tNur Prüfung: 3")]
  [DefaultValue(3)]
  [PropertyOrder(1)]
  public int AdressFortschreibung { get; set; } = 3;

  /// <summary>
  /// Kopfsatz Feld 10: Gibt an, ob das entsprechende Feld 10 im Kopfsatz mit 1 oder 0 belegt wird.
  /// </summary>
  [ml_DisplayName(4946, "Zus. als Adresse anlegen")]
  [ml_Description(4947, "Gibt an, ob das entsprechende Feld 10 im Kopfsatz mit 1 oder 0 belegt wird.")]
  [DefaultValue("0")]
  [PropertyOrder(2)]
  public string ZusAlsAdresse { get; set; } = "0";

  /// <summary>
  /// Kopfsatz Feld 9: Gibt an, ob das Feld im Kopfsatz mit 1 oder 0 belegt wird.
  /// </summary>
  [ml_DisplayName(4948, "Nur Adressfortschreibung")]
  [ml_Description(4949, "Gibt an, ob das entsprechende Feld 9 im Kopfsatz mit 1 oder 0 belegt wird.")]
  [DefaultValue("0")]
  [PropertyOrder(3)]
  public string NurAdressfortschreibung { get; set; } = "0";

  /// <summary>
  /// Finanzbuchhaltungssatz Feld 4,10,32/ Gegenkontosatz Feld 4 /Stammdatensatz Feld 4: Gibt an welche Zeichenfolge vor dem Übergabewert der angegebenen Felder ausgegeben werden soll.
  /// </summary>
  [ml_DisplayName(4950, "Präfix für Beleg- und Kontonummern")]
  [ml_Description(4951, "Finanzbuchhaltungssatz Feld 4,10,32/ Gegenkontosatz Feld 4 /Stammdatensatz Feld 4:\nGibt an welche Zeichenfolge vor dem Übergabewert der angegebenen Felder ausgegeben werden soll.")]
  [DefaultValue("")]
  [PropertyOrder(3)]
  public string NummernPräfix { get; set; } = "";

  /// <summary>
  /// Finanzbuchhaltungssatz Feld 5: Gegenkontosatz Feld 5: Kontrolliste: Gibt an welche Zeichenfolge vor dem Übergabewert der angegebenen Felder ausgegeben werden soll.
  /// </summary>
  [ml_DisplayName(4952, "Präfix für Buchungszeichen")]
  [ml_Description(4953, "Finanzbuchhaltungssatz Feld 5:\nGegenkontosatz Feld 5:\nKontrolliste:\nGibt an welche Zeichenfolge vor dem Übergabewert der angegebenen Felder ausgegeben werden soll.")]
  [DefaultValue("")]
  [PropertyOrder(4)]
  public string BuchungszeichenPräfix { get; set; } = "";

  /// <summary>
  /// Finanzbuchhaltungssatz Feld 32: Gibt an, ob die Adressnummer ausgegeben werden soll. Bei aktiver Stammdatenübergabe wird hier die eindeutige AdressID übergeben(inkl. Nummernpräfix). Ansonsten wird hier die Kundennummer der Adresse übergeben(max. 6-stellig).
  /// </summary>
  [ml_DisplayName(4961, "Adressnummer ausgeben")]
  [ml_Description(4962, "Finanzbuchhaltungssatz Feld 32:\nGibt an, ob die Adressnummer ausgegeben werden soll. Bei aktiver Stammdatenübergabe wird hier die eindeutige AdressID übergeben(inkl. Nummernpräfix). Ansonsten wird hier die Kundennummer der Adresse übergeben(max. 6-stellig).")]
  [DefaultValue(true)]
  [PropertyOrder(9)]
  [TypeConverter(typeof (JaNeinConverter))]
  public bool AdressnummerAusgeben { get; set; } = true;

  /// <summary>
  /// Finanzbuchhaltungssatz Feld 60: Gibt an, ob das Kassenzeichen ausgegeben werden soll.
  /// </summary>
  [ml_DisplayName(4967, "Kassenzeichen ausgeben")]
  [ml_Description(4968, "Finanzbuchhaltungssatz Feld 60:\nGibt an, ob das Kassenzeichen ausgegeben werden soll.")]
  [DefaultValue(true)]
  [PropertyOrder(12)]
  [TypeConverter(typeof (JaNeinConverter))]
  public bool KassenzeichenAusgeben { get; set; } = true;

  /// <summary>
  /// Bestimmt die Zeichenfolge, die dem Dateinamen vorangestellt ist
  /// </summary>
  [ml_DisplayName(4973, "Dateinamenpräfix")]
  [ml_Description(4974, "Bestimmt die Zeichenfolge, die dem Dateinamen vorangestellt ist")]
  [PropertyOrder(15)]
  public string DateiNamePräfix { get; set; } = "";

  /// <summary>[F42 | S29] Hier sollte definiert werden, welche Mahnart ausgegeben werden soll.</summary>
  [DisplayName("Mahnart")]
  [Description("[F42 | S29] Hier sollte definiert werden, welche Mahnart ausgegeben werden soll.")]
  [DefaultValue("")]
  public string Mahnart { get; set; } = string.Empty;

  /// <summary>Gegenkontosatz Feld 45: Steuert die Ausgabe der Geschäftsbuchungsgruppe im Gegenkontosatz (max. 10 Zeichen)</summary>
  [ml_DisplayName(4981, "MwSt.-Geschäftsbuchungsgruppe")]
  [ml_Description(4982, "Gegenkontosatz Feld 45:\nSteuert die Ausgabe der Geschäftsbuchungsgruppe im Gegenkontosatz (max. 10 Zeichen)")]
  [DefaultValue("NATIONAL")]
  [PropertyOrder(19)]
  public string GeschäftsBuchungsgruppe { get; set; } = "NATIONAL";

  /// <summary>
  /// Finanzbuchhaltungssatz Feld 43: Wenn ja im Feld 43 Finanzbuchhaltungssatz eine 0 ausgegeben.
  /// </summary>
  [DisplayName("Forderungsart ausgeben")]
  [Description("Finanzbuchhaltungssatz Feld 43:\nWenn ja im Feld 43 Finanzbuchhaltungssatz eine 0 ausgegeben.")]
  [DefaultValue(true)]
  [PropertyOrder(28)]
  [TypeConverter(typeof (JaNeinConverter))]
  public bool ForderungsartAusgeben { get; set; } = true;

  /// <summary>
  /// Finanzbuchungssatz Feld 26 (Kostenstelle) ausgeben.
  /// </summary>
  [DisplayName("FibuSatz Feld 26 Kostenstelle ausgeben")]
  [Description("Finanzbuchungssatz Feld 26 (Kostenstelle) ausgeben.")]
  [DefaultValue(true)]
  [PropertyOrder(37)]
  [TypeConverter(typeof (JaNeinConverter))]
  public bool Feld26Ausgeben { get; set; } = true;

  /// <summary>[S6-18 | S45] Wenn ja wird die Adresse ausgegeben.</summary>
  [DisplayName("Adressausgabe")]
  [Description("[S6-18 | S45] Wenn ja wird die Adresse ausgegeben.")]
  [DefaultValue(true)]
  [TypeConverter(typeof (JaNeinConverter))]
  public bool AdressAusgabe { get; set; } = true;

  /// <summary>[S28] Wenn ja wird die Kundennummer ausgegeben.</summary>
  [DisplayName("Kundennummerausgabe")]
  [Description("[S28] Wenn ja wird die Kundennummer ausgegeben.")]
  [DefaultValue(true)]
  [TypeConverter(typeof (JaNeinConverter))]
  public bool KundenNrAusgabe { get; set; } = true;

  /// <summary>Hier kann die Kodierung der zu exportierenden Datei eingestellt werden.</summary>
  [DisplayName("Datei Kodierung")]
  [DefaultValue(FileEncoding.UTF8_Ohne_BOM)]
  [Description("Hier kann die Kodierung der zu exportierenden Datei eingestellt werden.")]
  public FileEncoding FileEncoding { get; set; } = FileEncoding.UTF8_Ohne_BOM;
}
