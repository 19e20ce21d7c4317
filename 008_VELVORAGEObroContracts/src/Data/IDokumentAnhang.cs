/*
 * Dokument row whose only settable member is Selected; it declares the same members as
 * IDokumentAuswahlItem.
 */
using VELVORA.Core.Contracts.Data;
using System;

namespace VELVORA.GEObüro.Contracts.Data
{
    public interface IDokumentAnhang : IDataRow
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
