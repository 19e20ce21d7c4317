namespace VELVORA.GEObüro
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing.Design;
    using System.Globalization;
    using System.Reflection;
    using System.Windows.Forms;
    using System.Windows.Forms.Design;
    using System.Xml.Serialization;
    using VELVORA.Core.Collections;
    using VELVORA.Core.ComponentModel;
    using VELVORA.Core.Contracts;
    using VELVORA.Core.Data;
    using VELVORA.Core.Forms;
    using VELVORA.Core.Forms.Controls;
    using VELVORA.Core.IO;
    using VELVORA.GEObüro.Abrechnungsmodule.Base;
    using VELVORA.GEObüro.Abrechnungsmodule.KoStat;
    using VELVORA.GEObüro.BL;
    using VELVORA.GEObüro.Collections;
    using VELVORA.GEObüro.Contracts;
    using VELVORA.GEObüro.Contracts.Dokumente;
    using VELVORA.GEObüro.Contracts.Tagebuch;
    using VELVORA.GEObüro.Data;
    using VELVORA.GEObüro.Dokumente;
    using VELVORA.GEObüro.ML;
    using VELVORA.GEObüro.Reports;
    using VELVORA.GEObüro.Windows.Forms;
    using VELVORA.GEObüro.Windows.Forms.Controls;
    using VELVORA.GEObüro;

    public partial class Parameter
    {
        public partial class GEObüroEinstellungen : Parameter.Konfiguration, ITechnischeDatenProgramme, ISteuerInfo, IGEObüroEinstellungen, IKoordinatenProcessor, IRechnungsOptionenKonfiguration, IBasisPfad, ITagegeldAutomatikParameter, IKoStatKonfiguration, ITagebuchParameter, IMahnInfo
        {
            /// <summary>
            /// Takes over an old stored setting only when the current value is negative, which
            /// marks it as not yet set; a value of zero or more is kept unchanged and the stored
            /// parameter is never read.
            /// </summary>
            private void evtlConvert(ref decimal wert, string name, decimal defaultwert, bool löschen)
            {
                if (wert >= decimal.Zero)
                {
                    return;
                }

                // The default is set first, so it stays in effect when no old parameter exists or
                // its text cannot be parsed.
                wert = defaultwert;
                string sWert = Parameter.ReadStringParameter(name, false);

                if (sWert != null)
                {
                    // The old parameter is removed before parsing, so with löschen set it is gone
                    // even if the parse below fails.
                    if (löschen)
                    {
                        Parameter.removeParameter(name);
                    }
                    // Currency marks are dropped before parsing; the euro sign turns into a space,
                    // which the default number style allows at the ends, e.g. "12.50 €" parses as
                    // 12.50, and "DM" is removed entirely.
                    sWert = sWert.Replace('€', ' ').Replace("DM", "");

                    try
                    {
                        // The invariant culture expects a dot as the decimal separator, so "12,50"
                        // does not parse as 12.50; any parse failure is shown to the user and the
                        // default is kept.
                        wert = Decimal.Parse(sWert, CultureInfo.InvariantCulture);
                    }
                    catch (Exception ex)
                    {
                        ConvertError(name, ex.Message, sWert);
                    }
                }
            }

            /// <summary>
            /// Shows the parameter name as the caption together with the old text and the parse
            /// error, so the user can see which value was lost.
            /// </summary>
            private void ConvertError(string name, string message, string wert)
            {
                MessageBox.Show(string.Format(ml.ml_string(5064, "Konvertierung aus Version 2 fehlgeschlagen:\nalter Wert:{0}\n{1}"), wert, message), name, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            #region TAPI
            /// <summary>
            /// Ist dieser Wert auf 'Ja' gesetzt, so wird bei eingehenden Anrufen versucht die Amtskennziffer aus der eingehenden Nummer zu entfernen.
            /// </summary>
            [ML.ml_Category(5065, "TAPI"), ML.ml_DisplayName(5066, "Amtskennziffer entfernen"), ML.ml_Description(5067, "Ist diese Option auf 'Ja' gesetzt, so wird bei eingehenden Anrufen versucht die Amtskennziffer aus der eingehenden Nummer zu entfernen."), TypeConverter(typeof(JaNeinConverter)), DefaultValue(false)]
            public bool ReplaceAmt { get; set; } = false;

            /// <summary>
            /// Ist dieser Wert auf 'Ja' gesetzt, so wird bei eingehenden Anrufen ohne Amtskennziffer die in Windows installierte Amtskennziffer inkl. Ortskennzahl hinzugefügt.
            /// </summary>
            [ML.ml_Category(5065, "TAPI"), System.ComponentModel.DisplayName("Kennziffer hinzufügen"), ML.ml_Description(5069, "Wenn die Option aktiviert ist, dann wird bei eingehenden Anrufen ohne Amtskennziffer die in den Windows-Telefonoptionen installierte Amtskennziffer (Fern oder Ort) inkl. Ortskennzahl hinzugefügt, um die passende Adresse zu finden."), TypeConverter(typeof(JaNeinConverter)), DefaultValue(false)]
            public bool AddOrtsKennziffer { get; set; } = false;

            /// <summary>
            /// Beim Anlegen eines Vorgangs während eines eingehenden Anrufs wird diese Vorgangsart verwendet.
            /// </summary>
            /// <value>Die Vorgangsart.</value>
            [ML.ml_Category(5065, "TAPI"), DisplayName("Vorgangsart für eingehende Anrufe"), Description("Beim Anlegen eines Vorgangs während eines eingehenden Anrufs wird diese Vorgangsart verwendet.")]
            public Vorgangsart DefaultTapiVorgangsart
            {
                get
                {
                    // A missing value is replaced by Vorgangsart.Empty and stored, so callers
                    // never get null here; assigning null through the setter gives Empty again on
                    // the next read.
                    if (defaultTapiVorgangsart == null)
                    {
                        defaultTapiVorgangsart = Vorgangsart.Empty;
                    }
                    return defaultTapiVorgangsart;
                }
                set
                {
                    defaultTapiVorgangsart = value;
                }
            }
            #endregion

            #region Dokumente
            /// <summary>
            /// Löscht das Dokument oder benennt dieses um, nachdem dieses aus dem Verzeichnis in einen Vorgang importiert wurde.
            /// </summary>
            [ML.ml_Category(479, "Dokumente"), DisplayName("Aktion nach Auto-Dokumentimport"), System.ComponentModel.Description("Löscht das Dokument oder benennt dieses um, nachdem dieses aus dem Verzeichnis in einen Vorgang importiert wurde."), DefaultValue(ImportAktion.löschen), PropertyOrder(1)]
            public ImportAktion AktionNachImport { get; set; } = ImportAktion.löschen;

            /// <summary>
            /// Gibt das Verzeichnis an, welches nach zu importierenden Dokumenten durchsucht wird, sobald der Import im "Vorgang bearbeiten"-Dialog gestartet wird. Es werden alle Dokumente importiert, die nicht auf "_imported" enden.
            /// </summary>
            /// <value>Der Pfad des Importressourcen Verzeichnisses.</value>
            [ML.ml_Category(479, "Dokumente"), DisplayName("Verzeichnis für Auto-Import"), System.ComponentModel.Description("Gibt das Verzeichnis an, welches nach zu importierenden Dokumenten durchsucht wird, sobald der Import im \"Vorgang bearbeiten\"-Dialog gestartet wird. Es werden alle Dokumente importiert, die nicht auf \"_imported\" enden."), DefaultValue(null), PropertyOrder(1)]
            [Editor(typeof(VerzeichnisEditor), typeof(UITypeEditor))]
            public string VerzeichnisDokumentImport { get; set; } = null;
            /// <summary>
            /// Gibt an, wie mit der Druckliste umgegangen wird.
            /// </summary>
            /// <value>Der Wert, der angibt wie mit der Druckliste umgegangen werden soll.</value>
            [ML.ml_Category(479, "Dokumente"), DisplayName("Löschen der Druckliste"), System.ComponentModel.Description("Wenn die Einstellung 'Schnell' ist, werden die Dokumente ohne Signatur protokolliert, wenn diese in die Dokumentablage verschoben werden.\r\nBei 'Signaturprotokollierung' wird jedes Dokument, welches in die Druckablage verschoben werden soll, aus der Datenbank abgerufen, um die Signatur aus den Daten zu berechnen. Dies kann u.U. mehr Zeit in Anspruch nehmen."), PropertyOrder(2), DefaultValue(DrucklisteLöschen.Schnell)]
            public DrucklisteLöschen DrucklisteDelete { get; set; } = DrucklisteLöschen.Schnell;
            /// <summary>
            /// Gibt den Pfad zur Standard Word-Vorlagendatei an.
            /// </summary>
            /// <value>Der Dateipfad einschließlich Dateiname und Endung.</value>
            [ML.ml_Category(479, "Dokumente"), DisplayName("Standard Word-Vorlagendatei"), System.ComponentModel.Description("Wenn in einer Rtf-Datei eine Formatvorlagendatei (Dot-Datei) definiert ist, wird während des Ausführens des Schriftverkehrs überprüft, ob diese Datei existiert.\r\nWenn diese nicht mehr existiert wird die hier definierte Formatvorlagendatei in die RTF-Datei eingefügt.\r\n\r\nBeispiel: Demo\\Vorlagen\\Word8\\GEObuero2010.dot"), PropertyOrder(3)]
            [Editor(typeof(FileNameEditor), typeof(UITypeEditor))]
            [DefaultValue(null)]
            public string GEObüroDotPath { get; set; } = null;

            /// <summary>
            /// Gibt an, ob nur Dokumente importiert werden, bei welchen ein Code gefunden wurde.
            /// </summary>
            [ML.ml_Category(479, "Dokumente"), DisplayName("Nur Dokumente mit Code importieren"), System.ComponentModel.Description("Gibt an, ob aus dem Auto-Import-Verzeichnis nur die Dokumente importiert werden, bei denen ein Code gefunden wurde."), DefaultValue(false)]
            [TypeConverter(typeof(JaNeinConverter))]
            [PropertyOrder(3)]
            public bool DokumentImportOnlyCodeFound { get; set; } = false;
            #endregion

            #region Schnittstellen

            /// <summary>
            /// Die Konfiguration des OGC konformen WMS (Web Map Server).
            /// </summary>
            /// <value>Die Einstellungen des Web Map Servers.</value>
            [ML.ml_Category(5070, "Anbindung technischer Daten"), ML.ml_DisplayName(5071, "Web Map Server"), ML.ml_Description(5072, "Konfigurieren Sie hier den OGC konformen WMS (Web Map Server)."), Browsable(false)]
            public WMSData WMSData
            {
                get
                {
                    // Created on first read, so the getter never returns null and WMSDataSet can
                    // rely on it.
                    if (wmsData == null)
                    {
                        wmsData = new WMSData();
                    }
                    return wmsData;
                }
                set
                {
                    wmsData = value;
                }
            }

            [ML.ml_Category(5070, "Anbindung technischer Daten"), ML.ml_DisplayName(5071, "Web Map Server Einstellungen"), ML.ml_Description(5072, "Konfigurieren Sie hier die OGC konformen WMS (Web Map Server)."), TypeConverter(typeof(MultipleOptionsConverter)), Editor(typeof(WMSSettingsEditor), typeof(UITypeEditor))]
            public WMSData[] WMSDataSet
            {
                get
                {
                    if (wmsDataSet == null)
                    {
                        // On first access the set is built from the single WMSData instance, which
                        // becomes the "Standard" entry; the same object is shared by WMSData and
                        // WMSDataSet, so edits through either are seen by both.
                        List<WMSData> lst = new List<WMSData>();
                        // The getter of WMSData runs here, so wmsData is already created when line
                        // 184 touches the field directly; reading the field before this line would
                        // throw on first access.
                        WMSData.Name = "Standard";
                        wmsData.IsStandard = true;
                        lst.Add(WMSData);
                        wmsDataSet = lst.ToArray();

                    }
                    // Once set, this array is returned as is; assigning null through the setter
                    // makes the next read rebuild it from WMSData and rename that entry to
                    // "Standard" again.
                    return wmsDataSet;
                }
                set
                {
                    wmsDataSet = value;
                }
            }

            /// <summary>
            /// Gibt die Flurstücksgeometrieabfrage-Url an, die mit den Flurstücksdaten aufgerufen wird.
            /// </summary>
            /// <value>Die Url zum Hyperlink.</value>
            [ML.ml_Category(5070, "Anbindung technischer Daten"), ML.ml_DisplayName(5073, "Flurstück-URL"), ML.ml_Description(5074, "Geben Sie hier die URL mit enstprechenden Platzhaltern an, um Flurstücksdaten an ihr GIS zu übergeben. \n$s = Gemarkungsschlüssel (ohne Länderkennung) \n$lk = Länderkennung (aus dem Gemarkungsschlüssel) \n$fl = Flur \n$fs = Flurstück\n$fsz = Flurstückszähler \n$fsn = Flurstücksnenner")]
            public string FlurstückURL
            {
                get
                {
                    // An empty URL is replaced by the example address with its placeholders and
                    // stored; the field must not be null here, since Length is read directly.
                    if (flurstURL.Length == 0)
                    {
                        flurstURL = "http://www.gis-system.example/MeinGisSystem.asp?Gemarkung=$s&Flur=$fl&Zaehler=$fsz&Nenner=$fsn";
                    }
                    return flurstURL;
                }
                set
                {
                    flurstURL = value;
                }
            }
            #endregion

            #region Allgemein

            /// <summary>
            /// Ist dieser Wert auf 'ja' festgelegt, so werden Adressen/Auftragsspalten verkürzt ausgegeben. Ist dieser Wert auf 'nein' festgelegt, werden Adressen/Auftragsspalten beim Erzeugen vom Html-Dokument so wie in der Tabelle angezeigt ausgegeben.
            /// </summary>
            [ML.ml_Category(674, "Allgemein"), DisplayName("Anzeigename in Dokumentausgabe verkürzt ausgeben"), System.ComponentModel.Description("Ja - Adressen/Auftragsspalten werden verkürzt ausgegeben\r\nNein - Adressen/Auftragsspalten werden beim Erzeugen des Html-Dokuments so ausgegeben wie in der Tabelle angezeigt"), DefaultValue(true), TypeConverter(typeof(JaNeinConverter))]
            public bool ExportHtmlWithDisplayName
            {
                get
                {
                    // This value lives in a static of ReportWriter rather than in this object, so
                    // a change applies at once to every report writer in the process.
                    return VELVORA.GEObüro.Reports.ReportWriter.ReplaceDisplayMemberWithPrintColumn;
                }
                set
                {
                    VELVORA.GEObüro.Reports.ReportWriter.ReplaceDisplayMemberWithPrintColumn = value;
                }
            }

            /// <summary>
            /// Gibt an, ob beim Mausklick in die Suche der Filter gelöscht wird
            /// </summary>
            /// <value><c>true</c> falls der Wert wahr ist, ansonsten <c>false</c>.</value>
            [ML.ml_Category(674, "Allgemein"), System.ComponentModel.Description("Bei JA wird der Navigatorfilter gelöscht, wenn dieser mit der Maus geöffnet wird.")]
            [DisplayName("Navigatorfilter löschen bei Mausklick")]
            [TypeConverter(typeof(JaNeinConverter))]
            [DefaultValue(true)]
            public bool NavigatorFilterClearOnClick
            {
                get
                {
                    // Stored in a static of EditorWrapperControl, so the setting affects all
                    // editors at once.
                    return VELVORA.Core.Forms.Editors.EditorWrapperControl.NavigatorFilterClearOnClick;
                }
                set
                {
                    VELVORA.Core.Forms.Editors.EditorWrapperControl.NavigatorFilterClearOnClick = value;
                }
            }

            /// <summary>
            /// Definiert das Neuladen der Liste beim Öffnen.
            /// </summary>
            [DisplayName("Comboboxdaten aktualisieren")]
            [ML.ml_Category(674, "Allgemein")]
            [Description("Die Daten der Combobox werden beim Öffnen komplett geladen, damit man in diesen dann suchen/filtern kann.\r\nNachdem Laden werden die Daten der Combobox nur unter bestimmten Bedingungen neu geladen. Bei einer Auftrags-Combobox z.B. wenn sich der Auftragsfilter ändert.\r\nEin manuelles Neuladen der Daten kann auch mittels der Taste F5 ausgelöst werden.\r\n\r\nMit dieser Einstellung kann man ein zusätzliches automatisches Neuladen erzwingen:\r\n\r\n'Bei lokalen Änderungen' - (Beste Performance) Wenn in dem derzeit ausgeführtem GEObüro Änderungen an den angezeigten Daten durchgeführt werden (z.B. Auftrag neu,speichern,löschen) werden die Daten der entsprechenden Combobox beim nächsten Aufklappen neu geladen.\r\n\r\n'Bei lokalen Änderungen und neuen Einträgen in der Datenbank' - Zusätzlich zu 'Bei lokalen Änderungen' werden die Daten neu geladen wenn ein anderes GEObüro einen Eintrag angelegt hat (z.B. Auftrag neu).\r\n\r\n'Immer' - Beim Aufklappen der Combobox werden die Daten immer neu geladen. ACHTUNG: Dies kann während der Nutzung zu längeren Wartezeiten führen!\r\n")]
            [DefaultValue(VELVORA.Core.Data.DataLoadTimestamp.ForceReload.WhenLocalChange)]
            public DataLoadTimestamp.ForceReload ReloadLookUpEditsWhileOpening { get { return DataLoadTimestamp.UserForceReloadByConfig; } set { DataLoadTimestamp.UserForceReloadByConfig = value; } }

            /// <summary>
            /// Ist dieser Wert auf 'Ja' gesetzt, so werden Return-Tastendrücke in Tabulator-Tastendrücke bei der Eingabe umgewandelt.
            /// </summary>
            [ML.ml_Category(674, "Allgemein"), DisplayName("Return=Tab"), TypeConverter(typeof(JaNeinConverter)), DefaultValue(true), ML.ml_Description(5075, "Wenn dieser Schalter aktiv ist werden Return-Tastendrücke in Tabulator-Tastendrücke bei der Eingabe umgewandelt.")]
            public bool ReturnTabTranslation { get; set; } = true;

            /// <summary>
            /// Gibt an, ob der Ingenieur-Modus aktiviert ist. Dieser blendet bestimmte nicht Ingenieurfunktionen aus.
            /// </summary>
            /// <value><c>true</c> falls der Schalter aktiv ist, ansonsten <c>false</c>.</value>
            [ML.ml_Category(674, "Allgemein"), ML.ml_Description(5076, "Der Ingenieur-Modus blendet bestimmte nicht Ingenieurfunktionen aus."), ML.ml_DisplayName(5077, "Ingenieur-Modus"), TypeConverter(typeof(JaNeinConverter)), DefaultValue(false)]
            public bool IngModus { get; set; } = false;

            /// <summary>
            /// Ist dieser Schalter aktiv, so wird eine Suchabfrage, deren Name mit dem Namen der Abteilung oder dem Kurznamen der Mitarbeitergruppe des angemeldeten Mitarbeiters beginnt, automatisch geöffnet, wenn Daten vorhanden sind.
            /// </summary>
            /// <value><c>true</c> falls der Schalter aktiv ist, ansonsten <c>false</c>.</value>
            [ML.ml_Category(674, "Allgemein"), System.ComponentModel.Description("Beginnt der Name einer Suchabfrage mit dem Namen der Abteilung oder dem Kurznamen der Mitarbeitergruppe des angemeldeten Mitarbeiters, so wird diese automatisch geöffnet, wenn Daten vorhanden sind."), DisplayName("Automatisches Öffnen von Erinnerungen"), TypeConverter(typeof(JaNeinConverter)), DefaultValue(false)]
            public bool IsAutoOpenPrefixErinnerungenActive { get; set; } = false;

            /// <summary>
            /// Ist dieser Schalter aktiv, so wird in vielen Text-Feldern die Rechtschreibprüfung aktiviert.
            /// </summary>
            /// <value><c>true</c> falls der Schalter aktiv ist, ansonsten <c>false</c>.</value>
            [ML.ml_Category(674, "Allgemein"), System.ComponentModel.Description("Wenn dieser Schalter aktiv ist wird in vielen Text-Feldern die Rechtschreibprüfung aktiviert und kann mit heruntergeladenen und selbst erstellten Wörterbüchern benutzt werden. Eine Anleitung zum Einbinden von Wörterbüchern finden Sie in der Hilfe unter dem Stichwort \"Rechtschreibprüfung\"."), DisplayName("Rechtschreibungprüfung aktiv"), TypeConverter(typeof(JaNeinConverter)), DefaultValue(false)]
            public bool RechtschreibprüfungAktiv { get; set; } = false;

            /// <summary>
            /// Die System-Benutzergruppe, in welcher ein Benutzer sein muss, damit das Programm gestartet werden kann.
            /// </summary>
            /// <value>Der Name, so wie Sie in Active-Directory erscheint.</value>
            [ML.ml_Category(674, "Allgemein"), XmlIgnore, System.ComponentModel.Description("Wenn hier eine System-Benutzergruppe festgelegt ist wird diese geprüft. Befindet sich der Systemnutzer nicht in dieser Gruppe wird der Programmstart verhindert."), DisplayName("Vorausgesetzte AD-Gruppe für Programmstart")]
            public string LoginAdGruppe
            {
                get
                {
                    // Read and written directly as a stored parameter instead of being part of
                    // this object; XmlIgnore keeps it out of the serialized settings so it is not
                    // saved twice.
                    return Parameter.ReadStringParameter(AdGroupChecker.SettingsName, false);
                }
                set
                {
                    Parameter.WriteStringParameter(AdGroupChecker.SettingsName, value);
                }
            }

            /// <summary>
            /// Ist dieser Wert auf 'Ja' gesetzt, so wird keine Passwortabfrage durchgeführt, wenn der Benutzername mit dem Windows-Benutzer übereinstimmt.
            /// </summary>
            [ML.ml_Category(674, "Allgemein"), ML.ml_DisplayName(5079, "automatische Anmeldung"), DefaultValue(false), ML.ml_Description(5078, "wenn aktiv, wird keine Passwortabfrage durchgeführt, wenn der Benutzername mit dem Windows-Benutzer übereinstimmt."), TypeConverter(typeof(JaNeinConverter))]
            public bool AutoLogin { get; set; } = false;

            /// <summary>
            /// Ist dieser Wert auf 'Ja' gesetzt, so muss ein Doppelklick auf einem Nur-Lesen-Feld ausgeführt werden, damit sich das entsprechende Formular öffnet.
            /// </summary>
            [ML.ml_Category(674, "Allgemein"), ML.ml_DisplayName(5081, "Doppelklick öffnet Nur-Lesen-Felder"), DefaultValue(false), ML.ml_Description(5080, "Ist dieser Wert auf 'Ja' gesetzt, so muss ein Doppelklick auf ein Nur-Lesen Feld durchgeführt werden, damit sich das entsprechende Formular öffnet."), TypeConverter(typeof(JaNeinConverter))]
            public bool ÖffnenMitDoppelklick
            {
                get
                {
                    return this.öffnenMitDoppelklick;
                }
                set
                {
                    // The value is kept locally and also pushed to the static of ReadOnlyComboBox,
                    // so existing and new combo boxes follow the setting.
                    this.öffnenMitDoppelklick = value;
                    ReadOnlyComboBox.ÖffnenMitDoppelklick = value;
                }
            }

            /// <summary>
            /// Beschreibt den Standardschriftsatz der GEObüro-Tabellen.
            /// </summary>
            /// <value>Der Name des Schriftsatzes.</value>
            [ML.ml_Category(674, "Allgemein"), ML.ml_Description(5082, "Schriftart für die Tabellendarstellung"), ML.ml_DisplayName(5083, "Schriftart für Tabellen")]
            [Editor(typeof(StringFontEditor), typeof(UITypeEditor))]
            public string GridFont
            {
                get
                {
                    // Returns null while the main form does not exist yet.
                    return GEObüroMain.gbform?.GridFont;
                }
                set
                {
                    // Writes are ignored while loading and for null, so reading stored settings
                    // does not change the grid font and a missing value keeps the current one.
                    if (!loading && value != null)
                    {
                        GEObüroMain.gbform.GridFont = value;
                    }
                }
            }
            /// <summary>
            /// Standard-Schriftart für die Eingabe der Notizen in Adressen und Aufträgen
            /// 
            /// Diese Einstellung wirkt sich nur auf leere Notizfelder aus.
            /// </summary>
            /// <value>Der Schriftsatz.</value>
            [ML.ml_Category(674, "Allgemein")]
            [DisplayName("Schriftart für Notizfelder")]
            [System.ComponentModel.Description("Standard-Schriftart für die Eingabe der Notizen in Adressen und Aufträgen\r\n\r\nDiese Einstellung wirkt sich nur auf leere Notizfelder aus.")]
            [Editor(typeof(StringFontEditor), typeof(UITypeEditor))]
            [DefaultValue(null)]
            public string SchriftartNotizen { get; set; } = null;

            /// <summary>
            /// API-Schlüssel für die Koordinaten-Berechnung mit der Google Geocoding API (optional).
            /// </summary>
            /// <value>Der API-Schlüssel.</value>
            [ML.ml_Category(674, "Allgemein"), DisplayName("Google API-Schlüssel für Geocoding")]
            [System.ComponentModel.Description("API Schlüssel für die Verwendung der präzisen Koordinaten-Berechnung mit Google Maps API (https://console.cloud.google.com/). Es wird die Geocoding API verwendet. (optional)")]
            [DefaultValue(null)]
            public string GoogleGeocodingApiKey { get; set; } = null;

            #endregion

            #region Auftrag

            /// <summary>
            /// Ist dieser Wert auf 'Ja' gesetzt, dann wird bei einem Alkis-Import per GBU-Datei jeder Adresstyp mit einem Bemerkungstext 'GBU-Import am ...' markiert.
            /// </summary>
            /// <value><c>true</c> falls der Schalter aktiv ist, ansonsten <c>false</c>.</value>
            [ML.ml_Category(958, "Auftrag"), DisplayName("GBU-Import Adresstypen markieren"), System.ComponentModel.Description("Wenn JA erhält bei einem Alkis-Import per GBU-Datei jeder Adresstyp eine Bemerkung mit dem Datum und der Zeit des Imports."), TypeConverter(typeof(JaNeinConverter)), DefaultValue(false)]
            public bool BemerkungBeiGbuImport
            {
                get
                {
                    // Held in a static of GBAuftrag, so the GBU import sees the change
                    // immediately.
                    return GBAuftrag.MarkImportedData;
                }
                set
                {
                    GBAuftrag.MarkImportedData = value;
                }
            }

            /// <summary>
            /// Ist dieser Wert auf 'Ja' gesetzt, so wird die Auftragsübersicht mit weniger leere Spalten dargestellt. Sind Spalten leer, so werden sie ausgeblendet.
            /// </summary>
            /// <value><c>true</c> falls der Schalter aktiv ist, ansonsten <c>false</c>.</value>
            [ML.ml_Category(958, "Auftrag"), DisplayName("Auftragsübersicht kompakt"), System.ComponentModel.Description("Wenn JA werden leere Spalten ausgeblendet"), TypeConverter(typeof(JaNeinConverter)), DefaultValue(false)]
            public bool AuftragsübersichtOhneLeereSpalten { get; set; } = false;

            /// <summary>
            /// Enaio-Konfiguration. Hinterlegung, was beim Abschließen eines Antrags im Enaio WebClient geschehen soll.
            /// </summary>
            /// <value>Die Enaio Rest Konfiguration.</value>
            [ML.ml_Category(958, "Auftrag"), DisplayName("Bw-Portal enaio Konfiguration"), System.ComponentModel.Description("Konfiguration des Enaio Rest-Service."), TypeConverter(typeof(GenericExpandableObjectConverter<EnaioRestKonfiguration<Vorgangsart>>)), DefaultValue(null)]
            public EnaioRestKonfiguration<Vorgangsart> EnaioRestKonfiguration
            {
                get
                {
                    // Created on first read with both Vorgangsart values set to Empty, so callers
                    // need not check them for null.
                    if (enaioRestKonfiguration == null)
                    {
                        enaioRestKonfiguration = new EnaioRestKonfiguration<Vorgangsart>()
                        {
                            AntragAbgebrochenVorgangsart = Vorgangsart.Empty,
                            AntragFertigVorgangsart = Vorgangsart.Empty
                        };
                    }
                    return enaioRestKonfiguration;
                }
                set
                {
                    enaioRestKonfiguration = value;
                }
            }

            /// <summary>
            /// Ist dieser Wert auf 'Ja' gesetzt, so werden alle Adressen in der AdressenCombobox bei Vorgangspezifischen Aktionen dargestellt. Bei Nein werden nur die dem Auftrag zugeordneten Adressen angezeigt.
            /// </summary>
            /// <value><c>true</c> falls der Schalter aktiv ist, ansonsten <c>false</c>.</value>
            [ML.ml_Category(958, "Auftrag"), ML.ml_DisplayName(5085, "Alle Adressen für Vorgänge zulassen"), ML.ml_Description(5084, "Ist dieser Wert auf 'Ja' gesetzt, so werden alle Adressen in der AdressenCombobox bei Vorgangspezifischen Aktionen dargestellt. Bei Nein werden nur die dem Auftrag zugeordneten Adressen angezeigt."), TypeConverter(typeof(JaNeinConverter)), DefaultValue(false)]
            public bool AlleAdressenFürVorgänge { get; set; } = false;


            /// <summary>
            /// Gibt an, ob Aufträge über einen Assistenten erzeugt werden sollen.
            /// </summary>
            /// <value><c>true</c> falls der Schalter aktiv ist, ansonsten <c>false</c>.</value>
            [ML.ml_Category(958, "Auftrag"), ML.ml_Description(5086, "legt fest, ob ein neuer Auftrag mittels Assistent angelegt wird."), ML.ml_DisplayName(5087, "Auftragsassistent aktiv"), TypeConverter(typeof(JaNeinConverter)), System.ComponentModel.DefaultValue(true)]
            public bool AuftragsAssistentAktiv { get; set; } = true;

            /// <summary>
            /// Das Anzeigeformat für Anzeige in der Auftrag-Kombobox
            /// </summary>
            [ML.ml_Category(958, "Auftrag"), ML.ml_DisplayName(5089, "Auftrag-Anzeigeformat"), ML.ml_Description(5088, "Beschreibung des Anzeigeformats für Aufträge.\r\n%n=Abschnittsname\r\n%o=Objekt\r\n%l=Lagebezeichnung\r\n%b=Betreff\r\n%v=Kurzname des verantwortlichen Mitarbeiters\r\n%V=Name des verantwortlichen Mitarbeiters\r\n%g=Name der ersten Gemarkung")]
            public string AuftragAnzeigeformat { get { if (auftragAnzeigeformat.Length == 0) { auftragAnzeigeformat = ml.ml_string(5090, "%n"); } return auftragAnzeigeformat; } set { auftragAnzeigeformat = value; } }
            #endregion

            #region Dokumente
            /// <summary>
            /// Ist dieser Wert auf 'Datenbank' gesetzt, so werden alle Dokumente, die für die Dokumentablage vorgesehen sind, in die Datenbank geschrieben.
            /// Ist dieser Wert auf 'Datei' gesetzt, so werden diese Dokumente in dem entprechenden Datei-Ablageverzeichnis abgelegt.
            /// Ist der Wert auf 'D3 DMS' gesetzt wird ein D3 Server für die Dokumentenablage  verwendet. Hierfür müssen die entsprechenden Werte in 
            /// den  'D3-Konfigurationen' hinterlegt werden.
            /// 
            /// 'GoBD intern' bedeutet, dass Dokumente von GEObüro GoBD-konform behandelt werden. Ein Überwachungsfenster erscheint, wenn ein Dokument geändert wird.
            /// 'GoBD extern' bedeutet, dass die Dokumente (Dateien) von einem externen Programm auf GoBD Konformität überwacht werden müssen. In GEÜbüro erscheint somit kein Überwachungsfenster mehr, wenn eine Datei geändert wird.
            /// </summary>
            /// <value>Das Ziel für die Ablage von Dokumenten.</value>
            [ML.ml_Category(479, "Dokumente"), ML.ml_DisplayName(1676, "Dokumentablage"), ML.ml_Description(5091, "Ist dieser Wert auf 'Datenbank' gesetzt, so werden alle Dokumente, die für die Dokumentablage vorgesehen sind, in die Datenbank geschrieben.\r\nIst dieser Wert auf 'Datei' gesetzt, so werden diese Dokumente in dem entprechenden Datei-Ablageverzeichnis abgelegt.\r\nIst der Wert auf 'D3 DMS' gesetzt wird ein D3 Server für die Dokumentenablage verwendet. Hierfür müssen die entsprechenden Werte in den 'D3-Konfigurationen' hinterlegt werden.\r\n\r\n'GoBD intern' bedeutet, dass Dokumente von GEObüro GoBD-konform behandelt werden. Ein Überwachungsfenster erscheint, wenn ein Dokument geändert wird.\r\n'GoBD extern' bedeutet, dass die Dokumente (Dateien) von einem externen Programm auf GoBD Konformität überwacht werden müssen. In GEÜbüro erscheint somit kein Überwachungsfenster mehr, wenn eine Datei geändert wird."), DefaultValue(AblageMedium.Datenbank)]
            public AblageMedium DokumentAblageZiel
            {
                get
                {
                    // The first value read or written outside of loading is kept as the previous
                    // storage target, so later code can compare it with the current one; values
                    // set while loading are not kept.
                    if (!dokumentAblageZielAlt.HasValue && !loading)
                    {
                        dokumentAblageZielAlt = this.dokumentAblageZiel;
                    }
                    return dokumentAblageZiel;
                }
                set
                {
                    // The old target is captured before any change, including a change that is
                    // refused below, so it always holds the value from before the first edit.
                    if (!dokumentAblageZielAlt.HasValue && !loading)
                    {
                        dokumentAblageZielAlt = this.dokumentAblageZiel;
                    }
                    // Choosing the D3 target without the licence module warns and returns before
                    // assigning, so the previous target stays in place; while loading the value is
                    // taken without this check.
                    if (!loading && value == AblageMedium.D3 && !GEObüroMain.LizenzManager.Module.BSCODIA)
                    {
                        new UserCommunicator(GEObüroMain.gbform).Warning("Dokumentablage", "Die Lizenz zum Zugriff auf die Codia/D3 Dokumentablage ist nicht vorhanden. Bitte kontaktieren Sie den GEObüro Support oder ändern Sie die Einstellung der Dokumentenablage.");
                        return;
                    }

                    dokumentAblageZiel = value;
                }
            }

            /// <summary>
            /// Gibt an, wie viele Elemente die History enthaltet soll.
            /// </summary>
            /// <value>Die Anzahl der zu historisierenden Elemente.</value>
            [ML.ml_Category(674, "Allgemein"), ML.ml_DisplayName(5093, "Anzahl History-Einträge"), ML.ml_Description(5092, "Tragen Sie hier die Anzahl der anzuzeigenden History-Einträge ein.")]
            public int HistoryItemCount { get { return GEObüroMain.History.HistorySize; } set { GEObüroMain.History.HistorySize = value; } }

            /// <summary>
            /// Die Konfiguration zum codia D3-Server.
            /// </summary>
            /// <value>Die Verbindungsparameter des codia D3-Servers.</value>
            [ML.ml_Category(479, "Dokumente"), ML.ml_Description(4567, "Konfiguration Verbindung zum codia D3 WebService"), ML.ml_DisplayName(5094, "D3-Konfiguration"), TypeConverter(typeof(GenericExpandableObjectConverter<D3Konfiguration>))]
            public D3Konfiguration D3Konfiguration
            {
                get
                {
                    // Created on first read, so the getter never returns null.
                    if (d3Konfiguration == null)
                    {
                        d3Konfiguration = new D3Konfiguration();
                    }
                    return d3Konfiguration;
                }
                set
                {
                    d3Konfiguration = value;
                }
            }

            /// <summary>
            /// Verzeichnisse, in denen die ZIP-Dateien abgelegt sind. Es besteht die Möglichkeit, mehrere Verzeichnisse über ';' getrennt anzugeben.
            /// </summary>
            /// <value>Der Verzeichnispfad.</value>
            [ML.ml_Category(479, "Dokumente")]
            [Editor(typeof(VerzeichnisEditor), typeof(UITypeEditor))]
            [DisplayName("ZIP-Ablage Verzeichnis")]
            [ML.ml_Description(5096, "Verzeichnisse, in denen die ZIP-Dateien abgelegt sind. Es besteht die Möglichkeit, mehrere Verzeichnisse über ';' getrennt anzugeben.")]
            [XmlIgnore]
            public string DokumentAblage { get { return this.Ablage; } set { this.Ablage = value; } }

            /// <summary>
            /// Verzeichnisse, in denen die Dateien abgelegt werden.
            /// </summary>
            /// <value>Der Verzeichnispfad.</value>
            [ML.ml_Category(479, "Dokumente"), Editor(typeof(VerzeichnisEditor), typeof(UITypeEditor)), ML.ml_DisplayName(5095, "Datei-Ablage Verzeichnis"), ML.ml_Description(5096, "Verzeichnisse, in denen die Dateien abgelegt werden. "), XmlIgnore]
            public string DokumentDateiAblage { get { return this.DateiDirektPfad; } set { this.DateiDirektPfad = value; } }
            #endregion
        }
    }
}
