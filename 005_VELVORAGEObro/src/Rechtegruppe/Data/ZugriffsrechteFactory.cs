/*
 * Builds a fixed, ordered catalogue of GBZugriffsrecht entries. Each entry is either a bare label
 * or a label with a seven-slot RechteObjekt array and a key string, and every present slot starts
 * at false. CreateRechteObjekte is the one place that turns seven per-action arguments into that
 * array: a bool becomes a new RechteObjekt, and anything else, in practice null, leaves an empty
 * slot. CreateZugriffsrechte uses it for the whole catalogue, and CreateZugriffsrechtAlleRechte
 * uses it for one entry with all seven slots true. EnableAuskunft runs later on an array the
 * caller passes in and switches on three rights of the entry named "Auskunft" in place.
 */
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Data;
using System.Collections.Generic;
using System.Linq;
namespace VELVORA.GEObüro.Rechtegruppe.Data
{
    /// <summary>
    /// The class holds no instance state, and all its members are static. It is a set of builders
    /// for GBZugriffsrecht values plus one helper that changes an existing catalogue. Callers can
    /// run the builders any number of times, and each CreateZugriffsrechte call gives back a fresh
    /// array of fresh objects. Changing one returned catalogue therefore never affects an earlier
    /// or later one.
    /// </summary>
    public class ZugriffsrechteFactory
    {
        /// <summary>
        /// This is the label for the all-rights entry and is read only by
        /// CreateZugriffsrechtAlleRechte. Because it is a literal and not passed through
        /// ML.ml.ml_string like most catalogue labels, code comparing against it gets the same text
        /// whatever ML.ml.ml_string returns for the other entries.
        /// </summary>
        private const string rechteObjektNameAlleRechte = "AlleRechte";

