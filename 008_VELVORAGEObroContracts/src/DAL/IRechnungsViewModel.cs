/*
 * Row-backed view of one Rechnung that exposes the Auftrag, Vorgang, Adresse and Firma ids, its
 * dates, the Kostenstelle, and nullable links to other Rechnungen.
 */
using VELVORA.Core.Contracts.Data;
using System;

namespace VELVORA.GEObüro.Contracts.DAL
{
    public interface IRechnungsViewModel : IDataRow
    {
        int Id { get; }
        /// <summary>
        /// Selected is the only member with a setter; every data field is read-only.
        /// </summary>
        bool Selected { get; set; }
        int Nummer { get; }
        int AuftragId { get; }
        int VorgangId { get; }
        int AdressId { get; }
        string Buchungszeichen { get; }
        DateTime Datum { get; }
        int FirmaId { get; }
        DateTime? KoDatum { get; }
        string KoLand { get; }
        int? KostenstelleId { get; }
        DateTime? Leistungsdatum { get; }
        bool öffentlich_rechtlich { get; }
        int? RechnungIdAngerechnetIn { get; }
        int? RechnungIdStorniert { get; }
        int? Rechnungsansatz { get; }
        int? RechnungsdatenId { get; }
        bool UstAlt { get; }
    }
}
