/*
 * Exposes one firm record held in a DataRow as typed properties, reading and writing columns
 * through the inherited GetValue and SetValue helpers. Each settable property follows the same
 * sequence: it reads the current value and returns early if that equals the new one. Otherwise it
 * writes the column and raises a change notification under the property name. Because the
 * comparison comes first, assigning an unchanged value neither touches the row nor notifies
 * listeners. Id has no setter, so the key column is only read here.
 */
using System;
using System.Data;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Contracts.Data;

namespace VELVORA.GEObüro.DAL
{
    public class FirmaItem : DataRowItem, IFirmaItem
    {
        public int Id
        {
            get { return GetValue<int>("ID"); }
        }
        public string Kurzname
        {
            get { return GetValue<string>("Kurzname"); }
            set
            {
                // Ordinal comparison is case-sensitive per character, so changing "abc" to "ABC"
                // counts as a change and is written. Assigning the identical string returns before
                // SetValue and raises nothing.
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
        public int AdresseId
        {
            // The column key and the name passed to OnPropertyChanged differ here: the row stores
            // "#Adresse" while the notification names the property AdresseId. A rename must keep
            // each string in step with its own side.
            get { return GetValue<int>("#Adresse"); }
            set
            {
                if (AdresseId == value) { return; }
                SetValue("#Adresse", value);
                OnPropertyChanged("AdresseId");
            }
        }
        public string Lizenzname
        {
            get { return GetValue<string>("Lizenzname"); }
            set
            {
                if (String.Equals(Lizenzname, value, StringComparison.Ordinal)) { return; }
                SetValue("Lizenzname", value);
                OnPropertyChanged("Lizenzname");
            }
        }
        public long Rechnungsnr
        {
            get { return GetValue<long>("Rechnungsnr"); }
            set
            {
                if (Rechnungsnr == value) { return; }
                SetValue("Rechnungsnr", value);
                OnPropertyChanged("Rechnungsnr");
            }
        }
        public string Stammnummer
        {
            get { return GetValue<string>("Stammnummer"); }
            set
            {
                if (String.Equals(Stammnummer, value, StringComparison.Ordinal)) { return; }
                SetValue("Stammnummer", value);
                OnPropertyChanged("Stammnummer");
            }
        }
        public long Angebotsnr
        {
            get { return GetValue<long>("Angebotsnr"); }
            set
            {
                if (Angebotsnr == value) { return; }
                SetValue("Angebotsnr", value);
                OnPropertyChanged("Angebotsnr");
            }
        }
        public string DatevXml
        {
            // The property DatevXml maps to the column "_datevXML". The notification below uses
            // the property name, not the column name.
            get { return GetValue<string>("_datevXML"); }
            set
            {
                if (String.Equals(DatevXml, value, StringComparison.Ordinal)) { return; }
                SetValue("_datevXML", value);
                OnPropertyChanged("DatevXml");
            }
        }
        public string GläubigerID
        {
            get { return GetValue<string>("GläubigerID"); }
            set
            {
                if (String.Equals(GläubigerID, value, StringComparison.Ordinal)) { return; }
                SetValue("GläubigerID", value);
                OnPropertyChanged("GläubigerID");
            }
        }
        public short BelegnrPräfix
        {
            get { return GetValue<short>("Belegnr_Präfix"); }
            set
            {
                if (BelegnrPräfix == value) { return; }
                SetValue("Belegnr_Präfix", value);
                OnPropertyChanged("BelegnrPräfix");
            }
        }
        public bool Aktiv
        {
            get { return GetValue<bool>("Aktiv"); }
            set
            {
                if (Aktiv == value) { return; }
                SetValue("Aktiv", value);
                OnPropertyChanged("Aktiv");
            }
        }

        /// <summary>
        /// Passes the row to DataRowItem. This class declares no fields of its own, so every
        /// property value lives in that row.
        /// </summary>
        public FirmaItem(DataRow row)
            : base(row)
        {
        }
    }
}
