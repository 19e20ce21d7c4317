/*
 * Holds part of the program's settings. A supervisor switch, when turned on and confirmed,
 * rewrites stored RTF notes in the address and order tables as plain text. The main settings class
 * carries many properties with defaults and their backing fields. Create loads an instance from
 * the database, or builds a default one if nothing is stored, and then fills in a KoStat path and
 * license data. On saving, OnSaving compares the document storage target with the value that the
 * previous OnSaved recorded; it may warn, move print documents and ask for a restart. The
 * evtlConvert helpers fill fields that still hold sentinel values from older stored parameters.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;
using System.Drawing.Design;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using VELVORA.Core.ComponentModel;
using VELVORA.Core.Contracts;
using VELVORA.Core.Data;
using VELVORA.Core.Extensions;
using VELVORA.Core.Forms;
using VELVORA.Core.Xml;
using VELVORA.GEObüro.Abrechnungsmodule.Base;
using VELVORA.GEObüro.Abrechnungsmodule.KoStat;
using VELVORA.GEObüro.Collections;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.Dokumente;
using VELVORA.GEObüro.Contracts.Tagebuch;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.Dienstreisen.Data;
using VELVORA.GEObüro.Dokumente;
using VELVORA.GEObüro.IO;
using VELVORA.GEObüro.IO.SFibuExport;
using VELVORA.GEObüro.Lizenzen;
using VELVORA.GEObüro.ManagementCockpit.Models;
using VELVORA.GEObüro.ML;
using VELVORA.GEObüro.Net;
using VELVORA.GEObüro.Schriftverkehr;
using VELVORA.GEObüro.Windows.Forms;
using VELVORA.GEObüro.Windows.Forms.Design.CollectionEditor;

namespace VELVORA.GEObüro;

public partial class Parameter
{
    #region Serialisierungsgruppen

    public partial class SupervisorEinstellungen : Konfiguration
    {
        #region Allgemein

        [VELVORA.GEObüro.ML.ml_Category(674, "Allgemein")]
        [VELVORA.GEObüro.ML.ml_Description(5061, "Legt fest, ob Notizen als RTF oder Nur-Text gespeichert werden.")]
        [VELVORA.GEObüro.ML.ml_DisplayName(5062, "Notizen nur im Nur-Text-Format speichern")]
        [TypeConverter(typeof(JaNeinConverter))]
        public bool SaveNotizenAsPlainText
        {
            // A null backing field reads as false, and the read also stores false. From then on
            // the field is non-null, so the setter's change check below applies.
            get { return saveNotizenAsPlainText ?? (saveNotizenAsPlainText = false).Value; }
            set
            {
                // The prompt and the conversion run only when a known value actually changes. The
                // very first assignment, while the field is still null, just stores the value.
                if (saveNotizenAsPlainText != null && value != saveNotizenAsPlainText)
                {
                    // Only a switch to plain text converts anything. Switching back to RTF stores
                    // the flag and leaves existing notes untouched.
                    if (value)
                    {
                        // Yes converts the notes and stores true. No stores true without
                        // converting. Cancel flips value back to false, so the setting stays
                        // unchanged.
                        DialogResult dr = MessageBox.Show(ML.ml.ml_string(5063, "Sollen bestehende Notizen ins Nur-Text-Format konvertiert werden?\nDie Dialoge Auftrag und Adresse werden dabei ggf. geschlossen.\n\nAchtung: Dieser Vorgang kann nicht rückgängig gemacht werden!"), ML.ml.ml_string(1248, "GEObüro-Einstellungen"), MessageBoxButtons.YesNoCancel);
                        if (dr == DialogResult.Yes)
                        {
                            // One RichTextBox is reused for all rows: assigning Rtf parses the
                            // markup and Text returns the plain content.
                            using (RichTextBox rtfBox = new RichTextBox())
                            {
                                foreach (var tabelle in new[] { "Adresse", "Auftrag" })
                                {
                                    // The open detail dialog for the table is closed before its
                                    // rows are rewritten beneath it.
                                    var f = GEObüroMain.gbform.FindFormDetail(tabelle, true);
                                    (f as Form)?.Close();

                                    // Only rows whose notes begin with an RTF header are selected.
                                    // The doubled braces escape the interpolation, so for
                                    // "Auftrag" the filter reads LIKE '{\rtf%' on GBAuftrag. The
                                    // ID column is given the name "#Auftrag", which the update
                                    // parameter below reads as its source column.
                                    string sql = $"SELECT ID #{tabelle}, Notizen FROM GB{tabelle} WHERE Notizen LIKE '{{\\rtf%'";
                                    using (OleDbDataAdapter adapter = GBDB.Instance.CreateDataAdapter(sql))
                                    {
                                        DataTable table = new DataTable();
                                        adapter.Fill(table);

                                        foreach (DataRow row in table.Rows)
                                        {
                                            // The cast does not meet a null here, because a null
                                            // value does not satisfy the LIKE filter.
                                            string rtf = (string)row["Notizen"];
                                            rtfBox.Rtf = rtf;
                                            string text = rtfBox.Text;
                                            // Writing the column marks the row as Modified, which
                                            // is what makes adapter.Update send an UPDATE for it.
                                            row["Notizen"] = text;
                                        }

                                        // OleDb binds "?" placeholders by position, so the Notizen
                                        // parameter must be added before the ID parameter.
                                        string updateSql = $"UPDATE GB{tabelle} SET Notizen = ? WHERE ID = ?";
                                        OleDbCommand updateCmd = GBDB.Instance.CreateCommand(updateSql);
                                        // The size is 2^30 − 1 characters, so long notes are not
                                        // cut short. The source column "Notizen" pulls each row's
                                        // converted text.
                                        updateCmd.Parameters.Add("Notizen", OleDbType.VarWChar, 1_073_741_823, "Notizen");
                                        // The key value comes from the renamed ID column, "#" plus
                                        // the table name, and matches the alias in the SELECT.
                                        updateCmd.Parameters.Add(tabelle, OleDbType.Integer, 10, $"#{tabelle}");
                                        adapter.UpdateCommand = updateCmd;
                                        // UpdateCommand runs once per modified row; rows with
                                        // nothing changed send no statement.
                                        adapter.Update(table);
                                    }
                                }
                            }
                        }
                        else if (dr == DialogResult.Cancel)
                            value = !value;
                    }
                }

                // This stores the final value, which may have been flipped back by Cancel above.
                saveNotizenAsPlainText = value;
            }
        }
        #endregion
    }
    #endregion

    #region 1 Einstellungen

    /// <summary>
    /// 1 GEObuero-Einstellungen
    /// </summary>
    [Serializable]
    public partial class GEObüroEinstellungen : Konfiguration, ITechnischeDatenProgramme, ISteuerInfo,
        IGEObüroEinstellungen, IKoordinatenProcessor, IRechnungsOptionenKonfiguration, IBasisPfad, ITagegeldAutomatikParameter, IKoStatKonfiguration, ITagebuchParameter, IMahnInfo
    {
        /// <summary>
        /// The parameterless form always applies Initializer defaults.
        /// </summary>
        public GEObüroEinstellungen() : this(true)
        {
        }

        /// <summary>
        /// Passing false skips InitDefaults. KonfigurationsName is set either way, to the same key
        /// that Create loads from.
        /// </summary>
        public GEObüroEinstellungen(bool withInitDefaults) : base()
        {
            if (withInitDefaults)
            {
                Initializer.InitDefaults(this);
            }

            KonfigurationsName = "GBEinstellungen";
        }

        #region private fields

        #region Dokumente
        /// <summary>
        /// Bezeichnet den zu nutzenden Dokumenten-Cache
        /// </summary>
        public const String STR_DokumentenCache = "DokumentenCache";

        /// <summary>
        /// Extensions are separated by ';' with optional spaces. The default comes from the
        /// constant below, so the attribute and the initializer stay in agreement.
        /// </summary>
        [ml_Category(479, "Dokumente")]
        [DisplayName("Datei-Endungen für Auto-Import")]
        [Description("Nur die hier angegebenen Datei-Endungenen werden beim Auto-Import berücksichtigt. Mehrere Datei-Endungen können mit ';' angegeben werden.")]
        [DefaultValue(defaultDokumentImportExtensions)]
        [PropertyOrder(2)]
        public string DokumentImportExtensions { get; set; } = defaultDokumentImportExtensions;

        [ml_Category(479, "Dokumente")]
        [DisplayName("Analysieren von Dokumenten im Vorgang")]
        [Description("Gibt an, ob die manuell Importierten Dokumente im Vorgang ausgewertet werden.")]
        [DefaultValue(true)]
        [TypeConverter(typeof(JaNeinConverter))]
        [PropertyOrder(11)]
        public bool VorgangDokumentAnalyse { get; set; } = true;

        [ml_Category(479, "Dokumente")]
        [DisplayName("Vorgangsbemerkung mit QR/Bar-Code Inhalt füllen")]
        [Description("Beim Erzeugen von Vorgängen im Vorgangsdialog werden Dokumente auf QR-/Bar-Codes geprüft. Wenn diese Einstellung auf \"Ja\" steht, wird beim Erkennen eines QR-/Bar-Codes im Dokument, der Inhalt des Codes in die Bemerkung des Vorgangs geschrieben.")]
        [DefaultValue(true)]
        [TypeConverter(typeof(JaNeinConverter))]
        [PropertyOrder(4)]
        public bool DokumentImportWriteVorgangBemerkung { get; set; } = true;

        /// <summary>
        /// Constant shared by the DefaultValue attribute and the property initializer of
        /// DokumentImportExtensions.
        /// </summary>
        const String defaultDokumentImportExtensions = ".rtf; .pdf; .png; .jpg; .jpeg; .tiff; .bmp; .gif";
        #endregion Dokumente

        [DisplayName("zuletzt geöffnete Rechnungsmodule wiederherstellen")]
        [VELVORA.GEObüro.ML.ml_Category(674, "Allgemein")]
        [RechnungsdatenAttribute]
        [System.ComponentModel.Description("Gibt an, ob bei neuen Ansätzen das erste Rechnungsmodul bzw. bei geladenen Ansätzen die zuletzt ausgewählten Rechnungsmodule geöffnet werden sollen.")]
        [DefaultValue(true)]
        [TypeConverter(typeof(JaNeinConverter))]
        public bool ZuletztGeöffneteRechnungsmoduleWiederherstellen { get; set; } = true;

        [VELVORA.GEObüro.ML.ml_Category(674, "Allgemein")]
        [System.ComponentModel.DisplayName("Zuletzt geöffnete Fenster beim Start wiederherstellen")]
        [System.ComponentModel.Description("wenn aktiv, werden beim Start von GEObüro die zuletzt geöffneten Fenster wiederhergestellt.")]
        [System.ComponentModel.TypeConverter(typeof(VELVORA.Core.ComponentModel.JaNeinConverter))]
        [System.ComponentModel.DefaultValue(true)]
        public bool OpenLastUsedWindows { get; set; } = true;

        /// <summary>
        /// Starts as an empty collection, even though the DefaultValue attribute names null.
        /// </summary>
        [VELVORA.GEObüro.ML.ml_Category(958, "Auftrag")]
        [System.ComponentModel.DisplayName("Schriftverkehrsfavoriten")]
        [System.ComponentModel.Description("")]
        [System.ComponentModel.DefaultValue(null)]
        [System.ComponentModel.Editor(typeof(CustomCollectionEditor), typeof(UITypeEditor))]
        public SchriftverkehrsVorlageCollection AuftragsSchriftverkehrVorlagen { get; set; } = new SchriftverkehrsVorlageCollection();

        private string auftragAnzeigeformat = String.Empty;

        #region Dokumente
        private string flurstURL = String.Empty;

        [DisplayName("Überwachen der Dokumentänderung")]
        [ml_Category(479, "Dokumente")]
        [TypeConverter(typeof(JaNeinConverter))]
        [DefaultValue(true)]
        [Description("Wenn die Einstellung auf 'Ja' steht, versucht GEObüro zu ermitteln, ob die Bearbeitung eines Dokuments beendet wurde.\r\n" +
                     "Wenn diese Prüfung fehlerhaft ist, sollte der Schalter auf 'Nein' gestellt werden. In diesem Fall muss der Benutzer manuell den Dialog schließen, um damit das Dokument wieder freizugeben.")]
        public bool Dokumentüberwachung { get; set; } = true;

        #region Dokumentablage

        private ANRECHNUNG anrechnung;

        private AblageMedium dokumentAblageZiel;
        private WMSData wmsData;
        private WMSData[] wmsDataSet;
        private bool öffnenMitDoppelklick;

        private EnaioRestKonfiguration<Vorgangsart> enaioRestKonfiguration;

        /// <summary>
        /// Storage target as of the last OnSaved. While it is null, WarnungVorDatenbankWechsel
        /// returns false and no move or restart prompt happens.
        /// </summary>
        private AblageMedium? dokumentAblageZielAlt;
        private D3Konfiguration d3Konfiguration;

        /// <summary>
        /// The value is in megabytes, 100 by default.
        /// </summary>
        [DisplayName("Maximale Dateigröße")]
        [ml_Category(479, "Dokumente")]
        [Description("Legen Sie hier die maximale Dateigröße Ihrer Dokumente in Megabyte fest.\r\nWenn Sie diesen Wert zu hoch justieren kann dies zu Fehlermeldungen auf Grund von fehlendem Arbeitsspeicher führen." +
                     "\r\nAußerdem wird dadurh Ihr Datenbankspeicherverbrauch steigen und somit Ihre Datanbank-Sicherungsdauer verlängern.")]
        [DefaultValue(100)]
        public int DokumentMaxDateiGröße { get; set; } = 100;
        #endregion
        #endregion Dokumente

        #region Allgemein

        [VELVORA.GEObüro.ML.ml_Category(674, "Allgemein")]
        [VELVORA.GEObüro.ML.ml_Description(5100, "Tragen Sie hier die Namen aller Objekte ein, die in Comboboxen und Tabellen eine Farbkennzeichnung erhalten sollen. Beispiel: Vorgangsart, Auftragsart")]
        [VELVORA.GEObüro.ML.ml_DisplayName(5101, "Farben anzeigen für")]
        [System.ComponentModel.Editor(typeof(FarbeAnzeigenFürEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [TypeConverter(typeof(ReadonlyStringConverter))]
        public string FarbeInCombo { get; set; } = "";
        #endregion

        private SuchObjekt[] _Suchobjekte;
        private Feiertag[] _Feiertage;
        private bool _autoSave;

        Vorgangsart defaultTapiVorgangsart;
        Vorgangsart vorgangsartLadung;
        Vorgangsart vorgangsartAufgabenListe;

        [ml_Category(674, "Allgemein")]
        [DefaultValue(true)]
        [ml_Description(5109, "Angabe, ob Vor-Ort-Termine automatisch abgeschlossen werden sollen.")]
        [ml_DisplayName(5110, "Vor-Ort-Termine automatisch abschließen")]
        [TypeConverter(typeof(JaNeinConverter))]
        public bool AutoClose { get; set; } = true;

        private string _Rechfont;
        private string _Rech_Print_All;
        private string _KeineRechnung;
        private string _KoCheat;
        private string _Ver_Preis;
        private string _RechPath;
        private List<KostenordnungsLizenzen> licencedModules;
        private VELVORA.GEObüro.Collections.RechnungsAusgabeCollection rechnungsAusgabeCollection;
        /// <summary>
        /// Retention period, 10 by default.
        /// </summary>
        private int rechnungsAufbewahrungsfrist = 10;
        private KoStatMitarbeitergruppenIDs koStatMitarbeitergruppenAußen = new KoStatMitarbeitergruppenIDs();
        private KoStatMitarbeitergruppenIDs koStatMitarbeitergruppenInnen = new KoStatMitarbeitergruppenIDs();
        private cPropertyItemCollection abrechnungsmodulKonfigurationCollection = new cPropertyItemCollection();

        /// <summary>
        /// −1 means not yet set. The float evtlConvert treats any negative value as unset and fills
        /// it from an old parameter or a default. The fields up to the next block follow the same
        /// convention.
        /// </summary>
        private float _Umsatzsteuer = -1f;
        private float _UmsatzsteuerErmäßigt = -1f;
        private float _UmsatzsteuerAlt = -1f;
        private float _UmsatzsteuerErmäßigtAlt = -1f;
        private int _örfFrist = -1;
        /// <summary>
        /// decimal.MinusOne is the same "not set" marker for decimal values.
        /// </summary>
        private decimal _Mahngebühr = decimal.MinusOne;
        private float _VerzugsZinsen = -1f;
        private float _VerzugsZinsenAlt = -1f;
        private float _VerzugsZinsenOV = -1f;
        private float _VerzugsZinsenAltOV = -1f;
        private float ueberstundenToleranz = -1f;
        private float fehlstundentoleranz = -1f;
        private int tageEingabeSperren = -1;
        private float tagebuch_Abfahrt = -1f;

        private BWEinstellungen sFibuBwEinstellungen = new BWEinstellungen();
        private NWEinstellungen sFibuNwEinstellungen = new NWEinstellungen();
        private INFOMAEinstellungen sFibuInfomaEinstellungen = new INFOMAEinstellungen();
        private INFOMADOPPIKEinstellungen sFibuInfomaDoppikEinstellungen = new INFOMADOPPIKEinstellungen();
        private SAPEinstellungen sFibuSapEinstellungen = new SAPEinstellungen();
        private SAP_MDAT_IDATEinstellungen sFibuSap_MDAT_IDATEinstellungen = new SAP_MDAT_IDATEinstellungen();
        private HUELEinstellungen sFibuHuelEinstellungen = new HUELEinstellungen();
        private KIRPEinstellungen sFibuKirpEinstellungen = new KIRPEinstellungen();
        private HHEinstellungen sFibuHHEinstellungen = new HHEinstellungen();
        private VELVORA.GEObüro.IO.HHDoppikEinstellungen sFibuHHDoppikEinstellungen = new VELVORA.GEObüro.IO.HHDoppikEinstellungen();
        private XFEinstellungen sFibuXFEinstellungen = new XFEinstellungen();
        private VELVORA.GEObüro.IO.SFibuExport.SapGarmezaEinstellungen sapGarmezaEinstellungen = new VELVORA.GEObüro.IO.SFibuExport.SapGarmezaEinstellungen();
        private FTPDaten ftpEinstellungen = new FTPDaten();

        #region Konstanten
        /// <summary>
        /// These are static, so every settings instance shares them.
        /// </summary>
        public static DateTime _rechnungtimestamp;
        public static DateTime _angebotstimestamp;
        /// <summary>
        /// Text block listing the invoice type codes allowed under BR-DE-17, each with its label.
        /// </summary>
        const String BR_DE_17 = "\r\n\r\nZulässige Typen nach BR-DE-17:\r\n\r\n" +
                                "326 (Partial invoice)\r\n" +
                                "380 (Commercial invoice)\r\n" +
                                "384 (Corrected invoice)\r\n" +
                                "389 (Self-billed invoice)\r\n" +
                                "381 (Credit note)\r\n" +
                                "875 (Partial construction invoice)\r\n" +
                                "876 (Partial final construction invoice)\r\n" +
                                "877 (Final construction invoice)";

        #endregion

        #region 2 Auftrag
        private string standardDetailVorlage;

        private string standardRtfVorlage;

        private long _Angebotsnummer;
        private long _Rechnungsnummer;

        private VELVORA.GEObüro.ManagementCockpit.Models.ÜbersichtEinstellungen übersichtEinstellungen;

        private DateTime _VerzugsZinsenAltBis;
        private DateTime _VerzugsZinsenAltBisOV;
        private string _Ablage;
        private string dateiDirektPfad;
        private string _Vorlagenpfad;
        private string abrechnungsmoduleResultsPath;
        private string statistikpfad;
        private string _Reportpfad;
        private object _urlaubstundenweise;
        private object _krankheitstundenweise;
        private object _BruttoBuchungen;
        private object _KontenTauschen;

        private string _Fibupfad;
        private Konto _Mahnkonto;
        private Konto _Skonto_gegeben;
        private Konto _Skonto_erhalten;
        Datev _datev;
        Datev _datevBSMULTI;
        private object büroadresse;
        private object stammnummer;
        private bool amt;

        private VELVORA.GEObüro.IO.SFibuExport.CIPEinstellungen sFibuCipEinstellungen;
        private AKDFEinstellungen sFibuAkdfEinstellungen;
        private Hiz2Einstellungen sFibuHiz2Einstellungen;
        private TrafoKoordinatensystem auftragsTrafo;
        #endregion

        #region 3 Vorgang
        Vorgangsart vorgangsartKopie;
        Vorgangsart vorgangsartVerschmelzen;
        Vorgangsart vorgangsartArchivieren;
        Vorgangsart vorgangsartDearchivieren;
        Vorgangsart vorgangsartAbschnittAngelegt;
        Vorgangsart vorgangsartDateiDrop;
        Vorgangsart vorgangsartEmail;
        Vorgangsart vorgangsartAusgehendeEmail;
        private string abbVorlage;
        #endregion

        #region 4 Mitarbeiter
        Stechuhr _stech;
        #endregion

        #region 5 Personal
        private string _Lohnpfad;
        #endregion

        #region 6 Adressen
        private string _adressenclipboardformat;
        private string _adressentipformat;
        #endregion

        #region 7 technische Programme

        private ExternesProgrammCollection externesProgrammCollection;
        private TechnischesProgrammCollection techProgramm;
        private string techPfade;
        #endregion

        #region 8 technische Programme: Datenpfade
        private TechnischeDatenPfadCollection datenPfad;
        #endregion

        #region 9 Supervisor
        private SupervisorEinstellungen supervisorEinstellungen;
        #endregion

        private Vorgangsart vorgangsartEingangsrechnung;
        private Nebenkostenart nebenkostenartEingangsrechnung;
        #endregion private fields

        #region Serialisierungsparameter

        #region Auftrag
        [DefaultValue(true)]
        [TypeConverter(typeof(JaNeinConverter))]
        [DisplayName("Koordinatensystem-Prefix bei Rechtswert entfernen")]
        [Description("Bei der Transformierung/Visualisierung von 8-stelligen Rechtswerten, werden die ersten beiden Ziffern entfernt.")]
        [ml_Category(958, "Auftrag")]
        public bool KoordinatenprefixBeiAuswertungEntfernen { get; set; } = true;

        private string stammdatenAnzeigeformat = String.Empty;
        #endregion

        #region Allgemein
        [DefaultValue(true)]
        [DisplayName("E-Mail-Adressen im Vorgang loggen")]
        [Description("Legt fest, ob nach dem Versenden von E-Mails die E-Mail-Adressen in der Bemerkung des Vorgangs gespeichert werden sollen.")]
        [TypeConverter(typeof(JaNeinConverter))]
        [ml_Category(674, "Allgemein")]
        public bool LogMailVersandInVorgang { get; set; } = true;

        #endregion

        #region Auftrag
        /// <summary>
        /// −1 marks the digit count as not yet set.
        /// </summary>
        private int unterAuftragsNummerStellen = -1;

        [ml_Description(5336, "Legen Sie hier fest, welcher Umkreis (in Metern) als Standard für die Umkreissuche verwendet wird.")]
        [ml_DisplayName(5337, "Umkreissuche Standardumkreis")]
        [DefaultValue(1000)]
        [ml_Category(958, "Auftrag")]
        public int DefaultUmkreisSuche { get; set; } = 1000;

        [ml_Description(5339, "Vorgänge, die im Geschäftsbuch ausgegeben werden sollen")]
        [ml_DisplayName(1234, "Geschäftsbuch")]
        [System.ComponentModel.Editor(typeof(CustomCollectionEditor), typeof(UITypeEditor))]
        [ml_Category(958, "Auftrag")]
        public VorgangsartCollection Geschäftsbuch { get; set; } = new VorgangsartCollection();

        #endregion

        #region Parameter
        private Briefanreden anreden = new Briefanreden();
        /// <summary>
        /// Template file name used unless the user chooses another.
        /// </summary>
        private string adressenDetailVorlage = "Adressaufkleber.rtf";
        #endregion ... Parameter


        private int _AdressenWortIndexLänge = -1;

        #region 2 Auftrag
        private bool kostenträgerPrüfen = true;
        private decimal _Priv_Km = decimal.MinusOne;
        private string techPfadVorlage = String.Empty;

        private DienstreiseSettingsFrom2022 dienstreiseFrom2022 = new DienstreiseSettingsFrom2022();
        private DienstreiseSettingsBefore2022 dienstreiseBefore2022 = new DienstreiseSettingsBefore2022();
        #endregion
        #endregion Serialisierungsparameter

        #region Deserializing

        /// <summary>
        /// Lädt die Parameter aus der Konfiguration
        /// </summary>
        /// <returns></returns>
        public static GEObüroEinstellungen Create()
        {
            // The static flag stays set for the whole load. The finally block resets it even if
            // LoadFromDb throws.
            deserializing = true;
            try
            {
                // A null result means nothing is stored under "GBEinstellungen", and a default
                // instance is built instead.
                GEObüroEinstellungen gbEinstellungen = (GEObüroEinstellungen) LoadFromDb(typeof (GEObüroEinstellungen), "GBEinstellungen", null);
                if (gbEinstellungen == null)
                {
                    gbEinstellungen = new GEObüroEinstellungen();
                }

                // An empty KoStat path is filled only if the executable exists next to the
                // program. Otherwise it stays null.
                if (string.IsNullOrEmpty(gbEinstellungen.KoStatPfad))
                {
                    gbEinstellungen.KoStatPfad = GetKoStatNsPfad();
                }
                // This runs for loaded and for fresh instances alike, so the license manager sees
                // the active modules at startup.
                SetUserDefinedKostenordnungsLizenzen(gbEinstellungen);
                return gbEinstellungen;
            }
            finally
            {
                deserializing = false;
            }
        }

        private static void SetUserDefinedKostenordnungsLizenzen(GEObüroEinstellungen einstellungen)
        {
            // Returns without doing anything when there are no active modules or no license
            // manager yet.
            if (einstellungen.ActiveKoModules == null)
            {
                return;
            }
            if (GEObüroMain.LizenzManager == null)
            {
                return;
            }

            // Cast throws InvalidCastException if an element is not a KostenordnungsLizenzen.
            // ToArray gives the manager its own array.
            GEObüroMain.LizenzManager.UserDefinedKoLizenzen = einstellungen.ActiveKoModules.Cast<KostenordnungsLizenzen>().ToArray();
        }

        private static string GetKoStatNsPfad()
        {
            // The path is resolved against the application's base directory, not the current
            // working directory.
            string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "KoStatNs\\KoStatNs.exe");
            if (!File.Exists(path))
            {
                return null;
            }

            return path;
        }

        #endregion

        #region saving persisting
        /// <summary>
        /// The base check must pass first. If the storage target changed, the warning may revert it
        /// to the database; then the documents are moved, then the restart prompt appears. True is
        /// returned even if the move failed.
        /// </summary>
        protected override bool OnSaving()
        {
            if (base.OnSaving())
            {
                if (WarnungVorDatenbankWechsel())
                {
                    VerschiebenDerDruckdokumenteBeiAblagenÄnderung();
                    AufforderungGEObüroNeustart();
                }

                return true;
            }

            return false;
        }


        private void VerschiebenDerDruckdokumenteBeiAblagenÄnderung()
        {
            // If the move throws, the target is set back to the old value. The restart prompt that
            // follows then sees no change and stays silent.
            DokumentExport dokumentExport = new DokumentExport(GBDB.Instance, GEObüroMain.LizenzManager);
            try
            {
                // dokumentAblageZielAlt is non-null here, because this method runs only after
                // WarnungVorDatenbankWechsel returned true, which requires a non-null old value.
                dokumentExport.VerschiebenDerDruckdokumenteBeiAblagenÄnderung(dokumentAblageZiel, dokumentAblageZielAlt.Value);
            }
            catch (Exception ex)
            {
                CoreFactory.CreateUserCommunicator(null)
                    .Error("Dokumentablage", "Fehler beim Ändern der Dokumentablage.\r\nDie Einstellung wurde zurückgesetzt.", ex);

                dokumentAblageZiel = dokumentAblageZielAlt.Value;
            }
        }

        private void AufforderungGEObüroNeustart()
        {
            // The comparison happens after any revert by the warning or by a failed move. Example:
            // Datenbank changed to another medium and confirmed gives a prompt; if not confirmed,
            // the target is back to Datenbank and there is no prompt.
            if (dokumentAblageZielAlt != dokumentAblageZiel)
            {
                CoreFactory.CreateUserCommunicator(null)
                    .Stop("Dokument -Ablage", "Sie haben die Dokumentablage geändert. Bitte starten Sie GEObüro neu.");
            }
        }

        private bool WarnungVorDatenbankWechsel()
        {
            // Returns true whenever a known old target differs from the current one. The first
            // save, with a null old value, and an unchanged target both return false.
            if (dokumentAblageZielAlt != null && dokumentAblageZielAlt != dokumentAblageZiel)
            {
                // This branch runs when the old target is the database, as the warning text speaks
                // of leaving the database. Without confirmation the target stays the database.
                if (dokumentAblageZielAlt == AblageMedium.Datenbank)
                {
                    var r = CoreFactory.CreateUserCommunicator(null)
                        .WarningWithConfirmation(
                            "Dokument-Ablage", 
                            "Durch das Ändern der Dokumentablage deaktivieren Sie die GoBD-Konformität des Dokumentenmanagements in GEObüro!\r\n" +
                            "Ihre Dokumente werden nicht mehr versioniert und sind nicht mehr GoBD-konform!\r\n\r\nSind Sie sich sicher, dass Sie nicht mehr die Datenbank als Dokumentablage nutzen wollen?",
                            "Ich habe diesen Hinweis gelesen und verstanden");

                    // A dismissed dialog (null) and a refusal (false) both keep the database. The
                    // method still returns true, so the move then runs with the same old and new
                    // target, and no restart prompt follows.
                    if (r.HasValue == false || r.Value == false)
                    {
                        dokumentAblageZiel = AblageMedium.Datenbank;
                    }
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// True if either variant is configured.
        /// </summary>
        public bool IsKoStatAktiv()
        {
            return IsKoStatDesktopAktiv() || IsKoStatWebAktiv();
        }

        /// <summary>
        /// The web variant takes precedence. Example: with a path, login and URL all set, the
        /// desktop check is false, the web check is true and IsKoStatAktiv is true.
        /// </summary>
        public bool IsKoStatDesktopAktiv()
        {
            return !String.IsNullOrEmpty(KoStatPfad) && !IsKoStatWebAktiv();
        }

        public bool IsKoStatWebAktiv()
        {
            // Both login and URL must be non-empty. Either one alone does not count.
            return !String.IsNullOrEmpty(KoStatLogin) && !String.IsNullOrEmpty(KoStatUrl);
        }

        /// <summary>
        /// The base save runs first. The per-company DATEV settings are then written to GBFirma,
        /// and last the current storage target is recorded for the next comparison.
        /// </summary>
        protected override void OnSaved()
        {
            base.OnSaved();


            // The company-specific DATEV XML is written only when such settings exist and the
            // BSMULTIN module is licensed.
            if (_datevBSMULTI != null && GEObüroMain.LizenzManager.Module.BSMULTIN)
            {
                // The "is Int32" test comes before the cast. An empty selection, a non-integer
                // value, or zero or below writes nothing.
                if (GEObüroMain.gbform.FirmaFilterCombobox.SelectedValue is Int32 && (Int32)GEObüroMain.gbform.FirmaFilterCombobox.SelectedValue > 0)
                {
                    string xml = Serializer.ToXml(_datevBSMULTI, true);
                    string s = "update GBFirma set _datevXML = ? where GBFirma.ID = ?";
                    OleDbCommand command = GBDB.Instance.CreateCommand(s);
                    // The parameters are added in the same order as the "?" placeholders, the XML
                    // first and the company ID second.
                    command.Parameters.Add("_datevXML", OleDbType.VarWChar, 1_073_741_823).Value = xml;
                    command.Parameters.Add("ID", OleDbType.Integer).Value = (Int32)GEObüroMain.gbform.FirmaFilterCombobox.SelectedValue;
                    command.ExecuteNonQuery();
                }
            }

            // Recording the target here makes the next OnSaving detect only changes made after
            // this save.
            dokumentAblageZielAlt = dokumentAblageZiel;
        }

        /// <summary>
        /// Runs only while the field holds a negative sentinel. The stored integer is read as
        /// hundredths: 1900 becomes 19.0, and −1 (not found) falls back to the default. With
        /// löschen set, the old parameter is removed whether or not it was found.
        /// </summary>
        private void evtlConvert(ref float wert, String name, float defaultwert, bool löschen)
        {
            if (wert >= 0)
            {
                return;
            }

            int value = ReadIntParameter(name, false);
            if (löschen)
            {
                Parameter.removeParameter(name);
            }

            if (value != -1)
            {
                wert = value / 100f;
            }
            else
            {
                wert = defaultwert;
            }
        }

        /// <summary>
        /// DateTime.MinValue marks an unset field. The default is assigned first, so if the
        /// parameter is missing or unreadable the default remains.
        /// </summary>
        private void evtlConvert(ref DateTime wert, string name, DateTime defaultwert, bool löschen)
        {
            if (wert != DateTime.MinValue)
            {
                return;
            }

            wert = defaultwert;

            string value = ReadStringParameter(name, false);
            if (value != null)
            {
                // Unlike the float overload, removal here happens only when a stored value was
                // found.
                if (löschen)
                {
                    Parameter.removeParameter(name);
                }

                try
                {
                    // Convert.ToDateTime parses using the current culture. On failure,
                    // ConvertError reports the name, the message and the raw text, and wert keeps
                    // the default.
                    wert = Convert.ToDateTime(value);
                }
                catch (Exception ex)
                {
                    ConvertError(name, ex.Message, value);
                }
            }
        }
        #endregion saving persisting
    }
    #endregion
}
