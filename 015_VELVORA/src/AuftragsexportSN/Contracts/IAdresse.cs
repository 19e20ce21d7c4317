/*
 * Read-only contact and address data for one address row, which also raises property-change
 * notifications.
 */
using VELVORA.Core.Contracts.Data;
using System.ComponentModel;

namespace VELVORA.AuftragsexportSN.Contracts
{
    public interface IAdresse : IDataRow, INotifyPropertyChanged
    {
        /// <summary>
        /// Used as the key that selects this address's Kostenträger IDs when the share of fees is
        /// calculated.
        /// </summary>
        int AdresseId { get; }
        string Nachname { get; }
        string Vorname { get; }
        string Firma { get; }
        string Straße { get; }
        string Hausnummer { get; }
        string Postleitzahl { get; }
        string Ort { get; }
        string Telefonnummer { get; }
        string Handynummer { get; }
        string Email { get; }
        string Land { get; }
        string Adresstypen { get; }
    }
}