        /// <summary>
        /// Returns the full catalogue in list order. Entries built with one argument (for example
        /// "Allgemein", "Auftrag", "Adresse", "Planung", "Sonstiges") carry only a label and no
        /// RechteObjekt array. Each is followed by a run of related entries built with a label, the
        /// seven-slot array from CreateRechteObjekte and a key string such as "Auftrag_Vorgang". A
        /// few entries pass a fourth string as well, for example "Auftragsboard" with
        /// "Auftragsübersicht". To add an entry, place it inside the run it belongs to, because
        /// ToArray keeps this order exactly.
        /// </summary>
        internal static GBZugriffsrecht[] CreateZugriffsrechte()
        {
            // This is the single starting value for every present slot in the catalogue: each
            // non-null argument below is this variable. With false, every right in a fresh
            // catalogue starts disallowed. Setting it to true would allow every slot that exists
            // while leaving null slots absent. CreateZugriffsrechtAlleRechte does not read it.
            bool vorgabe = false;
            // Each CreateRechteObjekte call lists its arguments in the fixed order aufrufen, neu,
            // speichern, löschen, ansicht, drucken, verschmelzen, and null marks an action the
            // entry does not have. For example, "Auskunft" passes (vorgabe, null, null, null,
            // vorgabe, vorgabe, null) and so gets only aufrufen, ansicht and drucken slots. Every
            // call in this list passes vorgabe for aufrufen, so slot 0 is never empty here. Labels
            // and keys repeat on purpose: "Auftrag" and "Adresse" each appear once bare and once
            // as a full entry whose fourth argument is the same label.
            return (new List<GBZugriffsrecht>
            {
                new GBZugriffsrecht(ML.ml.ml_string(674, "Allgemein")),
                new GBZugriffsrecht(ML.ml.ml_string(1157, "Druckliste"), CreateRechteObjekte(vorgabe, null, vorgabe, vorgabe, vorgabe, vorgabe, null), "Druckliste"),
                new GBZugriffsrecht("Auskunft", CreateRechteObjekte(vorgabe, null, null, null, vorgabe, vorgabe, null), "Auskunft"),
                new GBZugriffsrecht(ML.ml.ml_string(1053, "Suche"), CreateRechteObjekte(vorgabe, vorgabe, vorgabe, vorgabe, vorgabe, vorgabe, null), "Suche"),
                new GBZugriffsrecht(ML.ml.ml_string(1158, "Import"), CreateRechteObjekte(vorgabe, null, null, null, null, null, null), "Import"),
                new GBZugriffsrecht("Export", CreateRechteObjekte(vorgabe, null, null, null, null, null, null), "Export"),
                new GBZugriffsrecht(ML.ml.ml_string(2630, "Benutzer abmelden"), CreateRechteObjekte(vorgabe, null, null, null, null, null, null), "Benutzer abmelden"),
                new GBZugriffsrecht(ML.ml.ml_string(958, "Auftrag")),
                new GBZugriffsrecht(ML.ml.ml_string(958, "Auftrag"), CreateRechteObjekte(vorgabe, vorgabe, vorgabe, vorgabe, vorgabe, vorgabe, vorgabe), "Auftrag", ML.ml.ml_string(958, "Auftrag")),
                new GBZugriffsrecht(ML.ml.ml_string(958, "Auftrag") + ": " + ML.ml.ml_string(596, "Vorgänge"), CreateRechteObjekte(vorgabe, null, vorgabe, vorgabe, vorgabe, vorgabe, null), "Auftrag_Vorgang"),
                new GBZugriffsrecht(ML.ml.ml_string(958, "Auftrag") + ": " + ML.ml.ml_string(660, "Controlling"), CreateRechteObjekte(vorgabe, null, vorgabe, vorgabe, vorgabe, vorgabe, null), "Auftrag_Controlling"),
                new GBZugriffsrecht(ML.ml.ml_string(958, "Auftrag") + ": " + ML.ml.ml_string(661, "GEOgraf"), CreateRechteObjekte(vorgabe, null, null, null, vorgabe, vorgabe, null), "Auftrag_GEOgraf"),
                new GBZugriffsrecht(ML.ml.ml_string(958, "Auftrag") + ": " + ML.ml.ml_string(598, "Flurstücke"), CreateRechteObjekte(vorgabe, null, vorgabe, vorgabe, vorgabe, vorgabe, null), "Auftrag_AuftragGemarkung"),
                new GBZugriffsrecht(ML.ml.ml_string(958, "Auftrag") + ": " + ML.ml.ml_string(437, "Adressen"), CreateRechteObjekte(vorgabe, null, vorgabe, vorgabe, vorgabe, vorgabe, null), "Auftrag_AuftragAdresse"),
                new GBZugriffsrecht(ML.ml.ml_string(958, "Auftrag") + ": " + ML.ml.ml_string(97, "Auftragslisten"), CreateRechteObjekte(vorgabe, null, vorgabe, vorgabe, vorgabe, vorgabe, null), "Auftrag_AuftragAuftragsliste"),
                new GBZugriffsrecht(ML.ml.ml_string(958, "Auftrag") + ": " + ML.ml.ml_string(153, "Stunden"), CreateRechteObjekte(vorgabe, null, vorgabe, vorgabe, vorgabe, vorgabe, null), "Auftrag_Tagezeile"),
                new GBZugriffsrecht(ML.ml.ml_string(958, "Auftrag") + ": " + ML.ml.ml_string(33, "Nebenkosten"), CreateRechteObjekte(vorgabe, null, vorgabe, vorgabe, vorgabe, vorgabe, null), "Auftrag_Nebenkosten"),
                new GBZugriffsrecht(ML.ml.ml_string(958, "Auftrag") + ": " + ML.ml.ml_string(613, "Bemerkungen"), CreateRechteObjekte(vorgabe, null, vorgabe, vorgabe, vorgabe, vorgabe, null), "Auftrag_Bemerkung"),
                new GBZugriffsrecht(ML.ml.ml_string(958, "Auftrag") + ": " + ML.ml.ml_string(663, "Schätzung"), CreateRechteObjekte(vorgabe, null, vorgabe, vorgabe, vorgabe, vorgabe, null), "Auftrag_Schätzung"),
                new GBZugriffsrecht(ML.ml.ml_string(958, "Auftrag") + ": " + ML.ml.ml_string(667, "Grafik"), CreateRechteObjekte(vorgabe, null, vorgabe, null, null, null, null), "Auftrag_Grafik"),
                new GBZugriffsrecht(ML.ml.ml_string(958, "Auftrag") + ": " + ML.ml.ml_string(668, "Aktenwanderung"), CreateRechteObjekte(vorgabe, null, vorgabe, vorgabe, vorgabe, vorgabe, null), "Auftrag_LagerortHistorie"),
                new GBZugriffsrecht(ML.ml.ml_string(958, "Auftrag") + ": " + ML.ml.ml_string(669, "Termine"), CreateRechteObjekte(vorgabe, null, null, null, vorgabe, vorgabe, null), "Auftrag_Termin"),
                new GBZugriffsrecht(ML.ml.ml_string(958, "Auftrag") + ": " + ML.ml.ml_string(159, "Aufträge"), CreateRechteObjekte(vorgabe, null, null, null, vorgabe, vorgabe, null), "Auftrag_Aufträge"),
                new GBZugriffsrecht(ML.ml.ml_string(958, "Auftrag") + ": " + ML.ml.ml_string(670, "Techn. Daten"), CreateRechteObjekte(vorgabe, null, null, null, null, null, null), "Auftrag_TechnDaten"),
                new GBZugriffsrecht(ML.ml.ml_string(4, "Auftragsliste"), CreateRechteObjekte(vorgabe, vorgabe, vorgabe, vorgabe, vorgabe, vorgabe, vorgabe), "Auftragsliste"),
                new GBZugriffsrecht(ML.ml.ml_string(1171, "Projekt"), CreateRechteObjekte(vorgabe, null, vorgabe, vorgabe, vorgabe, vorgabe, vorgabe), "Projekt"),
                new GBZugriffsrecht(ML.ml.ml_string(184, "Schriftverkehr"), CreateRechteObjekte(vorgabe, null, null, null, vorgabe, vorgabe, null), "Schriftverkehr"),
                new GBZugriffsrecht(ML.ml.ml_string(1173, "Serienbriefe"), CreateRechteObjekte(vorgabe, null, null, null, vorgabe, vorgabe, null), "Serienbriefe"),
                new GBZugriffsrecht(ML.ml.ml_string(353, "Express-Schriftverkehr"), CreateRechteObjekte(vorgabe, null, null, null, vorgabe, vorgabe, null), "FormExpressSchriftverkehr"),
                new GBZugriffsrecht(ML.ml.ml_string(1172, "Aktenbegleitblatt"), CreateRechteObjekte(vorgabe, null, null, null, vorgabe, vorgabe, null), "Aktenbegleitblatt"),
                new GBZugriffsrecht(ML.ml.ml_string(185, "Nebenkosten eingeben"), CreateRechteObjekte(vorgabe, null, vorgabe, vorgabe, vorgabe, vorgabe, null), "Nebenkosten"),
                new GBZugriffsrecht(ML.ml.ml_string(1176, "Aktenfinder"), CreateRechteObjekte(vorgabe, vorgabe, vorgabe, vorgabe, vorgabe, vorgabe, null), "Aktenfinder"),
                new GBZugriffsrecht(ML.ml.ml_string(1175, "Nachkalkulation"), CreateRechteObjekte(vorgabe, null, null, null, vorgabe, vorgabe, null), "Nachkalkulation"),
                new GBZugriffsrecht(ML.ml.ml_string(2471, "Visualisieren"), CreateRechteObjekte(vorgabe, null, null, null, vorgabe, null, null), "Visualisieren"),
                new GBZugriffsrecht("Auftragsboard", CreateRechteObjekte(vorgabe, null, vorgabe, null, null, null, null), "Auftragsboard", "Auftragsübersicht"),

                new GBZugriffsrecht(ML.ml.ml_string(967, "Adresse")),
                new GBZugriffsrecht(ML.ml.ml_string(967, "Adresse"), CreateRechteObjekte(vorgabe, vorgabe, vorgabe, vorgabe, vorgabe, vorgabe, vorgabe), "Adresse", ML.ml.ml_string(967, "Adresse")),
                new GBZugriffsrecht(ML.ml.ml_string(967, "Adresse") + ": " + ML.ml.ml_string(579, "Extras"), CreateRechteObjekte(vorgabe, null, vorgabe, vorgabe, vorgabe, vorgabe, null), "Adresse_Extras"),
                new GBZugriffsrecht(ML.ml.ml_string(967, "Adresse") + ": " + ML.ml.ml_string(596, "Vorgänge"), CreateRechteObjekte(vorgabe, null, vorgabe, vorgabe, vorgabe, vorgabe, null), "Adresse_Vorgang"),
                new GBZugriffsrecht(ML.ml.ml_string(967, "Adresse") + ": " + ML.ml.ml_string(159, "Aufträge"), CreateRechteObjekte(vorgabe, null, vorgabe, vorgabe, vorgabe, vorgabe, null), "Adresse_AuftragAdresse"),
                new GBZugriffsrecht(ML.ml.ml_string(967, "Adresse") + ": " + ML.ml.ml_string(597, "Adresslisten"), CreateRechteObjekte(vorgabe, null, vorgabe, vorgabe, vorgabe, vorgabe, null), "Adresse_AdresseAdressliste"),
                new GBZugriffsrecht(ML.ml.ml_string(967, "Adresse") + ": " + ML.ml.ml_string(598, "Flurstücke"), CreateRechteObjekte(vorgabe, null, vorgabe, vorgabe, vorgabe, vorgabe, null), "Adresse_AuftragGemarkung"),
                new GBZugriffsrecht(ML.ml.ml_string(967, "Adresse") + ": " + ML.ml.ml_string(599, "Umsätze"), CreateRechteObjekte(vorgabe, null, null, null, vorgabe, vorgabe, null), "Adresse_Umsätze"),
                new GBZugriffsrecht(ML.ml.ml_string(7, "Adressliste"), CreateRechteObjekte(vorgabe, vorgabe, vorgabe, vorgabe, vorgabe, vorgabe, vorgabe), "Adressliste"),
                new GBZugriffsrecht(ML.ml.ml_string(1179, "Adress-Schriftverkehr"), CreateRechteObjekte(vorgabe, null, null, null, vorgabe, vorgabe, null), "AdressSchriftverkehr"),
                new GBZugriffsrecht(ML.ml.ml_string(1180, "Telefonbuch"), CreateRechteObjekte(vorgabe, vorgabe, vorgabe, null, vorgabe, vorgabe, null), "Telefonbuch"),
                new GBZugriffsrecht(ML.ml.ml_string(1181, "Adress-Dublettensuche"), CreateRechteObjekte(vorgabe, null, null, null, null, null, vorgabe), "AdressDubletten"),
                new GBZugriffsrecht(ML.ml.ml_string(1182, "Outlook synchronisieren"), CreateRechteObjekte(vorgabe, null, null, null, null, null, null), "OutlookSyncForm"),

                new GBZugriffsrecht(ML.ml.ml_string(596, "Vorgänge")),
                new GBZugriffsrecht(ML.ml.ml_string(1911, "Vorgang setzen"), CreateRechteObjekte(vorgabe, vorgabe, vorgabe, null, null, null, null), "Vorgangsetzen"),
                new GBZugriffsrecht(ML.ml.ml_string(1184, "Vorgang bearbeiten"), CreateRechteObjekte(vorgabe, vorgabe, vorgabe, vorgabe, null, null, null), "Vorgang", ML.ml.ml_string(1622, "Vorgang")),
                new GBZugriffsrecht(ML.ml.ml_string(1186, "Vor-Ort-Termine"), CreateRechteObjekte(vorgabe, null, vorgabe, vorgabe, vorgabe, vorgabe, null), "Grenztermine"),
                new GBZugriffsrecht(ML.ml.ml_string(1187, "Terminplan"), CreateRechteObjekte(vorgabe, null, null, null, vorgabe, vorgabe, null), "Terminplan"),
                new GBZugriffsrecht(ML.ml.ml_string(1188, "Adressliste zu Vorgängen"), CreateRechteObjekte(vorgabe, null, null, null, vorgabe, vorgabe, null), "VorgangAdressliste"),
                new GBZugriffsrecht(ML.ml.ml_string(1189, "Laufzeiten"), CreateRechteObjekte(vorgabe, null, null, null, vorgabe, vorgabe, null), "Laufzeiten"),
                new GBZugriffsrecht(ML.ml.ml_string(1937, "Scan"), CreateRechteObjekte(vorgabe, null, null, null, null, null, null), "Scan"),
                new GBZugriffsrecht(ML.ml.ml_string(1190, "Aufgabenliste"), CreateRechteObjekte(vorgabe, null, vorgabe, vorgabe, vorgabe, vorgabe, null), "AufgabenListe", "Vorgangsübersicht"),
                new GBZugriffsrecht("Änderungshistorie aller Dokumente", CreateRechteObjekte(vorgabe, null, null, null, vorgabe, vorgabe, null), "DokumentÄnderungsVerlauf"),
                new GBZugriffsrecht("Liste der Dokumente im Zugriff", CreateRechteObjekte(vorgabe, null, null, null, vorgabe, vorgabe, null), "DokumentenMonitor"),

                new GBZugriffsrecht(ML.ml.ml_string(1914, "Tagebücher")),
                new GBZugriffsrecht(ML.ml.ml_string(1193, "Trupp eingeben"), CreateRechteObjekte(vorgabe, null, vorgabe, vorgabe, vorgabe, vorgabe, null), "TagebuchTruppEingabe"),
                new GBZugriffsrecht(ML.ml.ml_string(1192, "Tagebuch bearbeiten"), CreateRechteObjekte(vorgabe, null, vorgabe, vorgabe, vorgabe, vorgabe, null), "Tagebuch"),
                new GBZugriffsrecht(ML.ml.ml_string(1195, "Tagebücher löschen"), CreateRechteObjekte(vorgabe, null, null, vorgabe, null, null, null), "TagebücherLöschen"),
                new GBZugriffsrecht(ML.ml.ml_string(1196, "Tagegeldbescheinigung"), CreateRechteObjekte(vorgabe, null, null, null, vorgabe, vorgabe, null), "Tagegeldbescheinigung"),
                new GBZugriffsrecht(ML.ml.ml_string(882, "Personalmonatsliste"), CreateRechteObjekte(vorgabe, null, vorgabe, null, vorgabe, vorgabe, null), "Personalmonatsliste"),
                new GBZugriffsrecht(ML.ml.ml_string(1197, "Stundennachweis"), CreateRechteObjekte(vorgabe, null, null, null, vorgabe, vorgabe, null), "Stundennachweis"),
                new GBZugriffsrecht(ML.ml.ml_string(1198, "Stundenliste"), CreateRechteObjekte(vorgabe, null, null, null, vorgabe, vorgabe, null), "Stundenliste"),
                new GBZugriffsrecht(ML.ml.ml_string(1199, "Stundenübersicht"), CreateRechteObjekte(vorgabe, null, null, null, vorgabe, vorgabe, null), "Stundenübersicht"),
                new GBZugriffsrecht(ML.ml.ml_string(877, "Tagebuchübersicht"), CreateRechteObjekte(vorgabe, null, null, null, vorgabe, vorgabe, null), "Tagebuchübersicht"),
                new GBZugriffsrecht(ML.ml.ml_string(1200, "Überstunden ausbezahlen"), CreateRechteObjekte(vorgabe, null, vorgabe, null, vorgabe, vorgabe, null), "Überstunden"),
                new GBZugriffsrecht(ML.ml.ml_string(1201, "Tagebuchdifferenzen"), CreateRechteObjekte(vorgabe, null, null, null, vorgabe, vorgabe, null), "Tagebuchdifferenz"),
                new GBZugriffsrecht(ML.ml.ml_string(1202, "Kurzarbeitübersicht"), CreateRechteObjekte(vorgabe, null, null, null, vorgabe, vorgabe, null), "Kurzarbeitübersicht"),
                new GBZugriffsrecht(ML.ml.ml_string(1203, "Zeiterfassung bearbeiten"), CreateRechteObjekte(vorgabe, vorgabe, vorgabe, vorgabe, vorgabe, vorgabe, null), "Zeiterfassung"),
                new GBZugriffsrecht(ML.ml.ml_string(865, "Abgleich"), CreateRechteObjekte(vorgabe, null, vorgabe, null, vorgabe, vorgabe, null), "Tagebuchabgleich"),
                new GBZugriffsrecht(ML.ml.ml_string(1204, "Lohndaten exportieren"), CreateRechteObjekte(vorgabe, null, null, null, vorgabe, vorgabe, null), "Lohndaten"),

                new GBZugriffsrecht("Planung"),
                new GBZugriffsrecht(ML.ml.ml_string(1206, "Terminkalender"), CreateRechteObjekte(vorgabe, vorgabe, vorgabe, vorgabe, vorgabe, null, null), "Terminkalender"),
                new GBZugriffsrecht(ML.ml.ml_string(1207, "Einsatzplanung"), CreateRechteObjekte(vorgabe, vorgabe, vorgabe, vorgabe, vorgabe, null, null), "Einsatzplanung"),
                new GBZugriffsrecht("Outlook Termin Synchronisation", CreateRechteObjekte(vorgabe, null, null, null, null, null, null), "OutlookTermineSync"),
                new GBZugriffsrecht("Aufgabe", CreateRechteObjekte(vorgabe, vorgabe, vorgabe, vorgabe, null, null, null), "Aufgabe", "Aufgabenübersicht"),

                new GBZugriffsrecht(ML.ml.ml_string(1919, "Dienstreisen")),
                new GBZugriffsrecht(ML.ml.ml_string(1212, "Dienstreise bearbeiten"), CreateRechteObjekte(vorgabe, vorgabe, vorgabe, vorgabe, vorgabe, vorgabe, null), "Dienstreise"),
                new GBZugriffsrecht(ML.ml.ml_string(1215, "Reisekosten"), CreateRechteObjekte(vorgabe, null, null, null, vorgabe, vorgabe, null), "Reisekosten"),
                new GBZugriffsrecht(ML.ml.ml_string(1214, "Dienstreiseliste"), CreateRechteObjekte(vorgabe, null, null, null, vorgabe, vorgabe, null), "Dienstreiseliste"),
                new GBZugriffsrecht(ML.ml.ml_string(1213, "Dienstplan"), CreateRechteObjekte(vorgabe, null, null, null, vorgabe, vorgabe, null), "Dienstplan"),
                new GBZugriffsrecht(ML.ml.ml_string(1216, "Kfz-Einsatz"), CreateRechteObjekte(vorgabe, null, null, null, vorgabe, vorgabe, null), "KfzEinsatz"),
                new GBZugriffsrecht(ML.ml.ml_string(1217, "Außendiensttage"), CreateRechteObjekte(vorgabe, null, null, null, vorgabe, vorgabe, null), "Außendiensttage"),
                new GBZugriffsrecht(ML.ml.ml_string(1218, "Pkw-Km"), CreateRechteObjekte(vorgabe, null, null, null, vorgabe, vorgabe, null), "PkwKm"),

                new GBZugriffsrecht(ML.ml.ml_string(142, "Rechnungen")),
                new GBZugriffsrecht(ML.ml.ml_string(1164, "Abrechnungsmodule"), CreateRechteObjekte(vorgabe, vorgabe, vorgabe, vorgabe, vorgabe, vorgabe, null), "Abrechnungsmodule"),
                new GBZugriffsrecht(ML.ml.ml_string(2604, "Kostenordnungen"), CreateRechteObjekte(vorgabe, null, vorgabe, vorgabe, vorgabe, vorgabe, null), "Kostenordnungen"),
                new GBZugriffsrecht(ML.ml.ml_string(1220, "Einfache Rechnung"), CreateRechteObjekte(vorgabe, null, vorgabe, null, vorgabe, vorgabe, null), "RechnungEinfach"),
                new GBZugriffsrecht(ML.ml.ml_string(1221, "Rechnung anzeigen"), CreateRechteObjekte(vorgabe, null, null, vorgabe, vorgabe, vorgabe, null), "Rechnung"),
                new GBZugriffsrecht(ML.ml.ml_string(2109, "Eingangsrechnung"), CreateRechteObjekte(vorgabe, vorgabe, vorgabe, vorgabe, vorgabe, vorgabe, null), "Eingangsrechnung"),
                new GBZugriffsrecht(ML.ml.ml_string(1228, "Rechnungsbuch"), CreateRechteObjekte(vorgabe, null, vorgabe, null, vorgabe, vorgabe, null), "Rechnungsbuch"),
                new GBZugriffsrecht(ML.ml.ml_string(1225, "Forderungsliste"), CreateRechteObjekte(vorgabe, null, null, null, vorgabe, vorgabe, null), "Forderungsliste"),
                new GBZugriffsrecht(ML.ml.ml_string(1226, "Fälligkeitsliste"), CreateRechteObjekte(vorgabe, null, null, null, vorgabe, vorgabe, null), "Fälligkeitsliste"),
                new GBZugriffsrecht(ML.ml.ml_string(1227, "Auslagenliste"), CreateRechteObjekte(vorgabe, null, vorgabe, null, vorgabe, vorgabe, null), "Auslagenliste"),
                new GBZugriffsrecht(ML.ml.ml_string(1224, "Vorschussanforderung"), CreateRechteObjekte(vorgabe, null, null, null, vorgabe, vorgabe, null), "Vorschuss"),
                new GBZugriffsrecht(ML.ml.ml_string(1223, "Stornierung"), CreateRechteObjekte(vorgabe, null, null, null, vorgabe, vorgabe, null), "Stornierung"),
                new GBZugriffsrecht(ML.ml.ml_string(1230, "Mahnungen"), CreateRechteObjekte(vorgabe, null, vorgabe, null, vorgabe, vorgabe, null), "Mahnliste"),
                new GBZugriffsrecht(ML.ml.ml_string(1231, "Kontoauszüge erfassen"), CreateRechteObjekte(vorgabe, null, vorgabe, null, null, null, null), "Kontoauszüge"),
                new GBZugriffsrecht(ML.ml.ml_string(1232, "Überweisungen"), CreateRechteObjekte(vorgabe, vorgabe, vorgabe, null, null, null, null), "Überweisungen"),
                new GBZugriffsrecht(ML.ml.ml_string(2029, "Überweisungsliste"), CreateRechteObjekte(vorgabe, null, vorgabe, null, vorgabe, vorgabe, null), "Überweisungsliste"),
                new GBZugriffsrecht(ML.ml.ml_string(196, "Buchungen"), CreateRechteObjekte(vorgabe, null, vorgabe, null, vorgabe, vorgabe, null), "Buchungen", "Buchungsübersicht"),
                new GBZugriffsrecht(ML.ml.ml_string(1922, "Saldenprüfung"), CreateRechteObjekte(vorgabe, null, null, null, null, null, null), "Saldenprüfung"),
                new GBZugriffsrecht(ML.ml.ml_string(1229, "Umsatzstatistik"), CreateRechteObjekte(vorgabe, null, null, null, vorgabe, vorgabe, null), "Umsatzstatistik"),
                new GBZugriffsrecht(ML.ml.ml_string(1995, "Liste für Katasteramt"), CreateRechteObjekte(vorgabe, null, null, null, vorgabe, vorgabe, null), "Amtshandlungen"),

                new GBZugriffsrecht(ML.ml.ml_string(1923, "Statistik")),
                new GBZugriffsrecht(ML.ml.ml_string(1234, "Geschäftsbuch"), CreateRechteObjekte(vorgabe, null, null, null, vorgabe, vorgabe, null), "Geschäftsbuch"),
                new GBZugriffsrecht(ML.ml.ml_string(1236, "Nachkalkulationsübersicht"), CreateRechteObjekte(vorgabe, null, null, null, vorgabe, vorgabe, null), "Nachkalkulationsübersicht"),
                new GBZugriffsrecht(ML.ml.ml_string(1238, "Auftragsübersicht"), CreateRechteObjekte(vorgabe, null, null, null, vorgabe, vorgabe, null), "Auftragsübersicht", "Auftragsumsätze"),
                new GBZugriffsrecht(ML.ml.ml_string(1237, "Auftragslistenberichte"), CreateRechteObjekte(vorgabe, null, null, null, vorgabe, vorgabe, null), "Auftragslistenberichte"),
                new GBZugriffsrecht(ML.ml.ml_string(1235, "Jahresendstatistik"), CreateRechteObjekte(vorgabe, null, null, null, vorgabe, vorgabe, null), "Jahresendstatistik"),
                new GBZugriffsrecht(ML.ml.ml_string(1239, "Gemarkungsstatistik"), CreateRechteObjekte(vorgabe, null, vorgabe, null, vorgabe, vorgabe, null), "Gemarkungsstatistik"),
                new GBZugriffsrecht(ML.ml.ml_string(1240, "Nachbearbeitungen"), CreateRechteObjekte(vorgabe, null, null, null, vorgabe, vorgabe, null), "Nachbearbeitungen"),
                new GBZugriffsrecht(ML.ml.ml_string(1241, "Auftragsbestand"), CreateRechteObjekte(vorgabe, null, null, null, vorgabe, vorgabe, null), "Auftragsbestand"),
                new GBZugriffsrecht(ML.ml.ml_string(1242, "Auftragseingangskontrolle"), CreateRechteObjekte(vorgabe, null, null, null, vorgabe, vorgabe, null), "Auftragseingangskontrolle"),
                new GBZugriffsrecht(ML.ml.ml_string(1244, "Individuelle Statistik"), CreateRechteObjekte(vorgabe, null, null, null, vorgabe, vorgabe, null), "Individuelle_Statistik"),
                new GBZugriffsrecht(ML.ml.ml_string(1243, "Verrechnungsliste"), CreateRechteObjekte(vorgabe, null, null, null, vorgabe, vorgabe, null), "Verrechnungsliste"),
                new GBZugriffsrecht(ML.ml.ml_string(1145, "Management-Cockpit"), CreateRechteObjekte(vorgabe, vorgabe, vorgabe, vorgabe, vorgabe, vorgabe, null), "ManagementCockpit"),

                new GBZugriffsrecht(ML.ml.ml_string(1249, "Systemeinstellungen")),
                new GBZugriffsrecht(ML.ml.ml_string(1246, "Vorlagen"), CreateRechteObjekte(vorgabe, null, null, null, null, null, null), "Vorlagen"),
                new GBZugriffsrecht(ML.ml.ml_string(713, "Datenpflege"), CreateRechteObjekte(vorgabe, null, null, null, null, null, null), "Datenpflege"),
                new GBZugriffsrecht(ML.ml.ml_string(1252, "Rechtegruppe"), CreateRechteObjekte(vorgabe, vorgabe, vorgabe, vorgabe, vorgabe, vorgabe, vorgabe), "Rechtegruppe"),
                new GBZugriffsrecht(ML.ml.ml_string(1926, "Toolbar anpassen"), CreateRechteObjekte(vorgabe, null, null, null, null, null, null), "Anpassen..."),
                new GBZugriffsrecht(ML.ml.ml_string(563, "Zusätzliche Adressdaten"), CreateRechteObjekte(vorgabe, null, vorgabe, vorgabe, null, null, null), "ZusätzlicheAdressdaten"),
                new GBZugriffsrecht(ML.ml.ml_string(653, "Zusätzliche Auftragsdaten"), CreateRechteObjekte(vorgabe, null, vorgabe, vorgabe, null, null, null), "ZusätzlicheAuftragsdaten"),
                new GBZugriffsrecht(ML.ml.ml_string(871, "Zusätzliche Mitarbeiterdaten"), CreateRechteObjekte(vorgabe, null, vorgabe, vorgabe, null, null, null), "ZusätzlicheMitarbeiterdaten"),
                new GBZugriffsrecht(ML.ml.ml_string(1284, "Log-Einträge"), CreateRechteObjekte(vorgabe, null, null, null, null, null, null), "Log"),
                new GBZugriffsrecht(ML.ml.ml_string(1248, "GEObüro-Einstellungen"), CreateRechteObjekte(vorgabe, null, null, null, null, null, null), "GEObüro-Einstellungen"),
                new GBZugriffsrecht(ML.ml.ml_string(1287, "Benutzereinstellungen"), CreateRechteObjekte(vorgabe, vorgabe, vorgabe, vorgabe, null, null, null), "Benutzereinstellungen"),
                new GBZugriffsrecht(ML.ml.ml_string(900, "Abteilung"), CreateRechteObjekte(vorgabe, null, vorgabe, vorgabe, vorgabe, vorgabe, vorgabe), "Abteilung"),
                new GBZugriffsrecht(ML.ml.ml_string(1119, "Adresstyp"), CreateRechteObjekte(vorgabe, null, vorgabe, vorgabe, vorgabe, vorgabe, vorgabe), "Adresstyp"),
                new GBZugriffsrecht(ML.ml.ml_string(1273, "Honorartafel"), CreateRechteObjekte(vorgabe, vorgabe, vorgabe, vorgabe, null, null, null), "Honorartafel"),
                new GBZugriffsrecht(ML.ml.ml_string(1263, "Artikelstamm"), CreateRechteObjekte(vorgabe, vorgabe, vorgabe, vorgabe, vorgabe, vorgabe, null), "Artikelstamm"),
                new GBZugriffsrecht(ML.ml.ml_string(1265, "Computer"), CreateRechteObjekte(vorgabe, null, vorgabe, vorgabe, vorgabe, vorgabe, vorgabe), "Computer"),
                new GBZugriffsrecht(ML.ml.ml_string(899, "Auftragsart"), CreateRechteObjekte(vorgabe, vorgabe, vorgabe, vorgabe, vorgabe, vorgabe, vorgabe), "Auftragsart"),
                new GBZugriffsrecht(ML.ml.ml_string(1530, "Abgabeart"), CreateRechteObjekte(vorgabe, vorgabe, vorgabe, vorgabe, vorgabe, vorgabe, vorgabe), "Abgabeart"),
                new GBZugriffsrecht(ML.ml.ml_string(1264, "Bemerkungsart"), CreateRechteObjekte(vorgabe, null, vorgabe, vorgabe, vorgabe, vorgabe, vorgabe), "Bemerkungsart"),
                new GBZugriffsrecht(ML.ml.ml_string(1251, "Benutzer"), CreateRechteObjekte(vorgabe, null, vorgabe, vorgabe, vorgabe, vorgabe, vorgabe), "Benutzer"),
                new GBZugriffsrecht("Dokumentbemerkungen", CreateRechteObjekte(vorgabe, null, vorgabe, vorgabe, vorgabe, vorgabe, vorgabe), "DokumentBemerkung"),
                new GBZugriffsrecht(ML.ml.ml_string(1266, "Druckart"), CreateRechteObjekte(vorgabe, vorgabe, vorgabe, vorgabe, vorgabe, vorgabe, null), "Druckart"),
                new GBZugriffsrecht(ML.ml.ml_string(1259, "Erlösart"), CreateRechteObjekte(vorgabe, null, vorgabe, vorgabe, vorgabe, vorgabe, null), "Erlösart"),
                new GBZugriffsrecht(ML.ml.ml_string(1267, "Funktion"), CreateRechteObjekte(vorgabe, null, vorgabe, vorgabe, vorgabe, vorgabe, vorgabe), "Funktion"),
                new GBZugriffsrecht(ML.ml.ml_string(1151, "Firma"), CreateRechteObjekte(vorgabe, null, vorgabe, vorgabe, vorgabe, vorgabe, vorgabe), "Firma"),
                new GBZugriffsrecht(ML.ml.ml_string(1120, "Gemarkung"), CreateRechteObjekte(vorgabe, vorgabe, vorgabe, vorgabe, null, null, vorgabe), "Gemarkung"),
                new GBZugriffsrecht(ML.ml.ml_string(1260, "Kontenplan"), CreateRechteObjekte(vorgabe, null, vorgabe, vorgabe, vorgabe, vorgabe, vorgabe), "Konto"),
                new GBZugriffsrecht(ML.ml.ml_string(8753, "Bankkennzeichen"), CreateRechteObjekte(vorgabe, null, vorgabe, vorgabe, vorgabe, vorgabe, null), "Blz"),
                new GBZugriffsrecht(ML.ml.ml_string(1261, "Kostenstelle"), CreateRechteObjekte(vorgabe, null, vorgabe, vorgabe, vorgabe, vorgabe, vorgabe), "Kostenstelle"),
                new GBZugriffsrecht(ML.ml.ml_string(1014, "Mitarbeiter"), CreateRechteObjekte(vorgabe, vorgabe, vorgabe, vorgabe, vorgabe, vorgabe, vorgabe), "Mitarbeiter"),
                new GBZugriffsrecht(ML.ml.ml_string(948, "Mitarbeitergruppe"), CreateRechteObjekte(vorgabe, null, vorgabe, vorgabe, vorgabe, vorgabe, vorgabe), "Mitarbeitergruppe"),
                new GBZugriffsrecht(ML.ml.ml_string(1254, "Stundensatz"), CreateRechteObjekte(vorgabe, vorgabe, vorgabe, vorgabe, vorgabe, vorgabe, vorgabe), "Stundensatz"),
                new GBZugriffsrecht(ML.ml.ml_string(1268, "Nebenkostenart"), CreateRechteObjekte(vorgabe, null, vorgabe, vorgabe, vorgabe, vorgabe, vorgabe), "Nebenkostenart"),
                new GBZugriffsrecht(ML.ml.ml_string(1269, "Nebenkostengruppe"), CreateRechteObjekte(vorgabe, null, vorgabe, vorgabe, vorgabe, vorgabe, vorgabe), "Nebenkostengruppe"),
                new GBZugriffsrecht(ML.ml.ml_string(1271, "Titel"), CreateRechteObjekte(vorgabe, null, vorgabe, vorgabe, vorgabe, vorgabe, vorgabe), "Titel"),
                new GBZugriffsrecht("Aufgabengruppe", CreateRechteObjekte(vorgabe, null, vorgabe, vorgabe, vorgabe, vorgabe, vorgabe), "AufgabenGruppe"),
                new GBZugriffsrecht("Aufgabenstatus", CreateRechteObjekte(vorgabe, null, vorgabe, vorgabe, vorgabe, vorgabe, vorgabe), "AufgabenStatus"),
                new GBZugriffsrecht("Ansichten für Auftragsübersichten", CreateRechteObjekte(vorgabe, null, vorgabe, vorgabe, vorgabe, vorgabe, null), "AuftragsübersichtAnsicht"),
                new GBZugriffsrecht(ML.ml.ml_string(1255, "Tagegeldtarif"), CreateRechteObjekte(vorgabe, null, vorgabe, vorgabe, vorgabe, vorgabe, vorgabe), "Tagegeldtarif"),
                new GBZugriffsrecht(ML.ml.ml_string(1256, "Tätigkeitsart"), CreateRechteObjekte(vorgabe, null, vorgabe, vorgabe, vorgabe, vorgabe, vorgabe), "Tätigkeitsart"),
                new GBZugriffsrecht(ML.ml.ml_string(1257, "Trupp"), CreateRechteObjekte(vorgabe, vorgabe, vorgabe, vorgabe, vorgabe, vorgabe, vorgabe), "Trupp"),
                new GBZugriffsrecht(ML.ml.ml_string(1272, "Vorgangsart"), CreateRechteObjekte(vorgabe, null, vorgabe, vorgabe, vorgabe, vorgabe, vorgabe), "Vorgangsart"),
                new GBZugriffsrecht(ML.ml.ml_string(1270, "Statistik-Kurzname"), CreateRechteObjekte(vorgabe, null, vorgabe, vorgabe, vorgabe, vorgabe, vorgabe), "StatistikKurzname"),
                new GBZugriffsrecht(ML.ml.ml_string(1274, "Reiseart"), CreateRechteObjekte(vorgabe, vorgabe, vorgabe, vorgabe, vorgabe, vorgabe, vorgabe), "Reiseart"),
                new GBZugriffsrecht("Fahrzeug", CreateRechteObjekte(vorgabe, vorgabe, vorgabe, vorgabe, vorgabe, vorgabe, vorgabe), "Kraftfahrzeug"),
                new GBZugriffsrecht(ML.ml.ml_string(1275, "Begründung"), CreateRechteObjekte(vorgabe, vorgabe, vorgabe, vorgabe, vorgabe, vorgabe, vorgabe), "Begründung"),
                new GBZugriffsrecht(ML.ml.ml_string(1282, "Instrument"), CreateRechteObjekte(vorgabe, vorgabe, vorgabe, vorgabe, vorgabe, vorgabe, vorgabe), "Instrument"),
                new GBZugriffsrecht(ML.ml.ml_string(1276, "BeginnEndeOrt"), CreateRechteObjekte(vorgabe, vorgabe, vorgabe, vorgabe, vorgabe, vorgabe, vorgabe), "BeginnEndeOrt"),
                new GBZugriffsrecht(ML.ml.ml_string(1277, "Auslagenart"), CreateRechteObjekte(vorgabe, vorgabe, vorgabe, vorgabe, vorgabe, vorgabe, vorgabe), "Auslagenart"),
                new GBZugriffsrecht(ML.ml.ml_string(1279, "Termingruppe"), CreateRechteObjekte(vorgabe, vorgabe, vorgabe, vorgabe, vorgabe, vorgabe, vorgabe), "Termingruppe"),
                new GBZugriffsrecht(ML.ml.ml_string(1280, "Terminart"), CreateRechteObjekte(vorgabe, vorgabe, vorgabe, vorgabe, vorgabe, vorgabe, vorgabe), "Terminart"),
                new GBZugriffsrecht(ML.ml.ml_string(1278, "Ressource"), CreateRechteObjekte(vorgabe, null, vorgabe, null, vorgabe, vorgabe, null), "Ressource"),
                new GBZugriffsrecht("Flurstücksinfo ", CreateRechteObjekte(vorgabe, null, vorgabe, vorgabe, null, null, null), "Flurstücksinfo"),

                new GBZugriffsrecht(ML.ml.ml_string(1930, "Sonstiges")),
                new GBZugriffsrecht(ML.ml.ml_string(1285, "Erinnerungen"), CreateRechteObjekte(vorgabe, null, null, null, null, null, null), "Erinnerungen"),
                new GBZugriffsrecht(ML.ml.ml_string(4794, "UpdateSuche"), CreateRechteObjekte(vorgabe, null, null, null, null, null, null), "UpdateSuche"),
                new GBZugriffsrecht("Neuigkeiten", CreateRechteObjekte(vorgabe, null, null, null, null, null, null), "Neuigkeiten"),
                new GBZugriffsrecht("Druck Manager", CreateRechteObjekte(vorgabe, null, null, null, null, null, null), "DruckManager"),
                new GBZugriffsrecht("Namenszusatz", CreateRechteObjekte(vorgabe, null, vorgabe, vorgabe, vorgabe, vorgabe, vorgabe), "Namenszusatz"),
                new GBZugriffsrecht("Über GEObüro", CreateRechteObjekte(vorgabe, null, null, null, null, null, null), "ÜberGEObüro"),
                new GBZugriffsrecht("Lizenz aktualisieren", CreateRechteObjekte(vorgabe, null, null, null, null, null, null), "LizenzAktualisieren")

            }).ToArray();
        }

