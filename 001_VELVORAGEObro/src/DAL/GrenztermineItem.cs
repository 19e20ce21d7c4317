/*
 * Wraps one DataRow as an editable item with typed, mostly nullable properties, using the same
 * compare, write, notify sequence in every setter. Status is kept in the row as an int and
 * converted to and from the GrenztermineStatus enum on each access. The DisplayName attributes
 * from System.ComponentModel attach readable labels to the id properties for consumers that look
 * them up, such as bound grids. GemarkungsId and ID are read-only.
 */
using System;
using System.Data;
using System.ComponentModel;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.Data;

namespace VELVORA.GEObüro.DAL
{
    public class GrenztermineItem : DataRowItem, IGrenztermineItem
    {
        public GrenztermineStatus Status
        {
            // Reading casts the stored int to the enum without checking that it is defined.
            // Writing stores the enum's int value, so the row holds a number, not the enum.
            get { return (GrenztermineStatus)GetValue<int>("Status"); }
            set
            {
                if (Status == value) { return; }
                SetValue("Status", (int)value);
                OnPropertyChanged("Status");
            }
        }
        public DateTime? Datum
        {
            get { return GetValue<DateTime?>("Datum"); }
            set
            {
                // The comparison is null-safe: null to null returns early, while null to a date,
                // or the reverse, is written and announced.
                if (Nullable.Equals(Datum, value)) { return; }
                SetValue("Datum", value);
                OnPropertyChanged("Datum");
            }
        }
        [DisplayName("Auftrag")]
        public int? AuftragId
        {
            get { return GetValue<int?>("#Auftrag"); }
            set
            {
                if (Nullable.Equals(AuftragId, value)) { return; }
                SetValue("#Auftrag", value);
                OnPropertyChanged("AuftragId");
            }
        }
        [DisplayName("Gemarkung")]
        public int? GemarkungsId
        {
            get { return GetValue<int?>("#Gemarkung"); }
        }
        public string Ort
        {
            get { return GetValue<string>("Ort"); }
            set
            {
                if (String.Equals(Ort, value, StringComparison.Ordinal)) { return; }
                SetValue("Ort", value);
                OnPropertyChanged("Ort");
            }
        }
        public int? Öbvi
        {
            // Öbvi is backed by the column "#Mitarbeiter#VorOrtTermin". The notification uses the
            // property name, so when renaming, both strings must keep their own spelling.
            get { return GetValue<int?>("#Mitarbeiter#VorOrtTermin"); }
            set
            {
                if (Nullable.Equals(Öbvi, value)) { return; }
                SetValue("#Mitarbeiter#VorOrtTermin", value);
                OnPropertyChanged("Öbvi");
            }
        }
        [DisplayName("Bearbeiter")]
        public int? BearbeiterId
        {
            get { return GetValue<int?>("#Benutzer#Bearbeiter"); }
            set
            {
                if (Nullable.Equals(BearbeiterId, value)) { return; }
                SetValue("#Benutzer#Bearbeiter", value);
                OnPropertyChanged("BearbeiterId");
            }
        }
        public DateTime? Frist
        {
            get { return GetValue<DateTime?>("Frist"); }
            set
            {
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
                OnPropertyChanged("Ende");
            }
        }
        [DisplayName("Vorgangsart")]
        public int? VorgangsartId
        {
            get { return GetValue<int?>("#Vorgangsart"); }
            set
            {
                if (Nullable.Equals(VorgangsartId, value)) { return; }
                SetValue("#Vorgangsart", value);
                OnPropertyChanged("VorgangsartId");
            }
        }
        /// <summary>
        /// ID is read as a non-nullable int and has no setter, unlike the other ids in this class.
        /// </summary>
        public int ID
        {
            get { return GetValue<int>("ID"); }
        }

        public GrenztermineItem(DataRow row)
            : base(row)
        {
        }
    }
}
