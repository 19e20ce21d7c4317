/*
 * Wraps one DataRow in typed properties that raise PropertyChanged. Each setter first compares the
 * new value with the current one. Assigning an equal value therefore neither writes to the row nor
 * raises the event. KontoId maps to the "#Konto" column, which ErlösartenQuery fills with the
 * joined gbkonto ID.
 */
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using System;
using System.Data;

namespace VELVORA.GEObüro.Data.Models
{
    class Erlösart : DataRowItem
    {
        public int Id
        {
            get { return GetValue<int>(); }
            set
            {
                // The guard keeps a repeated assignment from writing to the row or raising a
                // change notification.
                if (Id == value) return;
                SetValue(value);
                OnPropertyChanged(nameof(Id));
            }
        }

        public string Kapitel
        {
            get { return GetValue<string>(); }
            set
            {
                // The comparison is ordinal, so "a" and "A" differ and a change only in case is
                // written and notified.
                if (string.Equals(Kapitel, value, StringComparison.Ordinal)) return;
                SetValue(value);
                OnPropertyChanged(nameof(Kapitel));
            }
        }

        public int GeoKonto
        {
            get { return GetValue<int>(); }
            set
            {
                if (GeoKonto == value) return;
                SetValue(value);
                OnPropertyChanged(nameof(GeoKonto));
            }
        }

        public int? KontoId
        {
            // The column name is passed explicitly because "#Konto" differs from the property
            // name; the nullable type lets the value be absent.
            get { return GetValue<int?>("#Konto"); }
            set
            {
                // Nullable.Equals treats two nulls as equal and treats null against a value as a
                // change.
                if (Nullable.Equals(KontoId, value)) return;
                SetValue("#Konto", value);
                OnPropertyChanged(nameof(KontoId));
            }
        }

        public string Buchungstyp
        {
            get { return GetValue<string>(); }
            set
            {
                if (string.Equals(Buchungstyp, value, StringComparison.Ordinal)) return;
                SetValue(value);
                OnPropertyChanged(nameof(Buchungstyp));
            }
        }

        public string Text
        {
            get { return GetValue<string>(); }
            set
            {
                if (string.Equals(Text, value, StringComparison.Ordinal)) return;
                SetValue(value);
                OnPropertyChanged(nameof(Text));
            }
        }

        public int? Farbe
        {
            get { return GetValue<int?>(); }
            set
            {
                // For example, a change from null to 0 counts as a change and raises
                // PropertyChanged.
                if (Nullable.Equals(Farbe, value)) return;
                SetValue(value);
                OnPropertyChanged(nameof(Farbe));
            }
        }

        public Erlösart(DataRow dataRow) :
            base(dataRow)
        {
        }
    }
}