        /// <summary>
        /// Builds one stand-alone entry that grants everything. It is not part of the
        /// CreateZugriffsrechte list, so a caller who wants it alongside the catalogue must add it
        /// separately. Every call returns a new instance. Changing its slots therefore does not
        /// affect other entries built by this method or by CreateZugriffsrechte.
        /// </summary>
        public static GBZugriffsrecht CreateZugriffsrechtAlleRechte()
        {
            // Passing true for all seven arguments gives seven non-null RechteObjekt instances,
            // each built with true: no slot is empty here, unlike most catalogue entries. The
            // array keeps the same slot order as every other entry.
            RechteObjekt[] objs = CreateRechteObjekte(true, true, true, true, true, true, true);
            // Unlike the catalogue entries, this uses the two-argument constructor: a label and
            // the slot array, with no separate key string. The label is the literal constant, not
            // a value from ML.ml.ml_string.
            return new GBZugriffsrecht(ZugriffsrechteFactory.rechteObjektNameAlleRechte, objs);
        }

        /// <summary>
        /// The parameters are typed object, so null can mark an absent action, and a bool argument
        /// arrives boxed. Each slot is tested on its own, so the arguments are independent: (false,
        /// null, false, null, null, null, null) gives [RechteObjekt(false), null,
        /// RechteObjekt(false), null, null, null, null]. The result always has length 7, with slot
        /// i matching parameter i.
        /// </summary>
        private static RechteObjekt[] CreateRechteObjekte(object aufrufen, object neu, object speichern, object löschen, object ansicht, object drucken, object verschmelzen)
        {
            // All seven locals start as null and stay null unless their argument passes the bool
            // test below. This is what leaves an empty slot in the returned array for a null
            // argument, and equally for any non-bool argument, which is never an error here.
            RechteObjekt aufrufenObjekt = null;
            RechteObjekt neuObjekt = null;
            RechteObjekt speichernObjekt = null;
            RechteObjekt löschenObjekt = null;
            RechteObjekt ansichtObjekt = null;
            RechteObjekt druckenObjekt = null;
            RechteObjekt verschmelzenObjekt = null;
            // The is-bool pattern is true only for a boxed bool. A true or false argument
            // therefore creates an object, and the cast that follows cannot fail.
            if (aufrufen is bool)
            {
                aufrufenObjekt = new RechteObjekt((bool)aufrufen);
            }
            // The neu slot follows the same rule. Most catalogue entries pass null here, so most
            // entries have no neu slot.
            if (neu is bool)
            {
                neuObjekt = new RechteObjekt((bool)neu);
            }
            // speichern follows the same rule. For example, "Auftrag: Grafik" passes vorgabe here
            // but null for löschen through drucken.
            if (speichern is bool)
            {
                speichernObjekt = new RechteObjekt((bool)speichern);
            }
            // löschen follows the same rule. "Tagebücher löschen" passes vorgabe only here and for
            // aufrufen.
            if (löschen is bool)
            {
                löschenObjekt = new RechteObjekt((bool)löschen);
            }
            // ansicht follows the same rule. It is one of the three slots that EnableAuskunft
            // later sets for "Auskunft".
            if (ansicht is bool)
            {
                ansichtObjekt = new RechteObjekt((bool)ansicht);
            }
            // drucken follows the same rule. "Visualisieren" passes vorgabe for ansicht but null
            // here, so it gets an ansicht slot without a drucken slot.
            if (drucken is bool)
            {
                druckenObjekt = new RechteObjekt((bool)drucken);
            }
            // verschmelzen is the last slot and follows the same rule. Among catalogue entries it
            // is set mainly on master-data and list entries such as "Auftrag", "Adresse",
            // "Mitarbeiter" and "AdressDubletten".
            if (verschmelzen is bool)
            {
                verschmelzenObjekt = new RechteObjekt((bool)verschmelzen);
            }
            // The element order here defines the slot positions that every call in this class
            // depends on. Reordering these lines without reordering every CreateRechteObjekte
            // argument list would move each right into another slot for every entry.
            return new RechteObjekt[]
            {
                aufrufenObjekt,
                neuObjekt,
                speichernObjekt,
                löschenObjekt,
                ansichtObjekt,
                druckenObjekt,
                verschmelzenObjekt
            };
        }

