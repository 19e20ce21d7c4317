/*
 * Presents overtime per employee. Ausbezahlen is the only settable value; the current and
 * after-payout balances are read-only floats.
 */
using System.ComponentModel;
using VELVORA.Core.Contracts.Data;

namespace VELVORA.GEObüro.Contracts.Data
{
    public interface IÜberstundenItem : IDataRow, INotifyPropertyChanged
    {
        int Mitarbeiter { get; }

        int PersonalNr { get; }

        [DisplayName("Saldo aktuell")]
        float Überstunden { get; }

        /// <summary>
        /// The one writable member, the amount to pay out.
        /// </summary>
        float Ausbezahlen { get; set; }

        [DisplayName("Saldo nach Auszahlung")]
        float SaldoNachher { get; }
    }
}
