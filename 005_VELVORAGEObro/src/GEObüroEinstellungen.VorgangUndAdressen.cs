/*
 * Declares configuration properties on a nested partial class: default process types, mail and
 * print options, address formats, the address word-index length, payroll and time-clock settings,
 * and lists of external and technical programs. Most getters fill their backing field on first
 * read and keep it. The initial value comes from Vorgangsart.Convert with a fixed code, from a
 * ReadInstallation call, or from the database schema. A null or a negative sentinel such as -1
 * marks a value as not yet loaded. Several properties keep no state of their own and read and
 * write static members of other classes instead. The word-index setter also changes the database
 * table.
 */
using System;
using System.Data;
using System.Linq;
using System.Xml.Serialization;
using System.Text;
using System.ComponentModel;
using System.Data.OleDb;
using System.IO;
using System.Security.Permissions;
using System.Windows.Forms;
using System.Drawing.Design;
using System.ServiceProcess;
using System.Management;

using VELVORA.GEObüro.Forms;
using VELVORA.GEObüro.DAL;
using VELVORA.GEObüro.Forms.Behaviors;
using VELVORA.GEObüro.IO;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.Data.RTF.Symbols;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.Windows.Forms.Design;
using VELVORA.GEObüro.Windows.Forms.Design.CollectionEditor;
using VELVORA.Core.Data;
using VELVORA.GEObüro.ML;
using VELVORA.Core.ComponentModel;
using VELVORA.GEObüro.Collections;
using VELVORA.GEObüro.Contracts.IO;
using VELVORA.GEObüro.BL;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.Tagebuch;
using VELVORA.GEObüro.Abrechnungsmodule.Base;
using VELVORA.Core.Contracts;
using VELVORA.GEObüro.Abrechnungsmodule;
using VELVORA.GEObüro.Abrechnungsmodule.KoStat;

namespace VELVORA.GEObüro
{
    partial class Parameter
    {
        public partial class GEObüroEinstellungen : Konfiguration, ITechnischeDatenProgramme, ISteuerInfo, IGEObüroEinstellungen, IKoordinatenProcessor, IRechnungsOptionenKonfiguration, IBasisPfad, ITagegeldAutomatikParameter, IKoStatKonfiguration, ITagebuchParameter, IMahnInfo
        {
            /// <summary>
            /// The getter converts the code "AUFARCH" only while the backing field is null.
            /// Assigning null therefore makes the next read convert the code again rather than
            /// return null.
            /// </summary>
            [ml_Category(958), ml_Description(5311), ml_DisplayName(5312)]
            public Vorgangsart VorgangsartArchivieren
            {
                get
                {
                    if (this.vorgangsartArchivieren == null)
                    {
                        this.vorgangsartArchivieren = Vorgangsart.Convert("AUFARCH");
                    }
                    return this.vorgangsartArchivieren;
                }
                set
                {
                    this.vorgangsartArchivieren = value;
                }
            }

            /// <summary>
            /// Same lazy pattern as VorgangsartArchivieren, but with the code "AUFDEARCH".
            /// </summary>
            [ml_Category(958), ml_Description(5313), ml_DisplayName(5314)]
            public Vorgangsart VorgangsartDearchivieren
            {
                get
                {
                    if (this.vorgangsartDearchivieren == null)
                    {
                        this.vorgangsartDearchivieren = Vorgangsart.Convert("AUFDEARCH");
                    }
                    return this.vorgangsartDearchivieren;
                }
                set
                {
                    this.vorgangsartDearchivieren = value;
                }
            }

            /// <summary>
            /// Goes through the property getter, so a null field is first filled by converting
            /// "ABANG". The result counts only if it is non-null and its ID is greater than zero,
            /// so a converted value with ID 0 or less reports false.
            /// </summary>
            public Boolean ExistVorgangsartForAbschnittAngelegt()
            {
                return this.VorgangsartAbschnittAngelegt != null && this.VorgangsartAbschnittAngelegt.ID > 0;
            }

