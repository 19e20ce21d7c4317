/*
 * Wraps one DataRow as an editable item. FahrzeugartId, FahrerId, InstrumentId, Privat and
 * Sortierung are typed as nullable; the other properties are not. Nullable setters compare with
 * Nullable.Equals, and the others with == or ordinal string equality. All of them return early
 * when nothing changes; otherwise they write the column and notify under the property name. Id
 * stays read-only, while FirmaId can be set.
 */
using System;
using System.Data;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Contracts.Data;

namespace VELVORA.GEObüro.DAL
{
    public class KraftfahrzeugItem : DataRowItem, IKraftfahrzeugItem
    {
        public KraftfahrzeugItem(DataRow row)
            : base(row)
        {
        }

        public int Id
        {
            get { return GetValue<int>("ID"); }
        }
        public string Name
        {
            get { return GetValue<string>("Name"); }
            set
            {
                if (String.Equals(Name, value, StringComparison.Ordinal)) { return; }
                SetValue("Name", value);
                OnPropertyChanged("Name");
            }
        }
        public int? FahrzeugartId
        {
            get { return GetValue<int?>("#Fahrzeugart"); }
            set
            {
                // This is a null-safe check: null to null returns early, while null to 3, or 3 to
                // null, counts as a change and is written.
                if (Nullable.Equals(FahrzeugartId, value)) { return; }
                SetValue("#Fahrzeugart", value);
                OnPropertyChanged("FahrzeugartId");
            }
        }
        public bool BegründungNötig
        {
            get { return GetValue<bool>("Begründung_nötig"); }
            set
            {
                if (BegründungNötig == value) { return; }
                SetValue("Begründung_nötig", value);
                OnPropertyChanged("BegründungNötig");
            }
        }
        public int? FahrerId
        {
            // The column "#Mitarbeiter#Fahrer" shares no spelling with the property name FahrerId,
            // so it cannot be derived from the property name.
            get { return GetValue<int?>("#Mitarbeiter#Fahrer"); }
            set
            {
                if (Nullable.Equals(FahrerId, value)) { return; }
                SetValue("#Mitarbeiter#Fahrer", value);
                OnPropertyChanged("FahrerId");
            }
        }
        public int? InstrumentId
        {
            get { return GetValue<int?>("#Instrument"); }
            set
            {
                if (Nullable.Equals(InstrumentId, value)) { return; }
                SetValue("#Instrument", value);
                OnPropertyChanged("InstrumentId");
            }
        }
        public bool Zugelassen
        {
            get { return GetValue<bool>("zugelassen"); }
            set
            {
                if (Zugelassen == value) { return; }
                SetValue("zugelassen", value);
                OnPropertyChanged("Zugelassen");
            }
        }
        public bool? Privat
        {
            // Privat is a three-state flag: true, false or null. Setting it from null to false
            // counts as a change, because Nullable.Equals treats the two as different.
            get { return GetValue<bool?>("privat"); }
            set
            {
                if (Nullable.Equals(Privat, value)) { return; }
                SetValue("privat", value);
                OnPropertyChanged("Privat");
            }
        }
        public int FirmaId
        {
            get { return GetValue<int>("#Firma"); }
            set
            {
                if (FirmaId == value) { return; }
                SetValue("#Firma", value);
                OnPropertyChanged("FirmaId");
            }
        }
        public bool Gesperrt
        {
            get { return GetValue<bool>("gesperrt"); }
            set
            {
                if (Gesperrt == value) { return; }
                SetValue("gesperrt", value);
                OnPropertyChanged("Gesperrt");
            }
        }
        public int? Sortierung
        {
            // Sortierung is nullable, so it can be cleared. The setter treats null like any other
            // value and notifies only on an actual change.
            get { return GetValue<int?>("Sortierung"); }
            set
            {
                if (Nullable.Equals(Sortierung, value)) { return; }
                SetValue("Sortierung", value);
                OnPropertyChanged("Sortierung");
            }
        }
    }
}
