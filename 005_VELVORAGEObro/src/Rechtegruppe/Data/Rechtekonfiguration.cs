/*
 * Holds the settings of one rights group as a serializable object whose properties are shown and
 * edited in a property grid. The grid groups them by Category and labels them with fixed or
 * numbered localized display names and descriptions. Several settings appear in the grid as a
 * positive flag but are stored as a negated hidden property, so the XML serializer writes only the
 * hidden one. Some enum settings keep a nullable backing field so that an unset value falls back
 * to a fixed default. Each instance also carries its own array of dialog access rights built by
 * ZugriffsrechteFactory, which EnableAuskunft passes back to the factory.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

using VELVORA.GEObüro.ML;
using VELVORA.Core.ComponentModel;
using static VELVORA.GEObüro.Parameter.GEObüroEinstellungen;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Rechtegruppe.Enums;
using VELVORA.GEObüro.Auftragsboard.Dal;

namespace VELVORA.GEObüro.Rechtegruppe.Data
{
    /// <summary>
    /// The DefaultValue attributes below only tell the grid and serializer what counts as the
    /// default. The real starting values come from property initializers or backing-field
    /// fallbacks.
    /// </summary>
    [Serializable]
    [TypeConverter(typeof(ExtendedPropertyConverter))]
    public class Rechtekonfiguration : Parameter.Konfiguration, IRechtekonfiguration
    {
        /// <summary>
        /// Starts as an empty array rather than null, and the property getter restores this after a
        /// null assignment, so readers never see null.
        /// </summary>
        private SuchObjekt[] _ausgeschlossene_Suchobjekte = new SuchObjekt[0];


        #region Auftrag

        /// <summary>
        /// Grid-facing inverse of AuftragsNr_nicht_ändern. XmlIgnore keeps it out of XML, so the
        /// setting survives serialization only through the hidden negated flag. Setting this to
        /// false stores AuftragsNr_nicht_ändern = true, and its DefaultValue(true) matches the
        /// hidden flag's natural false.
        /// </summary>
        [Category("Auftrag")]
        [ml_DisplayName(4780, "Auftragsnummer nachträglich änderbar")]
        [ml_Description(4779, "erlaubt das nachträgliche Ändern der Auftragsnummer.")]
        [XmlIgnore]
        [TypeConverter(typeof(JaNeinConverter))]
        [DefaultValue(true)]
        public bool Auftragsnummer_nachträglich_änderbar
        {
            get { return !AuftragsNr_nicht_ändern; }
            set { AuftragsNr_nicht_ändern = !value; }
        }
        /// <summary>
        /// Stored form of the setting, hidden from the grid and edited only through the inverse
        /// property above.
        /// </summary>
        [Browsable(false)]
        public bool AuftragsNr_nicht_ändern { get; set; }

        [Category("Auftrag")]
        [ml_DisplayName(4786, "Auftragsrecht")]
        [ml_Description(4785, "definiert, auf welche Aufträge zugegriffen werden darf.")]
        [DefaultValue(Auftrags_Rechte.nur_eigene_Firma)]
        public Auftrags_Rechte AuftragsRechte
        {
            // When the field was never set, the getter reports nur_eigene_Firma, matching the
            // DefaultValue attribute. The setter always stores a value, so an explicit choice is
            // kept even when it equals that default.
            get { return _auftragsRechte ?? Auftrags_Rechte.nur_eigene_Firma; }
            set { _auftragsRechte = value; }
        }
        /// <summary>
        /// Nullable so that "never set" can be told apart from a chosen value; the Nur_eigene_Firma
        /// setter also writes this field.
        /// </summary>
        Auftrags_Rechte? _auftragsRechte;

        [Category("Auftragsübersicht")]
        [DisplayName("Filter nach Vorgangsbearbeiter")]
        [Description("Hier kann definiert werden, welche Vorgänge in der Auftragsübersicht angezeigt werden.\r\n" +
                         "Dabei wird über den Bearbeiter (Benutzer) des Vorgangs gefiltert:\r\n\r\n" +
                         "'deaktiviert' = keine Filterung " +
                         "\r\n'entsprechend Firmenfilter' = Vorgänge werden nach deren Bearbeitern entsprechend der Firmenauswahl gefiltert" +
                         "\r\n'nur eigene Firma' = die Bearbeiter der anzuzeigenden Vorgänge müssen in der selben Firma sein, wie der angemeldete Benutzer" +
                         "\r\n'nur eigene Abteilung' = die Bearbeiter der anzuzeigenden Vorgänge müssen in der selben Abteilung sein, wie der angemeldete Benutzer" +
                         "\r\n'nur eigene Vorgänge' = nur Vorgänge anzeigen deren Bearbeiter der angemeldete Benutzer ist")]
        [DefaultValue(Vorgangs_Rechte.deaktiviert)]
        public Vorgangs_Rechte VorgangsRechteFürAuftragsübersicht
        {
            // GetValueOrDefault yields the enum's zero-valued member when the field was never
            // assigned.
            get { return vorgangsRechteFürAuftragsübersicht.GetValueOrDefault(); }
            set { vorgangsRechteFürAuftragsübersicht=value; }
        }
        Vorgangs_Rechte? vorgangsRechteFürAuftragsübersicht;

        [Category("Auftragsübersicht")]
        [DisplayName("Auftragsfilter ignorieren")]
        [TypeConverter(typeof(JaNeinConverter))]
        [DefaultValue(false)]
        public bool AuftragsrechteFürAuftragsübersichtDeaktiviert { get; set; }

        #endregion
        #region Mitarbeiterstunden

        [Category("Auftrag")]
        [ml_DisplayName(4782, "Mitarbeiterstunden ausgeblendet")]
        [ml_Description(4781, "verhindert das Anzeigen von Stunden.")]
        [TypeConverter(typeof(JaNeinConverter))]
        [DefaultValue(false)]
        public bool Keine_Mitarbeiterstunden { get; set; }

        #endregion
        #region Geldbeträge

        [Category("Rechnung")]
        [ml_DisplayName(4768, "Geldbeträge ausblenden")]
        [ml_Description(4767, "blendet Geldbeträge in den Dialogen \"Auftrag\", \"Adresse\", \"Suche\" und \"Aktenbegleitblatt\" aus.\r\nHinweis: Für andere Dialoge, in denen Rechnungsbeträge angezeigt werden, empfehlen wir das Dialogrecht \"Aufrufen\" zu entziehen.")]
        [TypeConverter(typeof(JaNeinConverter))]
        [DefaultValue(false)]
        public bool Keine_Geldbeträge { get; set; }
        #endregion

        #region Rechungen

        [Category("Rechnung")]
        [DisplayName("Abschlagskonto im Artikelstamm bearbeitbar")]
        [Description("erlaubt die Bearbeitung der Spalte 'Abschlagskonto' im Artikelstamm.")]
        [TypeConverter(typeof(JaNeinConverter))]
        [DefaultValue(false)]
        public bool CanEditAbschlagskonto { get; set; }

        /// <summary>
        /// DefaultValue(true) only marks the default for the grid and serializer, while the
        /// initializer supplies the actual true for new instances. Geschützte_Tätigkeiten,
        /// Eigene_Tagebücher and OwnedBookmarksOnly follow the same pairing.
        /// </summary>
        [Category("Rechnung")]
        [ml_DisplayName(4793, "Buchungsart und Konto im Artikelstamm barbeitbar")]
        [ml_Description(4792, "erlaubt die Bearbeitung der Spalten \"Buchungsart\" und \"Konto\" im Artikelstamm.")]
        [DefaultValue(true)]
        [TypeConverter(typeof(JaNeinConverter))]
        public bool CanEditBuchungsartUndKonto { get; set; } = true;

        [Category("Rechnung")]
        [ml_DisplayName(4776, "Rechnungen schreiben gesperrt")]
        [ml_Description(4775, "sperrt das Erzeugen und Speichern von Rechnungen.")]
        [TypeConverter(typeof(JaNeinConverter))]
        [DefaultValue(false)]
        public bool Keine_Rechnungen { get; set; }

        [Category("Rechnung")]
        [DisplayName("gesperrte Ansätze bearbeitbar")]
        [Description("erlaubt das Entsperren, Bearbeiten, Speichern und Löschen von gesperrten Ansätzen.")]
        [TypeConverter(typeof(JaNeinConverter))]
        [DefaultValue(false)]
        public bool AllowToChangeGesperrteAnsätze { get; set; }

        #endregion
        #region Mitarbeiteradressen unzugänglich

        [Category("Adresse")]
        [ml_DisplayName(4784, "Mitarbeiteradressen ausgeblendet")]
        [ml_Description(4783, "verhindert das Anzeigen und Aufrufen von Mitarbeiteradressen.")]
        [TypeConverter(typeof(JaNeinConverter))]
        [DefaultValue(false)]
        public bool Mitarbeiteradressen_sperren { get; set; }

        #endregion
        #region Archiv unzugänglich

        /// <summary>
        /// A true value blocks changing the archive status; unlike the Tagegeld setting, this flag
        /// is not inverted.
        /// </summary>
        [Category("Allgemein")]
        [ml_DisplayName(4774, "Archivstatus gesperrt")]
        [ml_Description(4773, "verhindert die Änderung des Archivstatus.")]
        [TypeConverter(typeof(JaNeinConverter))]
        [DefaultValue(false)]
        public bool Archivstatus { get; set; }

        #endregion
        #region Dialoge und Aufgaben

        [Category("Allgemein")]
        [DisplayName("Dialoge personalisierbar")]
        [Description("erlaubt die benutzerspezifische Anordnung der Eingabefelder.")]
        [TypeConverter(typeof(JaNeinConverter))]
        [DefaultValue(false)]
        public bool AllowCustomizationLayout { get; set; }

        [Category("Aufgabenübersicht")]
        [DisplayName("nur eigene Aufgaben")]
        [Description("erlaubt nur die Ansicht der eigenen Aufgaben. \r\nEin Filtern nach anderen Benutzern ist nicht möglich.")]
        [TypeConverter(typeof(JaNeinConverter))]
        [DefaultValue(false)]
        public bool NurEigeneAufgaben { get; set; }

        #endregion
        #region Tagebuch

        [Category("Tagebuch")]
        [ml_DisplayName(4772, "geschützte Tätigkeitsarten auswählbar")]
        [ml_Description(4771, "erlaubt die Nutzung geschützter Tätigkeitsarten.")]
        [TypeConverter(typeof(JaNeinConverter))]
        [DefaultValue(true)]
        public bool Geschützte_Tätigkeiten { get; set; } = true;

        /// <summary>
        /// Uses the same inverse pattern as the Auftragsnummer setting: the grid edits this
        /// positive flag, while only Kein_Tagegeld is serialized. True here means Kein_Tagegeld is
        /// false.
        /// </summary>
        [Category("Tagebuch")]
        [ml_DisplayName(4778, "Tagegeld nachträglich änderbar")]
        [ml_Description(4777, "erlaubt das nachträgliche Ändern des Tagegeldes.")]
        [TypeConverter(typeof(JaNeinConverter))]
        [DefaultValue(true)]
        [XmlIgnore]
        public bool Tagegeld_nachträglich_änderbar
        {
            get { return !Kein_Tagegeld; }
            set { Kein_Tagegeld = !value; }
        }
        [Browsable(false)]
        public bool Kein_Tagegeld { get; set; }

        [Category("Tagebuch")]
        [ml_DisplayName(4788, "Aufträge von Fremdfirmen auswählbar")]
        [ml_Description(4787, "erlaubt die Tagebucheingabe für Aufträge, die nicht zur Firma des Mitarbeiters gehören.")]
        [TypeConverter(typeof(JaNeinConverter))]
        [DefaultValue(false)]
        public bool Tagebuch_auch_Fremdfirma { get; set; }

        [Category("Tagebuch")]
        [ml_DisplayName(4770, "nur eigene Tagebücher")]
        [ml_Description(4769, "lässt nur die Anzeige und Bearbeitung der eigenen Tagebücher zu.")]
        [TypeConverter(typeof(JaNeinConverter))]
        [DefaultValue(true)]
        public bool Eigene_Tagebücher { get; set; } = true;
        #endregion

        
        #region personenbezogene Dokumente überwachen
        [Category("Dokumente")]
        [DisplayName("Dokumenthistorie aufrufbar")]
        [DefaultValue(DokumentHistorieRechte.Ja)]
        public DokumentHistorieRechte ShowDocumentHistory { get; set; }

        [Category("Dokumente")]
        [DisplayName("Zugriff auf alle überwachten Dokumente erlaubt")]
        [Description("erlaubt die Anzeige und den Zugriff auf alle überwachten Dokumente aller Benutzer.\r\n\r\nWICHTIG: Die Einstellung \"Ja\" gewährt das Recht, die laufende Bearbeitung von Dokumenten durch andere Benutzer zu beenden: alle neuen Änderungen am Dokument werden dann verworfen.")]
        [TypeConverter(typeof(JaNeinConverter))]
        [DefaultValue(false)]
        public bool ShowAllDokumenteImMonitor { get; set; }


        #region Druckaufträge
        [Category("Dokumente")]
        [DisplayName("Druckergebnisse anzeigbar")]
        [Description("blendet die Option \"Druckergebnisse anzeigen\" über der Vorgangsliste ein.")]
        [TypeConverter(typeof(JaNeinConverter))]
        [DefaultValue(false)]
        public bool XDRUVorgängeAnzeigen { get; set; }

        [Category("Dokumente")]
        [DisplayName("nur eigene Druckaufträge")]
        [Description("erlaubt nur die Anzeige und den Zugriff auf Druckaufträge, die man selbst erstellt hat.")]
        [TypeConverter(typeof(JaNeinConverter))]
        [DefaultValue(false)]
        public bool OwnedPrintjobsOnly { get; set; }
        #endregion
        #endregion

        #region Terminkalender
        /// <summary>
        /// A plain bool whose two states are presented through OutlookKalenderAbgleichConverter
        /// instead of JaNeinConverter; false is the default.
        /// </summary>
        [Category("Terminkalender")]
        [DisplayName("Outlook-Terminabgleich zulassen für")]
        [Description("gibt an, welche Kalender durch die Outlook-Synchronisation abgeglichen werden.")]
        [TypeConverter(typeof(OutlookKalenderAbgleichConverter))]
        [DefaultValue(false)]
        public bool CanSyncOwnedKalenderOnly { get; set; }


        [Category("Terminkalender")]
        [DisplayName("Terminrecht")]
        [ml_Description(4790, "gibt an, welche Termine angelegt, bearbeitet oder gelöscht werden dürfen:\r\n\r\n" +
                         "'Besitzer' = nur selbst erstellte Termine können bearbeitet werden" +
                         "\r\n'Global' = alle Termine können bearbeitet werden" +
                         "\r\n'Terminmitglied' = Termine, in denen man als Ressource hinterlegt ist, können bearbeitet werden")]
        [DefaultValue(TerminzugriffsRecht.Besitzer)]
        public TerminzugriffsRecht Terminzugriff { get; set; }
        #endregion

        #region Suche und Schnellzugriff
        /// <summary>
        /// Write-only mapping onto the Auftragsrecht: true stores the Auftrags_Rechte member with
        /// number 1 and false the one with number 0, both into _auftragsRechte, while null changes
        /// nothing. The getter always returns null and the property is hidden, so it never shows a
        /// value. Because it shares the backing field with AuftragsRechte, whichever setter runs
        /// last wins.
        /// </summary>
        [Browsable(false)]
        [TypeConverter(typeof(JaNeinConverter))]
        public bool? Nur_eigene_Firma
        {
            get { return null; }
            set { if (value.HasValue) _auftragsRechte = (Auftrags_Rechte)(value.Value ? 1 : 0); }
        }

        [Category("Allgemein")]
        [DisplayName("nur eigene Schnellzugriffe")]
        [Description("erlaubt nur die Ansicht und Bearbeitung der eigenen Schnellzugriffe.")]
        [TypeConverter(typeof(JaNeinConverter))]
        [DefaultValue(true)]
        public bool OwnedBookmarksOnly { get; set; } = true;

        /// <summary>
        /// The editor and converter let the grid pick search objects; the array lists those hidden
        /// from this rights group.
        /// </summary>
        [Category("Suche")]
        [ml_DisplayName(2439, "ausgeblendete Suchmöglichkeiten")]
        [ml_Description(4789, "gibt die Suchmöglichkeiten an, die der Rechtegruppe nicht angezeigt werden.\r\nHinweis: Das Ausblenden hat Vorrang vor der GEObüro-Einstellung \"Suchmöglichkeiten\".")]
        [TypeConverter(typeof(SuchObjektConverter))]
        [Editor(typeof(SuchObjektEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public SuchObjekt[] Ausgeschlossene_Suchobjekte
        {
            // Replaces a null with an empty array on read, for example after a null assignment, so
            // enumerating the value, as the report does, needs no null check.
            get { if (_ausgeschlossene_Suchobjekte == null) _ausgeschlossene_Suchobjekte = new SuchObjekt[0]; return _ausgeschlossene_Suchobjekte; }
            set { _ausgeschlossene_Suchobjekte = value; }
        }
        #endregion
		#region Schreibzugriffe nach Rechtegruppe


        /// <summary>
        /// A public field, not a property, so reflection over properties skips it. Every new
        /// instance gets its own array from the factory.
        /// </summary>
        public GBZugriffsrecht[] Zugriffsrechte = ZugriffsrechteFactory.CreateZugriffsrechte();
        /// <summary>
        /// Static, so a single value is shared by every Rechtekonfiguration instance rather than
        /// kept per rights group.
        /// </summary>
        public static int RechteID;

        /// <summary>
        /// Delegates to the factory with this instance's current Zugriffsrechte array, so it must
        /// run after that array is in place.
        /// </summary>
        public void EnableAuskunft()
        {
            ZugriffsrechteFactory.EnableAuskunft(this.Zugriffsrechte);
        }

		#endregion
    }
}
