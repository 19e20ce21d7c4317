/*
 * Typed view over one Auftrag DataRow. Nullable types mark fields that may hold no value, and Row
 * gives the raw row.
 */
using System;
using System.Data;

namespace VELVORA.GEObüro.Contracts.DAL
{
    public interface IAuftragRow
    {
        int? AdressSchätzungId { get; set; }
        DateTime? AngelegtAm { get; }
        string Auftraggeber { get; }
        int? AuftragsartId { get; set; }
        string Betreff { get; set; }
        bool Archiviert { get; }
        bool Gesperrt { get; }
        DateTime? gesperrtSeit { get; set; }
        double? Hochwert { get; set; }
        /// <summary>
        /// Id, AngelegtAm, Auftraggeber, Archiviert and Gesperrt have no setter, so this contract
        /// cannot change them.
        /// </summary>
        int Id { get; }
        string Lage { get; set; }
        string Objekt { get; set; }
        double? Rechtswert { get; set; }
        int? StundensatzId { get; set; }
        int? VerantwortlicherMitarbeiterId { get; set; }
        string WMSName { get; set; }
        DataRow Row { get; }

        bool IsDeleted();
    }
}
