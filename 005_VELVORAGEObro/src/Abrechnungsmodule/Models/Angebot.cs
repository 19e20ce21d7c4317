/*
 * Row-backed model of an offer record: each ID and number property reads or writes the named
 * column of the wrapped DataRow through DataRowItem's GetValue and SetValue. A setter leaves the
 * row untouched and raises no PropertyChanged when the new value equals the current one. Auswahl
 * is a selection flag held in a plain field, so it is never written to the row. Nummer calls
 * GetValue and SetValue without a column name, unlike the other row properties.
 */
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using System.ComponentModel;
using System.Data;

namespace VELVORA.GEObüro.Abrechnungsmodule.Models
{
    /// <summary>
    /// Stellt ein Angebot dar. Access-Spaltennamen: ID,#Auftrag,#Vorgang,#Rechnungsdaten,Nummer
    /// </summary>
    public class Angebot : DataRowItem, IAngebot, IDataRow, INotifyPropertyChanged
    {
        /// <summary>
        /// Held outside the DataRow, so toggling the selection never marks the row as changed.
        /// </summary>
        private bool _auswahl;
        public bool Auswahl 
        { 
            get { return _auswahl; }
            set { if (_auswahl == value) return; _auswahl = value; OnPropertyChanged("Auswahl"); }
        }
        /// <summary>
        /// The getter runs first in the guard, so an unchanged ID skips both the row write and the
        /// change notification.
        /// </summary>
        public int AngebotId { get { return GetValue<int>("ID"); } set { if (AngebotId == value) return; SetValue("ID", value, args: "AngebotId"); OnPropertyChanged("AngebotId"); } }

        public int AuftragId { get { return GetValue<int>("#Auftrag"); } set { if (AuftragId == value) return; SetValue("#Auftrag", value, args: "AuftragId"); OnPropertyChanged("AuftragId"); } }
        public int VorgangId { get { return GetValue<int>("#Vorgang"); } set { if (VorgangId == value) return; SetValue("#Vorgang", value, args: "VorgangId"); OnPropertyChanged("VorgangId"); } }
        public int RechnungsdatenId { get { return GetValue<int>("#Rechnungsdaten"); } set { if (RechnungsdatenId == value) return; SetValue("#Rechnungsdaten", value, args: "RechnungsdatenId"); OnPropertyChanged("RechnungsdatenId"); } }
        /// <summary>
        /// No column name is passed here, while the other properties name theirs explicitly.
        /// </summary>
        public long Nummer { get { return GetValue<long>(); } set { if (Nummer == value) return; SetValue(value); OnPropertyChanged("Nummer"); } }

        public Angebot(DataRow row) : base(row) { }
    }
}
