/*
 * Getters read their column through GetValue with a nullable type wherever the column may hold
 * DBNull. Each setter passes the getter's current value to Set, so the comparison is made against
 * what the row holds at that moment.
 */
using System;
using System.Data;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Contracts.Nebenkosten;

namespace VELVORA.GEObüro.DAL.Nebenkosten
{
    /// <summary>
    /// Wraps one GBNebenkosten row; a setter writes the column and raises PropertyChanged only
    /// when the value changes.
    /// </summary>
    public class NebenkostenItem : DataRowItem, INebenkostenItem
    {
        public NebenkostenItem(DataRow row) : base(row)
        {
        }

        public int Id => GetValue<int>("ID");

        public bool Abgerechnet => GetValue<bool>("abgerechnet");

        public DateTime? Datum
        {
            get => GetValue<DateTime?>("Datum");
            set => Set("Datum", Datum, value);
        }

        public int? AuftragId
        {
            get => GetValue<int?>("#Auftrag");
            set => Set("#Auftrag", AuftragId, value);
        }

        public int? NebenkostenartId
        {
            get => GetValue<int?>("#Nebenkostenart");
            set => Set("#Nebenkostenart", NebenkostenartId, value);
        }

        public int? AbrechnungsartId
        {
            get => GetValue<int?>("#Abrechnungsart");
            set => Set("#Abrechnungsart", AbrechnungsartId, value);
        }

        public double? Anzahl
        {
            get => GetValue<double?>("Anzahl");
            set => Set("Anzahl", Anzahl, value);
        }

        public decimal? Betrag
        {
            get => GetValue<decimal?>("Betrag");
            set => Set("Betrag", Betrag, value);
        }

        public string Text
        {
            get => GetValue<string>("Text");
            set => Set("Text", Text, value);
        }

        /// <summary>
        /// CallerMemberName fills propertyName with the calling setter's name, so the event names
        /// the property and not the column; for example, the AuftragId setter writes column
        /// #Auftrag but raises AuftragId.
        /// </summary>
        private void Set<T>(string column, T oldValue, T value, [System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
        {
            // The static Equals compares boxed values, so null against null, or 2.0 against 2.0
            // for Anzahl, counts as equal and causes neither a write nor an event.
            if (Equals(oldValue, value)) return;
            SetValue(column, value, null, propertyName);
            OnPropertyChanged(propertyName);
        }
    }
}
