/*
 * Exposes the invoice-related settings of the program configuration as properties for a property
 * grid, grouped by category attributes and marked as invoice data. Most settings are plain
 * auto-properties. Some forward to static state in XRechnungController or
 * GridControlClipboardInitializer, so a write through any instance changes behaviour for the whole
 * process. Enum settings marked XmlIgnore are persisted through hidden int twins that cast in both
 * directions. Lazily created values (licensed modules, output collection) are only built on a read
 * made while the loading flag is false, so reads during loading return whatever the fields hold.
 */
using DevExpress.XtraEditors;
using VELVORA.Core.Contracts;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Abrechnungsmodule.Base;
using VELVORA.GEObüro.Abrechnungsmodule.KoStat;
using VELVORA.GEObüro.BL.ERechnung;
using VELVORA.GEObüro.Collections;
using VELVORA.GEObüro.ComponentModel;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.Tagebuch;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.Lizenzen;
using VELVORA.GEObüro.ML;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.OleDb;
using System.Drawing.Design;
using System.Linq;
using System.Xml.Serialization;


namespace VELVORA.GEObüro
{
    public partial class Parameter
    {
        #region GEObüroEinstellungen

        /// <summary>
        ///Beschreibt die Konfiguration des GEObüroEinstellungen. 
        /// </summary>
        public partial class GEObüroEinstellungen : Konfiguration,
                                            ITechnischeDatenProgramme,
                                            ISteuerInfo,
                                            IGEObüroEinstellungen,
                                            IKoordinatenProcessor,
                                            IRechnungsOptionenKonfiguration,
                                            IBasisPfad,
                                            ITagegeldAutomatikParameter,
                                            IKoStatKonfiguration,
                                            ITagebuchParameter,
                                            IMahnInfo
        {
            #region public

            /// <summary>
            /// Hidden from the grid; users see and edit the rate through UmsatzsteuerAusgabe. The
            /// setter writes the stored parameter as the value multiplied by 100, so 0.19 is
            /// written as 19.
            /// </summary>
            [ml_Description(5165, "Normalsatz der Umsatzsteuer")]
            [ml_Category(674, "Allgemein")]
            [RechnungsdatenAttribute]
            [TypeConverter(typeof(ProzentConverter))]
            [RefreshProperties(RefreshProperties.All)]
            [ml_DisplayName(1501, "Umsatzsteuer")]
            [Browsable(false)]
            public float Umsatzsteuer
            {
                get
                {
                    // Each read first passes the backing field by ref to evtlConvert with the
                    // parameter name, 16 and false, so that call may replace the field before it
                    // is returned.
                    evtlConvert(ref _Umsatzsteuer, nameof(Umsatzsteuer), 16f, false);
                    return _Umsatzsteuer;
                }
                set
                {
                    _Umsatzsteuer = value;
                    // Negative values still change the in-memory field but are not written to the
                    // stored parameter.
                    if (value >= 0)
                        WriteStringParameter(nameof(Umsatzsteuer), (100 * value).ToString());
                }
            }

            [DefaultValue(false)]
            [ml_DisplayName(5136, "Auftragsstunden zeigen")]
            [ml_Description(5137, "Diese Option bestimmt, ob bei hinzugefügten Abrechnungsarten die Auftragsstunden sofort angezeigt werden sollen.")]
            [ml_Category(674, "Allgemein")]
            [RechnungsdatenAttribute]
            [TypeConverter(typeof(VELVORA.Core.ComponentModel.JaNeinConverter))]
            public bool ZeigeAuftragsstunden { get; set; }

            /// <summary>
            /// The list of licensed billing modules is derived from the database on first read
            /// unless it was assigned. Assigning null makes the next read outside loading query
            /// again.
            /// </summary>
            [DefaultValue(null)]
            [DisplayName("Freigeschaltete Module")]
            [ml_Category(674, "Allgemein")]
            [RechnungsdatenAttribute]
            [Editor(typeof(KostenordnungsLizenzenEditor), typeof(UITypeEditor))]
            [TypeConverter(typeof(KostenordnungsLizenzenConverter))]
            [BenutzerLizenzAttribute]
            public List<KostenordnungsLizenzen> ActiveKoModules
            {
                get
                {
                    // The loading check keeps the database query from running while settings are
                    // being loaded; reads in that phase can return null.
                    if (licencedModules == null && !loading)
                        licencedModules = CreateLicensedModuleList(LoadUsedKostenordnungen());
                    return licencedModules;
                }
                set { licencedModules = value; }
            }
            /// <summary>
            /// Keeps only codes that exactly match a member name of KostenordnungsLizenzen. For
            /// example "BSKo" survives only if such a member exists; any other code is dropped
            /// without error. Because Enum.IsDefined is checked first, Enum.Parse cannot throw
            /// here. An empty input gives an empty list.
            /// </summary>
            private List<KostenordnungsLizenzen> CreateLicensedModuleList(List<string> verwendeteModule)
            {
                Type enumType = typeof(KostenordnungsLizenzen);

                return verwendeteModule.Where(m => System.Enum.IsDefined(enumType, m))
                                       .Select(m => System.Enum.Parse(enumType, m))
                                       .Cast<KostenordnungsLizenzen>()
                                       .ToList();
            }
            /// <summary>
            /// Returns one code per distinct billing module referenced by any article, built as
            /// "BS" plus the first two characters of the class name after the namespace prefix. For
            /// example "VELVORA.GEObüro.Abrechnungsmodule.KoStat.X" gives "BSKo". Modules in a
            /// ".Standard." namespace are excluded. An empty result gives an empty list.
            /// </summary>
            public static List<string> LoadUsedKostenordnungen()
            {
                // REPLACE strips the namespace prefix and Substring is 1-based, so positions 1 and
                // 2 of the remaining name follow "BS". Only articles that appear in
                // GBRechnungsdatenArtikelstamm and are joined to a module count. DISTINCT ensures
                // each code appears once, so CreateLicensedModuleList sees no duplicates from this
                // source.
                string sql = @"
SELECT DISTINCT 'BS' + Substring(REPLACE(GBRechnungsmodul._Klassenname, 'VELVORA.GEObüro.Abrechnungsmodule.', ''),1,2) AS Abrechnungsmodul
FROM GBRechnungsdatenArtikelstamm
join GBArtikelstamm ON GBArtikelstamm.ID = GBRechnungsdatenArtikelstamm.#Artikelstamm
join GBRechnungsmodul ON GBRechnungsmodul.ID = GBArtikelstamm.#Rechnungsmodul
WHERE GBRechnungsmodul._Klassenname NOT LIKE '%.Standard.%';
";
                // Command and reader are both disposed when the block ends.
                using (OleDbCommand command = GBDB.Instance.CreateCommand(sql))
                using (OleDbDataReader dr = command.ExecuteReader())
                {
                    // ToList must run inside the using block; a lazy sequence returned here would
                    // be enumerated after the reader is closed. GetString(0) assumes the computed
                    // column is never NULL.
                    return dr.Cast<System.Data.Common.DbDataRecord>()
                             .Select(r => r.GetString(0))
                             .ToList();
                }
            }

            /// <summary>
            /// Read-only view of the per-module configurations. XmlIgnore keeps this property out
            /// of XML serialization, and the getter returns the field as it stands, which may be
            /// null.
            /// </summary>
            [ml_DisplayName(5138, "Abrechnungsmodulkonfigurationen")]
            [ml_Category(629, "Module")]
            [Rechnungsdaten]
            [XmlIgnore]
            [TypeConverter(typeof(ExpandableObjectConverter))]
            [ReadOnly(true)]
            [Editor(typeof(UITypeEditor), typeof(UITypeEditor))]
            [DisplayInLineObjects]
            public cPropertyItemCollection Abrechnungsmodulkonfigurationen
            {
                get { return abrechnungsmodulKonfigurationCollection; }
            }

            /// <summary>
            /// XmlIgnore keeps the enum out of XML. Its value is persisted through
            /// TabellenwerteInt.
            /// </summary>
            [ml_DisplayName(5139, "Tabellenwerte anzeigen")]
            [ml_Description(5140, "Hier legen Sie fest, wie die Eingabewerte einer Tabellenberechnung angezeigt werden sollen.")]
            [ml_Category(137, "Ausgabe")]
            [RechnungsdatenAttribute]
            [XmlIgnore]
            public Abrechnungsart.TABELLENWERTE Tabellenwerte { get; set; }

            /// <summary>
            /// Hidden int twin used for persistence. The cast is unchecked, so a stored number with
            /// no matching member yields an undefined enum value rather than an error.
            /// </summary>
            [DefaultValue(0)]
            [Browsable(false)]
            public int TabellenwerteInt
            {
                get { return (int)Tabellenwerte; }
                set { Tabellenwerte = (Abrechnungsart.TABELLENWERTE)value; }
            }

            /// <summary>
            /// DefaultValue only tells the grid and serializers which value counts as default. It
            /// does not initialize the auto-property, which the runtime starts at false.
            /// </summary>
            [DefaultValue(true)]
            [ml_DisplayName(5141, "Zwischensummen anzeigen")]
            [ml_Description(5142, "Gibt an, ob Zwischensummen für Auslagen und Erlöse generiert werden sollen.")]
            [ml_Category(137, "Ausgabe")]
            [RechnungsdatenAttribute]
            [TypeConverter(typeof(VELVORA.Core.ComponentModel.JaNeinConverter))]
            public bool ZwischensummenAnzeigen { get; set; }

            #region E-Rechnung
            /// <summary>
            /// The e-invoice type properties keep no state of their own. They read and write static
            /// members of XRechnungController, so a value set here applies wherever that controller
            /// is used. The allowed codes in the description are not enforced by these setters.
            /// </summary>
            [Category("E-Rechnung")]
            [DisplayName("Rechnung")]
            [Description("Rechnungstyp, der bei einfachen Rechnungen und Rechnungen ohne angerechneten Abschlägen verwendet werden soll.\r\n\r\nZulässige Typen nach BR-DE-17:\r\n\r\n326 (Partial invoice)\r\n380 (Commercial invoice)\r\n384 (Corrected invoice)\r\n389 (Self-billed invoice)\r\n381 (Credit note)\r\n875 (Partial construction invoice)\r\n876 (Partial final construction invoice)\r\n877 (Final construction invoice)")]
            [RechnungsdatenAttribute]
            [DefaultValue(s2industries.ZUGFeRD.InvoiceType.CommercialInvoice)]
            public s2industries.ZUGFeRD.InvoiceType ERechnungType
            {
                get { return XRechnungController.RechnungType; }
                set { XRechnungController.RechnungType = value; }
            }

            [Category("E-Rechnung")]
            [DisplayName("Stornierung")]
            [Description("Rechnungstyp, der bei Stornierungen verwendet werden soll.\r\n\r\nZulässige Typen nach BR-DE-17:\r\n\r\n326 (Partial invoice)\r\n380 (Commercial invoice)\r\n384 (Corrected invoice)\r\n389 (Self-billed invoice)\r\n381 (Credit note)\r\n875 (Partial construction invoice)\r\n876 (Partial final construction invoice)\r\n877 (Final construction invoice)")]
            [RechnungsdatenAttribute]
            [DefaultValue(s2industries.ZUGFeRD.InvoiceType.CreditNote)]
            public s2industries.ZUGFeRD.InvoiceType EStornoType
            {
                get { return XRechnungController.StornoType; }
                set { XRechnungController.StornoType = value; }
            }

            [Category("E-Rechnung")]
            [DisplayName("Vorschussanforderung")]
            [Description("Rechnungstyp, der bei Vorschussanforderungen verwendet werden soll.\r\n\r\nZulässige Typen nach BR-DE-17:\r\n\r\n326 (Partial invoice)\r\n380 (Commercial invoice)\r\n384 (Corrected invoice)\r\n389 (Self-billed invoice)\r\n381 (Credit note)\r\n875 (Partial construction invoice)\r\n876 (Partial final construction invoice)\r\n877 (Final construction invoice)")]
            [RechnungsdatenAttribute]
            [DefaultValue(s2industries.ZUGFeRD.InvoiceType.CommercialInvoice)]
            public s2industries.ZUGFeRD.InvoiceType EVorschussType
            {
                get { return XRechnungController.VorschussType; }
                set { XRechnungController.VorschussType = value; }
            }

            [Category("E-Rechnung")]
            [DisplayName("Abschlagsrechnung")]
            [Description("Rechnungstyp, der bei Abschlagsrechnungen verwendet werden soll.\r\n\r\nZulässige Typen nach BR-DE-17:\r\n\r\n326 (Partial invoice)\r\n380 (Commercial invoice)\r\n384 (Corrected invoice)\r\n389 (Self-billed invoice)\r\n381 (Credit note)\r\n875 (Partial construction invoice)\r\n876 (Partial final construction invoice)\r\n877 (Final construction invoice)")]
            [RechnungsdatenAttribute]
            [DefaultValue(s2industries.ZUGFeRD.InvoiceType.PartialConstructionInvoice)]
            public s2industries.ZUGFeRD.InvoiceType EAbschlagType
            {
                get { return XRechnungController.AbschlagType; }
                set { XRechnungController.AbschlagType = value; }
            }

            [Category("E-Rechnung")]
            [DisplayName("Schlussrechnung")]
            [Description("Rechnungstyp, der bei Schlussrechnungen (Rechnung mit angerechneten Abschlägen) verwendet werden soll.\r\n\r\nZulässige Typen nach BR-DE-17:\r\n\r\n326 (Partial invoice)\r\n380 (Commercial invoice)\r\n384 (Corrected invoice)\r\n389 (Self-billed invoice)\r\n381 (Credit note)\r\n875 (Partial construction invoice)\r\n876 (Partial final construction invoice)\r\n877 (Final construction invoice)")]
            [RechnungsdatenAttribute]
            [DefaultValue(s2industries.ZUGFeRD.InvoiceType.FinalConstructionInvoice)]
            public s2industries.ZUGFeRD.InvoiceType ESchlussrechnungType
            {
                get { return XRechnungController.SchlussRechnungType; }
                set { XRechnungController.SchlussRechnungType = value; }
            }

            /// <summary>
            /// Null is the default and stands for no value. The text is handed to
            /// XRechnungController unchanged.
            /// </summary>
            [Category("E-Rechnung")]
            [DisplayName("BT-83 Buchzeichen vor Verwendungszweck ausgeben")]
            [Description("Wenn hier ein Wert definiert wird, wird der Verwendungszweck (BT-83) mit dem Buchzeichen und dem hier eingegebenen Wert gefüllt.")]
            [RechnungsdatenAttribute]
            [DefaultValue(null)]
            public string BT83_VerwendungszweckBuchzeichen
            {
                get { return XRechnungController.BT83BuchzeichenVerwendungszweck; }
                set { XRechnungController.BT83BuchzeichenVerwendungszweck = value; }
            }

            #endregion E-Rechnung


            /// <summary>
            /// Chooses how many billing modules are listed: all, the last two, or the newest.
            /// </summary>
            [DefaultValue(ModulFilter.Letzte_2)]
            [ml_DisplayName(5144, "Rechnungsmodulanzeige")]
            [ml_Description(5145, "Gibt an, ob alle, nur die letzten 2 oder das neuste Rechnungsmodul angezeigt werden soll.")]
            [ml_Category(674, "Allgemein")]
            [RechnungsdatenAttribute]
            public ModulFilter ModulFilterAnzeige { get; set; }

            /// <summary>
            /// Output definitions for invoices. Like ActiveKoModules, a null field is replaced by a
            /// default collection on first read outside loading.
            /// </summary>
            [ml_Description(5146, "Definition der Ausgabemöglichkeiten")]
            [ml_Category(137, "Ausgabe")]
            [RechnungsdatenAttribute]
            [DefaultValue(null)]
            [ml_DisplayName(2794, "Rechnungsausgabe")]
            [Editor(typeof(Windows.Forms.Design.CollectionEditor.CustomCollectionEditor), typeof(UITypeEditor))]
            public RechnungsAusgabeCollection RechnungsAusgabeCollection
            {
                get
                {
                    // Assigning null therefore restores the default collection on the next read.
                    // During loading the null is returned unchanged.
                    if (rechnungsAusgabeCollection == null && !loading)
                        rechnungsAusgabeCollection = RechnungsAusgabeCollection.CreateDefaultValue();
                    return rechnungsAusgabeCollection;
                }
                set { rechnungsAusgabeCollection = value; }
            }

            [DefaultValue(true)]
            [ml_DisplayName(5147, "Artikel-Icons anzeigen")]
            [ml_Description(5148, "Wenn ja, werden die zu den Artikeln definierten Icons im Dockpanel 'Leistungen' und in der Tabelle des Abrechnungsmoduls angezeigt. Die Änderung wird erst nach einem Neustart des Abrechnungsmoduls aktiv.")]
            [ml_Category(674, "Allgemein")]
            [RechnungsdatenAttribute]
            [TypeConverter(typeof(VELVORA.Core.ComponentModel.JaNeinConverter))]
            public bool ArtikelIconsAnzeigen { get; set; }

            /// <summary>
            /// When true, importing billing modules opens an assistant for changing the imported
            /// formats.
            /// </summary>
            [DefaultValue(false)]
            [ml_DisplayName(5149, "Formate beim Import anpassen")]
            [ml_Description(5150, "Wenn aktiv, dann wird beim Import der Abrechnungsmodule ein Assistent zur Änderung der importierten Formate gestartet.")]
            [ml_Category(674, "Allgemein")]
            [RechnungsdatenAttribute]
            [TypeConverter(typeof(VELVORA.Core.ComponentModel.JaNeinConverter))]
            public bool FormatImportÜberwachen { get; set; }

            /// <summary>
            /// Explicit backing field; persisted through AnrechnungInt because the enum itself is
            /// XmlIgnore.
            /// </summary>
            [DefaultValue(ANRECHNUNG.Bruttobetrag)]
            [ml_DisplayName(5154, "Anrechnung auf")]
            [ml_Description(5155, "Bestimmt die Art der Anrechnung.")]
            [ml_Category(137, "Ausgabe")]
            [RechnungsdatenAttribute]
            [XmlIgnore]
            public ANRECHNUNG Anrechnung
            {
                get { return anrechnung; }
                set { anrechnung = value; }
            }

            /// <summary>
            /// Hidden int twin for Anrechnung. Like the other twins, the cast is unchecked in both
            /// directions.
            /// </summary>
            [DefaultValue(1)]
            [Browsable(false)]
            public int AnrechnungInt
            {
                get { return (int)Anrechnung; }
                set { Anrechnung = (ANRECHNUNG)value; }
            }
            /// <summary>
            /// Persisted through AnrechnungAusgabeFormatInt.
            /// </summary>
            [DefaultValue(ANRECHNUNGAUSGABEFORMAT.Brutto)]
            [ml_DisplayName(5156, "Format der Anrechnungsausgabe")]
            [ml_Description(5157, "Bestimmt das Format der Anrechnungsausgabe.")]
            [ml_Category(137, "Ausgabe")]
            [RechnungsdatenAttribute]
            [XmlIgnore]
            public ANRECHNUNGAUSGABEFORMAT AnrechnungAusgabeFormat { get; set; }

            [DefaultValue(0)]
            [Browsable(false)]
            public int AnrechnungAusgabeFormatInt
            {
                get { return (int)AnrechnungAusgabeFormat; }
                set { AnrechnungAusgabeFormat = (ANRECHNUNGAUSGABEFORMAT)value; }
            }

            /// <summary>
            /// Persisted through AnrechnungAusgabeInt.
            /// </summary>
            [DefaultValue(ANRECHNUNGAUSGABE.Zusammengefasst)]
            [ml_DisplayName(12317, "Ausgabe der Anrechnung")]
            [ml_Description(12318, "Legt die Ausgabe der Anrechnungen fest.")]
            [ml_Category(137, "Ausgabe")]
            [RechnungsdatenAttribute]
            [XmlIgnore]
            public ANRECHNUNGAUSGABE AnrechnungAusgabe { get; set; }

            [DefaultValue(0)]
            [Browsable(false)]
            public int AnrechnungAusgabeInt
            {
                get { return (int)AnrechnungAusgabe; }
                set { AnrechnungAusgabe = (ANRECHNUNGAUSGABE)value; }
            }

            /// <summary>
            /// The getter never returns the raw field. It passes the stored value, the relative
            /// fallback "Rechnung\Rechnung.htm" and Vorlagenpfad to BuildPath, so a read can differ
            /// from what was assigned.
            /// </summary>
            [ml_Description(5158, "Diese HTML-Vorlage wird für die Detailansicht im Dialog Abrechnungsmodule verwendet, wenn nicht explizit eine Ausgabe gewählt wurde.\nSie dient außerdem als HTML-Vorlage für Ausgaben bei denen keine andere Datei gewählt wurde.")]
            [ml_Category(137, "Ausgabe")]
            [RechnungsdatenAttribute]
            [ml_DisplayName(5159, "Standard Detail-Vorlage")]
            [Editor(typeof(Windows.Forms.Design.VorlagenPfadHtmlEditor), typeof(UITypeEditor))]
            public string StandardDetailVorlage
            {
                get
                {
                    return BuildPath(standardDetailVorlage, @"Rechnung\Rechnung.htm", Vorlagenpfad, false);
                }
                set { standardDetailVorlage = value; }
            }

            /// <summary>
            /// Same BuildPath pattern as StandardDetailVorlage, but the fallback relative path
            /// comes from the localized string 5162.
            /// </summary>
            [ml_Description(5160, "Diese Vorlage wird verwendet, wenn für eine Ausgabe keine RTF-Vorlage ausgewählt wurde.")]
            [ml_Category(137, "Ausgabe")]
            [RechnungsdatenAttribute]
            [ml_DisplayName(5161, "Standard RTF-Vorlage")]
            [Editor(typeof(Windows.Forms.Design.VorlagenPfadEditor), typeof(UITypeEditor))]
            public string StandardRtfVorlage
            {
                get
                {
                    return BuildPath(standardRtfVorlage, ml.ml_string(5162, @"Rechnung\Rechnung.rtf"), Vorlagenpfad, false);
                }
                set { standardRtfVorlage = value; }
            }

            /// <summary>
            /// Stored as free text in the "amount:rounding" pair format from the description. No
            /// parsing or validation happens in this property.
            /// </summary>
            [Description("Rundungen bei Abschlagsrechnungen.\n" +
    "Abschlagsrechnungen können mit der Belegung der Variablen auf volle Beträge (ab)gerundet werden. Die Rundung erfolgt " +
                         "unmittelbar vor dem Abzug der bisherigen Abschläge. Die Variable RUND enthält beliebig viele Zahlenpaare mit dem " +
                         "Rechnungsbetrag und dem Abrundungsbetrag. Vor dem Rechnungsbetrag kann das Zeichen \">\" angegeben werden.\n\n" +
                         "Beispiel:\n" +
    "100:50 10000:500 >100000:5000")]
            [DisplayName("Rundungsdefinition für Abschlagsrechnungen")]
            [ml_Category(674, "Allgemein")]
            [RechnungsdatenAttribute]
            [DefaultValue(null)]
            public string AnAbschlagsrechnungsRundungen { get; set; }

            /// <summary>
            /// Selects which of the following settings supplies the service date.
            /// LeistungsdatumVorgangsart applies to Vorgang, and LeistungsdatumAuftragsdatenfeld
            /// applies to Auftragsdatenfeld.
            /// </summary>
            [Description("Rechnungsdatum = Datum der geschriebenen Rechnung\r\n" +
                         "Vorgang = Datum des Vorgangs der entsprechenden Vorgangsart (siehe 'Vorgangsart für Leistungsdatum')\r\n" +
                         "Auftragsdatenfeld = Auftragswert des definierten zus. Auftragsfeldes (siehe 'Auftragsdatenfeld für Leistungsdatum'")]
            [ml_Category(674, "Allgemein")]
            [DefaultValue(LeistungsdatumSource.Rechnungsdatum)]
            [RechnungsdatenAttribute]
            public LeistungsdatumSource Leistungsdatum { get; set; }

            [ml_Category(674, "Allgemein")]
            [DisplayName("Vorgangsart für Leistungsdatum")]
            [Description("Das Leistungsdatum ist das Ende-Datum des jüngsten Vorgangs mit der angegebenen Vorgangsart. Ist kein EndeDatum definiert wird das Start-Datum verwendet.")]
            [RechnungsdatenAttribute]
            public Vorgangsart LeistungsdatumVorgangsart { get; set; }

            /// <summary>
            /// Not marked as invoice data, unlike the neighbouring settings.
            /// </summary>
            [ml_Category(674, "Allgemein")]
            [DisplayName("Vorgang starten per Dokument")]
            [Description("Wenn die Option aktiviert ist und ein Dokument zu einem geplanten Vorgang hinzugefügt wird, wird dieser automatisch gestartet.\r\nIst die Option nicht aktiv können geplanten Vorgängen keine Dokumente hinzugefügt werden.")]
            [TypeConverter(typeof(VELVORA.Core.ComponentModel.JaNeinConverter))]
            [DefaultValue(false)]
            public bool StartVorgangPerDokument { get; set; }

            /// <summary>
            /// Not stored on this instance. Reads and writes go to a static flag of
            /// GridControlClipboardInitializer, so the setting affects clipboard export from grids
            /// process-wide.
            /// </summary>
            [ml_Category(674, "Allgemein")]
            [DisplayName("Kopieren der Tabulatoren in Zwischenablage")]
            [Description("Wenn die Option aktiviert ist werden die Tabulator Zeichen (Trenner zwischen Kurzname und Name) in Fremschlüsselspalten, wie z.B. Tätigkeitsart, nicht in Leerzeichen konvertiert.")]
            [TypeConverter(typeof(VELVORA.Core.ComponentModel.JaNeinConverter))]
            [DefaultValue(false)]
            public bool ExportGridValuesWithTab
            {
                get { return VELVORA.Core.Forms.Initializer.GridControlClipboardInitializer.ExportWithTabKey; }
                set { VELVORA.Core.Forms.Initializer.GridControlClipboardInitializer.ExportWithTabKey = value; }
            }


            /// <summary>
            /// AuftragUserdatenConverter supplies the selectable field names. The value is kept as
            /// a plain string.
            /// </summary>
            [Description("Geben Sie hier das Datumsfeld des Auftrags an, welches für das Leistungsdatum verwendet werden soll.")]
            [ml_Category(674, "Allgemein")]
            [DisplayName("Auftragsdatenfeld für Leistungsdatum")]
            [RechnungsdatenAttribute]
            [TypeConverter(typeof(AuftragUserdatenConverter))]
            public string LeistungsdatumAuftragsdatenfeld { get; set; }

            /// <summary>
            /// Same pair format as AnAbschlagsrechnungsRundungen, kept as unparsed text.
            /// </summary>
            [Description("Rundungen bei Angeboten.\n" +
    "Angebote können auf volle Beträge mathematisch gerundet werden. Die Variable enthält beliebig viele Zahlenpaare mit dem " +
                         "Rechnungsbetrag und dem Abrundungsbetrag. Vor dem Rechnungsbetrag kann das Zeichen \">\" angegeben werden.\n\n" +
                         "Beispiel:\n" +
    "100:50 10000:500 >100000:5000")]
            [DefaultValue(null)]
            [DisplayName("Rundungsdefinition für Angebote")]
            [ml_Category(674, "Allgemein")]
            [RechnungsdatenAttribute]
            public string AngebotRundungen { get; set; }

            [Description("Ausgabe der Rundung bei Angeboten.\n" +
                         "Wenn 'über Vorlagenkommando' wird die Rundung nicht mit ausgegeben. In diesem Fall kann im Schriftverkehr das Kommando \\ENDBETRAG_GERUNDET verwendet werden.")]
            [ml_Category(137, "Ausgabe")]
            [DisplayName("Rundungsausgabe für Angebote")]
            [RechnungsdatenAttribute]
            [DefaultValue(AusgabeRundung.in_Rechnungstabelle)]
            public AusgabeRundung AusgabeAngebotRundungen2 { get; set; }

            /// <summary>
            /// Display-only summary with no setter; editing happens through UmsatzsteuerEditor.
            /// XmlIgnore keeps the computed text out of XML.
            /// </summary>
            [Description("Umsatzsteuersatzkonfiguration")]
            [ml_Category(674, "Allgemein")]
            [RechnungsdatenAttribute]
            [ml_DisplayName(1501, "Umsatzsteuer")]
            [XmlIgnore]
            [Editor(typeof(UmsatzsteuerEditor), typeof(UITypeEditor))]
            public string UmsatzsteuerAusgabe
            {
                // Formats the four rates as they are returned, using current-culture float
                // formatting. Rates of 19, 7, 16 and 5 give "19 % | 7 % (16 % | 5 %)".
                get { return string.Format("{0} % | {1} % ({2} % | {3} %)", Umsatzsteuer, UmsatzsteuerErmäßigt, UmsatzsteuerAlt, UmsatzsteuerErmäßigtAlt); }
            }

            [Description("Umsatzsteuersatzkonfiguration")]
            [ml_Category(674, "Allgemein")]
            [RechnungsdatenAttribute]
            [DefaultValue(false)]
            [ml_DisplayName(1501, "Umsatzsteuer Alt aktiv")]
            [XmlIgnore]
            [TypeConverter(typeof(VELVORA.Core.ComponentModel.JaNeinConverter))]
            public bool UmsatzsteuerAltAktiv
            {
                // Has no state of its own: it is true whenever either old rate is non-zero. With
                // UmsatzsteuerAlt 0 and UmsatzsteuerErmäßigtAlt 5 it reads true.
                get { return UmsatzsteuerAlt != 0f || UmsatzsteuerErmäßigtAlt != 0f; }
                set
                {
                    // Ignored while loading, so rates being loaded are not overwritten from the
                    // caches. Also ignored when the requested state already holds, which avoids
                    // needless writes.
                    if (loading || value.Equals(UmsatzsteuerAltAktiv))
                        return;

                    if (value)
                    {
                        // Restores the old rates from the caches. If both caches are 0, the getter
                        // still reads false afterwards, so switching on has no visible effect.
                        UmsatzsteuerAlt = UmsatzsteuerAltCache;
                        UmsatzsteuerErmäßigtAlt = UmsatzsteuerErmäßigtAltCache;
                    }
                    else
                    {
                        // Switching off zeroes both old rates. This setter does not write the
                        // caches, so they keep whatever values they held and a later switch-on
                        // restores those.
                        UmsatzsteuerAlt = 0f;
                        UmsatzsteuerErmäßigtAlt = 0f;
                    }
                }
            }

            /// <summary>
            /// Holds the old normal rate that UmsatzsteuerAltAktiv restores when it is switched on.
            /// Hidden from the grid but public, so it is persisted with the other settings.
            /// </summary>
            [Browsable(false)]
            public float UmsatzsteuerAltCache { get; set; }

            /// <summary>
            /// Counterpart cache for the reduced old rate, restored together with
            /// UmsatzsteuerAltCache.
            /// </summary>
            [Browsable(false)]
            public float UmsatzsteuerErmäßigtAltCache { get; set; }


            #endregion Public
        }

        #endregion GEObüroEinstellungen
    }
}
