/*
 * Describes one address row attached to an order, readable as a data row and able to notify bound
 * views when values change.
 */
using VELVORA.Core.Contracts.Data;
using System.ComponentModel;

namespace VELVORA.AuftragsexportSN.Contracts
{
    public interface IAuftragAdresseInfo : IDataRow, INotifyPropertyChanged
    {
        int AdresseVertreterId { get; }
        int AdresseId { get; }
        string Kurzname { get; }
    }
}
