/*
 * Wraps one DataRow with a read-only Id and editable Nummer, Kurzname, Name, Beschreibung and
 * Gesperrt. Each setter compares the current column value with the new one, using ordinal
 * comparison for strings. When they differ, it writes the column and raises OnPropertyChanged with
 * the property name.
 */
using System;
using System.Data;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Contracts.Data;

namespace VELVORA.GEObüro.DAL
{
    public class KostenstelleItem : DataRowItem, IKostenstelleItem
    {
        public int Id
        {
            get { return GetValue<int>("ID"); }
        }
        public int Nummer
        {
            get { return GetValue<int>("Nummer"); }
            set
            {
                // Comparing before writing keeps repeated assignments of the same number from
                // calling SetValue or firing notifications.
                if (Nummer == value) { return; }
                SetValue("Nummer", value);
                OnPropertyChanged("Nummer");
            }
        }
        public string Kurzname
        {
            get { return GetValue<string>("Kurzname"); }
            set
            {
                if (String.Equals(Kurzname, value, StringComparison.Ordinal)) { return; }
                SetValue("Kurzname", value);
                OnPropertyChanged("Kurzname");
            }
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
        public string Beschreibung
        {
            get { return GetValue<string>("Beschreibung"); }
            set
            {
                if (String.Equals(Beschreibung, value, StringComparison.Ordinal)) { return; }
                SetValue("Beschreibung", value);
                OnPropertyChanged("Beschreibung");
            }
        }
        public bool Gesperrt
        {
            // Here the column is "Gesperrt" with a capital G, unlike the lower-case "gesperrt"
            // column read by InstrumentItem, KontoItem and KraftfahrzeugItem.
            get { return GetValue<bool>("Gesperrt"); }
            set
            {
                if (Gesperrt == value) { return; }
                SetValue("Gesperrt", value);
                OnPropertyChanged("Gesperrt");
            }
        }

        public KostenstelleItem(DataRow row)
            : base(row)
        {
        }
    }
}
