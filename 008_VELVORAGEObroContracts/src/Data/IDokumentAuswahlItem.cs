/*
 * Selectable Dokument row: Selected is settable, while the ids, Datum, Bemerkung and Name are
 * read-only.
 */
using VELVORA.Core.Contracts.Data;
using System;

namespace VELVORA.GEObüro.Contracts.Data
{
    public interface IDokumentAuswahlItem : IDataRow
    {
        bool Selected { get; set; }
        int VorgangId { get; }
        int VorgangsartId { get; }
        int? AuftragId { get; }
        int? AdresseId { get; }
        int DokumentId { get; }
        DateTime Datum { get; }
        string Bemerkung { get; }
        string Name { get; }
    }
}
