/*
 * Describes one parcel entry of an order, combining cadastral keys, optional links and display
 * names as a data row that notifies bound views of changes.
 */
using VELVORA.Core.Contracts.Data;
using System.ComponentModel;

namespace VELVORA.AuftragsexportSN.Contracts
{
    public interface IAuftragGemarkung : IDataRow, INotifyPropertyChanged
    {
        /// <summary>
        /// Selected and Flurstück are the only settable members, so a view can tick rows and edit
        /// the parcel text while every other value stays read-only.
        /// </summary>
        bool Selected { get; set; }
        int Id { get; }
        int AuftragId { get; }
        int GemarkungId { get; }
        string Flur { get; }
        string Flurstück { get; set; }
        int? AdresseId { get; }
        int? FlurstücksinfoId { get; }
        string Name { get; }
        string Gemarkungsschlüssel { get; }
        int? KatasteramtAdressId { get; }
        string KatasteramtKurzname { get; }
        string FlurstuecksinfoKurzname { get; }
    }
}