            /// <summary>
            /// Falls back to the converted code "ABANG" whenever the field is null.
            /// ExistVorgangsartForAbschnittAngelegt relies on this getter.
            /// </summary>
            [ml_Category(958), ml_Description(5315), ml_DisplayName(5316)]
            public Vorgangsart VorgangsartAbschnittAngelegt
            {
                get
                {
                    if (this.vorgangsartAbschnittAngelegt == null)
                    {
                        this.vorgangsartAbschnittAngelegt = Vorgangsart.Convert("ABANG");
                    }
                    return this.vorgangsartAbschnittAngelegt;
                }
                set
                {
                    this.vorgangsartAbschnittAngelegt = value;
                }
            }

            /// <summary>
            /// Controlling-Summe wird auf RGSumme_NettoOhneRabatt oder RGSumme_BruttoOhneRabatt gesetzt
            /// </summary>
            [ml_Category(1145), ml_Description(12333), ml_DisplayName(12334)]
            [DefaultValue(ControllingRechnungssummeTyp.Netto)]
            public ControllingRechnungssummeTyp ControllingRechnungssumme { get; set; }

            /// <summary>
            /// Has no backing field and reads and writes the static OutlookItem.OutlookServer.
            /// Every instance shares one process-wide value, and a change here takes effect for all
            /// Outlook handling at once.
            /// </summary>
            [ml_Category(674)]
            [Description("Bei 'MDaemon' wird beim Übergeben von gesendeten Mails aus Outlook der Empfänger abweichend ermittelt. \r\nBei 'Kerio' wird beim Übergeben von empfangenen E-Mails aus Outlook der Sender abweichend ermittelt.")]
            [ml_DisplayName(5321)]
            [DefaultValue(MailServerType.Default)]
            public MailServerType OutlookServer
            {
                get => GEObüro.IO.OutlookItem.OutlookServer;
                set => GEObüro.IO.OutlookItem.OutlookServer = value;
            }

            /// <summary>
            /// DefaultValue only tells the property grid and serializers which value counts as
            /// default. It does not initialize this auto-property.
            /// </summary>
            [ml_Category(674), ml_Description(5322), ml_DisplayName(5323)]
            [DefaultValue(EmailSpeichernModi.Fragen)]
            public EmailSpeichernModi EmailSpeichern { get; set; }

            [ml_Category(674)]
            [RechnungsdatenAttribute()]
            [Description("Konto, das für die Auswertung der Liste für das Katasteramt herangezogen wird")]
            [DisplayName("Konto für Katasteramtsgebühren")]
            [DefaultValue(null)]
            public Konto KontoKatasteramtsgebühren { get; set; }

            /// <summary>
            /// Unlike the archive process types, a null field falls back to Vorgangsart.Empty
            /// instead of a converted code.
            /// </summary>
            [ml_Category(674), ml_DisplayName(5325)]
            [Description("Beim Hinzufügen einer Datei per Drag and Drop zu einem Auftrag oder einer Adresse wird die hier eingestellte Vorgangsart ausgewählt.")]
            public Vorgangsart VorgangsartDateiDrop
            {
                get
                {
                    if (this.vorgangsartDateiDrop == null)
                    {
                        this.vorgangsartDateiDrop = Vorgangsart.Empty;
                    }
                    return this.vorgangsartDateiDrop;
                }
                set
                {
                    this.vorgangsartDateiDrop = value;
                }
            }

            /// <summary>
            /// Same fallback to Vorgangsart.Empty as VorgangsartDateiDrop, used for incoming mail.
            /// </summary>
            [ml_Category(674), ml_Description(5326), ml_DisplayName(5327)]
            public Vorgangsart VorgangsartEmail
            {
                get
                {
                    if (this.vorgangsartEmail == null)
                    {
                        this.vorgangsartEmail = Vorgangsart.Empty;
                    }
                    return this.vorgangsartEmail;
                }
                set
                {
                    this.vorgangsartEmail = value;
                }
            }

