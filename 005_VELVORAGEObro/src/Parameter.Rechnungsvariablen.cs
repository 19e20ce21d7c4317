/*
 * Declares the document, general and invoice settings of a configuration object that a property
 * grid edits; the attributes on each property set its category, label, help text, editor,
 * converter and declared default. Most properties are plain auto-properties. Some fill in a
 * default on first read. Others pass straight through to shared static state, or to installation
 * values read with ReadInstallation and written with WriteInstallation. The inherited loading flag
 * decides whether setters ask the user and touch the database, or only take the value in memory.
 * The full-text document types live in the shared FulltextIndex.Dokumenttypen list, which both the
 * property and the database statements use.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;
using System.Xml.Serialization;
using DevExpress.XtraScheduler;
using VELVORA.Core;
using VELVORA.Core.ComponentModel;
using VELVORA.Core.Contracts;
using VELVORA.Core.Data;
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Views;
using VELVORA.Core.IO;
using VELVORA.GEObüro.Abrechnungsmodule.Base;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.Dokumente;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.Data.Queries;
using VELVORA.GEObüro.ML;
using VELVORA.GEObüro.Properties;
using VELVORA.GEOgraf;

namespace VELVORA.GEObüro {
	public partial class Parameter {
		#region Parameter-Datenklassen

		#region Voreinstellungen

		public partial class GEObüroEinstellungen : Konfiguration, ITechnischeDatenProgramme, ISteuerInfo, IGEObüroEinstellungen, IKoordinatenProcessor, IRechnungsOptionenKonfiguration, IBasisPfad, Contracts.Tagebuch.ITagegeldAutomatikParameter, Abrechnungsmodule.KoStat.IKoStatKonfiguration, Contracts.Tagebuch.ITagebuchParameter, IMahnInfo
		{
			#region Dokumente

			/// <summary>
			/// Only the enum value is held here; the default Optional is declared through
			/// DefaultValue and is not assigned by the property itself.
			/// </summary>
			[ml_Category(479, "Dokumente")]
			[DisplayName("Bemerkung beim Lesen")]
			[Description("Mit dieser Einstellung wird festgelegt, ob eine Bemerkung gefordert wird, wenn ein Dokument aus der Ablage geöffnet wird.")]
			[DefaultValue(BemerkungEingabe.Optional)]
			[PropertyOrder(5)]
			public BemerkungEingabe DokumentLesenBemerkung { get; set; }

			[ml_Category(479, "Dokumente")]
			[DisplayName("Bemerkung beim Schreiben")]
			[Description("Mit dieser Einstellung wird festgelegt, ob eine Bemerkung gefordert wird, wenn ein Dokument bearbeitet wurde und in die Ablage übernommen wird.")]
			[DefaultValue(BemerkungEingabe.Optional)]
			[PropertyOrder(6)]
			public BemerkungEingabe DokumentSchreibenBemerkung { get; set; }


			/// <summary>
			/// The value is not stored in this object: the getter and setter both go through the
			/// static FulltextIndex.Dokumenttypen list, so every reader of that list sees a change
			/// at once.
			/// </summary>
			[ml_Category(479, "Dokumente")]
			[DisplayName("Dokumenttypen für den Volltextindex")]
			[Description("Tragen Sie hier die gewünschten Dateiendungen ein, um zu definieren, welche Dokumente Sie indizieren und durchsuchen wollen.\r\n" +
						 "Für jede gewünschte Dateiart muss der entsprechende IFilter installiert werden. Die Indizierung kann je nach Datenmenge länger dauern.\u00A0\r\n" + // Nbsp. zur Trennung von List+Info und eigentlichem Text
						 "Beispiel: .txt;.pdf;.rtf")]
			public string FulltextDokumenttypen {
				get {
					// Joins the list with semicolons, so the list [".txt", ".pdf"] reads back as
					// ".txt;.pdf", the same form the setter takes apart again.
					return ConvertFulltextToString(FulltextIndex.Dokumenttypen);
				}
				set {
					// Comparing with the joined current value stops an unchanged text from
					// prompting the user or rerunning the database statements.
					if (FulltextDokumenttypen == value)
						return;
					// While loading, no question is asked, so a stored value is taken without a
					// dialog; outside loading, a "no" answer leaves both the list and the database
					// untouched.
					if (!loading && !CoreFactory.CreateUserCommunicator(null).Question("Volltextsuche", "Sollen die Dokumenttypen geändert werden?"))
						return;

					// The in-memory list is replaced before the database statements run, because
					// FulltextIndex.SetDokumenttypen() is called with no arguments and has to read
					// the new types from that list.
					SetAsFulltextDokumenttypen(value);

					// During loading only the list changes; the database is marked only when a
					// user edits the value.
					if (!loading) {
						try {
							WaitView.WaitController.Show("Volltextindex", "Dokumenttypen werden für den Volltextindex markiert.\nBitte warten...");
							// The trigger is switched off first, so the mass update that follows
							// does not fire it row by row while the types are being written.
							GBDB.Instance.ExecuteNonQuery(FulltextIndex.DisableTrigger);
							GBDB.Instance.ExecuteNonQuery(FulltextIndex.SetDokumenttypen());

							// Runs the trigger logic over all existing document rows at once, so
							// they are marked according to the new type list.
							GBDB.Instance.ExecuteNonQuery(GBDokumentInfo.ExecuteTriggerForAllRows(null, true));
						} finally {
							// In finally, so the trigger is switched back on and the wait view is
							// closed even when one of the statements throws; in that case the
							// exception goes on past this block and the closing info message is
							// not shown.
							GBDB.Instance.ExecuteNonQuery(FulltextIndex.EnableTrigger);
							WaitView.WaitController.Hide();
						}
						CoreFactory.CreateUserCommunicator(null).Info("Dokumente", "Die Dokumenttypen für den Volltextindex wurden geändert.\r\n" +
						                                                       "Neue Dokumente dieser Art werden im Volltextindex verfügbar sein.\r\n" +
						                                                       "Möchten Sie auch bereits erstellte Dokumente durchsuchen, " +
						                                                       "führen sie bitte den Punkt \"Zugelassene Dokumente bereitstellen\" im DBAdmin-Tool auf dem Server aus (Erhöht den Speicherverbrauch).");
					}
				}
			}

			/// <summary>
			/// Clears the shared list before filling it, so a new value replaces the old types
			/// instead of being appended to them; it is public and static, so it can be called
			/// without an instance.
			/// </summary>
			public static void SetAsFulltextDokumenttypen(string value) {
				FulltextIndex.Dokumenttypen.Clear();
				FillFulltextDokumenttypenList(value, FulltextIndex.Dokumenttypen);
			}

			private static void FillFulltextDokumenttypenList(string value, List<string> fulltextDokumenttypen) {
				// Any of the listed characters counts as a separator, and empty pieces are
				// dropped. For example, "txt, .pdf;;rtf" yields ".txt", ".pdf" and ".rtf". Because
				// '-' and '_' also split, "tar-gz" gives ".tar" and ".gz". Duplicates are kept,
				// and a null value throws on Split.
				foreach (string s in value.Split(new[] { ';', ',', ' ', '|', ':', '_', '-' }, StringSplitOptions.RemoveEmptyEntries)) {
					//Bindestrich wurde als letztes eingefügt. Auch auf den Backend-Seiten (BatchfileProvider/BatchGenerator/DirectDocumentProvider) müssen die Zeichen stimmen.
					string item = s.StartsWith(".") ? s : "."+s;
					fulltextDokumenttypen.Add(item);
				}
			}

			private string ConvertFulltextToString(List<string> dokumenttypen) {
				return string.Join(";", dokumenttypen);
			}

			#endregion

			#region General

			[ml_Category(674, "Allgemein")]
			[ml_Description(5097, "Tragen Sie hier die Namen aller Objekte ein, die in Comboboxen mit Kurz- und Langname angezeigt werden sollen. " +
				"Wenn ein Objekt nicht aufgelistet ist, wird nur der Langname angezeigt. " +
				"Beispiel: Vorgangsart, Auftragsart")]
			[ml_DisplayName(5098, "Kurznamen anzeigen für")]
			[Editor(typeof(KurznameAnzeigenFürEditor), typeof(UITypeEditor))]
			[DefaultValue("Vorgangsart Rechnungsmodul Mitarbeiter")]
			[TypeConverter(typeof(ReadonlyStringConverter))]
			public string KurznameInCombo { get; set; }

			/// <summary>
			/// Decides from the KurznameInCombo word list whether a combobox for the given table
			/// shows short and long names.
			/// </summary>
			public bool ShouldShowKurznameFor(string tabellenName) {
				// The first two characters of the table name are cut off before matching, so a
				// name of two characters or fewer has nothing left to match and returns false.
				if (tabellenName.Length <= 2) {
					return false;
				}
				// For example, "xxVorgangsart" becomes "Vorgangsart", which then matches the
				// default list "Vorgangsart Rechnungsmodul Mitarbeiter".
				string realName = tabellenName.Substring(2);

				// This is a whole-word match in a space-separated list. It finds a word in the
				// middle (" Mitarbeiter "), at the start ("Vorgangsart "), at the end or standing
				// alone, and the match is
				// case-sensitive. A null KurznameInCombo throws.
				string searchStr = string.Format(" {0} ", realName);
				return (" " + KurznameInCombo + " ").IndexOf(searchStr) >= 0 ||
					KurznameInCombo.StartsWith(realName + " ");
			}

			[ml_Category(674, "Allgemein")]
			[TypeConverter(typeof(SuchObjektConverter))]
			[ml_Description(5102, "Tragen Sie hier die Namen aller Objekte ein, die sie im Suchen-Dialog verwenden möchten.")]
			[ml_DisplayName(459, "Suchmöglichkeiten")]
			[Editor(typeof(SuchObjektEditor), typeof(UITypeEditor))]
			public SuchObjekt[] Suchobjekte {
				get {
					// On the first read an unset array is replaced by DefaultSuchobjekte and kept,
					// so later reads return that same array.
					if (_Suchobjekte == null)
						_Suchobjekte = DefaultSuchobjekte;
					return _Suchobjekte;
				}
				set {
					_Suchobjekte = value;
				}
			}

			/// <summary>
			/// Explicit interface access returns the backing field as it is, so it gives null while
			/// nothing has been set, whereas the public Feiertage property returns the default list
			/// in that case.
			/// </summary>
			Core.Contracts.Data.IFeiertag[] IGEObüroEinstellungen.Feiertage => _Feiertage;

			[ml_Category(674, "Allgemein")]
			[TypeConverter(typeof(FeiertagConverter))]
			[ml_Description(5103, "Geben sie hier sämtliche Feiertage an, die in Ihrem Bundesland gelten, so dass diese automatisch berücksichtigt werden.")]
			[ml_DisplayName(5104, "Feiertage")]
			[Editor(typeof(FeiertagEditor), typeof(UITypeEditor))]
			public Feiertag[] Feiertage
			{
				get
				{
                    // While no holidays are set, each read builds a new array of eleven localized
                    // default holidays and does not store it, so changes made to the returned
                    // array are lost unless it is assigned back.
                    if (_Feiertage == null)
                    {
                        return new Feiertag[]
                        {
                            new Feiertag(ML.ml.ml_string(376, "Neujahr")),
                            new Feiertag(ML.ml.ml_string(375, "Karfreitag")),
                            new Feiertag(ML.ml.ml_string(362, "Ostersonntag")),
                            new Feiertag(ML.ml.ml_string(374, "Ostermontag")),
                            new Feiertag(ML.ml.ml_string(373, "Tag der Arbeit")),
                            new Feiertag(ML.ml.ml_string(372, "Christi Himmelfahrt")),
                            new Feiertag(ML.ml.ml_string(361, "Pfingstsonntag")),
                            new Feiertag(ML.ml.ml_string(371, "Pfingstmontag")),
                            new Feiertag(ML.ml.ml_string(370, "Tag der deutschen Einheit")),
                            new Feiertag(ML.ml.ml_string(368, "1. Weihnachtstag")),
                            new Feiertag(ML.ml.ml_string(369, "2. Weihnachtstag"))
                        };
                    }
					return _Feiertage;
				}
				set
				{
					_Feiertage = value;
				}
			}

			[ml_DisplayName(5106, "Automatisch Speichern")]
			[ml_Description(5105, "Angabe, ob Änderungen in Dialogen automatisch übernommen werden sollen.")]
			[ml_Category(674, "Allgemein")]
			[TypeConverter(typeof(JaNeinConverter))]
			public bool AutoSave {
				get { return _autoSave; }
				set { _autoSave = value; }
			}

			[ml_DisplayName(5108, "Rückfrage beim Beenden")]
			[ml_Description(5107, "legt fest, ob beim Beenden des Programmes eine Rückfrage kommt")]
			[ml_Category(674, "Allgemein")]
			[TypeConverter(typeof(JaNeinConverter))]
			[DefaultValue(true)]
			public bool ConfirmExit { get; set; }

			[ml_Category(674, "Allgemein")]
			[DisplayName("Vorgangsart zur Ladung von Beteiligten")]
			[Description("Gibt die Vorgangsart an, die bei Vor-Ort-Terminen eine Ladung der Beteiligten kennzeichnet.")]
			public Vorgangsart VorgangsartLadung
			{
				get
				{
					// An unset value is replaced by Vorgangsart.Empty and stored, so callers get
					// an empty object rather than null.
					if (vorgangsartLadung == null) {
						vorgangsartLadung = GEObüroEinstellungen.Vorgangsart.Empty;
					}
					return vorgangsartLadung;
				}
				set { vorgangsartLadung = value; }
			}

			[ml_Category(674, "Allgemein")]
			[DisplayName("Vorgangsart der Aufgabeliste")]
			[Description("Gibt die Vorgangsart an, die standardmäßig in der Aufgabenliste verwendet wird.")]
			[PropertyOrder(2)]
			public Vorgangsart VorgangsartAufgabenListe
			{
				get
				{
					// Same as VorgangsartLadung: null becomes Vorgangsart.Empty on the first read.
					if (vorgangsartAufgabenListe == null) {
						vorgangsartAufgabenListe = GEObüroEinstellungen.Vorgangsart.Empty;
					}
					return vorgangsartAufgabenListe;
				}
				set { vorgangsartAufgabenListe = value; }
			}

			[ml_Category(674, "Allgemein")]
			[ml_Description(5111, "Werte in Comboboxen und Datumsfeldern können über das Mausrad verändert werden.")]
			[ml_DisplayName(5112, "Mausrad aktivieren")]
			[TypeConverter(typeof(JaNeinConverter))]
			[DefaultValue(true)]
			public bool MouseWheelActive {
				// There is no backing field: the value is the static
				// GBDateTimePicker.MouseWheelActive, so setting it changes that shared flag for
				// every user of GBDateTimePicker at once.
				get { return GBDateTimePicker.MouseWheelActive; }
				set { GBDateTimePicker.MouseWheelActive = value; }
			}

			#endregion

			#region Rechnungsvariablen

			[ml_Category(5113, "Rechnungsvariablen")]
			[ml_Description(5114, "Mit dieser Variablen kann die Schriftart des Rechnungsansatzes im Abrechnungsmoduls definiert werden. " +
				"\nBitte verwenden Sie keine Proportionalschriften, da der Rechnungsansatz ansonsten unlesbar wird. " +
				"Empfohlene Schriftarten sind z. B. 'Courier New' und 'Lucida Console', auch 'Courier' ist nicht proportional, allerdings enthält diese Schriftart kein korrektes Eurozeichen.")]
			[ml_DisplayName(5115, "Schriftart Rechnungsansatz")]
			[Editor(typeof(StringFontEditor), typeof(UITypeEditor))]
			public string Rechfont {
				// The first read fills the cache from the installation value "Rechfont"; later
				// reads return the cached string without reading again.
				get {
					if (_Rechfont == null)
						_Rechfont = ReadInstallation("Rechfont");

					return _Rechfont;
				}
				set {
					// The installation value is written only once the cache holds a value. A value
					// assigned while the cache is still null, for example before any read, is only
					// kept in memory.
					if (_Rechfont != null)
						WriteInstallation("Rechfont", value);
					_Rechfont = value;
				}
			}

			[ml_Category(5065, "TAPI")]
			[ml_Description(5116, "geben Sie hier an, bis zu wieviel Stellen GEObüro eine Telefonnumer als interne Telefonnummer betrachten soll (hier wird keine Amtskennzifffer vorgesetzt)")]
			[ml_DisplayName(5117, "Telefon: max. Länge interner Telefonnummern")]
			public int TelefonIntern { get; set; }

			/// <summary>
			/// Uses the same lazy installation read and cached write as Rechfont, under the key
			/// "Rech_Print_All", and is hidden from the property grid.
			/// </summary>
			[ml_Category(5113, "Rechnungsvariablen")]
			[DescriptionAttribute("???")]
			[Browsable(false)]
			public string Rech_Print_All {
				get {
					if (_Rech_Print_All == null)
						_Rech_Print_All =  ReadInstallation("Rech_Print_All");

					return _Rech_Print_All;
				}
				set {
					if (_Rech_Print_All != null)
						WriteInstallation("Rech_Print_All", value);
					_Rech_Print_All = value;
				}
			}

			/// <summary>
			/// Uses the same installation read and write pattern as Rechfont, keyed
			/// "KeineRechnung", and is hidden from the grid.
			/// </summary>
			[ml_Category(5113, "Rechnungsvariablen")]
			[DescriptionAttribute("???")]
			[Browsable(false)]
			public string KeineRechnung {
				get {
					if (_KeineRechnung == null)
						_KeineRechnung = ReadInstallation("KeineRechnung");

					return _KeineRechnung;
				}
				set {
					if (_KeineRechnung != null)
						WriteInstallation("KeineRechnung", value);
					_KeineRechnung = value;
				}
			}

			/// <summary>
			/// Uses the same installation read and write pattern as Rechfont, keyed "KoCheat", and
			/// is hidden from the grid.
			/// </summary>
			[ml_Category(5113, "Rechnungsvariablen")]
			[ml_DisplayName(5118, "KOCHEAT")]
			[DescriptionAttribute("???")]
			[Browsable(false)]
			public string KoCheat {
				get {
					if (_KoCheat == null)
						_KoCheat = ReadInstallation("KoCheat");

					return _KoCheat;
				}
				set {
					if (_KoCheat != null)
						WriteInstallation("KoCheat", value);
					_KoCheat = value;
				}
			}

			/// <summary>
			/// Gibt an, <br/>
			/// J - ob beim Leistungsverzeichnis eine separate Zeile "vereinbarter Preis" ausgegeben werden soll, wenn ein Artikel nicht zum Listenpreis abgerechnet wird. <br/>
			/// N - keine Zeile ausgeben <br/>
			/// </summary>
			[ml_DisplayName(5119, "Vereinbarten Preis in LV ausgeben")]
			[ml_Description(5120, "Legt fest, ob beim Leistungsverzeichnis eine separate Zeile 'vereinbarter Preis' ausgegeben werden soll, wenn ein Artikel nicht zum Listenpreis abgerechnet wird.\n" +
				"J: separate Zeile ausgeben\n" +
				"N: keine Zeile ausgeben")]
			[ml_Category(5113, "Rechnungsvariablen")]
			public string Ver_Preis {
				// The J or N value is read lazily from the installation key "Ver_Preis" and
				// written back only once the cache is set, as with Rechfont.
				get {
					if (_Ver_Preis == null)
						_Ver_Preis = ReadInstallation("Ver_Preis");

					return _Ver_Preis;
				}
				set {
					if (_Ver_Preis != null)
						WriteInstallation("Ver_Preis", value);
					_Ver_Preis = value;
				}
			}

			/// <summary>
			/// Uses the same installation read and write pattern as Rechfont, keyed "RechPath", and
			/// is hidden from the grid.
			/// </summary>
			[ml_Category(5113, "Rechnungsvariablen")]
			[DescriptionAttribute("???")]
			[Browsable(false)]
			public string RechPath {
				get {
					if (_RechPath == null)
						_RechPath = ReadInstallation("RechPath");

					return _RechPath;
				}
				set {
					if (_RechPath != null)
						WriteInstallation("RechPath", value);
					_RechPath = value;
				}
			}

			[ml_Category(5113, "Rechnungsvariablen")]
			[ml_Description(5121, "gibt an,  wie viele Jahre eine Rechnung nicht gelöscht wird")]
			[ml_DisplayName(5122, "Aufbewahrungsfrist für Rechnungen")]
			public int RechnungsAufbewahrungsfrist {
				get { return rechnungsAufbewahrungsfrist; }
				// Negative values are ignored without any message, so setting -1 keeps the
				// previous number of years, while 0 is accepted.
				set { if (value >= 0) { rechnungsAufbewahrungsfrist = value; } }
			}

			[ml_DisplayName(12324, "Rechnungstabelle einfügen über")]
			[ml_Category(137, "Ausgabe")]
			[ml_Description(12325, "Hier kann eingestellt werden, wie die Html-Ausgabe in die RTF-Rechnungsvorlage eingefügt werden soll.\r\n" +
				"\r\n" +
				"Word - Verwendung von Microsoft Word\r\n" +
				"Batch-Datei - Es wird eine Batch-Datei aufgerufen, welche die übergebene html-Datei in die RTF-Datei überall dort einfügt, wo das Kommando \\Rechnungstabelle zu finden ist. (Aufruf: Html2RTF.bat <html-Datei> <rtf-Vorlage>)\r\n" +
				"Intern - Es wird eine interne Komponente verwendet. Diese Einstellung sollte nur verwendet werden, wenn kein Word installiert ist.\r\n")]
			[Rechnungsdaten]
			[DefaultValue(Html2Rtf.Word)]
			public Html2Rtf RechnungstabelleEinfügenÜber {
				get; set;
			}

			/// <summary>
			/// Shares its display and description resource numbers with
			/// RechnungstabelleEinfügenÜber, but the fallback texts given here differ.
			/// </summary>
			[ml_DisplayName(12324, "Word-Kompatibilität")]
			[ml_Category(137, "Ausgabe")]
			[ml_Description(12325, "Wenn es bei der Rechnungserstellung zu Fehlern mit Word kommt kann es helfen diese Option zu aktivieren.")]
			[Rechnungsdaten]
			[TypeConverter(typeof(JaNeinConverter))]
			[DefaultValue(false)]
			public bool WordCompatibility
			{
				get; set;
			}

			[ml_DisplayName(12326, "Kombination in Rechnungen")]
			[ml_Category(674, "Allgemein")]
			[ml_Description(12327, "Wenn JA können alle Abrechnungsmodule miteinander in Rechnungen kombiniert werden. Wenn NEIN können Rechnungen nur erstellt werden, wenn der Ansatz nur Leistungen aus einem bundeslandspezifischen Abrechnungsmodul oder LV enthält.")]
			[DefaultValue(false)]
			[Rechnungsdaten]
			[TypeConverter(typeof(JaNeinConverter))]
			public bool AllowKombinationInRechnungen
			{
				get; set;
			}

			[DefaultValue(false)]
			[Rechnungsdaten]
			[ml_Category(674, "Allgemein")]
			[DisplayName("Plausibilitätsfehler als Warnung ausgeben")]
			[TypeConverter(typeof(JaNeinConverter))]
			public bool IgnorePlausifehler
			{
				get; set;
			}

			[DisplayName("Standardkonto für GAEB")]
			[ml_Category(674, "Allgemein")]
			[Description("Standardkonto für GAEB-Buchungen beim Erzeugen einer Rechnung über die Abrechnungsmodule.\r\n" +
						 "Dieses Konto wird verwendet, wenn bei der entsprechenden Auftragsart des Ansatzauftrags kein Erlöskonto hinterlegt ist.")]
			[Rechnungsdaten]
			[DefaultValue(null)]
			public Konto GaebKonto
			{
				get; set;
			}

			/// <summary>
			/// Derived and read-only; XmlIgnore keeps it out of the serialized settings, and it is
			/// not shown in the grid.
			/// </summary>
			[XmlIgnore]
			[Browsable(false)]
			public int? GaebKontoIdValue {
				get
				{
					// Both a missing account and account number 0 give null; for example, account
					// number 4400 gives 4400, while an account with number 0 gives null.
					if (GaebKonto?.Nummer == 0)
					{
						return null;
					}
					return GaebKonto?.Nummer;
				}
			}

			[ml_DisplayName(5123, "Zusammenfassung Nebenkosten")]
			[ml_Category(137, "Ausgabe")]
			[ml_Description(5124, "Mit dieser Einstellung werden die Nebenkosten, wenn diese einer Nebenkostengruppe zugeordnet sind, zusammengefasst ausgegeben.")]
			[DefaultValue(true)]
			[Rechnungsdaten]
			[TypeConverter(typeof(JaNeinConverter))]
			public bool NebenkostenZusammenfassen {
				get; set;
			}

			[ml_DisplayName(5125, "Standard Rechnungsausgabe")]
			[ml_Category(137, "Ausgabe")]
			[ml_Description(5126, "Bei neuen Ansätzen wird die ComboBox 'Ausgabe' mit der Rechnungsausgabe vorbelegt, die der hier ausgewählten Rechnungsart entspricht.")]
			[DefaultValue(null)]
			[Rechnungsdaten]
			public RechnungsArten? StandardRechnungsAusgabe {
				get; set;
			}

			[ml_DisplayName(5127, "Word anzeigen")]
			[ml_Category(137, "Ausgabe")]
			[ml_Description(5128, "Wenn diese Einstellung aktiviert ist, wird beim übertragen der Html-Tabelle in die RTF-Vorlage das Word-Dokument angezeigt.")]
			[DefaultValue(false)]
			[Rechnungsdaten]
			[TypeConverter(typeof(JaNeinConverter))]
			public bool WordFensterAnzeige {
				get; set;
			}

			[ml_DisplayName(12330, "Rabattausgabe standardmäßig aktiv")]
			[ml_Category(137, "Ausgabe")]
			[ml_Description(12331, "Beim Hinzufügen von rabattierbaren Artikeln wird die Checkbox in der Spalte 'Rabattausgabe' der Leistungsübersicht entsprechend der Einstellung vorbelegt.")]
			[DefaultValue(false)]
			[Rechnungsdaten]
			[TypeConverter(typeof(JaNeinConverter))]
			public bool RabattausgabeVorbelegungAktiv {
				get; set;
			}

			[ml_DisplayName(5130, "Ansatznummernvergabe")]
			[ml_Category(674, "Allgemein")]
			[Rechnungsdaten]
			[global::LocalizedDescription("", 1368)]
			[DefaultValue(Ansatznummernvergabe.Fortlaufend)]
			public Ansatznummernvergabe AnsatznrWahl {
				get; set;
			}

			[ml_DisplayName(5131, "KoStat-Pfad")]
			[ml_Category(674, "Allgemein")]
			[Rechnungsdaten]
			[ml_Description(5132, "Pfad + Dateiname (z.Bsp c:\\programme\\kostatbw.exe). Ist diese Option gesetzt, werden nach dem Rechnungschreiben die Daten an KoStat übergeben.")]
			[DefaultValue(null)]
			[Editor(typeof(VerzeichnisEditor), typeof(UITypeEditor))]
			public string KoStatPfad {
				get; set;
			}

			[ml_DisplayName(5133, "KoStat-Mitarbeitergruppen außen")]
			[ml_Category(674, "Allgemein")]
			[Rechnungsdaten]
			[ml_Description(5134, "Mitarbeitergruppen, die an KoStat übergeben werden können")]
			[DefaultValue(null)]
			[TypeConverter(typeof(ExtendedPropertyConverter))]
			public KoStatMitarbeitergruppenIDs KoStatMitarbeitergruppenAußen
			{
				get
				{
					// Outside loading, a missing object is created on the first read, so the grid
					// always has an instance to edit.
					if (koStatMitarbeitergruppenAußen == null && !loading)
					{
						koStatMitarbeitergruppenAußen = new KoStatMitarbeitergruppenIDs();
					}
					// Every read sets Aussen to true, so an object that was assigned or loaded
					// with another flag is marked as outer again before it is returned.
					koStatMitarbeitergruppenAußen.Aussen = true;
					return koStatMitarbeitergruppenAußen;
				}
				set
				{
					koStatMitarbeitergruppenAußen = value;
				}
			}

			[ml_DisplayName(5135, "KoStat-Mitarbeitergruppen innen")]
			[ml_Category(674, "Allgemein")]
			[Rechnungsdaten]
			[ml_Description(5134, "Mitarbeitergruppen, die an KoStat übergeben werden können")]
			[DefaultValue(null)]
			[TypeConverter(typeof(ExtendedPropertyConverter))]
			public KoStatMitarbeitergruppenIDs KoStatMitarbeitergruppenInnen
			{
				get
				{
					if (koStatMitarbeitergruppenInnen == null && !loading)
					{
						koStatMitarbeitergruppenInnen = new KoStatMitarbeitergruppenIDs();
					}
					// The inner counterpart of the property above: every read forces Aussen to
					// false on the returned object.
					koStatMitarbeitergruppenInnen.Aussen = false;
					return koStatMitarbeitergruppenInnen;
				}
				set
				{
					koStatMitarbeitergruppenInnen = value;
				}
			}
			/// <summary>
			/// A plain string with no checking; the declared null default means no service address
			/// is configured.
			/// </summary>
			[DisplayName("KoStatWeb-Url")]
			[ml_Category(674, "Allgemein")]
			[Rechnungsdaten]
			[Description("Geben Sie hier die Url Ihres KoStat-Service an (Bsp.: http://kostatweb).")]
			[DefaultValue(null)]
			public string KoStatUrl
			{
				get; set;
			}

			/// <summary>
			/// Stored as a plain auto-property string, like the other settings in this class, with
			/// no special handling here.
			/// </summary>
			[DisplayName("KoStatWeb-Code")]
			[ml_Category(674, "Allgemein")]
			[Rechnungsdaten]
			[Description("Geben Sie hier Ihren Zugangscode ein.")]
			[DefaultValue(null)]
			public string KoStatLogin
			{
				get; set;
			}

			#endregion
		}
		#endregion
		#endregion
	}
}
