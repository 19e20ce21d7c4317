/*
 * Wraps one overtime row held in a DataRow and reads each column by name; only the payout is
 * writable, and changing it also notifies bound views of the derived balance.
 */
using VELVORA.Core.Data;
using System.Data;

namespace VELVORA.GEObüro.DAL
{
    public class ÜberstundenItem : DataRowItem, Contracts.Data.IÜberstundenItem
    {
        public ÜberstundenItem(DataRow row) : base(row)
        {
        }

        public int Mitarbeiter => GetValue<int>("#Mitarbeiter");

        public int PersonalNr => GetValue<int>("PersonalNr");

        public float Überstunden => GetValue<float>("Überstunden");

        public float Ausbezahlen
        {
            get
            {
                return GetValue<float>("ausbezahlen");
            }
            set
            {
                // Returning on an equal value avoids raising change events when nothing changed.
                if (Ausbezahlen == value) return;
                SetValue("ausbezahlen", value);
                OnPropertyChanged(nameof(SaldoNachher));
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Example: 12.5 hours with 4 paid out gives 8.5.
        /// </summary>
        public float SaldoNachher => Überstunden - Ausbezahlen;
    }
}
