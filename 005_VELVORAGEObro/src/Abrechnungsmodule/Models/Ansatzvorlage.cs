/*
 * Read-only wrapper for one billing template row, such as those AnsatzVorlagenQuery returns. Every
 * row-backed property only reads its column. Auswahl is the one writable member; it lives in a
 * field and reports changes through PropertyChanged.
 */
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using System;
using System.ComponentModel;
using System.Data;

namespace VELVORA.GEObüro.Abrechnungsmodule.Models
{
    public class Ansatzvorlage : DataRowItem, IDataRow, INotifyPropertyChanged
    {
        private bool _auswahl;
        public bool Auswahl 
        {
            get { return _auswahl; }
            set { if (_auswahl == value) return; _auswahl = value; OnPropertyChanged("Auswahl"); }
        }

        public int AuftragId { get { return GetValue<int>("#Auftrag"); } }
        public int RechnungsdatenId { get { return GetValue<int>("#Rechnungsdaten"); } }
        /// <summary>
        /// AnsatzNr and AnsatzName pass no column name, while the query returns the columns
        /// Ansatznr and Ansatzname.
        /// </summary>
        public int AnsatzNr { get { return GetValue<int>(); } }
        public string AnsatzName { get { return GetValue<string>(); } }
        /// <summary>
        /// Reads the geändert_am column selected by AnsatzVorlagenQuery.
        /// </summary>
        public DateTime GeändertAm { get { return GetValue<DateTime>("geändert_am"); } }
        public Ansatzvorlage(DataRow row) : base(row) { }
    }
}
