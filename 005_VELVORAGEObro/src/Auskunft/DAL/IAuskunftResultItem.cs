/*
 * A read-only query result row with a date, a context text and nullable ids of the document,
 * order, address, process or invoice it refers to.
 */
using System;
using System.ComponentModel;
using VELVORA.Core.Contracts.Data;

namespace VELVORA.GEObüro.Auskunft.DAL
{
    public interface IAuskunftResultItem : IDataRow, INotifyPropertyChanged
    {
        DateTime Datum { get; }
        string Kontext { get; }
        int? DokumentId { get; }
        int? AuftragId { get; }
        int? AdresseId { get; }
        int? VorgangId { get; }
        int? RechnungId { get; }
    }
}
