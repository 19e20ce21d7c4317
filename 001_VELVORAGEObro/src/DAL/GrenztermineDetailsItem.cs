/*
 * Wraps one DataRow of detail data, exposing mostly read-only keys and dates plus editable Frist,
 * Ende and Bemerkung. Zugestimmt is not a column; it is derived from Ende. For that reason, the
 * Ende setter notifies Zugestimmt as well as Ende.
 */
using System;
using System.Data;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.Data;

namespace VELVORA.GEObüro.DAL
{
    public class GrenztermineDetailsItem : DataRowItem, IGrenztermineDetailsItem
    {
        public int? DokumentId
        {
            get { return GetValue<int?>("#Dokument"); }
        }
        public GrenztermineBeteiligteStatus BeteiligteStatus
        {
            // The stored int is cast straight to the enum. C# permits this cast for any integer,
            // so a value with no matching member passes through unchanged.
            get { return (GrenztermineBeteiligteStatus)GetValue<int>("Status"); }
        }
        public DateTime Datum
        {
            get { return GetValue<DateTime>("Datum"); }
        }
        public int VorgangsartId
        {
            get { return GetValue<int>("#Vorgangsart"); }
        }
        public int? AdresseId
        {
            get { return GetValue<int?>("#Adresse"); }
        }
        public DateTime? Frist
        {
            get { return GetValue<DateTime?>("Frist"); }
            set
            {
                // Nullable.Equals treats two nulls as equal and null versus a date as different.
                // Clearing an already empty Frist therefore does nothing.
                if (Nullable.Equals(Frist, value)) { return; }
                SetValue("Frist", value);
                OnPropertyChanged("Frist");
            }
        }
        public DateTime? Ende
        {
            get { return GetValue<DateTime?>("Ende"); }
            set
            {
                if (Nullable.Equals(Ende, value)) { return; }
                SetValue("Ende", value);
                // Zugestimmt depends on Ende, so its notification is raised here too. For example,
                // setting Ende from null to a date turns Zugestimmt from "nein" to "ja".
                OnPropertyChanged("Zugestimmt");
                OnPropertyChanged("Ende");
            }
        }
        public string Bemerkung
        {
            get { return GetValue<string>("Bemerkung"); }
            set
            {
                if (String.Equals(Bemerkung, value, StringComparison.Ordinal)) { return; }
                SetValue("Bemerkung", value);
                OnPropertyChanged("Bemerkung");
            }
        }
        public string Zugestimmt
        {
            get { return Ende.HasValue ? "ja" : "nein"; }
        }

        public GrenztermineDetailsItem(DataRow row)
            : base(row)
        {
        }

        public int GetVorgangÜbergeordnetId()
        {
            return GetValue<int>("#Vorgang#übergeordnet");
        }
    }
}