            /// <summary>
            /// Same fallback to Vorgangsart.Empty, used for outgoing mail.
            /// </summary>
            [ml_Category(674), ml_Description(5328), ml_DisplayName(5329)]
            public Vorgangsart VorgangsartAusgehendeEmail
            {
                get
                {
                    if (this.vorgangsartAusgehendeEmail == null)
                    {
                        this.vorgangsartAusgehendeEmail = Vorgangsart.Empty;
                    }
                    return this.vorgangsartAusgehendeEmail;
                }
                set
                {
                    this.vorgangsartAusgehendeEmail = value;
                }
            }

            /// <summary>
            /// The getter reads the installation value "ABBVORLAGE" once, while the field is null.
            /// The setter keeps only the file name through Path.GetFileName, so "C:\Vorlagen\x.rtf"
            /// is stored as "x.rtf". Assigning null stores null, which makes the next read fall
            /// back to the installation value again.
            /// </summary>
            [ml_Category(958)]
            [ml_Description(5338)]
            [Editor(typeof(VorlagenPfadEditor), typeof(UITypeEditor))]
            [ml_DisplayName(1172)]
            public string AbbVorlage
            {
                get
                {
                    if (this.abbVorlage == null)
                    {
                        this.abbVorlage = ReadInstallation("ABBVORLAGE");
                    }
                    return this.abbVorlage;
                }
                set { this.abbVorlage = Path.GetFileName(value); }
            }

            [ml_Category(674), ml_DisplayName(5333)]
            [Description("legt fest, ob E-Mails immer mit Anhang gespeichert werden sollen.")]
            [DefaultValue(EmailMitAnhangTyp.Fragen)]
            public EmailMitAnhangTyp EmailMitAnhang { get; set; }

            [ml_Category(674), ml_Description(5334), ml_DisplayName(5335)]
            [DefaultValue(10)]
            public int EmailVersandPause { get; set; }

            [ml_Category(674)]
            [Description("Legt fest, ob bei von GEObüro erzeugten Mails die Standard - Signatur von Outlook in die Mail eingefügt werden soll. Diese Einstellung gilt nur für die Druckeinstellung E - Mail: \"pdf\" und \"rtf\".")]
            [DisplayName("Outlook-Signatur für E-Mails mit Anhang")]
            [TypeConverter(typeof(JaNeinConverter))]
            [DefaultValue(false)]
            public Boolean OutlookSignatureForMails { get; set; }

            [ml_Category(674)]
            [Description("Wenn Ja, werden PDF-Dateien nicht mehr über eine externe PDF-Anwendung (z.B. Foxit Reader) gedruckt. Dies kann optische Abweichungen zwischen Anzeige- und Druckergebnis haben.\r\nNach dem Ändern dieser Einstellung muss GEObüro bzw. der PrintManager neu gestartet werden.")]
            [DisplayName("Pdf-Dateien intern drucken")]
            [TypeConverter(typeof(JaNeinConverter))]
            [DefaultValue(false)]
            public Boolean PrintPdfIntern { get; set; }

            /// <summary>
            /// A stored -1 triggers a one-time read of "UNTERAUFTRAGSNUMMERN" from the
            /// installation. The setter stores the absolute value, so -3 becomes 3 and the -1
            /// sentinel cannot be set again through this property. Math.Abs throws an
            /// OverflowException for Int32.MinValue.
            /// </summary>
            [ml_Category(958)]
            [DisplayName("Unterauftragsnummer Mindestlänge")]
            [Description("Über diesen Parameter wird die Mindeststellenanzahl für Unterauftragsnummern angegeben.")]
            public Int32 UnterAuftragsNummerStellen
            {
                get
                {
                    if (this.unterAuftragsNummerStellen == -1)
                        this.unterAuftragsNummerStellen = Parameter.ReadIntInstallation("UNTERAUFTRAGSNUMMERN", false);
                    return this.unterAuftragsNummerStellen;
                }
                set
                {
                    this.unterAuftragsNummerStellen = System.Math.Abs(value);
                }
            }



