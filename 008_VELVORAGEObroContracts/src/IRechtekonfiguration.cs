/*
 * Contract holding permission switches as settable properties; every one is a plain bool except
 * Nur_eigene_Firma.
 */
namespace VELVORA.GEObüro.Contracts
{
    public interface IRechtekonfiguration
    {
        bool AllowCustomizationLayout { get; set; }

        /// <summary>
        /// Every property has a setter, so through this interface any flag can be changed after the
        /// object is created.
        /// </summary>
        bool AllowToChangeGesperrteAnsätze { get; set; }
        bool Archivstatus { get; set; }
        bool AuftragsNr_nicht_ändern { get; set; }

        /// <summary>
        /// Komplette Auftragsübersicht
        /// </summary>
        bool AuftragsrechteFürAuftragsübersichtDeaktiviert { get; set; }
        bool CanEditAbschlagskonto { get; set; }
        bool CanEditBuchungsartUndKonto { get; set; }
        bool CanSyncOwnedKalenderOnly { get; set; }

        /// <summary>
        /// Speichern nur für aktuellen Benutzer möglich machen
        /// </summary>
        bool Eigene_Tagebücher { get; set; }

        bool Geschützte_Tätigkeiten { get; set; }

        /// <summary>
        /// Tagegeld aus allen Mitarbeitern entfernen
        /// </summary>
        bool Kein_Tagegeld { get; set; }


        bool Keine_Geldbeträge { get; set; }
        bool Keine_Mitarbeiterstunden { get; set; }
        bool Keine_Rechnungen { get; set; }
        bool Mitarbeiteradressen_sperren { get; set; }
        /// <summary>
        /// bool? allows a third state, null: both x == true and x.GetValueOrDefault() treat null as
        /// false, while x != false treats it as true, so each check must pick its meaning
        /// deliberately.
        /// </summary>
        bool? Nur_eigene_Firma { get; set; }

        /// <summary>
        /// Bearbeiter eingeschränkt auf den aktuellen Benutzer
        /// </summary>
        bool NurEigeneAufgaben { get; set; }
        bool OwnedBookmarksOnly { get; set; }
        bool OwnedPrintjobsOnly { get; set; }

        bool ShowAllDokumenteImMonitor { get; set; }

        bool Tagebuch_auch_Fremdfirma { get; set; }

        bool XDRUVorgängeAnzeigen { get; set; }
    }
}
