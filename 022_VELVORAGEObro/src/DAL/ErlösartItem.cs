/*
 * Wraps a DataRow as an editable Erlösart record. Each property reads or writes one named column
 * through the DataRowItem base. Each setter first compares the new value with the current one, so
 * SetValue and OnPropertyChanged run only on a real change.
 */
using VELVORA.Core.Data;
using VELVORA.GEObüro.Contracts.Data;
using System;
using System.Data;

namespace VELVORA.GEObüro.DAL {

    public class ErlösartItem : DataRowItem, IErlösartItem {

        public int Id {
            get { return GetValue<int>("ID"); }
        }

        public string Kapitel {
            get { return GetValue<string>("Kapitel"); }
            set {
                // The ordinal comparison counts a change in case alone as a change, so that value
                // is written and notified.
                if (string.Equals(Kapitel, value, StringComparison.Ordinal)) return;
                SetValue("Kapitel", value);
                OnPropertyChanged(nameof(Kapitel));
            }
        }

        public int GeoKonto {
            // The column name is lower-case geoKonto, unlike the property name.
            get { return GetValue<int>("geoKonto"); }
            set {
                if (GeoKonto.Equals(value)) return;
                SetValue("geoKonto", value);
                OnPropertyChanged(nameof(GeoKonto));
            }
        }

        public int? KontoId {
            get { return GetValue<int?>("#Konto"); }
            set {
                // Nullable Equals treats two nulls as equal, so setting null on a value that is
                // already null raises no notification.
                if (KontoId.Equals(value)) return;
                SetValue("#Konto", value);
                OnPropertyChanged(nameof(KontoId));
            }
        }

        public string Buchungstyp {
            get { return GetValue<string>("Buchungstyp"); }
            set {
                if (string.Equals(Buchungstyp, value, StringComparison.Ordinal)) return;
                SetValue("Buchungstyp", value);
                OnPropertyChanged(nameof(Buchungstyp));
            }
        }

        public string Text {
            get { return GetValue<string>("Text"); }
            set {
                if (string.Equals(Text, value, StringComparison.Ordinal)) return;
                SetValue("Text", value);
                OnPropertyChanged(nameof(Text));
            }
        }

        public int? Farbe {
            get { return GetValue<int?>("Farbe"); }
            set {
                // This uses the same nullable comparison as KontoId: 3 to 3 or null to null is
                // skipped, and null to 3 is written.
                if (Farbe.Equals(value)) return;
                SetValue("Farbe", value);
                OnPropertyChanged(nameof(Farbe));
            }
        }

        /// <summary>
        /// The row is handed to DataRowItem, which backs every getter and setter in this class.
        /// </summary>
        public ErlösartItem(DataRow row) : base(row) { }
    }
}