            /// <summary>
            /// Keeps no state of its own; it forwards to the static
            /// GeschäftsbuchQuery.AuftragAngelegtAutomatik, so the setting applies to all queries
            /// at once.
            /// </summary>
            [ml_Category(958)]
            [DefaultValue(true)]
            [DisplayName("Geschäftsbuch-Datenmenge")]
            [TypeConverter(typeof(GeschäftsbuchDatenmengeConverter))]
            [Description("Automatik = Wenn unter der Einstellung 'Geschäftsbuch' die Vorgangsart 'Auftrag angelegt' verwendet wird, enthält die Datenmenge nur Vorgänge mit der Vorgangsart 'Auftrag angelegt' bzw. 'Abschnitt angelegt' (Einstellung im Geschäftsbuch Dialog)")]
            public Boolean Geschäftsbuch_VorgangAuftragAngelegt
            {
                get => GeschäftsbuchQuery.AuftragAngelegtAutomatik;

                set => GeschäftsbuchQuery.AuftragAngelegtAutomatik = value;
            }

            /// <summary>
            /// Does no lazy creation: it returns whatever the anreden field holds, including null.
            /// </summary>
            [ml_Category(437), ml_Description(5342), ml_DisplayName(5343)]
            [TypeConverter(typeof(GenericExpandableObjectConverter<Briefanreden>))]
            public Briefanreden BriefanredenDef
            {
                get { return anreden; }
                set { anreden = value; }
            }

            /// <summary>
            /// The setter keeps only the file name and pushes it to the static
            /// AdressAufkleberErstellen.Vorlage, which then follows this setting. The getter reads
            /// only the instance field, so a value written straight to the static is not reflected
            /// back here.
            /// </summary>
            [ml_Category(437)]
            [Description("Definition der Vorlage aus dem 'Adressen'-Verzeichnis, die verwendet werden soll, wenn im Adressdialog ein Dokument erzeugt wird. Standardwert=Adressaufkleber.rtf")]
            [Editor(typeof(VorlagenPfadEditor), typeof(UITypeEditor))]
            [DisplayName("Adressendetail-Vorlage")]
            [DefaultValue("Adressaufkleber.rtf")]
            public String AdressenDetailVorlage
            {
                get { return adressenDetailVorlage; }
                set 
                { 
                    adressenDetailVorlage = Path.GetFileName(value);
                    VELVORA.GEObüro.Forms.Behaviors.AdressAufkleberErstellen.Vorlage = adressenDetailVorlage;                
                }
            }   

            [ml_Category(437), ml_Description(5344), ml_DisplayName(5345)]
            [DefaultValue(false)]
            [TypeConverter(typeof(JaNeinConverter))]
            public Boolean AdressenComboboxPersonZuerst { get; set; }

            /// <summary>
            /// The length is taken from the database rather than from stored settings. FillSchema
            /// loads only column metadata for GBAdresseWortIndex, with no rows. The MaxLength of
            /// the first column (Wort) is cached, so a varchar(30) column yields 30.
            /// </summary>
            [ml_Category(437), ml_Description(5346), ml_DisplayName(5347)]
            public Int32 AdressenWortIndexLänge
            {
                get
                {
                    if (this._AdressenWortIndexLänge == -1)
                    {
                        using (DataTable dt = new DataTable())
                        {
                            using (OleDbDataAdapter adapter = GBDB.Instance.CreateDataAdapter("select Wort from GBAdresseWortIndex"))
                            {
                                adapter.FillSchema(dt, SchemaType.Source);
                            }
                            this._AdressenWortIndexLänge = dt.Columns[0].MaxLength;
                        }
                    }
                    return this._AdressenWortIndexLänge;
                }
                set
                {
                    // While nothing is cached, the assigned value is ignored and the current
                    // length is loaded from the schema instead. The first assignment, for example
                    // while settings are being loaded, therefore never alters the table.
                    if (this._AdressenWortIndexLänge == -1)
                    {
                        this._AdressenWortIndexLänge = this.AdressenWortIndexLänge;
                        return;
                    }

                    // Only lengths from 4 to 64 that differ from the current one change the
                    // schema. A value of 80, or the unchanged length, is silently ignored.
                    if (value >= 4 && value <= 64 && this._AdressenWortIndexLänge != value)
                    {
                        // The index on Wort is dropped before the column is altered and rebuilt
                        // afterwards. CommandTimeout 0 removes the command timeout, so a
                        // long-running drop or rebuild is not cut off.
                        OleDbCommand cmd = GBDB.Instance.CreateCommand("if exists (select * from sysindexes where name='GBAdresseWortIndex_wort') drop index gbadressewortindex.GBAdresseWortIndex_wort");
                        cmd.CommandTimeout = 0;
                        cmd.ExecuteScalar();
                        // Every row of the word index is deleted before the column width changes.
                        // The index must then be rebuilt by data maintenance, which is what the
                        // message box asks for.
                        cmd.CommandText = "delete GBAdresseWortIndex; alter table GBAdresseWortIndex alter column Wort varchar(" + value.ToString() + ")";
                        cmd.ExecuteScalar();
                        cmd.CommandText = "create clustered index GBAdresseWortIndex_wort on GBAdresseWortIndex (Wort)";
                        cmd.ExecuteScalar();
                        // The cached length is updated only after all three commands have run. If
                        // one of them throws, the old value stays cached.
                        this._AdressenWortIndexLänge = value;
                        MessageBox.Show("Bitte Datenpflege durchführen");
                    }
                }
            }

