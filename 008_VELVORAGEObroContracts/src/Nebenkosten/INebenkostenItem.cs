using System;
using VELVORA.Core.Contracts.Data;

namespace VELVORA.GEObüro.Contracts.Nebenkosten
{
    /// <summary>
    /// One incidental cost of an order (a GBNebenkosten row); changes are announced through
    /// PropertyChanged.
    /// </summary>
    public interface INebenkostenItem : IDataRow
    {
        int Id { get; }
        DateTime? Datum { get; set; }
        int? AuftragId { get; set; }
        int? NebenkostenartId { get; set; }
        int? AbrechnungsartId { get; set; }
        double? Anzahl { get; set; }
        decimal? Betrag { get; set; }
        string Text { get; set; }
        bool Abgerechnet { get; }
    }
}
