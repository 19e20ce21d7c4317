/*
 * Describes one process record tied to a document, exposed as a data row that notifies bound views
 * and lets a view mark it selected and set its data type.
 */
using VELVORA.Core.Contracts.Data;
using System;
using System.ComponentModel;

namespace VELVORA.AuftragsexportSN.Contracts
{
    public interface IVorgang : IDataRow, INotifyPropertyChanged
    {
        bool Selected { get; set; }
        int VorgangId { get; }
        int VorgangsartId { get; }
        /// <summary>
        /// AuftragId and AdresseId are nullable, so a record may exist without an order or an
        /// address, while DokumentId is always present.
        /// </summary>
        int? AuftragId { get; }
        int? AdresseId { get; }
        int DokumentId { get; }
        DateTime Datum { get; }
        string Bemerkung { get; }
        string Name { get; }
        string Datentyp { get; set; }
    }
}
