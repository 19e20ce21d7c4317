/*
 * Wraps one GBErlöskonto DataRow in typed properties that raise PropertyChanged. Setters skip
 * equal values, so only real changes alter the row and raise the event. BuchungsartId and KontoId
 * read the "Buchungsart" and "#Konto" columns, whose names differ from the property names.
 * Erlöskonten sets all four properties when it creates a new instance.
 */
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using System;
using System.Data;

namespace VELVORA.GEObüro.Data.Models
{
    class Erlöskonto : DataRowItem
    {
        public Guid Guid
        {
            get { return GetValue<Guid>(); }
            set
            {
                // Erlöskonten assigns a new Guid to every row it creates, so this guard matters
                // mainly for later edits.
                if (Guid == value) return;
                SetValue(value);
                OnPropertyChanged(nameof(Guid));
            }
        }

        public string Name
        {
            get { return GetValue<string>(); }
            set
            {
                if (string.Equals(Name, value, StringComparison.Ordinal)) return;
                SetValue(value);
                OnPropertyChanged(nameof(Name));
            }
        }

        public int BuchungsartId
        {
            // Rows built by Erlöskonten hold 2 when the source Buchungstyp starts with "AUS", and
            // 1 otherwise.
            get { return GetValue<int>("Buchungsart"); }
            set
            {
                if (BuchungsartId == value) return;
                SetValue("Buchungsart", value);
                OnPropertyChanged(nameof(BuchungsartId));
            }
        }

        public int? KontoId
        {
            get { return GetValue<int?>("#Konto"); }
            set
            {
                // Two nulls count as equal, so clearing an account that is already empty changes
                // nothing and raises no event.
                if (Nullable.Equals(KontoId, value)) return;
                SetValue("#Konto", value);
                OnPropertyChanged(nameof(KontoId));
            }
        }

        public Erlöskonto(DataRow dataRow) :
            base(dataRow)
        {
        }
    }
}