            [ml_Category(437), ml_Description(5348), ml_DisplayName(5349), ml_DefaultValue(5350)]
            [Editor(typeof(WortIndexEditor), typeof(UITypeEditor))]
            public String Dubletten
            {
                get;
                set;
            }

            [ml_Category(437), ml_DisplayName(5351), ml_Description(5352)]
            [DefaultValue(true)]
            [TypeConverter(typeof(JaNeinConverter))]
            public Boolean KostenträgerPrüfen
            {
                get { return kostenträgerPrüfen; }
                set { kostenträgerPrüfen = value; }
            }

            [ml_Category(5245), ml_Description(5355), ml_DisplayName(5356)]
            [DefaultValue(LohnexportEnum.LO_IMP)]
            public LohnexportEnum Lohn { get; set; }

            /// <summary>
            /// A negative field triggers a read of the decimal installation value "PRIVKM". The
            /// setter stores any value unchanged, so assigning a negative amount makes the next
            /// read reload the installation value.
            /// </summary>
            [ml_Category(5245), ml_Description(5357), ml_DisplayName(5358)]
            [TypeConverter(typeof(MoneyConverter))]
            public Decimal Priv_Km
            {
                get
                {
                    if (this._Priv_Km < 0)
                        this._Priv_Km = Parameter.ReadDecimalInstallation("PRIVKM", false);
                    return this._Priv_Km;
                }
                set
                {
                    this._Priv_Km = value;
                }
            }


            [ml_Category(1009), ml_Description(5359), ml_DisplayName(5360)]
            [TypeConverter(typeof(JaNeinConverter))]
            [DefaultValue(true)]
            public Boolean WerktagsSollStunden { get; set; }

            /// <summary>
            /// A null field gets a new Stechuhr, which is returned without further checks. An
            /// existing instance whose Toleranz1 is negative has ConvertV2 called on it, and this
            /// happens on every read that still finds Toleranz1 below zero.
            /// </summary>
            [ml_Category(1009), ml_DisplayName(5361), ml_Description(5362)]
            [TypeConverter(typeof(GenericExpandableObjectConverter<Stechuhr>))]
            public Stechuhr StechuhrOptions
            {
                get
                {
                    if (this._stech == null)
                    {
                        this._stech = new Stechuhr();
                    }
                    else if (this._stech.Toleranz1 < 0)
                    {
                        this._stech.ConvertV2();
                    }
                    return this._stech;
                }
                set { this._stech = value; }
            }


            /// <summary>
            /// The getter builds the path from the stored part together with "Lohn" through
            /// BuildPath. The setter stores the result of SplitBasispfad, so the stored form can
            /// differ from the assigned string.
            /// </summary>
            [ml_Category(5245), ml_DisplayName(5363), ml_Description(5364)]
            [Editor(typeof(VerzeichnisEditor), typeof(UITypeEditor))]
            public String Lohnpfad
            {
                get { return this.BuildPath(this._Lohnpfad, "Lohn"); }
                set { this._Lohnpfad = SplitBasispfad(value); }
            }

