/*
 * Holds the settings for the appointment calendar and for the deployment planning view, each
 * edited in a property grid through the category, display name, converter and editor attributes on
 * its property. Create reads a stored instance from the database and falls back to a new one,
 * whose initializers supply the defaults. The resource-group and display-definition properties
 * fill their backing fields lazily, so their getters never return null. The explicit
 * ITerminKalenderKonfiguration members forward to the public properties, so interface callers and
 * the grid work on the same state. The nested converters make arrays and multi-line texts appear
 * as "..." in the grid instead of showing their contents.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Globalization;
using System.IO;
using System.Xml.Serialization;
using DevExpress.XtraScheduler;
using VELVORA.Core.Collections;
using VELVORA.Core.ComponentModel;
using VELVORA.Core.Data;
using VELVORA.Core.Forms;
using VELVORA.GEObüro.Data.OleDb;
using static VELVORA.GEObüro.Parameter;
using VELVORA.GEObüro.Plugins;
using VELVORA.GEObüro.Windows.Forms;
using VELVORA.GEObüro.Windows.Forms.Design;
using VELVORA.Terminkalender.Contracts;
using VELVORA.Terminkalender.Controls;
using VELVORA.Terminkalender.DAL;
using VELVORA.Terminkalender.Forms.ComponentModel;
using VELVORA.Terminkalender.Forms.Design;

namespace VELVORA.Terminkalender.Forms {
    [Serializable]
    public partial class TerminKalenderKonfiguration : Konfiguration, ITerminKalenderKonfiguration, IAutoStart {

        /// <summary>
        /// Backing fields for the lazily filled properties below. Null means not set yet, and the
        /// matching getter replaces it with a default on first read.
        /// </summary>
        private RessourceGruppen[] resourceGroupsTerminkalender;
        private AppointmentDisplayDefinition terminAnzeige;
        private AppointmentDisplayDefinition virtuelleTerminAnzeige;
        private AppointmentDisplayDefinition terminTooltipAnzeige;
        private RessourceGruppen[] resourceGroupsEinsatzplanung;
        private AppointmentDisplayDefinition terminAnzeigeEinsatzPlanung;
        private AppointmentDisplayDefinition terminTooltipAnzeigeEinsatzPlanung;

        /// <summary>
        /// Reads the configuration stored under the type's name, and the cast expects LoadFromDb to
        /// return this type or null. On null a new instance carrying all initializer defaults is
        /// returned, so callers always get an object.
        /// </summary>
        public static TerminKalenderKonfiguration Create() {
            var dbKonfiguration = (TerminKalenderKonfiguration)LoadFromDb(typeof(TerminKalenderKonfiguration), nameof(TerminKalenderKonfiguration), null);
            return dbKonfiguration ?? new TerminKalenderKonfiguration();
        }

        /// <summary>
        /// The caption comes from MultiLang, so wherever the object is turned into text it shows a
        /// readable name rather than the type name.
        /// </summary>
        public override string ToString() {
            return MultiLang.ml.ml_string(279, "Terminkalender");
        }

        [Category("Allgemein")]
        [DisplayName("Terminkalender mit GEObüro starten")]
        [Description("Der Terminkalender wird automatisch mit GEObüro gestartet.")]
        [TypeConverter(typeof(JaNeinConverter))]
        [DefaultValue(false)]
        public bool AutoStart { get; set; }

        [Category("Allgemein")]
        [DisplayName("Terminen müssen Ressourcen zugeordnet werden")]
        [Description("Ist diese Option eingeschaltet, wird beim Bearbeiten oder Erstellen eines Termins vorausgesetzt, dass dem Termine eine Ressource zugeordnet wird.")]
        [DefaultValue(false)]
        [TypeConverter(typeof(JaNeinConverter))]
        public bool TermineRessourcePflicht { get; set; }

        /// <summary>
        /// Null, the default, means no employee IDs are listed. IDs are picked with
        /// MitarbeiterEditor and turned into text by IdArrayConverter, and the property itself does
        /// not filter duplicates.
        /// </summary>
        [Category("Allgemein")]
        [DisplayName("Termine automatisch bestätigen")]
        [Description("Termine werden automatisch als bestätigt gekennzeichnet, wenn der entsprechende Mitarbeiter , der dem Termin zugeordnet ist, hier aufgeführt ist.")]
        [Editor(typeof(MitarbeiterEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(IdArrayConverter))]
        [DefaultValue(null)]
        public int[] AutoBestätigenForMitarbeiterIds { get; set; }

        /// <summary>
        /// Binds the generic ID-array editor to the GBMitarbeiter table of GBDB.Instance with a
        /// localized dialog title. Its public parameterless constructor lets the Editor attribute
        /// on AutoBestätigenForMitarbeiterIds create it.
        /// </summary>
        public class MitarbeiterEditor: IdArrayTableEditor {
            public MitarbeiterEditor()
                : base(GBDB.Instance, new DefaultLoaderQuery("GBMitarbeiter"), MultiLang.ml.ml_string(474, "Mitarbeiterauswahl")) {
            }
        }

        /// <summary>
        /// Stores the value exactly as entered, whether it is an absolute path or a bare name.
        /// Resolution to a usable path happens only in TerminVorlagePfad.
        /// </summary>
        [Category( "Terminkalender" )]
        [Description("Definition der Vorlage, die verwendet werden soll, wenn über einen Termin ein Dokument erzeugt werden soll.")]
        [Editor( typeof( VorlagenPfadEditor ), typeof( UITypeEditor ) )]
        [DisplayName( "Termin-Vorlage" )]
        [DefaultValue(null)]
        public string TerminVorlage { get; set; }

        /// <summary>
        /// Hidden from the grid because it has no setter and is recomputed from TerminVorlage on
        /// every read.
        /// </summary>
        [Browsable(false)]
        public string TerminVorlagePfad {
            get {
                // When TerminVorlage names an existing file it is used as is; otherwise it is
                // treated as relative to the configured template folder, so a bare file name
                // resolves to "Vorlagenpfad\name". A null TerminVorlage makes File.Exists return
                // false and the combine then receives an empty name, yielding the template folder.
                return File.Exists( TerminVorlage ) == true ? TerminVorlage : Path.Combine( GEObüroMain.GBEinstellungen.Vorlagenpfad, TerminVorlage ?? string.Empty );
            }
        }

        [Category("Terminkalender")]
        [TypeConverter(typeof(RessourceGruppenArrayConverter))]
        [Description("Hier können Sie definieren, welche Ressourcengruppen angezeigt werden sollen.")]
        [DisplayName("Ressourcengruppen")]
        [Editor(typeof(RessourceGruppenArrayEditor), typeof(UITypeEditor))]
        public RessourceGruppen[] ResourceGroupsTerminkalender {
            // Only null triggers the default, so an assigned empty array stays empty. Each default
            // comes from a new array, so this property and ResourceGroupsEinsatzplanung never
            // share one.
            get {
                if (resourceGroupsTerminkalender == null)
                    resourceGroupsTerminkalender = createDefaultResourceGroups();
                return resourceGroupsTerminkalender;
            }
            // Null may be assigned, and the next read then restores the three default groups.
            set { resourceGroupsTerminkalender = value; }
        }

        /// <summary>
        /// Lets group arrays appear as "..." in the property grid, while
        /// RessourceGruppenArrayEditor does the actual editing.
        /// </summary>
        public class RessourceGruppenArrayConverter : TypeConverter {

            /// <summary>
            /// Reports conversion to the array type itself as possible. Every other destination is
            /// left to the base converter.
            /// </summary>
            public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType) {
                if (destinationType == typeof(RessourceGruppen[])) 
                    return true;
                return base.CanConvertTo(context, destinationType);
            }

            public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType) {
                // Only a non-null array matches the pattern. A null value or any destination other
                // than string falls through to the base TypeConverter.
                if (destinationType == typeof(string) && value is RessourceGruppen[] groups) {
                    return "...";
                }
                return base.ConvertTo(context, culture, value, destinationType);
            }
        }

        [Category("Terminkalender")]
        [DisplayName("Anzeige")]
        [Description("Legen Sie fest, wie ein Termin im Terminkalender angezeigt werden soll.")]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public AppointmentDisplayDefinition Terminanzeige {
            // On first read a definition is created with the class defaults: DEFAULTTITLE for both
            // titles and the three-line Text. VirtuelleTerminanzeige and TerminTooltipanzeige fill
            // themselves the same way, each with its own instance.
            get {
                if (terminAnzeige == null) {
                    terminAnzeige = new AppointmentDisplayDefinition();
                }
                return terminAnzeige;
            }
            set {
                terminAnzeige = value;
            }
        }

        /// <summary>
        /// Forwards to the public property. The setter casts, so the value must be a Terminart, and
        /// any other ITerminart implementation throws InvalidCastException. XmlIgnore leaves only
        /// the public property to be considered for XML serialization.
        /// </summary>
        [XmlIgnore]
        ITerminart ITerminKalenderKonfiguration.StandardTerminartTerminkalender {
            get { return StandardTerminartTerminkalender; }
            set { StandardTerminartTerminkalender = (Terminart)value; }
        }

        /// <summary>
        /// Same forwarding and cast rule as above, for the planning view's default type.
        /// </summary>
        [XmlIgnore]
        ITerminart ITerminKalenderKonfiguration.StandardTerminartEinsatzplanung {
            get { return StandardTerminartEinsatzplanung; }
            set { StandardTerminartEinsatzplanung = (Terminart)value; }
        }

        /// <summary>
        /// Same forwarding and cast rule, for the type given to imported appointments.
        /// </summary>
        [XmlIgnore]
        ITerminart ITerminKalenderKonfiguration.ImportTerminart {
            get { return ImportTerminart; }
            set { ImportTerminart = (Terminart)value; }
        }

        /// <summary>
        /// Display definitions follow the same forwarding pattern. Reads go through the lazy
        /// getter, so interface callers always get a non-null definition, and writes must pass an
        /// AppointmentDisplayDefinition.
        /// </summary>
        [XmlIgnore]
        IAppointmentDisplayDefinition ITerminKalenderKonfiguration.Terminanzeige {
            get { return Terminanzeige; }
            set { Terminanzeige = (AppointmentDisplayDefinition)value; }
        }

        [XmlIgnore]
        IAppointmentDisplayDefinition ITerminKalenderKonfiguration.VirtuelleTerminanzeige {
            get { return VirtuelleTerminanzeige; }
            set { VirtuelleTerminanzeige = (AppointmentDisplayDefinition)value; }
        }

        [XmlIgnore]
        IAppointmentDisplayDefinition ITerminKalenderKonfiguration.TerminTooltipanzeige {
            get { return TerminTooltipanzeige; }
            set { TerminTooltipanzeige = (AppointmentDisplayDefinition)value; }
        }

        [XmlIgnore]
        IAppointmentDisplayDefinition ITerminKalenderKonfiguration.TerminTooltipanzeigeEinsatzPlanung {
            get { return TerminTooltipanzeigeEinsatzPlanung; }
            set { TerminTooltipanzeigeEinsatzPlanung = (AppointmentDisplayDefinition)value; }
        }

        [XmlIgnore]
        IAppointmentDisplayDefinition ITerminKalenderKonfiguration.TerminanzeigeEinsatzPlanung {
            get { return TerminanzeigeEinsatzPlanung; }
            set { TerminanzeigeEinsatzPlanung = (AppointmentDisplayDefinition)value; }
        }


        /// <summary>
        /// Uses ExpandableObjectConverter, so its three texts can be edited inline beneath the
        /// entry in the grid.
        /// </summary>
        [Category("Terminkalender")]
        [DisplayName("Anzeige (virtuelle Termine)")]
        [Description("Legen Sie fest, wie ein virtueller Termin im Terminkalender angezeigt werden soll.")]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public AppointmentDisplayDefinition VirtuelleTerminanzeige {
            get {
                if (virtuelleTerminAnzeige == null) {
                    virtuelleTerminAnzeige = new AppointmentDisplayDefinition();
                }
                return virtuelleTerminAnzeige;
            }
            set {
                virtuelleTerminAnzeige = value;
            }
        }

        /// <summary>
        /// One set of display templates whose %-placeholders are listed in each Description. The
        /// type-level ExtendedPropertyConverter applies only where a property does not name its own
        /// converter, as with the two tooltip properties.
        /// </summary>
        [TypeConverter(typeof(ExtendedPropertyConverter))]
        public class AppointmentDisplayDefinition : IAppointmentDisplayDefinition {

            /// <summary>
            /// Going by the placeholder list, the default title shows begin and end joined by a
            /// dash, then the subject between &lt;B&gt; tags, then the location in parentheses (%b,
            /// %e, %s, %l).
            /// </summary>
            public const string DEFAULTTITLE = "%b-%e <B>%s</B> (%l)";

            /// <summary>
            /// DefaultValue matches the initializer, so the grid shows an untouched title as
            /// default and can reset it.
            /// </summary>
            [DefaultValue(DEFAULTTITLE)]
            [Description("Termintitel für die Tages- und Arbeitswochenansichten\r\n%ak - Auftragsart (kurz)\r\n%al - Auftragsart (lang)\r\n%ag - Auftraggeber\r\n%ap - Projekt\r\n%ab - Aufrag Betreff\r\n%a - Auftragsnummer\r\n%ob - Objekt\r\n%la - Lage\r\n%vm - Verantwortlicher Mitarbeiter\r\n%vmk- Verantwortlicher Mitarbeiter (Kurzname)\r\n%vml- Verantwortlicher Mitarbeiter (Langname)\r\n%g - Gemarkung\r\n%gb - Bezirk\r\n%t - Terminart\r\n%b - Beginn\r\n%e - Ende\r\n%s - Betreff\r\n%f - Erledigt\r\n%n - Erzeugt\r\n%c - geändert\r\n%l - Ort\r\n%p - erzeugt von\r\n%q - geändert von\r\n%d - Bemerkung\r\n%w - Ganztags\r\n%r - Alarm")]
            [PropertyOrder(1)]
            public string Titel { get; set; } = DEFAULTTITLE;

            /// <summary>
            /// Each array element is one line. The default has three lines: the remark (%d), a
            /// localized "Ressourcen:" label and the separated resource list (%rest). The grid
            /// shows the array only as "..." through GBMultilineStringConverter.
            /// </summary>
            [TypeConverter(typeof(GBMultilineStringConverter))]
            [Description("Der untere Teil der Anzeige, der sich über mehrere Zeilen erstrecken kann\r\n%res - Ressourcen\r\n%rest - Ressourcen getrennt\r\n"
                          + "%ak - Auftragsart (kurz)\r\n%al - Auftragsart (lang)\r\n%ag - Auftraggeber\r\n%ap - Projekt\r\n%ab - Aufrag Betreff\r\n%a - Auftragsnummer\r\n%ob - Objekt\r\n%la - Lage\r\n%vm - Verantwortlicher Mitarbeiter\r\n%vmk- Verantwortlicher Mitarbeiter (Kurzname)\r\n%vml- Verantwortlicher Mitarbeiter (Langname)\r\n%g - Gemarkung\r\n%gb - Bezirk\r\n%t - Terminart\r\n%b - Beginn\r\n%e - Ende\r\n%s - Betreff\r\n%f - Erledigt\r\n%n - Erzeugt\r\n%c - geändert\r\n%l - Ort\r\n%p - erzeugt von\r\n%q - geändert von\r\n%d - Bemerkung\r\n%w - Ganztags\r\n%r - Alarm")]
            [PropertyOrder(2)]
            public string[] Text { get; set; } = new string[] { "%d", MultiLang.ml.ml_string(395, "Ressourcen:"), "%rest" };

            /// <summary>
            /// Starts with the same template as Titel but is stored separately, so the compact
            /// views can be changed without touching the day and work-week title.
            /// </summary>
            [DefaultValue(DEFAULTTITLE)]
            [Description("Termininformationen für die Monats- und Chronolische Ansicht, sowie zusätzlich der Wochenansicht des Terminkalenders\r\n%ak - Auftragsart (kurz)\r\n%al - Auftragsart (lang)\r\n%ag - Auftraggeber\r\n%ap - Projekt\r\n%ab - Aufrag Betreff\r\n%a - Auftragsnummer\r\n%ob - Objekt\r\n%la - Lage\r\n%vm - Verantwortlicher Mitarbeiter\r\n%vmk- Verantwortlicher Mitarbeiter (Kurzname)\r\n%vml- Verantwortlicher Mitarbeiter (Langname)\r\n%g - Gemarkung\r\n%gb - Bezirk\r\n%t - Terminart\r\n%b - Beginn\r\n%e - Ende\r\n%s - Betreff\r\n%f - Erledigt\r\n%n - Erzeugt\r\n%c - geändert\r\n%l - Ort\r\n%p - erzeugt von\r\n%q - geändert von\r\n%d - Bemerkung\r\n%w - Ganztags\r\n%r - Alarm")]
            [PropertyOrder(3)]
            [DisplayName("Titel (Kompakt)")]
            public string KompaktTitel { get; set; } = DEFAULTTITLE;

            /// <summary>
            /// Returns "..." so that a collapsed definition in the grid shows a placeholder instead
            /// of the type name.
            /// </summary>
            public override string ToString() {
                return "...";
            }
        }

        /// <summary>
        /// Applied to Text. For a string destination it returns "..." whatever the value, null
        /// included, and every other conversion goes to MultilineStringConverter.
        /// </summary>
        public class GBMultilineStringConverter : MultilineStringConverter {

            public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType) {
                if (destinationType == typeof(string)) {
                    return "...";
                }
                return base.ConvertTo(context, culture, value, destinationType);
            }
        }

        /// <summary>
        /// With no TypeConverter attribute here, the grid uses the ExtendedPropertyConverter
        /// declared on AppointmentDisplayDefinition.
        /// </summary>
        [Category("Terminkalender")]
        [DisplayName("Tooltip")]
        [Description("Legen Sie fest, was in dem Tooltip eines Termins im Terminkalender angezeigt werden soll.")]
        public AppointmentDisplayDefinition TerminTooltipanzeige {
            get {
                if (terminTooltipAnzeige == null) {
                    terminTooltipAnzeige = new AppointmentDisplayDefinition();
                }
                return terminTooltipAnzeige;
            }
            set {
                terminTooltipAnzeige = value;
            }
        }

        /// <summary>
        /// The calendar and the planning view each have their own flag with this meaning, and both
        /// start as false.
        /// </summary>
        [Category("Terminkalender")]
        [DisplayName("Nach Drag and Drop öffnen")]
        [Description("Wird ein neuer Termin per Drag and Drop erstellt, öffnet er sich gemäß dieser Einstellung.")]
        [TypeConverter(typeof(JaNeinConverter))]
        [DefaultValue(false)]
        public bool DragDropÖffnenTerminkalender { get; set; }

        /// <summary>
        /// Kept separate from the calendar's groups but defaulted by the same helper, and it
        /// follows the same rule that only null is replaced.
        /// </summary>
        [Category("Einsatzplanung")]
        [TypeConverter(typeof(RessourceGruppenArrayConverter))]
        [Description("Hier können Sie definieren, welche Ressourcengruppen angezeigt werden sollen.")]
        [DisplayName("Ressourcengruppen")]
        [Editor(typeof(RessourceGruppenArrayEditor), typeof(UITypeEditor))]
        public RessourceGruppen[] ResourceGroupsEinsatzplanung {
            get {
                if (resourceGroupsEinsatzplanung == null)
                    resourceGroupsEinsatzplanung = createDefaultResourceGroups();
                return resourceGroupsEinsatzplanung;
            }
            set { resourceGroupsEinsatzplanung = value; }
        }

        [Category("Einsatzplanung")]
        [DisplayName("Anzeige")]
        [Description("Legen Sie fest, wie ein Termin in der Einsatzplanung angezeigt werden soll.")]
        public AppointmentDisplayDefinition TerminanzeigeEinsatzPlanung {
            // The planning view's default differs from the class default only in Titel: the
            // subject, then the location in parentheses, then the order number (%s, %l, %a).
            // Because Titel's DefaultValue stays DEFAULTTITLE, the grid treats this title as
            // changed from its default.
            get {
                if (terminAnzeigeEinsatzPlanung == null) {
                    terminAnzeigeEinsatzPlanung = new AppointmentDisplayDefinition() {
                        Titel = "%s (%l) : %a"
                    };
                }
                return terminAnzeigeEinsatzPlanung;
            }
            set {
                terminAnzeigeEinsatzPlanung = value;
            }
        }

        [Category("Einsatzplanung")]
        [DisplayName("Tooltip")]
        [Description("Legen Sie fest, was in dem Tooltip eines Termins im Terminkalender angezeigt werden soll.")]
        public AppointmentDisplayDefinition TerminTooltipanzeigeEinsatzPlanung {
            // Uses the same planning-specific title as the display definition above but holds its
            // own instance, so the two can be edited independently.
            get {
                if (terminTooltipAnzeigeEinsatzPlanung == null) {
                    terminTooltipAnzeigeEinsatzPlanung = new AppointmentDisplayDefinition() {
                        Titel = "%s (%l) : %a"
                    };
                }
                return terminTooltipAnzeigeEinsatzPlanung;
            }
            set {
                terminTooltipAnzeigeEinsatzPlanung = value;
            }
        }


        [Category("Einsatzplanung")]
        [DisplayName("Nach Drag and Drop öffnen")]
        [Description("Wird ein neuer Termin per Drag and Drop erstellt, öffnet er sich gemäß dieser Einstellung.")]
        [TypeConverter(typeof(JaNeinConverter))]
        [DefaultValue(false)]
        public bool DragDropÖffnenEinsatzplanung { get; set; }

        /// <summary>
        /// Only the planning view's flag is a grid property. Its calendar counterpart below is a
        /// plain field.
        /// </summary>
        [Category("Einsatzplanung")]
        [DisplayName("Zeitgenaue Termindarstellung")]
        [Description("Termine werden minutengenau in der Tages- und Arbeitswochenansicht angezeigt")]
        [TypeConverter(typeof(JaNeinConverter))]
        [DefaultValue(false)]
        public bool NotSnapEinsatzplanung { get; set; }

        /// <summary>
        /// A public field, not a property, so the property grid does not list it, unlike
        /// NotSnapEinsatzplanung.
        /// </summary>
        public bool NotSnapTerminkalender;

        /// <summary>
        /// No initializer or DefaultValue is given, so a new instance starts with the default value
        /// of DauerGeburtstag.
        /// </summary>
        [Category("Einsatzplanung")]
        [DisplayName("Dauer Geburtstagstermine")]
        [Description("Dauer eines virtuellen Geburtstagstermins in der Einsatzplanung.")]
        public DauerGeburtstag DauerGeburtagstermineEinsatzplanung {
            get; set;
        }

        /// <summary>
        /// Like NotSnapTerminkalender, a public field that the property grid does not show.
        /// </summary>
        public DauerGeburtstag DauerGeburtagstermineTerminkalender;

        /// <summary>
        /// Starts at 30 to match the DefaultValue on TerminExportGrenze. Null stands for no limit
        /// on how far past appointments are exported.
        /// </summary>
        private int? terminExportGrenze = 30;

        [Category("Outlook")]
        [DisplayName("Vergangener Terminbereich (Tage)")]
        [Description("Die Termine werden bis zu dem angegebenen Tagebereich in die Vergangenheit exportiert. Wenn das Feld leer ist gibt es keine Grenze.")]
        [DefaultValue(30)]
        public int? TerminExportGrenze {
            get { return terminExportGrenze; }
            // Negative input is clamped to 0: -5 becomes 0 and 12 stays 12. For null, the lifted
            // comparison null < 0 is false, so null is stored unchanged and the limit stays off.
            set { terminExportGrenze = (value < 0) ? 0 : value; }
        }

        [Category("Allgemein")]
        [DisplayName("Geplante Termine anzeigen:")]
        [Description("Ist diese Option eingeschaltet, werden bei jedem Start die geplanten Termine angezeigt.")]
        [DefaultValue(true)]
        [TypeConverter(typeof(JaNeinConverter))]
        public bool GeplanteTermineAnzeigen { get; set; } = true;

        /// <summary>
        /// The setter stores any int as given. 60 is both the initializer and the DefaultValue.
        /// </summary>
        [Category("Allgemein")]
        [DisplayName("Sekunden zwischen Aktualisierungen")]
        [Description("Gibt an in welchem Takt die Termine aktualisiert werden.")]
        [DefaultValue(60)]
        public int SekundenAktualisieren { get; set; } = 60;

        /// <summary>
        /// Stored as a float and shown through ZeitConverter, the same converter used for the
        /// display-window start and end, whose defaults are 7 and 18.
        /// </summary>
        [Category("Allgemein")]
        [DisplayName("Standarddauer von Terminen")]
        [Description("Legt die standardmäßige Dauer von Terminen fest, die durch Drag and Drop erstellt werden.")]
        [TypeConverter(typeof(GEObüroEinstellungen.ZeitConverter))]
        [DefaultValue(1f)]
        public float Zeitspanne { get; set; } = 1f;

        [Category("Allgemein")]
        [DisplayName("Ganztagstermine zusammenhängend anzeigen (virtuelle Termine)")]
        [Description("Ist diese Option eingeschaltet, werden virtuelle Ganztagstermine (Urlaub, Sonderurlaub, Krankheit) zusammenhängend, d.h. mit allen betr. Ressourcen angezeigt.")]
        [DefaultValue(true)]
        [TypeConverter(typeof(JaNeinConverter))]
        public bool GanztagstermineZusammenhängendAnzeigen { get; set; } = true;

        [Category("Allgemein")]
        [DisplayName("Vor dem Löschen von Terminen Warnhinweise ausgeben")]
        [Description("Ist diese Option eingeschaltet, werden vor dem Löschen von Terminen Warnhinweise ausgegeben, mit denen man den jeweiligen Löschvorgang abbrechen kann.")]
        [DefaultValue(true)]
        [TypeConverter(typeof(JaNeinConverter))]
        public bool WarnhinweisBeimTermineLöschen { get; set; } = true;

        [Category("Allgemein")]
        [DisplayName("Erledigungsgrad Icon anzeigen")]
        [Description("Das Icon zur Visualisierung des Erledigungsgrades ein- bzw. ausschalten")]
        [DefaultValue(true)]
        [TypeConverter(typeof(JaNeinConverter))]
        public bool ErledingungsgradIcon { get; set; } = true;

        /// <summary>
        /// Hintergrundfarbe is both the initializer and the DefaultValue, so a new configuration
        /// uses the colour of the group rather than the coloured bar.
        /// </summary>
        [Category("Allgemein")]
        [DisplayName("Darstellung der Truppfarbe im Termin")]
        [Description("Wählen Sie, ob die Truppfarbe als 'Hintergrundfarbe' eines Termins dargestellt sein soll und somit die Farbe der Terminart überschreibt, oder ob die Truppfarbe als 'Balken' am rechten Rand angezeigt werden soll.")]
        [DefaultValue(Truppfarbe.Hintergrundfarbe)]
        public Truppfarbe TruppfarbeAnzeigen { get; set; } = Truppfarbe.Hintergrundfarbe;

        /// <summary>
        /// Set to true by the initializer and again in the constructor.
        /// </summary>
        [Category("Allgemein")]
        [DisplayName("5 Tagebereich anzeigen")]
        [Description("Zeigt immer 5 Tage in der chronologischen Ansicht an.")]
        [TypeConverter(typeof(JaNeinConverter))]
        [DefaultValue(true)]
        public bool TimelineView5Days { get; set; } = true;

        /// <summary>
        /// PropertyOrder 1 and 2 keep the start time above the end time within the category. The
        /// planning view has its own pair with the same defaults.
        /// </summary>
        [Category("Terminkalender")]
        [DisplayName("Tageszeit Anzeigebeginn")]
        [Description("Geben Sie hier an, ab welcher Uhrzeit der Tag angezeigt werden soll.")]
        [TypeConverter(typeof(GEObüroEinstellungen.ZeitConverter))]
        [DefaultValue(7f)]
        [PropertyOrder(1)]
        public float SkalaTageszeitVon { get; set; } = 7f;

        [Category("Terminkalender")]
        [DisplayName("Tageszeit Anzeigeende")]
        [Description("Geben Sie hier an, bis zu welcher Uhrzeit der Tag angezeigt werden soll.")]
        [TypeConverter(typeof(GEObüroEinstellungen.ZeitConverter))]
        [DefaultValue(18f)]
        [PropertyOrder(2)]
        public float SkalaTageszeitBis { get; set; } = 18f;

        /// <summary>
        /// Busy is the default both here and as the converter's nullValue below, so the two agree.
        /// </summary>
        [Category("Terminkalender")]
        [DisplayName("Standard für 'Anzeigen als'")]
        [Description("Hier können Sie einstellen, welcher Status bei neuen Terminen voreingestellt sein soll.")]
        [TypeConverter(typeof(AppointmentStatusTypeConverter))]
        [DefaultValue(AppointmentStatusType.Busy)]
        public AppointmentStatusType DefaultStatus { get; set; } = AppointmentStatusType.Busy;

        /// <summary>
        /// Starts as Terminart.Empty rather than null, so reads through the interface return an
        /// object unless null is assigned.
        /// </summary>
        [Category("Terminkalender")]
        [DisplayName("Standard Terminart")]
        [Description("Neue Termine werden im Terminkalender mit dieser Terminart angelegt.")]
        [TypeConverter(typeof(TerminartConverter))]
        public Terminart StandardTerminartTerminkalender { get; set; } = Terminart.Empty;

        [Category("Allgemein")]
        [DisplayName("Ganztagstermine vollständig anzeigen")]
        [Description("Legen Sie fest, ob Ganztagstermine im Terminkalender mehrzeilig ausgegeben werden sollen.")]
        [TypeConverter(typeof(JaNeinConverter))]
        [DefaultValue(true)]
        public bool GanztagstermineMehrzeilig { get; set; } = true;

        [Category("Einsatzplanung")]
        [DisplayName("Tageszeit Anzeigebeginn")]
        [Description("Geben Sie hier an, ab welcher Uhrzeit der Tag angezeigt werden soll.")]
        [TypeConverter(typeof(GEObüroEinstellungen.ZeitConverter))]
        [DefaultValue(7f)]
        [PropertyOrder(1)]
        public float SkalaTageszeitVonEinsatzPlanung { get; set; } = 7f;

        [Category("Einsatzplanung")]
        [DisplayName("Tageszeit Anzeigeende")]
        [Description("Geben Sie hier an, bis zu welcher Uhrzeit der Tag angezeigt werden soll.")]
        [TypeConverter(typeof(GEObüroEinstellungen.ZeitConverter))]
        [DefaultValue(18f)]
        [PropertyOrder(2)]
        public float SkalaTageszeitBisEinsatzPlanung { get; set; } = 18f;

        /// <summary>
        /// Also starts as Terminart.Empty. Per its Description, it limits what the upper control of
        /// the planning view shows.
        /// </summary>
        [Category("Einsatzplanung")]
        [DisplayName("Standard Terminart")]
        [Description("Neue Termine werden in der Einsatzplanung mit dieser Terminart angelegt. Im oberen Steuerelement werden nur diese Termine angezeigt.")]
        [TypeConverter(typeof(TerminartConverter))]
        public Terminart StandardTerminartEinsatzplanung { get; set; } = Terminart.Empty;

        /// <summary>
        /// Starts as Terminart.Empty until a type is chosen for appointments imported from Outlook.
        /// </summary>
        [Category("Outlook")]
        [DisplayName("Import Terminart")]
        [Description("Terminart, die vergeben wird, wenn ein Termin von Outlook importiert wird.")]
        [TypeConverter(typeof(TerminartConverter))]
        public Terminart ImportTerminart { get; set; } = Terminart.Empty;

        [Category("Outlook")]
        [DisplayName("Lösche Outlook-Termine bei Export")]
        [Description("Wenn ein Termin sich außerhalb des 'Vergangener Terminbereich' befindet, soll der Termin gelöscht werden (Wert = 'Ja') oder erhalten bleiben (Wert='Nein').\r\nVorsicht: Der Wert 'Nein' verlängert die Dauer des Exports je mehr Termine erhalten bleiben, da alle Termine im Outlookkalender geprüft werden müssen.")]
        [DefaultValue(true)]
        [TypeConverter(typeof(JaNeinConverter))]
        public bool DeleteTermineThatNotSynced { get; set; } = true;

        /// <summary>
        /// A single string that holds a semicolon-separated list. The default is one entry, the
        /// localized holiday category name.
        /// </summary>
        [Category("Outlook")]
        [DisplayName("Kategorien ignorieren")]
        [Description("Definiert die Outlook-Kategorien, die dafür sorgen, dass der Outlook-Termin nicht importiert wird. Als Trennzeichen benutzen sie bitte ein Symikolon(';').")]
        public string IgnoreKategorie { get; set; } = MultiLang.ml.ml_string(394, "Feiertag");

        /// <summary>
        /// Supplies German labels for the AppointmentStatusType values it lists. The Type parameter
        /// lets the TypeDescriptor create it with the property type.
        /// </summary>
        public class AppointmentStatusTypeConverter : GenericTypeEnumConverter<AppointmentStatusType> {
            public AppointmentStatusTypeConverter(Type type)
                : base(type) {
                // Each key appears once. A duplicate key in this initializer would throw
                // ArgumentException when the converter is created.
                dictionary = new Dictionary<AppointmentStatusType, string>() {
                    { AppointmentStatusType.Free, "Frei" },
                    { AppointmentStatusType.Tentative, "Zeitweise" },
                    { AppointmentStatusType.Busy, "Gebucht" },
                    { AppointmentStatusType.OutOfOffice, "Abwesend" },
                    { AppointmentStatusType.WorkingElsewhere, "Arbeiten an anderer Stelle" },
                    { AppointmentStatusType.Custom, "Benutzerdefiniert"},
                };
                // nullValue is set to Busy, the same value DefaultStatus starts with.
                nullValue = AppointmentStatusType.Busy;
            }
        }

        /// <summary>
        /// The fixed groups of the group choice: employees, vehicles and instruments.
        /// </summary>
        private static RessourceGruppen[] createDefaultResourceGroups() {
            // IDs come from TerminGruppeCombobox constants and names from MultiLang, so each call
            // builds a new three-element array with freshly localized names. The getters keep the
            // result, so this runs at most once per property until null is assigned again.
            return new[] {
                new RessourceGruppen { ID = TerminGruppeCombobox.MITARBEITER, Name = MultiLang.ml.ml_string(283, "<Mitarbeiter>") },
                new RessourceGruppen { ID = TerminGruppeCombobox.FAHRZEUGE, Name = MultiLang.ml.ml_string(290, "<Fahrzeuge>") },
                new RessourceGruppen { ID = TerminGruppeCombobox.INSTRUMENTE, Name = MultiLang.ml.ml_string(291, "<Instrumente>") },
            };
        }

        /// <summary>
        /// Field and property initializers run before this body, so a new instance already holds
        /// the defaults, for example 60 seconds between refreshes and a display window from 7 to
        /// 18.
        /// </summary>
        public TerminKalenderKonfiguration() {
            TimelineView5Days = true;
        }
    }
}