        /// <summary>
        /// Changes the passed array in place and returns nothing. It has to run after a catalogue
        /// exists, typically one returned by CreateZugriffsrechte, and it only ever sets values to
        /// true, never to false. Calling it again on the same array leaves it as it was after the
        /// first call. No copy is made, so every holder of these GBZugriffsrecht instances sees the
        /// change.
        /// </summary>
        public static void EnableAuskunft(GBZugriffsrecht[] zugriffsrechte)
        {
            // First returns the earliest entry whose Name equals "Auskunft" exactly,
            // case-sensitively, and throws InvalidOperationException when there is none. An array
            // without that entry makes the call fail before anything is changed. The "Auskunft"
            // entry uses the literal "Auskunft" as both its label and its key, so the comparison
            // matches it whichever of those Name holds.
            GBZugriffsrecht gBZugriffsrecht = zugriffsrechte.First((GBZugriffsrecht z) => z.Name == "Auskunft");
            // In CreateZugriffsrechte this entry is built with non-null aufrufen, ansicht and
            // drucken arguments only. These three properties match the slots it has, whatever
            // value vorgabe gave them.
            gBZugriffsrecht.Aufrufen.Erlaubt = true;
            // This sets the ansicht right of the same entry. Its other rights, apart from the
            // three set in this method, are not touched.
            gBZugriffsrecht.Ansicht.Erlaubt = true;
            // This sets the drucken right, the last of the three. After this line the entry allows
            // aufrufen, ansicht and drucken, even if the catalogue was built with vorgabe as
            // false.
            gBZugriffsrecht.Drucken.Erlaubt = true;
        }
    }
}