            /// <summary>
            /// The installation value "Adressenclipboardformat" is read while the field is null. An
            /// empty result is replaced by the built-in format string, so the getter never returns
            /// an empty format.
            /// </summary>
            [ml_Category(437), ml_DisplayName(5365), ml_Description(5366)]
            public String Adressenclipboardformat
            {
                get
                {
                    if (this._adressenclipboardformat == null)
                        this._adressenclipboardformat = ReadInstallation("Adressenclipboardformat");
                    if (this._adressenclipboardformat.Length == 0)
                        this._adressenclipboardformat = @"$PF%+t%+1N%+2N%3N%4N%5N%S\n\n%o";
                    return this._adressenclipboardformat;
                }
                set 
                {
                    // Validation runs only when a value is already held. The very first assignment
                    // is therefore stored without calling checkFormat.
                    if (this._adressenclipboardformat != null)
                    {
                        this.checkFormat(value);
                    }
                    this._adressenclipboardformat = value; 
                }
            }

            /// <summary>
            /// Validates a format by applying it to one arbitrary row of GBAdresse, after replacing
            /// the literal two-character sequence \n with real newlines. The formatted text is not
            /// used: a bad format shows up only as an exception from AdresseFormat, which
            /// propagates and stops the calling setter before it assigns. An empty address table
            /// means no check at all.
            /// </summary>
            private void checkFormat(String s)
            {
                using (DataTable dt = new DataTable())
                {
                    using (OleDbDataAdapter adapter = GBDB.Instance.CreateDataAdapter(@"select top 1 * from GBAdresse"))
                    {
                        adapter.Fill(dt);
                    }
                    if (dt.Rows.Count > 0)
                    {
                        String txt = Data.RTF.Symbols.Adresse.AdresseFormat(dt.Rows[0], s.Replace(@"\n", Environment.NewLine));
                    }
                }

            }

            /// <summary>
            /// Same lazy pattern as Adressenclipboardformat. It reads "Adressentipformat" and falls
            /// back to "%1N%S%O" when the result is empty.
            /// </summary>
            [ml_Category(437), ml_DisplayName(5367), ml_Description(5368)]
            public String Adressentipformat
            {
                get
            {
                if (this._adressentipformat == null)
                this._adressentipformat = ReadInstallation("Adressentipformat");
                if (this._adressentipformat.Length == 0)
                    this._adressentipformat = "%1N%S%O";
                return this._adressentipformat;
            }
            set 
                    {
                        // Unlike the clipboard format setter, the check is skipped for null or
                        // empty values and while the deserializing flag is set. It is not tied to
                        // whether a value was held before.
                        if (!String.IsNullOrEmpty(value) && !deserializing)
                        {
                            this.checkFormat(value);
                        }
                _adressentipformat = value; 
            }
            }

            [ml_Category(437), ml_DisplayName(5369), ml_Description(5370)]
            [TypeConverter(typeof(JaNeinConverter))]
            [DefaultValue(true)]
            public Boolean AdresslistenzuordnungÜbernehmen { get; set; }


            /// <summary>
            /// Marked XmlIgnore, so this view is not written out itself. Each read adds the three
            /// built-in programs to the collection returned by ExterneProgramme when they are
            /// missing, which changes that shared collection in place. The setter replaces the same
            /// backing field that ExterneProgramme uses.
            /// </summary>
            [ml_Category(5070), ml_DisplayName(1283), ml_Description(5371)]
            [Editor(typeof(ExterneProgrammeCollectionEditor), typeof(UITypeEditor))]
            [XmlIgnore()]
            public ExternesProgrammCollection ExterneProgrammeEx
            {
                get
                {
                    ExternesProgrammCollection collection = ExterneProgramme;

                    AddMissingExternesProgramm(collection, "gbzeit.exe", "Zeiterfassung");
                    AddMissingExternesProgramm(collection, "tagelog.exe", "Tagelog");

                    AddMissingExternesProgramm(collection, "tagebat.exe", "Stapelimport von Tagebüchern", silent: false);

                    return collection;
                }

                set
                {
                    this.externesProgrammCollection = value;
                }
            }

            /// <summary>
            /// An entry counts as present if its Befehl or its MenuName matches exactly. An
            /// existing entry named "Tagelog" with another command therefore blocks adding
            /// tagelog.exe. With a null defaultMenuName, any entry whose MenuName is null also
            /// matches. Added entries are ReadonlyExternesProgramm instances.
            /// </summary>
            private void AddMissingExternesProgramm(ExternesProgrammCollection externeProgramme, string programmBefehl, string defaultMenuName = null, string defaultParameter = null, bool silent = false)
            {
                var exists = externeProgramme.Cast<ExternesProgramm>().Where(program => program.Befehl==programmBefehl || program.MenuName == defaultMenuName).FirstOrDefault();
                if (exists == null)
                {

                    externeProgramme.Add(new ReadonlyExternesProgramm()
                    {
                        Befehl = programmBefehl,
                        MenuName = defaultMenuName,
                        Parameter=defaultParameter
                    });
                }
            }


            /// <summary>
            /// Hidden from the property grid. The first read creates an empty collection, and the
            /// instance returned here is the one ExterneProgrammeEx extends.
            /// </summary>
            [Browsable(false)]
            public ExternesProgrammCollection ExterneProgramme
            {
                get
                {
                    if (this.externesProgrammCollection == null)
                    {
                        externesProgrammCollection = new ExternesProgrammCollection();
                    }
                    return externesProgrammCollection;
                }
                set
                {
                    this.externesProgrammCollection = value;
                }
            }

            /// <summary>
            /// On first read, when Konfiguration.loading is false, this parses "TECHPROG" as
            /// ';'-separated "Bezeichnung:Dateityp" pairs. Pieces that do not split into exactly
            /// two parts are skipped. For example, "CAD:dwg;X" yields one entry with Dateityp
            /// "dwg". If the read happens while loading, an empty collection is created and kept,
            /// and it is never parsed later because the field is no longer null.
            /// </summary>
            [ml_Category(5070), ml_DisplayName(5372), ml_Description(5373)]
            [Editor(typeof(CustomCollectionEditor), typeof(UITypeEditor))]
            public TechnischesProgrammCollection Programm
            {
                get
                {
                    if (this.techProgramm == null)
                    {
                        this.techProgramm = new TechnischesProgrammCollection();
                        if (!Konfiguration.loading)
                        {
                            String s = ReadInstallation("TECHPROG");
                            if (s.Length > 0)
                            {
                                String[] split = s.Split(";".ToCharArray());
                                foreach (String t in split)
                                {
                                    String[] ts = t.Split(":".ToCharArray());
                                    if (ts.Length == 2)
                                    {
                                        TechnischesProgramm d = new TechnischesProgramm();
                                        d.Bezeichnung = ts[0];
                                        d.Dateityp = ts[1];
                                        // Reusing s here is harmless because the split array was
                                        // already built from the original string. Neu is set only
                                        // when "TECHDATNEU_" plus the file type has a non-empty
                                        // value.
                                        s = ReadInstallation("TECHDATNEU_" + d.Dateityp);
                                        if (s.Length > 0)
                                        {
                                            d.Neu = s;
                                        }
                                        this.techProgramm.Add(d);
                                    }
                                }
                            }
                        }
                    }
                    return techProgramm;
                }
                set { this.techProgramm = value; }
            }

            [ml_Category(5070), ml_DisplayName(5374), ml_Description(5375)]
            [Editor(typeof(TechnPfadEditor), typeof(UITypeEditor))]
            public string TechPfade
            {
                // Reads "TECHDATPFAD" once while the field is null. The setter stores any string
                // unchecked, and assigning null makes the next read fall back to the installation
                // value.
                get
                {
                    if (this.techPfade == null)
                    {
                        this.techPfade = ReadInstallation("TECHDATPFAD");
                    }
                    return techPfade;
                }
                set { this.techPfade = value; }
            }



        }
    }
}
